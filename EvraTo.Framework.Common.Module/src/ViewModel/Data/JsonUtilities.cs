/*
 * Tests whether text parses as a JSON object and deserializes it to T only in that case. Text that
 * JObject.Parse rejects with a JsonReaderException yields false or default(T) instead of an
 * exception.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public static class JsonUtilities
    {
        public static bool IsJSONString(String input)
        {
            try
            {
                var val = JObject.Parse(input);
            }
            catch (JsonReaderException)
            {
                return false;
            }
            return true;
        }

        public static T ConvertToJson<T>(string jsonString)
        {
            if (IsJSONString(jsonString))
            {
                return JsonConvert.DeserializeObject<T>(jsonString);
            }
            else
                return default(T);
        }
    }
}
