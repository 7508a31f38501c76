// Stand-in for Unity Standard Assets' cross-platform input: a mobile button's press is read as down
// in the frame after it was pressed.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static Dictionary<string, int> pressedInFrame = new Dictionary<string, int>();

        public static void SetButtonDown(string name) => pressedInFrame[name] = Time.frameCount;

        public static bool GetButtonDown(string name) => pressedInFrame.TryGetValue(name, out int frame) && frame == Time.frameCount - 1;
    }
}
