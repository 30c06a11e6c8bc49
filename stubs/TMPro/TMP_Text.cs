// Stand-in for TMPro.TMP_Text: rich text kept as written.
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        public string text = "";
    }
}
