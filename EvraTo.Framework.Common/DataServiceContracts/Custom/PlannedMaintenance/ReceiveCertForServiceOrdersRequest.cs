using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ReceiveCertForServiceOrdersRequest
    {
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
