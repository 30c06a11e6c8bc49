/*
 * Names the kinds of ad callback, from none to skin unlocks.
 */
using UnityEngine;

/// <summary> 广告回调类型 </summary>
public enum AndroidToolEnum
{
    None,
    Appconfigs,
    UnlockMainTaskTip,
    UnlockLevel,
    UnlockUpBodySkin,
    UnlockDownBodySkin,
    UnlockPlayerSkin
}
