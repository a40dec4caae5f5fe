/*
 * One column value of a crew on-board row, keyed by HeaderId: an amount with its currency, a
 * static input value, and payroll import and leaver flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class OBColumnDetail
    {
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string HeaderId { get; set; }
        [DataMember]
        public bool ImportedToPayroll { get; set; }
        [DataMember]
        public decimal? StaticInputValue { get; set; }
        /// <summary>
        /// Nullable, so unknown differs from false, unlike ImportedToPayroll.
        /// </summary>
        [DataMember]
        public bool? IsLeaver { get; set; }
    }
}
