/*
 * Holds whether the probability-up event is open and its start and end times; it starts closed.
 */
using UnityEngine;
using System;

public class NewGashaponInfo
{
    // 概率up
    public bool IsProUpOpen;                        // 是否开启概率Up
    public DateTime probabilityUp_StartTime;    // 概率Up开始时间
    public DateTime probabilityUp_EndTime;      // 概率Up结束时间

    public NewGashaponInfo()
    {
        IsProUpOpen = false;
    }
}
