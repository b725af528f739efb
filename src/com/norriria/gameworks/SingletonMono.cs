using UnityEngine;

namespace com.norriria.gameworks
{
    /// <summary>
    /// A component with one shared instance: the one found in the loaded scenes, or else a new
    /// GameObject named after T carrying it.
    /// </summary>
    public class SingletonMono<T> : MonoBehaviour where T : SingletonMono<T>
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = (T)FindObjectOfType(typeof(T));
                    if (instance == null)
                    {
                        instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                    instance.OnInitialize();
                }
                return instance;
            }
        }

        /// <summary>
        /// Runs once, when the instance is first resolved.
        /// </summary>
        public virtual void OnInitialize()
        {
        }

        protected virtual void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }
    }
}
