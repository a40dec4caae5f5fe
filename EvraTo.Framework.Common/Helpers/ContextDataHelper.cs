using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EvraTo.Framework.Common.Helpers
{
    /// <summary>
    /// Turns the parameters a page was opened with into a tag text (JSON) and back, so that a page can be
    /// reopened from its tags.
    /// </summary>
    public static class ContextDataHelper
    {
        private static string[] _currentContextData = new string[0];

        /// <summary>
        /// Gets the identifiers of the record the user works on now (a copy).
        /// </summary>
        public static string[] CurrentContextData
        {
            get { return (string[])_currentContextData.Clone(); }
        }

        /// <summary>
        /// Records the identifiers of the record the user works on now.
        /// </summary>
        public static void SetCurrentContextData(string[] contextData)
        {
            _currentContextData = contextData == null ? new string[0] : (string[])contextData.Clone();
        }

        /// <summary>
        /// Writes the public properties of <paramref name="source"/> as tags.
        /// </summary>
        /// <param name="source">The parameter object (an anonymous object, a dictionary or a parameter class).</param>
        /// <param name="includeProperties">When given, only these properties are written.</param>
        /// <param name="excludeProperties">When given, these properties are left out.</param>
        /// <param name="ignoreNullValues">Whether properties without a value are left out.</param>
        public static string GenerateSourceTags(object source, IEnumerable<string> includeProperties = null, IEnumerable<string> excludeProperties = null, bool ignoreNullValues = false)
        {
            if (source == null)
            {
                return string.Empty;
            }

            var serializer = JsonSerializer.CreateDefault(new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
            var token = JToken.FromObject(source, serializer);
            if (token is JObject tags)
            {
                var include = includeProperties?.ToList();
                var exclude = excludeProperties?.ToList();
                foreach (var property in tags.Properties().ToList())
                {
                    var drop = (include != null && !include.Contains(property.Name, StringComparer.OrdinalIgnoreCase))
                        || (exclude != null && exclude.Contains(property.Name, StringComparer.OrdinalIgnoreCase))
                        || (ignoreNullValues && property.Value.Type == JTokenType.Null)
                        || property.Value.Type == JTokenType.Object && !property.Value.HasValues;
                    if (drop)
                    {
                        property.Remove();
                    }
                }
            }

            return token.ToString(Formatting.None);
        }

        /// <summary>
        /// Reads tags back: into a copy of the given dictionary, into the given object (whose properties
        /// are filled), or as the text itself when <paramref name="target"/> is a string.
        /// </summary>
        public static object GetAllSourceParameters(object target, string tags)
        {
            if (string.IsNullOrWhiteSpace(tags) || target is string)
            {
                return target is string ? tags : target;
            }

            if (target is Dictionary<string, object> targetDictionary)
            {
                var values = JsonConvert.DeserializeObject<Dictionary<string, object>>(tags) ?? new Dictionary<string, object>();
                foreach (var value in values)
                {
                    targetDictionary[value.Key] = value.Value;
                }

                return targetDictionary;
            }

            if (target == null)
            {
                return JsonConvert.DeserializeObject<Dictionary<string, object>>(tags);
            }

            JsonConvert.PopulateObject(tags, target);
            return target;
        }
    }
}
