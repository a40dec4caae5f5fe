/*
 * One vessel off-hire position for the technical manager dashboard, as a data contract on
 * BaseViewModel, with a copy constructor that duplicates the position and vessel members.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Dashboards.TechnicalManager
{
    [DataContract]
    public class OffHireDetails : BaseViewModel
    {
        /// <summary>
        /// Declared explicitly since the copy constructor would otherwise remove the parameterless
        /// one.
        /// </summary>
        public OffHireDetails()
        {
        }

        /// <summary>
        /// Creates a row with the values of another off-hire row.
        /// </summary>
        public OffHireDetails(OffHireDetails details)
        {
            // Copies only these five members, so state held in BaseViewModel is not carried over;
            // a null details throws NullReferenceException.
            PositionFromDate = details.PositionFromDate;
            PositionToDate = details.PositionToDate;
            PositionId = details.PositionId;
            VesId = details.VesId;
            VesName = details.VesName;
        }

        [DataMember]
        public DateTime? PositionFromDate { get; set; }
        [DataMember]
        public DateTime? PositionToDate { get; set; }
        [DataMember]
        public string PositionId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesName { get; set; }
    }
}
