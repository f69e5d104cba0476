// Stand-in for TextMeshPro, part of the Unity engine here: a text that is only held, never drawn.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;
    }
}
