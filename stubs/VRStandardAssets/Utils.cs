// Stand-in for VR Standard Assets (outside code, not served by a registry). The headset's eye
// raycaster is not rebuilt: the host calls Over, Out, Click and DoubleClick where it would.
using System;

namespace VRStandardAssets.Utils
{
    public class VRInteractiveItem : UnityEngine.MonoBehaviour
    {
        public event Action OnOver;
        public event Action OnOut;
        public event Action OnClick;
        public event Action OnDoubleClick;

        public bool IsOver { get; private set; }

        public void Over() { IsOver = true; OnOver?.Invoke(); }
        public void Out() { IsOver = false; OnOut?.Invoke(); }
        public void Click() => OnClick?.Invoke();
        public void DoubleClick() => OnDoubleClick?.Invoke();
    }

    // The camera fade is a device: it writes to the console that the view fades.
    public class VRCameraFade : UnityEngine.MonoBehaviour
    {
        public void FadeOut(float duration, bool fadeAudio) => Console.WriteLine($"VRCameraFade fades out over {duration} s");
    }
}
