/*
 * Turns a categorical axis data object into a Base64 string and back. It does this by serializing
 * the object to JSON with Newtonsoft.Json and encoding the UTF-8 bytes.
 */
using System;
using System.Text;
using Newtonsoft.Json;

namespace EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting
{
    [Serializable]
    public partial class CategoricalAxisData<T>
    {
        /// <summary>
        /// This is serialized with the default Json.NET settings, so only members that Json.NET
        /// includes by default end up in the string.
        /// </summary>
        public string GetObjectInstanceAsBase64String()
        {
            var json = JsonConvert.SerializeObject(this);
            string base64String = Convert.ToBase64String(Encoding.UTF8.GetBytes(json));
            return base64String;
        }

        /// <summary>
        /// Reverses the encoding. Convert.FromBase64String throws a FormatException for text that
        /// is not valid Base64.
        /// </summary>
        public static CategoricalAxisData<T> GetObjectInstanceFromBase64String(string objectInstanceAsBase64String)
        {
            byte[] bytes = Convert.FromBase64String(objectInstanceAsBase64String);
            var json = Encoding.UTF8.GetString(bytes);
            var data = JsonConvert.DeserializeObject<CategoricalAxisData<T>>(json);
            return data;
        }
    }
}
