/*
 * Runs the first startup steps: Init starts PreProcessing, which loads master data, sets the
 * language and then loads the Start scene, all before its first yield. ReloadStageScene is a
 * separate entry point that rebuilds the Stage scene.
 */
using System.Collections;
using UnityEngine;

namespace evlera
{
    /// <summary> 起動シーン </summary>
    public class BootstrapSceneController : BaseMonoBehaviour
    {
        /// <summary> 初期処理 </summary>
        public override void Init()
        {
            Debug.Log("Boot Init");
            StartCoroutine(PreProcessing());
        }

        public void ReloadStageScene(){
            // adCount rises on every reload, whether or not ads are on. HideBanner is called on
            // the Android side only when haveAd is set and the stage id is 12, 13, 16 or 17.
            BGLayer.adCount += 1;
            if(BGLayer.haveAd){
                if(BGLayer.stageId == 12 || BGLayer.stageId == 13 || BGLayer.stageId == 16 || BGLayer.stageId == 17){
                    using(AndroidJavaClass jc = new AndroidJavaClass("com.norrevo.evlera.UnityPlayerActivity"))
                        jc.CallStatic("HideBanner");
                }
            }
            LoadSceneHelper.UnLoad("Stage");
            LoadSceneHelper.Load("Stage");
        }

        /// <summary> 起動前処理 </summary>
        private IEnumerator PreProcessing()
        {
            // ローカルシーターデータ読み込み
            DataLoader dataLoader = new DataLoader();
            dataLoader.LoadMasterData();

            // 言語設定
            LocalizeManager.Instance.SetLanguage();

            GotoNextScene();
            yield return null;
        }

        /// <summary> スタートシーンへ </summary>
        private void GotoNextScene()
        {
            LoadSceneHelper.Load("Start");
        }
    }
}
