/*
 * Describes one parameter of a task: its name and unit, and the section it belongs to with number
 * and description. It also says whether user input is accepted and carries a minimum and maximum
 * range, together with the MlaSource and MlaUnit ids.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class CBMTaskParameterValue
    {
        [DataMember]
        public string CjpId { get; set; }
        [DataMember]
        public string Section { get; set; }
        [DataMember]
        public string SectionNumber { get; set; }
        /// <summary>
        /// Nullable, so a missing value stays distinct from an explicit false.
        /// </summary>
        [DataMember]
        public bool? AcceptUserInput { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        /// <summary>
        /// MaximumRange is declared before MinimumRange, but with no Order set the serializer
        /// writes members alphabetically, so declaration order has no effect on the wire.
        /// </summary>
        [DataMember]
        public decimal? MaximumRange { get; set; }
        [DataMember]
        public decimal? MinimumRange { get; set; }
        [DataMember]
        public string MlaSource { get; set; }
        [DataMember]
        public string MlaUnit { get; set; }
        [DataMember]
        public string SectionDescription { get; set; }
        [DataMember]
        public string ParameterName { get; set; }
        [DataMember]
        public string ParameterUnit { get; set; }
        [DataMember]
        public string CtvId { get; set; }
    }
}
