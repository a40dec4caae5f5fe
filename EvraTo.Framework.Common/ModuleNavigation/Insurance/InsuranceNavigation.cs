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
        public void AddEditInsuranceDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, bool flag, bool flag2, bool flag3)
        {
            NavigateToView("Insurance", "AddEditInsuranceDetailsView", navigationContext, new Dictionary<string, object> { { "DetailsId", text }, { "IsCopy", flag }, { "IsPISelected", flag2 }, { "IsHMSelected", flag3 } });
        }

        /// <inheritdoc />
        public void CopyInsuranceDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback)
        {
            NavigateToView("Insurance", "CopyInsuranceDetailsView", navigationContext, callback);
        }

        /// <inheritdoc />
        public void InsuranceMaintainerStartView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Insurance", "InsuranceMaintainerStartView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateAddEditAction(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text)
        {
            NavigateToView("Insurance", "ActionsAddEditView", navigationContext, new Dictionary<string, object> { { "ClaimId", value }, { "ActionId", text } });
        }

        /// <inheritdoc />
        public void NavigateAddEditClaim(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, object value4)
        {
            NavigateToView("Insurance", "ClaimsDialogView", navigationContext, new Dictionary<string, object> { { "AccountingCompanyId", value }, { "VesselId", value2 }, { "VesselName", value3 }, { "ClaimId", value4 } });
        }

        /// <inheritdoc />
        public void NavigateAddEditDamageReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Insurance", "AddEditDamageReportDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateAddEditSurveys(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Insurance", "AddEditSurveysDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateInsuranceClaimsView(System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Insurance", "InsuranceStartView", items);
        }

        /// <inheritdoc />
        public void NavigateToInsuranceFileAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Insurance", "InsuranceDocumentNavigationView", navigationContext, items);
        }
    }
}
