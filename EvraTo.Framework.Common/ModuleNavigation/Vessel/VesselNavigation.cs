using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.Vessel
{
    /// <summary>
    /// The navigation of the Vessel area: each method opens the registered view its name stands for.
    /// </summary>
    public class VesselNavigation : BaseModuleNavigation, IVesselNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public VesselNavigation(IModuleService moduleService)
            : base("Vessel", moduleService)
        {
        }

        /// <inheritdoc />
        public void EformAddEditHtmlView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, object value2, System.Delegate callback, bool flag, string text2, System.Delegate callback2)
        {
            Navigate(nameof(EformAddEditHtmlView), navigationContext, text, value, value2, callback, flag, text2, callback2);
        }

        /// <inheritdoc />
        public void NaviagteVesselAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.IEnumerable<string> items, string text, int number, int number2, EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory documentCategory, string text2)
        {
            Navigate("AttachmentsNavigationView", navigationContext, items, text, number, number2, documentCategory, text2);
        }

        /// <inheritdoc />
        public void NavigatToAddEditCrewView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, bool flag)
        {
            Navigate("AddEditCrewView", navigationContext, text, value, flag);
        }

        /// <inheritdoc />
        public void NavigateAddEditCrewUnionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, object value2)
        {
            Navigate(nameof(NavigateAddEditCrewUnionDialog), navigationContext, text, value, value2);
        }

        /// <inheritdoc />
        public void NavigateAddEditEquipmentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value = null)
        {
            Navigate(nameof(NavigateAddEditEquipmentDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateAddEditPropellerPitch(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text)
        {
            Navigate(nameof(NavigateAddEditPropellerPitch), navigationContext, value, text);
        }

        /// <inheritdoc />
        public void NavigateImageViewer(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateImageViewer), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateAddEditEform(string text, string text2, object value, object value2, System.Delegate callback, bool flag, string text3)
        {
            Navigate(nameof(NavigateAddEditEform), text, text2, value, value2, callback, flag, text3);
        }

        /// <inheritdoc />
        public void NavigateAddEditOdsEquipmentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateAddEditOdsEquipmentView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateCOBConfigurationDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateCOBConfigurationDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateSelectRollingPOOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateSelectRollingPOOrder), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToAddEditNonTradingPeriod(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToAddEditNonTradingPeriod), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToBunkerFuelOilTypesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToBunkerFuelOilTypesDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToCapacitiesAndDimensionsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            Navigate(nameof(NavigateToCapacitiesAndDimensionsView), navigationContext, new System.Collections.Generic.Dictionary<string, object>
            {
                { ModuleResources.ParamData_VesselId, text },
                { ModuleResources.ParamData_CargoCapacityAndDimensions, value }
            });
        }

        /// <inheritdoc />
        public void NavigateToCarDeckLoadAndDeckAreaDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            Navigate(nameof(NavigateToCarDeckLoadAndDeckAreaDialogView), navigationContext, new System.Collections.Generic.Dictionary<string, object>
            {
                { ModuleResources.ParamData_VesselId, text },
                { ModuleResources.ParamData_CargoCapacityAndDimensions, value }
            });
        }

        /// <inheritdoc />
        public void NavigateToChangeResponsibilityDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            Navigate(nameof(NavigateToChangeResponsibilityDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToContainerHoldsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            Navigate(nameof(NavigateToContainerHoldsView), navigationContext, new System.Collections.Generic.Dictionary<string, object>
            {
                { ModuleResources.ParamData_VesselId, text },
                { ModuleResources.ParamData_CargoCapacityAndDimensions, value }
            });
        }

        /// <inheritdoc />
        public void NavigateToCopyCurrentOwnerDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            Navigate(nameof(NavigateToCopyCurrentOwnerDetailView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCopyStandardLimitsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToCopyStandardLimitsDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToCraftMovementStartView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateToCraftMovementStartView), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateToCraftSummaryCertificatesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            Navigate(nameof(NavigateToCraftSummaryCertificatesDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCraftSummaryDefectsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            Navigate(nameof(NavigateToCraftSummaryDefectsDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCraftSummaryInspectionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            Navigate(nameof(NavigateToCraftSummaryInspectionDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCraftSummaryWorkOrdersDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            Navigate(nameof(NavigateToCraftSummaryWorkOrdersDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCraneDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            Navigate(nameof(NavigateToCraneDetailsView), navigationContext, text, value);
        }

        /// <inheritdoc />
        public void NavigateToCrewListTabView()
        {
            Navigate(nameof(NavigateToCrewListTabView));
        }

        /// <inheritdoc />
        public void NavigateToDeactivateNonTradingPeriod(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToDeactivateNonTradingPeriod), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToEditCylinderLoadPointDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToEditCylinderLoadPointDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToEditFleetDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            Navigate(nameof(NavigateToEditFleetDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEditVesselManagementServicesWizard(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            Navigate(nameof(NavigateToEditVesselManagementServicesWizard), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEformLinkedShowDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToEformLinkedShowDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToEformPrintPreviewDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            Navigate(nameof(NavigateToEformPrintPreviewDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMaintainerSetup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToMaintainerSetup), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToManageDryDockView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToManageDryDockView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToManageNonTradingPeriod(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToManageNonTradingPeriod), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToManageServiceFleetDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            Navigate(nameof(NavigateToManageServiceFleetDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToManagementHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            Navigate(nameof(NavigateToManagementHistoryDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapNewServiceFleetDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            Navigate(nameof(NavigateToMapNewServiceFleetDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapUnassignedCraftsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            Navigate(nameof(NavigateToMapUnassignedCraftsDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSlopDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            Navigate(nameof(NavigateToSlopDetailsView), navigationContext, text, value);
        }

        /// <inheritdoc />
        public void NavigateToTankCapacitiesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            Navigate(nameof(NavigateToTankCapacitiesView), navigationContext, text, value);
        }

        /// <inheritdoc />
        public void NavigateToUpdateCraftMovementDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            Navigate(nameof(NavigateToUpdateCraftMovementDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToVesselConfigurationDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            Navigate(nameof(NavigateToVesselConfigurationDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewHistoricServices(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            Navigate(nameof(NavigateToViewHistoricServices), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewNonTradingPeriod(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToViewNonTradingPeriod), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateVesselDetailImage(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            Navigate(nameof(NavigateVesselDetailImage), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateVesselDetailView(System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("VesselStartItemView", items);
        }

        /// <inheritdoc />
        public void NavigateVesselManagementAddEditView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, object value2, System.Delegate callback)
        {
            Navigate(nameof(NavigateVesselManagementAddEditView), navigationContext, value, text, value2, callback);
        }

        /// <inheritdoc />
        public void NavigateVesselManagementCompanyDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2)
        {
            Navigate(nameof(NavigateVesselManagementCompanyDetailsView), navigationContext, text, text2);
        }

        /// <inheritdoc />
        public void NavigateVesselOdsSetup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateVesselOdsSetup), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateVessels(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateVessels), navigationContext);
        }

        /// <inheritdoc />
        public void VesselNavigateAddEditBallastTank(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            Navigate("VesselBallastAddEditView", navigationContext, value, value2);
        }

        /// <inheritdoc />
        public void VesselNavigateAddEditBilgeTanks(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            Navigate("VesselBilgeTankAddEditView", navigationContext, value, value2);
        }

        /// <inheritdoc />
        public void VesselNavigateAddEditBunkerCapacity(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, object value4)
        {
            Navigate("VesselBunkerAddEditView", navigationContext, value, value2, value3, value4);
        }

        /// <inheritdoc />
        public void VesselNavigateAddEditCommunication(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3)
        {
            Navigate(nameof(VesselNavigateAddEditCommunication), navigationContext, value, value2, value3);
        }

        /// <inheritdoc />
        public void VesselNavigateAddEditFairplay(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value = default, System.Delegate callback = default)
        {
            Navigate(nameof(VesselNavigateAddEditFairplay), navigationContext, value, callback);
        }

        /// <inheritdoc />
        public void VesselNavigateAddEditLubOil(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            Navigate(nameof(VesselNavigateAddEditLubOil), navigationContext, value, value2);
        }

        /// <inheritdoc />
        public void VesselNavigateAddEditMainGeneratorTrial(object value, bool flag = default)
        {
            Navigate(nameof(VesselNavigateAddEditMainGeneratorTrial), value, flag);
        }

        /// <inheritdoc />
        public void VesselNavigateAddEditSewageHoldingTanks(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            Navigate("VesselSewageHoldingTankAddEditView", navigationContext, value, value2);
        }

        /// <inheritdoc />
        public void VesselNavigateAddEditSludgeOil(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            Navigate(nameof(VesselNavigateAddEditSludgeOil), navigationContext, value, value2);
        }

        /// <inheritdoc />
        public void VesselNavigateAddVessel(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(VesselNavigateAddVessel), navigationContext);
        }

        /// <inheritdoc />
        public void VesselNavigateInvalidEngineDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(VesselNavigateInvalidEngineDetails), navigationContext, value);
        }

        /// <inheritdoc />
        public void VesselNavigateItem(string text, bool CloseActiveTab = default, bool flag = default)
        {
            Navigate(nameof(VesselNavigateItem), text, CloseActiveTab, flag);
        }

        /// <inheritdoc />
        public void VesselNavigateStart()
        {
            Navigate(nameof(VesselNavigateStart));
        }

        /// <inheritdoc />
        public void VesselNavigateToAddEditPerformanceTrial(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate("PerformanceDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void VesselNavigationComparePerformance(object value)
        {
            Navigate(nameof(VesselNavigationComparePerformance), value);
        }

        /// <inheritdoc />
        public void VesselNavigationEditContractSupplier(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, object value4)
        {
            Navigate(nameof(VesselNavigationEditContractSupplier), navigationContext, value, value2, value3, value4);
        }

        /// <inheritdoc />
        public void VesselNavigationListing(object value)
        {
            Navigate(nameof(VesselNavigationListing), value);
        }

        /// <inheritdoc />
        public void VesselNavigationListingItem(object value)
        {
            Navigate("VesselStartItemView", value);
        }

        /// <inheritdoc />
        public void VesselNavigationMainGeneratorMonthlyPerformance(object value, bool flag)
        {
            Navigate(nameof(VesselNavigationMainGeneratorMonthlyPerformance), value, flag);
        }

        /// <inheritdoc />
        public void VesselNavigationMonthlyPerformance(object value, bool flag)
        {
            Navigate(nameof(VesselNavigationMonthlyPerformance), value, flag);
        }
    }
}
