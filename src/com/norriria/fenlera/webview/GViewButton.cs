/*
 * Shows a downloaded ad image on a RawImage and opens its link when tapped. HttpFetch downloads
 * the image, then activates this object and passes the texture and link to SetWebData.
 * OnPointerClick opens the link through SimpleWebview.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace com.norriria.fenlera.webview
{
    [RequireComponent(typeof(RawImage))]
    public class GViewButton: MonoBehaviour, IPointerClickHandler
	{
		private RawImage webTexture;
		private string pUrl;
		private string textureUrl;

		[HideInInspector]
		public bool IsClickable = false;

		public const int BaseWidth = 800;
		
		private float lastTime = 0f;
		private static float invertTime = 0.5f;

		void Awake()
		{
			webTexture = this.GetComponent<RawImage>();
		}

		public void SetWebData(Texture2D tex, String clickUrl)
		{
			if (webTexture == null) webTexture = this.GetComponent<RawImage>();
			// Width is fixed at 800 and height keeps the image's aspect using integer division: a
			// 1024x300 texture gives 800*300/1024 = 234.
			webTexture.GetComponent<RectTransform>().sizeDelta = new Vector2(BaseWidth, BaseWidth * tex.height / tex.width);
			webTexture.texture = tex;
			pUrl = clickUrl;
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			//time test, invert test
			float nowTime = Time.time;
			// Clicks within 0.5 seconds of the previous one are dropped. lastTime is updated even
			// when the click is then rejected below.
			if (nowTime - lastTime < invertTime) return;
			lastTime = nowTime;

			if (string.IsNullOrEmpty(pUrl)|| !IsClickable)
			{
				Debug.LogFormat("Open http Url OnPointerClick, args:pUrl->{0}, IsClickable->{1}", pUrl, IsClickable);
				return;
			}

			// The scheme match ignores case; a link with any other scheme does nothing.
			string sLower = pUrl.ToLower();
			if (sLower.StartsWith("http://") ||
			    sLower.StartsWith("https://") ||
			    sLower.StartsWith("market://")||
			    sLower.StartsWith("itms-apps://")||
			    sLower.StartsWith("itms://"))
			{
				SimpleWebview.openHPLink(pUrl);
			}
			else if (sLower.StartsWith("weixin://"))
			{
				SimpleWebview.openHPLink(pUrl);
			}
		}

		public void HttpFetch(SimpleWebview.WebAdInfo.AdItem item)
		{
			WelletecAdAdc.HTTPFetchTexture(gameObject, item.Image,(parent,p)=>
			{
				try
				{
					// Errors while applying the image are swallowed and download failures are
					// ignored, so the object stays as it was.
					if (parent != null)
					{
						parent.SetActive(true);
						parent.GetComponent<GViewButton>().SetWebData(p, item.Link);
					}
				}
				catch (Exception)
				{
				}
			}, err =>
			{
 
			});
		}
	}
}
