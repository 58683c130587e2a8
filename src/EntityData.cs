/*
 * Plain data shapes filled from the Java side's JSON replies: one land's prices, timers and
 * display status, a wrapper holding the land array, and a status reply.
 */
using System;
using UnityEngine;

[Serializable]
public class LandEntity
{
    public int id;
    public string name;
    public int unlockPrice;
    public int seedPrice;
    public int profit;
    public int second;
    public int countDownSecond;
    public int status;
    public int seedNum;
    public int ownNum;
}

[Serializable]
public class LandListEntity : MonoBehaviour
{
    public LandEntity[] landList;
}

[Serializable]
public class StatusEntity
{
    public int status;
    public int num;
    public int cloudSecond;
}
