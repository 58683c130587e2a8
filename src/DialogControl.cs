/*
 * Shows and hides the game's popup panels, and holds the remaining count of cloud speed-ups. Most
 * panels are paired with one shared backdrop object. Each show method turns on the backdrop plus
 * its panel, and the matching close turns both off. The home ware pair is the exception and
 * toggles only its own panel. TitleControl and FarmControl write the count from Java replies, and
 * it is shown in a label on every GUI pass.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class DialogControl : MonoBehaviour
{


    /// <summary>
    /// Remaining cloud speed-up uses. TitleControl.onCoinNumResult and FarmControl.onSpeedUpSuccess
    /// set it through CloudSpeedNum.
    /// </summary>
    int cloudSpeedNum;

    public int CloudSpeedNum { get => cloudSpeedNum; set => cloudSpeedNum = value; }

    /// <summary>
    /// Backdrop shared by every panel below except homeWare. Closing any one of those panels turns
    /// it off, even if another panel is still open.
    /// </summary>
    public GameObject dialog;
    public GameObject get_coin;
    public GameObject jiasu;
    public GameObject jiesuodikuai;
    public GameObject coin_not_enough;
    public GameObject use_speed_water;
    public GameObject cloud_speed;
    public GameObject homeWare;

    public Text cloudSpeedNumTv;

    void OnGUI()
    {
        // Rebuilt on every GUI event, so a new count shows without any explicit refresh call.
        cloudSpeedNumTv.text = "每天晚上0点重置视频次数(剩余" + cloudSpeedNum + "次)";

    }
    public void showGetCoin()
    {
        dialog.SetActive(true);
        get_coin.SetActive(true);
    }
    public void closeGetCoin()
    {
        dialog.SetActive(false);
        get_coin.SetActive(false);
    }

    public void showGetJiasu()
    {
        dialog.SetActive(true);
        jiasu.SetActive(true);
    }
    public void closeGetJiasu()
    {
        dialog.SetActive(false);
        jiasu.SetActive(false);
    }

    public void showJieSuoDiKuai()
    {
        dialog.SetActive(true);
        jiesuodikuai.SetActive(true);
    }
    public void closeJieSuoDiKuai()
    {
        dialog.SetActive(false);
        jiesuodikuai.SetActive(false);
    }

    public void showCoinNotEnough()
    {
        dialog.SetActive(true);
        coin_not_enough.SetActive(true);
    }
    public void closeCoinNotEnough()
    {
        dialog.SetActive(false);
        coin_not_enough.SetActive(false);
    }



    public void showUseSpeedWater()
    {
        dialog.SetActive(true);
        use_speed_water.SetActive(true);
    }
    public void closeUseSpeedWater()
    {
        dialog.SetActive(false);
        use_speed_water.SetActive(false);
    }

    public void showCloudSpeedDialog()
    {


        // Opens only when uses remain and TitleControl's countdown has reached zero. For example,
        // a count of 2 with 30 seconds left does nothing. Requires an active object named
        // TitleView.
        int cloudSpeedTime = GameObject.Find("TitleView").GetComponent<TitleControl>().CloudSpeedTime;
        Debug.Log(cloudSpeedNum + "cloudSpeedNum" + cloudSpeedTime + "time");
        if (cloudSpeedNum > 0 && cloudSpeedTime <= 0)
        {
            dialog.SetActive(true);
            cloud_speed.SetActive(true);
        }
    }
    public void closeCloudSpeedDialog()
    {
        dialog.SetActive(false);
        cloud_speed.SetActive(false);
    }

    /// <summary>
    /// Leaves the shared backdrop as it is.
    /// </summary>
    public void showHomeWareDialog()
    {
        homeWare.SetActive(true);

    }
    public void closeHomeWareDialog()
    {
        homeWare.SetActive(false);
    }
}
