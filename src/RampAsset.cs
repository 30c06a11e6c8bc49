/*
 * Asset-menu settings for a gradient ramp: flag, gradient, size, overwrite flag.
 */
using UnityEngine;
[CreateAssetMenu]
public class RampAsset : ScriptableObject {
    public bool up = false;
    public Gradient gradient = new Gradient();
    public int size = 16;
    public bool overwriteExisting = true;
}
