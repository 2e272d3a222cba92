/*
 * Shares an image with a title, description and link through the native social share. It either
 * encodes a caller-supplied texture or captures the current screen, writes the JPEG to
 * persistentDataPath/datas/screencapture.jpg, and after a short wait passes that file path to
 * Share. Both coroutines follow the same steps. Every share writes the same file name, so a later
 * share overwrites the earlier image. In the editor nothing reaches the native call.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace com.norriria.fenlera
{
    [DisallowMultipleComponent]
    public class FenleraNativeShare : SingletonMono<FenleraNativeShare>
    {
        public void ShareTexture(string title, string desc, string url, Texture2D texture)
        {
            // A null texture falls back to a screen capture, so callers may pass null to share
            // whatever is currently on screen.
            if (texture != null)
            {
                string vpath = Application.persistentDataPath + "/datas";
                StartCoroutine(shareCoro(vpath, title, desc, url, texture));
            }
            else
            {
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
            if (!Directory.Exists(vpath))
            {
                Debug.Log("create temp screenshot directory");
                Directory.CreateDirectory(vpath);
            }

            // Unity's screen capture has to run after the frame has finished rendering, so the
            // capture waits for end of frame before taking the shot.
            yield return new WaitForEndOfFrame();

            Texture2D screenShot = ScreenCapture.CaptureScreenshotAsTexture();
            var bytes = screenShot.EncodeToJPG();
            // The captured texture is created here and destroyed once it is encoded; the texture
            // overload below leaves the caller's texture alone.
            Destroy(screenShot);
            File.WriteAllBytes(vpath + "/screencapture.jpg", bytes);
            yield return new WaitForEndOfFrame();

            // The share starts only after another frame end plus 0.2 seconds have passed since the
            // file was written.
            yield return new WaitForSeconds(0.2f);
            bytes = null;

            string filepath = vpath + "/screencapture.jpg";

            FenleraNativeShare.Instance.Share(title, desc, url, filepath);
        }

        IEnumerator shareCoro(string vpath, string title, string desc, string url, Texture2D texture)
        {
            if (!Directory.Exists(vpath))
            {
                Debug.Log("create temp screenshot directory");
                Directory.CreateDirectory(vpath);
            }

            yield return new WaitForEndOfFrame();

            // EncodeToJPG works only on a readable texture, so the caller's texture must allow CPU
            // reads.
            var bytes = texture.EncodeToJPG();
            File.WriteAllBytes(vpath + "/screencapture.jpg", bytes);
            yield return new WaitForEndOfFrame();

            yield return new WaitForSeconds(0.2f);
            bytes = null;

            string filepath = vpath + "/screencapture.jpg";

            FenleraNativeShare.Instance.Share(title, desc, url, filepath);
        }

        public void Share(string title, string desc, string url, string imagePath)
        {
            // Editor runs return without sharing; only player builds reach
            // GWCoreUtils.SocialShare.
            if (!Application.isEditor)
            {
                GWCoreUtils.SocialShare(title, desc, url, imagePath);
            }
        }
    }
}
