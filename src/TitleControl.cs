/*
 * Top bar: shows coin, money and clock counts, the cloud speed-up countdown, the avatar and the
 * music toggle. Awake asks the Android host for home info through a GameListenerHelper proxy. The
 * reply fills cached strings that OnGUI copies into the labels, hands the cloud use count to
 * DialogControl and restarts the countdown. DialogControl reads the remaining seconds, exposed as
 * CloudSpeedTime, to decide whether the speed-up dialog may open. FarmControl resets them after a
 * speed-up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TitleControl : MonoBehaviour, GameListenerHelper.IHomeListener
{
    public RawImage image;

    public Text moneyNumTv;
    public Text coinNumTv;
    public Text subClockNumTv;
    public Text cloudSpeedTimeTv;


    public Image musicOpenImg;
    public Image musicCloseImg;
    public string url;



    private AndroidJavaObject mainActivity;

    /// <summary>
    /// Cached label strings. Host replies write these, and OnGUI copies them into the Text fields.
    /// </summary>
    string moneyValue;
    string coinValue;
    string subClockValue;



    private Coroutine timeControl;//计时由 服务器计算转换
    /// <summary>
    /// Remaining cloud speed-up seconds, lowered each real second by cloudCountDown.
    /// </summary>
    private int cloudSpeedTime;

    void Awake()
    {
        AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mainActivity = jclass.GetStatic<AndroidJavaObject>("currentActivity");

        // Restores the saved music choice; onClickMusic also writes the value back.
        onClickMusic(SaveData.GetIns().getMusicTag());
        getHomeInfo();
    }
    void Start()
    {

        if (null == image) image = GetComponent<RawImage>();
        // LoadImage treats an empty url as missing and uses its default.
        if (url == null) url = "";
        try
        {
            LoadImage();
        }
        catch
        {
            Debug.Log("LoadImage ERROR");
        }
    }

    void OnGUI()
    {
        coinNumTv.text = coinValue;
        moneyNumTv.text = moneyValue;
        subClockNumTv.text = subClockValue;
    }


    void LoadImage()
    {
        // Adds a new LoadImageHelper on each call, and the download coroutine runs on that
        // component.
        gameObject.AddComponent<LoadImageHelper>().LoadImage(image, url);
    }

    public void onClickMusic(int musicTag)
    {
        // Tag 0 shows the open image and any other value the closed image; the value is then
        // saved.
        if (musicTag == 0)
        {
            musicCloseImg.gameObject.SetActive(false);
            musicOpenImg.gameObject.SetActive(true);
        }
        else
        {
            musicCloseImg.gameObject.SetActive(true);
            musicOpenImg.gameObject.SetActive(false);
        }
        SaveData.GetIns().setMusicTag(musicTag);
    }



    public void getHomeInfo()
    {
        try
        {
            mainActivity.Call("getHomeInfo", new GameListenerHelper.ICallBackListener(this));
        }
        catch (System.Exception e)
        {
            Debug.Log("getTitleData ERROR" + e.Message);
        }
    }

    public void onCoinNumResult(int coinNum, int moneyNum,int subClockNum, int cloudNum)
    {
        Debug.Log("coin_num" + coinNum);
        coinValue = coinNum.ToString();
        Debug.Log("moneyNum" + moneyNum);
        moneyValue = moneyNum.ToString();
        Debug.Log("subClockNum" + subClockNum);
        subClockValue = subClockNum.ToString();
        Debug.Log("cloudNum" + cloudNum);
        // Requires an active object named dialog with DialogControl.
        GameObject.Find("dialog").GetComponent<DialogControl>().CloudSpeedNum = cloudNum;
    }
    public void onCloudSecondResult(int cloudSecondNum)
    {
        // A new value replaces any running countdown. Zero or less hides the label and starts
        // none.
        if (timeControl != null) StopCoroutine(timeControl);
        cloudSpeedTime = cloudSecondNum;

        if (cloudSecondNum > 0)
        {

            //展示大于0样式
            cloudSpeedTimeTv.text = UnityUtil.getCountdown(cloudSpeedTime);
            cloudSpeedTimeTv.gameObject.SetActive(true);
            timeControl = StartCoroutine(cloudCountDown());

        }
        else
        {
            //展示等于0样式
            cloudSpeedTimeTv.gameObject.SetActive(false);
        }

    }

    public int CloudSpeedTime { get => cloudSpeedTime; set => cloudSpeedTime = value; }



    IEnumerator cloudCountDown()
    {
        // Same pattern as the land countdown. The loop test stays true at 0, so StopCoroutine ends
        // it one second after the value reaches 0, with the label hidden.
        while (cloudSpeedTime >= 0)
        {
            yield return new WaitForSecondsRealtime(1);//此方法不受 timeScale 影响
            if (cloudSpeedTime <= 0)
            {
                cloudSpeedTimeTv.gameObject.SetActive(false);
                StopCoroutine(timeControl);
            }
            else
            {
                cloudSpeedTime--;
            }
            cloudSpeedTimeTv.text = UnityUtil.getCountdown(cloudSpeedTime);
        }
    }

    /// <summary>
    /// On failure the labels show 0; the stored values are set too, as OnGUI copies them over.
    /// </summary>
    public void onError(string message)
    {
        moneyNumTv.text = moneyValue = "0元";
        coinNumTv.text = coinValue = "0";
        subClockNumTv.text = subClockValue = "0";
    }
}
