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
        public void NavigateAddEditHOBGroupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("CrewHOB", "AddEditHOBGroupDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateAddEditHOBManageRulesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("CrewHOB", "AddEditHOBManageRulesDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateAddEditHOBReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, System.Action<string, string> action)
        {
            NavigateToView("CrewHOB", "AddEditHOBReportDialogView", navigationContext, new Dictionary<string, object> { { "HOBGroupId", value }, { "HOBReportId", value2 }, { "HOBRefreshAction", action } });
        }

        /// <inheritdoc />
        public void NavigateHOBManageRulesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("CrewHOB", "HOBManageRulesView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateMapHOBGroupVesselRulesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewHOB.HOBGroupNavigationParameter parameter)
        {
            NavigateToView("CrewHOB", "MapHOBGroupVesselRulesDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateRemoveVesselFromActiveHobReportConfirmationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Collections.Generic.List<EvraTo.Framework.Common.Model.CrewHOB.HobReportsVesselDetailsResponse> items, object value2, System.Delegate callback)
        {
            NavigateToView("CrewHOB", "RemoveVesselFromActiveHobReportConfirmationView", navigationContext, new Dictionary<string, object> { { "SelectedVesselHobReportDetails", value }, { "AvailableActiveVesselHobReportDetailsList", items }, { "RemovedVesselNameFromHobGroup", value2 }, { "RemoveVesselFromActiveHobReportUserSaveAction", callback } });
        }

        /// <inheritdoc />
        public void NavigateSyncVesselDetailsHobGroupConfirmationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<EvraTo.Framework.Common.Model.CrewHOB.HobReportsVesselDetailsResponse> items, object value, string text, string text2, System.Delegate callback)
        {
            NavigateToView("CrewHOB", "SyncActiveHobGroupDetailsUserConfirmationViewModel", navigationContext, new Dictionary<string, object> { { "HobGroupReportDetails", items }, { "HobGroupDetails", value }, { "AddedVesselsToHobGroup", text }, { "RemovedVesselsFromHobGroup", text2 }, { "SyncHobGroupVesselSaveAction", callback } });
        }

        /// <inheritdoc />
        public void NavigateToHOBSystemMaintainer()
        {
            NavigateToView("CrewHOB", "HOBSystemMaintainerStartView");
        }
    }
}
