/*
 * Starts a download from url when the component starts, then each frame Update turns its progress
 * into a status text that OnGUI draws along the bottom of the screen, until the finished download
 * removes the component.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

[System.Serializable]
public class simpeldownloader : MonoBehaviour
{
    public string url;
    public WWW downloader;
    public string dwntext;

    public simpeldownloader()
    {
        url = "http://downloads.example/transfer/chilstep.mp3";
    }

    public virtual IEnumerator Start()
    {
        downloader = new WWW(url);
        yield return downloader;
    }

    public virtual void Update()
    {
        if (downloader != null)
        {
            // Progress runs from 0 to 1, so 0.25 shows as 25%.
            dwntext = "Download Progress: " + (100 * downloader.progress) + "% ..." + url;
            // Destroy(this) removes only this component, which also ends the label.
            if (downloader.progress == 1 && downloader.isDone)
                Destroy(this);
            if (!string.IsNullOrEmpty(downloader.error))
                dwntext = downloader.error;
        }
    }

    public virtual void OnGUI()
    {
        GUI.Label(new Rect(0, Screen.height - 20, 500, 20), "Info:" + dwntext);
    }
}
