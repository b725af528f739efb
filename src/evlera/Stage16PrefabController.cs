/*
 * Runs one stage's puzzle. Dropping the sun or the cloud sets the isSun and isCloud flags, and
 * clicks on the door, the sun and the microwave start timed coroutines. These coroutines end in a
 * clear dialog, a game-over dialog, or a return to play. The door reads isSun to choose SuccessEnd
 * or BadEnd, and BadEnd reads isCloud to choose its animation. Both endings destroy the cloud if
 * it was placed. Each click-started sequence raises NoTouchColliderManager at its start and lowers
 * it when it finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace evlera
{
	public class Stage16PrefabController : StagePrefabController
	{
		[SerializeField] private GameObject evleraWrapGameObject;
		[SerializeField] private GameObject evleraMicrowave;
		[SerializeField] private GameObject bokuMiton;
		[SerializeField] private GameObject bokuNoMiton;
		[SerializeField] private GameObject microwaveClose;
		[SerializeField] private GameObject microwaveOpen;
		[SerializeField] private GameObject sun;
		[SerializeField] private GameObject cloud;
		[SerializeField] private GameObject windowSun;
		[SerializeField] private GameObject centerHanger;
		/// <summary>
		/// Set only by OnDropSun and never cleared here. At the door it alone chooses between
		/// SuccessEnd and BadEnd.
		/// </summary>
		private bool isSun;
		/// <summary>
		/// Set only by OnDropCloud. It chooses the cloud variant of BadEnd and makes both endings
		/// destroy the cloud object.
		/// </summary>
		private bool isCloud;

		public void OnClickDoor()
		{
			MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
			doorCloseGameObject.SetActive(false);
			doorOpenGameObject.SetActive(true);
			// Only the sun drop decides success. A placed cloud matters only for BadEnd's
			// animation and for the clean-up at the end.
			if (isSun)
			{
				StartCoroutine(SuccessEnd());
			}
			else
			{
				StartCoroutine(BadEnd());
			}
		}

		IEnumerator SuccessEnd()
		{
			// A fresh copy of evleraGameObject is created per door press, parented without keeping
			// world position so it uses the wrapper's layout.
			var evlera = Instantiate(evleraGameObject);
			evlera.transform.SetParent(evleraWrapGameObject.transform, false);
			var evleraPrefabController = evlera.GetComponent<EvleraPrefabController>();
			evleraPrefabController.gameObject.SetActive(true);
			// Each step waits for the one before it: Evlera's sun animation, a half-second pause,
			// then Boku's success animation, and only then the clear dialog.
			yield return StartCoroutine(evleraPrefabController.PlaySun());
			yield return new WaitForSeconds(0.5f);
			bokuGameObject.SetActive(true);
			yield return StartCoroutine(bokuGameObject.GetComponent<BokuPrefabController>().PlaySuccess());
			if (isCloud)
			{
				Destroy(cloud);
			}
			stageSceneController.ShowGameClearDialog();
			MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
		}

		protected IEnumerator BadEnd()
		{
			// This copy exists only for the failure animation and is destroyed after it, together
			// with badBokuAndEvleraGameObject.
			var evlera = Instantiate(evleraGameObject);
			evlera.transform.SetParent(evleraWrapGameObject.transform, false);
			var evleraPrefabController = evlera.GetComponent<EvleraPrefabController>();
			yield return new WaitForSeconds(1f);
			// With the cloud placed the cloud variant plays; otherwise the plain catch animation
			// plays.
			if (isCloud)
			{
				yield return StartCoroutine(evleraPrefabController.PlayColudBad());
			}
			else
			{
				yield return StartCoroutine(evleraPrefabController.PlayCatch());
			}
			Destroy(badBokuAndEvleraGameObject);
			Destroy(evlera);
			showGameOver();
		}

		/// <summary>
		/// Finishes on its first step, so the flag is set as soon as the coroutine is started.
		/// </summary>
		public IEnumerator OnDropSun()
		{
			sun.SetActive(true);
			isSun = true;
			yield break;
		}

		public IEnumerator OnDropCloud()
		{
			cloud.SetActive(true);
			isCloud = true;
			yield break;
		}

		public void OnClickMicrowave()
		{
			StartCoroutine(PlayEvleraBurn());
		}

		public void OnClickMicrowaveInEvlera()
		{

			StartCoroutine(PlayEvleraNoBurn());
		}

		public void OnClickSun()
		{
			// Scans the held items under ItemList for the first one with itemId 60 and destroys
			// it, so this click uses that item up.
			bool haveMiton = false;
			foreach (Transform item in stageSceneController.ItemList.transform)
			{
				var itemController = item.GetComponent<ItemPrefabController>();
				if (itemController.itemId == 60)
				{
					haveMiton = true;
					Destroy(item.gameObject);
					break;
				}
			}
			// With the item, the catch plays and the stage continues. Without it, the burn
			// animation leads to game over after 3 seconds.
			if (haveMiton)
			{
				StartCoroutine(PlaySunMiton());
			}
			else
			{
				StartCoroutine(PlaySunNoMiton());
			}
		}

		/// <summary>
		/// About 3.5 seconds in total: 1.5 s before the microwave opens and Burn starts, then 2 s
		/// before game over.
		/// </summary>
		IEnumerator PlayEvleraBurn()
		{
			MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
			yield return new WaitForSeconds(1.5f);
			microwaveOpen.SetActive(true);
			microwaveClose.SetActive(false);
			evleraMicrowave.GetComponent<Animator>().Play("Burn");
			yield return new WaitForSeconds(2f);
			showGameOver();
		}

		IEnumerator PlayEvleraNoBurn()
		{
			MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
			evleraMicrowave.GetComponent<Animator>().Play("NoBurn");
			yield return new WaitForSeconds(2f);
			showGameOver();
		}

		IEnumerator PlaySunMiton()
		{
			MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
			bokuMiton.SetActive(true);
			bokuMiton.GetComponent<Animator>().Play("SunCatch");
			yield return new WaitForSeconds(2f);
			// Called with 58 after the 2-second catch animation, before bokuMiton is hidden again
			// and input is released.
			OnClickItem(58);
			bokuMiton.SetActive(false);
			MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
		}

		IEnumerator PlaySunNoMiton()
		{
			MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
			bokuNoMiton.SetActive(true);
			bokuNoMiton.GetComponent<Animator>().Play("SunCatchBurn");
			yield return new WaitForSeconds(3f);
			showGameOver();
		}

		protected override void CallbackMoveRoom(int room)
		{
			// Rooms 1 and 3 hide centerHanger and room 2 shows it. Any other room number leaves it
			// unchanged.
			switch (room)
			{
				case 1:
				case 3:
					centerHanger.SetActive(false);
					break;
				case 2:
					centerHanger.SetActive(true);
					break;
			}
		}

		/// <summary>
		/// Shared ending of every failing sequence here: it removes a placed cloud, shows the
		/// game-over dialog and lowers NoTouchColliderManager.
		/// </summary>
		void showGameOver()
		{
			if (isCloud)
			{
				Destroy(cloud);
			}
			stageSceneController.ShowGameOverDialog();
			MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
		}
	}
}
