/*
 * Routes ad requests to per-type callbacks. CallAdEvent stores a callback under the numeric value
 * of an AndroidToolEnum member. VideoAd then reports success at once through AdSuccessCallBack,
 * which parses that number back and invokes the stored delegate. A lazily created singleton on a
 * persistent GameObject holds the callback table, and Awake fills it with one empty slot per enum
 * member.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary> 安卓工具 </summary>
public class AndroidTool : MonoBehaviour
{
    //单例
    private static AndroidTool _single;
    public static AndroidTool single
    {
        get
        {
            // The first access creates the host object. AddComponent runs Awake immediately, so
            // the callback table exists before the instance is returned.
            if (_single == null)
            {
                GameObject go = new GameObject(objName);
                _single = go.AddComponent<AndroidTool>();
                DontDestroyOnLoad(go);
            }
            return _single;
        }
    }
    private AndroidJavaClass jc;
    private AndroidJavaObject jo;
    private Dictionary<int, System.Delegate> actions;
    private void Awake()
    {
        actions = new Dictionary<int, System.Delegate>();
        foreach (AndroidToolEnum i in System.Enum.GetValues(typeof(AndroidToolEnum)))
        {
            // Pre-creating a key for every enum value means the indexers in CallAdEvent,
            // AdSuccessCallBack and RemoveEvent find a key for any defined member.
            actions.Add((int)i, null);
        }
    }
    private string evaluating = "EVALUATING";
    private string oppo = "OPPO";
    private string vivo = "VIVO";
    private string other = "OTHER";
    public void CallAdEvent(AndroidToolEnum type, AdCallBack callBack)
    {
        // Assignment replaces any callback already stored for this type instead of combining with
        // it.
        actions[(int)type] = callBack;
        VideoAd(type);
    }
    private static string objName = "AndroidObj";

    private static string gameVideo1 = "GameVideo1";//使用金币视频播放
    private static string noDataVideo = "NoDataVideo";//无数据视频广告
    private static string gameVideo2 = "ChaPing";

    public delegate void AdCallBack();//委托

    public void UnlockGreens()
    {

    }

    private void VideoAd(AndroidToolEnum i = AndroidToolEnum.None)
    {
        Debug.Log(string.Format("视频广告{0}", i));
        // The enum value travels as its integer text: a member with value 2 becomes "2" and is
        // parsed back to key 2.
        AdSuccessCallBack(((int)i).ToString());
    }
    private void NoDataValue()
    {
        Debug.Log("noDataVideo");
    }
    public void InterstitialAd()
    {
        Debug.Log(string.Format("插屏广告"));
    }
    public void KeFu()
    {
        Debug.Log("Kefu");
    }
    public void MoreGame()
    {
        Debug.Log("MoreGame");
    }
    private void AdSuccessCallBack(string iStr = "0")
    {
        int i = int.Parse(iStr);
        // A slot that was never filled, or was emptied by RemoveEvent, throws here instead of
        // invoking.
        if (actions[i] == null)
        {
            throw new System.Exception(string.Format("此委托没有数据{0}", (AndroidToolEnum)i));
        }
        AdCallBack ad = (AdCallBack)actions[i];
        ad();
    }
    public void RemoveEvent(AndroidToolEnum type, AdCallBack callBack)
    {
        // Delegate.Remove returns null when the removed callback was the only one, which leaves
        // the slot empty.
        actions[(int)type] = System.Delegate.Remove(actions[(int)type], callBack);
    }
}
