using System;
using EvraTo.Contracts.Custom.LandingForm;
using System.Collections.Generic;
namespace EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm
{
    /// <summary>
    /// The values a view of the InventoryLandingForm area is opened with.
    /// </summary>
    public class LandingFormNavigationParameter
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
        /// Gets or sets LfdId.
        /// </summary>
        public string LfdId { get; set; }

        /// <summary>
        /// Gets or sets LandingItems.
        /// </summary>
        public List<LandingFormItemDetail> LandingItems { get; set; }

        /// <summary>
        /// Gets or sets LandingFormTitle.
        /// </summary>
        public string LandingFormTitle { get; set; }

        /// <summary>
        /// Gets or sets SelectedVessel.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem SelectedVessel { get; set; }

        /// <summary>
        /// Gets or sets LandingTypeId.
        /// </summary>
        public string LandingTypeId { get; set; }

        /// <summary>
        /// Gets or sets GetLandingFormsWithPort.
        /// </summary>
        public bool GetLandingFormsWithPort { get; set; }

        /// <summary>
        /// Gets or sets GetLandingFormsWithoutPort.
        /// </summary>
        public bool GetLandingFormsWithoutPort { get; set; }

        /// <summary>
        /// Gets or sets IsNavigationFromDifferentView.
        /// </summary>
        public bool IsNavigationFromDifferentView { get; set; }

        /// <summary>
        /// Gets or sets AddedSpares.
        /// </summary>
        public List<LandingFormItemDetail> AddedSpares { get; set; }

        /// <summary>
        /// Gets or sets SearchText.
        /// </summary>
        public string SearchText { get; set; }

        /// <summary>
        /// Gets or sets StatusIds.
        /// </summary>
        public System.Collections.Generic.List<string> StatusIds { get; set; }

        /// <summary>
        /// Gets or sets TypeIds.
        /// </summary>
        public System.Collections.Generic.List<string> TypeIds { get; set; }

        /// <summary>
        /// Gets or sets LandingFormItem.
        /// </summary>
        public object LandingFormItem { get; set; }

        /// <summary>
        /// Gets or sets IsAllStatusSelected.
        /// </summary>
        public bool? IsAllStatusSelected { get; set; }

        /// <summary>
        /// Gets or sets IsAllTypeSelected.
        /// </summary>
        public bool? IsAllTypeSelected { get; set; }

        /// <summary>
        /// Gets or sets IsInViewMode.
        /// </summary>
        public bool IsInViewMode { get; set; }

        /// <summary>
        /// Gets or sets OnPortCallSelected.
        /// </summary>
        public System.Action<EvraTo.Contracts.Custom.PortPlanning.PortPlanningReport> OnPortCallSelected { get; set; }

        /// <summary>
        /// Gets or sets PopupTitle.
        /// </summary>
        public string PopupTitle { get; set; }

        /// <summary>
        /// Gets or sets FilterChanged.
        /// </summary>
        public Action FilterChanged { get; set; }

        /// <summary>
        /// Gets or sets ReceiveItems.
        /// </summary>
        public object ReceiveItems { get; set; }

        /// <summary>
        /// Gets or sets VesselName.
        /// </summary>
        public string VesselName { get; set; }

        /// <summary>
        /// Gets or sets IsReceivePort.
        /// </summary>
        public bool IsReceivePort { get; set; }

        /// <summary>
        /// Gets or sets LandingAgentCmpId.
        /// </summary>
        public string LandingAgentCmpId { get; set; }

        /// <summary>
        /// Gets or sets LandingAgentCmpName.
        /// </summary>
        public string LandingAgentCmpName { get; set; }

        /// <summary>
        /// Gets or sets LandingPortDetails.
        /// </summary>
        public object LandingPortDetails { get; set; }

        /// <summary>
        /// Gets or sets SupplierIds.
        /// </summary>
        public System.Collections.Generic.List<string> SupplierIds { get; set; }

        /// <summary>
        /// Gets or sets AddedComponents.
        /// </summary>
        public List<LandingFormItemDetail> AddedComponents { get; set; }

        /// <summary>
        /// Gets or sets AddedDamagedGoods.
        /// </summary>
        public object AddedDamagedGoods { get; set; }

        /// <summary>
        /// Gets or sets AddedIncorrectItems.
        /// </summary>
        public object AddedIncorrectItems { get; set; }

        /// <summary>
        /// Gets or sets CreateReceiveForm.
        /// </summary>
        public bool CreateReceiveForm { get; set; }

        /// <summary>
        /// Gets or sets IsOpenExpectedItemsReturnPopup.
        /// </summary>
        public bool IsOpenExpectedItemsReturnPopup { get; set; }

        /// <summary>
        /// Gets or sets ItemName.
        /// </summary>
        public string ItemName { get; set; }

        /// <summary>
        /// Gets or sets LandedQuantity.
        /// </summary>
        public int? LandedQuantity { get; set; }

        /// <summary>
        /// Gets or sets LocationDetails.
        /// </summary>
        public object LocationDetails { get; set; }

        /// <summary>
        /// Gets or sets ReceivedQuantity.
        /// </summary>
        public int? ReceivedQuantity { get; set; }

        /// <summary>
        /// Gets or sets ComponentAction.
        /// </summary>
        public ReceiveComponentAction ComponentAction { get; set; }

        /// <summary>
        /// Gets or sets ComponentClassCode.
        /// </summary>
        public string ComponentClassCode { get; set; }

        /// <summary>
        /// Gets or sets ComponentMaker.
        /// </summary>
        public string ComponentMaker { get; set; }

        /// <summary>
        /// Gets or sets ComponentModel.
        /// </summary>
        public string ComponentModel { get; set; }

        /// <summary>
        /// Gets or sets ComponentName.
        /// </summary>
        public string ComponentName { get; set; }

        /// <summary>
        /// Gets or sets ComponentPosition.
        /// </summary>
        public string ComponentPosition { get; set; }

        /// <summary>
        /// Gets or sets ComponentWarrantyDate.
        /// </summary>
        public System.DateTime? ComponentWarrantyDate { get; set; }

        /// <summary>
        /// Gets or sets IsComponentActive.
        /// </summary>
        public bool IsComponentActive { get; set; }

        /// <summary>
        /// Gets or sets LandingFormReferenceNumber.
        /// </summary>
        public string LandingFormReferenceNumber { get; set; }

        /// <summary>
        /// Gets or sets LandingReason.
        /// </summary>
        public string LandingReason { get; set; }

        /// <summary>
        /// Gets or sets ReceivedDate.
        /// </summary>
        public System.DateTime? ReceivedDate { get; set; }

        /// <summary>
        /// Gets or sets SelectedCountryCode.
        /// </summary>
        public string SelectedCountryCode { get; set; }

        /// <summary>
        /// Gets or sets SelectedCountryName.
        /// </summary>
        public string SelectedCountryName { get; set; }

        /// <summary>
        /// Gets or sets SelectedPortName.
        /// </summary>
        public string SelectedPortName { get; set; }

        /// <summary>
        /// Releases the objects and callbacks the parameter holds, so that it keeps no view model alive.
        /// </summary>
        public void Cleanup()
        {
            LandingItems = null;
            AddedSpares = null;
            LandingFormItem = null;
            OnPortCallSelected = null;
            FilterChanged = null;
            ReceiveItems = null;
            LandingPortDetails = null;
            AddedComponents = null;
            AddedDamagedGoods = null;
            AddedIncorrectItems = null;
            LocationDetails = null;
            ComponentAction = null;
        }
    }
}
