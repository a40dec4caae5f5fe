namespace EvraTo.Framework.Common.ModuleNavigation.CrewHOB
{
    /// <summary>
    /// Opens the views of the CrewHOB area.
    /// </summary>
    public interface ICrewHOBNavigation
    {
        /// <summary>
        /// Opens the view NavigateAddEditHOBGroupDialogView stands for.
        /// </summary>
        void NavigateAddEditHOBGroupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateAddEditHOBManageRulesDialogView stands for.
        /// </summary>
        void NavigateAddEditHOBManageRulesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object hmrId);

        /// <summary>
        /// Opens the view NavigateAddEditHOBReportDialogView stands for.
        /// </summary>
        void NavigateAddEditHOBReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object hobGroupId, object hobReportId, System.Action<string, string> action);

        /// <summary>
        /// Opens the view NavigateHOBManageRulesView stands for.
        /// </summary>
        void NavigateHOBManageRulesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateMapHOBGroupVesselRulesDialogView stands for.
        /// </summary>
        void NavigateMapHOBGroupVesselRulesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewHOB.HOBGroupNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateRemoveVesselFromActiveHobReportConfirmationView stands for.
        /// </summary>
        void NavigateRemoveVesselFromActiveHobReportConfirmationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedVesselHobReportDetails, System.Collections.Generic.List<EvraTo.Framework.Common.Model.CrewHOB.HobReportsVesselDetailsResponse> availableActiveVesselHobReportDetailsList, object removedVesselNameFromHobGroup, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateSyncVesselDetailsHobGroupConfirmationView stands for.
        /// </summary>
        void NavigateSyncVesselDetailsHobGroupConfirmationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<EvraTo.Framework.Common.Model.CrewHOB.HobReportsVesselDetailsResponse> hobGroupReportDetails, object hobGroupDetails, string addedVesselsToHobGroup, string removedVesselsFromHobGroup, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateToHOBSystemMaintainer stands for.
        /// </summary>
        void NavigateToHOBSystemMaintainer();
    }
}
