/*
 * Gives the EpiId, maker reference, unit and EppName for one spare part, plus a nullable
 * RemainingOnBoard that stays null when no count is supplied.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing
{
    [DataContract]
    public class SparePartDetails
    {
        [DataMember]
        public string EpiId { get; set; }
        [DataMember]
        public string EpiMakersRef { get; set; }
        [DataMember]
        public string UnitId { get; set; }
        [DataMember]
        public string EppName { get; set; }
        [DataMember]
        public int? RemainingOnBoard { get; set; }
    }
}
