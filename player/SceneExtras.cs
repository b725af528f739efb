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
            }
        }

        static GameObject Root(Scene scene, string name)
        {
            var go = new GameObject(name);
            SceneManager.MoveGameObjectToScene(go, scene);
            return go;
        }
    }
}
