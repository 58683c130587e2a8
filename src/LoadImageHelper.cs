/*
 * Loads a remote image into a RawImage, using defaultUrl when the url is null or empty.
 * LoadImageMgr.instance does the download, and the callback assigns the texture.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class LoadImageHelper : MonoBehaviour
{
    string defaultUrl = "http://images.example/avatar/default.jpg";

    //图片加载
    public void LoadImage(RawImage rawImage, string url)
    {
        if (string.IsNullOrEmpty(url)) url = defaultUrl;
        StartCoroutine(LoadTexture(url, (Texture2D tex) => { rawImage.texture = tex; }));
    }
    IEnumerator LoadTexture(string url, Action<Texture2D> cb)
    {
        yield return LoadImageMgr.instance.LoadImage(url, cb);
    }
}
