/*
 * Drives a project code analysis screen. The user picks an accounting company, which enables the
 * project lookup; then picks a project and a date range. The two lookup view models report
 * selections through callbacks that keep CoyId, ProjectId and IsProjectLookup in step. Search
 * checks the registered validation rules and builds one EntProjectSearchParameterViewModel, which
 * it hands to every tab through TabCollection.Refresh. Initialise builds the lookups, tabs and
 * rules before calling the base, and Cleanup releases the same children in turn.
 */
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.ProjectCodeAnalysis;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.ProjectCodeAnalysis
{
    public class EntProjectCodeAnalysisViewModel : BaseNavigationViewModel
    {
        #region Fields    

        /// <summary>
        /// Both dates start null; the validation rules reject a search until each has a value.
        /// </summary>
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private string _projectId;
        private string _coyId;        
        /// <summary>
        /// Set to true only while a company with a non-blank id is selected, and reset to false
        /// when the selection is cleared.
        /// </summary>
        private bool _isProjectLookup;
        private INavigationChildCollection _tabCollection;
        private AccountingCompanyLookupControlViewModel _accountingCompanyLookup;
        private AllEntityProjectLookupControlViewModel _projectLookupControl;

        #endregion

        #region Properties

        public DateTime? FromDate
        {
            get => _fromDate;
            set => Set(() => FromDate, ref _fromDate, value);
        }

        public DateTime? ToDate
        {
            get => _toDate;
            set => Set(() => ToDate, ref _toDate, value);
        }

        public string ProjectId
        {
            get => _projectId;
            set => Set(() => ProjectId, ref _projectId, value);
        }


        public string CoyId
        {
            get => _coyId;
            set => Set(() => CoyId, ref _coyId, value);
        }        
                
        public bool IsProjectLookup
        {
            get => _isProjectLookup;
            set => Set(() => IsProjectLookup, ref _isProjectLookup, value);
        }
               
        public INavigationChildCollection TabCollection
        {
            get => _tabCollection;
            set => Set(() => TabCollection, ref _tabCollection, value);
        }

        public AccountingCompanyLookupControlViewModel AccountingCompanyLookup
        {
            get => _accountingCompanyLookup;
            set => Set(() => AccountingCompanyLookup, ref _accountingCompanyLookup, value);
        }

        public AllEntityProjectLookupControlViewModel ProjectLookupControl
        {
            get => _projectLookupControl;
            set => Set(() => ProjectLookupControl, ref _projectLookupControl, value);
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each command is created on first read and then reused; Cleanup nulls the backing fields,
        /// so a later read would build a new one.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _projectPerEntity;
        public GalaSoft.MvvmLight.Command.RelayCommand ProjectPerEntity => _projectPerEntity ?? (_projectPerEntity = new GalaSoft.MvvmLight.Command.RelayCommand(ProjectPerEntityPage));

        private GalaSoft.MvvmLight.Command.RelayCommand _searchCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand SearchCommand => _searchCommand ?? (_searchCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Search));

        #endregion

        #region Initialisation

        /// <summary>
        /// The constructor does no work; the lookups, tabs and validation rules are built in
        /// Initialise.
        /// </summary>
        public EntProjectCodeAnalysisViewModel() : base("Project Code Analysis", "Project Code Analysis", new ResourceIcon("ActivateReportGeometry"))
        {            
        }

        protected override void Initialise()
        {           
            // Each lookup receives a callback, and that callback is the only path by which a
            // selection reaches CoyId, IsProjectLookup or ProjectId.
            AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(NavigationContext, AccountingCompany_SelectionChanged);
            ProjectLookupControl = new AllEntityProjectLookupControlViewModel(NavigationContext, ProjectLookupControl_SelectedItemChanged);
            
            // Starts false because no company is selected yet.
            IsProjectLookup = false;            
            TabCollection = InitialiseTabs();           
            // Search reads FromDate.Value and ToDate.Value, and it relies on these rules to make
            // sure both dates are set before it does.
            CreateValidationRules();
            base.Initialise();
        }
        #endregion

        #region Methods

        public void ProjectPerEntityPage()
        {
            // Opens the project-for-entity view with no argument, independent of the current
            // selection.
            VMService.ModuleNavigationService.SalesInvoicing.EntViewProjectForEntityView(NavigationContext, null);
        }

        private void Search()
        {
            // Nothing is sent to the tabs unless every registered rule passes.
            if (Validate())
            {
                EntProjectSearchParameterViewModel parameter = new EntProjectSearchParameterViewModel();
                parameter.CoyId = CoyId;                
                parameter.PrjId = ProjectId;                
                // The time part is dropped, so the range starts at midnight of the chosen day.
                parameter.FromDate = FromDate.Value.Date;
                // This widens the end date to the last second of its day: 5 Mar 14:30 becomes 5
                // Mar 00:00, then 6 Mar 00:00, then 5 Mar 23:59:59.
                parameter.ToDate = ToDate.Value.Date.AddDays(1).AddSeconds(-1);
                // All tabs receive the same parameter object; each tab decides for itself whether
                // to load.
                TabCollection.Refresh(parameter);
            }
        }

        private void CreateValidationRules()
        {
            // The project is required; it is set only by the project lookup callback.
            AddPropertyValidation(() => ProjectId, () =>
            {
                if (string.IsNullOrWhiteSpace(ProjectId))
                {
                    return "Project Name cannot be empty";
                }
                return null;
            });

            AddPropertyValidation(() => FromDate, () =>
            {               
                if (!FromDate.HasValue && !FromDate.HasValue)
                {
                    return "From date should not be empty.";
                }               
                return null;
            });

            AddPropertyValidation(() => ToDate, () =>
            {
                if (!ToDate.HasValue && !ToDate.HasValue)
                {
                    return "To date should not be empty.";
                }
                else if (FromDate.HasValue && ToDate.HasValue && (ToDate.Value.Date < FromDate.Value.Date))
                {
                    return "To Date should be greater than or equal to From Date.";
                }
                return null;
            });
        }
        private INavigationChildCollection InitialiseTabs()
        {
            // Seven tabs are built, with the sales quote tab selected first; each is refreshed by
            // Search through this collection.
            TabCollectionViewModel tabViewModels = new TabCollectionViewModel(NavigationContext)
            {
                new EntProjectCodeSalesQuoteTabViewModel(NavigationContext) { IsSelected = true },
                new EntProjectCodeOrderTabViewModel(NavigationContext),
                new EntProjectCodeInvoiceTabViewModel(NavigationContext),
                new EntProjectCodePurchaseOrderTabViewModel(NavigationContext),
                new EntProjectCodeInvComparatorTabViewModel(NavigationContext),
                new EntProjectCodeInvHeaderTabViewModel(NavigationContext),
                new EntProjectCodeNonPoInvoiceViewModel(NavigationContext)
            };
            return tabViewModels;
        }

        private void AccountingCompany_SelectionChanged(AccountingCompanyPreviewViewModel selectedItem)
        {
            // A null item and an item with a blank id are treated the same: the company is cleared
            // and the project lookup is turned off.
            if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.AccountingCompanyId))
            {
                CoyId = selectedItem.AccountingCompanyId;
                IsProjectLookup = true;             
            }
            else
            {
                CoyId = null;
                IsProjectLookup = false;
            }                           
        }   
        private void ProjectLookupControl_SelectedItemChanged(EntityProjectLookupViewModel selectedItem)
        {
            // A blank project id clears ProjectId, which makes the project validation rule fail on
            // the next Search.
            if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.SopId))
            {
                ProjectId = selectedItem.SopId;
            }
            else
            {
                ProjectId = null;
            }   
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            // Each child is cleaned up and then dropped, so a second Cleanup call skips it.
            if (_accountingCompanyLookup != null)
            {
                _accountingCompanyLookup.Cleanup();
                _accountingCompanyLookup = null;
            }

            if (_projectLookupControl != null)
            {
                _projectLookupControl.Cleanup();
                _projectLookupControl = null;
            }

            if (_tabCollection != null)
            {
                _tabCollection.Cleanup();
                _tabCollection = null;
            }

            // Dropping the command instances also lets the lazy properties recreate them if they
            // are read again.
            _searchCommand = null;
            _projectPerEntity = null;
            
            base.Cleanup();
        }

        #endregion
    }
}
