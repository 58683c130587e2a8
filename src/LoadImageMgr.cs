using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Loads images from urls; used from inside a script's coroutine.
/// </summary>
public class LoadImageMgr
{
    public static LoadImageMgr instance = new LoadImageMgr();

    /// <summary>
    /// Hands the texture to cb once loaded; on failure the error is logged and cb is not called.
    /// </summary>
    public IEnumerator LoadImage(string url, Action<Texture2D> cb)
    {
        UnityWebRequest request = UnityWebRequestTexture.GetTexture(url);
        yield return request.SendWebRequest();
        if (string.IsNullOrEmpty(request.error))
        {
            cb(DownloadHandlerTexture.GetContent(request));
        }
        else
        {
            Debug.Log("LoadImage ERROR" + url + " " + request.error);
        }
    }
}
