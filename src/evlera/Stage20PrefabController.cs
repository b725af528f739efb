/*
 * Drives stage 20's puzzle. Key items are granted through the item dialog, each numbered key opens
 * one container by swapping its closed and open images, and the heart key opens the door and
 * switches to the Ending scene. GetKey writes openKeyCount and OpenKey reads it, so the key taken
 * most recently decides which keys are refused. Sequences with animations run as coroutines that
 * block touches through NoTouchColliderManager until they finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace evlera
{
	public class Stage20PrefabController : StagePrefabController
	{
		[SerializeField]
		GameObject evleraWrapGameObject;

		[SerializeField]
		GameObject onionGameObject;

		[SerializeField]
		GameObject onionCutGameObject;

		[SerializeField]
		GameObject onionKey;

		[SerializeField]
		GameObject windowRightOpenImage;

		[SerializeField]
		GameObject windowRightOpenImage2;

		[SerializeField]
		GameObject catKeyImage;

		[SerializeField]
		GameObject catImage;

		[SerializeField]
		GameObject safeboxClose;

		[SerializeField]
		GameObject safeboxOpen;

		[SerializeField]
		GameObject robot;

		[SerializeField]
		GameObject robotOpen;

		[SerializeField]
		GameObject kitchenCloseImage;

		[SerializeField]
		GameObject kitchenOpenImage;

		[SerializeField]
		GameObject refrigeratorCloseImage;

		[SerializeField]
		GameObject refrigeratorOpenImage;

		[SerializeField]
		GameObject chestTopDoorOpen;

		[SerializeField]
		GameObject chestTopDoorClose;

		/// <summary>
		/// Holds the number of the key granted most recently; OpenKey refuses any key number that
		/// is not above it.
		/// </summary>
		int openKeyCount = 0;

		public void OnClickDoor()
		{
			stageSceneController.ShowKeyLock();
		}

		public void GetKey(int keyNum)
		{
			openKeyCount = keyNum;

			// The item id is 79 plus the key number, so key 3 shows item 82.
			OnClickItem(79 + keyNum);
		}

		/// <summary>
		/// The body runs only when iterated, for instance through StartCoroutine. Example: with
		/// openKeyCount 3, key 3 gives 2 &lt; 3 and shows the lock, while key 4 gives 3 &lt; 3,
		/// which is false, so it opens.
		/// </summary>
		public IEnumerator OpenKey(int keyNum)
		{
			if (keyNum - 1 < openKeyCount)
			{
				ShowKeyLock();
				yield break;
			}

			// Key numbers outside 2 to 7 pass the check and then do nothing.
			switch (keyNum)
			{
				case 2:
					MonoSingleton<AudioManager>.Instance.Play(AudioStageEnums.Common, (int)AudioCommonEnums.RefrigeratorOpen);
					kitchenCloseImage.SetActive(false);
					kitchenOpenImage.SetActive(true);
					break;
				case 3:
					MonoSingleton<AudioManager>.Instance.Play(AudioStageEnums.Common, (int)AudioCommonEnums.RefrigeratorOpen);
					refrigeratorCloseImage.SetActive(false);
					refrigeratorOpenImage.SetActive(true);
					break;
				case 4:
					MonoSingleton<AudioManager>.Instance.Play(AudioStageEnums.Common, (int)AudioCommonEnums.RefrigeratorOpen);
					chestTopDoorClose.SetActive(false);
					chestTopDoorOpen.SetActive(true);
					break;
				case 5:
					// This case plays no sound here; moveRobot runs the animation and blocks
					// touches.
					StartCoroutine(moveRobot());
					break;
				case 6:
					MonoSingleton<AudioManager>.Instance.Play(AudioStageEnums.Common, (int)AudioCommonEnums.WinodwShelfClose);
					StartCoroutine(OnDropKey6());
					break;
				case 7:
					MonoSingleton<AudioManager>.Instance.Play(AudioStageEnums.Common, (int)AudioCommonEnums.RefrigeratorOpen);
					StartCoroutine(OnDropKey7());
					break;
			}
		}

		/// <summary>
		/// Touches stay blocked for the 0.5 s window slide plus the 1 s cat animation.
		/// </summary>
		public IEnumerator OnDropKey6()
		{
			MonoSingleton<NoTouchColliderManager>.Instance.Show(true);

			// Toggling through WindowController starts the slide before the images below are
			// swapped.
			windowRightOpenImage2.GetComponent<WindowController>().OnClickWindow();
			yield return new WaitForSeconds(0.5f);

			windowRightOpenImage.SetActive(false);
			windowRightOpenImage2.SetActive(true);

			catKeyImage.GetComponent<Animator>().Play("Move");
			yield return new WaitForSeconds(1f);

			MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
		}

		public IEnumerator OnDropKey7()
		{
			safeboxOpen.SetActive(true);
			safeboxClose.SetActive(false);

			yield break;
		}

		public IEnumerator OnDropKeyHeart()
		{
			MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
			MonoSingleton<AudioManager>.Instance.Play(AudioStageEnums.Common, (int)AudioCommonEnums.DoorOpen);

			// Only the Image component is disabled, so the closed door object itself stays active.
			doorCloseGameObject.GetComponent<Image>().enabled = false;
			doorOpenGameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);

			// Ending is loaded before Stage is unloaded.
			LoadSceneHelper.Load("Ending");
			LoadSceneHelper.UnLoad("Stage");
		}

		public void OnClickRobot()
		{
			// Four items in the bar count as full, and the robot moves only while there is room.
			if (stageSceneController.ItemList.transform.childCount >= 4)
			{
				stageSceneController.ShowItemFullDialog();
				return;
			}
			StartCoroutine(moveRobot());
		}

		/// <summary>
		/// This parameterless variant spawns the character under evleraWrapGameObject rather than
		/// the center room. After the catch animation it destroys both that character and the
		/// combined bad-ending object, then shows game over.
		/// </summary>
		protected IEnumerator BadEnd()
		{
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

		/// <summary>
		/// Blocks touches for 1.2 s while the robot animation plays, then replaces the robot with
		/// its open image.
		/// </summary>
		IEnumerator moveRobot()
		{
			MonoSingleton<NoTouchColliderManager>.Instance.Show(true);

			robot.GetComponent<Animator>().Play("Move");
			yield return new WaitForSeconds(1.2f);
			robotOpen.SetActive(true);
			robot.SetActive(false);

			MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
		}

		public void ShowOnion()
		{
			MonoSingleton<AudioManager>.Instance.Play(AudioStageEnums.Stage20, (int)AudioStage20Enums.Knife);
			onionGameObject.SetActive(false);
			onionCutGameObject.SetActive(true);
		}

		public void ShowKeyLock()
		{
			stageSceneController.ShowKeyLock();
		}
	}
}
