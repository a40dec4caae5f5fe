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
        void AddEditInsuranceDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string detailsId, bool isCopy, bool isPISelected, bool isHMSelected);

        /// <summary>
        /// Opens the view CopyInsuranceDetailsView stands for.
        /// </summary>
        void CopyInsuranceDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback);

        /// <summary>
        /// Opens the view InsuranceMaintainerStartView stands for.
        /// </summary>
        void InsuranceMaintainerStartView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesId);

        /// <summary>
        /// Opens the view NavigateAddEditAction stands for.
        /// </summary>
        void NavigateAddEditAction(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object claimId, string actionId);

        /// <summary>
        /// Opens the view NavigateAddEditClaim stands for.
        /// </summary>
        void NavigateAddEditClaim(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object accountingCompanyId, object vesselId, object vesselName, object claimId);

        /// <summary>
        /// Opens the view NavigateAddEditDamageReport stands for.
        /// </summary>
        void NavigateAddEditDamageReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object damageDetails);

        /// <summary>
        /// Opens the view NavigateAddEditSurveys stands for.
        /// </summary>
        void NavigateAddEditSurveys(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateInsuranceClaimsView stands for.
        /// </summary>
        void NavigateInsuranceClaimsView(System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToInsuranceFileAttachments stands for.
        /// </summary>
        void NavigateToInsuranceFileAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);
    }
}
