/*
 * What the stage menus show of one stage before it is loaded (GameRunningData.stage_LocalInfoDic,
 * keyed by stage, filled by XMLInfo.GetPreLoadConfig): its AP cost, its goals (mode), the level of
 * its monsters and their colour (the frame index of the colour icon, a WEAPON_COLOR value).
 */

public class PreLoadConfig
{
	public int fatigue;                         // AP
	public Mode mode;
	public int monsterLevel;
	public int enemyColor;

	public PreLoadConfig()
	{
		mode = new Mode();
	}
}
