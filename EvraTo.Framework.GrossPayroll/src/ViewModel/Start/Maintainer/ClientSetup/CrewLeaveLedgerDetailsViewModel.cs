/*
 * Holds the expandable panel state for a crew member's leave ledger. RefreshList swaps in a new
 * ledger collection for the given crew id after cleaning up the previous one, and the cancel
 * command collapses the panel.
 */
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.ClientSetup
{
    public class CrewLeaveLedgerDetailsViewModel : BaseNavigationViewModel
    {
        #region Fields
        private bool _isExpanded;
        private ClientLeaveLedgerCollectionViewModel _leaveLedgerCollection;
        private RelayCommand _cancelCommand;
        #endregion

        #region Properties
        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                Set(() => IsExpanded, ref _isExpanded, value);
            }
        }

        public ClientLeaveLedgerCollectionViewModel LeaveLedgerCollection
        {
            get
            {
                return _leaveLedgerCollection;
            }
            set
            {
                Set(() => LeaveLedgerCollection, ref _leaveLedgerCollection, value);
            }
        }

        /// <summary>
        /// COMMANDS
        /// </summary>
        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel)); }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Only the navigation context is supplied; the other base arguments are empty strings or
        /// null.
        /// </summary>
        public CrewLeaveLedgerDetailsViewModel(INavigationContext navigationContext) : base(string.Empty, string.Empty, navigationContext, null)
        {

        }
        #endregion

        #region Methods
        /// <summary>
        /// Cancel only collapses the panel; the loaded collection is kept.
        /// </summary>
        protected void Cancel()
        {
            IsExpanded = false;
        }
        /// <summary>
        /// Calling this again with another crew id replaces the collection. The old one is cleaned
        /// up first, and the new one is built with this view model's navigation context and that
        /// id.
        /// </summary>
        public void RefreshList(string crewId)
        {
            if(LeaveLedgerCollection != null)
            {
                LeaveLedgerCollection.Cleanup();
                LeaveLedgerCollection = null;
            }
            LeaveLedgerCollection = new ClientLeaveLedgerCollectionViewModel(NavigationContext, crewId);
        }
        /// <summary>
        /// Collapses the panel and drops the cached command, so a new one is built on next access.
        /// It then cleans up the ledger collection before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            IsExpanded = false;
            if(_cancelCommand != null)
            {
                _cancelCommand = null;
            }
            if(_leaveLedgerCollection != null)
            {
                _leaveLedgerCollection.Cleanup();
                _leaveLedgerCollection = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
