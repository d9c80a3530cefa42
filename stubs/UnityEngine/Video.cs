// Stand-in for Unity's VideoPlayer (the video screen is a device): a clip that plays is written
// to the console.
using System;

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public string url;
        public bool isPrepared { get; private set; }

        public void Prepare() => isPrepared = true;
        public void Play() => Console.WriteLine($"VideoPlayer plays {url}");
        public void Stop() => isPrepared = false;
    }
}
