// Stand-in for Unity 3's platform services: iPhoneSettings, iPhoneKeyboard and the movie player
// (plain stand-ins: the movie call is recorded and returns), AndroidJavaClass / AndroidJavaObject
// (the billing side: Call records the request, and nothing is ever paid from here), and WWW.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum iPhoneScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
    public enum iPhoneMovieControlMode { Full, Minimal, CancelOnTouch, Hidden }
    public enum iPhoneMovieScalingMode { None, AspectFit, AspectFill, Fill }
    public enum iPhoneGeneration { Unknown, iPhone, iPhone3G, iPhone3GS, iPhone4, iPad1Gen }

    public static class iPhoneSettings
    {
        public static iPhoneScreenOrientation screenOrientation = iPhoneScreenOrientation.Portrait;
        public static iPhoneGeneration generation = iPhoneGeneration.iPhone4;
        public static bool screenCanDarken = true;
    }
    public static class iPhoneKeyboard
    {
        public static bool autorotateToPortrait = true, autorotateToPortraitUpsideDown = true, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
    }
    public static class iPhoneUtils
    {
        // The movies asked for, in order; nothing is shown.
        public static readonly List<string> played = new List<string>();
        /// <summary>
        /// The path is only recorded and the call returns at once, unlike Unity, which plays the
        /// movie full screen before the game goes on.
        /// </summary>
        public static void PlayMovie(string path, Color bg, iPhoneMovieControlMode mode) { played.Add(path); }
        public static void PlayMovie(string path, Color bg, iPhoneMovieControlMode mode, iPhoneMovieScalingMode scaling) { played.Add(path); }
        /// <summary>
        /// Does nothing here, unlike Unity, which vibrates the device.
        /// </summary>
        public static void Vibrate() { }
    }

    public class AndroidJavaObject : IDisposable
    {
        // Every Call made on any Java object, as "class.method(args)"; none is carried out.
        public static readonly List<string> calls = new List<string>();
        internal readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        public void Call(string method, params object[] args) { calls.Add(className + "." + method + "(" + string.Join(", ", args) + ")"); }
        /// <summary>
        /// Nothing reaches Java: the call is only recorded and default(T) comes back, unlike Unity,
        /// which returns the Java method's result.
        /// </summary>
        public T Call<T>(string method, params object[] args) { Call(method, args); return default(T); }
        public void CallStatic(string method, params object[] args) { Call(method, args); }
        public T CallStatic<T>(string method, params object[] args) { Call(method, args); return default(T); }
        public T GetStatic<T>(string field)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + field);
            return default(T);
        }
        /// <summary>
        /// Always gives default(T) here, unlike Unity, which reads the Java field.
        /// </summary>
        public T Get<T>(string field) { return default(T); }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    // A real HTTP GET through HttpClient. StandIn.Host.WWWHosts maps a host name to an address on
    // this machine, so that a test can serve a site's files on loopback.
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public static readonly Dictionary<string, string> hostMap = new Dictionary<string, string>();
        readonly Task task;
        byte[] data;
        string err;
        public string url { get; private set; }

        public WWW(string url)
        {
            this.url = url;
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) { err = "Malformed URL"; task = Task.CompletedTask; return; }
            string to;
            if (hostMap.TryGetValue(uri.Host, out to))
                uri = new Uri(uri.Scheme + "://" + to + uri.PathAndQuery);
            else if (!uri.IsLoopback) { err = "Couldn't resolve host name"; task = Task.CompletedTask; return; }
            task = Fetch(uri);
        }
        async Task Fetch(Uri uri)
        {
            try
            {
                var r = await client.GetAsync(uri).ConfigureAwait(false);
                if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
                else data = await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
            }
            catch (Exception e) { err = e.Message; }
        }

        public bool isDone { get { return task.IsCompleted; } }
        /// <summary>
        /// Only 0 or 1 here, unlike Unity, which reports the fraction downloaded so far.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get { return isDone ? err : null; } }
        public byte[] bytes { get { return isDone ? data : null; } }
        public string text { get { return isDone && data != null ? System.Text.Encoding.UTF8.GetString(data) : ""; } }
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(8, 8) { name = url };
                if (isDone && data != null) t.LoadImage(data);
                return t;
            }
        }
        public void LoadImageIntoTexture(Texture2D t) { if (isDone && data != null) t.LoadImage(data); }
        public void Dispose() { }
    }
}
