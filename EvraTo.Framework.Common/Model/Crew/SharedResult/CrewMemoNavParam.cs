using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Framework.Common.Model.Crew.SharedResult
{
    [DataContract]
    public class CrewMemoNavParam
    {
        [DataMember]
        public List<object> LocalSaveMemoDetails { get; set; }
        [DataMember]
        public string FkMatchId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public CrewMemoType CrewMemoType { get; set; }
        [DataMember]
        public bool IsLocalSave { get; set; }
        [DataMember]
        public Action<bool, object, object> SaveExecuted { get; set; }
        [DataMember]
        public string SharedObject { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
