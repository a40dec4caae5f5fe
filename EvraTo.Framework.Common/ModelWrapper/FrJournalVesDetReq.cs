/*
 * Serializable request carrying a CoyId and a FromDate to ToDate range; both dates are
 * non-nullable, so unset ones arrive as DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.ModelWrapper
{
    [DataContract]
    public class FrJournalVesDetReq
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
    }
}
