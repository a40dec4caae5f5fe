/*
 * Drives a vessel search dialog in which the user enters a company id, a vessel name or both,
 * searches, picks a vessel and confirms. Refresh takes the result callback and the company-id flag
 * from a navigation parameter dictionary; Search pushes the filters into the list view model,
 * which fetches and holds the matches. Property changes and list selection changes recheck the
 * commands, so Search needs at least one filter and Select needs a selected vessel. Selecting
 * passes the chosen item to the callback and closes the dialog, and Cleanup unhooks and releases
 * the list.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class CrewExpenseAllVesselLookupViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set from the CheckForVesselCoy parameter and handed to the list before each search;
        /// false when the key is missing.
        /// </summary>
        private bool _checkForVesselCoy;

        private string _accountingCompanyId;
        private string _vesselName;
        private VesselDetailsLookupPreviewViewModel _vesselList;

        /// <summary>
        /// Set from the SelectedVessel parameter; receives the list's selected vessel when the user
        /// confirms.
        /// </summary>
        public Action<object> OnSelectedVesselChange;

        #region Property

        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set
            {
                // Set returns true only when the value actually changed, so the command states are
                // rechecked only then.
                if (Set(() => AccountingCompanyId, ref _accountingCompanyId, value))
                {
                    this.RaiseCommandChanges();
                }
            }
        }
        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                if (Set(() => VesselName, ref _vesselName, value))
                {
                    this.RaiseCommandChanges();
                }
            }
        }
        public VesselDetailsLookupPreviewViewModel VesselList
        {
            get { return _vesselList; }
            set { Set(() => VesselList, ref _vesselList, value); }
        }

        #endregion

        #region Commands

        private GalaSoft.MvvmLight.Command.RelayCommand _searchCommand;

        public GalaSoft.MvvmLight.Command.RelayCommand SearchCommand
        {
            // Created on first access; CanSearch is asked again each time RaiseCommandChanges
            // runs.
            get { return _searchCommand ?? (_searchCommand = new GalaSoft.MvvmLight.Command.RelayCommand(this.Search, () => this.CanSearch())); }
        }
        private GalaSoft.MvvmLight.Command.RelayCommand _selectCommand;

        public GalaSoft.MvvmLight.Command.RelayCommand SelectCommand
        {
            get { return _selectCommand ?? (_selectCommand = new GalaSoft.MvvmLight.Command.RelayCommand(OnSelected, () => CanSelect())); }
        }
        #endregion
        public override void RaiseCommandChanges()
        {
            base.RaiseCommandChanges();
            if (this.SelectCommand != null)
            {
                this.SelectCommand.RaiseCanExecuteChanged();
            }
            if (this.SearchCommand != null)
            {
                this.SearchCommand.RaiseCanExecuteChanged();

            }
        }
        protected override void Initialise()
        {
            this.VesselList = new VesselDetailsLookupPreviewViewModel(this.NavigationContext);
            // Lets a selection in the list re-enable the Select command; Cleanup removes this
            // handler again.
            this.VesselList.OnSelectedItemChanged += OnSelectedItemChanged;
            base.Initialise();
        }
        protected override void Refresh(object parameter)
        {
            // A null parameter leaves the previous callback and flag unchanged.
            if (parameter != null)
            {
                var param = parameter as Dictionary<string, object>;

                // A missing key gives a null callback, and a value of any other delegate type also
                // becomes null through the as cast.
                OnSelectedVesselChange = param.ContainsKey("SelectedVessel") ? param["SelectedVessel"] as Action<object> : null;
                _checkForVesselCoy = param.ContainsKey("CheckForVesselCoy") && Convert.ToBoolean(param["CheckForVesselCoy"]);
            }
        }
        private bool CanSearch()
        {
            return !string.IsNullOrEmpty(this.VesselName) || !string.IsNullOrEmpty(this.AccountingCompanyId);
        }

        private async void Search()
        {
            if (this.VesselList != null)
            {
                // Earlier results are removed so the list shows only this search's matches.
                if (this.VesselList.Any())
                {
                    this.VesselList.Clear();
                }
                this.VesselList.VesselCoyId = this.AccountingCompanyId;
                this.VesselList.VesselName = this.VesselName;
                this.VesselList.CheckCoyId = this._checkForVesselCoy;
                var result = await this.VesselList.GetItems();
                // Cleanup may have run while the fetch was awaited, leaving the list null.
                if (this.VesselList == null)
                {
                    return;
                }
                if (result != null && result.Any())
                {
                    // Each match is wrapped in a view model before being added to the list.
                    this.VesselList.AddRange(result.Select(x => new VesselDetailsForLookupViewModel(x, this.NavigationContext, false)).ToList());

                }
                // Rechecks both commands now that the list contents have changed.
                this.RaiseCommandChanges();
            }
        }

        /// <summary>
        /// A vessel picked in the list enables Select.
        /// </summary>
        private void OnSelectedItemChanged(VesselDetailsForLookupViewModel vessel)
        {
            RaiseCommandChanges();
        }

        private bool CanSelect()
        {
            return this.VesselList != null && this.VesselList.SelectedItem != null;
        }

        private void OnSelected()
        {
            // The dialog closes even when nothing is selected or no callback was given.
            if (this.CanSelect())
            {
                if (OnSelectedVesselChange != null)
                {
                    OnSelectedVesselChange.Invoke(this.VesselList.SelectedItem);
                }
            }
            this.RaiseCommandChanges();
            this.Close();
        }

        public override void Cleanup()
        {
            if (this.VesselList != null)
            {
                // Unhooking before releasing the list stops it from keeping a reference back to
                // this dialog.
                this.VesselList.OnSelectedItemChanged -= OnSelectedItemChanged;
                this.VesselList.Cleanup();
                this.VesselList = null;

            }
            this.OnSelectedVesselChange = null;
            // Clearing the command fields means any later access builds fresh commands.
            this._searchCommand = null;
            this._selectCommand = null;
            base.Cleanup();
        }
    }
}
