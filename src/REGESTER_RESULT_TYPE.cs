/// <summary>
/// Registration outcomes: none, failed, succeeded, or already done and returned.
/// </summary>
public enum REGESTER_RESULT_TYPE
{
    REGESTER_NONE,
    REGESTER_FAILED,
    REGESTER_SUCCESS,
    REGESTER_HAS_DONE       //注册信息已经初始化完成返回 客户端
}
