/*
 * Carries the filter for a drill and campaign details query. It holds a QueryParameterType, an
 * identifier, a type id, a category id, management-status flags, and flags for showing due, not
 * planned and overdue items.
 */
using System.Runtime.Serialization;
using Sdcontracts.Enums.Common;

namespace EvraTo.Framework.Common.Model.Dashboards.Superintendent
{
    [DataContract]
    public class DrillAndCampaignDetailsRequestParameter
    {
        [DataMember]
        public QueryParameterType ParameterType { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public bool IsEnteringMgmt { get; set; }
        [DataMember]
        public bool IsLeavingMgmt { get; set; }
        [DataMember]
        public bool IsLeftMgmt { get; set; }
        [DataMember]
        public int TypeId { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public bool IsShowDue { get; set; }
        [DataMember]
        public bool IsShowNotPlanned { get; set; }
        [DataMember]
        public bool IsShowOverDue { get; set; }

        /// <summary>
        /// Releases the identifiers the parameter holds when its view model is cleaned up.
        /// </summary>
        public void Cleanup()
        {
            // Only the two string ids are cleared. ParameterType, TypeId and all six flags keep
            // their values, so a reused instance still filters with them.
            Identifier = null;
            CategoryId = null;
        }
    }
}
