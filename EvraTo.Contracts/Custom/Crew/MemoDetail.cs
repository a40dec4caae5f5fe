/*
 * Serializable memo entry holding the creator name, notes, header and memo ids, and two creation
 * times.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class MemoDetail
    {
        /// <summary>
        /// Non-nullable, so an omitted value reads as DateTime.MinValue, unlike the nullable
        /// CreatedOnUTC.
        /// </summary>
        [DataMember]
        public DateTime CreatedDate { get; set; }
        [DataMember]
        public string CreatedByName { get; set; }
        [DataMember]
        public DateTime? CreatedOnUTC { get; set; }
        [DataMember]
        public string HeaderId { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string MemoId { get; set; }
    }
}
