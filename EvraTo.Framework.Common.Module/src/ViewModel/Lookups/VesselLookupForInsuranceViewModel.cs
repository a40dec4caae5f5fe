/*
 * Full vessel lookup dialog for insurance in which the filters, vessel name and status types, live
 * on the preview list. This view model only connects the commands to that list. Refresh reads an
 * optional dictionary with the quick-search text and the caller's callback. Search refreshes the
 * list with its own filter state, and Select passes the selected vessel to the callback and
 * closes. Any property or selection change on the list re-evaluates both commands through
 * OnPropertyOrSelectedItemChange.
 */
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class VesselLookupForInsuranceViewModel : BaseNavigationViewModel
    {
        #region Properties
        private VesselLookupForInsurancePreviewViewModel _vesselList;
        /// <summary>
        /// Caller's callback, filled from the "Action" entry in Refresh and cleared by Cleanup.
        /// </summary>
        public Action<VesselDetailsResponseViewModel> _onSelectedVesselChange;
        public VesselLookupForInsurancePreviewViewModel VesselList
        {
            get { return _vesselList; }
            set { Set(() => VesselList, ref _vesselList, value); }
        }

        #endregion
        #region Commands
        private GalaSoft.MvvmLight.Command.RelayCommand _searchCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Search, CanSearch)); }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _selectCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand SelectCommand
        {
            get { return _selectCommand ?? (_selectCommand = new GalaSoft.MvvmLight.Command.RelayCommand(OnSelected, CanSelect)); }
        }
        #endregion

        #region Constructors
        public VesselLookupForInsuranceViewModel()
            : base("Vessel Lookup", "Vessel Lookup", (BaseIconViewModel)null)
        {
            // Only the design-time path creates the list here; at run time Initialise creates it
            // and subscribes to it.
            if (IsInDesignMode)
            {
                VesselList = new VesselLookupForInsurancePreviewViewModel();
            }
        }

        #endregion
        #region Methods
        protected override void Initialise()
        {
            VesselList = new VesselLookupForInsurancePreviewViewModel();
            VesselList.OnPropertyOrSelectedItemChange += OnPropertyOrSelectedItemChange;
        }

        /// <summary>
        /// Event store parameter
        /// </summary>
        /// <param name="parameter"></param>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // Anything other than a Dictionary<string, object> is ignored; a dictionary with
                // neither key still re-evaluates the commands.
                var aparams = parameter as Dictionary<string, object>;
                if (aparams != null)
                {
                    if (aparams.ContainsKey("CurrentTextSearch"))
                    {
                        // Fills in the name filter with the text from the quick search, so Search
                        // can be enabled at once; an entry that is not a string makes the cast
                        // throw InvalidCastException.
                        VesselList.VesselName = (string)aparams["CurrentTextSearch"];
                    }
                    if (aparams.ContainsKey("Action"))
                    {
                        // A value that is not an Action<VesselDetailsResponseViewModel> makes this
                        // cast throw; a null entry stores a null callback.
                        _onSelectedVesselChange = (Action<VesselDetailsResponseViewModel>)aparams["Action"];
                    }
                    RaiseCommandChanges();
                }
            }

        }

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

        private bool CanSearch()
        {
            // Enabled by non-whitespace name text or at least one selected status type: a blank
            // name with two statuses ticked gives true, and a blank name with none gives false.
            return VesselList != null &&
                   (!(string.IsNullOrWhiteSpace(VesselList.VesselName)) ||
                    (VesselList.StatusTypes != null && VesselList.StatusTypes.SelectedItemCount > 0)
                    );
        }

        private void Search()
        {
            // The list searches with its own VesselName and StatusTypes; nothing is copied from
            // this view model.
            VesselList.Refresh();
            RaiseCommandChanges();
        }

        /// <summary>
        /// A changed filter or row selection changes whether Search and Select can run.
        /// </summary>
        private void OnPropertyOrSelectedItemChange()
        {
            RaiseCommandChanges();
        }

        private bool CanSelect()
        {
            return VesselList != null && VesselList.SelectedItem != null;
        }

        private void OnSelected()
        {
            // The dialog closes whether or not a vessel was selected or a callback was given.
            if (CanSelect())
            {
                if (_onSelectedVesselChange != null)
                {
                    _onSelectedVesselChange(VesselList.SelectedItem);
                }
            }
            RaiseCommandChanges();
            Close();
        }

        public override void Cleanup()
        {
            if (VesselList != null)
            {
                // Removed before the list is cleaned up, so the list no longer holds this handler.
                VesselList.OnPropertyOrSelectedItemChange -= OnPropertyOrSelectedItemChange;
                VesselList.Cleanup();
                VesselList = null;
            }

            _onSelectedVesselChange = null;
            _searchCommand = null;
            _selectCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
