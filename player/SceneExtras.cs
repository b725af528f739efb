using System.Collections.Generic;
using System.Reflection;
using evlera;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// The few objects a scene must hold that no field names, added while the scene is built.
    /// </summary>
    public static class SceneExtras
    {
        public static void Add(Scene scene)
        {
            switch (scene.name)
            {
                case "Bootstrap":
                    Root(scene, "BGLayer").AddComponent<BGLayer>();
                    var noTouch = Root(scene, "NoTouchCollider");
                    noTouch.AddComponent<Image>();
                    noTouch.AddComponent<NoTouchColliderManager>();
                    Root(scene, "WelletecRec").AddComponent<WelletecRec>();
                    break;
                case "Top":
                    scene.GetRootGameObjects()[0].transform.Find("stageNumberGameObject").gameObject.tag = "StageSelectPrefab";
                    break;
                case "Stage":
                    var stage = scene.GetRootGameObjects()[0].transform;
                    HintSlots(stage.Find("hintDialog").gameObject);
                    // Its dialogs start closed, as the scene holds them.
                    foreach (var closed in new[] { "menuDialog", "dialog", "itemFullDialog", "gameClearDialog", "gameOverDialog", "recipitErrorDialog", "keyLock", "tutorialGameObject" })
                        stage.Find(closed).gameObject.SetActive(false);
                    break;
                case "Ending":
                    // The animation's events call EndingAnimation, which shows the hidden end button and text.
                    var ending = scene.GetRootGameObjects()[0].transform.Find("endingAnimation").gameObject.AddComponent<EndingAnimation>();
                    ending.transform.Find("endButton").gameObject.SetActive(false);
                    ending.transform.Find("completeText").gameObject.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// The hint dialog (closed until OnClickHintDialog) with its three slots hintParent1..3, each
        /// holding a hidden hintText and its hintButton.
        /// </summary>
        static void HintSlots(GameObject hintDialog)
        {
            var hints = hintDialog.AddComponent<HintDialogController>();
            var texts = new List<GameObject>();
            var buttons = new List<GameObject>();
            var parents = new List<GameObject>();
            for (int i = 1; i <= 3; i++)
            {
                var parent = hintDialog.transform.Find("hintParent" + i);
                var text = parent.Find("hintText" + i).gameObject;
                text.AddComponent<Text>();
                text.SetActive(false);
                texts.Add(text);
                buttons.Add(parent.Find("hintButton" + i).gameObject);
                parents.Add(parent.gameObject);
            }
            Set(hints, "hintTexts", texts);
            Set(hints, "hintButtons", buttons);
            Set(hints, "hintParents", parents);
            hintDialog.SetActive(false);
        }

        static void Set(Component c, string field, object value)
        {
            c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(c, value);
        }

        static GameObject Root(Scene scene, string name)
        {
            var go = new GameObject(name);
            SceneManager.MoveGameObjectToScene(go, scene);
            return go;
        }
    }
}
