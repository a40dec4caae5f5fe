using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class UserPreferenceCategoryDetailRequest
    {
        [DataMember]
        public string UpcIdentifier { get; set; }
        [DataMember]
        public string UserId { get; set; }
    }
}
