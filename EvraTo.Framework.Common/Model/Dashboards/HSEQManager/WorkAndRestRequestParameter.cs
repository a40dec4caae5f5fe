/*
 * Carries the filter for a work and rest query: an identifier, a type id, an optional selected
 * date and three management-status flags that default to false.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    [DataContract]
    public class WorkAndRestRequestParameter
    {
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public bool IsEnteringMgmt { get; set; }
        [DataMember]
        public bool IsLeavingMgmt { get; set; }
        [DataMember]
        public bool IsLeftMgmt { get; set; }
        [DataMember]
        public DateTime? SelectedDate { get; set; }
        [DataMember]
        public int TypeId { get; set; }
    }
}
