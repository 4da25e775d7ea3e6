/// <summary>
/// Tuning data of one boss skill, read from the boss config; each skill casts it to its own kind
/// (BirdHurricaneInfo, BirdSubductionInfo) in SetAttribute. BossInfomation.skillinfo lists them in
/// the order of the boss's skillList.
/// </summary>
public class BossSkillInfo
{
}
