/*
 * Battle-field layout constants, in world units of the 800x480 screen centred on 0 (x -400..400,
 * y -240..240). Enemies enter at the right edge (ENEMY_SPAWN_TOP) on seven rows, row r (0-based)
 * at y = ENEMY_SPAWN_MIN_X + r * ENEMY_SPAWN_ROW_WIDTH, and walk left to the fence at FENCE_X;
 * the middle of that field is (80, -40), where the missile skills aim. Anything moving outside the
 * dead-line box is removed. The reload ratios and spawn-type codes are shared battle settings.
 */

//战场公用的常量
public static class Common
{
	#region 战场位置

	/// <summary>
	/// 栅栏的x坐标，敌人走到这里停下攻击
	/// </summary>
	public const float FENCE_X = -260.0f;

	/// <summary>
	/// 敌人出生点的x坐标（屏幕右侧外）
	/// </summary>
	public const float ENEMY_SPAWN_TOP = 420.0f;

	/// <summary>
	/// 第一行敌人的y坐标 (rows 0..6 give y -160..80)
	/// </summary>
	public const float ENEMY_SPAWN_MIN_X = -160.0f;

	/// <summary>
	/// 行与行之间的距离
	/// </summary>
	public const float ENEMY_SPAWN_ROW_WIDTH = 40.0f;

	/// <summary>
	/// 超出此范围(|x| 或 |y|)的敌人被移除
	/// </summary>
	public const float DEAD_LINE_X = 800.0f;
	public const float DEAD_LINE_Y = 480.0f;

	/// <summary>
	/// 防守模式中敌人越过此x坐标即逃走
	/// </summary>
	public const float Boundary = -300.0f;

	#endregion

	#region 武器

	/// <summary>
	/// 手动换弹：换弹时间乘以此值，进度条从 1 - 此值 开始
	/// </summary>
	public const float ManualReloadRatio = 0.9f;

	/// <summary>
	/// 切到后台期间按换弹速度回复子弹的比例
	/// </summary>
	public const float BulletBackGroundResume = 0.5f;

	#endregion

	#region 刷怪类型

	public const int SPAWN_TYPE_RANDOM = 0;
	public const int SPAWN_TYPE_TOP = 1;

	#endregion
}
