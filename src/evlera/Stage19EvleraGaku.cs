/*
 * Provides one public method that deactivates both assigned objects, gakuBoku and gakuNikuBoku,
 * together.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace evlera
{
	public class Stage19EvleraGaku : MonoBehaviour
	{
		[SerializeField] private GameObject gakuBoku;
		[SerializeField] private GameObject gakuNikuBoku;

		public void DisableGakuBoku()
		{
			gakuBoku.SetActive(false);
			gakuNikuBoku.SetActive(false);
		}
	}
}
