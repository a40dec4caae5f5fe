namespace EvraTo.Framework.Common.ModuleNavigation.CrewHOB
{
    /// <summary>
    /// Opens the views of the CrewHOB area.
    /// </summary>
    public interface ICrewHOBNavigation
    {
        /// <summary>
        /// Opens the view NavigateAddEditHOBManageRulesDialogView stands for.
        /// </summary>
        void NavigateAddEditHOBManageRulesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value);

        /// <summary>
        /// Opens the view NavigateAddEditHOBReportDialogView stands for.
        /// </summary>
        void NavigateAddEditHOBReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, System.Action<string, string> action);

        /// <summary>
        /// Opens the view NavigateMapHOBGroupVesselRulesDialogView stands for.
        /// </summary>
        void NavigateMapHOBGroupVesselRulesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewHOB.HOBGroupNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateRemoveVesselFromActiveHobReportConfirmationView stands for.
        /// </summary>
        void NavigateRemoveVesselFromActiveHobReportConfirmationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, System.Delegate callback);
    }
}
