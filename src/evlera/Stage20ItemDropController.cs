/*
 * Accepts items dropped on this UI target and forwards the listed ids to Stage20PrefabController.
 * One id shows the onion, six open keys by number, and one handles the heart key. Unlike the other
 * drop targets here, the item is destroyed after dispatch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace evlera
{
	public class Stage20ItemDropController : BaseMonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler
	{
		[SerializeField] private List<int> dropItemIds;
		[SerializeField] private Stage20PrefabController stage20PrefabController;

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
			// Ids 80 to 85 map to OpenKey(id - 78); for example, 83 opens key 5. Id 79 calls
			// ShowOnion directly rather than as a coroutine.
			switch (itemPrefabController.itemId)
			{
				case 79:
					stage20PrefabController.ShowOnion();
					break;
				case 80:
					StartCoroutine(stage20PrefabController.OpenKey(2));
					break;
				case 81:
					StartCoroutine(stage20PrefabController.OpenKey(3));
					break;
				case 82:
					StartCoroutine(stage20PrefabController.OpenKey(4));
					break;
				case 83:
					StartCoroutine(stage20PrefabController.OpenKey(5));
					break;
				case 84:
					StartCoroutine(stage20PrefabController.OpenKey(6));
					break;
				case 85:
					StartCoroutine(stage20PrefabController.OpenKey(7));
					break;
				case 86:
					StartCoroutine(stage20PrefabController.OnDropKeyHeart());
					break;
			}
			// Runs after the switch, so every accepted id is used up, including a listed id that
			// has no case.
			Destroy(itemPrefabController.gameObject);
		}
	}
}
