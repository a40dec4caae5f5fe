using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Marine.VesselOperationalIndex
{
    [DataContract]
    public class VesselVoiRatingResponse
    {
        [DataMember]
        public string Example { get; set; }
        [DataMember]
        public string Icon { get; set; }
        [DataMember]
        public string Impact { get; set; }
        [DataMember]
        public string Meaning { get; set; }
        [DataMember]
        public string RatingColor { get; set; }
        [DataMember]
        public string RatingId { get; set; }
        [DataMember]
        public int RatingValue { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
