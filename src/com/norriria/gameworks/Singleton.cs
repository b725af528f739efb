namespace com.norriria.gameworks
{
    /// <summary>
    /// A plain class with one shared instance, made when it is first asked for.
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new T();
                }
                return instance;
            }
        }
    }
}
