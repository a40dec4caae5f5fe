using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FNLockInProcessDetailsResponse
    {
        [DataMember]
        public DateTime LPD_CreatedOn { get; set; }
        [DataMember]
        public DateTime LPD_CreatedOnUTC { get; set; }
        [DataMember]
        public Guid RowGuid { get; set; }
    }
}
