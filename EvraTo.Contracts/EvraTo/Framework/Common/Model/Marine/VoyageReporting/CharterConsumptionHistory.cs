/*
 * One fuel type's consumption value within a charter history entry, as a data contract;
 * PosCharterHistory.FuelConsumptionDetails holds a list of these.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class CharterConsumptionHistory
    {
        [DataMember]
        public string ChtId { get; set; }
        [DataMember]
        public string FuelTypeDescription { get; set; }
        [DataMember]
        public string HccId { get; set; }
        /// <summary>
        /// This is nullable, so a value that was never recorded stays null rather than 0.
        /// </summary>
        [DataMember]
        public decimal? HccValue { get; set; }
        [DataMember]
        public string HchId { get; set; }
        [DataMember]
        public string PlkIdFuelType { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
