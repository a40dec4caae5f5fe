/*
 * Links a company id to a service type id, with a flag for an Excel recovery template; the
 * property names are the wire names.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    [DataContract]
    public class CrewAdministrationSupplierDetails
    {
        [DataMember]
        public string SericeTypeId { get; set; }
        [DataMember]
        public bool IsExcelRecoveryTemplate { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
    }
}
