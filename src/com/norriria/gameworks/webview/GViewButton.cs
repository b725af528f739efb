/*
 * A clickable ad image. It holds a texture and a link, and opens the link on click only once its
 * owner has set IsClickable. Only links whose scheme is http, https, market, itms-apps or itms are
 * opened.
 */
using System;
using System.ComponentModel.Design;
using com.norriria.gameworks;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace com.norriria.gameworks.webview
{
    [RequireComponent(typeof(RawImage))]
    public class GViewButton : MonoBehaviour,IPointerClickHandler
    {
        RawImage webTexture;
        string pUrl;
        private string textureUrl;

        [HideInInspector]
        public bool IsClickable;

        void Awake()
        {
            // Every button starts out inactive; SimpleWebview enables it when the panel itself
            // becomes clickable.
            IsClickable = false;
            webTexture = GetComponent<RawImage>();
        }

        public void SetWebData(Texture2D tex, string clickUrl)
        {
            // SetWebData can run before Awake, on a copy not yet active, so the RawImage is
            // fetched here if it is still null.
            if (webTexture == null)
            {
                webTexture = GetComponent<RawImage>();
            }
            webTexture.texture = tex;
            pUrl = clickUrl;
        }

        /// <summary>
        /// Implement IPointerClickHandler.OnPointerClick
        /// </summary>
        /// <param name="eventData">Pointer Event Data</param>
        public void OnPointerClick(PointerEventData eventData)
        {
            // A null or empty link is ignored, as is any click that comes before IsClickable is
            // set.
            if (string.IsNullOrEmpty(pUrl) || !IsClickable)
            {
                return;
            }

            string url = pUrl.ToLower();
            if (url.StartsWith("http://") || url.StartsWith("https://") ||
                    url.StartsWith("market://") ||
                    url.StartsWith("itms-apps://") || url.StartsWith("itms://"))
            {
                Application.OpenURL(pUrl);
            }
        }

    }
}
