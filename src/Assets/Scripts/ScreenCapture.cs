/*
 * Saves PNG screenshots into a new folder named after the start time. A shot is taken every
 * intervalBetweenShots seconds while recording, and whenever the Screenshot button is pressed.
 * Both paths start the same capture coroutine, which numbers files through the shared fileCount.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;

public class ScreenCapture : MonoBehaviour
{
    #region Private Variables
    string outputDir;
    int fileCount;
    #endregion // Private Fields

    #region Public Variables
    public float intervalBetweenShots = 1.5f;
    public bool recording = true;
    #endregion // Public Fields

    void Awake()
    {
        SetUpDirectory();
        StartCoroutine("SaveScreenCapturesAtTimeIntervals");
        StartCoroutine("SaveScreenCapturesOnInput");
    }

    void SetUpDirectory()
    {
        // The path is relative to the working directory. Creating a dummy file's directory makes
        // the folder and any parents without writing the file.
        outputDir = "ScreenCaptures/" + DateTime.Now.ToString("yy-MM-dd HHmmss") + "/";
        (new FileInfo(outputDir + "test.txt")).Directory.Create();
    }

    IEnumerator SaveScreenCapturesOnInput()
    {
        while (true)
        {
            if (Input.GetButtonDown("Screenshot"))
            {
                StartCoroutine("CaptureScreenshot");
            }

            yield return null;
        }
    }

    IEnumerator SaveScreenCapturesAtTimeIntervals()
    {
        while (true)
        {
            if (recording)
            {
                // recording is checked before the wait, so switching it off mid-wait still takes
                // one more shot.
                yield return new WaitForSeconds(intervalBetweenShots);
                StartCoroutine("CaptureScreenshot");
            }
            else
            {
                yield return null;
            }
        }
    }

    IEnumerator CaptureScreenshot()
    {
        // ReadPixels copies the current render target, so it waits until the frame has finished
        // drawing.
        yield return new WaitForEndOfFrame();

        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        byte[] bytes = tex.EncodeToPNG();
        // Textures are engine objects, so it is destroyed explicitly once encoded.
        Destroy(tex);

        // Files are numbered from 0.png, and CreateNew throws if that name already exists.
        using (var f = new FileStream(outputDir + fileCount++ + ".png", FileMode.CreateNew))
        {
            using (var b = new BinaryWriter(f))
            {
                b.Write(bytes);
            }
        }
    }
}
