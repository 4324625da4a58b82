/*
 * Captures the current screen into an RGB24 texture and saves it as a PNG under
 * persistentDataPath, named by the local date and time. Returns the file's URI.
 */
using System.IO;
using UnityEngine;

public class ImageUtil : MonoBehaviour
{
    public static System.Uri CreateScreenShot()
    {
        var texture2D = CreateScreenshotTexture2D();
        string timeCode = System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss");//获取日期和时间
        string fileName = Path.Combine(Application.persistentDataPath, timeCode + ".png");
        byte[] bytes = texture2D.EncodeToPNG();
        Destroy(texture2D);
        File.WriteAllBytes(fileName, bytes);
        return new System.Uri(fileName);
    }

    public static Texture2D CreateScreenshotTexture2D()
    {
        Texture2D t = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        // ReadPixels copies from the active render target, so this has to run after rendering, for
        // example at the end of the frame.
        t.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        t.Apply();
        return t;
    }
}
