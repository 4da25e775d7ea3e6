/// <summary>
/// Holds the script file names the client requests for stage and shop data, friend requests,
/// material selling and evolution.
/// </summary>
public class GlobalUrl
{
	public static string GetStageInfo = "get_stageinfo.php";
	public static string GetShopInfo = "get_shopinfo.php";

	public static string PostRequest = "friend_request.php";

	public static string MaterialSell = "material_sell_1.1.7.php";

	public static string Evolution = "evolution_1.1.7.php"; // 진화는 1.1.7 버전 부터 각 파일에 버전 정보가 들어감

}
