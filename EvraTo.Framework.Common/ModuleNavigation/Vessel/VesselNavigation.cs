using System;
using System.Collections.Generic;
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
            NavigateToView("Vessel", "EformAddEditHtmlView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "EformTemplate", value }, { "EformHistory", value2 }, { "IsInViewMode", flag }, { "UserName", text2 }, { "SelectedAction", callback2 } });
        }

        /// <inheritdoc />
        public void NaviagteVesselAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.IEnumerable<string> items, string text, int number, int number2, EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory documentCategory, string text2)
        {
            NavigateToView("Vessel", "AttachmentsNavigationView", navigationContext, new Dictionary<string, object> { { "FilesToUpload", items == null ? null : new List<string>(items) }, { "ParentId", text }, { "MaxFileUploadCountKey", number }, { "FileUploadedCountKey", number2 }, { "DocumentCategory", documentCategory }, { "VesselId", text2 } });
        }

        /// <inheritdoc />
        public void NavigatToAddEditCrewView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, bool flag)
        {
            NavigateToView("Vessel", "AddEditCrewView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "CrewDetails", value }, { "IsEditMode", flag } });
        }

        /// <inheritdoc />
        public void NavigateAddEditCrewUnionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, object value2)
        {
            NavigateToView("Vessel", "CrewUnionAddEditDialogView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "CrewDetails", value }, { "ParentId", value2 } });
        }

        /// <inheritdoc />
        public void NavigateAddEditEquipmentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value = null)
        {
            NavigateToView("Vessel", "AddEditEquipmentDialogView", navigationContext, new Dictionary<string, object> { { "EquipmentDetails", value } });
        }

        /// <inheritdoc />
        public void NavigateAddEditPropellerPitch(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text)
        {
            NavigateToView("Vessel", "AddEditPropellerPitchView", navigationContext, new Dictionary<string, object> { { "VesselId", value }, { "ParentId", text } });
        }

        /// <inheritdoc />
        public void NavigateImageViewer(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Vessel", "ImageViewerNavigationView", navigationContext, new Dictionary<string, object> { { "ImgAttachments", value } });
        }

        /// <inheritdoc />
        public void NavigateAddEditEform(string text, string text2, object value, object value2, System.Delegate callback, bool flag, string text3)
        {
            NavigateToView("Vessel", "EformAddEditView", new Dictionary<string, object> { { "VesselId", text }, { "VesselName", text2 }, { "EformTemplate", value }, { "EformHistory", value2 }, { "ReloadEformsHandler", callback == null ? null : Delegate.CreateDelegate(typeof(EventHandler), callback.Target, callback.Method) }, { "IsInViewMode", flag }, { "UserName", text3 } });
        }

        /// <inheritdoc />
        public void NavigateAddEditOdsEquipmentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Vessel", "AddEditOdsEquipmentView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateCOBConfigurationDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Vessel", "COBConfigurationNavigationView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateSelectRollingPOOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Vessel", "CurrentPeriodPoDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToAddEditNonTradingPeriod(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Vessel", "AddEditNonTradingPeriodView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToBunkerFuelOilTypesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Vessel", "BunkerFuelOilTypesDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToCapacitiesAndDimensionsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            NavigateToView("Vessel", "CapacitiesAndDimensionsView", navigationContext, new System.Collections.Generic.Dictionary<string, object>
            {
                { ModuleResources.ParamData_VesselId, text },
                { ModuleResources.ParamData_CargoCapacityAndDimensions, value }
            });
        }

        /// <inheritdoc />
        public void NavigateToCarDeckLoadAndDeckAreaDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            NavigateToView("Vessel", "CarDeckLoadAndDeckAreaDialogView", navigationContext, new System.Collections.Generic.Dictionary<string, object>
            {
                { ModuleResources.ParamData_VesselId, text },
                { ModuleResources.ParamData_CargoCapacityAndDimensions, value }
            });
        }

        /// <inheritdoc />
        public void NavigateToChangeResponsibilityDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            NavigateToView("Vessel", "ChangeResponsibilityDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToContainerHoldsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            NavigateToView("Vessel", "ContainerHoldsView", navigationContext, new System.Collections.Generic.Dictionary<string, object>
            {
                { ModuleResources.ParamData_VesselId, text },
                { ModuleResources.ParamData_CargoCapacityAndDimensions, value }
            });
        }

        /// <inheritdoc />
        public void NavigateToCopyCurrentOwnerDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            NavigateToView("Vessel", "CopyCurrentOwnerDetailView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCopyStandardLimitsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Vessel", "CopyStandardLimitsDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToCraftMovementStartView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("DaughterCraft", "CraftMovementStartView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateToCraftSummaryCertificatesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            NavigateToView("Vessel", "CraftSummaryCertificatesDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCraftSummaryDefectsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            NavigateToView("Vessel", "CraftSummaryDefectsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCraftSummaryInspectionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            NavigateToView("Vessel", "CraftSummaryInspectionDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCraftSummaryWorkOrdersDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            NavigateToView("Vessel", "CraftSummaryWorkOrdersDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCraneDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            NavigateToView("Vessel", "CraneDetailsView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "CraneDetails", value } });
        }

        /// <inheritdoc />
        public void NavigateToCrewListTabView()
        {
            NavigateToView("Vessel", "CrewListTabView");
        }

        /// <inheritdoc />
        public void NavigateToDeactivateNonTradingPeriod(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Vessel", "DeactivateNonTradingPeriodView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToEditCylinderLoadPointDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Vessel", "EditCylinderLoadPointDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToEditFleetDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            NavigateToView("Vessel", "EditMappedFleetView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEditVesselManagementServicesWizard(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            NavigateToView("Vessel", "EditVesselManagementServicesWizardView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEformLinkedShowDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Vessel", "EformLinkedShowDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToEformPrintPreviewDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            NavigateToView("Vessel", "EformPrintPreviewDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMaintainerSetup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Vessel", "SetupVesselMaintainerView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToManageDryDockView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Vessel", "ManageDryDockView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToManageNonTradingPeriod(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Vessel", "ManageNonTradingPeriodView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToManageServiceFleetDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            NavigateToView("Vessel", "ManageServiceFleetDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToManagementHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            NavigateToView("Vessel", "ViewHistoryManagementDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapNewServiceFleetDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            NavigateToView("Vessel", "MapNewServiceFleetDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapUnassignedCraftsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            NavigateToView("Vessel", "MapUnassignedCraftsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSlopDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            NavigateToView("Vessel", "SlopDetailsNavigationView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "CargoTanklist", value } });
        }

        /// <inheritdoc />
        public void NavigateToTankCapacitiesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            NavigateToView("Vessel", "TankCapacitiesView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "CargoTanklist", value } });
        }

        /// <inheritdoc />
        public void NavigateToUpdateCraftMovementDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            NavigateToView("Vessel", "UpdateCraftMovementDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToVesselConfigurationDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            NavigateToView("Vessel", "VesselConfigurationDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewHistoricServices(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            NavigateToView("Vessel", "ShowVesselManagementHistoricServicesView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewNonTradingPeriod(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Vessel", "ViewNonTradingPeriodView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateVesselDetailImage(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            NavigateToView("Vessel", "VesselDetailImageEditorDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateVesselDetailView(System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Vessel", "VesselStartItemView", items);
        }

        /// <inheritdoc />
        public void NavigateVesselManagementAddEditView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, object value2, System.Delegate callback)
        {
            NavigateToView("Vessel", "VesselManagementAddEditView", navigationContext, new Dictionary<string, object> { { "VesselId", value }, { "ManagementId", text }, { "ParentId", value2 }, { "ActionId", callback } });
        }

        /// <inheritdoc />
        public void NavigateVesselManagementCompanyDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2)
        {
            NavigateToView("Vessel", "ManagementCompanyDetailsView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "ManagementId", text2 } });
        }

        /// <inheritdoc />
        public void NavigateVesselOdsSetup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Vessel", "VesselOdsSetupView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateVessels(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("Vessel", "VesselsListView", navigationContext);
        }

        /// <inheritdoc />
        public void VesselNavigateAddEditBallastTank(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            NavigateToView("Vessel", "VesselBallastAddEditView", navigationContext, new Dictionary<string, object> { { "VesselId", value }, { "ParentId", value2 } });
        }

        /// <inheritdoc />
        public void VesselNavigateAddEditBilgeTanks(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            NavigateToView("Vessel", "VesselBilgeTankAddEditView", navigationContext, new Dictionary<string, object> { { "VesselId", value }, { "ParentId", value2 } });
        }

        /// <inheritdoc />
        public void VesselNavigateAddEditBunkerCapacity(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, object value4)
        {
            NavigateToView("Vessel", "VesselBunkerAddEditView", navigationContext, new Dictionary<string, object> { { "VesselId", value }, { "OilType", value2 }, { "OilTypeName", value3 }, { "ParentId", value4 } });
        }

        /// <inheritdoc />
        public void VesselNavigateAddEditCommunication(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3)
        {
            NavigateToView("Vessel", "CommunicationAddEditView", navigationContext, new Dictionary<string, object> { { "VesselId", value }, { "ParentId", value2 }, { "VesselCommunicationId", value3 } });
        }

        /// <inheritdoc />
        public void VesselNavigateAddEditFairplay(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value = default, System.Delegate callback = default)
        {
            NavigateToView("Vessel", "AddEditFairplayDialogView", navigationContext, new Dictionary<string, object> { { "VesselId", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void VesselNavigateAddEditLubOil(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            NavigateToView("Vessel", "VesselLubOilAddEditView", navigationContext, new Dictionary<string, object> { { "VesselId", value }, { "ParentId", value2 } });
        }

        /// <inheritdoc />
        public void VesselNavigateAddEditMainGeneratorTrial(object value, bool flag = default)
        {
            NavigateToView("Vessel", "MainGeneratorTrialAddEditView", new Dictionary<string, object> { { "SelectedRequest", value }, { "IsViewMode", flag } });
        }

        /// <inheritdoc />
        public void VesselNavigateAddEditSewageHoldingTanks(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            NavigateToView("Vessel", "VesselSewageHoldingTankAddEditView", navigationContext, new Dictionary<string, object> { { "VesselId", value }, { "ParentId", value2 } });
        }

        /// <inheritdoc />
        public void VesselNavigateAddEditSludgeOil(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            NavigateToView("Vessel", "VesselSludgeOilAddEditView", navigationContext, new Dictionary<string, object> { { "VesselId", value }, { "ParentId", value2 } });
        }

        /// <inheritdoc />
        public void VesselNavigateAddVessel(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("Vessel", "AddVesselView", navigationContext);
        }

        /// <inheritdoc />
        public void VesselNavigateInvalidEngineDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Vessel", "InvalidEngineDetailsView", navigationContext, new Dictionary<string, object> { { "EngineDetailList", value } });
        }

        /// <inheritdoc />
        public void VesselNavigateItem(string text, bool CloseActiveTab = default, bool flag = default)
        {
            NavigateToView("Vessel", "VesselStartItemView", new Dictionary<string, object> { { "VesselId", text }, { "IsDimensionTabSelected", CloseActiveTab }, { "IsCargoTabSelected", flag } });
        }

        /// <inheritdoc />
        public void VesselNavigateStart()
        {
            NavigateToView("Vessel", "VesselStartView");
        }

        /// <inheritdoc />
        public void VesselNavigateToAddEditPerformanceTrial(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Vessel", "PerformanceDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void VesselNavigationComparePerformance(object value)
        {
            NavigateToView("Vessel", "ComparePerformanceView", value);
        }

        /// <inheritdoc />
        public void VesselNavigationEditContractSupplier(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, object value4)
        {
            NavigateToView("Vessel", "ContractSupplierAddEditView", navigationContext, new Dictionary<string, string> { { "VesselId", value?.ToString() }, { "ContractSupplierTypeId", value2?.ToString() }, { "VesselContractSupplierId", value3?.ToString() }, { "ParentId", value4?.ToString() } });
        }

        /// <inheritdoc />
        public void VesselNavigationListing(object value)
        {
            NavigateToView("Vessel", "VesselStartView", value);
        }

        /// <inheritdoc />
        public void VesselNavigationListingItem(object value)
        {
            NavigateToView("Vessel", "VesselStartItemView", new Dictionary<string, object> { { "VesselId", value } });
        }

        /// <inheritdoc />
        public void VesselNavigationMainGeneratorMonthlyPerformance(object value, bool flag)
        {
            NavigateToView("Vessel", "MainGeneratorMonthlyPerformanceView", new Dictionary<string, object> { { "SelectedRequest", value }, { "IsViewMode", flag } });
        }

        /// <inheritdoc />
        public void VesselNavigationMonthlyPerformance(object value, bool flag)
        {
            NavigateToView("Vessel", "MonthlyPerformanceTabView", new Dictionary<string, object> { { "SelectedRequest", value }, { "IsViewMode", flag } });
        }
    }
}
