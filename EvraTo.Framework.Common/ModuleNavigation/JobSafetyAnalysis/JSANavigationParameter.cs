using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.JSA;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
namespace EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis
{
    /// <summary>
    /// The values a view of the JobSafetyAnalysis area is opened with.
    /// </summary>
    public class JSANavigationParameter
    {
        /// <summary>
        /// Gets or sets vesselId.
        /// </summary>
        public string vesselId { get; set; }

        /// <summary>
        /// Gets or sets JobId.
        /// </summary>
        public string JobId { get; set; }

        /// <summary>
        /// Gets or sets sharedObject.
        /// </summary>
        public object sharedObject { get; set; }

        /// <summary>
        /// Gets or sets ParentId.
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets status.
        /// </summary>
        public JSAStatus status { get; set; }

        /// <summary>
        /// Gets or sets vesselName.
        /// </summary>
        public string vesselName { get; set; }

        /// <summary>
        /// Gets or sets IsInEditMode.
        /// </summary>
        public bool IsInEditMode { get; set; }

        /// <summary>
        /// Gets or sets OnSaveAction.
        /// </summary>
        public System.Action OnSaveAction { get; set; }

        /// <summary>
        /// Gets or sets SaveModuleAssociation.
        /// </summary>
        public bool SaveModuleAssociation { get; set; }

        /// <summary>
        /// Gets or sets SourceId.
        /// </summary>
        public string SourceId { get; set; }

        /// <summary>
        /// Gets or sets SourceTypeId.
        /// </summary>
        public string SourceTypeId { get; set; }

        /// <summary>
        /// Gets or sets SelectedCrew.
        /// </summary>
        public object SelectedCrew { get; set; }

        /// <summary>
        /// Gets or sets OnJsaCreatedOrLinked.
        /// </summary>
        public System.Action<bool> OnJsaCreatedOrLinked { get; set; }

        /// <summary>
        /// Gets or sets IsDisableUnSelectedStatus.
        /// </summary>
        public bool IsDisableUnSelectedStatus { get; set; }

        /// <summary>
        /// Gets or sets StatusIds.
        /// </summary>
        public System.Collections.Generic.List<string> StatusIds { get; set; }

        /// <summary>
        /// Gets or sets LinkedAdhocJobPermits.
        /// </summary>
        public List<LinkedWorkPlanningEPermitResponse> LinkedAdhocJobPermits { get; set; }

        /// <summary>
        /// Gets or sets WorkOrderId.
        /// </summary>
        public string WorkOrderId { get; set; }

        /// <summary>
        /// Gets or sets ComponentId.
        /// </summary>
        public string ComponentId { get; set; }

        /// <summary>
        /// Gets or sets IsCheckFutureJSA.
        /// </summary>
        public bool IsCheckFutureJSA { get; set; }

        /// <summary>
        /// Gets or sets IsCheckMatchedPermits.
        /// </summary>
        public bool IsCheckMatchedPermits { get; set; }

        /// <summary>
        /// Gets or sets LinkedJsaIds.
        /// </summary>
        public System.Collections.Generic.List<string> LinkedJsaIds { get; set; }

        /// <summary>
        /// Gets or sets TypeId.
        /// </summary>
        public string TypeId { get; set; }

        /// <summary>
        /// Gets or sets popupOrigin.
        /// </summary>
        public string popupOrigin { get; set; }

        /// <summary>
        /// Gets or sets IsFromJsaLibrary.
        /// </summary>
        public bool IsFromJsaLibrary { get; set; }

        /// <summary>
        /// Gets or sets IsShowReplaceAlert.
        /// </summary>
        public bool IsShowReplaceAlert { get; set; }

        /// <summary>
        /// Gets or sets JsaLibraryJobId.
        /// </summary>
        public string JsaLibraryJobId { get; set; }

        /// <summary>
        /// Gets or sets LinkedJsaNumber.
        /// </summary>
        public string LinkedJsaNumber { get; set; }

        /// <summary>
        /// Gets or sets RecommendedPermits.
        /// </summary>
        public List<PPMJobParameterMap> RecommendedPermits { get; set; }

        /// <summary>
        /// Gets or sets FromDate.
        /// </summary>
        public System.DateTime? FromDate { get; set; }

        /// <summary>
        /// Gets or sets IsCheckModuleAssociationAlreadyExists.
        /// </summary>
        public bool IsCheckModuleAssociationAlreadyExists { get; set; }

        /// <summary>
        /// Gets or sets RoleId.
        /// </summary>
        public string RoleId { get; set; }

        /// <summary>
        /// Gets or sets SourceName.
        /// </summary>
        public string SourceName { get; set; }

        /// <summary>
        /// Gets or sets ToDate.
        /// </summary>
        public System.DateTime? ToDate { get; set; }

        /// <summary>
        /// Gets or sets TrackerList.
        /// </summary>
        public List<JsaStatusTrackerResponse> TrackerList { get; set; }
    }
}
