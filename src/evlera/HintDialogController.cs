/*
 * Shows up to three hints for a stage and reveals them one at a time. Init reads the saved
 * HintOpen JSON to learn how many hints this stage already has open and lays out the slots.
 * OnClickHint stores the chosen slot and, when BGLayer.haveAd is set, calls the Android plugin's
 * ShowIncentiveVideo; otherwise it opens the hint at once through CallBack. OpenHint reveals the
 * slot, unlocks the next one and writes the updated count back under the same key. hintIndex and
 * hintOpenList carry state between these calls, so Init must run first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using evlera.GameDef;

namespace evlera
{
    public class HintDialogController : MonoBehaviour {

        [SerializeField]
        private GameObject hintConfirmDialog;

        [SerializeField]
        private List<GameObject> hintTexts;

        [SerializeField]
        private List<GameObject> hintButtons;

        [SerializeField]
        private List<GameObject> hintParents;

        [SerializeField]
        private GameObject badDialog;

        [SerializeField]
        private StageSceneController stageSceneController;

        [SerializeField]
        private Button hintCloseButton;

        private int hintIndex;

        private string[] hintArray;

        private int selectStageId;

        private HintOpenStatusList hintOpenList;

        /// <summary>
        /// While this dialog is active, the ad plugin object is forced hidden every frame;
        /// OnClickClose may show it again.
        /// </summary>
        private void Update()
        {
            if (stageSceneController.AdstirPlugin.gameObject.activeInHierarchy)
            {
                stageSceneController.AdstirPlugin.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Init(int stageId)
        {
            stageSceneController.AdstirPlugin.gameObject.SetActive(false);

            selectStageId = stageId;

            hintArray = HintConsts.GetStageHint(selectStageId);

            //どこまで開けているか
            string hintOpenText = MonoSingleton<DataManager>.Instance.GetData<string>("HintOpen");
            if (hintOpenText != null)
            {
                hintOpenList = JsonUtility.FromJson<HintOpenStatusList>(hintOpenText);
            }
            else
            {
                hintOpenList = new HintOpenStatusList();
            }

            // Number of hints already opened for this stage; if the list holds several entries for
            // it the last one wins, and none means 0.
            int stageOpenIndex = 0;
            foreach (HintOpenStatus hintOpenStatus in hintOpenList.hintOpenStatusList)
            {
                if (hintOpenStatus.stageId == selectStageId)
                {
                    stageOpenIndex = hintOpenStatus.stageOpenIndex;
                }
            }

            // Expects hintParents to have three entries, and hintTexts and hintButtons one per
            // hint. Example with three hints and stageOpenIndex 1: slot 0 shows its text, slot 1
            // stays visible with its button, and slot 2 is hidden.
            for (int i = 0; i < 3; i++)
            {
                if (i >= hintArray.Length)
                {
                    hintParents[i].SetActive(false);
                    continue;
                }

                hintTexts[i].GetComponent<Text>().text = MonoSingleton<LocalizeManager>.Instance.GetLocalizedText(hintArray[i]);

                //1つ以上開けていない場合、２つ目から探れない
                if (i == 1 && stageOpenIndex <= 0)
                {
                    hintParents[i].SetActive(false);
                }

                //2つ開けていない場合、3つ目から探れない
                if (i == 2 && stageOpenIndex <= 1)
                {
                    hintParents[i].SetActive(false);
                }

                if (stageOpenIndex >= i + 1)
                {
                    //該当ヒントを閲覧済み
                    hintTexts[i].SetActive(true);
                    hintButtons[i].SetActive(false);
                }
            }        
        }

        public void OnClickHint(int hint)
        {
            hintIndex = hint;

            // Without ads CallBack runs immediately; with ads nothing opens here, and OpenHint
            // uses the hintIndex stored above whenever CallBack later runs.
            if (BGLayer.haveAd)
            {
                using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.norrevo.evlera.UnityPlayerActivity"))
                {
                    pluginClass.CallStatic("ShowIncentiveVideo", null);
                }
            }
            else
            {
                CallBack(string.Empty);
            }       
        }        

        public void CallBack(string str)
        {
            // ヒント表示処理
            OpenHint();
        }
        
        public void OpenHint()
        {
            hintButtons[hintIndex].SetActive(false);
            hintTexts[hintIndex].SetActive(true);
            hintCloseButton.enabled = true;

            // Unlocks the next slot only when another hint exists; for example, with three hints,
            // opening index 1 shows slot 2.
            if (hintArray.Length > hintIndex + 1)
            {
                hintButtons[hintIndex + 1].SetActive(true);
                hintParents[hintIndex + 1].SetActive(true);
            }

            // isNew becomes true when an existing entry for the stage is updated; otherwise a new
            // entry is appended below.
            bool isNew = false;

            //ヒントを開けた項目数
            foreach (HintOpenStatus hintOpenStatus in hintOpenList.hintOpenStatusList)
            {
                if (hintOpenStatus.stageId == selectStageId)
                {
                    // The count is overwritten with hintIndex plus one, not compared with the
                    // stored value.
                    hintOpenStatus.stageOpenIndex = hintIndex + 1;

                    isNew = true;
                }
            }

            if (!isNew)
            {
                HintOpenStatus hintOpenStatus = new HintOpenStatus();
                hintOpenStatus.stageId = selectStageId;
                hintOpenStatus.stageOpenIndex = hintIndex + 1;
                hintOpenList.hintOpenStatusList.Add(hintOpenStatus);
            }

            string hintStatusText = JsonUtility.ToJson(hintOpenList);
            MonoSingleton<DataManager>.Instance.SaveData("HintOpen", hintStatusText);
        }    

        public void OnClickClose()
        {
            // Restores the ad plugin only when badDialog is showing.
            if (badDialog.activeInHierarchy)
            {
                stageSceneController.AdstirPlugin.gameObject.SetActive(true);
            }

            gameObject.SetActive(false);
        }
    }
}
