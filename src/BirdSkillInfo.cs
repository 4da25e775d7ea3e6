/// <summary>
/// Tuning data for the bird's two skills: hurricane count and per-hurricane settings, and the swoop
/// damage.
/// </summary>
public class BirdHurricaneInfo : BossSkillInfo
{
	public int hurricaneNum;
	public int hp;
	public float speed;
	public int damageNum;
	public int damage;
	public float interval;
	public float maxDuration;
}

public class BirdSubductionInfo : BossSkillInfo
{
	public int damage;
}
