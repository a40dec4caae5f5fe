/*
 * One value cell of a pay scale, keyed by PswId and PsnId, with a nullable decimal value, a column
 * number and a pay-scale type string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class WageElementsAndContributions
    {
        [DataMember]
        public string PswId { get; set; }
        [DataMember]
        public string PsnId { get; set; }
        [DataMember]
        public decimal? Value { get; set; }
        /// <summary>
        /// ColumnNumber is a plain int and defaults to 0 when omitted.
        /// </summary>
        [DataMember]
        public int ColumnNumber { get; set; }
        [DataMember]
        public string PayscaleType { get; set; }
    }
}
