/*
 * Tracks which cosmetic was applied at the dresser and whether the frame was hung, and turns that
 * into one of three door endings. The mirror drops set isBokuOshiroi or isBokuMagic after their
 * animation. The wall drop then reads these flags, shows the matching Boku image and sets one
 * outcome flag. OnClickDoor reads isSuccess. BadEnd checks isGakuBadEnd, then isNikuBadEnd, and
 * falls back to the generic catch when the wall drop never happened. The expected order is
 * therefore mirror drops, then the frame on the wall, then the door.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace evlera
{
	public class Stage19PrefabController : StagePrefabController
	{
		[SerializeField] private GameObject evleraWrapGameObject;

		//壁を壊す処理
		[SerializeField] private Animator wallBroken;
		[SerializeField] private GameObject wallBrokenAfter;
		[SerializeField] private GameObject gakuGameObject;
		[SerializeField] private GameObject gakuDrop;

		//再生するAnimator
		[SerializeField] private Animator dresserBoku;
		//キャラクター画像で表示のObjectたち
		[SerializeField] private GameObject bokuOshiroi;
		[SerializeField] private GameObject bokuNiku;
		[SerializeField] private GameObject bokuGaku;
		[SerializeField] private GameObject evleraGaku;
		/// <summary>
		/// Each of these flags is only ever set to true. The two Boku flags come from the mirror
		/// drops and the other three from OnDropGakuToWall.
		/// </summary>
		private bool isBokuOshiroi = false;
		private bool isBokuMagic = false;
		private bool isSuccess = false;
		private bool isNikuBadEnd = false;
		private bool isGakuBadEnd = false;
		/// <summary>
		/// 壁の板を壊すときの処理（Animationを再生）
		/// </summary>
		public void OnClickWallBroken()
		{
			StartCoroutine(playWallBroken());
		}

		/// <summary>
		/// Input is held for the 1-second Move animation, then the animated wall is replaced by
		/// wallBrokenAfter.
		/// </summary>
		private IEnumerator playWallBroken()
		{
			MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
			wallBroken.Play("Move");
			yield return new WaitForSeconds(1f);
			wallBroken.gameObject.SetActive(false);
			wallBrokenAfter.SetActive(true);
			MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
		}

		/// <summary>
		/// Swaps the picture for its dropped version at once, with a sound and no input lock.
		/// </summary>
		public IEnumerator OnDropDriverToPicture()
		{
			MonoSingleton<AudioManager>.Instance.Play(AudioStageEnums.Stage19, (int)AudioStage19Enums.FrameDrop);
			gakuGameObject.SetActive(false);
			gakuDrop.SetActive(true);
			yield break;
		}

		/// <summary>
		/// マジック化粧品をドレッサーに垂らしたときの処理（Animation再生）
		/// </summary>
		/// <returns></returns>
		public IEnumerator OnDropMagicToMirror()
		{
			MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
			dresserBoku.gameObject.SetActive(true);
			dresserBoku.Play("Magic");
			yield return new WaitForSeconds(1.5f);
			dresserBoku.gameObject.SetActive(false);
			// Set only after the 1.5 s animation has finished and before input is released.
			isBokuMagic = true;
			MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
		}

		/// <summary>
		/// おしろいをドレッサーに垂らしたときの処理（Animation再生）
		/// </summary>
		/// <returns></returns>
		public IEnumerator OnDropOshiroiToMirror()
		{
			MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
			dresserBoku.gameObject.SetActive(true);
			dresserBoku.Play("Oshiroi");
			yield return new WaitForSeconds(1.5f);
			dresserBoku.gameObject.SetActive(false);
			isBokuOshiroi = true;
			MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
		}

		/// <summary>
		/// Gakuを壁にドロップしたときの処理
		/// </summary>
		/// <returns></returns>
		public IEnumerator OnDropGakuToWall()
		{
			//左右のボタンを非表示
			stageSceneController.LeftButton.SetActive(false);
			stageSceneController.RightButton.SetActive(false);
			//Isbool値によって、表示する処理を分けています
			if (isBokuOshiroi == true)
			{
				// Oshiroi takes precedence over the magic cosmetic: with both applied the result
				// is still success. With neither, the plain frame image is shown and isGakuBadEnd
				// is set.
				dresserBoku.gameObject.SetActive(false);
				bokuOshiroi.SetActive(true);
				isSuccess = true;
			}
			else if (isBokuMagic == true)
			{
				dresserBoku.gameObject.SetActive(false);
				bokuNiku.SetActive(true);
				isNikuBadEnd = true;
			}
			else
			{
				bokuGaku.SetActive(true);
				isGakuBadEnd = true;
			}
			yield break;
		}

		/// <summary>
		/// ドアをクリックしたときの処理（終了処理↓に続く）
		/// </summary>
		public void OnClickDoor()
		{
			MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
			doorCloseGameObject.SetActive(false);
			doorOpenGameObject.SetActive(true);
			// Only a wall drop made after the oshiroi leads to SuccessEnd. With no wall drop at
			// all, BadEnd falls through to its generic catch.
			if (isSuccess == true)
			{
				StartCoroutine(SuccessEnd());
			}
			else
			{
				StartCoroutine(BadEnd());
			}
		}

		/// <summary>
		/// ドアをクリック後の処理
		/// </summary>
		/// <returns></returns>
		IEnumerator SuccessEnd()
		{
			var evlera = Instantiate(evleraGameObject);
			evlera.transform.SetParent(evleraWrapGameObject.transform, false);
			var evleraPrefabController = evlera.GetComponent<EvleraPrefabController>();
			evleraPrefabController.gameObject.SetActive(true);
			// Evlera's leave animation runs to the end before bokuOshiroi plays its away
			// animation. Then 2.5 s pass before the clear dialog.
			yield return StartCoroutine(evleraPrefabController.PlayLeave());
			bokuOshiroi.GetComponent<Animator>().Play("OtemonyanAway");
			yield return new WaitForSeconds(2.5f);
			stageSceneController.ShowGameClearDialog();
			MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
		}

		/// <summary>
		/// ドアをクリック後の失敗処理(ドラッグしていないときの処理＆成功以外のところをドラッグしたとき)
		/// </summary>
		/// <returns></returns>
		protected IEnumerator BadEnd()
		{
			// isGakuBadEnd is checked before isNikuBadEnd. Each of these branches ends with its
			// own dialog and yield break, so the Instantiate below runs only when neither flag is
			// set.
			if (isGakuBadEnd == true)
			{
				evleraGaku.SetActive(true);
				evleraGaku.GetComponent<Animator>().Play("Looking");
				yield return new WaitForSeconds(1f);
				evleraGaku.GetComponent<Animator>().Play("TakeAway");
				yield return new WaitForSeconds(2f);
				stageSceneController.ShowGameOverDialog();
				MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
				yield break;
			}
			else if (isNikuBadEnd == true)
			{
				evleraGaku.SetActive(true);
				evleraGaku.GetComponent<Animator>().Play("Looking");
				yield return new WaitForSeconds(1f);
				evleraGaku.gameObject.SetActive(true);
				evleraGaku.GetComponent<Animator>().Play("NikuTakeAway");
				yield return new WaitForSeconds(2f);
				stageSceneController.ShowGameOverDialog();
				MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
				yield break;
			}
			// Generic ending: a temporary Evlera copy plays the catch and is destroyed together
			// with badBokuAndEvleraGameObject.
			var evlera = Instantiate(evleraGameObject);
			evlera.transform.SetParent(evleraWrapGameObject.transform, false);
			var evleraPrefabController = evlera.GetComponent<EvleraPrefabController>();
			yield return new WaitForSeconds(1f);
			yield return StartCoroutine(evleraPrefabController.PlayCatch());
			Destroy(badBokuAndEvleraGameObject);
			Destroy(evlera);
			stageSceneController.ShowGameOverDialog();
			MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
		}
	}
}
