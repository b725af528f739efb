/*
 * Receives items dropped on this UI target. For ids listed in dropItemIds, it destroys the dragged
 * item and starts the matching Stage18PrefabController coroutine. Pointer enter and exit only log.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace evlera
{
	public class Stage18ItemDropController : BaseMonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler
	{
		[SerializeField] private List<int> dropItemIds;
		[SerializeField] private Stage18PrefabController stage18PrefabController;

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
			switch (itemPrefabController.itemId)
			{
				case 65:
					StartCoroutine(stage18PrefabController.OnDropMagicStickToCat());
					break;
				case 66:
					StartCoroutine(stage18PrefabController.OnDropCatToCatFoodBox());
					break;
				case 67:
					StartCoroutine(stage18PrefabController.OnDropLightToZoomCat());
					break;
				case 68:
					StartCoroutine(stage18PrefabController.OnDropBatToCat());
					break;
			}
		}
	}
}
