// Stand-in for the IndigoBunting social sharing package: writes the screenshot file and logs the share sheet.
using System.IO;
using UnityEngine;

namespace IndigoBunting.SocialSharing
{
    public class SocialSharing : MonoBehaviour
    {
        public void ShareScreenshot(string text)
        {
            int width = Screen.width;
            int height = Screen.height;
            var screenshot = new Texture2D(width, height);
            screenshot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
            screenshot.Apply();
            Directory.CreateDirectory(Application.persistentDataPath);
            string path = Path.Combine(Application.persistentDataPath, "Screenshot.png");
            File.WriteAllBytes(path, screenshot.EncodeToPNG());
            Debug.Log("Share: " + text + " [" + path + "]");
        }
    }
}
