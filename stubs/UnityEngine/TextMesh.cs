// Stand-in for Unity's TextMesh, not the real engine: listed as its text.
namespace UnityEngine
{
    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;

        internal override void OnAdd()
        {
            if (GetComponent<MeshRenderer>() == null)
                gameObject.AddComponent<MeshRenderer>();
        }

        internal override string Describe()
        {
            return string.IsNullOrEmpty(text) ? null : "\"" + text + "\"" + Engine.Alpha(color);
        }
    }
}
