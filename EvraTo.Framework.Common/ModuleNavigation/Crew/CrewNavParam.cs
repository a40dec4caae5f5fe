using System;
namespace EvraTo.Framework.Common.ModuleNavigation.Crew
{
    /// <summary>
    /// The values a view of the Crew area is opened with.
    /// </summary>
    public class CrewNavParam
    {
        /// <summary>
        /// Gets or sets IsLocalSave.
        /// </summary>
        public bool IsLocalSave { get; set; }

        /// <summary>
        /// Gets or sets CrewId.
        /// </summary>
        public string CrewId { get; set; }

        /// <summary>
        /// Gets or sets SaveExecuted.
        /// </summary>
        public System.Action<bool, object> SaveExecuted { get; set; }

        /// <summary>
        /// Gets or sets PlanningStatusId.
        /// </summary>
        public string PlanningStatusId { get; set; }

        /// <summary>
        /// Gets or sets SetId.
        /// </summary>
        public string SetId { get; set; }

        /// <summary>
        /// Gets or sets CrewDueRelief.
        /// </summary>
        public DateTime? CrewDueRelief { get; set; }

        /// <summary>
        /// Gets or sets CrewSignOn.
        /// </summary>
        public DateTime? CrewSignOn { get; set; }

        /// <summary>
        /// Gets or sets DefaultTypeSelectionOnLoad.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Crew.CrewWorkingListType? DefaultTypeSelectionOnLoad { get; set; }

        /// <summary>
        /// Gets or sets FirstName.
        /// </summary>
        public object FirstName { get; set; }

        /// <summary>
        /// Gets or sets LastName.
        /// </summary>
        public object LastName { get; set; }

        /// <summary>
        /// Gets or sets PlanningStatusDescription.
        /// </summary>
        public string PlanningStatusDescription { get; set; }

        /// <summary>
        /// Gets or sets PlanningStatusShortCode.
        /// </summary>
        public string PlanningStatusShortCode { get; set; }

        /// <summary>
        /// Gets or sets SaveExecutedFromPMD.
        /// </summary>
        public System.Action<bool, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Crew.CrewApprovalMemoDetail>, string> SaveExecutedFromPMD { get; set; }

        /// <summary>
        /// Gets or sets DiscardPreviousSelection.
        /// </summary>
        public bool DiscardPreviousSelection { get; set; }

        /// <summary>
        /// Gets or sets IsSubStatusSelectionRequired.
        /// </summary>
        public bool IsSubStatusSelectionRequired { get; set; }

        /// <summary>
        /// Gets or sets MobCellId.
        /// </summary>
        public string MobCellId { get; set; }

        /// <summary>
        /// Gets or sets OperationalWorkingListFileName.
        /// </summary>
        public object OperationalWorkingListFileName { get; set; }

        /// <summary>
        /// Gets or sets CentralisedRequestId.
        /// </summary>
        public string CentralisedRequestId { get; set; }

        /// <summary>
        /// Gets or sets NavigateSelectedTab.
        /// </summary>
        public string NavigateSelectedTab { get; set; }

        /// <summary>
        /// Gets or sets SaveExecutedForLocalSave.
        /// </summary>
        public System.Action<bool, string> SaveExecutedForLocalSave { get; set; }

        /// <summary>
        /// Gets or sets SkipRefreshOnNavigation.
        /// </summary>
        public bool SkipRefreshOnNavigation { get; set; }
    }
}
