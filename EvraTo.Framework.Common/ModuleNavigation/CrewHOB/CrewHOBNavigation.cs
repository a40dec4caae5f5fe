/*
 * Sends each CrewHOB navigation request to the base NavigateToView, using the module key "CrewHOB"
 * and a fixed view key that need not match the method name. A single value or parameter object
 * goes through as it is. Several values are packed into a Dictionary<string, object>, and the
 * opened view must read each key with exactly the same spelling and case.
 * NavigateToHOBSystemMaintainer is the one method that passes no navigation context.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.CrewHOB
{
    /// <summary>
    /// The navigation of the CrewHOB area: each method opens the registered view its name stands for.
    /// </summary>
    public class CrewHOBNavigation : BaseModuleNavigation, ICrewHOBNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public CrewHOBNavigation(IModuleService moduleService)
            : base("CrewHOB", moduleService)
        {
        }

        /// <inheritdoc />
        public void NavigateAddEditHOBGroupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // The parameter goes through unwrapped as the only navigation argument, so the view
            // receives whatever type the caller chose.
            NavigateToView("CrewHOB", "AddEditHOBGroupDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditHOBManageRulesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object hmrId)
        {
            NavigateToView("CrewHOB", "AddEditHOBManageRulesDialogView", navigationContext, hmrId);
        }

        /// <inheritdoc />
        public void NavigateAddEditHOBReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object hobGroupId, object hobReportId, System.Action<string, string> action)
        {
            // All three keys are always added, even when an id is null, so the view finds
            // HOBGroupId or HOBReportId present with a null value rather than missing.
            NavigateToView("CrewHOB", "AddEditHOBReportDialogView", navigationContext, new Dictionary<string, object> { { "HOBGroupId", hobGroupId }, { "HOBReportId", hobReportId }, { "HOBRefreshAction", action } });
        }

        /// <inheritdoc />
        public void NavigateHOBManageRulesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("CrewHOB", "HOBManageRulesView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateMapHOBGroupVesselRulesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewHOB.HOBGroupNavigationParameter parameter)
        {
            // The typed HOBGroupNavigationParameter already bundles the vessels, rules, group id
            // and OnSavePerformed callback, so no dictionary is built here.
            NavigateToView("CrewHOB", "MapHOBGroupVesselRulesDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateRemoveVesselFromActiveHobReportConfirmationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedVesselHobReportDetails, System.Collections.Generic.List<EvraTo.Framework.Common.Model.CrewHOB.HobReportsVesselDetailsResponse> availableActiveVesselHobReportDetailsList, object removedVesselNameFromHobGroup, System.Delegate callback)
        {
            // The caller's own list instance goes into the dictionary. The callback is stored
            // under RemoveVesselFromActiveHobReportUserSaveAction and is typed only as Delegate,
            // so whoever invokes it has to know its real signature.
            NavigateToView("CrewHOB", "RemoveVesselFromActiveHobReportConfirmationView", navigationContext, new Dictionary<string, object> { { "SelectedVesselHobReportDetails", selectedVesselHobReportDetails }, { "AvailableActiveVesselHobReportDetailsList", availableActiveVesselHobReportDetailsList }, { "RemovedVesselNameFromHobGroup", removedVesselNameFromHobGroup }, { "RemoveVesselFromActiveHobReportUserSaveAction", callback } });
        }

        /// <inheritdoc />
        public void NavigateSyncVesselDetailsHobGroupConfirmationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<EvraTo.Framework.Common.Model.CrewHOB.HobReportsVesselDetailsResponse> hobGroupReportDetails, object hobGroupDetails, string addedVesselsToHobGroup, string removedVesselsFromHobGroup, System.Delegate callback)
        {
            // The registered view is looked up by the key
            // SyncActiveHobGroupDetailsUserConfirmationViewModel, not by the method name. The
            // callback is stored under SyncHobGroupVesselSaveAction.
            NavigateToView("CrewHOB", "SyncActiveHobGroupDetailsUserConfirmationViewModel", navigationContext, new Dictionary<string, object> { { "HobGroupReportDetails", hobGroupReportDetails }, { "HobGroupDetails", hobGroupDetails }, { "AddedVesselsToHobGroup", addedVesselsToHobGroup }, { "RemovedVesselsFromHobGroup", removedVesselsFromHobGroup }, { "SyncHobGroupVesselSaveAction", callback } });
        }

        /// <inheritdoc />
        public void NavigateToHOBSystemMaintainer()
        {
            NavigateToView("CrewHOB", "HOBSystemMaintainerStartView");
        }
    }
}
