/*
 * On a finished video, logs it and passes the reward on to the bridge singleton's VideoCallBack.
 */
using UnityEngine;

public class FHADs
{
    public FHADCombine m_AdCombine = new FHADCombine();
}

public class FHADCombine
{
    /// <summary>
    /// 视频看完的奖励
    /// </summary>
    public void Combine_Reward_Complete()
    {
        Debug.Log("+++ Combine_Reward_Complete");
        Evledex4Unity.Instance.VideoCallBack();
    }
}
