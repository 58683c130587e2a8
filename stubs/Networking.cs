// Stand-in of Unity's networking module, not the module: it really fetches file:// and
// http(s):// urls, at once, and a texture just holds the bytes.
using System;
using System.IO;
using System.Net.Http;

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        internal string url;
        internal byte[] data;

        public string error { get; private set; }

        public AsyncOperation SendWebRequest()
        {
            try
            {
                Uri uri = new Uri(url);
                data = uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : client.GetByteArrayAsync(uri).Result;
            }
            catch (Exception e)
            {
                error = (e.InnerException ?? e).Message;
            }
            return new AsyncOperation { isDone = true };
        }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri)
        {
            return new UnityWebRequest { url = uri };
        }
    }

    public static class DownloadHandlerTexture
    {
        public static Texture2D GetContent(UnityWebRequest www)
        {
            return new Texture2D(www.data);
        }
    }
}
