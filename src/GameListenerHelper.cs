/*
 * Bridges Java callbacks back into Unity listeners. The Unity side passes an ICallBackListener, an
 * AndroidJavaProxy for the Java interface named in javaInterface, to a host method. The host later
 * calls one of its methods by name with a success flag and a string. On success the string is
 * parsed as JSON into the matching entity and handed to the listener; on failure the string goes
 * to the listener's onError. Each proxy wraps exactly one listener kind, chosen by the constructor
 * overload.
 */
using System;
using UnityEngine;
using LitJson;

public class GameListenerHelper
{
    /// <summary>
    /// Fully qualified name of the Java interface the proxy implements. It must match the host side
    /// for the host's calls to reach these methods.
    /// </summary>
    private static string javaInterface = "com.ym.game.IUnitySendMessageCallback";

    /**
     * 获取HomeInfo 消息
     */
    public interface IHomeListener
    {
        void onCoinNumResult(int coinNum, int moneyNum,int subClockNum, int cloudNum);
        void onCloudSecondResult(int cloudSecondNum);
        void onError(string message);
    }

    /**
    * 获取农场数据
    */
    public interface IFarmListener
    {
        void onInitFarmResult(LandEntity[] landList);

        void onSpeedUpSuccess(StatusEntity status);

        void onUnLockLandSuccess(StatusEntity status);
        void onUseAcceleratorSuccess(StatusEntity status);
        void onError(string message);
    }

    /**
    * 获取仓库数据
    */
    public interface IHomeWareListener
    {
        void onHomeWareListResult(LandEntity[] landList);
        void onError(string message);
    }

    public class ICallBackListener : AndroidJavaProxy
    {
        /// <summary>
        /// Only the field matching the constructor used is set and the others stay null. A proxy
        /// must therefore only receive callbacks for its own listener kind.
        /// </summary>
        private readonly IHomeListener titleListener;
        private readonly IFarmListener farmListener;
        private readonly IHomeWareListener wareListener;
        public ICallBackListener(IHomeListener listener) : base(javaInterface)
        {
            titleListener = listener;
        }

        public ICallBackListener(IFarmListener listener) : base(javaInterface)
        {
            farmListener = listener;
        }
        public ICallBackListener(IHomeWareListener listener) : base(javaInterface)
        {
            wareListener = listener;
        }

        //接收java消息
        void onHomeSuccess(bool isSuccess, string result)
        {
            if (isSuccess)
            {
                // Home info and status replies use Unity's JsonUtility; land lists use LitJson
                // below.
                var infoEntity = JsonUtility.FromJson<HomeInfoEntity>(result);
                titleListener.onCoinNumResult(infoEntity.coins, infoEntity.cents,infoEntity.subClockNum, infoEntity.cloudNum);
                titleListener.onCloudSecondResult(infoEntity.cloudSecond);
            }
            else
            {
                titleListener.onError(result);
            }
        }

        void onCloudSpeedSuccess(bool isSuccess, string result)
        {
            if (isSuccess)
            {
                var status = JsonUtility.FromJson<StatusEntity>(result);
                farmListener.onSpeedUpSuccess(status);
            }
            else
            {
                farmListener.onError(result);
            }
        }
        void onUnLockLandSuccess(bool isSuccess, string result)
        {
            if (isSuccess)
            {
                var status = JsonUtility.FromJson<StatusEntity>(result);
                farmListener.onUnLockLandSuccess(status);
            }
            else
            {
                farmListener.onError(result);
            }
        }
        void onUseAcceleratorSuccess(bool isSuccess, string result)
        {
            if (isSuccess)
            {
                var status = JsonUtility.FromJson<StatusEntity>(result);
                farmListener.onUseAcceleratorSuccess(status);
            }
            else
            {
                farmListener.onError(result);
            }
        }
        /// <summary>
        /// Land list reply for the farm. The landList array is passed on as is, and
        /// onInitFarmResult accepts a null array.
        /// </summary>
        void onFarmLandListSuccess(bool isSuccess, string result)
        {
            if (isSuccess)
            {
                var listEntity = JsonMapper.ToObject<LandListEntity>(new JsonReader(result));
                farmListener.onInitFarmResult(listEntity.landList);
            }
            else
            {
                farmListener.onError(result);
            }
        }
        /// <summary>
        /// Warehouse items reuse the same land entity shape.
        /// </summary>
        void onHomeWareListSuccess(bool isSuccess, string result)
        {
            if (isSuccess)
            {
                var listEntity = JsonMapper.ToObject<LandListEntity>(new JsonReader(result));
                wareListener.onHomeWareListResult(listEntity.landList);
            }
            else
            {
                wareListener.onError(result);
            }
        }
    }
}

/*返回数据类*/
[Serializable]
public class HomeInfoEntity
{
    /// <summary>
    /// Field names must match the JSON keys for JsonUtility to fill them. Unmatched fields stay 0.
    /// </summary>
    public int coins;
    public int ore;
    public int cents;
    public int subClockNum;
    public int cloudSecond;
    public int cloudNum;
}
