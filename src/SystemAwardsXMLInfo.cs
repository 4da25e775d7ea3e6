/*
 * The achievements of the stand-alone game, read once from Xml/SystemAwards
 * (GameRunningData.systemAwardsXMLInfo). RewardAnalyseDataSource turns SystemAwardsLst into the
 * achievement panel; C2SManager.AcceptAward looks a claimed task up in it. Tiers of one
 * conditionKey are listed with rising taskID and conditionValue, as RewardManager expects.
 */
using System.Collections.Generic;

public class SystemAwardsXMLInfo
{
	public List<AwardsStruct> SystemAwardsLst;

	public SystemAwardsXMLInfo()
	{
		SystemAwardsLst = AwardsStruct.ReadList("Xml/SystemAwards");
	}
}
