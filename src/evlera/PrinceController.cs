/*
 * Gives the stage 08 prince object three entry points: a shoe animation, the full door-button
 * ending sequence, and a plain swap of the door images.
 */
using UnityEngine;

namespace evlera
{
	public class PrinceController : MonoBehaviour
	{
		[SerializeField]
		Stage08PrefabController prefabController;

		public void ToBadEndGlassShoes()
		{
			GetComponent<Animator>().Play("GalassShoesEnd");
		}

		public void ToBadEndDoorOpen()
		{
			prefabController.OnclickDoorButton();
		}
		public void DoorOpen()
		{
			prefabController.DoorOpen();
		}
	}
}
