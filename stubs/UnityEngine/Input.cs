// Stand-in for the Unity engine: the keyboard, as the keys held during Engine.RunFrame.
namespace UnityEngine
{
    public enum KeyCode { Return, KeypadEnter, G, H, M, N, O, P, Q, W, X, Z }

    public static class Input
    {
        // True while the key is held down.
        public static bool GetKey(KeyCode key)
        {
            return Engine.heldKeys.Contains(key);
        }
    }
}
