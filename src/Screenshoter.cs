using System;
using System.Collections;
using System.IO;
using UnityEngine;
using VoxelBusters.NativePlugins;

/// <summary>
/// Saves what the main camera shows, at screen size, as a new PNG under persistentDataPath, and can share it.
/// </summary>
public class Screenshoter : MonoBehaviour
{
    public IEnumerator Screenshot(bool share, Action onDone)
    {
        yield return new WaitForEndOfFrame();

        Camera cam = Camera.main;
        RenderTexture rt = new RenderTexture(Screen.width, Screen.height, 24);
        cam.targetTexture = rt;
        Texture2D screenShot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        cam.Render();
        RenderTexture.active = rt;
        screenShot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        cam.targetTexture = null;
        RenderTexture.active = null;
        Destroy(rt);
        string path = Path.Combine(Application.persistentDataPath, "Screenshot" + DateTime.Now.ToString("yyyyMMdd-HHmmss-fffffff") + ".png");
        File.WriteAllBytes(path, screenShot.EncodeToPNG());
        Destroy(screenShot);

        if (share)
        {
            NPBinding.Sharing.ShareImageAtPath(path);
        }

        onDone();
    }
}
