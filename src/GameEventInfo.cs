/*
 * One game event the server's control data announces (GameRunningData.eventParam, keyed by id):
 * its parameter text and the time span it runs in, as AnalyseData reads them.
 */

public class GameEventInfo
{
	public int id;
	public string param;
	public string beginTime;
	public string endTime;

	public GameEventInfo()
	{
		param = string.Empty;
		beginTime = string.Empty;
		endTime = string.Empty;
	}
}
