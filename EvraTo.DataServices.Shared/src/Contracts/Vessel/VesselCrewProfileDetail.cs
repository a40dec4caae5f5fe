/*
 * Crew profile settings tied to a vessel and a management record, with invoice company and invoice
 * type each given as an id and a display name, plus CrewHOB, HOBDayOfMonth and an active flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class VesselCrewProfileDetail
    {
        [DataMember]
        public string CmpIdInvoiceCompany { get; set; }
        [DataMember]
        public int? CrewHOB { get; set; }
        [DataMember]
        public int? HOBDayOfMonth { get; set; }
        [DataMember]
        public string InvoiceCompany { get; set; }
        [DataMember]
        public string InvoiceTypeName { get; set; }
        /// <summary>
        /// Nullable, so null means the flag was not supplied.
        /// </summary>
        [DataMember]
        public bool? IsActive { get; set; }
        [DataMember]
        public string VcpId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselManagementId { get; set; }
        [DataMember]
        public string VlkIdInvoiceType { get; set; }
    }
}
