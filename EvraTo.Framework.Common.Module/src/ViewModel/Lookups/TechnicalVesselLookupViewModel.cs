/*
 * Backs a vessel lookup dialog that searches by vessel name and accounting company id and hands
 * the chosen vessel back to a caller-supplied callback. Refresh takes the callback from a
 * VesselLookupParameter, and Initialise creates the preview list and subscribes to its selection
 * changes. Search pushes the current criteria into the list and reloads it, and Select calls the
 * callback and closes the dialog. Changing either criterion re-evaluates the Search and Select
 * commands. Cleanup detaches the list and drops the callback and commands.
 */
using System;
using System.Linq;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class TechnicalVesselLookupViewModel : BaseNavigationViewModel
    {
        #region Property(ies)

        /// <summary>
        /// This is a public field rather than a notifying property: Refresh assigns it and Cleanup
        /// resets it to null.
        /// </summary>
        public Action<BaseScrollItem<TechnicalVesselListDetailViewModel>> OnSelectedVesselChange;
        private string _vesselName;

        // Sub ViewModel
        private TechnicalVesselLookupPreviewViewModel _vesselList;

        private string _accountingCompanyId;

        public string VesselName 
        {
            get
            {
                return _vesselName;
            }
            set
            {
                // Set returns true only when the value actually changes, so assigning the same
                // name again does not re-query the commands.
                if (Set(() => VesselName, ref _vesselName, value))
                {
                    OnVesselNameChanged();
                }
            }
        }

        public TechnicalVesselLookupPreviewViewModel VesselList
        {
            get
            {
                return _vesselList;
            }
            set
            {
                Set(() => VesselList, ref _vesselList, value);
            }
        }

        public string AccountingCompanyId
        {
            get
            {
                return _accountingCompanyId;
            }
            set
            {
                if (Set(() => AccountingCompanyId, ref _accountingCompanyId, value))
                {
                    OnAccountingCompanyIdChanged();
                }
            }
        }

        #endregion

        #region Command(s)

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                // The command is created lazily on first access; Cleanup nulls the field, so a
                // later access builds a new command.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        private RelayCommand _selectCommand;
        public RelayCommand SelectCommand
        {
            get
            {
                return _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect));
            }
        }

        #endregion

        public TechnicalVesselLookupViewModel() : base("Vessel Lookup", "Vessel Lookup dialog")
        {
        }

        /// <summary>
        /// The list is built with whatever name and company id are set at this moment, which may
        /// both be null; Search later replaces them through SetParameters.
        /// </summary>
        protected override void Initialise()
        {
            // Initialise the vessel list
            VesselList = new TechnicalVesselLookupPreviewViewModel(NavigationContext, VesselName, AccountingCompanyId);

            // Handle vessel selection
            VesselList.OnSelectedItemChange += OnSelectedItemChanged;
        }

        /// <summary>
        /// This runs after each criterion change, search and selection, so the Search and Select
        /// buttons follow CanSearch and CanSelect.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SelectCommand != null)
            {
                SelectCommand.RaiseCanExecuteChanged();
            }
            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Refresh here only reads the parameter; it does not start a search, so the list stays as
        /// Initialise created it until Search runs.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
        }

        private void ExtractParameters(object parameter)
        {
            // A parameter of any other type leaves the callback unset, so selecting then only
            // closes the dialog.
            var viewModelParameter = parameter as VesselLookupParameter;

            if (viewModelParameter != null)
            {
                OnSelectedVesselChange = viewModelParameter.SelectedVesselChange;
            }
        }

        private bool CanSearch()
        {
            // Either criterion is enough; whitespace-only values count as empty.
            return !string.IsNullOrWhiteSpace(VesselName) || !string.IsNullOrWhiteSpace(AccountingCompanyId);
        }

        private void Search()
        {
            // Without a list (before Initialise or after Cleanup) search does nothing beyond
            // refreshing command states.
            if (VesselList != null)
            {
                // The parameters are pushed before Refresh so the reload uses the values currently
                // entered.
                VesselList.SetParameters(VesselName, AccountingCompanyId);
                VesselList.Refresh();
            }

            // Command states are re-queried once the reload has been requested.
            RaiseCommandChanges();
        }

        private bool CanSelect()
        {
            // An empty result, or a list with nothing highlighted, keeps Select disabled.
            return VesselList != null && VesselList.SelectedItem != null;
        }

        private void OnSelected()
        {
            if (CanSelect() && OnSelectedVesselChange != null)
            {
                    // The callback receives the list's selected BaseScrollItem wrapper itself, not
                    // just the vessel detail inside it.
                    OnSelectedVesselChange(VesselList.SelectedItem);
            }

            RaiseCommandChanges();

            // Closing happens whether or not a vessel was returned.
            Close();
        }

        public override void Cleanup()
        {
            if (VesselList != null)
            {
                // The handler is detached before cleanup so the list holds no reference back to
                // this dialog.
                VesselList.OnSelectedItemChange -= OnSelectedItemChanged;
                VesselList.Cleanup();
                VesselList = null;
            }
            // Dropping the callback means a later Select cannot reach the consumer.
            OnSelectedVesselChange = null;

            // Nulling the command fields makes the lazy getters create fresh commands if they are
            // read again.
            _searchCommand = null;
            _selectCommand = null;
            base.Cleanup();
        }
        /// <summary>
        /// A change to either criterion can flip CanSearch, so both change handlers only refresh
        /// command states.
        /// </summary>
        private void OnVesselNameChanged()
        {
            RaiseCommandChanges();
        }

        private void OnAccountingCompanyIdChanged()
        {
            RaiseCommandChanges();
        }
    }
}
