/*
 * Sends text placed in the static Message field to a remote stats script, at most one message per
 * frame. Start reads stored settings to decide whether logging and per-user logging are on. Update
 * then starts request coroutines and clears Message so each value is sent once.
 */
using UnityEngine;
using System.Collections;
using System;
[Serializable]
public class ServerCommunication : MonoBehaviour
{
    [NonSerialized]
    public static string Message;
    public bool log_enabled;

    public bool log_enabled_individualActivity;
    [NonSerialized]
    public static string UserActivityToCommunicate;

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
        // Logging needs both stored settings to match.
        if (PlayerPrefs.GetString("settings_1") == "1" && PlayerPrefs.GetInt("177") == 1)
            log_enabled = true;
        else log_enabled = false;

        if (log_enabled)
        {
            // Per-user logging is only read when general logging is on.
            if (PlayerPrefs.GetString("settings_2") == "1") log_enabled_individualActivity = true;
            else log_enabled_individualActivity = false;
        }

    }

    public virtual void Update()
    {

    if (log_enabled && !String.IsNullOrEmpty(Message))
    {

        // The name is day-of-year then year, so messages from the same day share one file.
        string file_name = String.Empty + DateTime.Now.DayOfYear + "_" + DateTime.Now.Year + ".xml";
      
        if (log_enabled_individualActivity) StartCoroutine(Post_IndividualUserAcitivy(Message));

        StartCoroutine(Post(file_name, Message));
        // Clearing stops the same message being resent next frame.
        Message = String.Empty;

    }

    }

    public virtual IEnumerator Post(string s1, string s2)
    {

    string PHP_File_Link = "http://stats.example/android/gameassets/stat/write.php";

    string postURL = PHP_File_Link + "?" + "&s1=" + WWW.EscapeURL(s1) + "&s2=" + WWW.EscapeURL(s2); //create a post line for the file with given values

    WWW www = new WWW(postURL);

    yield return www;
    new WaitForSeconds(50);

    }

    public virtual IEnumerator Post_IndividualUserAcitivy(string s2)
    {

    // The per-user file name comes from the stored user ID.
    string IDFile = "ID" + PlayerPrefs.GetString("user_ID") + ".xml";

    string PHP_File_Link = "http://stats.example/android/gameassets/unique/write.php";

    string postURL = PHP_File_Link + "?" + "&s1=" + WWW.EscapeURL(IDFile) + "&s2=" + WWW.EscapeURL(s2); //create a post line for the file with given values

    WWW www = new WWW(postURL);

    yield return www;
    new WaitForSeconds(50);

    }

}
