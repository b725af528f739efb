/*
 * Stage-select screen. Init builds one list entry per stage, makes every stage up to the saved
 * ClearStageId selectable, and hides the recommend areas. The entries call back in. A first click
 * previews a stage through StageIconImage and SelectStageId, and a second click or the stage image
 * starts it. Starting a stage saves its id, updates BGLayer, may hide the Android banner, then
 * swaps the Top scene for Stage.
 */
using UnityEngine;
using UnityEngine.UI;

namespace evlera
{
    public class TopSceneController : BaseMonoBehaviour
    {
        [SerializeField] GameObject[] recommendAreas;
        [SerializeField] GameObject menuDialogGameObject;
        [SerializeField] GameObject wrapListGameObject;
        [SerializeField] GameObject stageNumberGameObject;
        [SerializeField] GameObject recipitErrorDialog;
        [SerializeField] GameObject stageDebugDialog;
        private int debugClick;

        public Image StageIconImage;

        /// <summary>
        /// Zero-based id of the stage last chosen with a first click; OnClickStageImage adds one
        /// before starting it.
        /// </summary>
        public int SelectStageId;

        public override void Init()
        {
            base.Init();
            Debug.Log("Top Scene Start");
            setStageNumber();
            foreach (GameObject recommendArea in recommendAreas)
            {
                if (recommendArea != null)
                {
                    recommendArea.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Stage ids run from 0 to idNames.Length - 1 and are compared directly with ClearStageId.
        /// With ClearStageId 2, entries 0, 1 and 2 (shown as 1, 2 and 3) are selectable and the
        /// rest are disabled.
        /// </summary>
        private void setStageNumber()
        {
            for (int i = 0; i < GameDef.StageImageConsts.idNames.Length; i++)
            {
                var stageSelectObject = Instantiate(stageNumberGameObject);
                var controller = stageSelectObject.GetComponent<TopStageSelectPrefabController>();
                // Passing false keeps the prefab's local position, rotation and scale relative to
                // the list instead of its world placement.
                stageSelectObject.transform.SetParent(wrapListGameObject.transform, false);
                controller.StageId = i;
                controller.TopSceneController = this;
                int clearStageid = MonoSingleton<DataManager>.Instance.GetData<int>("ClearStageId");
                if (i <= clearStageid)
                {
                    controller.IsSelect = true;
                }

                controller.InitializePrefab();
            }
        }

        /// <summary>
        /// Finds every entry tagged StageSelectPrefab and, for the selectable ones only, hides
        /// SecondImage and shows FirstImage.
        /// </summary>
        public void DisableSelectIcon()
        {
            var all = GameObject.FindGameObjectsWithTag("StageSelectPrefab");
            foreach (var stageSelectObject in all)
            {
                var controller = stageSelectObject.GetComponent<TopStageSelectPrefabController>();
                if (!controller.IsSelect)
                {
                    continue;
                }
                else
                {
                    stageSelectObject.transform.Find("SecondImage").gameObject.SetActive(false);
                    stageSelectObject.transform.Find("FirstImage").gameObject.SetActive(true);
                }
            }
        }

        public void OnClickStageImage()
        {
            OnClickStageSelect(SelectStageId + 1);
        }

        /// <summary>
        /// stageId is one-based, as passed by OnClickStageImage and by an entry's second click.
        /// </summary>
        public void OnClickStageSelect(int stageId)
        {
            BGLayer.adCount++;
            MonoSingleton<DataManager>.Instance.SaveData<int>("StageId", stageId);
            BGLayer.stageId = stageId;
            Debug.Log("下一关" + stageId);
            if (stageId == 1)
            {
                // Stage 1 records StageSelect as where it was entered from; the tutorial button
                // records Method for the same stage.
                MonoSingleton<DataManager>.Instance.SaveData<string>("Stage01From", "StageSelect");
            }

            if (BGLayer.haveAd)
            {
                // Only when BGLayer.haveAd is set, and only for these four stages, the Android
                // activity's static HideBanner method is called.
                if (stageId == 12 || stageId == 13 || stageId == 16 || stageId == 17)
                {
                    // The using block disposes the AndroidJavaClass handle once the call returns.
                    using (AndroidJavaClass jc = new AndroidJavaClass("com.norrevo.evlera.UnityPlayerActivity"))
                    {
                        jc.CallStatic("HideBanner");
                    }
                }
            }

            LoadSceneHelper.Load("Stage");
            LoadSceneHelper.UnLoad("Top");
        }

        public void OnClickMenuButton()
        {
            menuDialogGameObject.SetActive(true);
        }

        public void OnClickDialogCloseButton()
        {
            menuDialogGameObject.SetActive(false);
        }

        public void OnClickPraivacyLink()
        {
            Application.OpenURL("https://www.gamestudio.example/static/PrivacyPolicy.html");
        }

        public void OnClickTermLink()
        {
            Application.OpenURL("https://www.gamestudio.example/static/PrivacyPolicy.html");
        }

        public void OnClickTutorialButton()
        {
            MonoSingleton<DataManager>.Instance.SaveData<int>("StageId", 1);
            MonoSingleton<DataManager>.Instance.SaveData<string>("Stage01From", "Method");
            LoadSceneHelper.Load("Stage");
            LoadSceneHelper.UnLoad("Top");
        }

        public void OnClickMenuMomotaro()
        {
        }

        public void OnClickMenuRecipit()
        {
        }

        public void OnClickTwitterButton()
        {
            TwitterController.OpenLink();
        }
    }
}
