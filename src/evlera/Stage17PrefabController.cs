/*
 * Drives a stage in which the door's outcome comes from dropController.IsSuccessFlg. A single
 * window click plays a light sequence whose result depends on the held items and on the hat. On
 * success, the door plays Evlera's stone animation and Boku's success before the clear dialog. On
 * failure, BadEnd plays a catch with a temporary Evlera copy. The light sequence looks for itemId
 * 63 in UserItems. With that item and gentlemanSilkHat active, play continues; every other case
 * ends in game over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace evlera
{
	public class Stage17PrefabController : StagePrefabController
	{
		[SerializeField] private DropController dropController;
		[SerializeField] private GameObject evleraStone;
		[SerializeField] private Animator floorAnimator;
		[SerializeField] private GameObject floorChocorate;

		[SerializeField] private Animator lightAnimator;
		[SerializeField] private GameObject bokuStanding;
		[SerializeField] private GameObject bokuStone;
		[SerializeField] private GameObject bokuMirror;
		[SerializeField] private GameObject bokuMirrorStone;
		[SerializeField] private GameObject gentlemanSilkHat;

		[SerializeField] private GameObject evleraWrapGameObject;

		/// <summary>
		/// Set on the first window click and never reset, so the light sequence runs at most once
		/// per stage instance.
		/// </summary>
		private bool isWindowClicked;

		public void OnClickLeftButton()
		{
			StartCoroutine(playFloorMove());
		}

		/// <summary>
		/// The floor's Move animation runs for half a second before floorChocorate appears and
		/// input is released.
		/// </summary>
		private IEnumerator playFloorMove()
		{
			MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
			floorAnimator.Play("Move");
			yield return new WaitForSeconds(0.5f);
			floorChocorate.SetActive(true);
			MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
		}

		public void OnClickDoor()
		{
			MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
			doorCloseGameObject.SetActive(false);
			doorOpenGameObject.SetActive(true);
			// Read once, when the door opens; later changes to the flag do not affect this ending.
			var result = dropController.IsSuccessFlg;
			StartCoroutine(StageFinish(result));
		}

		private IEnumerator StageFinish(bool isSuccess = true)
		{
			if (isSuccess == true)
			{
				evleraStone.SetActive(true);
				evleraStone.GetComponent<Animator>().Play("Move");
				yield return new WaitForSeconds(2.5f);
				bokuGameObject.SetActive(true);
				yield return StartCoroutine(bokuGameObject.GetComponent<BokuPrefabController>().PlaySuccess());
				stageSceneController.ShowGameClearDialog(); //Clear
				MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
			}
			else
			{
				// The failure path goes through OnClickDoorBad, which sets the door objects again
				// and starts BadEnd as a separate coroutine.
				OnClickDoorBad();
			}
		}

		public void OnClickDoorBad()
		{
			doorCloseGameObject.SetActive(false);
			doorOpenGameObject.SetActive(true);
			StartCoroutine(BadEnd());
		}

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

		public void OnClickWindow()
		{
			if (isWindowClicked)
			{
				// 連続触れないように
				return;
			}
			isWindowClicked = true;
			StartCoroutine(playLightAnimation());
		}

		private IEnumerator playLightAnimation()
		{
			MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
			yield return new WaitForSeconds(1f);
			lightAnimator.gameObject.SetActive(true);
			// The mirror item switches Boku to the mirror pose. The hat then chooses between
			// NonBound, where play continues, and ReBound, which turns Boku to stone and ends the
			// game.
			if (hasMirror())
			{
				bokuStanding.SetActive(false);
				bokuMirror.SetActive(true);

				if (gentlemanSilkHat.activeInHierarchy == true)
				{
					lightAnimator.Play("NonBound");
					yield return new WaitForSeconds(1f);
					lightAnimator.gameObject.SetActive(false);
				}
				else
				{
					lightAnimator.Play("ReBound");
					yield return new WaitForSeconds(1f);
					bokuMirror.SetActive(false);
					bokuMirrorStone.SetActive(true);
					lightAnimator.gameObject.SetActive(false);
					yield return new WaitForSeconds(1f);
					stageSceneController.ShowGameOverDialog();
				}
				// Both mirror branches release input here. The yield break keeps the no-mirror
				// Stone sequence below from also running.
				MonoSingleton<NoTouchColliderManager>.Instance.Show(false);

				yield break;
			}

			// Reached only without the mirror item: after the Stone animation Boku is replaced by
			// bokuStone, and game over follows 1 s later.
			lightAnimator.Play("Stone");
			yield return new WaitForSeconds(1f);
			bokuStanding.SetActive(false);
			bokuStone.SetActive(true);
			lightAnimator.gameObject.SetActive(false);
			yield return new WaitForSeconds(1f);
			stageSceneController.ShowGameOverDialog();
			MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
		}

		/// <summary>
		/// Walks the whole list without stopping early and skips empty slots. For example, [null,
		/// item 63] returns true: the null is skipped and the second entry matches.
		/// </summary>
		private bool hasMirror()
		{
			bool res = false;
			foreach (GameObject item in stageSceneController.UserItems)
			{
				if (item == null)
				{
					continue;
				}
				var itemController = item.GetComponent<ItemPrefabController>();
				if (itemController.itemId == 63)
				{
					res = true;
				}
			}
			return res;
		}
	}
}
