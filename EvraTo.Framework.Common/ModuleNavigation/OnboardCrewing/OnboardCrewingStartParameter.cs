namespace EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing
{
    /// <summary>
    /// The values a view of the OnboardCrewing area is opened with.
    /// </summary>
    public class OnboardCrewingStartParameter
    {
        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets CrewId.
        /// </summary>
        public string CrewId { get; set; }

        /// <summary>
        /// Gets or sets SignOnDate.
        /// </summary>
        public System.DateTime SignOnDate { get; set; }

        /// <summary>
        /// Gets or sets SignedOffDate.
        /// </summary>
        public System.DateTime SignedOffDate { get; set; }

        /// <summary>
        /// Gets or sets SetId.
        /// </summary>
        public string SetId { get; set; }

        /// <summary>
        /// Gets or sets SvlId.
        /// </summary>
        public string SvlId { get; set; }

        /// <summary>
        /// Gets or sets IsCrewStructureApplicable.
        /// </summary>
        public bool IsCrewStructureApplicable { get; set; }

        /// <summary>
        /// Gets or sets CrewIdTp.
        /// </summary>
        public string CrewIdTp { get; set; }

        /// <summary>
        /// Gets or sets IsInEditMode.
        /// </summary>
        public bool IsInEditMode { get; set; }

        /// <summary>
        /// Gets or sets IsUnsyncCrew.
        /// </summary>
        public bool IsUnsyncCrew { get; set; }

        /// <summary>
        /// Gets or sets SharedObject.
        /// </summary>
        public object SharedObject { get; set; }

        /// <summary>
        /// Gets or sets IsDocumentsTabSelected.
        /// </summary>
        public bool IsDocumentsTabSelected { get; set; }

        /// <summary>
        /// Gets or sets AfmId.
        /// </summary>
        public object AfmId { get; set; }

        /// <summary>
        /// Gets or sets CountryCode.
        /// </summary>
        public string CountryCode { get; set; }

        /// <summary>
        /// Gets or sets IsFromPerformance.
        /// </summary>
        public bool IsFromPerformance { get; set; }

        /// <summary>
        /// Gets or sets IsWorkAndRestRoleColumnVisible.
        /// </summary>
        public bool IsWorkAndRestRoleColumnVisible { get; set; }

        /// <summary>
        /// Gets or sets PortId.
        /// </summary>
        public string PortId { get; set; }

        /// <summary>
        /// Gets or sets PortName.
        /// </summary>
        public string PortName { get; set; }

        /// <summary>
        /// Gets or sets PosId.
        /// </summary>
        public string PosId { get; set; }

        /// <summary>
        /// Gets or sets SelectedId.
        /// </summary>
        public string SelectedId { get; set; }

        /// <summary>
        /// Gets or sets TrainingId.
        /// </summary>
        public object TrainingId { get; set; }

        /// <summary>
        /// Gets or sets CrewDetails.
        /// </summary>
        public object CrewDetails { get; set; }

        /// <summary>
        /// Gets or sets DocumentId.
        /// </summary>
        public object DocumentId { get; set; }

        /// <summary>
        /// Gets or sets IsCurrentCrewLoggedIn.
        /// </summary>
        public object IsCurrentCrewLoggedIn { get; set; }

        /// <summary>
        /// Gets or sets IsFromSelfAppraisal.
        /// </summary>
        public bool IsFromSelfAppraisal { get; set; }

        /// <summary>
        /// Gets or sets IsLoginByMaster.
        /// </summary>
        public object IsLoginByMaster { get; set; }

        /// <summary>
        /// Gets or sets LineupId.
        /// </summary>
        public string LineupId { get; set; }

        /// <summary>
        /// Gets or sets ParentId.
        /// </summary>
        public object ParentId { get; set; }

        /// <summary>
        /// Gets or sets TeamCrewResponsibility.
        /// </summary>
        public object TeamCrewResponsibility { get; set; }
    }
}
