/*
 * The dialog behind the multi-select crew input. Refresh takes a dictionary of the crew already
 * chosen ("SelectedCrews"), the report id ("ReportId") and the caller's callback ("Action"). The
 * chosen crew are copied into MappedCrewList. Search fills AvailableCrewList from the crewing
 * service by first name, last name or PCN. The add and remove commands hand the current selection
 * to MapSelectedItems on the other list. Save sends the mapped crew ids to the report maintainer
 * service. It then gives the callback the mapped list and the reply under "SelectedCrews" and
 * "Result", clears the dirty flag and closes. Selection changes in either list re-evaluate the
 * commands through RaiseCommandChanges.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.Reports.Input
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Contracts.Custom.Reporting;
    using EvraTo.Framework.Common.Model.ReportMaintainer;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Module.ViewModelBase.Reports.Data;

    public partial class ReportCrewMultiSelectDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set from the "Action" entry in Refresh. If it stays null, Save still runs but tells no
        /// caller.
        /// </summary>
        private Action<object> SelectedCrewChanged;
        private string _reportId;
        private string _firstName;
        private string _lastName;
        private string _pCN;
        private CrewMappingCollectionViewModel _availableCrewList;
        private CrewMappingCollectionViewModel _mappedCrewList;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        private RelayCommand _saveCommand;
        private RelayCommand<IEnumerable> _addCrewCommand;
        private RelayCommand<IEnumerable> _removeCrewCommand;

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

        public RelayCommand<IEnumerable> AddCrewCommand
        {
            get { return this._addCrewCommand ?? (this._addCrewCommand = new RelayCommand<IEnumerable>(this.AddCrew, this.CanAddCrew)); }
        }

        public RelayCommand<IEnumerable> RemoveCrewCommand
        {
            get { return this._removeCrewCommand ?? (this._removeCrewCommand = new RelayCommand<IEnumerable>(this.RemoveCrew, this.CanRemoveCrew)); }
        }



        /// <summary>
        /// async void because it runs straight from a command, so nothing awaits it. Cancellation
        /// is caught inside.
        /// </summary>
        private async void Search()
        {
            // The token of any earlier search is released before this call creates its own.
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();
            // Cleared before the call, so old rows never sit beside new ones. A cancelled or empty
            // search leaves the list empty.
            this.AvailableCrewList.Clear();
            List<ReportCrewControlResponse> result = null;
            // Blank fields go as null and the others are trimmed: "  Smith " is sent as "Smith",
            // and "   " as null.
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

            if (result != null && result.Any())
            {
                // Each result row is wrapped in a view model before it is added.
                this.AvailableCrewList.AddRange(result.Select(x => new ReportCrewControlResponseViewModel(x, this.NavigationContext, false)));
            }
        }

        private bool CanSearch()
        {
            // Search is enabled once any of the three fields has non-whitespace text.
            return !string.IsNullOrWhiteSpace(this.FirstName) || !string.IsNullOrWhiteSpace(this.LastName) || !string.IsNullOrWhiteSpace(this.PCN);
        }

        private void Clear()
        {
            this.FirstName = string.Empty;
            this.LastName = string.Empty;
            this.PCN = string.Empty;
            // Only the search side is reset. The mapped crew are kept.
            this.AvailableCrewList.Clear();
        }

        private async void Save()
        {
            await SaveCrewIds();
        }

        private async Task SaveCrewIds()
        {
            this.AddIsBusy();

            var cancelToken = this.CreateCurrentCancelationToken();

            // The ids come from the mapped list as it stands when Save is pressed.
            List<string> ids = this.MappedCrewList.Select(x => x.CrewId).ToList();
            string result = string.Empty;

            try
            {
                // With no mapped crew the service is not called and result stays empty. The
                // callback below still runs, so the input clears its Text and its value.
                if (ids != null && ids.Any())
                {
                    result = await this.VMService.DataService.ReportMaintainerService.SaveMultiSelectParameters(new SaveMultiSelectParametersRequest()
                    {
                        ParameterIds = ids,
                        RptId = this._reportId,
                    }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                // ignore error            
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (this.SelectedCrewChanged != null)
            {
                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add("SelectedCrews", this.MappedCrewList);
                param.Add("Result", result);
                // The callback receives this dialog's own MappedCrewList. The input copies its
                // items rather than keeping the collection.
                this.SelectedCrewChanged(param);
            }

            // The dirty flag is cleared before CloseAfterSave.
            this.ClearIsDirty();
            this.CloseAfterSave();
        }

        private bool CanSave()
        {
            // With an empty mapped list, Save is enabled only while the navigation context reports
            // unsaved changes.
            return (this.MappedCrewList != null && this.MappedCrewList.Any()) || (this.NavigationContext != null && this.NavigationContext.IsDirty);
        }

        private bool CanAddCrew(IEnumerable selectedCrew)
        {
            // The command argument is ignored. Enablement follows AvailableCrewList's own busy
            // state and selection.
            return this.AvailableCrewList != null && !this.AvailableCrewList.IsBusy && this.AvailableCrewList.SelectedItems != null && this.AvailableCrewList.SelectedItems.Any();
        }

        private void AddCrew(IEnumerable selectedCrew)
        {
            if (this.MappedCrewList != null)
            {
                // The selected available crew are passed to the mapped list's MapSelectedItems.
                this.MappedCrewList.MapSelectedItems(selectedCrew);
            }
        }

        private bool CanRemoveCrew(IEnumerable selectedCrew)
        {
            // Mirrors CanAddCrew, but reads the mapped list.
            return this.MappedCrewList != null && !this.MappedCrewList.IsBusy && this.MappedCrewList.SelectedItems != null && this.MappedCrewList.SelectedItems.Any();
        }

        private void RemoveCrew(IEnumerable selectedCrew)
        {
            if (this.AvailableCrewList != null)
            {
                // The direction is reversed: the mapped list's selection is passed to the
                // available list's MapSelectedItems.
                this.AvailableCrewList.MapSelectedItems(selectedCrew);
            }
        }

        protected override void Initialise()
        {
            this.AvailableCrewList = new CrewMappingCollectionViewModel(this.NavigationContext);
            this.MappedCrewList = new CrewMappingCollectionViewModel(this.NavigationContext);

            // These subscriptions make the add and remove commands re-check their CanExecute
            // whenever either list's selection changes.
            this.AvailableCrewList.OnSelectedItemsChanged += this.RaiseCommandChanges;
            this.MappedCrewList.OnSelectedItemsChanged += this.RaiseCommandChanges;
        }

        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> param = parameter as Dictionary<string, object>;
                SpecialisedObservableCollection<ReportCrewControlResponseViewModel> mappedCrews = param["SelectedCrews"] as SpecialisedObservableCollection<ReportCrewControlResponseViewModel>;
                // Kept for the save call.
                this._reportId = param["ReportId"].ToString();
                if (mappedCrews != null && mappedCrews.Any())
                {
                    // The items are copied into the dialog's list, so the caller's collection is
                    // not edited directly.
                    this.MappedCrewList.AddRange(mappedCrews);
                }

                this.SelectedCrewChanged = param["Action"] as Action<object>;
            }

            // The base refresh runs even when no parameter was given.
            base.Refresh(parameter);
        }

        /// <summary>
        /// Only commands that have already been created are notified.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (this._searchCommand != null)
            {
                this._searchCommand.RaiseCanExecuteChanged();
            }

            if (this._addCrewCommand != null)
            {
                this._addCrewCommand.RaiseCanExecuteChanged();
            }

            if (this._removeCrewCommand != null)
            {
                this._removeCrewCommand.RaiseCanExecuteChanged();
            }

            if (this._saveCommand != null)
            {
                this._saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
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

        public CrewMappingCollectionViewModel AvailableCrewList
        {
            get { return _availableCrewList; }
            set
            {
                _availableCrewList = value;
                RaisePropertyChanged(() => AvailableCrewList);
            }
        }

        public CrewMappingCollectionViewModel MappedCrewList
        {
            get { return _mappedCrewList; }
            set
            {
                _mappedCrewList = value;
                RaisePropertyChanged(() => MappedCrewList);
            }
        }
    }
}
