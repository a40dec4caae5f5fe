/*
 * Turns each call of the Vessel navigation interface into one call of the base class's
 * NavigateToView, naming a module, a registered view and, where given, a navigation context and a
 * parameter. The parameter takes one of four shapes: a dictionary built here from the arguments
 * under fixed string keys, a dictionary the caller built and hands over unchanged, a
 * VesselListParameter, or a bare object. The methods keep no state of their own and call nothing
 * but NavigateToView, so none of them depends on another having run first. A few views are reached
 * by more than one method: VesselStartItemView by three and VesselStartView by two, each with its
 * own parameter shape.
 */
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
        public void EformAddEditHtmlView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object eformTemplate, object eformHistory, System.Delegate callback, bool isInViewMode, string userName, System.Delegate callback2)
        {
            // A new dictionary is built on each call; callback2 is stored under SelectedAction,
            // and the mode flag and user name go in as given, so the view reads them back by these
            // exact keys.
            NavigateToView("Vessel", "EformAddEditHtmlView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "EformTemplate", eformTemplate }, { "EformHistory", eformHistory }, { "IsInViewMode", isInViewMode }, { "UserName", userName }, { "SelectedAction", callback2 } });
        }

        /// <inheritdoc />
        public void NaviagteVesselAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.IEnumerable<string> filesToUpload, string parentId, int maxFileUploadCount, int fileUploadedCount, EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory documentCategory, string vesselId)
        {
            // The file names are copied into a new List so the view gets a concrete list, not a
            // lazy sequence it would enumerate again; a null sequence stays null. The two count
            // keys keep the Key suffix, so with 5 allowed and 2 already uploaded the view finds 5
            // under MaxFileUploadCountKey and 2 under FileUploadedCountKey.
            NavigateToView("Vessel", "AttachmentsNavigationView", navigationContext, new Dictionary<string, object> { { "FilesToUpload", filesToUpload == null ? null : new List<string>(filesToUpload) }, { "ParentId", parentId }, { "MaxFileUploadCountKey", maxFileUploadCount }, { "FileUploadedCountKey", fileUploadedCount }, { "DocumentCategory", documentCategory }, { "VesselId", vesselId } });
        }

        /// <inheritdoc />
        public void NavigatToAddEditCrewView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object crewDetails, bool isEditMode)
        {
            // The bool is boxed into the dictionary, so the view has to unbox it as bool when it
            // reads IsEditMode.
            NavigateToView("Vessel", "AddEditCrewView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "CrewDetails", crewDetails }, { "IsEditMode", isEditMode } });
        }

        /// <inheritdoc />
        public void NavigateAddEditCrewUnionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object crewDetails, object parentId)
        {
            // parentId is typed as object here and is stored without conversion.
            NavigateToView("Vessel", "CrewUnionAddEditDialogView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "CrewDetails", crewDetails }, { "ParentId", parentId } });
        }

        /// <inheritdoc />
        public void NavigateAddEditEquipmentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object equipmentDetails = null)
        {
            // The EquipmentDetails key is always added, so when the argument is left out a lookup
            // by key still succeeds and yields null.
            NavigateToView("Vessel", "AddEditEquipmentDialogView", navigationContext, new Dictionary<string, object> { { "EquipmentDetails", equipmentDetails } });
        }

        /// <inheritdoc />
        public void NavigateAddEditPropellerPitch(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, string parentId)
        {
            // vesselId arrives as object and is stored as it is, with no conversion to string.
            NavigateToView("Vessel", "AddEditPropellerPitchView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "ParentId", parentId } });
        }

        /// <inheritdoc />
        public void NavigateImageViewer(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object imgAttachments)
        {
            // The attachments go under ImgAttachments in whatever form the caller passes them.
            NavigateToView("Vessel", "ImageViewerNavigationView", navigationContext, new Dictionary<string, object> { { "ImgAttachments", imgAttachments } });
        }

        /// <inheritdoc />
        public void NavigateAddEditEform(string vesselId, string vesselName, object eformTemplate, object eformHistory, System.Delegate callback, bool isInViewMode, string userName)
        {
            // No navigation context is passed, so the base overload without one is used. A
            // non-null callback is rebound as an EventHandler from its target and method;
            // Delegate.CreateDelegate throws if that method cannot bind to the (object, EventArgs)
            // signature, while a null callback is simply stored as null under ReloadEformsHandler.
            NavigateToView("Vessel", "EformAddEditView", new Dictionary<string, object> { { "VesselId", vesselId }, { "VesselName", vesselName }, { "EformTemplate", eformTemplate }, { "EformHistory", eformHistory }, { "ReloadEformsHandler", callback == null ? null : Delegate.CreateDelegate(typeof(EventHandler), callback.Target, callback.Method) }, { "IsInViewMode", isInViewMode }, { "UserName", userName } });
        }

        /// <inheritdoc />
        public void NavigateAddEditOdsEquipmentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The caller's dictionary is passed through as the same instance, so the caller
            // chooses the keys and any later change to it is visible to whoever holds it.
            NavigateToView("Vessel", "AddEditOdsEquipmentView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCOBConfigurationDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesId)
        {
            // The id is handed over bare, not wrapped in a dictionary, so the view receives the
            // object itself as its parameter.
            NavigateToView("Vessel", "COBConfigurationNavigationView", navigationContext, vesId);
        }

        /// <inheritdoc />
        public void NavigateSelectRollingPOOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Pass-through of the caller's dictionary; the keys the view reads are set by the
            // caller.
            NavigateToView("Vessel", "CurrentPeriodPoDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditNonTradingPeriod(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Pass-through of the caller's dictionary to the add/edit view.
            NavigateToView("Vessel", "AddEditNonTradingPeriodView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToBunkerFuelOilTypesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Pass-through of the caller's dictionary to the fuel oil types dialog.
            NavigateToView("Vessel", "BunkerFuelOilTypesDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCapacitiesAndDimensionsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object cargoCapacityAndDimensions)
        {
            // ParamData_VesselId holds "VesselId", the same text the other methods write as a
            // literal, so every view in this area finds the vessel id under one key.
            NavigateToView("Vessel", "CapacitiesAndDimensionsView", navigationContext, new System.Collections.Generic.Dictionary<string, object>
            {
                { ModuleResources.ParamData_VesselId, vesselId },
                { ModuleResources.ParamData_CargoCapacityAndDimensions, cargoCapacityAndDimensions }
            });
        }

        /// <inheritdoc />
        public void NavigateToCarDeckLoadAndDeckAreaDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object cargoCapacityAndDimensions)
        {
            // Uses the same two keys as the capacities view and the container holds view, so these
            // three views receive dictionaries of one shape.
            NavigateToView("Vessel", "CarDeckLoadAndDeckAreaDialogView", navigationContext, new System.Collections.Generic.Dictionary<string, object>
            {
                { ModuleResources.ParamData_VesselId, vesselId },
                { ModuleResources.ParamData_CargoCapacityAndDimensions, cargoCapacityAndDimensions }
            });
        }

        /// <inheritdoc />
        public void NavigateToChangeResponsibilityDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            // The whole VesselListParameter object is handed over; the view picks whichever of its
            // properties it needs.
            NavigateToView("Vessel", "ChangeResponsibilityDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToContainerHoldsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object cargoCapacityAndDimensions)
        {
            // Same two-key dictionary as the other cargo capacity views.
            NavigateToView("Vessel", "ContainerHoldsView", navigationContext, new System.Collections.Generic.Dictionary<string, object>
            {
                { ModuleResources.ParamData_VesselId, vesselId },
                { ModuleResources.ParamData_CargoCapacityAndDimensions, cargoCapacityAndDimensions }
            });
        }

        /// <inheritdoc />
        public void NavigateToCopyCurrentOwnerDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            // The VesselListParameter is passed as the same instance the caller holds.
            NavigateToView("Vessel", "CopyCurrentOwnerDetailView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCopyStandardLimitsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // The parameter is handed over as a bare object.
            NavigateToView("Vessel", "CopyStandardLimitsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCraftMovementStartView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // The only method here that names DaughterCraft instead of Vessel as the module; no
            // parameter is passed.
            NavigateToView("DaughterCraft", "CraftMovementStartView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateToCraftSummaryCertificatesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            // Each craft summary dialog receives the caller's VesselListParameter unchanged.
            NavigateToView("Vessel", "CraftSummaryCertificatesDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCraftSummaryDefectsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            // Same VesselListParameter pass-through as the other craft summary dialogs.
            NavigateToView("Vessel", "CraftSummaryDefectsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCraftSummaryInspectionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            // Same VesselListParameter pass-through as the other craft summary dialogs.
            NavigateToView("Vessel", "CraftSummaryInspectionDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCraftSummaryWorkOrdersDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            // Same VesselListParameter pass-through as the other craft summary dialogs.
            NavigateToView("Vessel", "CraftSummaryWorkOrdersDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCraneDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object craneDetails)
        {
            // The crane details go under CraneDetails beside the vessel id.
            NavigateToView("Vessel", "CraneDetailsView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "CraneDetails", craneDetails } });
        }

        /// <inheritdoc />
        public void NavigateToCrewListTabView()
        {
            // Neither a context nor a parameter is given, so the base overload taking only module
            // and view is used.
            NavigateToView("Vessel", "CrewListTabView");
        }

        /// <inheritdoc />
        public void NavigateToDeactivateNonTradingPeriod(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Pass-through of the caller's dictionary.
            NavigateToView("Vessel", "DeactivateNonTradingPeriodView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEditCylinderLoadPointDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // The parameter is handed over as a bare object.
            NavigateToView("Vessel", "EditCylinderLoadPointDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEditFleetDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            // The view opened is EditMappedFleetView, whose name differs from this method's name.
            NavigateToView("Vessel", "EditMappedFleetView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEditVesselManagementServicesWizard(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            // The VesselListParameter is passed whole to the wizard view.
            NavigateToView("Vessel", "EditVesselManagementServicesWizardView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEformLinkedShowDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object eformData)
        {
            // The eform data is handed over bare, not wrapped in a dictionary.
            NavigateToView("Vessel", "EformLinkedShowDialogView", navigationContext, eformData);
        }

        /// <inheritdoc />
        public void NavigateToEformPrintPreviewDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            // The VesselListParameter is passed whole to the print preview dialog.
            NavigateToView("Vessel", "EformPrintPreviewDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMaintainerSetup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId)
        {
            // The vessel id is handed over bare, so the view receives the id object itself as its
            // parameter.
            NavigateToView("Vessel", "SetupVesselMaintainerView", navigationContext, vesselId);
        }

        /// <inheritdoc />
        public void NavigateToManageDryDockView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // The parameter is handed over as a bare object.
            NavigateToView("Vessel", "ManageDryDockView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToManageNonTradingPeriod(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Pass-through of the caller's dictionary.
            NavigateToView("Vessel", "ManageNonTradingPeriodView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToManageServiceFleetDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            // The VesselListParameter is passed whole.
            NavigateToView("Vessel", "ManageServiceFleetDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToManagementHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            // The view opened is ViewHistoryManagementDialogView, whose name differs from this
            // method's name.
            NavigateToView("Vessel", "ViewHistoryManagementDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapNewServiceFleetDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            // The VesselListParameter is passed whole.
            NavigateToView("Vessel", "MapNewServiceFleetDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapUnassignedCraftsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            // The VesselListParameter is passed whole.
            NavigateToView("Vessel", "MapUnassignedCraftsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSlopDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object cargoTanklist)
        {
            // Uses the same two keys, VesselId and CargoTanklist, as the tank capacities view, so
            // both views read one shape.
            NavigateToView("Vessel", "SlopDetailsNavigationView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "CargoTanklist", cargoTanklist } });
        }

        /// <inheritdoc />
        public void NavigateToTankCapacitiesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object cargoTanklist)
        {
            // Same two keys as the slop details view.
            NavigateToView("Vessel", "TankCapacitiesView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "CargoTanklist", cargoTanklist } });
        }

        /// <inheritdoc />
        public void NavigateToUpdateCraftMovementDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            // The VesselListParameter is passed whole.
            NavigateToView("Vessel", "UpdateCraftMovementDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToVesselConfigurationDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            // The VesselListParameter is passed whole.
            NavigateToView("Vessel", "VesselConfigurationDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewHistoricServices(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            // The view opened is ShowVesselManagementHistoricServicesView, whose name differs from
            // this method's name.
            NavigateToView("Vessel", "ShowVesselManagementHistoricServicesView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewNonTradingPeriod(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Pass-through of the caller's dictionary.
            NavigateToView("Vessel", "ViewNonTradingPeriodView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateVesselDetailImage(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            // The VesselListParameter is passed whole to the image editor dialog.
            NavigateToView("Vessel", "VesselDetailImageEditorDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateVesselDetailView(System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // No context is passed; VesselStartItemView gets the caller's dictionary here, while
            // two other methods build their own dictionaries for the same view.
            NavigateToView("Vessel", "VesselStartItemView", parameter);
        }

        /// <inheritdoc />
        public void NavigateVesselManagementAddEditView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, string managementId, object parentId, System.Delegate callback)
        {
            // The callback is stored under ActionId, so the view must look for it by that key.
            NavigateToView("Vessel", "VesselManagementAddEditView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "ManagementId", managementId }, { "ParentId", parentId }, { "ActionId", callback } });
        }

        /// <inheritdoc />
        public void NavigateVesselManagementCompanyDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string managementId)
        {
            // Both ids are strings and are stored as given.
            NavigateToView("Vessel", "ManagementCompanyDetailsView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "ManagementId", managementId } });
        }

        /// <inheritdoc />
        public void NavigateVesselOdsSetup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Pass-through of the caller's dictionary.
            NavigateToView("Vessel", "VesselOdsSetupView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateVessels(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // Only a context is given; the list view receives no parameter.
            NavigateToView("Vessel", "VesselsListView", navigationContext);
        }

        /// <inheritdoc />
        public void VesselNavigateAddEditBallastTank(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, object parentId)
        {
            // The tank add/edit methods share this shape: VesselId and ParentId, each stored
            // without conversion.
            NavigateToView("Vessel", "VesselBallastAddEditView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "ParentId", parentId } });
        }

        /// <inheritdoc />
        public void VesselNavigateAddEditBilgeTanks(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, object parentId)
        {
            // Same VesselId and ParentId shape as the other tank views.
            NavigateToView("Vessel", "VesselBilgeTankAddEditView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "ParentId", parentId } });
        }

        /// <inheritdoc />
        public void VesselNavigateAddEditBunkerCapacity(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, object oilType, object oilTypeName, object parentId)
        {
            // Adds OilType and OilTypeName to the usual VesselId and ParentId pair.
            NavigateToView("Vessel", "VesselBunkerAddEditView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "OilType", oilType }, { "OilTypeName", oilTypeName }, { "ParentId", parentId } });
        }

        /// <inheritdoc />
        public void VesselNavigateAddEditCommunication(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, object parentId, object vesselCommunicationId)
        {
            // VesselCommunicationId joins the usual VesselId and ParentId pair.
            NavigateToView("Vessel", "CommunicationAddEditView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "ParentId", parentId }, { "VesselCommunicationId", vesselCommunicationId } });
        }

        /// <inheritdoc />
        public void VesselNavigateAddEditFairplay(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId = default, System.Delegate callback = default)
        {
            // Both arguments default to null, and their keys are still added, so the view finds
            // VesselId and Action with null values when they are left out.
            NavigateToView("Vessel", "AddEditFairplayDialogView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void VesselNavigateAddEditLubOil(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, object parentId)
        {
            // Same VesselId and ParentId shape as the other tank views.
            NavigateToView("Vessel", "VesselLubOilAddEditView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "ParentId", parentId } });
        }

        /// <inheritdoc />
        public void VesselNavigateAddEditMainGeneratorTrial(object selectedRequest, bool isViewMode = default)
        {
            // No context is passed; isViewMode defaults to false, so a call with only the request
            // opens the view with IsViewMode false.
            NavigateToView("Vessel", "MainGeneratorTrialAddEditView", new Dictionary<string, object> { { "SelectedRequest", selectedRequest }, { "IsViewMode", isViewMode } });
        }

        /// <inheritdoc />
        public void VesselNavigateAddEditSewageHoldingTanks(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, object parentId)
        {
            // Same VesselId and ParentId shape as the other tank views.
            NavigateToView("Vessel", "VesselSewageHoldingTankAddEditView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "ParentId", parentId } });
        }

        /// <inheritdoc />
        public void VesselNavigateAddEditSludgeOil(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, object parentId)
        {
            // Same VesselId and ParentId shape as the other tank views.
            NavigateToView("Vessel", "VesselSludgeOilAddEditView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "ParentId", parentId } });
        }

        /// <inheritdoc />
        public void VesselNavigateAddVessel(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // Only a context is given; the add view receives no parameter.
            NavigateToView("Vessel", "AddVesselView", navigationContext);
        }

        /// <inheritdoc />
        public void VesselNavigateInvalidEngineDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object engineDetailList)
        {
            // The engine details go under EngineDetailList as the caller passes them.
            NavigateToView("Vessel", "InvalidEngineDetailsView", navigationContext, new Dictionary<string, object> { { "EngineDetailList", engineDetailList } });
        }

        /// <inheritdoc />
        public void VesselNavigateItem(string vesselId, bool CloseActiveTab = default, bool isCargoTabSelected = default)
        {
            // The second argument is stored under IsDimensionTabSelected, so calling with ("V1",
            // true, false) gives the view IsDimensionTabSelected true and IsCargoTabSelected
            // false.
            NavigateToView("Vessel", "VesselStartItemView", new Dictionary<string, object> { { "VesselId", vesselId }, { "IsDimensionTabSelected", CloseActiveTab }, { "IsCargoTabSelected", isCargoTabSelected } });
        }

        /// <inheritdoc />
        public void VesselNavigateStart()
        {
            // Opens VesselStartView with no parameter, whereas VesselNavigationListing opens the
            // same view with a company id.
            NavigateToView("Vessel", "VesselStartView");
        }

        /// <inheritdoc />
        public void VesselNavigateToAddEditPerformanceTrial(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // The parameter is handed over as a bare object.
            NavigateToView("Vessel", "PerformanceDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void VesselNavigationComparePerformance(object parameter)
        {
            // No context; the parameter is handed over bare.
            NavigateToView("Vessel", "ComparePerformanceView", parameter);
        }

        /// <inheritdoc />
        public void VesselNavigationEditContractSupplier(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, object contractSupplierTypeId, object vesselContractSupplierId, object parentId)
        {
            // This dictionary maps string to string, so each id is turned into text with ToString
            // and a null argument stays null, e.g. an int 42 is stored as "42".
            NavigateToView("Vessel", "ContractSupplierAddEditView", navigationContext, new Dictionary<string, string> { { "VesselId", vesselId?.ToString() }, { "ContractSupplierTypeId", contractSupplierTypeId?.ToString() }, { "VesselContractSupplierId", vesselContractSupplierId?.ToString() }, { "ParentId", parentId?.ToString() } });
        }

        /// <inheritdoc />
        public void VesselNavigationListing(object coyId)
        {
            // The company id is handed over bare as the parameter of VesselStartView.
            NavigateToView("Vessel", "VesselStartView", coyId);
        }

        /// <inheritdoc />
        public void VesselNavigationListingItem(object vesselId)
        {
            // Only VesselId is set, so unlike VesselNavigateItem the view finds neither tab key in
            // this dictionary.
            NavigateToView("Vessel", "VesselStartItemView", new Dictionary<string, object> { { "VesselId", vesselId } });
        }

        /// <inheritdoc />
        public void VesselNavigationMainGeneratorMonthlyPerformance(object selectedRequest, bool isViewMode)
        {
            // No context; the request and the view mode flag go in as given.
            NavigateToView("Vessel", "MainGeneratorMonthlyPerformanceView", new Dictionary<string, object> { { "SelectedRequest", selectedRequest }, { "IsViewMode", isViewMode } });
        }

        /// <inheritdoc />
        public void VesselNavigationMonthlyPerformance(object selectedRequest, bool isViewMode)
        {
            // Same two keys, SelectedRequest and IsViewMode, as the generator performance view.
            NavigateToView("Vessel", "MonthlyPerformanceTabView", new Dictionary<string, object> { { "SelectedRequest", selectedRequest }, { "IsViewMode", isViewMode } });
        }
    }
}
