/*
 * Backs a dialog for choosing one crew member for a report parameter. A search by fore name, last
 * name or crew number fills CrewList, and the user picks SelectedCrew from it. Save or clear then
 * sends a dictionary with CrewId, CrewName and SelectedItem keys to the callback taken in Refresh,
 * and closes the dialog. Refresh adds to the CrewList that Initialise creates, so it relies on
 * Initialise having run. Cleanup tears down the selection, the list and the commands.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.Reports.Input
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Contracts.Custom.Reporting;
    using EvraTo.Framework.Common.Model.ReportMaintainer;
    using EvraTo.Framework.Common.ViewModel;

    public partial class ReportCrewSingleSelectDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Callback to the report input that opened the dialog, set in Refresh; while it is null,
        /// Save and clear only close the dialog.
        /// </summary>
        private Action<object> SelectedCrewChanged;
        private string _reportId;
        private string _firstName;
        private string _lastName;
        private string _pCN;
        /// <summary>
        /// Rows from the latest search, plus the earlier selection added by Refresh.
        /// </summary>
        private SpecialisedObservableCollection<ReportCrewControlResponseViewModel> _crewList;
        private ReportCrewControlResponseViewModel _selectedCrew;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        private RelayCommand _saveCommand;
        private RelayCommand _clearSelectedItemsCommand;

        public RelayCommand SearchCommand
        {
            get { return this._searchCommand ?? (this._searchCommand = new RelayCommand(this.Search, this.CanSearch)); }
        }

        public RelayCommand ClearCommand
        {
            get { return this._clearCommand ?? (this._clearCommand = new RelayCommand(this.Clear)); }
        }

        public RelayCommand SaveCommand
        {
            get { return this._saveCommand ?? (this._saveCommand = new RelayCommand(this.Save, this.CanSave)); }
        }

        public RelayCommand ClearSelectedItemsCommand
        {
            get { return this._clearSelectedItemsCommand ?? (this._clearSelectedItemsCommand = new RelayCommand(this.ClearSelectedItems, this.CanClearSelectedItems)); }
        }

        /// <summary>
        /// Fire-and-forget handler, so anything thrown here other than cancellation is not seen by
        /// the command.
        /// </summary>
        private async void Search()
        {
            // Dropping the previous token before making a new one lets a newer search take over
            // from one still in flight.
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();
            this.CrewList.Clear();
            // If the call is cancelled the empty list stays and no rows are added.
            List<ReportCrewControlResponse> result = new List<ReportCrewControlResponse>();
            // Blank fields are sent as null and filled ones trimmed, so " Berg " is sent as "Berg"
            // and "  " as null.
            ReportCrewControlSearchRequest searchRequest = new ReportCrewControlSearchRequest()
            {
                ForeName = !string.IsNullOrWhiteSpace(this.FirstName) ? this.FirstName.Trim() : null,
                LastName = !string.IsNullOrWhiteSpace(this.LastName) ? this.LastName.Trim() : null,
                PCN = !string.IsNullOrWhiteSpace(this.PCN) ? this.PCN.Trim() : null,
            };
            this.AddIsBusy();
            try
            {
                result = await this.VMService.DataService.CrewingDataserviceAPI.GetReportControlCrewList(searchRequest, token);
            }
            catch (OperationCanceledException)
            {
                // ignore error
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Checked for null as well as empty, since the service call may return either.
            if (result != null && result.Any())
            {
                // Each response is wrapped in its own view model bound to this dialog's navigation
                // context.
                this.CrewList.AddRange(result.Select(x => new ReportCrewControlResponseViewModel(x, this.NavigationContext, false)));
            }
        }

        private bool CanSearch()
        {
            // Keeps search disabled until a field holds more than whitespace; for example, a crew
            // number of "  " with both names blank disables it.
            return !string.IsNullOrWhiteSpace(this.FirstName) || !string.IsNullOrWhiteSpace(this.LastName) || !string.IsNullOrWhiteSpace(this.PCN);
        }

        /// <summary>
        /// Resets only the search fields and rows; SelectedCrew and the caller's value stay as they
        /// are.
        /// </summary>
        private void Clear()
        {
            this.FirstName = string.Empty;
            this.LastName = string.Empty;
            this.PCN = string.Empty;
            this.CrewList.Clear();
        }

        /// <summary>
        /// A crew member must be picked before saving.
        /// </summary>
        private bool CanSave()
        {
            return this.SelectedCrew != null;
        }

        /// <summary>
        /// The selection can be cleared when the dialog was opened with a caller to tell.
        /// </summary>
        private bool CanClearSelectedItems()
        {
            return this.SelectedCrewChanged != null;
        }

        private void Save()
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            // Save relies on SelectedCrew being set.
            param.Add("CrewId", this.SelectedCrew.CrewId);
            // FullName becomes the caller's displayed text, while CrewId becomes the parameter
            // value.
            param.Add("CrewName", this.SelectedCrew.FullName);
            // The view model itself is passed back, so the next time the dialog opens it can show
            // this crew again.
            param.Add("SelectedItem", this.SelectedCrew);
            if (this.SelectedCrewChanged != null)
            {
                this.SelectedCrewChanged(param);
            }

            // Dirty state is reset first, so closing does not ask about unsaved changes.
            this.ClearIsDirty();
            this.CloseAfterSave();
        }

        /// <summary>
        /// Reports an empty choice to the caller instead of a crew, then closes the same way Save
        /// does.
        /// </summary>
        private void ClearSelectedItems()
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            // Null values make the caller clear its value and text.
            param.Add("CrewId", null);
            param.Add("CrewName", null);
            param.Add("SelectedItem", null);
            if (this.SelectedCrewChanged != null)
            {
                this.SelectedCrewChanged(param);
            }

            this.ClearIsDirty();
            this.CloseAfterSave();
        }

        protected override void Initialise()
        {
            // Created once here; Search, Clear and Refresh all use this instance and never replace
            // it.
            this.CrewList = new SpecialisedObservableCollection<ReportCrewControlResponseViewModel>(this.NavigationContext);
        }

        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // The parameter must be a dictionary holding both the Action and SelectedItem
                // keys, because the Dictionary indexer throws when a key is missing.
                Dictionary<string, object> param = parameter as Dictionary<string, object>;
                this.SelectedCrewChanged = param["Action"] as Action<object>;
                this.SelectedCrew = param["SelectedItem"] as ReportCrewControlResponseViewModel;

                if (this.SelectedCrew != null)
                {
                    // The earlier selection is put in the list so the selected item has a row to
                    // bind to.
                    this.CrewList.Add(this.SelectedCrew);
                }

                // Raised again after the list holds the item, so the view can select it.
                this.RaisePropertyChanged(() => this.SelectedCrew);
            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// The clear command has no CanExecute check, so it is not refreshed here.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (this._searchCommand != null)
            {
                this._searchCommand.RaiseCanExecuteChanged();
            }

            if (this._saveCommand != null)
            {
                this._saveCommand.RaiseCanExecuteChanged();
            }

            if (this._clearSelectedItemsCommand != null)
            {
                this._clearSelectedItemsCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            // Nulling the command fields means the property getters would build new commands if
            // they were read again.
            this._saveCommand = null;
            this._searchCommand = null;
            this._clearCommand = null;

            // The selected crew is cleaned up before the list, which may hold the same instance.
            if (this.SelectedCrew != null)
            {
                this.SelectedCrew.Cleanup();
                this.SelectedCrew = null;
            }

            if (this.CrewList != null)
            {
                this.CrewList.Cleanup();
                this.CrewList = null;
            }

            this._clearSelectedItemsCommand = null;
        }

        public string FirstName
        {
            get { return _firstName; }
            set
            {
                _firstName = value;
                RaisePropertyChanged(() => FirstName);
            }
        }

        public string LastName
        {
            get { return _lastName; }
            set
            {
                _lastName = value;
                RaisePropertyChanged(() => LastName);
            }
        }

        public string PCN
        {
            get { return _pCN; }
            set
            {
                _pCN = value;
                RaisePropertyChanged(() => PCN);
            }
        }

        public SpecialisedObservableCollection<ReportCrewControlResponseViewModel> CrewList
        {
            get { return _crewList; }
            set
            {
                _crewList = value;
                RaisePropertyChanged(() => CrewList);
            }
        }

        public ReportCrewControlResponseViewModel SelectedCrew
        {
            get { return _selectedCrew; }
            set
            {
                _selectedCrew = value;
                RaisePropertyChanged(() => SelectedCrew);
            }
        }
    }
}
