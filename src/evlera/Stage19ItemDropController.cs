/*
 * Receives items dropped on this UI target. For ids listed in dropItemIds, it destroys the dragged
 * item and starts the matching Stage19PrefabController coroutine. Pointer enter and exit only log.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace evlera
{
	public class Stage19ItemDropController : BaseMonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler
	{
		[SerializeField] private List<int> dropItemIds;
		[SerializeField] private Stage19PrefabController stage19PrefabController;

		public void OnPointerEnter(PointerEventData pointerEventData)
		{
			Debug.Log("OnPointerEnter");
			if (pointerEventData.pointerDrag == null)
			{
				return;
			}
		}

		public void OnPointerExit(PointerEventData pointerEventData)
		{
			Debug.Log("OnPointerExit");
			if (pointerEventData.pointerDrag == null)
			{
				return;
			}
		}

		public void OnDrop(PointerEventData pointerEventData)
		{
			// A drag with no ItemPrefabController, or with an id missing from dropItemIds, is
			// ignored and the item stays.
			var itemPrefabController = pointerEventData.pointerDrag.GetComponent<ItemPrefabController>();
			if (itemPrefabController == null)
			{
				return;
			}
			var index = dropItemIds.IndexOf(itemPrefabController.itemId);
			if (index == -1)
			{
				return;
			}
			// The item is destroyed before dispatch, so an id that is listed but has no case below
			// is still used up with no reaction.
			Destroy(itemPrefabController.gameObject);
			// Id 19 goes to the picture, 69 and 70 go to the mirror, and 71 goes to the wall. Each
			// coroutine runs on this component.
			switch (itemPrefabController.itemId)
			{
				case 19:
					StartCoroutine(stage19PrefabController.OnDropDriverToPicture());
					break;
				case 69:
					StartCoroutine(stage19PrefabController.OnDropOshiroiToMirror());
					break;
				case 70:
					StartCoroutine(stage19PrefabController.OnDropMagicToMirror());
					break;
				case 71:
					StartCoroutine(stage19PrefabController.OnDropGakuToWall());
					break;
			}
		}
	}
}
