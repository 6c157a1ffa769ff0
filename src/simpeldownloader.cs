using UnityEngine;
using System.Collections;
using System;
using Boo.Lang.Runtime;
using System.Collections.Generic;

[System.Serializable]
public class simpeldownloader : UnityEngine.MonoBehaviour
{
    public string url;
    public UnityEngine.WWW downloader;
    public string dwntext;

    public simpeldownloader()
    {
        url = "http://downloads.example/transfer/chilstep.mp3";
    }

    public virtual System.Collections.IEnumerator Start()
    {
        downloader = new UnityEngine.WWW(url);
        yield return downloader;
    }

    public virtual void Update()
    {
        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(((object)(downloader)), ((object)(null))))
        {
            // Progress runs from 0 to 1, so 0.5 shows as "50% ...", followed directly by the url.
            dwntext = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Download Progress: ", ((object)(100 * downloader.progress))), "% ..."), url);
            // Destroy removes only this component, not its GameObject, and takes effect after the
            // current frame, so this Update still runs to the end and the error check below can
            // still overwrite the label.
            if (((double)(downloader.progress)) == 1 && downloader.isDone)
                UnityEngine.Object.Destroy(((UnityEngine.Object)(this)));
            // An error replaces the progress text and is set after it, so it wins for this frame.
            if (!string.IsNullOrEmpty(downloader.error))
                dwntext = downloader.error;
        }
    }

    public virtual void OnGUI()
    {
        UnityEngine.GUI.Label(
            new UnityEngine.Rect(
                ((float)(0)), ((float)(((UnityEngine.Screen.height) - (20))))
                , ((float)(500)), ((float)(20))
                )
            , Boo.Lang.Runtime.RuntimeServices.op_Addition("Info:", dwntext)
            );
    }
}
