// Stand-in of the Android host app and the game server behind it, not the app: the activity that
// the scripts reach through UnityPlayer.currentActivity, answering their calls from a JSON state
// file. As the real host answers after its round trip, each answer comes on the following frame,
// through the listener's Invoke.
using System;
using System.IO;
using LitJson;
using UnityEngine;

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        /// <summary>
        /// The host activity, or null where no host is in reach, as in the editor.
        /// </summary>
        public static object currentActivity;
    }

    /// <summary>
    /// The state holds home (the home info), cloudSecond (the countdown that a cloud speed-up
    /// starts), landList (the plots) and wareHouse (a plot list for each tab type, keyed "1", "2", …).
    /// </summary>
    public class HostActivity
    {
        readonly JsonData state;

        public HostActivity(string stateFile)
        {
            state = JsonMapper.ToObject(File.ReadAllText(stateFile));
        }

        static void answer(AndroidJavaProxy cb, string method, bool isSuccess, string result)
        {
            Engine.post(() => cb.Invoke(method, isSuccess, result));
        }

        /// <summary>
        /// The data as it is now: JsonData.ToJson() keeps the text of its first call, though a
        /// plot in it changes since; ToJson(writer) writes it anew.
        /// </summary>
        static string json(JsonData data)
        {
            JsonWriter writer = new JsonWriter();
            data.ToJson(writer);
            return writer.ToString();
        }

        static string landList(JsonData lands)
        {
            return "{\"landList\":" + json(lands) + "}";
        }

        JsonData land(int id)
        {
            JsonData lands = state["landList"];
            for (int i = 0; i < lands.Count; i++)
            {
                if ((int)lands[i]["id"] == id) return lands[i];
            }
            return null;
        }

        public void getHomeInfo(AndroidJavaProxy cb)
        {
            if (state.ContainsKey("home")) answer(cb, "onHomeSuccess", true, json(state["home"]));
            else answer(cb, "onHomeSuccess", false, "no home info");
        }

        public void getListLand(AndroidJavaProxy cb)
        {
            answer(cb, "onFarmLandListSuccess", true, landList(state["landList"]));
        }

        /// <summary>
        /// Uses up one cloud speed-up and starts its countdown.
        /// </summary>
        public void getCloudSpeed(AndroidJavaProxy cb)
        {
            JsonData home = state["home"];
            int num = (int)home["cloudNum"] - 1;
            if (num < 0)
            {
                answer(cb, "onCloudSpeedSuccess", false, "no cloud speed-up left today");
                return;
            }
            home["cloudNum"] = num;
            home["cloudSecond"] = (int)state["cloudSecond"];
            answer(cb, "onCloudSpeedSuccess", true, "{\"status\":1,\"num\":" + num + ",\"cloudSecond\":" + (int)state["cloudSecond"] + "}");
        }

        /// <summary>
        /// Moves the plot on one step: unlocked (4 to 1), sown (1 to 2, growing for its second) or
        /// harvested (3 to 1).
        /// </summary>
        public void getUnlockLand(AndroidJavaProxy cb, int id, int type)
        {
            JsonData plot = land(id);
            int status = plot == null ? -1 : (int)plot["status"];
            if (status == 1)
            {
                plot["status"] = 2;
                plot["countDownSecond"] = (int)plot["second"];
            }
            else if (status == 3 || status == 4)
            {
                plot["status"] = 1;
            }
            else
            {
                answer(cb, "onUnLockLandSuccess", false, "plot " + id + " can't move on from status " + status);
                return;
            }
            answer(cb, "onUnLockLandSuccess", true, "{\"status\":1}");
        }

        /// <summary>
        /// Speed-up water halves a growing plot's countdown.
        /// </summary>
        public void getUseAccelerators(AndroidJavaProxy cb, int id)
        {
            JsonData plot = land(id);
            if (plot == null || (int)plot["status"] != 2)
            {
                answer(cb, "onUseAcceleratorSuccess", false, "plot " + id + " is not growing");
                return;
            }
            plot["countDownSecond"] = (int)plot["countDownSecond"] / 2;
            answer(cb, "onUseAcceleratorSuccess", true, "{\"status\":1}");
        }

        public void getWareHouseData(AndroidJavaProxy cb, int type)
        {
            JsonData wareHouse = state["wareHouse"];
            if (wareHouse.ContainsKey(type.ToString())) answer(cb, "onHomeWareListSuccess", true, landList(wareHouse[type.ToString()]));
            else answer(cb, "onHomeWareListSuccess", false, "no warehouse tab " + type);
        }

        public void gotoWithdrawPage()
        {
            Console.WriteLine("host: withdraw page");
        }

        public void ranklistClick()
        {
            Console.WriteLine("host: rank list page");
        }

        public void oneveryDayWelfareClick()
        {
            Console.WriteLine("host: daily welfare page");
        }

        public void clockInMakeMoney()
        {
            Console.WriteLine("host: clock-in page");
        }
    }
}
