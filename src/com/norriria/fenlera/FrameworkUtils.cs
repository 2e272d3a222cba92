/*
 * Routes JSON through Newtonsoft.Json; JsonSerialize writes indented output when indented is true
 * and compact output otherwise.
 */
using Newtonsoft.Json;

namespace com.norriria.fenlera
{
    public class FrameworkUtils
    {
        public static T JsonDeserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static string JsonSerialize(object value, bool indented)
        {
            return JsonConvert.SerializeObject(value, indented ? Formatting.Indented : Formatting.None);
        }
    }
}
