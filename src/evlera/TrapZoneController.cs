/*
 * Accepts dropped items into a zone that holds only one item at a time; the pointer enter and exit
 * handlers only log.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace evlera
{
	public class TrapZoneController : BaseMonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler
	{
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
			Debug.Log("OnDrop");

			// A child named "item" means the zone is occupied, so a second drop is ignored.
			if (transform.Find("item") != null)
			{
				return;
			}

			ItemPrefabController itemController = pointerEventData.pointerDrag.GetComponent<ItemPrefabController>();

			if (itemController == null)
			{
				return;
			}

			// The item takes this zone as its parentTransform and leaves drag mode; a dragged
			// object without ItemPrefabController is ignored.
			itemController.parentTransform = transform;
			itemController.isDrag = false;
		}
	}
}
