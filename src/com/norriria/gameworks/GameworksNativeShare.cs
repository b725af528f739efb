/*
 * Shares an image with a title, text and URL through the platform's native share sheet.
 * ShareTexture uses the texture it is given, or falls back to ShareScreenShot when the texture is
 * null. Both paths start a coroutine that writes a JPEG named screencapture.jpg under the app's
 * persistent data folder, waits, and then passes the file path to Share. Share forwards to
 * GWCoreUtils.SocialShare only in a built player, so in the editor the file is written but nothing
 * is shown. Every call uses the same file path, so each share replaces the previous image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;

namespace com.norriria.gameworks
{
    [DisallowMultipleComponent]
    public class GameworksNativeShare : SingletonMono<GameworksNativeShare>
    {
        public GameworksNativeShare()
        {

        }

        public void ShareTexture(string title, string desc, string url, Texture2D texture)
        {
            if (texture != null)
            {
                string vpath = Application.persistentDataPath + "/datas";
                StartCoroutine(shareCoro(vpath, title, desc,  url, texture));
            }
            else {
                ShareScreenShot(title, desc, url);
            }
        }

        public void ShareScreenShot(string title, string desc, string url)
        {
            string vpath = Application.persistentDataPath + "/datas";
            StartCoroutine(shareCoro(vpath, title, desc, url)); 
        }

        IEnumerator shareCoro(string vpath, string title, string desc, string url)
        {
            if (!Directory.Exists(vpath)) {
                Debug.Log("create temp screenshot directory");
                Directory.CreateDirectory(vpath);
            }

            // The screenshot waits for the end of the frame, because capturing earlier would not
            // return the finished frame.
            yield return new WaitForEndOfFrame();

            Texture2D t = UnityEngine.ScreenCapture.CaptureScreenshotAsTexture();
             
            byte[] d = t.EncodeToJPG();
            // This method owns the captured texture, so it destroys it once the bytes are encoded;
            // only the JPEG bytes are kept.
            Destroy(t);

            File.WriteAllBytes(vpath + "/screencapture.jpg", d);

            yield return new WaitForEndOfFrame();

            yield return new WaitForSeconds(0.5f);

            string shareImagePath = vpath + "/screencapture.jpg";

            string shareURL = url;
            string caption = title;
            string shareText = desc;

            GameworksNativeShare.Instance.Share(caption, shareText, shareURL, shareImagePath);

        }

        IEnumerator shareCoro(string vpath, string title, string desc, string url, Texture2D texture)
        {
            if (!Directory.Exists(vpath))
            {
                Debug.Log("create temp screenshot directory");
                Directory.CreateDirectory(vpath);
            }

            yield return new WaitForEndOfFrame();

            // The caller's texture is encoded but not destroyed, so the caller still owns it.
            // EncodeToJPG needs a texture that is readable on the CPU.
            Texture2D t = texture;

            byte[] d = t.EncodeToJPG();

            File.WriteAllBytes(vpath + "/screencapture.jpg", d);

            yield return new WaitForEndOfFrame();

            yield return new WaitForSeconds(0.5f);

            string shareImagePath = vpath + "/screencapture.jpg";

            string shareURL = url;
            string caption = title;
            string shareText = desc;
      
            GameworksNativeShare.Instance.Share(caption, shareText, shareURL, shareImagePath);

        }

        public void Share(string title, string desc, string url, string imagePath)
        {
            if (!Application.isEditor)
            {
                GWCoreUtils.SocialShare(title, desc, url, imagePath);
            }
        }
    }
}
