/*
 * Hosts the Reports tab of a vessel inspection and its three sub-tabs: reports summary, executive
 * summary and photographs. Initialise builds the sub-tab collection once, handing each sub-tab the
 * current IsVesselInManagement flag and giving the two summary sub-tabs the inspection passed to
 * the constructor; Refresh forwards to that collection. While the instance is alive, it listens on
 * the default messenger for a bool under the "SetSelectedTabToken" token. That message brings this
 * tab forward and selects one sub-tab. Cleanup removes the listener before releasing the sub-tabs.
 */
using DevExpress.Mvvm;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase.Inspections;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Inspection.ViewModel.Start.Reports.SubTabs;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Reports
{
    /// <summary>
    /// Defines ReportsTabViewModel
    /// </summary>
    public class ReportsTabViewModel : TabItemViewModel<VesselInspectionItemViewModel>
    {
        #region private members
        /// <summary>
        /// Passed unchanged to the reports summary and executive summary sub-tabs when they are
        /// built.
        /// </summary>
        EvraTo.Contracts.DtoClasses.Inspection _inspectionSummary;
        private TabCollectionViewModel _tabItems;
        private bool _isVesselInManagement;
        #endregion private members

        #region Public properties
        /// <summary>
        /// TabItems are collection of sub-tabs
        /// </summary>
        public TabCollectionViewModel TabItems
        {

            get { return _tabItems; }
            set
            {
                Set(() => TabItems, ref _tabItems, value);
            }
        }

        public bool IsVesselInManagement
        {
            get
            { return _isVesselInManagement; }
            set
            {
                Set(() => IsVesselInManagement, ref _isVesselInManagement, value);
            }
        }

        #endregion Public properties

        #region Constructor
        /// <summary>
        /// constructor with parameter
        /// </summary>
        /// <param name="context"></param>
        /// <param name="inspectionSummary"></param>
        public ReportsTabViewModel(INavigationContext context, EvraTo.Contracts.DtoClasses.Inspection inspectionSummary) : base(context, "REPORTS")
        {
            // The registration ties this instance to the default messenger until Cleanup
            // unregisters it.
            Messenger.Default.Register<bool>(this, "SetSelectedTabToken", SetSelectedTabs);
            _inspectionSummary = inspectionSummary;
        }
        /// <summary>
        /// Default constructor
        /// </summary>
        public ReportsTabViewModel() : base(NavigationContext.DesignContext(), "REPORTS")
        {
            if (IsInDesignMode)
            {

            }
        }
        #endregion Constructor

        public override void Initialise()
        {
            InitialiseTabItems();
        }
        public override void Refresh(VesselInspectionItemViewModel parameter)
        {
            RefreshTabs();
        }

        /// <summary>
        /// This method will select Executive summary based on view mode
        /// </summary>
        /// <param name="obj">bool obj if true select Reports summary</param>
        private void SetSelectedTabs(bool obj)
        {
            // This tab is selected first so that the chosen sub-tab is visible; TabItems must
            // already exist, so the message should only arrive after Initialise.
            if (!IsSelected)
                IsSelected = true;

            // True selects the reports summary sub-tab and false selects the executive summary
            // sub-tab; no other sub-tab is deselected here.
            if (obj)
            {
                foreach (var item in TabItems)
                {
                    // Matching uses the simple type name, so only a sub-tab whose runtime type has
                    // exactly that name is selected.
                    if (item.GetType().Name == typeof(ReportsSummaryTabViewModel).Name)
                    {
                        if (!item.IsSelected)
                        {
                            item.IsSelected = true;
                        }
                    }
                }
            }
            else
            {
                foreach (var item in TabItems)
                {
                    if (item.GetType().Name == typeof(ExecutiveSummaryTabViewModel).Name)
                    {
                        if (!item.IsSelected)
                        {
                            item.IsSelected = true;
                        }
                    }
                }
            }
        }

        #region Private methods

        private void RefreshTabs()
        {
            if (TabItems != null)
            {
                // Passes the Parameter property rather than the argument given to Refresh.
                TabItems.Refresh(Parameter);
            }
        }

        /// <summary>
        /// Initialise Sub-tabs under Reports tab
        /// </summary>
        private void InitialiseTabItems()
        {
            // The guard keeps the existing sub-tabs on repeated Initialise calls.
            // IsVesselInManagement is copied into each sub-tab only here, so a later change on
            // this tab does not reach them.
            if (_tabItems == null)
            {
                TabItems = new TabCollectionViewModel(NavigationContext, new ReportsSummaryTabViewModel(NavigationContext, _inspectionSummary)
                {
                    IsVesselInManagement = this.IsVesselInManagement
                }, new ExecutiveSummaryTabViewModel(NavigationContext, _inspectionSummary)
                {
                    IsVesselInManagement = this.IsVesselInManagement
                }
                , new PhotographsTabViewModel(NavigationContext)
                {
                    IsVesselInManagement = this.IsVesselInManagement
                });
            }
        }
        public override void Cleanup()
        {
            // Unregistering first stops a late message from walking TabItems after it is cleared
            // below.
            Messenger.Default.Unregister<bool>(this, "SetSelectedTabToken", SetSelectedTabs);

            if (_tabItems != null)
            {
                _tabItems.Cleanup();
                _tabItems = null;
            }

            base.Cleanup();
        }
        #endregion Private methods
    }
}
