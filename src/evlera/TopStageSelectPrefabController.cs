/*
 * One stage entry in the stage-select list. TopSceneController sets StageId, IsSelect and
 * TopSceneController, then calls InitializePrefab. That call shows the label or the disabled look
 * and fills in the number and the sprite. The first click previews the stage and plays this
 * entry's Show animation; the second click starts the stage.
 */
using UnityEngine;
using UnityEngine.UI;

namespace evlera
{
    public class TopStageSelectPrefabController : BaseMonoBehaviour
    {
        [SerializeField] private GameObject disableGameObject;
        [SerializeField] private GameObject selectTextGameObject;
        [SerializeField] private GameObject selectedImageGameObject;
        public bool IsSelect;

        public int StageId;
        public TopSceneController TopSceneController;

        private Animator selectedImageAnimator;

        public void InitializePrefab()
        {
            if (IsSelect)
            {
                selectTextGameObject.SetActive(true);
            }
            else
            {
                disableGameObject.SetActive(true);
            }

            setGameObject();
        }

        /// <summary>
        /// Shows StageId + 1: StageId 4 gives the text 5 and the sprite
        /// Sprite/TopStageNumberImage/button_stageselect5. It also caches the Animator that
        /// OnClickFirstSelect plays, so that click needs InitializePrefab to have run first.
        /// </summary>
        private void setGameObject()
        {
            var stageNumber = (StageId + 1).ToString();
            selectTextGameObject.transform.Find("Text").GetComponent<Text>().text = stageNumber;
            selectedImageGameObject.GetComponent<Image>().sprite =
                Resources.Load<Sprite>(string.Format("Sprite/TopStageNumberImage/button_stageselect{0}", stageNumber));
            disableGameObject.transform.Find("Text").GetComponent<Text>().text = stageNumber;
            selectedImageAnimator = selectedImageGameObject.GetComponent<Animator>();
        }

        public void OnClickFirstSelect()
        {
            Sprite sprite = Resources.Load<Sprite>(GameDef.StageImageConsts.GetStageImagePath(StageId));
            TopSceneController.StageIconImage.sprite = sprite;
            TopSceneController.SelectStageId = StageId;
            TopSceneController.StageIconImage.SetNativeSize();
            TopSceneController.DisableSelectIcon();
            selectedImageGameObject.SetActive(true);
            selectedImageAnimator.Play("Show");
        }

        public void OnClickSecondSelect()
        {
            // Turns the zero-based StageId into the one-based stage number that OnClickStageSelect
            // expects.
            TopSceneController.OnClickStageSelect(StageId + 1);
        }
    }
}
