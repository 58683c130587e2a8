/*
 * Drives the look of one farm plot. FarmControl broadcasts every land entry to updateLand, and the
 * plot keeps only the one whose name equals its own tag. It then stores the id, picks seed and
 * fruit sprites, hides every view and turns on the set matching the status. Status 2 also starts a
 * per-second countdown label. Clicks go back to FarmControl with the stored id, and the
 * accelerator action plays a short water animation here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class LandControl : MonoBehaviour
{

    public GameObject greenLand;
    public GameObject yellowLand;
    public GameObject paiziView;
    public GameObject pipe_fruit;
    public GameObject seedView;
    public GameObject waterView;
    public GameObject coinView;
    public Text unLock_priceTv;
    public Text unLock_nameTv;

    public Text fruit_timeTv;
    public GameObject acceleratedWaterObj;
    public GameObject acceleratedWaterParentObj;
    /// <summary>
    /// Land id from the last matching entry. It is zero until updateLand has matched once, and is
    /// sent with every click.
    /// </summary>
    private int fruit_id;

    private Coroutine fruitTimeControl;//计时由 服务器计算转换

    private Coroutine acceleratedWaterControl;
    private GameObject acceleratedWater;



    //作物植物状态显示

    public void onClickLandType(int type)
    {
        // Requires an active object named Form_land carrying FarmControl, where type 4 takes the
        // accelerator path.
        GameObject.Find("Form_land").GetComponent<FarmControl>().onClickUnlockLand(fruit_id, type);
        if (type == 4)
        {
            if (acceleratedWaterControl != null) StopCoroutine(acceleratedWaterControl);
            // The water view is hidden at once and only returns when the land list next reloads.
            waterView.SetActive(false);
            acceleratedWaterControl = StartCoroutine(showAcceleratedWaterAnimation());
        }
    }

    public void updateLand(LandEntity land)
    {

        // Every plot receives every entry, so this tag check is what ties an entry to this plot.
        // An entry whose name matches no tag is ignored.
        if (land.name.Equals(transform.tag))
        {
            //赋值
            fruit_id = land.id;
            //解决白菜未种植无视频次数
            try
            {
                // A missing seed or RipeFruit component only logs, so the plot's views still
                // update.
                GetComponent<seed>().setSeedType(fruit_id);
            }
            catch (System.Exception e)
            {
                Debug.Log("Seed ERROR" + e.Message);
            }

            try
            {
                GetComponent<RipeFruit>().setFruitType(fruit_id);
            }
            catch (System.Exception e)
            {
                Debug.Log("RipeFruit ERROR" + e.Message);
            }


            // All views are reset first so parts of the previous status never stay visible. An
            // unknown status leaves them all hidden.
            greenLand.SetActive(false);
            yellowLand.SetActive(false);
            paiziView.SetActive(false);
            pipe_fruit.SetActive(false);
            seedView.SetActive(false);
            waterView.SetActive(false);
            coinView.SetActive(false);

            fruit_timeTv.gameObject.SetActive(false);
            //重置显示

            switch (land.status)
            {
                case 0:
                    greenLand.SetActive(true);
                    break;
                case 1:
                    yellowLand.SetActive(true);
                    seedView.SetActive(true);
                    break;
                case 2:
                    yellowLand.SetActive(true);
                    pipe_fruit.SetActive(true);
                    waterView.SetActive(true);
                    // Counts down from the host's countDownSecond.
                    setFruitTime(land.countDownSecond);
                    //大于0。说明在种植，等于0 说明可以收阿
                    break;
                case 3:
                    yellowLand.SetActive(true);
                    coinView.SetActive(true);
                    pipe_fruit.SetActive(true);
                    break;
                case 4:
                    // Status 4 shows the unlock sign with the land name and unlockPrice.
                    unLock_nameTv.text = "解锁" + land.name;
                    unLock_priceTv.text = land.unlockPrice.ToString();
                    greenLand.SetActive(true);
                    paiziView.SetActive(true);
                    break;
            }

        }
    }


    private void setFruitTime(int second)
    {
        Debug.Log("second" + second);
        // Stops a countdown from an earlier update, so two never tick the same label.
        if (fruitTimeControl != null) StopCoroutine(fruitTimeControl);
        fruit_timeTv.gameObject.SetActive(true);
        fruitTimeControl = StartCoroutine(fruitCountDown(second));
    }


    /// <summary>
    /// Each real second lowers the value and shows it. For example, from 3 the label shows 2, 1, 0,
    /// and one second after reaching 0 it is hidden. The loop test stays true at 0, so the
    /// StopCoroutine call is what ends it.
    /// </summary>
    IEnumerator fruitCountDown(int second)
    {
        while (second >= 0)
        {
            yield return new WaitForSecondsRealtime(1);//此方法不受 timeScale 影响
            if (second <= 0)
            {
                fruit_timeTv.gameObject.SetActive(false);
                StopCoroutine(fruitTimeControl);
            }
            else
            {
                second--;
            }

            fruit_timeTv.text = UnityUtil.getCountdown(second);
        }
    }

    IEnumerator showAcceleratedWaterAnimation()
    {
        // Removes a drop left by a run that onClickLandType stopped, keeping at most one on
        // screen.
        if (acceleratedWater != null)
        {
            Destroy(acceleratedWater);
        }

        acceleratedWater = Instantiate(acceleratedWaterObj, acceleratedWaterParentObj.transform.position, Quaternion.identity);
        acceleratedWater.transform.parent = acceleratedWaterParentObj.transform;

        // Uses scaled time, unlike the countdown, so it stretches with Time.timeScale.
        yield return new WaitForSeconds(1.5f);
        Destroy(acceleratedWater);
    }


}
