/*
 * Wraps a SaveAccCompanyHierarchyRequest for editing. OnInitialised first registers a rule that
 * ChildCoy must not be blank, then builds a single-select vessel lookup. Each selection in that
 * lookup sets ChildCoy to the vessel's accounting company id and WelnerenVesselName to its name,
 * so the rule is checked against whatever the lookup last supplied.
 */
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Locale;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccCompanyHierarchy
{
    public partial class SaveAccCompanyHierarchyRequestViewModel : BaseEntityWrapper<SaveAccCompanyHierarchyRequest>
    {
        private VesselLookupControlViewModel _vesselLookupControl;

        private string _welnerenVesselName;
        private bool _enable;

        private void OnInitialised()
        {
            AddValidations();

            // The handler is passed into the lookup here, so ChildCoy and WelnerenVesselName
            // change only through a selection after this point.
            VesselLookupControl = new VesselLookupControlViewModel(NavigationContext, VesselLookupControl_SelectedItemChanged, isMultiSelect: false, isRequired: false, includeNull: false, showAllVessels: true);
        }

        private void VesselLookupControl_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedVessel)
        {
            // A null selection, a null entity or a blank id each set ChildCoy to null. For
            // example, an AccountingCompanyId of "  " gives null, which the rule below then
            // reports.
            ChildCoy = selectedVessel != null && selectedVessel.Entity != null && !string.IsNullOrWhiteSpace(selectedVessel.Entity.AccountingCompanyId) ?
                selectedVessel.Entity.AccountingCompanyId : null;

            WelnerenVesselName = selectedVessel != null && selectedVessel.Entity != null && !string.IsNullOrWhiteSpace(selectedVessel.Entity.VesselName) ?
               selectedVessel.Entity.VesselName : null;
        }

        private void AddValidations()
        {
            AddPropertyValidation(() => ChildCoy, () =>
            {
                // IsNullOrWhiteSpace treats whitespace-only ids as blank, the same as the
                // selection handler does.
                if (string.IsNullOrWhiteSpace(ChildCoy))
                    return $"Child coy id cannot be blank.";
                return null;
            });
        }
    }
}
