/*
 * Base component that forwards Unity's Awake, Start, Update and OnDestroy messages to the virtual
 * methods Init, StartView, UpateView and NotifyDestroy, so subclasses hook in by overriding them.
 */
using UnityEngine;

namespace evlera
{
    public class BaseMonoBehaviour : MonoBehaviour
    {
        /// <summary>
        /// Awake runs Init once per instance before Start, so the Bootstrap check happens as soon
        /// as a subclass object is created, unless the subclass overrides Init without calling
        /// base.
        /// </summary>
        private void Awake()
        {

            Init();
        }
        // Use this for initialization
        private void Start()
        {
            StartView();
        }

        // Update is called once per frame
        void Update()
        {
            UpateView();
        }

        private void OnDestroy()
        {
            NotifyDestroy();
        }

        /// <summary>
        /// Awakeタイミング
        /// </summary>
        public virtual void Init()
        {
            // Bootstrapでない場合は強制でLoad
            if (!LoadSceneHelper.IsLoadedScene("Bootstrap"))
            {
                LoadSceneHelper.Load("Bootstrap");
            }
        }


        /// <summary>
        /// Startタイミング
        /// </summary>
        protected virtual void StartView()
        {

        }

        /// <summary>
        /// Updateタイミング
        /// </summary>
        protected virtual void UpateView()
        {

        }

        public virtual void NotifyDestroy()
        {

        }
    }
}
