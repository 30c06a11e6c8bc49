// Stand-in for UnityEngine.UI.Toggle.
namespace UnityEngine.UI
{
    public class Toggle : Selectable
    {
        public bool isOn;
    }
}
