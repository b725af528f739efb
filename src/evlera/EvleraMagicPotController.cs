/*
 * Sends a bad ending to the stage 06 game-over dialog, and blocks touches whenever this object is
 * enabled.
 */
using UnityEngine;

namespace evlera
{
	public class EvleraMagicPotController : MonoBehaviour
	{
		[SerializeField]
		Stage06PrefabController prefabController;

		public void ShowBadEnd()
		{
			prefabController.ShowGameOver();
		}
		public void OnEnable()
		{
			MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
		}
	}
}
