/*
 * Provides the shared per-stage behaviour that stage prefabs extend. Item pickups go to the scene
 * controller's dialog. The door button checks whether the trap zone holds the stage's success
 * item, then plays the success or the catch sequence. StageSceneController calls MoveRoom and
 * CombineItems, which forward to virtual hooks that subclasses override. Touches are blocked from
 * the door press until the clear or game-over dialog appears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace evlera
{
	public class StagePrefabController : BaseMonoBehaviour
	{
		[SerializeField]
		public StageSceneController stageSceneController;

		[SerializeField]
		List<GameObject> items;

		[SerializeField]
		protected GameObject doorOpenGameObject;

		[SerializeField]
		protected GameObject doorCloseGameObject;

		[SerializeField]
		protected GameObject doorWrapGameObject;

		[SerializeField]
		protected GameObject centerRoomGameObject;

		[SerializeField]
		protected GameObject evleraGameObject;

		[SerializeField]
		protected GameObject bokuGameObject;

		[SerializeField]
		protected GameObject badBokuAndEvleraGameObject;

		[SerializeField]
		protected GameObject trapZoneGameObject;

		[SerializeField]
		int trapSuccessItemId = 0;

		[SerializeField]
		bool isTutorialStage = false;

		/// <summary>
		/// Item ids that StageSceneController.combineItems must find held together before
		/// CombineItems fires; an empty list turns combining off.
		/// </summary>
		public List<int> combineItemIds = new List<int>();

		/// <summary>
		/// Filled by IsStageClear from the item found in the trap zone.
		/// </summary>
		protected GameObject trapItemGameObject;
		protected int trapItemId = 0;

		public override void Init()
		{
			// Falls back to a scene search by object name when no reference was assigned; if that
			// also fails, the field stays null.
			if (stageSceneController == null)
			{
				GameObject target = GameObject.Find("StageSceneController");
				if (target != null)
				{
					stageSceneController = target.GetComponent<StageSceneController>();
				}
			}
			if (isTutorialStage)
			{
				initializeTutorialStage();
			}
		}



		public void OnClickItem(int itemId)
		{
			stageSceneController.ItemGetDialog(itemId);
		}
		public void OnclickDoorButton()
		{
			MonoSingleton<NoTouchColliderManager>.Instance.Show(true);

			// Evaluated before the door images change, and passed on so that StageFinish does not
			// check again.
			bool isSuccess = IsStageClear();
			doorCloseGameObject.SetActive(false);
			doorOpenGameObject.SetActive(true);

			StartCoroutine(StageFinish(isSuccess));
		}

		public void DoorOpen()
		{
			doorCloseGameObject.SetActive(false);
			doorOpenGameObject.SetActive(true);
		}

		/// <summary>
		/// True only when the trap zone has a child named "item" whose itemId equals
		/// trapSuccessItemId. A missing zone or an empty zone gives false.
		/// </summary>
		protected bool IsStageClear()
		{
			if (trapZoneGameObject == null)
			{
				return false;
			}

			Transform itemTransform = trapZoneGameObject.transform.Find("item");
			if (itemTransform == null)
			{
				return false;
			}

			trapItemGameObject = itemTransform.gameObject;
			ItemPrefabController itemPrefabController
				= itemTransform.GetComponent<ItemPrefabController>();
			trapItemId = itemPrefabController.itemId;

			if (trapSuccessItemId != trapItemId)
			{
				Debug.Log("no successItem");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Spawns the character in the center room and waits one second before branching. On
		/// failure the catch sequence is started but not awaited, so this coroutine ends at once.
		/// </summary>
		IEnumerator StageFinish(bool isSuccess)
		{
			var evlera = Instantiate(evleraGameObject);
			evlera.transform.SetParent(centerRoomGameObject.transform, false);
			var evleraPrefabController = evlera.GetComponent<EvleraPrefabController>();
			yield return new WaitForSeconds(1);
			if (isSuccess)
			{
				bokuGameObject.SetActive(true);
				var bokuPrefabController = bokuGameObject.GetComponent<BokuPrefabController>();
				yield return StartCoroutine(evleraPrefabController.PlayDown(355));
				yield return new WaitForSeconds(0.8f);
				yield return StartCoroutine(bokuPrefabController.PlaySuccess());
				bokuGameObject.SetActive(false);
				stageSceneController.ShowGameClearDialog();
				MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
			}
			else
			{
				StartCoroutine(BadEnd(evlera, evleraPrefabController));
			}

			yield return null;
		}

		/// <summary>
		/// Blocks touches again and waits for the catch animation, then shows game over and
		/// releases touches.
		/// </summary>
		protected IEnumerator BadEnd(GameObject evlera, EvleraPrefabController evleraPrefabController)
		{
			MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
			yield return StartCoroutine(evleraPrefabController.PlayCatch());

			stageSceneController.ShowGameOverDialog();
			MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
		}

		public void ShowGameOver()
		{
			stageSceneController.ShowGameOverDialog();
		}

		public void CombineItems()
		{
			CallbackCombineItems();
		}

		public void MoveRoom(int room)
		{
			CallbackMoveRoom(room);
		}

		/// <summary>
		/// Empty hooks that subclasses override to react to tutorial setup, completed combinations
		/// and room changes.
		/// </summary>
		virtual protected void TutorialStage() { }
		virtual protected void CallbackCombineItems() { }
		virtual protected void CallbackMoveRoom(int room) { }

		void initializeTutorialStage()
		{
			TutorialStage();
		}
	}
}
