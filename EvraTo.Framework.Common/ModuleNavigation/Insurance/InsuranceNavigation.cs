/*
 * Maps each call of the Insurance navigation contract onto the inherited NavigateToView, always
 * naming the "Insurance" area and one view by its string name. Some methods pack their arguments
 * into a string-keyed dictionary, while others pass one object or the caller's dictionary straight
 * through. Several view names differ from the method names, so the view opened is the string
 * inside each method.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.Insurance
{
    /// <summary>
    /// The navigation of the Insurance area: each method opens the registered view its name stands for, or the view it names
    /// where the method name and the view name differ.
    /// </summary>
    public class InsuranceNavigation : BaseModuleNavigation, IInsuranceNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public InsuranceNavigation(IModuleService moduleService)
            : base("Insurance", moduleService)
        {
        }

        /// <inheritdoc />
        public void AddEditInsuranceDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string detailsId, bool isCopy, bool isPISelected, bool isHMSelected)
        {
            // The key strings here, such as DetailsId and IsCopy, are all the receiving view gets
            // to look values up by, and the compiler does not check them, so renaming a key
            // changes what that view receives.
            NavigateToView("Insurance", "AddEditInsuranceDetailsView", navigationContext, new Dictionary<string, object> { { "DetailsId", detailsId }, { "IsCopy", isCopy }, { "IsPISelected", isPISelected }, { "IsHMSelected", isHMSelected } });
        }

        /// <inheritdoc />
        public void CopyInsuranceDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback)
        {
            // The callback itself is the whole parameter and is not wrapped in a dictionary.
            NavigateToView("Insurance", "CopyInsuranceDetailsView", navigationContext, callback);
        }

        /// <inheritdoc />
        public void InsuranceMaintainerStartView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesId)
        {
            // The vessel id is passed on untyped and unwrapped.
            NavigateToView("Insurance", "InsuranceMaintainerStartView", navigationContext, vesId);
        }

        /// <inheritdoc />
        public void NavigateAddEditAction(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object claimId, string actionId)
        {
            // This opens ActionsAddEditView, not a view named after the method, with the two ids
            // keyed as ClaimId and ActionId.
            NavigateToView("Insurance", "ActionsAddEditView", navigationContext, new Dictionary<string, object> { { "ClaimId", claimId }, { "ActionId", actionId } });
        }

        /// <inheritdoc />
        public void NavigateAddEditClaim(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object accountingCompanyId, object vesselId, object vesselName, object claimId)
        {
            // This opens ClaimsDialogView, with all four values held as objects in one dictionary.
            NavigateToView("Insurance", "ClaimsDialogView", navigationContext, new Dictionary<string, object> { { "AccountingCompanyId", accountingCompanyId }, { "VesselId", vesselId }, { "VesselName", vesselName }, { "ClaimId", claimId } });
        }

        /// <inheritdoc />
        public void NavigateAddEditDamageReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object damageDetails)
        {
            // The damage details object is passed through unchanged to
            // AddEditDamageReportDialogView.
            NavigateToView("Insurance", "AddEditDamageReportDialogView", navigationContext, damageDetails);
        }

        /// <inheritdoc />
        public void NavigateAddEditSurveys(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // This opens AddEditSurveysDialogView with the caller's parameter as is.
            NavigateToView("Insurance", "AddEditSurveysDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateInsuranceClaimsView(System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // This is the only method here without a navigation context, so it uses the overload
            // taking area, view and parameter, and it opens InsuranceStartView.
            NavigateToView("Insurance", "InsuranceStartView", parameter);
        }

        /// <inheritdoc />
        public void NavigateToInsuranceFileAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // This opens InsuranceDocumentNavigationView and passes the caller's dictionary on
            // unchanged.
            NavigateToView("Insurance", "InsuranceDocumentNavigationView", navigationContext, parameter);
        }
    }
}
