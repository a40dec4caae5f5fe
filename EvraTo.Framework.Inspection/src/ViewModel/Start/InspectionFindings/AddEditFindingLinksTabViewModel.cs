/*
 * Backs the links tab of the finding dialog, which holds five expander view models (requisition,
 * defect, work order, drill campaign, technical circular) for one finding. The constructor builds
 * the expanders, refreshes the requisition and defect ones, and computes LinkCount. Each expander
 * receives SetTotalCount as a callback so it can trigger a recount. A messenger message under the
 * token "RefreshLinkedListing" re-runs the refresh from elsewhere. The owning dialog calls
 * UpdateCorrectiveActionLinksCount when corrective actions change, SaveLinksData during its save,
 * and Cleanup when closing; Cleanup is what removes the messenger registration.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DrillCampaignMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Inspection.ViewModel.Start.Findings;
using EvraTo.Framework.Inspection.ViewModel.Start.InspectionFindings.Links;

namespace EvraTo.Framework.Inspection.ViewModel.Start.InspectionFindings
{
    public class AddEditFindingLinksTabViewModel : TabItemViewModel<FindingsDialogParameters>
    {
        #region Fields
        /// <summary>
        /// Callback from the owner. It is passed on to the requisition and defect expanders,
        /// invoked after a messenger refresh so the owner can re-evaluate its commands, and nulled
        /// in Cleanup.
        /// </summary>
        private Action _raiseCommandChanges;
        /// <summary>
        /// Callback from the owner that takes a corrective action row id.
        /// NavigateCorrectiveActionsTab forwards to it, and the dialog uses it to select that row
        /// in the corrective actions tab.
        /// </summary>
        private Action<Guid> _onSelectActionTab;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the link count.
        /// </summary>
        /// <value>
        /// The link count.
        /// </value>
        public int LinkCount
        {
            get { return _linkCount; }
            set { Set(() => LinkCount, ref _linkCount, value); }
        }
        /// <summary>
        /// Backing value for LinkCount, rebuilt from zero by SetTotalCount.
        /// </summary>
        private int _linkCount;
        /// <summary>
        /// Gets or sets the requisition expander.
        /// </summary>
        /// <value>
        /// The requisition expander.
        /// </value>
        public RequisitionExpanderViewModel RequisitionExpander
        {
            get { return _requisitionExpander; }
            set { Set(() => RequisitionExpander, ref _requisitionExpander, value); }
        }
        private RequisitionExpanderViewModel _requisitionExpander;

        /// <summary>
        /// Gets or sets the defect expander.
        /// </summary>
        /// <value>
        /// The defect expander.
        /// </value>
        public DefectExpanderViewModel DefectExpander
        {
            get { return _defectExpander; }
            set { Set(() => DefectExpander, ref _defectExpander, value); }
        }
        private DefectExpanderViewModel _defectExpander;

        /// <summary>
        /// Gets or sets the work order expander.
        /// </summary>
        /// <value>
        /// The work order expander.
        /// </value>
        public WorkOrderExpanderViewModel WorkOrderExpander
        {
            get { return _workOrderExpander; }
            set { Set(() => WorkOrderExpander, ref _workOrderExpander, value); }
        }
        private WorkOrderExpanderViewModel _workOrderExpander;

        /// <summary>
        /// Gets or sets the drill campaign expander.
        /// </summary>
        /// <value>
        /// The drill campaign expander.
        /// </value>
        public DrillCampaignExpanderViewModel DrillCampaignExpander
        {
            get { return _drillCampaignExpander; }
            set { Set(() => DrillCampaignExpander, ref _drillCampaignExpander, value); }
        }
        private DrillCampaignExpanderViewModel _drillCampaignExpander;

        /// <summary>
        /// Gets or sets the technical circular expander.
        /// </summary>
        /// <value>
        /// The technical circular expander.
        /// </value>
        public TechnicalCircularExpanderViewModel TechnicalCircularExpander
        {
            get { return _technicalCircularExpander; }
            set { Set(() => TechnicalCircularExpander, ref _technicalCircularExpander, value); }
        }
        private TechnicalCircularExpanderViewModel _technicalCircularExpander;
        #endregion

        #region Commands
        /// <summary>
        /// Gets the navigate corrective actions tab command.
        /// </summary>
        /// <value>
        /// The navigate corrective actions tab command.
        /// </value>
        public RelayCommand<Guid> NavigateCorrectiveActionsTabCommand
        {
            // Created lazily on first read; the Guid argument is the corrective action row
            // identifier handed to the owner's callback.
            get { return _navigateCorrectiveActionsTabCommand ?? (_navigateCorrectiveActionsTabCommand = new RelayCommand<Guid>(NavigateCorrectiveActionsTab)); }
        }
        private RelayCommand<Guid> _navigateCorrectiveActionsTabCommand;
        /// <summary>
        /// Gets the UnLinkCommnd command.
        /// </summary>
        /// <value>
        /// The UnLinkCommnd command.
        /// </value>
        public RelayCommand UnLinkCommnd
        {
            // Created lazily; executing it only shows an alert that points the user to the
            // corrective actions tab, and it changes no data.
            get { return _unLinkCommand ?? (_unLinkCommand = new RelayCommand(Unlinks)); }
        }
        private RelayCommand _unLinkCommand;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AddEditFindingLinksTabViewModel"/> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="raiseCommandChanges">The raise command changes.</param>
        /// <param name="onSelectActionTab">The on select action tab.</param>
        public AddEditFindingLinksTabViewModel(INavigationContext navigationContext, FindingsDialogParameters parameter, Action raiseCommandChanges, Action<Guid> onSelectActionTab)
            : base(navigationContext, "LINKS", true, false)
        {
            // Parameter must be set before GetInitialData, because the expanders are constructed
            // with it and SetTotalCount reads its Linked collections.
            Parameter = parameter;
            _raiseCommandChanges = raiseCommandChanges;
            _onSelectActionTab = onSelectActionTab;
            GetInitialData();
            // Registered after the initial load, so RefreshTabs cannot run before the expanders
            // exist; Cleanup removes this registration.
            Messenger.Default.Register<bool>(this, "RefreshLinkedListing", RefreshTabs);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Refreshes the tabs.
        /// </summary>
        private void RefreshTabs(bool obj)
        {
            // The bool payload is ignored: any message under the token refreshes the requisition
            // and defect expanders, then calls the owner's command refresh, then the finding's
            // save callback, each only if present.
            RefreshExpanders();
            if (_raiseCommandChanges != null)
            {
                _raiseCommandChanges();
            }
            if (Parameter != null && Parameter.OnSaveAction != null)
            {
                Parameter.OnSaveAction();
            }
        }
        /// <summary>
        /// Gets the initial data.
        /// </summary>
        private void GetInitialData()
        {
            // Order matters: the expanders must exist before they can be refreshed, and the count
            // is taken after the refresh calls have been made.
            InitialiseExpanders();
            RefreshExpanders();
            SetTotalCount();
        }

        /// <summary>
        /// Unlinks this instance.
        /// </summary>
        private void Unlinks()
        {
            VMService.DialogService.Alert("Item is linked to Corrective actions. Kindly unlink from Corrective actions tab.");
        }

        /// <summary>
        /// Initialises the expanders.
        /// </summary>
        private void InitialiseExpanders()
        {
            if (_requisitionExpander == null)
            {
                // Each expander is created only if absent, so a second call keeps the existing
                // instances. Only the requisition expander is assigned through its property, which
                // raises a change notification; the other four are written straight to their
                // backing fields.
                RequisitionExpander = new RequisitionExpanderViewModel(NavigationContext, Parameter, _raiseCommandChanges, SetTotalCount);
            }
            if (_defectExpander == null)
            {
                _defectExpander = new DefectExpanderViewModel(NavigationContext, Parameter, _raiseCommandChanges, SetTotalCount);
            }
            if (_workOrderExpander == null)
            {
                // The work order, drill campaign and technical circular expanders take the count
                // callback before the parameter and get no command-change callback.
                _workOrderExpander = new WorkOrderExpanderViewModel(NavigationContext, SetTotalCount, Parameter);
            }
            if (_drillCampaignExpander == null)
            {
                _drillCampaignExpander = new DrillCampaignExpanderViewModel(NavigationContext, SetTotalCount, Parameter);
            }
            if (_technicalCircularExpander == null)
            {
                _technicalCircularExpander = new TechnicalCircularExpanderViewModel(NavigationContext, SetTotalCount, Parameter);
            }
        }

        /// <summary>
        /// Sets the total count.
        /// </summary>
        private void SetTotalCount()
        {
            // Starts from zero and adds each source. Every += goes through the property setter, so
            // intermediate totals are notified as well. Example: 2 orders of which 1 is deleted, 3
            // live defects, 1 defect corrective action and 4 LinkedWorkOrder entries give 1 + 3 +
            // 1 + 4 = 9.
            LinkCount = 0;

            if (_requisitionExpander != null && _requisitionExpander.Orders != null)
            {
                LinkCount += _requisitionExpander.Orders.Count(x => !x.IsDeleted);
            }

            if (_defectExpander != null)
            {
                if (_defectExpander.DefectList != null) LinkCount += _defectExpander.DefectList.Count(x => !x.IsDeleted);
                // Corrective action entries are counted without an IsDeleted filter, unlike orders
                // and defects.
                if (_defectExpander.DefectCorrectiveActionList != null) LinkCount += _defectExpander.DefectCorrectiveActionList.Count();
            }

            if (Parameter != null)
            {
                // The Linked collections on the shared parameter are added in full, and a null or
                // empty one adds nothing. Work orders, drills and technical circulars are counted
                // only from these collections, not from their expanders.
                if (Parameter.LinkedDefects != null && Parameter.LinkedDefects.Any())
                {
                    LinkCount += Parameter.LinkedDefects.Count;
                }
            }

            if (Parameter != null)
            {
                if (Parameter.LinkedRequisition != null && Parameter.LinkedRequisition.Any())
                {
                    LinkCount += Parameter.LinkedRequisition.Count;
                }
            }

            if (Parameter != null)
            {
                if (Parameter.LinkedWorkOrder != null && Parameter.LinkedWorkOrder.Any())
                {
                    LinkCount += Parameter.LinkedWorkOrder.Count;
                }
            }

            if (Parameter != null)
            {
                if (Parameter.LinkedDrills != null && Parameter.LinkedDrills.Any())
                {
                    LinkCount += Parameter.LinkedDrills.Count;
                }
            }

            if (Parameter != null)
            {
                if (Parameter.LinkedTechnicalCircular != null && Parameter.LinkedTechnicalCircular.Any())
                {
                    LinkCount += Parameter.LinkedTechnicalCircular.Count;
                }
            }
        }

        /// <summary>
        /// Refreshes the expanders.
        /// </summary>
        private void RefreshExpanders()
        {
            // Only the requisition and defect expanders are refreshed; the other three are left as
            // they are.
            RefreshOrders();
            RefreshDefects();
        }

        /// <summary>
        /// Refreshes the orders.
        /// </summary>
        private void RefreshOrders()
        {
            if (_requisitionExpander != null)
            {
                RequisitionExpander.Refresh(true);
            }
        }

        /// <summary>
        /// Refreshes the defects.
        /// </summary>
        private void RefreshDefects()
        {
            if (_defectExpander != null)
            {
                DefectExpander.Refresh(true);
            }
        }
        /// <summary>
        /// Navigates the corrective actions tab.
        /// </summary>
        /// <param name="id">The identifier.</param>
        private void NavigateCorrectiveActionsTab(Guid id)
        {
            if (_onSelectActionTab != null)
            {
                // Forwards the row id. After Cleanup the callback is null and the command does
                // nothing.
                _onSelectActionTab(id);
            }
        }
        /// <summary>
        /// Updates the corrective action links count.
        /// </summary>
        public void UpdateCorrectiveActionLinksCount()
        {
            // Called by the owner after corrective actions change. Each existing expander gets
            // OnRefreshComplete in the order defect, requisition, work order, drill campaign,
            // technical circular.
            if (_defectExpander != null)
            {
                _defectExpander.OnRefreshComplete();
            }
            if (_requisitionExpander != null)
            {
                _requisitionExpander.OnRefreshComplete();
            }
            if (_workOrderExpander != null)
            {
                _workOrderExpander.OnRefreshComplete();
            }
            if (_drillCampaignExpander != null)
            {
                _drillCampaignExpander.OnRefreshComplete();
            }
            if (_technicalCircularExpander != null)
            {
                _technicalCircularExpander.OnRefreshComplete();
            }
        }
        /// <summary>
        /// Saves the links data.
        /// </summary>
        /// <param name="findingId">The finding identifier.</param>
        /// <returns></returns>
        public async Task SaveLinksData(string findingId)
        {
            // Only the defect and requisition expanders persist data. They are awaited one after
            // the other, so the requisition save starts after the defect save completes, and an
            // exception from either reaches the caller.
            if (_defectExpander != null)
            {
                await _defectExpander.SaveLinksData(findingId);
            }
            if (_requisitionExpander != null)
            {
                await _requisitionExpander.SaveLinksData(findingId);
            }
        }
        /// <summary>
        /// Cleans up.
        /// </summary>
        public override void Cleanup()
        {
            // Unregistered first so no message reaches RefreshTabs while the expanders below are
            // torn down. Commands and callbacks are then dropped, and each expander is cleaned up
            // and nulled before base.Cleanup runs.
            Messenger.Default.Unregister<bool>(this, "RefreshLinkedListing", RefreshTabs);
            _raiseCommandChanges = null;
            _onSelectActionTab = null;
            _navigateCorrectiveActionsTabCommand = null;
            _unLinkCommand = null;
            if (_requisitionExpander != null)
            {
                _requisitionExpander.Cleanup();
                _requisitionExpander = null;
            }
            if (_defectExpander != null)
            {
                _defectExpander.Cleanup();
                _defectExpander = null;
            }
            if (_workOrderExpander != null)
            {
                _workOrderExpander.Cleanup();
                _workOrderExpander = null;
            }
            if (_drillCampaignExpander != null)
            {
                _drillCampaignExpander.Cleanup();
                _drillCampaignExpander = null;
            }
            if (_technicalCircularExpander != null)
            {
                _technicalCircularExpander.Cleanup();
                _technicalCircularExpander = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
