/*
 * Holds an image path under Application.persistentDataPath plus text and url fields; OnClickShare
 * has an empty body.
 */
using UnityEngine;

namespace SocialConnector
{
    public class ShareController : MonoBehaviour
    {
        string imagePath
        {
            get
            {
                return Application.persistentDataPath + "/EacapeHelpTheCat5Image.png";
            }
        }

        string text;
        string url;

        public void OnClickShare()
        {
        }
    }
}
