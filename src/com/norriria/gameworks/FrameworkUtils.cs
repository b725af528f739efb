using Newtonsoft.Json;

namespace com.norriria.gameworks
{
    /// <summary>
    /// JSON helpers over Newtonsoft.Json.
    /// </summary>
    public static class FrameworkUtils
    {
        public static T JsonDeserialize<T>(this string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static string JsonSerialize(object obj, bool isIndented)
        {
            return JsonConvert.SerializeObject(obj, isIndented ? Formatting.Indented : Formatting.None);
        }
    }
}
