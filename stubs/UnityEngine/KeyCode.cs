// Stand-in for Unity's KeyCode, not the real engine: the keys the game reads.
namespace UnityEngine
{
    public enum KeyCode
    {
        Backspace = 8,
        Return = 13,
        Escape = 27,
    }
}
