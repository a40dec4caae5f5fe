/*
 * Request contract that names one order by accounting company id and order number, along with an
 * office-type enum.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class GetOfficeDetailByOrderRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        /// <summary>
        /// An enum member that is left unset holds the enum's zero value, which is what gets
        /// serialized.
        /// </summary>
        [DataMember]
        public VesselOfficeType VesselOfficeType { get; set; }
    }
}
