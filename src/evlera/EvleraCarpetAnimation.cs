/*
 * Marks the stage 09 controller as successful when StageClear is invoked.
 */
using UnityEngine;

namespace evlera
{
	public class EvleraCarpetAnimation : MonoBehaviour
	{
		[SerializeField]
		Stage09PrefabController stage09PrefabController;

		public void StageClear()
		{
			stage09PrefabController.IsSuccessFlg = true;
		}
	}
}
