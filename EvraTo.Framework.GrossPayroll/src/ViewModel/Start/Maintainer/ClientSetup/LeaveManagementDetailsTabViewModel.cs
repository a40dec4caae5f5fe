/*
 * Drives the leave liability management tab of the client setup screen, pairing a paged crew leave
 * summary list with a ledger details panel for one crew member. Initialise must run before
 * Refresh, which uses CrewLeaveSummaryCollection without a null check. Refresh copies the client
 * identifier, IncludeAllCrew flag and client name from the selected client setup into the
 * collection and reloads it. It also subscribes RaiseCommandChanges to OnRefreshComplete so the
 * refresh command re-evaluates once loading ends. The refresh command is enabled only while the
 * collection is not busy, and opening ledger details expands the panel and loads it for the
 * selected crew's CrwId.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.ClientSetup
{
    /// <summary>
    /// Represent View Model object for LeaveManagementDetailsTabScreen
    /// </summary>
    public class LeaveManagementDetailsTabViewModel : TabItemViewModel<ClientSetUpResponseViewModel>
    {
        #region Private properties

        /// <summary>
        /// Summary list created in Initialise and filtered by Refresh.
        /// </summary>
        private LeaveManagementDetailsCollectionViewModel _crewLeaveSummaryCollection;
        /// <summary>
        /// Ledger panel created by the first Refresh and collapsed whenever the summary is
        /// reloaded.
        /// </summary>
        private CrewLeaveLedgerDetailsViewModel _leaveLedgerDetails;
        private string _exportFileName;
        private RelayCommand _refreshDetailsCommand;
        private RelayCommand _openLedgerDetailsCommand;
        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets CrewLeaveSummaryCollection.
        /// </summary>
        public LeaveManagementDetailsCollectionViewModel CrewLeaveSummaryCollection
        {
            get
            {
                return _crewLeaveSummaryCollection;
            }
            set
            {
                Set(() => CrewLeaveSummaryCollection, ref _crewLeaveSummaryCollection, value);
            }
        }

        /// <summary>
        /// Gets or sets LeaveLedgerDetails.
        /// </summary>
        public CrewLeaveLedgerDetailsViewModel LeaveLedgerDetails
        {
            get
            {
                return _leaveLedgerDetails;
            }
            set
            {
                // Stored without raising a change notification, unlike the other settable
                // properties.
                _leaveLedgerDetails = value;
            }
        }

        /// <summary>
        /// Gets or sets File name
        /// </summary>
        public string ExportFileName
        {
            get
            {
                return _exportFileName;
            }
            set
            {
                Set(() => ExportFileName, ref _exportFileName, value);
            }
        }

        /// <summary>
        /// Gets the Refresh Details Command.
        /// </summary>
        public RelayCommand RefreshDetailsCommand
        {
            get
            {
                return _refreshDetailsCommand ?? (_refreshDetailsCommand = new RelayCommand(RefreshDetails, CanRefreshDetails));
            }
        }

        /// <summary>
        /// Gets command to open ledger details
        /// </summary>
        public RelayCommand OpenLedgerDetailsCommand
        {
            get
            {
                return _openLedgerDetailsCommand ?? (_openLedgerDetailsCommand = new RelayCommand(OpenLedgerDetails));
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="LeaveManagementDetailsTabViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public LeaveManagementDetailsTabViewModel(INavigationContext context) : base(context, "LEAVE LIABILITY MANAGEMENT", false)
        { }

        public override void Initialise()
        {
            // Created ahead of base.Initialise so the collection exists before any Refresh.
            CrewLeaveSummaryCollection = new LeaveManagementDetailsCollectionViewModel(NavigationContext);
            base.Initialise();
        }
        #endregion

        #region Events

        /// <summary>
        /// Refreshes with the specified parameter.
        /// </summary>
        /// <param name="parameter">The client setup Response Model</param>
        public override void Refresh(ClientSetUpResponseViewModel parameter)
        {
            // A null parameter or blank client identifier leaves the collection untouched, but the
            // ledger panel is still prepared and the base refresh still runs.
            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.ClientIdentifier))
            {
                // IncludeAllCrew is passed in the direct-employment position. This call must
                // precede Refresh so the reload uses the new client.
                CrewLeaveSummaryCollection.SetRequestProperties(parameter.ClientIdentifier, parameter.IncludeAllCrew, parameter.ClientName);
                CrewLeaveSummaryCollection.Refresh();
                CrewLeaveSummaryCollection.OnRefreshComplete += RaiseCommandChanges;
            }

            // An existing panel is collapsed so no ledger stays open across a reload. The panel
            // itself is created only when none exists yet.
            if (LeaveLedgerDetails != null)
            {
                LeaveLedgerDetails.IsExpanded = false;
            }

            if (LeaveLedgerDetails == null)
            {
                LeaveLedgerDetails = new CrewLeaveLedgerDetailsViewModel(NavigationContext); 
            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// Refreshes the Details.
        /// </summary>
        public void RefreshDetails()
        {
            if (CrewLeaveSummaryCollection != null)
            {
                // Reloads with the client already set by Refresh. Raising the command change
                // straight away lets the button pick up the busy state.
                CrewLeaveSummaryCollection.Refresh();
                RaiseCommandChanges();
            }

            if (LeaveLedgerDetails != null)
            {
                LeaveLedgerDetails.IsExpanded = false;
            }
        }

        /// <summary>
        /// Opens the ledger details for the selected crew.
        /// </summary>
        public void OpenLedgerDetails()
        {
            // Needs the panel, the collection and a selected row; otherwise nothing happens.
            if(LeaveLedgerDetails != null && CrewLeaveSummaryCollection != null && CrewLeaveSummaryCollection.SelectedItem != null)
            {
                LeaveLedgerDetails.IsExpanded = true;
                // The panel is expanded before its list is loaded for the selected crew's CrwId.
                LeaveLedgerDetails.RefreshList(CrewLeaveSummaryCollection.SelectedItem.CrwId);
            }
        }

        /// <summary>
        /// Function for Check if Can Refresh Details.
        /// </summary>
        /// <returns>Returns boolean flag for Can Refresh command.</returns>
        public bool CanRefreshDetails()
        {
            // Returns false without a collection, so the button stays disabled before Initialise
            // and after Cleanup.
            if (CrewLeaveSummaryCollection != null)
            {
                return !CrewLeaveSummaryCollection.IsBusy;
            }
            return false;
        }

        /// <summary>
        /// Raises the can-execute change of the refresh command.
        /// </summary>
        public void RaiseCommandChanges()
        {
            // Checks the backing field so the command is not created just to raise the
            // notification.
            if (_refreshDetailsCommand != null)
            {
                RefreshDetailsCommand.RaiseCanExecuteChanged();
            }
        }

       
        #endregion

        #region Clean up

        /// <summary>
        /// Cleanup the Viewmodel Resources
        /// </summary>
        public override void Cleanup()
        {
            if (_crewLeaveSummaryCollection != null)
            {
                // The collection is cleaned up before the reference is dropped.
                _crewLeaveSummaryCollection.Cleanup();
                _crewLeaveSummaryCollection = null;
            }

            if (_refreshDetailsCommand != null)
            {
                _refreshDetailsCommand = null;
            }

            if (_openLedgerDetailsCommand != null)
            {
                _openLedgerDetailsCommand = null;
            }

            if(CrewLeaveSummaryCollection !=null)
            {
                CrewLeaveSummaryCollection.OnRefreshComplete -= RaiseCommandChanges;
            }

            if(LeaveLedgerDetails !=null)
            {
                // The ledger panel is cleaned up, but its reference is kept.
                LeaveLedgerDetails.Cleanup();
            }

            // Base cleanup runs last, after the child view models are cleaned up.
            base.Cleanup();
        }
        #endregion
    }
}
