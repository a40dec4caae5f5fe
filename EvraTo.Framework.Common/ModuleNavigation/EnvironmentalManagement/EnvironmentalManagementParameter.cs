using EvraTo.Framework.Common.Model.Marine.PMSOrders;
namespace EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement
{
    /// <summary>
    /// The values a view of the EnvironmentalManagement area is opened with.
    /// </summary>
    public class EnvironmentalManagementParameter
    {
        /// <summary>
        /// Gets or sets MenuItem.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem MenuItem { get; set; }

        /// <summary>
        /// Gets or sets ParentId.
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets WasteDischargeId.
        /// </summary>
        public string WasteDischargeId { get; set; }

        /// <summary>
        /// Gets or sets CopyDischarge.
        /// </summary>
        public bool CopyDischarge { get; set; }

        /// <summary>
        /// Gets or sets DischargedType.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType DischargedType { get; set; }

        /// <summary>
        /// Gets or sets IsForApprove.
        /// </summary>
        public bool IsForApprove { get; set; }

        /// <summary>
        /// Gets or sets SharedObject.
        /// </summary>
        public object SharedObject { get; set; }

        /// <summary>
        /// Gets or sets IsViewMode.
        /// </summary>
        public bool IsViewMode { get; set; }

        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets IsEditMode.
        /// </summary>
        public bool IsEditMode { get; set; }

        /// <summary>
        /// Gets or sets IsForSignOff.
        /// </summary>
        public bool IsForSignOff { get; set; }

        /// <summary>
        /// Gets or sets IsLogbookActivated.
        /// </summary>
        public bool IsLogbookActivated { get; set; }

        /// <summary>
        /// Gets or sets IsForReopen.
        /// </summary>
        public bool IsForReopen { get; set; }

        /// <summary>
        /// Gets or sets IsForLogView.
        /// </summary>
        public bool IsForLogView { get; set; }

        /// <summary>
        /// Gets or sets FromDate.
        /// </summary>
        public System.DateTime FromDate { get; set; }

        /// <summary>
        /// Gets or sets ApplicableForSea.
        /// </summary>
        public bool ApplicableForSea { get; set; }

        /// <summary>
        /// Gets or sets ToDate.
        /// </summary>
        public System.DateTime ToDate { get; set; }

        /// <summary>
        /// Gets or sets RequisitionDetail.
        /// </summary>
        public VesselOrderSearchResponse RequisitionDetail { get; set; }

        /// <summary>
        /// Gets or sets IsForSearchAndLink.
        /// </summary>
        public bool IsForSearchAndLink { get; set; }

        /// <summary>
        /// Gets or sets ApplicableForPort.
        /// </summary>
        public bool ApplicableForPort { get; set; }

        /// <summary>
        /// Gets or sets ActivityId.
        /// </summary>
        public string ActivityId { get; set; }

        /// <summary>
        /// Gets or sets DischargedTypeId.
        /// </summary>
        public string DischargedTypeId { get; set; }

        /// <summary>
        /// Gets or sets IsPartAddedMode.
        /// </summary>
        public bool IsPartAddedMode { get; set; }

        /// <summary>
        /// Gets or sets SelectedEventIds.
        /// </summary>
        public System.Collections.Generic.List<string> SelectedEventIds { get; set; }

        /// <summary>
        /// Gets or sets UseQtyLabel.
        /// </summary>
        public string UseQtyLabel { get; set; }

        /// <summary>
        /// Gets or sets IsFromEngineLogBook.
        /// </summary>
        public bool IsFromEngineLogBook { get; set; }

        /// <summary>
        /// Gets or sets IsRequisitionMode.
        /// </summary>
        public bool IsRequisitionMode { get; set; }

        /// <summary>
        /// Gets or sets LogbookTypeId.
        /// </summary>
        public string LogbookTypeId { get; set; }

        /// <summary>
        /// Gets or sets loginUser.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.User loginUser { get; set; }

        /// <summary>
        /// Gets or sets ComponentId.
        /// </summary>
        public string ComponentId { get; set; }

        /// <summary>
        /// Gets or sets GasTypeId.
        /// </summary>
        public string GasTypeId { get; set; }

        /// <summary>
        /// Gets or sets CutOffDate.
        /// </summary>
        public System.DateTime CutOffDate { get; set; }

        /// <summary>
        /// Gets or sets GasType.
        /// </summary>
        public string GasType { get; set; }

        /// <summary>
        /// Gets or sets PortId.
        /// </summary>
        public string PortId { get; set; }

        /// <summary>
        /// Gets or sets QuantityCalculation.
        /// </summary>
        public int QuantityCalculation { get; set; }

        /// <summary>
        /// Gets or sets InadequacyId.
        /// </summary>
        public string InadequacyId { get; set; }

        /// <summary>
        /// Gets or sets Param1.
        /// </summary>
        public string Param1 { get; set; }

        /// <summary>
        /// Gets or sets PwhId.
        /// </summary>
        public string PwhId { get; set; }

        /// <summary>
        /// Gets or sets VesselName.
        /// </summary>
        public string VesselName { get; set; }

        /// <summary>
        /// Gets or sets AdvanceNotificationId.
        /// </summary>
        public string AdvanceNotificationId { get; set; }

        /// <summary>
        /// Gets or sets BunkringId.
        /// </summary>
        public string BunkringId { get; set; }

        /// <summary>
        /// Gets or sets IsFromSearchAndLinkAddItems.
        /// </summary>
        public bool IsFromSearchAndLinkAddItems { get; set; }

        /// <summary>
        /// Gets or sets OnMapLandedItemsSelect.
        /// </summary>
        public System.Action<System.Collections.Generic.List<EvraTo.Contracts.Custom.EnvironmentalManagement.LandedInventoryItemForODSResponse>> OnMapLandedItemsSelect { get; set; }

        /// <summary>
        /// Gets or sets Title.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets CanEditView.
        /// </summary>
        public bool CanEditView { get; set; }

        /// <summary>
        /// Gets or sets LfdId.
        /// </summary>
        public string LfdId { get; set; }

        /// <summary>
        /// Gets or sets OnSearchAndLinkAddItemsSelect.
        /// </summary>
        public System.Action<System.Collections.Generic.List<EvraTo.Contracts.Custom.EnvironmentalManagement.LandedInventoryItemForODSResponse>> OnSearchAndLinkAddItemsSelect { get; set; }

        /// <summary>
        /// Gets or sets SelectedEquipment.
        /// </summary>
        public object SelectedEquipment { get; set; }

        /// <summary>
        /// Gets or sets CountryCode.
        /// </summary>
        public string CountryCode { get; set; }

        /// <summary>
        /// Gets or sets CountryName.
        /// </summary>
        public string CountryName { get; set; }

        /// <summary>
        /// Gets or sets FuncToBeExecutedOnSave.
        /// </summary>
        public object FuncToBeExecutedOnSave { get; set; }

        /// <summary>
        /// Gets or sets IsForDelete.
        /// </summary>
        public bool IsForDelete { get; set; }

        /// <summary>
        /// Gets or sets IsOutstandingAttachmentFlag.
        /// </summary>
        public bool IsOutstandingAttachmentFlag { get; set; }

        /// <summary>
        /// Gets or sets LogbookTypeName.
        /// </summary>
        public object LogbookTypeName { get; set; }

        /// <summary>
        /// Gets or sets PortName.
        /// </summary>
        public string PortName { get; set; }

        /// <summary>
        /// Gets or sets SelectedStatusIds.
        /// </summary>
        public System.Collections.Generic.List<string> SelectedStatusIds { get; set; }

        /// <summary>
        /// Gets or sets IsStatusAllFilter.
        /// </summary>
        public bool IsStatusAllFilter { get; set; }

        /// <summary>
        /// Gets or sets NavigateEnvManDetail.
        /// </summary>
        public System.Action<object> NavigateEnvManDetail { get; set; }

        /// <summary>
        /// Gets or sets ShowPendingInadequacy.
        /// </summary>
        public bool ShowPendingInadequacy { get; set; }

        /// <summary>
        /// Gets or sets StartDate.
        /// </summary>
        public System.DateTime? StartDate { get; set; }

        /// <summary>
        /// Gets or sets EndDate.
        /// </summary>
        public System.DateTime? EndDate { get; set; }

        /// <summary>
        /// Gets or sets PosId.
        /// </summary>
        public string PosId { get; set; }

        /// <summary>
        /// Releases the objects and callbacks the parameter holds, so that it keeps no view model alive.
        /// </summary>
        public void Cleanup()
        {
            DischargedType = default(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType);
            SharedObject = null;
            RequisitionDetail = null;
            OnMapLandedItemsSelect = null;
            OnSearchAndLinkAddItemsSelect = null;
            SelectedEquipment = null;
            FuncToBeExecutedOnSave = null;
            LogbookTypeName = null;
            NavigateEnvManDetail = null;
        }

        /// <summary>
        /// Gets whether the parameter was changed since it was last cleared.
        /// </summary>
        public bool IsDirty { get; private set; }

        /// <summary>
        /// Marks the parameter unchanged.
        /// </summary>
        public void ClearIsDirty()
        {
            IsDirty = false;
        }
    }
}
