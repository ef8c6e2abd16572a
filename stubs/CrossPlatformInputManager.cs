// Stand-in for Unity Standard Assets' cross-platform input (UnityStandardAssets.CrossPlatformInput):
// virtual axes that the on-screen controls, or here the host, set by name.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0f;

        public static void SetAxis(string name, float value)
        {
            axes[name] = value;
        }
    }
}
