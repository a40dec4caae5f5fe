/*
 * Lets the user edit which client companies are mapped to a supplier company by moving lookups
 * between two lists and then saving the mapped set. RefreshAsync reads the company id and an
 * after-save callback, loads the current mapping, then loads the candidate clients. The candidates
 * must load second because any candidate already mapped is filtered out. The add and remove
 * commands move items between the lists and mark the dialog dirty, which enables Save. With a
 * company id, Save writes the mapped identifiers through the maintainer service; without one, it
 * hands the mapped lookups to the callback and closes.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Details
{
    public partial class CompanyClientsMappingDialogViewModel : BaseNavigationViewModel
    {
        private Action<object> _closeAction;
        /// <summary>
        /// Callback taken from the refresh parameters. Save invokes it with the mapped lookups when
        /// no company id is set, and with null after a successful service save.
        /// </summary>
        private Action<List<Lookup>> _onSave;
        /// <summary>
        /// Supplier company id. When it is blank, nothing is loaded or saved through the service,
        /// and the mapping only goes back through _onSave.
        /// </summary>
        private string _companyId;
                

        private SpecialisedObservableCollection<Lookup> _availableClientsList;
        private SpecialisedObservableCollection<Lookup> _mappedClientsList;
        private string _searchText;

        private RelayCommand<IEnumerable<object>> _addMappingClientCommand;
        private RelayCommand<IEnumerable<object>> _removeMappingClientCommand;
        private RelayCommand _saveCommand;
        private RelayCommand _searchCommand;

        #region Command Binding
        /// <summary>
        /// Commands are built lazily on first access. Cleanup nulls the fields, so a later access
        /// would build new ones.
        /// </summary>
        public RelayCommand<IEnumerable<object>> AddMappingClientCommand => _addMappingClientCommand ??
           (_addMappingClientCommand = new RelayCommand<IEnumerable<object>>(AddMappingService));

        public RelayCommand<IEnumerable<object>> RemoveMappingClientCommand => _removeMappingClientCommand ??
           (_removeMappingClientCommand = new RelayCommand<IEnumerable<object>>(RemoveMappingService));

        public RelayCommand SaveCommand => _saveCommand ??
           (_saveCommand = new RelayCommand(Save, CanSave));

        public RelayCommand SearchCommand => _searchCommand ??
            (_searchCommand = new RelayCommand(Search, CanSearch));

        #endregion

        private void ViewModel_Closed(object sender, EventArgs eventArgs)
        {
            if (_closeAction != null) _closeAction(this);
        }

        /// <summary>
        /// The mapping is saved once it has been changed.
        /// </summary>
        private bool CanSave()
        {
            return IsDirty;
        }

        private async void Save()
        {
            // Each load or save takes a newly created cancellation token from the base class. A
            // cancel surfaces as OperationCanceledException, which is swallowed below.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            UpdateResponse<bool> result = new UpdateResponse<bool>();
            try
            {
                if (!string.IsNullOrWhiteSpace(_companyId))
                {
                    result = await VMService.DataService.ShipsureMaintainerService.SaveCmpSupplierClientMapping(new CmpClientSupplierMappingRequest
                    {
                        SupplierCmpId = _companyId,
                        MappedClientList = MappedClientsList.Select(x => x.Identifier).ToList(),

                    }, token);
                }
                else
                {
                    if (_onSave != null)
                    {
                        // The callback receives a list copy of the mapped lookups, not the bound
                        // collection itself.
                        _onSave(MappedClientsList.ToList());
                    }
                    RemoveIsDirty();
                    CloseAfterSave();
                }
            }
            catch (OperationCanceledException)
            {
                // Ignore as this is triggered on user cancel
            }
            finally
            {
                RemoveIsBusy();
            }
            // Reached after the busy state is cleared. A null result, or one without
            // OperationSuccess, raises the error alert only when a company id was set, because the
            // callback path has already closed the dialog.
            if (result != null && result.OperationSuccess)
            {
                RemoveIsDirty();
                VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("{0} saved successfully", "Client Mapping"));
                if (_onSave != null)
                {
                    // The callback gets null here because the service has already persisted the
                    // mapping.
                    _onSave(null);
                }
                CloseAfterSave();
            }
            else if (!string.IsNullOrWhiteSpace(_companyId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("{0} save failed", "Client Mapping"));
            }
        }

        /// <summary>
        /// _mappedClients holds the loaded mapping sorted by Description. _allCompanyTypes holds
        /// the filtered candidate list that RemoveMappingService searches to restore a candidate's
        /// own lookup instance.
        /// </summary>
        private List<Lookup> _mappedClients;
        private List<Lookup> _allCompanyTypes;

        private async Task GenerateServiceData()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            List<Lookup> mappedClientList = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_companyId))
                    mappedClientList = await VMService.DataService.ShipsureMaintainerService.GetCompanyServiceAndClientsMapping(_companyId, token);                
            }
            catch (OperationCanceledException)
            {
                // Ignore as this is triggered on user cancel
            }
            finally
            {
                RemoveIsBusy();
            }
            // A new empty collection is assigned even when loading failed or no id was given, so
            // the add command always has a list to add into.
            MappedClientsList = new SpecialisedObservableCollection<Lookup>();
            if (mappedClientList != null)
            {
                _mappedClients = mappedClientList.OrderBy(x => x.Description).ToList();
                MappedClientsList.AddRange(_mappedClients);
            }
        }

        /// <summary>
        /// Moves the selected lookups into the mapped list and re-sorts only the available list.
        /// Example: with mapped [Alpha] and available [Beta, Delta, Gamma], selecting Delta gives
        /// mapped [Alpha, Delta] and available [Beta, Gamma]. OfType drops any selected item that
        /// is not a Lookup.
        /// </summary>
        private async void AddMappingService(IEnumerable<object> parameter)
        {
            if (parameter != null)
            {
                bool isAdd = true;
                var res = parameter.OfType<Lookup>().ToList();               

                if (isAdd)
                {
                    AddIsDirty();
                    foreach (var item in res)
                    {
                        MappedClientsList.Add(item);
                        AvailableClientsList.Remove(item);
                    }

                    // The sorted snapshot is taken before the collection is cleared; clearing
                    // first would leave nothing to re-add.
                    var sortAvailableClientsList = AvailableClientsList.OrderBy(x => x.Description).ToList();
                    if (AvailableClientsList != null)
                    {
                        AvailableClientsList.CleanupItems();
                        AvailableClientsList.Clear();
                        AvailableClientsList.AddRange(sortAvailableClientsList);
                    }
                }
            }
        }

        /// <summary>
        /// Moves the selected lookups back to the available list. It prefers the instance in
        /// _allCompanyTypes with the same Identifier and falls back to the removed item, then
        /// re-sorts both lists by Description. Example: with mapped [Alpha, Delta] and available
        /// [Beta], removing Alpha gives mapped [Delta] and available [Alpha, Beta].
        /// </summary>
        private void RemoveMappingService(IEnumerable<object> parameter)
        {
            if (parameter != null)
            {
                var arrParam = parameter.OfType<Lookup>().ToList();
                AddIsDirty();
                foreach (var item in arrParam)
                {
                    if (item != null)
                    {
                        MappedClientsList.Remove(item);
                        var itemFound = _allCompanyTypes.FirstOrDefault(x => x.Identifier == item.Identifier);
                        if (itemFound != null)
                        {
                            AvailableClientsList.Add(itemFound);
                        }
                        else
                        {
                            AvailableClientsList.Add(item);
                        }
                    }
                }
                var mappedClientsList = MappedClientsList.OrderBy(x => x.Description).ToList();
                var availableClientsList = AvailableClientsList.OrderBy(x => x.Description).ToList();
                if (MappedClientsList != null)
                {
                    MappedClientsList.Clear();
                    MappedClientsList.AddRange(mappedClientsList);
                }
                if (AvailableClientsList != null)
                {
                    AvailableClientsList.Clear();
                    AvailableClientsList.AddRange(availableClientsList);
                }
            }
        }

        /// <summary>
        /// Loads candidate clients matching SearchText, passing "%%" when the text is blank. It
        /// drops the supplier itself and every identifier already in the mapped list, then sorts by
        /// Description. Example: results A, B and S for supplier S, with B mapped, leave only A
        /// available. An empty or failed result leaves an empty available list and _allCompanyTypes
        /// unchanged.
        /// </summary>
        private async Task GetAllClientCompanies()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            List<Lookup> allClientCompanies = null;
            try
            {
                allClientCompanies = await VMService.DataService.ShipsureMaintainerService.GetAllAvailableClientCompanies(!string.IsNullOrWhiteSpace(SearchText) ? SearchText : "%%", token);
            }
            catch (OperationCanceledException)
            {
                // Ignore as this is triggered on user cancel
            }
            finally
            {
                RemoveIsBusy();
            }

            if (allClientCompanies != null && allClientCompanies.Any())
            {
                allClientCompanies.RemoveAll(x => x.Identifier == _companyId);
                if (MappedClientsList != null && MappedClientsList.Any())
                {
                   // Excludes companies that are already mapped and the supplier itself.
                   allClientCompanies.RemoveAll(x => MappedClientsList.Select(s => s.Identifier).Contains(x.Identifier) || x.Identifier == _companyId);
                }
                AvailableClientsList = new SpecialisedObservableCollection<Lookup>(allClientCompanies.OrderBy(o => o.Description).ToList());               
                _allCompanyTypes = allClientCompanies;
            }
            else
            {
                AvailableClientsList = new SpecialisedObservableCollection<Lookup>();
            }
        }


        #region Search

        /// <summary>
        /// Whitespace-only text still enables the command; the loader then sends "%%" instead of
        /// the text.
        /// </summary>
        private bool CanSearch()
        {
            return !string.IsNullOrEmpty(SearchText);
        }

        protected async void Search()
        {
            await GetAllClientCompanies();
            RaisePropertyChanged("Search");
        }
        #endregion
        #region BaseVMOverride

        /// <summary>
        /// Re-evaluates Save's CanExecute so the button follows IsDirty, then lets the base class
        /// refresh its other commands.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            RaiseCommandChanges();
        }

        public async override Task RefreshAsync(object parameter)
        {
            // Expects a Dictionary<string, object>. A missing key, or a value of the wrong type,
            // leaves the field null.
            var parameters = parameter != null ? parameter as Dictionary<string, object> : null;
            if (parameters != null)
            {
                _companyId = parameters.ContainsKey("CompanyId") ? parameters["CompanyId"] as string : null;
                _onSave = parameters.ContainsKey("ActionAfterSave") ? parameters["ActionAfterSave"] as Action<List<Lookup>> : null;
            }
            // The mapping loads first because GetAllClientCompanies excludes identifiers already
            // in MappedClientsList.
            await GenerateServiceData();
            await GetAllClientCompanies();
            // _allCompanyTypes ends as an empty list after a refresh. Until the next search,
            // removals therefore fall back to the removed lookup itself.
            _allCompanyTypes = new List<Lookup>();
        }

        /// <summary>
        /// Drops the references to callbacks, lists and commands before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            _closeAction = null;
            _onSave = null;
            _mappedClients = null;
            _allCompanyTypes = null;
            if (MappedClientsList != null)
            {
                MappedClientsList.Clear();
                MappedClientsList.Cleanup();
                MappedClientsList = null;
            }
            if (AvailableClientsList != null)
            {
                AvailableClientsList.Clear();
                AvailableClientsList.Cleanup();
                AvailableClientsList = null;
            }
            _addMappingClientCommand = null;
            _removeMappingClientCommand = null;
            _saveCommand = null;
            _searchCommand = null;
            base.Cleanup();
        }

        #endregion

        public SpecialisedObservableCollection<Lookup> AvailableClientsList
        {
            get { return _availableClientsList; }
            set
            {
                _availableClientsList = value;
                RaisePropertyChanged(() => AvailableClientsList);
            }
        }

        public SpecialisedObservableCollection<Lookup> MappedClientsList
        {
            get { return _mappedClientsList; }
            set
            {
                _mappedClientsList = value;
                RaisePropertyChanged(() => MappedClientsList);
            }
        }

        public string SearchText
        {
            get { return _searchText; }
            set
            {
                _searchText = value;
                RaisePropertyChanged(() => SearchText);
            }
        }
    }
}
