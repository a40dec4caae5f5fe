/*
 * Returns one menu entry found by global search. It includes its parent entry, display text,
 * tooltip, menu path, the WPF module and view to navigate to, and sort values.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class GlobalSearchResponse
    {
        [DataMember]
        public string SMNId { get; set; }
        [DataMember]
        public string MenuName { get; set; }
        [DataMember]
        public string ToolTip { get; set; }
        [DataMember]
        public string ParentSMNId { get; set; }
        [DataMember]
        public string NavigationType { get; set; }
        [DataMember]
        public string WPFModuleName { get; set; }
        [DataMember]
        public string WPFViewName { get; set; }
        [DataMember]
        public string WPFIconGeometryResourceName { get; set; }
        /// <summary>
        /// Navigation parameters travel as one JSON string, so the receiver has to parse it.
        /// </summary>
        [DataMember]
        public string WPFNavigationParametersJson { get; set; }
        /// <summary>
        /// MenuSequence and MenuSequenceDec are two separate nullable sort values, one an int and
        /// the other a decimal.
        /// </summary>
        [DataMember]
        public int? MenuSequence { get; set; }
        [DataMember]
        public decimal? MenuSequenceDec { get; set; }
        [DataMember]
        public string ModuleIdentifier { get; set; }
        [DataMember]
        public string MenuPath { get; set; }
        [DataMember]
        public bool IsQuickLink { get; set; }
        /// <summary>
        /// An int rather than a bool like IsQuickLink, and it reads as 0 when absent.
        /// </summary>
        [DataMember]
        public int IsVesselView { get; set; }
    }
}
