/*
 * List-detail screen for insurance claims. Refresh turns the incoming navigation parameter into a
 * fresh VesselListParameter. In the vessel view, it starts from the current vessel; values from
 * the transformed parameter dictionary can then override that vessel. The result goes to the base
 * refresh, and its menu filter is handed to the detail pane as SelectedVessel. The side list is a
 * StartItemsViewModel and the detail a StartItemViewModel.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ModuleNavigation.Insurance;
using EvraTo.DataServices.Shared.Enumerations;
using System;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;

namespace EvraTo.Framework.Insurance.ViewModel.Start
{
    public class StartViewModel : ListDetailViewModel<InsuranceClaimViewModel>
    {
        private VesselListParameter _startParameter;

        public StartViewModel() : base("Insurance Claims", "Insurance Claims", new ResourceIcon("InsuranceClaimGeometry"))
        {

        }

        protected override void Refresh(object parameter)
        {
            // The transformed parameter is read as a dictionary of named values. Null means there
            // were no navigation values.
            var TransformedParameter = InsuranceViewModelLocator.ParameterTransform.Transform(parameter);
            // A new parameter is built on every refresh, so filters from an earlier navigation do
            // not carry over.
            _startParameter = new VesselListParameter();
            _startParameter.UserMenuFilter = new DataServices.Shared.Contracts.Common.UserMenuItem();
            if (IsVesselView)
            {
                // In the vessel view, the current vessel's id filters the list when one is known.
                if (VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    _startParameter.UserMenuFilter.Identifier = VMService.ModuleService.VesselDetails.VesselId;
                    _startParameter.UserMenuFilter.UserMenuItemType = DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel;
                }
            }
        
            if (TransformedParameter!=null)
            {
                object val;
                string displayText = null;

                TransformedParameter.TryGetValue("VesselId", out val);
                if (val != null)
                {
                    // A VesselId from navigation overrides the vessel view's id and also sets
                    // Filter.VesselId.
                    _startParameter.UserMenuFilter.Identifier = val.ToString();
                    _startParameter.UserMenuFilter.UserMenuItemType = DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel;
                    _startParameter.Filter.VesselId = val.ToString();
                }

                TransformedParameter.TryGetValue("VesselName", out val);
                if (val != null)
                    displayText = val.ToString();

                TransformedParameter.TryGetValue("FromDate", out val);
                if (val != null)
                {
                    _startParameter.FromDate = Convert.ToDateTime(val);
                    // Both ends of the range get the same value, so the range starts and ends at
                    // the given date.
                    _startParameter.ToDate = Convert.ToDateTime(val);
                }

                TransformedParameter.TryGetValue("ClaimId", out val);
                if (val != null)
                {
                    _startParameter.ClaimId = val.ToString();   
                }


                TransformedParameter.TryGetValue("AccountingCompanyId", out val);
                // The company id is put in front of the vessel name. For example, "A1" with name
                // "Sea" gives "A1 - Sea", and "A1" with no name gives "A1 - ".
                if (val != null)
                    displayText = val.ToString() + " - " + displayText;

                // Set only when navigation values exist; otherwise the display text keeps its
                // default.
                _startParameter.UserMenuFilter.DisplayText = displayText;
              

            }

            ((StartItemViewModel)Detail).SelectedVessel = _startParameter.UserMenuFilter;

            // The Detail cast just above holds because CreateDetail always builds a
            // StartItemViewModel. The detail therefore gets the same filter object that is passed
            // down here.
            base.Refresh(_startParameter);
        }

        protected override Common.Module.Patterns.INavigationChildCollection CreateSideList()
        {
            return new StartItemsViewModel(NavigationContext);
        }

        protected override INavigationChild CreateDetail()
        {
            return new StartItemViewModel(NavigationContext);
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
