using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class OrderFlightEntityDetails
    {
        [DataMember]
        public DateTime OfdDateArv { get; set; }
        [DataMember]
        public DateTime OfdDateDep { get; set; }
        [DataMember]
        public DateTime OfdUpdatedOn { get; set; }
    }
}
