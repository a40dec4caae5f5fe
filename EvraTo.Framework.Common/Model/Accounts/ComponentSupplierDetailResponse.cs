using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class ComponentSupplierDetailResponse
    {
        [DataMember]
        public string Av_Rating { get; set; }
        [DataMember]
        public string Cad_AttributeValue { get; set; }
        [DataMember]
        public string CadId { get; set; }
        [DataMember]
        public string CntId { get; set; }
        [DataMember]
        public string Mla_Id_Attribute { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Town { get; set; }
        [DataMember]
        public string VlkId { get; set; }
    }
}
