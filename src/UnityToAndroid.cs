/*
 * Button handlers that each call one no-argument method on the current Android activity to open a
 * host page or action. When the call throws, such as outside Android, they log instead of failing.
 */
using UnityEngine;


public class UnityToAndroid : MonoBehaviour
{

    /// <summary>
    /// Fetched once in Awake and used by all four handlers.
    /// </summary>
    private AndroidJavaObject mainActivity;


    void Awake()
    {
        AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mainActivity = jclass.GetStatic<AndroidJavaObject>("currentActivity");

    }


    public void onClickWithDraw()
    {
        try
        {
            mainActivity.Call("gotoWithdrawPage");
        }
        catch (System.Exception e)
        {
            Debug.Log("onClickWithDraw ERROR" + e.Message);
        }

    }

    public void onClickRanklist()
    {
        try
        {
            mainActivity.Call("ranklistClick");
        }
        catch (System.Exception e)
        {
            Debug.Log("onClickRanklist ERROR" + e.Message);
        }

    }

    public void onClickEveryDayWelfare()
    {
        try
        {
            mainActivity.Call("oneveryDayWelfareClick");
        }
        catch (System.Exception e)
        {
            Debug.Log("onClickEveryDayWelfare ERROR" + e.Message);
        }

    }

    public void onClickClockInMakeMoney()
    {
        try
        {
            mainActivity.Call("clockInMakeMoney");
        }
        catch (System.Exception e)
        {
            Debug.Log("onClickClockInMakeMoney ERROR" + e.Message);
        }

    }
}
