using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class EntityChargeBearerDetailsResponse
    {
        [DataMember]
        public int ccId { get; set; }
        [DataMember]
        public string cmpId { get; set; }
        [DataMember]
        public string cmpName { get; set; }
        [DataMember]
        public string coyId { get; set; }
        [DataMember]
        public string createdBy { get; set; }
        [DataMember]
        public DateTime createdOnUTC { get; set; }
        [DataMember]
        public string entChargeBearer { get; set; }
        [DataMember]
        public bool isDeleted { get; set; }
        [DataMember]
        public string updatedBy { get; set; }
        [DataMember]
        public DateTime updatedOnUTC { get; set; }
    }
}
