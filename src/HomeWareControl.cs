/*
 * Requests warehouse data of a given type from the Android host while its Toggle is on, starting
 * with type 1 at Start. It logs only the item count or the error that comes back.
 */
using UnityEngine;
using UnityEngine.UI;


public class HomeWareControl : MonoBehaviour, GameListenerHelper.IHomeWareListener
{

    private AndroidJavaObject mainActivity;


    void Awake()
    {
        AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mainActivity = jclass.GetStatic<AndroidJavaObject>("currentActivity");
        Debug.Log("tab" + 2222);
    }

    void Start()
    {
        setContentList(1);
    }

    /// <summary>
    /// Does nothing while this object's Toggle is off, so only the selected tab sends a request.
    /// </summary>
    public void setContentList(int type)
    {

        if (GetComponent<Toggle>().isOn)
        {
            Debug.Log("tab" + type);

            try
            {
                mainActivity.Call("getWareHouseData", new GameListenerHelper.ICallBackListener(this), type);
            }
            catch (System.Exception e)
            {
                Debug.Log("getWareHouseData ERROR" + e.Message);
            }
        }
    }


    public void onHomeWareListResult(LandEntity[] landList)
    {
        Debug.Log("tab" + landList.Length);
    }

    public void onError(string message)
    {
        Debug.Log("tab" + message);
    }
}
