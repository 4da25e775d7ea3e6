/*
 * Holds recoil tuning numbers set in the inspector: per-part rotation rates and a duration for
 * each of three recoil strengths, plus minimum and maximum offset sets. Awake publishes the
 * instance through m_pIns and keeps it across scene loads.
 */
using UnityEngine;
public class CharactorAnimation : MonoBehaviour
{
    public static CharactorAnimation m_pIns = null;

    public float[] componentRotationRate;   //参与转动的部件集

    public float[] recoilRotationRate_Little;  //后坐力小的转动速率集
    public float[] recoilRotationRate_Normal;  //后坐力中的转动速率集
    public float[] recoilRotationRate_Big;      //后坐力大的转动速率集
    public float recoilRotationDuration_Little; //后坐力小的转动时间
    public float recoilRotationDuration_Normal; //后坐力中的转动时间
    public float recoilRotationDuration_Big;      //后坐力大的转动时间
    public float[] recoilParameter_Min;         //偏移量的最小值集合
    public float[] recoilParameter_Max;         //偏移量的最大值集合

    void Awake()
    {
        m_pIns = this;
        DontDestroyOnLoad(gameObject);
    }
}
