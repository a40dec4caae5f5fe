/*
 * Request contract that sends a list of PendingCertificateServiceOrder items plus
 * RefetchAfterSave, which stays false unless the caller sets it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ReceiveCertForServiceOrdersRequest
    {
        [DataMember]
        public List<PendingCertificateServiceOrder> Item { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
