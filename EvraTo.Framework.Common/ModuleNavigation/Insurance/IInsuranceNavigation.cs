namespace EvraTo.Framework.Common.ModuleNavigation.Insurance
{
    /// <summary>
    /// Opens the views of the Insurance area.
    /// </summary>
    public interface IInsuranceNavigation
    {
        /// <summary>
        /// Opens the view AddEditInsuranceDetailsView stands for.
        /// </summary>
        void AddEditInsuranceDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, bool flag, bool flag2, bool flag3);

        /// <summary>
        /// Opens the view CopyInsuranceDetailsView stands for.
        /// </summary>
        void CopyInsuranceDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback);

        /// <summary>
        /// Opens the view InsuranceMaintainerStartView stands for.
        /// </summary>
        void InsuranceMaintainerStartView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value);

        /// <summary>
        /// Opens the view NavigateAddEditAction stands for.
        /// </summary>
        void NavigateAddEditAction(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text);

        /// <summary>
        /// Opens the view NavigateAddEditClaim stands for.
        /// </summary>
        void NavigateAddEditClaim(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, object value4);

        /// <summary>
        /// Opens the view NavigateAddEditDamageReport stands for.
        /// </summary>
        void NavigateAddEditDamageReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value);

        /// <summary>
        /// Opens the view NavigateAddEditSurveys stands for.
        /// </summary>
        void NavigateAddEditSurveys(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value);

        /// <summary>
        /// Opens the view NavigateInsuranceClaimsView stands for.
        /// </summary>
        void NavigateInsuranceClaimsView(System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view NavigateToInsuranceFileAttachments stands for.
        /// </summary>
        void NavigateToInsuranceFileAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);
    }
}
