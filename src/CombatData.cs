/*
 * Holds combat tuning values set in the inspector: damage range and multipliers, rage recovery,
 * knockback, shotgun spread, boss warning, combo and snipe tables. Awake stores the instance in
 * m_pIns and marks its GameObject DontDestroyOnLoad. Other code reads these values through
 * CombatData.m_pIns, which stays null until that Awake has run. Each later instance that wakes
 * replaces the static reference.
 */
using UnityEngine;
public class CombatData : MonoBehaviour
{
    public static CombatData m_pIns = null;

    #region 伤害相关
    public float damageUp;                      //主角对敌人伤害范围
    public float damageDown;
    public float headshotDamage;                //主角爆头倍率
    public float firendDamageAdjust;            //主角命中友军的伤害倍数
    public int angerRecover_restraint;          //克制子弹命中时怒气恢复量
    public int angerRecover_normal;             //普通子弹命中时怒气恢复量
    public int angerRecover_eachWave;           //每波后的怒气恢复量
    #endregion

    #region 转移武器相关
    //敌人被子弹推开效果相关
    public float repelSpeed;                //推开速度
    public float repelSpeed_Shotgun;        //霰弹枪推开速度
    public float repelCD;                   //冷却时间
    public float repelTime;                 //被推的时间
    #endregion

    #region 霰弹枪数值
    public int ShotgunAngle;				//最大偏移角度
    public int ShotgunOffest;				//距离偏移量
    public int ShotgunHeadshotProbability;	//爆头概率

    public int ShotgunHitNumber;			//碰撞的子弹数量
    #endregion

    #region 子弹数值
    public int[] soloStages;                        //boss开始前的提示文字集
    public float WarnningWait;                      //boss预警完多久boss开始进入
    #endregion

	#region Combo & Snipe
	public float ManaReduceRate;
	public int[] comboPoint;
	public float[] comboTime;
	public int[] comboBonus;
	public float[] snipeRatio;
	public float shootOffSet;

	#endregion
	
    #region unity interface

    void Awake()
    {
        m_pIns = this;
        DontDestroyOnLoad(gameObject);
    }
    #endregion
}
