using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Forms;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class FormLight
    {
        [DataMember]
        public string FormId { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
    }
}
