// Stand-in for Unity's TextAsset, not the real engine.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text;
    }
}
