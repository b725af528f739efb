/*
 * Runs the tutorial stage as a chain of step prefabs loaded from Resources. TutorialStage shows
 * the tutorial layer, hides the menu and disables the side-button triggers, then starts
 * updateStep. Each step instance is parented under the tutorial layer and wired to a handler. The
 * handler performs the real action, such as moving the view, picking up the tape item or opening
 * the door, then calls OnClickToNextStep, which destroys the current step and loads the next.
 * stepPrefabGameObject and currentStep hold the position in the chain, and step 8 restores the
 * menu and offers OK or Retry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace evlera
{
    public class Stage01PrefabController : StagePrefabController
    {
        /// <summary>
        /// 次ボタン
        /// </summary>
        [SerializeField]
        private GameObject stepGameObject;

        /// <summary>
        /// 次ボタン
        /// </summary>
        [SerializeField]
        private GameObject stepRightGameObject;

        /// <summary>
        /// スキップボタン
        /// </summary>
        [SerializeField]
        private GameObject skipButtonGameObject;

        /// <summary>
        /// Destroyed in place of a step when no step instance is held.
        /// </summary>
        [SerializeField]
        private GameObject stepFirstPrefabGameObject;

        /// <summary>
        /// The step instance currently on screen.
        /// </summary>
        private GameObject stepPrefabGameObject;

        /// <summary>
        /// Starts at 0 and is incremented before each load, so the first load is step 1.
        /// </summary>
        [SerializeField]
        private int currentStep = 0;

        /// <summary>
        /// 粘着テープ
        /// </summary>
        [SerializeField]
        private GameObject adhesiveItem;

        [SerializeField]
        private GameObjectHelper adhesiveAfter;

        /// <summary>
        /// Item id passed to OnClickItem when the tutorial's pickup step is tapped.
        /// </summary>
        private const int itemId = 26;

        protected override void TutorialStage()
        {
            stageSceneController.tutorialGameObject.SetActive(true);

            // 戻るボタン非表示
            toggleMenuButton(false);

            //チュートリアルを開始！
            StartCoroutine(updateStep());

            // 左右ボタンが通常のステージでは見えているので非表示
            toggleLeftButton(false);
            toggleRightButton(false);

            //ステータスが変わったらステップを昇す
            adhesiveAfter.ActiveCallback = OnClickToNextStep;
        }

        /// <summary>
        /// ドアをクリックしたら実行
        /// </summary>
        public void OnClickDoorButtonForTutorial()
        {
            //ボタンを押せない
            MonoSingleton<NoTouchColliderManager>.Instance.Show(true);

            //順番大事
            //直前のチュートリアルを消す
            Destroy(stepPrefabGameObject);

            // Whether the earlier drop on the trap zone succeeded decides the ending;
            // trapZoneGameObject must carry a DropController.
            DropController dropController = trapZoneGameObject.GetComponent<DropController>();

            bool isSuccess = dropController.IsSuccessFlg;
            Debug.Log(isSuccess);
            
            //ドアを開ける
            doorCloseGameObject.SetActive(false);
            doorOpenGameObject.SetActive(true);

            // The blocker stays on until StageFinish ends.
            StartCoroutine(StageFinish(isSuccess));
        }

        private IEnumerator StageFinish(bool isSuccess)
        {
            // Only success advances to step 8; on failure the step destroyed above is not replaced
            // and just the blocker is lifted.
            if (isSuccess)
            {
                GameObject evlera = Instantiate(evleraGameObject);
                evlera.transform.SetParent(centerRoomGameObject.transform, false);
                EvleraPrefabController evleraPrefabController = evlera.GetComponent<EvleraPrefabController>();

                bokuGameObject.SetActive(true);
                BokuPrefabController bokuPrefabController = bokuGameObject.GetComponent<BokuPrefabController>();

                // Each animation finishes before the next starts: the drop by 280, a 0.8-second
                // pause, then the success animation.
                yield return StartCoroutine(evleraPrefabController.PlayDown(280f));

                yield return new WaitForSeconds(0.8f);

                yield return StartCoroutine(bokuPrefabController.PlaySuccess());

                bokuGameObject.SetActive(false);

                OnClickToNextStep();
                 
            }
            MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
            yield return null;
        }

        public void OnClickToNextStep()
        {
            // A step destroyed earlier reads as null through Unity's equality, so in that case, or
            // before any step exists, the serialized stepFirstPrefabGameObject is destroyed
            // instead.
            if (stepPrefabGameObject == null)
            {
                stepPrefabGameObject = stepFirstPrefabGameObject;
            }

            //順番大事
            //チュートリアルを消して、次のプレハブを描画
            Destroy(stepPrefabGameObject);
            StartCoroutine(updateStep());
        }

        private IEnumerator updateStep()
        {
            currentStep++;
            // The number is appended after a literal 0, so step 1 loads
            // Prefabs/Stages/TutorialStep/01 and step 8 loads .../08.
            GameObject prefab = Resources.Load<GameObject>("Prefabs/Stages/TutorialStep/0" + currentStep.ToString());

            // If no prefab exists for this number, the chain stops and no new step is shown,
            // although currentStep has already been advanced.
            if (prefab == null)
            {
                yield break;
            }

            stepPrefabGameObject = Instantiate(prefab);

            // Steps 2, 3, 5 and 7 expect a child named Circle whose Button carries the action; if
            // it is missing, that step gets no handler.
            Transform circlePrefab = stepPrefabGameObject.transform.Find("Circle");

            stepPrefabGameObject.transform.SetParent(stageSceneController.tutorialGameObject.transform, false);

            switch (currentStep)
            {
                // Steps 1 and 4 are advanced by tapping the step's own Button.
                case 1:
                    stepPrefabGameObject.GetComponent<Button>().onClick.AddListener(OnClickToNextStep);
                    break;
                case 2:
                    if (circlePrefab != null)
                    {
                        circlePrefab.GetComponent<Button>().onClick.AddListener(OnClickToRightStepButton);
                    }
                    break;
                case 3:
                    if (circlePrefab != null)
                    {
                        circlePrefab.GetComponent<Button>().onClick.AddListener(OnClickItemGetStepButton);
                    }
                    break;
                case 4:
                    stepPrefabGameObject.GetComponent<Button>().onClick.AddListener(OnClickToNextStep);
                    break;
                case 5:
                    if (circlePrefab != null)
                    {
                        circlePrefab.GetComponent<Button>().onClick.AddListener(OnClickToCenterStepButton);
                    }
                    break;
                case 7:
                    if (circlePrefab != null)
                    {
                        circlePrefab.GetComponent<Button>().onClick.AddListener(OnClickDoorButtonForTutorial);
                    }
                    break;
                // Final step: the tutorial UI is handed back; OK opens the clear dialog and Retry
                // reloads stage 1.
                case 8:
                    //スキップボタン非表示
                    skipButtonGameObject.SetActive(false);

                    // メニューボタン表示
                    toggleMenuButton(true);

                    // アイテムリスト非表示
                    toggleItemList(false);

                    toggleRightButton(true);

                    //チュートリアル完了
                    Transform OkTransform = stepPrefabGameObject.transform.Find("OKButton");
                    Transform RetryTransform = stepPrefabGameObject.transform.Find("RetryButton");

                    if (OkTransform != null)
                    {
                        OkTransform.GetComponent<Button>().onClick.AddListener(OnClickOK);
                    }

                    if (RetryTransform != null)
                    {
                        RetryTransform.GetComponent<Button>().onClick.AddListener(OnClickRetry);
                    }

                    break;

                // Step 6 wires no listener here, so it advances only when something else calls
                // OnClickToNextStep.
                case 6:
                default:
                    break;
            }
        }

        /// <summary>
        /// メニューバー表示・非表示
        /// </summary>
        private void toggleMenuButton(bool isActive)
        {
            // Buttons are looked up by name once and cached on stageSceneController;
            // GameObject.Find only returns active objects, so each one must be active on first
            // lookup.
            if (stageSceneController.MenuButtonGameObject == null)
            {
                stageSceneController.MenuButtonGameObject = GameObject.Find("MenuButton");
            }

            stageSceneController.MenuButtonGameObject.SetActive(isActive);
        }

        /// <summary>
        /// アイテムリスト表示・非表示
        /// </summary>
        private void toggleItemList(bool isActive)
        {
            if (stageSceneController.ItemListGameObject == null)
            {
                stageSceneController.ItemListGameObject = GameObject.Find("ItemListContents");
            }

            stageSceneController.ItemListGameObject.SetActive(isActive);
        }

        /// <summary>
        /// 左ボタンのEventTriggerを無効化
        /// </summary>
        private void toggleLeftButton(bool isActive)
        {
            // isActive is not read here; the left trigger is always disabled.
            if (stageSceneController.LeftButton == null)
            {
                stageSceneController.LeftButton = GameObject.Find("LeftButton");
            }

            //Stageの高速化の為eventtrigger表示しないので切り替え
            stageSceneController.LeftButton.GetComponent<EventTrigger>().enabled = false;
        }

        /// <summary>
        /// 右ボタンのEventTriggerを有効化・無効化
        /// </summary>
        private void toggleRightButton(bool isActive)
        {
            if (stageSceneController.RightButton == null)
            {
                stageSceneController.RightButton = GameObject.Find("RightButton");
            }

            //Stageの高速化の為eventtrigger表示しないので切り替え
            stageSceneController.RightButton.GetComponent<EventTrigger>().enabled = isActive;
        }

        /// <summary>
        /// スキップ
        /// </summary>
        public void OnClickSkip()
        {
            // Coming from Method skips any progress saving and returns to the Top scene.
            if (MonoSingleton<DataManager>.Instance.GetData<string>("Stage01From") == "Method")
            {
                //Methodから来た場合はUnloadした上でTopに戻す
                LoadSceneHelper.UnLoad("Stage");
                LoadSceneHelper.Load("Top");
                return;
            }

            MonoSingleton<DataManager>.Instance.SaveData<int>("StageId", 2);

            int clearStageId = MonoSingleton<DataManager>.Instance.GetData<int>("ClearStageId");
            // ClearStageId is raised to 1 only when nothing is cleared yet, so higher progress is
            // kept.
            if (clearStageId == 0)
            {
                MonoSingleton<DataManager>.Instance.SaveData<int>("ClearStageId", 1);
            }

            // Without a bootstrap controller the progress is saved but no dialog is shown.
            if (stageSceneController.bootstrapSceneController != null)
            {                
                //クリアダイアログを表示
                stageSceneController.ShowGameClearDialog();
            }
        }

        public void OnClickOK()
        {
            stageSceneController.ShowGameClearDialog();
        }

        public void OnClickRetry()
        {
            // StageId 1 is saved before the reload so the same tutorial stage is loaded again.
            MonoSingleton<DataManager>.Instance.SaveData<int>("StageId", 1);

            if (stageSceneController.bootstrapSceneController != null)
            {
                stageSceneController.bootstrapSceneController.ReloadStageScene();
            }
        }

        public void OnClickToRightStepButton()
        {
            // Each step handler performs the real action first and then advances; this one is
            // wired at step 2.
            stageSceneController.OnClickRightButton();
            OnClickToNextStep();
        }

        public void OnClickItemGetStepButton()
        {
            // Wired at step 3; the scene's tape object is hidden after the pickup.
            OnClickItem(itemId);

            //拾った後アイテムは消す
            adhesiveItem.SetActive(false);
            OnClickToNextStep();
        }

        public void OnClickToCenterStepButton()
        {
            // Wired at step 5, moving back the other way before advancing.
            stageSceneController.OnClickLeftButton();
            OnClickToNextStep();
        }
    }
}
