/*
 * Where and how one stage is offered on the menu map (GameRunningData.stageConfigs):
 * GameConstant_StandAlone.ConfigStageinfo gives each stage an entry door (enteryIndex, 0-5, the
 * FightEntry button of StageEntryLogic) and a game mode (gameMode, a CLEAR_MODE value).
 */

public class StageConfig
{
	public int stageId;
	public int enteryIndex;
	public int gameMode;
}
