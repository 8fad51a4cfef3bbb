/*
 * Gates startup on the Android expansion (OBB) file: the screen is kept awake, and in the editor
 * or on any non-Android platform scene 1 loads at once. On Android the expansion path is looked
 * up; if storage is unavailable a message is stored in label_txt, otherwise CheckOBB waits a
 * second and then either loads scene 1 when the main OBB exists or starts a fetch. After a fetch,
 * OnGUI keeps checking for the main OBB and loads scene 1 once it appears.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Classe principale pour le téléchargement des OBB
/// </summary>
public class DownloadObbExample : MonoBehaviour
{

    private string nextScene = "server_set_check";

    private bool alreadyLogged;

    private string expPath;

    // text that will be shown on Texture Label
    private string label_txt = string.Empty;

    public string output = string.Empty;
    public string stack = string.Empty;
    private bool downloadStarted;

    public bool isFetch;
    public bool isCheck;

    void OnEnable()
    {
    }


    void OnDisable()
    {
    }

    void HandleLog(string logString, string stackTrace, LogType type)
    {
        // Accumulates every log line in output, while stack holds only the most recent trace.
        output += logString + "\n";
        stack = stackTrace;
    }

    // Use this for initialization
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        isFetch = false;
        isCheck = false;

        // unity editor testing
        if (Application.isEditor)
        {
            Application.LoadLevel(1);
        }

        // support only android devices
        else if (!GooglePlayDownloader.RunningOnAndroid())
        {
            Application.LoadLevel(1);
        }

        else
        {
            expPath = GooglePlayDownloader.GetExpansionFilePath();
            if (expPath == null)
            {
                label_txt = "External storage is not available!";
            }
            else
            {
                StartCoroutine(CheckOBB());
            }
        }


    }

    IEnumerator CheckOBB()
    {
        yield return new WaitForSeconds(1);

        string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
        string patchPath = GooglePlayDownloader.GetPatchOBBPath(expPath);

        if (mainPath == null)
        {
            GooglePlayDownloader.FetchOBB();
            isFetch = true;
            isCheck = true;
        }
        else if (mainPath != null)
        {
            Application.LoadLevel(1);
        }

    }


    void OnGUI() 
    {
        if (isCheck)
        {
            string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
            if (mainPath != null)
            {
                if (isFetch == true)
                {
                    Application.LoadLevel(1);
                    // Clearing isFetch keeps later GUI events from loading the scene again,
                    // because isCheck stays set and the path check keeps running.
                    isFetch = false;
                }
            }
        }
    }
}
