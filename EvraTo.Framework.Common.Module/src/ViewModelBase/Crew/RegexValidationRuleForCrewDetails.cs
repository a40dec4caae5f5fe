/*
 * Holds one validation rule for crew details as read from JSON: the countries it applies to, a
 * regex with its message, a field type, length bounds and a dictionary key.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    public class RegexValidationRuleForCrewDetails
    {
        [JsonProperty("countries")]
        public List<string> CountriesList { get; set; }

        [JsonProperty("regex")]
        public string RegexExpression { get; set; }

        [JsonProperty("type")]
        public string ValidationOnFieldType { get; set; }

        /// <summary>
        /// MinLength and MaxLength stay zero when the JSON leaves them out.
        /// </summary>
        [JsonProperty("minlength")]
        public int MinLength { get; set; }

        [JsonProperty("maxlength")]
        public int MaxLength { get; set; }

        [JsonProperty("regexmessage")]
        public string ValidationMessage { get; set; }

        /// <summary>
        /// The JsonProperty string is the name matched in the JSON, so it must keep its current
        /// spelling to line up with the data.
        /// </summary>
        [JsonProperty("dictionayKey")]
        public string DictionayKey { get; set; }
    }
}
