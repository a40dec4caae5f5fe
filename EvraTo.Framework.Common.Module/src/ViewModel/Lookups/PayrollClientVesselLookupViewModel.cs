/*
 * Drives the vessel lookup view opened from the client vessel control. Refresh reads the client
 * id, the timesheet flag and the callback from a parameter dictionary, and Initialise creates the
 * preview list that holds the results and the current selection. Search copies the current
 * criteria into that list and refreshes it. Select passes the list's selected vessel to the
 * callback and closes the view. Refresh must supply the callback before a selection is made,
 * because OnSelected calls it without a null check.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class PayrollClientVesselLookupViewModel : BaseNavigationViewModel
    {
        #region Variables
        /// <summary>
        /// Callback from the opener that receives the chosen vessel.
        /// </summary>
        private Action<ClientVesselLookupDetailViewModel> _onSelectedVesselChange;
        private bool _checkTimesheetApplicableFlag;
        private string _clientId;
        private PayrollClientVesselLookupPreviewViewModel _vesselList;
        private string _searchText;
        private RelayCommand _searchCommand;
        private RelayCommand _selectCommand;
        #endregion


        public PayrollClientVesselLookupPreviewViewModel VesselList
        {
            get { return _vesselList; }
            set { Set(() => VesselList, ref _vesselList, value); }
        }

        public string SearchText
        {
            get { return _searchText; }
            set
            {
                // Set returns true only when the value really changed, so command states are
                // rechecked only on real edits.
                if (Set(() => SearchText, ref _searchText, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public RelayCommand SearchCommand
        {
            get
            {
                // Created on first access. Cleanup sets it to null, so the next access builds a
                // new command.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        public RelayCommand SelectCommand
        {
            get
            {
                return _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect));
            }
        }
        #region Methods

        /// <summary>
        /// Closes the view whether or not a vessel was passed to the callback.
        /// </summary>
        private void OnSelected()
        {
            if (CanSelect())
            {
                _onSelectedVesselChange(VesselList.SelectedItem);
            }
            RaiseCommandChanges();
            Close();
        }

        private bool CanSelect()
        {
            return VesselList != null && VesselList.SelectedItem != null;
        }

        private bool CanSearch()
        {
            return VesselList != null;
        }

        /// <summary>
        /// Relies on VesselList existing, which CanSearch checks when this runs through the
        /// command. The client id, text and flag are copied before Refresh so the query uses the
        /// current values.
        /// </summary>
        private void Search()
        {
            if (VesselList.IsInitialLoad)
            {
                VesselList.IsInitialLoad = false;
            }
            VesselList.ClientId = _clientId;
            VesselList.SearchText = SearchText;
            VesselList.CheckTimesheetApplicableFlag = _checkTimesheetApplicableFlag;
            VesselList.Refresh();
            RaiseCommandChanges();
        }

        /// <summary>
        /// The list is created before base initialisation, and its OnSelectedItemChange event is
        /// routed to OnSelectedItemChanged.
        /// </summary>
        protected override void Initialise()
        {
            VesselList = new PayrollClientVesselLookupPreviewViewModel(NavigationContext);
            VesselList.OnSelectedItemChange += OnSelectedItemChanged;
            base.Initialise();
        }

        protected override void Refresh(object parameter)
        {
            // Any other parameter type is ignored. A dictionary missing one of the three keys
            // throws KeyNotFoundException, and a value of the wrong type, or a null flag, throws
            // on the cast.
            Dictionary<string, object> parameterList = parameter as Dictionary<string, object>;
            if (parameterList != null)
            {
                _clientId = (string)parameterList["ClientId"];
                _onSelectedVesselChange = (Action<ClientVesselLookupDetailViewModel>)parameterList["Action"];
                _checkTimesheetApplicableFlag = (bool)parameterList["CheckTimesheetApplicableFlag"];
            }
        }

        #endregion

        /// <summary>
        /// Only SelectCommand is refreshed here; reading it creates it if needed.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SelectCommand != null) SelectCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The list is cleaned up before it is released. The commands are nulled so they are
        /// rebuilt on their next access.
        /// </summary>
        public override void Cleanup()
        {
            if (_onSelectedVesselChange != null)
            {
                _onSelectedVesselChange = null;
            }

            if (VesselList != null)
            {
                VesselList.Cleanup();
                VesselList = null;
            }

            if (_searchCommand != null)
            {
                _searchCommand = null;
            }

            if (_selectCommand != null)
            {
                _selectCommand = null;
            }
            base.Cleanup();
        }
    }
}
