/*
 * Requests account status detail for one vessel, filtered by a list of OBAccountType values. Both
 * members are serialized as data members.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Model.Login
{
    [DataContract]
    public class AccountStatusDetailRequest
    {
        [DataMember]
        public List<OBAccountType> AccountType { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
