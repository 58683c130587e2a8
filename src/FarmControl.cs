/*
 * Loads the farm's land list from the Android host and fans each entry out to the land objects. It
 * also sends player actions (cloud speed-up, unlock, accelerator water) to the host. Calls go
 * through methods on the current Unity activity with a GameListenerHelper proxy, and the host
 * answers through the IFarmListener methods here. Successful unlock and accelerator replies reload
 * the whole land list. A speed-up reply updates DialogControl and TitleControl and plays a short
 * cloud animation. When the host call throws, the land list falls back to built-in sample data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FarmControl : MonoBehaviour, GameListenerHelper.IFarmListener
{




    public GameObject cloudSpeedImgBtn;
    public GameObject cloudSpeedAnim;

    /// <summary>
    /// Current activity taken from UnityPlayer; every host call in this class goes through it.
    /// </summary>
    private AndroidJavaObject mainActivity;

    /// <summary>
    /// Handle to the running cloud animation, so a new speed-up can stop it first.
    /// </summary>
    private Coroutine flyCloudControl;
    private GameObject flyCloud;


    void Awake()
    {
        AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mainActivity = jclass.GetStatic<AndroidJavaObject>("currentActivity");
    }

    private void Start()
    {
        getLandList();
    }

    public void getLandList()
    {

        // Any exception from the host call, such as when not running on Android, drops to the
        // sample list below so the farm still renders.
        try
        {
            mainActivity.Call("getListLand", new GameListenerHelper.ICallBackListener(this));
        }
        catch (System.Exception e)
        {
            Debug.Log("getListLand ERROR" + e.Message);
            //测试数据
            var listEntity = LitJson.JsonMapper.ToObject<LandListEntity>(new LitJson.JsonReader("{\"landList\":[{\"countDownSecond\":1110,\"id\":1,\"name\":\"白菜\",\"profit\":6,\"second\":60,\"seedNum\":0,\"seedPrice\":5,\"status\":2,\"unlockPrice\":30},{\"countDownSecond\":0,\"id\":2,\"name\":\"番茄\",\"profit\":14,\"second\":120,\"seedNum\":0,\"seedPrice\":10,\"status\":1,\"unlockPrice\":50},{\"countDownSecond\":0,\"id\":3,\"name\":\"南瓜\",\"profit\":30,\"second\":300,\"seedNum\":0,\"seedPrice\":20,\"status\":2,\"unlockPrice\":100},{\"countDownSecond\":10,\"id\":4,\"name\":\"萝卜\",\"profit\":60,\"second\":600,\"seedNum\":0,\"seedPrice\":40,\"status\":3,\"unlockPrice\":200},{\"countDownSecond\":0,\"id\":5,\"name\":\"玉米\",\"profit\":110,\"second\":1800,\"seedNum\":0,\"seedPrice\":80,\"status\":4,\"unlockPrice\":300},{\"countDownSecond\":0,\"id\":6,\"name\":\"茄子\",\"profit\":200,\"second\":3600,\"seedNum\":0,\"seedPrice\":160,\"status\":0,\"unlockPrice\":500},{\"countDownSecond\":0,\"id\":7,\"name\":\"西瓜\",\"profit\":380,\"second\":7200,\"seedNum\":0,\"seedPrice\":320,\"status\":0,\"unlockPrice\":1000},{\"countDownSecond\":0,\"id\":8,\"name\":\"葡萄\",\"profit\":712,\"second\":14400,\"seedNum\":0,\"seedPrice\":640,\"status\":0,\"unlockPrice\":2500},{\"countDownSecond\":0,\"id\":9,\"name\":\"草莓\",\"profit\":1352,\"second\":21600,\"seedNum\":0,\"seedPrice\":1280,\"status\":0,\"unlockPrice\":5000}]}"));
            // Fed through the same path as a host reply, so the land objects handle both the same
            // way.
            onInitFarmResult(listEntity.landList);
        }

    }

    public void onClickCloudSpeed()
    {
        try
        {
            mainActivity.Call("getCloudSpeed", new GameListenerHelper.ICallBackListener(this));
        }
        catch (System.Exception e)
        {
            Debug.Log("getCloudSpeed ERROR" + e.Message);
        }
    }

    /// <summary>
    /// Type 4 is routed to the accelerator call with only the land id. Every other type goes to
    /// getUnlockLand with both id and type.
    /// </summary>
    public void onClickUnlockLand(int id, int type)
    {
        if (type == 4)
        {
            onClickAcceleratedWater(id);
        }
        else
        {
            try
            {
                mainActivity.Call("getUnlockLand", new GameListenerHelper.ICallBackListener(this), id, type);
            }
            catch (System.Exception e)
            {
                Debug.Log("getUnlockLand ERROR" + e.Message);
            }
        }

    }
    private void onClickAcceleratedWater(int id)
    {
        try
        {
            mainActivity.Call("getUseAccelerators", new GameListenerHelper.ICallBackListener(this), id);
        }
        catch (System.Exception e)
        {
            Debug.Log("getUseAccelerators ERROR" + e.Message);
        }
    }

    public void onInitFarmResult(LandEntity[] landList)
    {
        Debug.Log("onInitFarmResult" + (landList != null ? landList.Length : 0));
        if (landList != null)
        {
            for (int i = 0; i < landList.Length; i++)
            {
                // BroadcastMessage from the root reaches every component with updateLand under it.
                // Each LandControl keeps only the entry whose name matches its tag.
                transform.root.BroadcastMessage("updateLand", landList[i]);
            }
        }

    }


    public void onSpeedUpSuccess(StatusEntity status)
    {
        // Stores the remaining use count from the reply, closes the dialog, then restarts the
        // title countdown from cloudSecond. Requires active objects named dialog and TitleView.
        GameObject.Find("dialog").GetComponent<DialogControl>().CloudSpeedNum = status.num;
        GameObject.Find("dialog").GetComponent<DialogControl>().closeCloudSpeedDialog();
        GameObject.Find("TitleView").GetComponent<TitleControl>().onCloudSecondResult(status.cloudSecond);

        // Stopping a running animation leaves its cloud alive; showCloudSpeedAnimation destroys it
        // when it starts.
        if (flyCloudControl != null) StopCoroutine(flyCloudControl);
        flyCloudControl = StartCoroutine(showCloudSpeedAnimation());

    }
    public void onUnLockLandSuccess(StatusEntity status)
    {
        // Reloads the full list rather than patching one land, so every land redraws from the host
        // state.
        getLandList();
    }
    public void onUseAcceleratorSuccess(StatusEntity status)
    {
        getLandList();
    }

    public void onError(string message)
    {
        Debug.Log("Farm Error" + message);
        // Any farm error closes the cloud speed dialog, including errors from an unlock or list
        // request.
        GameObject.Find("dialog").GetComponent<DialogControl>().closeCloudSpeedDialog();
    }

    IEnumerator showCloudSpeedAnimation()
    {
        // Clears a cloud left by a stopped run, so at most one stays on screen.
        if (flyCloud != null)
        {
            Destroy(flyCloud);
        }

        flyCloud = Instantiate(cloudSpeedAnim, cloudSpeedImgBtn.transform.position, Quaternion.identity);
        // Parented to the button so it moves with it; it is removed after 2 seconds.
        flyCloud.transform.parent = cloudSpeedImgBtn.transform;

        yield return new WaitForSeconds(2f);
        Destroy(flyCloud);
    }
}
