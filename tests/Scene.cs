using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

// The stand-in is global state: one test at a time, each from an empty scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds a scene as Unity loads one: inside an inactive root, so that each script wakes with its
// fields set, on the first frame or Wake().
static class Scene
{
    static readonly StringWriter console = new StringWriter();
    static Transform root;

    public static void New(string sceneName = "level_platform")
    {
        Console.SetOut(console);
        Log();
        Host.Reset(sceneName);
        PlayerPrefs.DeleteAll();
        root = new GameObject("scene").transform;
        root.gameObject.SetActive(false);
    }

    public static GameObject Go(string name, params Type[] components) => Go(name, Vector3.zero, null, components);

    public static GameObject Go(string name, Vector3 position, Transform parent = null, params Type[] components)
    {
        var go = new GameObject(name, components.Where(t => t == typeof(RectTransform)).ToArray());
        go.transform.parent = parent ?? root;
        go.transform.localPosition = position;
        foreach (Type t in components.Where(t => t != typeof(RectTransform))) go.AddComponent(t);
        return go;
    }

    public static T Add<T>(string name, Vector3 position = default, Transform parent = null) where T : Component =>
        Go(name, position, parent, typeof(T)).GetComponent<T>();

    // Gives the AudioFX on the object a speaker and the named clips.
    public static AudioFX Sounds(GameObject go, AudioSource speaker, params string[] clips)
    {
        AudioFX afx = go.GetComponent<AudioFX>();
        afx.AudioSource = speaker;
        foreach (string clip in clips) typeof(AudioFX).GetField(clip).SetValue(afx, Clip(clip));
        return afx;
    }

    public static AudioClip Clip(string name) => new AudioClip { name = name };

    public static void Wake() => root.gameObject.SetActive(true);

    public static void Frames(int count, float deltaTime = 0.02f)
    {
        Wake();
        for (int i = 0; i < count; i++) Host.Frame(deltaTime);
    }

    // Runs frames until the condition holds, giving downloads time between them.
    public static void Until(Func<bool> condition)
    {
        for (int i = 0; i < 1000; i++)
        {
            if (condition()) return;
            Frames(1);
            Thread.Sleep(2);
        }
        Assert.Fail("the condition never held");
    }

    // What the scripts printed since the last call, the sounds and videos that played among it.
    public static string Log()
    {
        string text = console.ToString();
        console.GetStringBuilder().Clear();
        return text;
    }

    // Sets a [SerializeField] field, as the inspector does.
    public static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    public static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.001f) =>
        Assert.True(Vector3.Distance(expected, actual) < tolerance, $"expected {expected}, got {actual}");
}

// The hosts that the code names are reached through this proxy on the loopback: it serves what a
// test gives it by absolute URL, and 404 for the rest.
static class Web
{
    public static readonly ConcurrentDictionary<string, byte[]> Replies = new ConcurrentDictionary<string, byte[]>();

    static Web()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        WebRequest.DefaultWebProxy = HttpClient.DefaultProxy = new WebProxy("http://" + listener.LocalEndpoint);
        new Thread(() =>
        {
            while (true)
            {
                using TcpClient client = listener.AcceptTcpClient();
                using NetworkStream stream = client.GetStream();
                var reader = new StreamReader(stream);
                string url = reader.ReadLine()?.Split(' ')[1] ?? "";
                while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                Replies.TryGetValue(url, out byte[] body);
                string status = body == null ? "404 Not Found" : "200 OK";
                body ??= new byte[0];
                stream.Write(Encoding.ASCII.GetBytes($"HTTP/1.1 {status}\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n").Concat(body).ToArray());
            }
        }) { IsBackground = true }.Start();
    }

    public static void Serve(string url, object body) => Replies[url] = body as byte[] ?? Encoding.UTF8.GetBytes((string)body);
}
