using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class ElectronicPaymentRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string InhKidNumber { get; set; }
        [DataMember]
        public string PayRunNumber { get; set; }
    }
}
