/*
 * Drives stage 12's looping room strip and its escape ending. InfiniteScrollRoom keeps the rooms
 * in a ring by moving the outermost room to the opposite end, 1080 units past the other edge.
 * OnClickEscapeZone plays boku's escape and opens the door. It then spawns an evlera clone in the
 * center room for its leave clip and shows the clear dialog, all between Show(true) and
 * Show(false).
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace evlera
{
    public class Stage12PrefabController : StagePrefabController
    {
        // ----------------------------------
        // SerializeFiled Field
        // ----------------------------------
        [SerializeField]
        private List<GameObject> rooms = new List<GameObject>();
        [SerializeField]
        private GameObject evleraWrapGameObject;

        // ----------------------------------
        // Publick Field
        // ----------------------------------
        public List<int> SuccessItemIds = new List<int>();

        // ----------------------------------
        // Publick Method
        // ----------------------------------
        //  部屋の無限スクロール
        private const int MOVE_LEFT = 1;
        private const int MOVE_RIGHT = 2;
        public void InfiniteScrollRoom(int move)
        {
            // rooms must not be empty, because Max and Min throw on an empty sequence.
            var tmpPosX = new List<float>();
            foreach (var room in rooms)
            {
                tmpPosX.Add(room.transform.localPosition.x);
            }
            //  maxとminのX軸
            var maxPosX = tmpPosX.Max();
            // On ties the Aggregate keeps the later index, since it keeps the earlier entry only
            // when strictly greater. The min search below behaves the same way with strictly less.
            var maxIndex = tmpPosX.Select((val, idx) => new { V = val, I = idx}).Aggregate((max, working) => (max.V > working.V) ? max : working).I;
            var minPosX = tmpPosX.Min();
            var minIndex = tmpPosX.Select((val, idx) => new { V = val, I = idx}).Aggregate((min, working) => (min.V < working.V) ? min : working).I;
            //  入力された値に従い一番右もしくは左の背景を該当方向に飛ばす
            if (move == MOVE_LEFT)
            {
                //  一番右の背景を左へ飛ばす
                rooms[maxIndex].transform.localPosition = new Vector3(minPosX - 1080, 0, 0);
            }

            // Example with rooms at x 0, 1080 and 2160: MOVE_LEFT moves the 2160 room to -1080,
            // and MOVE_RIGHT moves the 0 room to 3240. Y and Z are reset to 0, and any other move
            // value leaves every room in place.
            if (move == MOVE_RIGHT)
            {
                //  一番左の背景を右へ飛ばす
                rooms[minIndex].transform.localPosition = new Vector3(maxPosX + 1080, 0, 0);
            }
        } 

        public void OnClickEscapeZone()
        {
            StartCoroutine(playSuccessAnimation());
        }

        private IEnumerator playSuccessAnimation()
        {
            MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
            bokuGameObject.SetActive(true);
            var bokuPrefabController = bokuGameObject.GetComponent<BokuPrefabController>();
            // Boku is hidden after its escape clip so it does not overlap the evlera leave
            // animation.
            yield return StartCoroutine(bokuPrefabController.PlayFenchAway());
            bokuGameObject.SetActive(false);
            yield return new WaitForSeconds(0.5f);
            MonoSingleton<AudioManager>.Instance.Play(AudioStageEnums.Common, (int)AudioCommonEnums.DoorGacha);

            doorCloseGameObject.SetActive(false);
            doorOpenGameObject.SetActive(true);
            //  初期化する。
            var evlera = Instantiate(evleraGameObject);
            //  元をコピー
            evlera.transform.SetParent(centerRoomGameObject.transform, false);
            // This clone is parented to centerRoomGameObject rather than to an evlera wrap object.
            var evleraPrefabController = evlera.GetComponent<EvleraPrefabController>();
            yield return new WaitForSeconds(1);
            yield return StartCoroutine(evleraPrefabController.PlayLeave());

            // The fixed waits of 0.5 s, 1 s and 1 s add up to 2.5 s. The clear dialog therefore
            // comes that long after the tap, plus the lengths of the escape and leave clips.
            yield return new WaitForSeconds(1);

            stageSceneController.ShowGameClearDialog();
            MonoSingleton<NoTouchColliderManager>.Instance.Show(false);

        }
    }
}
