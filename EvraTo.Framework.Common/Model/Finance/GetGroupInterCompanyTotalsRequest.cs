/*
 * Requests group intercompany totals up to a cut-off date, optionally limited to assigned company
 * data.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GetGroupInterCompanyTotalsRequest
    {
        /// <summary>
        /// Not nullable, so an omitted cut-off arrives as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime CutOffDate { get; set; }
        [DataMember]
        public bool ShowOnlyAssignCoyData { get; set; }
    }
}
