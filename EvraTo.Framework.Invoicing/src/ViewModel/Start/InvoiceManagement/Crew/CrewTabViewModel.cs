/*
 * Hosts the CREW tab, which groups three CrewInvoiceSubTabViewModel instances (payroll month end,
 * allotment and fund request) in a tab collection. Initialise creates the sub-tabs and the
 * collection that Refresh relies on, so it has to run first. A refresh of this tab is forwarded to
 * the collection. Changing the show-all-department flag instead pushes it into each sub-tab and
 * refreshes all three directly. Cleanup releases the collection and then each sub-tab.
 */
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.Crew.CrewInvoiceSubTab;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Windows.Navigation;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO;
using EvraTo.Framework.Invoicing.ViewModel.Data;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.Crew
{
    public class CrewTabViewModel : TabItemViewModel<VesselFilterItem>
    {
        /// <summary>
        /// Holds the payroll month-end sub-tab once Initialise has run; the design-time constructor
        /// puts a crew payroll invoice tab here instead.
        /// </summary>
        private CrewInvoiceSubTabViewModel _crewPayrollInvoiceTabViewModel;
        private CrewInvoiceSubTabViewModel _crewPayrollAllotmentTabViewModel;
        private CrewInvoiceSubTabViewModel _fundRequestTabViewModel;
        private INavigationChildCollection _items;
        /// <summary>
        /// Mirrored into every sub-tab; each sub-tab starts with the value this field has when
        /// Initialise runs.
        /// </summary>
        private bool _isShowAllDepartment = false;
        /// <summary>
        /// When true, Refresh selects the allotment sub-tab before the collection is refreshed.
        /// </summary>
        private bool _isAllotmentTabSelected;

        public INavigationChildCollection Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        public bool IsShowAllDepartment
        {
            get { return this._isShowAllDepartment; }
            set
            {
                // Only on a real change; every existing sub-tab gets the new flag and reloads with
                // the current Parameter.
                if (Set(() => IsShowAllDepartment, ref _isShowAllDepartment, value))
                {
                    RefreshTabCollection(Parameter);
                }
            }
        }

        public bool IsAllotmentTabSelected
        {
            get { return _isAllotmentTabSelected; }
            set
            {
                Set(() => IsAllotmentTabSelected, ref _isAllotmentTabSelected, value);
            }
        }
        public CrewTabViewModel(INavigationContext context)
            : base(context, "CREW")
        {

        }

        /// <summary>
        /// Design-time constructor: it builds three sub-tabs but puts only the first two into the
        /// collection.
        /// </summary>
        public CrewTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "CREW")
        {
            if (IsInDesignMode)
            {
                _crewPayrollInvoiceTabViewModel = new CrewInvoiceSubTabViewModel(NavigationContext, AwaitingApprovalInvoiceTypeEnum.CrewPayrollInvoice,
                    "Crew Payroll",
                    true);
                _crewPayrollAllotmentTabViewModel = new CrewInvoiceSubTabViewModel(NavigationContext, AwaitingApprovalInvoiceTypeEnum.CrewAllotmentInvoice,
                    "Crew Allotment",
                    false);
                _fundRequestTabViewModel = new CrewInvoiceSubTabViewModel(NavigationContext, AwaitingApprovalInvoiceTypeEnum.FundRequest,
                    "Fund Request",
                    false);

                Items = new TabCollectionViewModel(NavigationContext, _crewPayrollInvoiceTabViewModel, _crewPayrollAllotmentTabViewModel);
            }
        }

        /// <summary>
        /// Creates the three sub-tabs with only the first marked selected and copies the current
        /// flag into each. It then wraps them in the collection in this order before calling the
        /// base.
        /// </summary>
        public override void Initialise()
        {
            _crewPayrollInvoiceTabViewModel = new CrewInvoiceSubTabViewModel(NavigationContext, AwaitingApprovalInvoiceTypeEnum.PayrollMonthEnd,
                "PAYROLL MONTH END",
                true);
            // Setting the flag here causes no reload, because a new sub-tab has no child
            // collection yet.
            _crewPayrollInvoiceTabViewModel.IsShowAllDepartment = IsShowAllDepartment;

            _crewPayrollAllotmentTabViewModel = new CrewInvoiceSubTabViewModel(NavigationContext, AwaitingApprovalInvoiceTypeEnum.Allotment,
                "ALLOTMENT",
                false);
            _crewPayrollAllotmentTabViewModel.IsShowAllDepartment = IsShowAllDepartment;

            _fundRequestTabViewModel = new CrewInvoiceSubTabViewModel(NavigationContext, AwaitingApprovalInvoiceTypeEnum.FundRequest,
                "FUND REQUEST",
                false);
            _fundRequestTabViewModel.IsShowAllDepartment = IsShowAllDepartment;

            Items = new TabCollectionViewModel(NavigationContext, _crewPayrollInvoiceTabViewModel, _crewPayrollAllotmentTabViewModel, _fundRequestTabViewModel);

            base.Initialise();
        }

        /// <summary>
        /// A null parameter is ignored; otherwise the allotment selection is applied before
        /// Items.Refresh, and the base is refreshed last.
        /// </summary>
        public override void Refresh(VesselFilterItem parameter)
        {
            if (parameter != null)
            {
                if (IsAllotmentTabSelected && _crewPayrollAllotmentTabViewModel != null)
                {
                    _crewPayrollAllotmentTabViewModel.IsSelected = true;
                }

                Items.Refresh(parameter);
                base.Refresh(parameter);
            }
        }
        /// <summary>
        /// Refreshes each sub-tab directly rather than through Items, skipping any that do not
        /// exist yet.
        /// </summary>
        private void RefreshTabCollection(VesselFilterItem parameter)
        {
            if (_crewPayrollInvoiceTabViewModel != null)
            {
                // If this sub-tab already has a child collection and its flag changes, its own
                // setter reloads it, and the call on the next line reloads it again.
                _crewPayrollInvoiceTabViewModel.IsShowAllDepartment = IsShowAllDepartment;
                _crewPayrollInvoiceTabViewModel.Refresh(parameter);
            }
            if (_crewPayrollAllotmentTabViewModel != null)
            {
                _crewPayrollAllotmentTabViewModel.IsShowAllDepartment = IsShowAllDepartment;
                _crewPayrollAllotmentTabViewModel.Refresh(parameter);
            }
            if (_fundRequestTabViewModel != null)
            {
                _fundRequestTabViewModel.IsShowAllDepartment = IsShowAllDepartment;
                _fundRequestTabViewModel.Refresh(parameter);
            }
        }
        /// <summary>
        /// The collection is cleaned first, then each sub-tab is cleaned and released; the null
        /// checks let Cleanup run even when Initialise never did.
        /// </summary>
        public override void Cleanup()
        {
            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }
            if (_crewPayrollAllotmentTabViewModel != null)
            {
                _crewPayrollAllotmentTabViewModel.Cleanup();
                _crewPayrollAllotmentTabViewModel = null;
            }
            if (_crewPayrollInvoiceTabViewModel != null)
            {
                _crewPayrollInvoiceTabViewModel.Cleanup();
                _crewPayrollInvoiceTabViewModel = null;
            }
            if (_fundRequestTabViewModel != null)
            {
                _fundRequestTabViewModel.Cleanup();
                _fundRequestTabViewModel = null;
            }
            base.Cleanup();
        }
    }
}
