using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;

namespace EvraTo.Framework.Common.ModuleNavigation.Common
{
    /// <summary>
    /// The values a view of the Common area is opened with.
    /// </summary>
    public class CommonViewNavigationParameter
    {
        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets ParentId.
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets FromDate.
        /// </summary>
        public System.DateTime? FromDate { get; set; }

        /// <summary>
        /// Gets or sets ToDate.
        /// </summary>
        public System.DateTime? ToDate { get; set; }

        /// <summary>
        /// Gets or sets ComponentId.
        /// </summary>
        public string ComponentId { get; set; }

        /// <summary>
        /// Gets or sets ExistingIds.
        /// </summary>
        public System.Collections.Generic.List<string> ExistingIds { get; set; }

        /// <summary>
        /// Gets or sets PopupOrigin.
        /// </summary>
        public string PopupOrigin { get; set; }

        /// <summary>
        /// Gets or sets SelectedVessel.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem SelectedVessel { get; set; }

        /// <summary>
        /// Gets or sets IsSingleSelect.
        /// </summary>
        public bool IsSingleSelect { get; set; }

        /// <summary>
        /// Gets or sets OnDataSaveAction.
        /// </summary>
        public System.Action<object> OnDataSaveAction { get; set; }

        /// <summary>
        /// Gets or sets SystemAreaId.
        /// </summary>
        public string SystemAreaId { get; set; }

        /// <summary>
        /// Gets or sets IsFinalSave.
        /// </summary>
        public bool IsFinalSave { get; set; }

        /// <summary>
        /// Gets or sets ModuleId.
        /// </summary>
        public string ModuleId { get; set; }

        /// <summary>
        /// Gets or sets SourcePrimaryKeyId.
        /// </summary>
        public string SourcePrimaryKeyId { get; set; }

        /// <summary>
        /// Gets or sets TemplateViewModel.
        /// </summary>
        public BaseViewModel TemplateViewModel { get; set; }

        /// <summary>
        /// Gets or sets SelectedIds.
        /// </summary>
        public System.Collections.Generic.List<string> SelectedIds { get; set; }

        /// <summary>
        /// Gets or sets ModuleName.
        /// </summary>
        public PortPlanningPosponeModules ModuleName { get; set; }

        /// <summary>
        /// Gets or sets AccountingCompanyId.
        /// </summary>
        public string AccountingCompanyId { get; set; }

        /// <summary>
        /// Gets or sets IsAlreadyAddedCrewList.
        /// </summary>
        public bool IsAlreadyAddedCrewList { get; set; }

        /// <summary>
        /// Gets or sets IsMultiSelect.
        /// </summary>
        public bool IsMultiSelect { get; set; }

        /// <summary>
        /// Gets or sets OnSelectedItemChanged.
        /// </summary>
        public System.Action<BaseScrollItem<EvraTo.DataServices.Shared.Contracts.Common.Lookup>> OnSelectedItemChanged { get; set; }

        /// <summary>
        /// Gets or sets PosId.
        /// </summary>
        public string PosId { get; set; }

        /// <summary>
        /// Gets or sets SelectedCrewList.
        /// </summary>
        public object SelectedCrewList { get; set; }

        /// <summary>
        /// Gets or sets WorkOrderId.
        /// </summary>
        public string WorkOrderId { get; set; }

        /// <summary>
        /// Gets or sets IsViewMode.
        /// </summary>
        public bool IsViewMode { get; set; }

        /// <summary>
        /// Gets or sets OnPortCallSelected.
        /// </summary>
        public System.Action<EvraTo.Contracts.Custom.PortPlanning.PortPlanningReport> OnPortCallSelected { get; set; }

        /// <summary>
        /// Gets or sets PpaId.
        /// </summary>
        public string PpaId { get; set; }

        /// <summary>
        /// Gets or sets ProjectName.
        /// </summary>
        public string ProjectName { get; set; }

        /// <summary>
        /// Gets or sets ShowClosedInspections.
        /// </summary>
        public bool ShowClosedInspections { get; set; }

        /// <summary>
        /// Gets or sets HeaderDetail.
        /// </summary>
        public BaseViewModel HeaderDetail { get; set; }

        /// <summary>
        /// Gets or sets ImportantNote.
        /// </summary>
        public string ImportantNote { get; set; }

        /// <summary>
        /// Gets or sets OrderDeliveryRequest.
        /// </summary>
        public OrderDeliveryDetailRequest OrderDeliveryRequest { get; set; }

        /// <summary>
        /// Gets or sets ParentSourceId.
        /// </summary>
        public string ParentSourceId { get; set; }

        /// <summary>
        /// Gets or sets PortActivityDetail.
        /// </summary>
        public EvraTo.Contracts.Custom.PortPlanning.PortPlanningHeaderDetail PortActivityDetail { get; set; }

        /// <summary>
        /// Gets or sets SelectedUserList.
        /// </summary>
        public List<UserDetails> SelectedUserList { get; set; }

        /// <summary>
        /// Gets or sets SharedObject.
        /// </summary>
        public object SharedObject { get; set; }

        /// <summary>
        /// Gets or sets StatusIds.
        /// </summary>
        public System.Collections.Generic.List<string> StatusIds { get; set; }

        /// <summary>
        /// Gets or sets DeletedFindingIds.
        /// </summary>
        public System.Collections.Generic.List<string> DeletedFindingIds { get; set; }

        /// <summary>
        /// Gets or sets OnSaveAction.
        /// </summary>
        public System.Action OnSaveAction { get; set; }

        /// <summary>
        /// Gets or sets PortId.
        /// </summary>
        public string PortId { get; set; }

        /// <summary>
        /// Gets or sets ScheduleTaskId.
        /// </summary>
        public string ScheduleTaskId { get; set; }

        /// <summary>
        /// Gets or sets SelectedItem.
        /// </summary>
        public object SelectedItem { get; set; }

        /// <summary>
        /// Gets or sets VesselName.
        /// </summary>
        public string VesselName { get; set; }

        /// <summary>
        /// Gets or sets DefectListRequest.
        /// </summary>
        public DefectWorkOrderDetailRequest DefectListRequest { get; set; }

        /// <summary>
        /// Gets or sets IsEditMode.
        /// </summary>
        public bool IsEditMode { get; set; }

        /// <summary>
        /// Gets or sets LfdId.
        /// </summary>
        public string LfdId { get; set; }

        /// <summary>
        /// Gets or sets OnSelectedComponentChanged.
        /// </summary>
        public System.Action<BaseScrollItem<EvraTo.Contracts.Custom.ComponentMaintainer.GenericComponentSearchResponse>> OnSelectedComponentChanged { get; set; }

        /// <summary>
        /// Gets or sets RatingId.
        /// </summary>
        public string RatingId { get; set; }

        /// <summary>
        /// Gets or sets ShowClearedFindings.
        /// </summary>
        public bool ShowClearedFindings { get; set; }

        /// <summary>
        /// Gets or sets SourceId.
        /// </summary>
        public string SourceId { get; set; }

        /// <summary>
        /// Gets or sets CanMap.
        /// </summary>
        public bool CanMap { get; set; }

        /// <summary>
        /// Gets or sets DepartmentList.
        /// </summary>
        public object DepartmentList { get; set; }

        /// <summary>
        /// Gets or sets MappedQuestionIds.
        /// </summary>
        public System.Collections.Generic.List<string> MappedQuestionIds { get; set; }

        /// <summary>
        /// Gets or sets OnItemsSelectedToLink.
        /// </summary>
        public System.Action<object> OnItemsSelectedToLink { get; set; }

        /// <summary>
        /// Gets or sets OnMocLinked.
        /// </summary>
        public System.Action<bool> OnMocLinked { get; set; }

        /// <summary>
        /// Gets or sets RescheduleViaMocDetails.
        /// </summary>
        public RescheduleWorkOrderViaMocDetail RescheduleViaMocDetails { get; set; }

        /// <summary>
        /// Gets or sets SaveModuleAssociation.
        /// </summary>
        public bool SaveModuleAssociation { get; set; }

        /// <summary>
        /// Gets or sets SearchText.
        /// </summary>
        public string SearchText { get; set; }

        /// <summary>
        /// Gets or sets SelectedDepartment.
        /// </summary>
        public object SelectedDepartment { get; set; }

        /// <summary>
        /// Gets or sets SelectedRankToLink.
        /// </summary>
        public System.Action<System.Collections.Generic.IEnumerable<EvraTo.DataServices.Shared.Contracts.Crew.SearchCrewRankResponse>> SelectedRankToLink { get; set; }

        /// <summary>
        /// Gets or sets SourceName.
        /// </summary>
        public string SourceName { get; set; }

        /// <summary>
        /// Gets or sets SourceType.
        /// </summary>
        public MarineVesselMapping SourceType { get; set; }

        /// <summary>
        /// Gets or sets SourceTypeId.
        /// </summary>
        public string SourceTypeId { get; set; }

        /// <summary>
        /// Gets or sets VesModuleAssociation.
        /// </summary>
        public VesModuleAssociationDetail VesModuleAssociation { get; set; }

        /// <summary>
        /// Gets or sets VlkIdSource.
        /// </summary>
        public string VlkIdSource { get; set; }
    

        /// <summary>
        /// Gets or sets the version of the inspection findings are linked from; null when not linking from an
        /// inspection.
        /// </summary>
        public int? InspectionVersionNo { get; set; }
    }
}
