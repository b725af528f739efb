/*
 * Shares the screenshare image from Resources, together with fixed title and message texts,
 * through the native share singleton.
 */
using UnityEngine;
using com.norriria.gameworks;

namespace evlera
{
	public static class TwitterController
	{
		const string title = "每天早上田中都会来接我";
		const string message = "每天早上都会来接你的田中，击退他吧！ ";

		public static void OpenLink()
		{
			// The as-cast yields null when the loaded resource is not a Texture2D.
			Texture2D texture = Resources.Load<Texture>("screenshare") as Texture2D;
			SingletonMono<GameworksNativeShare>.Instance.ShareTexture(title, message, string.Empty, texture);
		}
	}
}
