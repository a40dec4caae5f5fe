using EvraTo.Contracts.Custom.WorkAndRest;
namespace EvraTo.Framework.Common.ModuleNavigation.WorkAndRest
{
    /// <summary>
    /// The values a view of the WorkAndRest area is opened with.
    /// </summary>
    public class RestAndWorkStartParameters
    {
        /// <summary>
        /// Gets or sets CrewMemberDetail.
        /// </summary>
        public VesselCrewMember CrewMemberDetail { get; set; }

        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets WrkId.
        /// </summary>
        public string WrkId { get; set; }

        /// <summary>
        /// Gets or sets MenuItem.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem MenuItem { get; set; }

        /// <summary>
        /// Gets or sets SelectedDate.
        /// </summary>
        public System.DateTime? SelectedDate { get; set; }

        /// <summary>
        /// Gets or sets CrewId.
        /// </summary>
        public string CrewId { get; set; }

        /// <summary>
        /// Gets or sets CrewIdTp.
        /// </summary>
        public string CrewIdTp { get; set; }

        /// <summary>
        /// Gets or sets ParentId.
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets SharedObject.
        /// </summary>
        public object SharedObject { get; set; }

        /// <summary>
        /// Gets or sets CrewSignOffDate.
        /// </summary>
        public object CrewSignOffDate { get; set; }

        /// <summary>
        /// Gets or sets RaiseFilterChanged.
        /// </summary>
        public System.Action RaiseFilterChanged { get; set; }

        /// <summary>
        /// Releases the objects and callbacks the parameter holds, so that it keeps no view model alive.
        /// </summary>
        public void Cleanup()
        {
            CrewMemberDetail = null;
            SharedObject = null;
            CrewSignOffDate = null;
            RaiseFilterChanged = null;
        }
    }
}
