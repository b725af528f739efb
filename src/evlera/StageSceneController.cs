/*
 * Runs the stage scene. It reads the stage id from DataManager, loads or adopts the stage prefab,
 * moves the stage container between three rooms with the arrow buttons, and manages the item bar
 * and the item, clear, game-over, menu and hint dialogs. An item pickup goes from ItemGetDialog,
 * which stores GetItemId, through the OK button to ItemGet, which adds the item and checks for a
 * combination. The stage prefab's StagePrefabController receives room changes and combinations
 * from here. Stage 12 replaces the fixed rooms with an endless scroll.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace evlera
{
	public class StageSceneController : BaseMonoBehaviour
	{
		/// <summary>
		/// Rooms are numbered 1 to 3 from left to right, and nowRoom holds one of them for every
		/// stage except 12.
		/// </summary>
		private const int ROOM_LEFT = 1;
		private const int ROOM_CENTER = 2;
		private const int ROOM_RIGHT = 3;
		private const int MOVE_LEFT = 1;
		private const int MOVE_RIGHT = 2;

		[SerializeField]
		GameObject stageGameObject;

		/// <summary>
		/// Stage ids whose left or right arrow stays hidden; setMoveButton reads these lists.
		/// </summary>
		[SerializeField]
		List<int> notMoveLeftRooms = new List<int>();

		[SerializeField]
		List<int> notMoveRightRooms = new List<int>();

		public GameObject LeftButton;
		public GameObject RightButton;
		[SerializeField]
		public GameObject ItemList;
		[SerializeField]
		GameObject menuDialog;
		[SerializeField]
		GameObject dialog;
		[SerializeField]
		GameObject hintDialog;
		[SerializeField]
		public Image dialogItemImage;
		[SerializeField]
		GameObject itemGameObject;
		[SerializeField]
		GameObject itemFullDialog;
		[SerializeField]
		GameObject gameClearDialog;
		[SerializeField]
		GameObject gameOverDialog;
		[SerializeField]
		GameObject recipitErrorDialog;
		[SerializeField]
		GameObject keyLock;
		public GameObject tutorialGameObject;

		int nowRoom;
		/// <summary>
		/// Set by ItemGetDialog and read by ItemGet after the OK button is pressed.
		/// </summary>
		public int GetItemId;

		public int StageId;

		/// <summary>
		/// The format pads to two digits, so StageId 7 loads Prefabs/Stages/Stage07.
		/// </summary>
		const string stagePrefabObject = "Prefabs/Stages/Stage{0:D2}";
		public GameObject MenuButtonGameObject;
		public GameObject ItemListGameObject;

		/// <summary>
		/// The live stage prefab instance; DisplayRoom and combineItems reach its
		/// StagePrefabController through it.
		/// </summary>
		GameObject stagePrefabStageGameObject = null;
		Stage12PrefabController stage12PrefabController = null;

		/// <summary>
		/// Every item created by ItemGet. Entries whose objects were destroyed compare equal to
		/// null and are skipped in combineItems.
		/// </summary>
		public List<GameObject> UserItems = new List<GameObject>();

		public BootstrapSceneController bootstrapSceneController;

		public AdstirPlugin AdstirPlugin;

		public GameObject hintButton;
		public GameObject gameOverHintButton;

		/// <summary>
		/// With ads, the hint button shows unless BGLayer.isVivo hides both hint buttons. Without
		/// ads, only the hint button is hidden and the game-over hint button keeps its prefab
		/// state.
		/// </summary>
		void Start()
		{
			if (BGLayer.haveAd)
			{
				hintButton.SetActive(true);
				if (BGLayer.isVivo)
				{
					hintButton.SetActive(false);
					gameOverHintButton.SetActive(false);
				}
				else
				{
					gameOverHintButton.SetActive(true);
				}
			}
			else
			{
				hintButton.SetActive(false);
			}
		}

		public override void Init()
		{
			base.Init();
			Debug.Log("Stage Scene Start");

			// The Bootstrap scene's root objects are searched by name only when no reference was
			// assigned.
			if (bootstrapSceneController == null)
			{
				Scene bootstrapScene = SceneManager.GetSceneByName("Bootstrap");
				foreach (GameObject sceneObject in bootstrapScene.GetRootGameObjects())
				{
					if (sceneObject.name == "BootstrapSceneController")
					{
						bootstrapSceneController = sceneObject.GetComponent<BootstrapSceneController>();
						break;
					}
				}
			}
			// The stage id must be set first, because room display, arrow locks and prefab loading
			// all depend on it.
			setStageId();

			// Stage 12 has no fixed room, so the initial room positioning is skipped for it.
			if (StageId != 12)
			{
				nowRoom = ROOM_CENTER;
				// On a first Init, stagePrefabStageGameObject is still null here, so this initial
				// room is not forwarded to the stage controller.
				DisplayRoom();
			}

			setMoveButton();
			loadStagePrefab();
		}

		private void setStageId()
		{
			StageId = MonoSingleton<DataManager>.Instance.GetData<int>("StageId");
			Debug.Log("ステージID:" + StageId);
		}

		private void loadStagePrefab()
		{
			// A prefab already placed under the stage container is adopted instead of loading one;
			// with several children, the loop leaves the last one.
			if (stageGameObject.transform.childCount > 0)
			{
				foreach (Transform child in stageGameObject.transform)
				{
					stagePrefabStageGameObject = child.gameObject;
				}
				if (StageId == 12)
				{
					stage12PrefabController = stagePrefabStageGameObject.GetComponent<Stage12PrefabController>();
				}
				return;
			}

			GameObject stagePrefab;
			// Stage id 99 selects the tutorial prefab.
			if (StageId == 99)
			{
				stagePrefab = (GameObject)Resources.Load("Prefabs/Stages/Tutorial");
			}
			else
			{
				stagePrefab = (GameObject)Resources.Load(string.Format(stagePrefabObject, StageId));
			}
			// If no resource exists, nothing is created and stagePrefabStageGameObject keeps its
			// earlier value.
			if (stagePrefab == null)
			{
				return;
			}

			GameObject stageObj = Instantiate(stagePrefab);

			// Cached for Stage12DisplayRoom, which calls it on every arrow press.
			if (StageId == 12)
			{
				stage12PrefabController = stageObj.GetComponent<Stage12PrefabController>();
			}

			// Passing false keeps the prefab's local layout under the container.
			stageObj.transform.SetParent(stageGameObject.transform, false);
			stagePrefabStageGameObject = stageObj;
		}

		public void OnClickLeftButton()
		{
			// Touches are blocked and released within this same call, around the room change.
			MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
			if (StageId == 12)
			{
				Stage12DisplayRoom(MOVE_LEFT);
			}
			else
			{
				// The 1 to 3 range relies on DisplayRoom hiding the left arrow in room 1 and the
				// right arrow in room 3.
				nowRoom--;
				DisplayRoom();
			}
			MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
		}

		public void OnClickRightButton()
		{
			MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
			if (StageId == 12)
			{
				Stage12DisplayRoom(MOVE_RIGHT);
			}
			else
			{
				nowRoom++;
				DisplayRoom();
			}
			MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
		}

		public void ToCenterRoom()
		{
			MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
			nowRoom = ROOM_CENTER;

			DisplayRoom();
			MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
		}

		/// <summary>
		/// The container moves opposite to the room: the left room puts it at x 1080, the center at
		/// 0 and the right at -1080, each over 0.8 s. Other values move nothing but are still
		/// forwarded to the stage controller.
		/// </summary>
		public void DisplayRoom()
		{
			switch (nowRoom)
			{
				case ROOM_LEFT:
					TweenHelper.MoveTo(stageGameObject, new Vector3(1080, 0, 0), 0.8f);
					LeftButton.SetActive(false);
					RightButton.SetActive(true);
					break;
				case ROOM_CENTER:
					TweenHelper.MoveTo(stageGameObject, new Vector3(0, 0, 0), 0.8f);
					LeftButton.SetActive(true);
					RightButton.SetActive(true);
					// Re-applies the per-stage arrow locks, because both arrows were just enabled.
					setMoveButton();
					break;
				case ROOM_RIGHT:
					TweenHelper.MoveTo(stageGameObject, new Vector3(-1080, 0, 0), 0.8f);
					RightButton.SetActive(false);
					LeftButton.SetActive(true);
					break;
			}

			if (stagePrefabStageGameObject != null)
			{
				stagePrefabStageGameObject.GetComponent<StagePrefabController>().MoveRoom(nowRoom);
			}
		}

		public void OnClickMenuButton()
		{
			// On ad builds the menu first requests an interstitial through a static call on the
			// Android activity class.
			if (BGLayer.haveAd)
			{
				using (AndroidJavaClass javaClass =
					new AndroidJavaClass("com.norrevo.evlera.UnityPlayerActivity"))
				{
					javaClass.CallStatic("ShowMenuInterstitial");
				}
			}
			menuDialog.SetActive(true);
		}

		public void OnClickMenuCloseButton()
		{
			menuDialog.SetActive(false);
		}

		public void ItemGetDialog(int itemId)
		{
			GetItemId = itemId;
			// The sprite path follows the id, so item 82 loads Sprite/ItemImage/item_82;
			// SetNativeSize then sizes the image to that sprite.
			dialogItemImage.sprite = Resources.Load<Sprite>("Sprite/ItemImage/item_" + itemId.ToString());
			dialogItemImage.SetNativeSize();
			dialog.SetActive(true);
		}

		public void ShowItemFullDialog()
		{
			itemFullDialog.SetActive(true);
		}

		public void OnClickDialogOkButton()
		{
			dialog.SetActive(false);
			ItemGet();
		}

		public void ItemGet()
		{
			Debug.Log("itemGet");
			GameObject itemPrefab = Instantiate(itemGameObject);
			// TrapZoneController.OnDrop and StagePrefabController.IsStageClear look for this exact
			// name.
			itemPrefab.name = "item";

			UserItems.Add(itemPrefab);

			itemPrefab.transform.SetParent(ItemList.transform, false);
			ItemPrefabController itemController = itemPrefab.GetComponent<ItemPrefabController>();
			itemController.itemId = GetItemId;
			itemController.initialize();
			// The combination check runs after the new item is added and has its id, so this
			// pickup can complete a set.
			combineItems();
		}

		public void ShowGameClearDialog()
		{
			Debug.Log(StageId);

			if (BGLayer.haveAd)
			{
				// Stage 1 skips the interstitial but still shows the banner.
				if (StageId != 1)
				{
					using (AndroidJavaClass javaClass =
						new AndroidJavaClass("com.norrevo.evlera.UnityPlayerActivity"))
					{
						javaClass.CallStatic("ShowInterstitial");
					}
				}
				using (AndroidJavaClass javaClass =
						new AndroidJavaClass("com.norrevo.evlera.UnityPlayerActivity"))
				{
					javaClass.CallStatic("ShowBanner");
				}
			}
			// ClearStageId keeps the highest stage cleared: clearing stage 3 after stage 5 leaves
			// it at 5.
			int currentClearStageId = MonoSingleton<DataManager>.Instance.GetData<int>("ClearStageId");
			if (StageId > currentClearStageId)
			{
				MonoSingleton<DataManager>.Instance.SaveData<int>("ClearStageId", StageId);
			}
			gameClearDialog.SetActive(true);
			MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
			MonoSingleton<AudioManager>.Instance.Stop();
		}

		public void ShowGameOverDialog()
		{
			Debug.Log(StageId);
			if (BGLayer.haveAd)
			{
				if (StageId != 1)
				{
					using (AndroidJavaClass javaClass =
						new AndroidJavaClass("com.norrevo.evlera.UnityPlayerActivity"))
					{
						javaClass.CallStatic("ShowInterstitial");
					}
				}
				using (AndroidJavaClass javaClass =
						new AndroidJavaClass("com.norrevo.evlera.UnityPlayerActivity"))
				{
					javaClass.CallStatic("ShowBanner");
				}
			}
			// Unlike the clear dialog, this one saves no progress.
			gameOverDialog.SetActive(true);
			MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
			MonoSingleton<AudioManager>.Instance.Stop();
		}

		public void OnClickRetry()
		{
			if (bootstrapSceneController != null)
			{
				bootstrapSceneController.ReloadStageScene();
			}
			else
			{
				GameObject.Find("BootstrapSceneController").GetComponent<BootstrapSceneController>().ReloadStageScene();
			}
		}

		public void OnClickNextStage()
		{
			// Progress moves to the next id before the reload, and Init reads this key through
			// setStageId. The next-stage interstitial is requested after the reload call.
			MonoSingleton<DataManager>.Instance.SaveData<int>("StageId", StageId + 1);
			BGLayer.stageId = StageId + 1;
			if (bootstrapSceneController != null)
			{
				bootstrapSceneController.ReloadStageScene();
			}
			else
			{
				GameObject.Find("BootstrapSceneController").GetComponent<BootstrapSceneController>().ReloadStageScene();
			}

			if (BGLayer.haveAd)
			{
					using (AndroidJavaClass javaClass =
						new AndroidJavaClass("com.norrevo.evlera.UnityPlayerActivity"))
					{
						javaClass.CallStatic("ShowNextInterstitial");
					}
			}
		}

		public void OnClickOtherStage()
		{
			if (BGLayer.haveAd)
			{
				using (AndroidJavaClass javaClass =
						new AndroidJavaClass("com.norrevo.evlera.UnityPlayerActivity"))
				{
					javaClass.CallStatic("ShowBanner");
				}
			}


			// Stage is unloaded before Top is loaded.
			LoadSceneHelper.UnLoad("Stage");
			LoadSceneHelper.Load("Top");
		}

		void setMoveButton()
		{
			// IndexOf returns -1 for stages not listed, so only listed stages lose an arrow. An
			// arrow that is already hidden is never shown again here.
			if (notMoveLeftRooms.IndexOf(StageId) != -1)
			{
				LeftButton.SetActive(false);
			}
			if (notMoveRightRooms.IndexOf(StageId) != -1)
			{
				RightButton.SetActive(false);
			}
		}

		/// <summary>
		/// Counts the distinct held ids that are in the combine list, so the set completes only when
		/// every id is held.
		/// </summary>
		void combineItems()
		{
			StagePrefabController stagePrefabController
				= stagePrefabStageGameObject.GetComponent<StagePrefabController>();

			// An empty list means the stage has no combination.
			if (stagePrefabController.combineItemIds.Count == 0)
			{
				return;
			}

			int remainCombineItemNum = stagePrefabController.combineItemIds.Count;
			List<int> countedItemIds = new List<int>();

			foreach (GameObject itemObject in UserItems)
			{
				// Destroyed items compare equal to null, so they are skipped.
				if (itemObject == null)
				{
					continue;
				}
				int itemId = itemObject.GetComponent<ItemPrefabController>().itemId;
				if (stagePrefabController.combineItemIds.IndexOf(itemId) != -1 && countedItemIds.IndexOf(itemId) == -1)
				{
					countedItemIds.Add(itemId);
					remainCombineItemNum--;
				}
			}

			// Example: with combine ids {5, 6} and held items 5, 5 and 6, ids 5 and 6 count once
			// each, leaving 0. Every bar item with id 5 or 6, including both copies of 5, is then
			// destroyed and the stage hook runs.
			if (remainCombineItemNum <= 0)
			{
				foreach (Transform itemTransform in ItemList.transform)
				{
					int itemId = itemTransform.GetComponent<ItemPrefabController>().itemId;
					if (stagePrefabController.combineItemIds.IndexOf(itemId) != -1)
					{
						Destroy(itemTransform.gameObject);
					}
				}
				stagePrefabController.CombineItems();
			}
		}
		/// <summary>
		/// Arrow raycasts are disabled so that no new move starts before AfterMoveToCallBack
		/// restores them. Each move shifts the container by 1080 from its current x, not to a fixed
		/// room position.
		/// </summary>
		void Stage12DisplayRoom(int move)
		{
			LeftButton.GetComponent<Image>().raycastTarget = false;
			RightButton.GetComponent<Image>().raycastTarget = false;
			// The stage 12 controller rearranges its rooms before the container tween begins.
			stage12PrefabController.InfiniteScrollRoom(move);
			switch (move)
			{
				case MOVE_LEFT:
					// The method name and this object are handed to the tween helper so that
					// AfterMoveToCallBack can run.
					TweenHelper.MoveTo(stageGameObject, new Vector3(stageGameObject.transform.localPosition.x + 1080, 0, 0), 0.8f, "AfterMoveToCallBack", gameObject);
					break;
				case MOVE_RIGHT:
					TweenHelper.MoveTo(stageGameObject, new Vector3(stageGameObject.transform.localPosition.x - 1080, 0, 0), 0.8f, "AfterMoveToCallBack", gameObject);
					break;
			}
		}

		public void AfterMoveToCallBack()
		{
			LeftButton.GetComponent<Image>().raycastTarget = true;
			RightButton.GetComponent<Image>().raycastTarget = true;
		}

		public void OnClickHintDialog()
		{
			hintDialog.SetActive(true);
			// Passes StageId - 1, so stage 5 passes 4.
			hintDialog.GetComponent<HintDialogController>().Init(StageId - 1);
		}

		public void ShowKeyLock()
		{
			MonoSingleton<AudioManager>.Instance.Play(AudioStageEnums.Common, (int)AudioCommonEnums.DoorGacha);
			keyLock.SetActive(true);
		}

		public void OnClickMenuMomotaro()
		{
			Application.OpenURL("market://details?id=jp.daldevo.inc.momotaro");
		}

		public void OnClickMenuRecipit()
		{
			recipitErrorDialog.SetActive(true);
		}

		static int stageAdShowRate = GameDef.StageAdConsts.SHOW_RATE;
		static int gameOverAdCount = 0;
	}
}
