// Stand-in for TextMesh Pro (TMPro): text components that hold their text, as state.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        [field: SerializeField] public string text { get; set; } = "";

        public void SetText(string sourceText) => text = sourceText;
    }

    public class TextMeshPro : TMP_Text
    {
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
