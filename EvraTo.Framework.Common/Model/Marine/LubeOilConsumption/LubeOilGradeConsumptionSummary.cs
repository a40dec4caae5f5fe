/*
 * Serializable summary of one lube oil report period with its id, vessel, date range, status and a
 * deleted flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.LubeOilConsumption
{
    [DataContract]
    public class LubeOilGradeConsumptionSummary
    {
        /// <summary>
        /// These properties are lower camel case and set no DataMember Name, so the serialized
        /// member names are exactly these; renaming a property changes the contract.
        /// </summary>
        [DataMember]
        public string losId { get; set; }
        [DataMember]
        public string vesId { get; set; }
        [DataMember]
        public DateTime? fromDate { get; set; }
        [DataMember]
        public DateTime? toDate { get; set; }
        [DataMember]
        public string statusId { get; set; }
        [DataMember]
        public string statusName { get; set; }
        /// <summary>
        /// closingDate is a string, unlike the DateTime range fields, so no date parsing happens
        /// here.
        /// </summary>
        [DataMember]
        public string closingDate { get; set; }
        [DataMember]
        public bool isDeleted { get; set; }
    }
}
