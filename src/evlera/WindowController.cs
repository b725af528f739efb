/*
 * Slides a window sideways as a toggle: Open moves it left by slideWidth and Close moves it back.
 * Each slide takes 0.8 s, plays a sound and blocks touches until it ends. OpenBathRoom is a
 * one-way slide of 300 that stops the object from receiving clicks.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace evlera
{
	public class WindowController : MonoBehaviour
	{
		bool isWindowOpen = false;

		public int slideWidth = 250;

		public void OnClickWindow()
		{
			// The flag flips as soon as a slide starts, so the next click reverses it.
			if (isWindowOpen)
			{
				Close();
			}
			else
			{
				Open();
			}
		}

		void Open()
		{
			MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
			MonoSingleton<AudioManager>.Instance.Play(AudioStageEnums.Common, (int)AudioCommonEnums.WinodwShelfOpen);
			// The target is relative to the current position: from x 100, Open with the default
			// width targets -150.
			Vector3 localPosition = transform.localPosition;
			StartCoroutine(moveWindow(-slideWidth, localPosition));
			isWindowOpen = true;
		}

		void Close()
		{
			MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
			MonoSingleton<AudioManager>.Instance.Play(AudioStageEnums.Common, (int)AudioCommonEnums.WinodwShelfClose);
			Vector3 localPosition = transform.localPosition;
			StartCoroutine(moveWindow(slideWidth, localPosition));
			isWindowOpen = false;
		}
		/// <summary>
		/// The parameter shadows the field, and its sign sets the direction.
		/// </summary>
		IEnumerator moveWindow(int slideWidth, Vector3 localPosition)
		{
			TweenHelper.MoveTo(gameObject, new Vector3(localPosition.x + slideWidth, localPosition.y, 0), 0.8f);
			yield return new WaitForSeconds(0.8f);
			MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
		}

		public void OpenBathRoom()
		{
			MonoSingleton<AudioManager>.Instance.Play(AudioStageEnums.Common, (int)AudioCommonEnums.WinodwShelfOpen);
			Vector3 localPosition = transform.localPosition;
			TweenHelper.MoveTo(gameObject, new Vector3(localPosition.x - 300, localPosition.y, 0), 0.8f);
			// Turning off the raycast target stops further clicks from reaching this window.
			gameObject.GetComponent<Image>().raycastTarget = false;
		}
	}
}
