using System;
using System.Runtime.Serialization;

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
