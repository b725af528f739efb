/*
 * Plays the outcomes of one stage's item drops and door. Each drop coroutine raises
 * NoTouchColliderManager, plays animations on scene objects, and then either leaves the stage
 * running or ends with a dialog. Only the light dropped on the zoomed cat leads to the clear
 * dialog. The magic stick, the bat and the door all end in game over. The cat-to-food-box drop
 * branches on whether food is already in the box and shows no dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace evlera
{
	public class Stage18PrefabController : StagePrefabController
	{
		[SerializeField] private GameObject evleraWrapGameObject;
		[SerializeField] private GameObject windowCat;
		[SerializeField] private GameObject windowCatClickZone;
		[SerializeField] private GameObject evleraSurprize;
		[SerializeField] private GameObject evleraNekoBoku;
		[SerializeField] private GameObject catFoodBox;
		[SerializeField] private GameObject catFoodBoxInCatFood;
		[SerializeField] private GameObject catEating;
		[SerializeField] private GameObject bokuBat;
		[SerializeField] private GameObject bokuSitdown;
		[SerializeField] private GameObject catZoom;
		[SerializeField] private GameObject catDropZoom;

		public IEnumerator OnDropMagicStickToCat()
		{
			// Timeline: 2 s of cat animation, then the door sound and door swap, 1 s, then 2 s of
			// the take-away animation before game over.
			MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
			catEating.GetComponent<Animator>().Play("EvleraCat");
			yield return new WaitForSeconds(2f);
			MonoSingleton<AudioManager>.Instance.Play(AudioStageEnums.Common, (int)AudioCommonEnums.DoorOpen);
			doorCloseGameObject.SetActive(false);
			doorOpenGameObject.SetActive(true);
			yield return new WaitForSeconds(1f);
			evleraNekoBoku.SetActive(true);
			evleraNekoBoku.GetComponent<Animator>().Play("EvleraCatTakeAway");
			yield return new WaitForSeconds(2f);
			stageSceneController.ShowGameOverDialog();
			MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
		}

		public IEnumerator OnDropLightToZoomCat()
		{
			MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
			catEating.GetComponent<Animator>().Play("CatZoom");
			// The door opens while Evlera's Move animation plays for 2.5 s. Boku's success
			// animation then runs to completion before the clear dialog.
			yield return new WaitForSeconds(1.5f);
			doorCloseGameObject.SetActive(false);
			doorOpenGameObject.SetActive(true);
			evleraSurprize.SetActive(true);
			evleraSurprize.GetComponent<Animator>().Play("Move");
			yield return new WaitForSeconds(2.5f);
			bokuGameObject.SetActive(true);
			yield return StartCoroutine(bokuGameObject.GetComponent<BokuPrefabController>().PlaySuccess());
			stageSceneController.ShowGameClearDialog();
			MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
		}

		public IEnumerator OnDropCatToCatFoodBox()
		{
			MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
			// With food in the box the cat eats and catDropZoom is shown. Otherwise windowCat and
			// its click zone are shown and the moving cat is hidden.
			if (catFoodBoxInCatFood.activeInHierarchy == true)
			{
				catEating.SetActive(true);
				catEating.GetComponent<Animator>().Play("CenterMove02");
				yield return new WaitForSeconds(0.5f);
				catEating.GetComponent<Animator>().Play("Eat");
				catDropZoom.SetActive(true);
			}
			else
			{
				catEating.SetActive(true);
				catEating.GetComponent<Animator>().Play("CenterMove03");
				yield return new WaitForSeconds(0.5f);
				windowCat.SetActive(true);
				windowCatClickZone.SetActive(true);
				// The rotation is reset to identity before catEating is hidden, so a later
				// activation does not start with whatever rotation CenterMove03 left.
				catEating.GetComponent<RectTransform>().rotation = Quaternion.identity;
				catEating.SetActive(false);
			}
			MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
		}

		public IEnumerator OnDropBatToCat()
		{
			MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
			bokuBat.SetActive(true);
			// The target is 536 units left of the current local position. For example, from (100,
			// 0, 0) it is (-436, 0, 0); y and z stay the same.
			Vector3 selfLocalPosition = bokuBat.transform.localPosition;
			TweenHelper.MoveTo(bokuBat, new Vector3(selfLocalPosition.x - 536, selfLocalPosition.y, selfLocalPosition.z), 1.0f);
			yield return new WaitForSeconds(1.5f);
			catEating.GetComponent<Animator>().Play("Angry");
			yield return new WaitForSeconds(1f);
			bokuBat.SetActive(false);
			bokuSitdown.SetActive(true);
			yield return new WaitForSeconds(1f);
			stageSceneController.ShowGameOverDialog();
			MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
		}

		/// <summary>
		/// The door here always ends in BadEnd. Clearing the stage happens only through
		/// OnDropLightToZoomCat, which opens the door itself.
		/// </summary>
		public void OnClickDoor()
		{
			MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
			doorCloseGameObject.SetActive(false);
			doorOpenGameObject.SetActive(true);
			StartCoroutine(BadEnd());
		}

		protected IEnumerator BadEnd()
		{
			// A temporary Evlera copy plays the catch and is destroyed afterwards, together with
			// badBokuAndEvleraGameObject.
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
