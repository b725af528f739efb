using com.norriria.gameworks;

namespace evlera
{
    /// <summary>
    /// The game's name for the framework's SingletonMono.
    /// </summary>
    public class MonoSingleton<T> : SingletonMono<T> where T : MonoSingleton<T>
    {
    }
}
