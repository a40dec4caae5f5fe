/*
 * Serializable paged search for oil grade types by free text and a list of
 * OillGradeTypeSpecification values to filter on.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Model.VesselPMS
{
    [DataContract]
    public class SearchOilGradeTypePagedRequest
    {
        [DataMember]
        public List<OillGradeTypeSpecification> OilGradeSpecificValues { get; set; }
        [DataMember]
        public string SearchText { get; set; }
    }
}
