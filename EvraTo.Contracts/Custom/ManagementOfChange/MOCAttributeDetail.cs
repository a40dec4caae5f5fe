using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Contracts.Custom.ManagementOfChange
{
    [DataContract]
    public class MOCAttributeDetail
    {
        [DataMember]
        public string TextValue { get; set; }
        [DataMember]
        public int AttachmentCount { get; set; }
        [DataMember]
        public string AttributeDescription { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string MoaId { get; set; }
        [DataMember]
        public string MoaStatusId { get; set; }
        [DataMember]
        public string MsaId { get; set; }
        [DataMember]
        public string ReferenceId { get; set; }
        [DataMember]
        public string SsmId { get; set; }
        [DataMember]
        public string StatusName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
