/*
 * Shows and maintains the legal entities mapped to one accounting company. Refresh reads the
 * company id from the preview passed in, loads that company's mapping records and then looks up
 * the names of the mapped legal entities. Selecting a legal entity starts a second load: the
 * customer companies mapped under it, which are named through the same company-details lookup. The
 * id stored by Refresh is shared by every later load, by the add and edit dialogs and by delete.
 * Search filters a preserved full copy of the list, and RaiseCommandChanges re-evaluates the
 * command guards after each change of state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Company;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.MapLegalEntity
{
    public class MapLegalEntityStartItemViewModel : DetailViewModel
    {
        /// <summary>
        /// Accounting company id from the last Refresh whose preview had a non-empty id; a Refresh
        /// without one keeps the previous value.
        /// </summary>
        private string _coyId;
        /// <summary>
        /// Unfiltered legal entity list that search filters from and that clearing restores; null
        /// when the last Refresh found no mapped ids.
        /// </summary>
        private List<CompanyDetailsResponse> _preservedLegalCompanyList;
        private List<CompanyDetailsResponse> _legalCompanyList;
        private CompanyDetailsResponse _selectedLegalCompany;
        private string _searchLegalEntityText;
        /// <summary>
        /// Customer companies mapped under the selected legal entity; null until a load for the
        /// current selection reaches its first assignment.
        /// </summary>
        private List<CoyLegalCompanyDetailsResponseViewModel> _customerCompanyList;
        private bool _isSearchComplete;
        private RelayCommand _searchLegalEntityCommand;
        private RelayCommand _clearLegalEntitySearchCommand;
        private RelayCommand _addLegalEntityCommand;
        private RelayCommand _editLegalEntityCommand;
        private RelayCommand _deleteLegalEntityCommand;

        public List<CompanyDetailsResponse> LegalCompanyList
        {
            get { return _legalCompanyList; }
            set { Set(() => LegalCompanyList, ref _legalCompanyList, value); }
        }

        public CompanyDetailsResponse SelectedLegalCompany
        {
            get { return _selectedLegalCompany; }
            set
            {
                // Set returns true only when the value changed, so assigning the same instance
                // again starts no load.
                if (Set(() => SelectedLegalCompany, ref _selectedLegalCompany, value))
                {
                    LoadMappedCompaniesDetail(value);
                }
            }
        }

        public string SearchLegalEntityText
        {
            get { return _searchLegalEntityText; }
            set
            {
                if (Set(() => SearchLegalEntityText, ref _searchLegalEntityText, value))
                {
                    OnSearchTextChanged();
                }
            }
        }

        public List<CoyLegalCompanyDetailsResponseViewModel> CustomerCompanyList
        {
            get { return _customerCompanyList; }
            set { Set(() => CustomerCompanyList, ref _customerCompanyList, value); }
        }

        public bool IsSearchComplete
        {
            get { return _isSearchComplete; }
            set { Set(() => IsSearchComplete, ref _isSearchComplete, value); }
        }

        public RelayCommand SearchLegalEntityCommand
        {
            // Commands are created on first access; RaiseCommandChanges only notifies the ones
            // that already exist.
            get { return _searchLegalEntityCommand ?? (_searchLegalEntityCommand = new RelayCommand(SearchLegalEntity, CanSearchLegalEntity)); }
        }

        public RelayCommand ClearLegalEntitySearchCommand
        {
            get { return _clearLegalEntitySearchCommand ?? (_clearLegalEntitySearchCommand = new RelayCommand(ClearLegalEntitySearch, CanClearLegalEntitySearch)); }
        }

        public RelayCommand AddLegalEntityCommand
        {
            get { return _addLegalEntityCommand ?? (_addLegalEntityCommand = new RelayCommand(AddLegalEntityCompany, CanAddLegalEntityCompany)); }
        }

        public RelayCommand EditLegalEntityCommand
        {
            get { return _editLegalEntityCommand ?? (_editLegalEntityCommand = new RelayCommand(EditLegalEntityCompany, CanEditLegalEntityCompany)); }
        }

        public RelayCommand DeleteLegalEntityCommand
        {
            get { return _deleteLegalEntityCommand ?? (_deleteLegalEntityCommand = new RelayCommand(DeleteLegalEntityCompany, CanDeleteLegalEntityCompany)); }
        }

        public MapLegalEntityStartItemViewModel(INavigationContext context) : base(context)
        {
        }

        /// <summary>
        /// async void because it overrides the base method; the awaited loads finish after the
        /// caller has returned.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            // A direct cast, so a parameter of another type throws, while null stays null and
            // skips the load.
            var salesInvoiceCompanyPreview = (SalesInvoicingAccountingCompanyPreviewViewModel)parameter;
            // Through OnSearchTextChanged this also puts the old preserved list back before the
            // new load replaces it.
            SearchLegalEntityText = null;
            if (CustomerCompanyList != null)
            {
                CustomerCompanyList.Clear();
                CustomerCompanyList = null;
            }

            // Without an id the previous company's legal entity list and selection stay in place;
            // only the search text and customer list are reset.
            if (salesInvoiceCompanyPreview != null && !string.IsNullOrEmpty(salesInvoiceCompanyPreview.AccountingCompanyId))
            {
                _coyId = salesInvoiceCompanyPreview.AccountingCompanyId;
                List<CompanyDetailsResponse> companyNameList = null;
                var legalCompanyList = await GetMappedLegalCompaniesList(_coyId);
                // Only the first mapping record's ids are used, and blank ids are removed; with
                // two records, the second record's ids are not shown.
                if (legalCompanyList != null && legalCompanyList.Any() && legalCompanyList.First().cmpIds.Any())
                {
                    companyNameList = await GetCompanyDetailsAsync(legalCompanyList.First().cmpIds.ToList().Where(y => !string.IsNullOrEmpty(y)).ToList());
                }
                // When no ids were found the preserved list is null while the visible list becomes
                // an empty list.
                _preservedLegalCompanyList = companyNameList;

                LegalCompanyList = companyNameList ?? new List<CompanyDetailsResponse>();
                // Goes through the setter, so a new first entry starts LoadMappedCompaniesDetail;
                // an empty list yields null and no load.
                SelectedLegalCompany = LegalCompanyList.FirstOrDefault();
            }

            RaiseCommandChanges();
            base.Refresh(parameter);
        }

        /// <summary>
        /// Cancellation is swallowed and a null result becomes an empty list, so callers never get
        /// null; the busy counter is lowered in finally even when other exceptions propagate.
        /// </summary>
        private async Task<List<CoyLegalCompanyResponseV2>> GetMappedLegalCompaniesList(string coyId)
        {
            List<CoyLegalCompanyResponseV2> response = null;
            CancellationToken token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                response = await VMService.DataService.AccountServiceOMNI.GetMappedLegalEntitiesByCoyId(coyId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response == null)
            {
                response = new List<CoyLegalCompanyResponseV2>();
            }
            return response;
        }

        /// <summary>
        /// Returns null, not an empty list, when either id is missing; otherwise an empty list on
        /// cancellation or a null response.
        /// </summary>
        private async Task<List<CoyLegalCompanyDetailsResponseV2>> GetMappedCompaniesList(string coyId, string cmpId)
        {
            List<CoyLegalCompanyDetailsResponseV2> response = null;
            if (!string.IsNullOrEmpty(coyId) && !string.IsNullOrEmpty(cmpId))
            {
                CancellationToken token = GetCurrentCancellationToken();
                var request = new CoyLegalCompanyRequestV2 { coyId = coyId, legalCmpId = cmpId };
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.AccountServiceOMNI.GetLegalEntitiesDetailsByCoyId(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (response == null)
                {
                    response = new List<CoyLegalCompanyDetailsResponseV2>();
                }
            }
            return response;
        }

        /// <summary>
        /// Returns null when no ids are given; otherwise whitespace ids are dropped and duplicates
        /// removed, e.g. ["A", " ", "A", "B"] sends ["A", "B"]. Unlike the other loaders it does
        /// not raise the busy counter.
        /// </summary>
        private async Task<List<CompanyDetailsResponse>> GetCompanyDetailsAsync(List<string> cmpIds)
        {
            List<CompanyDetailsResponse> response = null;
            CancellationToken token = GetCurrentCancellationToken();
            if (cmpIds != null && cmpIds.Any())
            {
                var request = new CompanyDetailsRequest
                {
                    CompanyIDs = cmpIds.Where(x => !string.IsNullOrWhiteSpace(x)).Distinct().ToList()
                };
                try
                {
                    response = await VMService.DataService.CompanyAPI.GetCompanyDetails(request, token);
                }
                catch (OperationCanceledException)
                {
                }

                if (response == null)
                {
                    response = new List<CompanyDetailsResponse>();
                }
            }
            return response;
        }

        /// <summary>
        /// async void because it is started from a property setter. A load whose company is no
        /// longer selected when it resumes discards its results.
        /// </summary>
        private async void LoadMappedCompaniesDetail(CompanyDetailsResponse selectedCompany)
        {
            // A null selection or one with an empty id skips both loads and only refreshes the
            // command guards.
            if (selectedCompany != null && !string.IsNullOrEmpty(selectedCompany.CmpId))
            {
                List<CompanyDetailsResponse> companyDetailsList = null;
                var mappedCompaniesList = await GetMappedCompaniesList(_coyId, selectedCompany.CmpId);
                // The check is by reference, so a Refresh that reloads the same entity as a new
                // object also makes an earlier load stop here.
                if (selectedCompany != _selectedLegalCompany)
                {
                    return;
                }
                // Set to an empty list before the names load, so Edit can open once the mapping
                // records are in, even when there are none.
                CustomerCompanyList = new List<CoyLegalCompanyDetailsResponseViewModel>();
                if (mappedCompaniesList != null && mappedCompaniesList.Any())
                {
                    companyDetailsList = await GetCompanyDetailsAsync(mappedCompaniesList.Select(x => x.cmpId).ToList());
                    if (selectedCompany != _selectedLegalCompany)
                    {
                        return;
                    }
                }

                // If the lookup returned no details, the customer list stays empty even when
                // mapping records exist.
                if (companyDetailsList != null && companyDetailsList.Any())
                {
                    foreach (var mappedCompany in mappedCompaniesList)
                    {
                        var companyDetail = companyDetailsList.Where(x => x.CmpId == mappedCompany.cmpId).FirstOrDefault();
                        if (companyDetail != null)
                        {
                            // Writes the name onto the returned mapping objects, which the
                            // view-model rows below wrap.
                            mappedCompany.custCmpName = companyDetail.Name;
                        }
                    }

                    // Mappings whose name is still empty are dropped; e.g. mappings X and Y with
                    // details only for X show only X, unless Y already came with a name.
                    CustomerCompanyList = mappedCompaniesList
                        .Where(mappedCompany => !string.IsNullOrEmpty(mappedCompany.custCmpName))
                        .Select(mappedCompany => new CoyLegalCompanyDetailsResponseViewModel(mappedCompany, NavigationContext))
                        .ToList();
                }
            }
            // Not reached on the early returns for a stale selection; the load for the newer
            // selection raises it instead.
            RaiseCommandChanges();
        }

        private void EditLegalEntityCompany()
        {
            Action<string> refreshList = RefreshLegalEntityList;
            Func<string, bool> checkDuplicate = CheckDuplicateLegalCompany;
            // The Edit guard only checks the selected legal entity, not whether its mappings have
            // loaded, so nothing is opened until they have.
            if (CustomerCompanyList == null)
            {
                return;
            }
            // The dialog gets the raw mapping entities behind the displayed rows.
            var customerMappedList = CustomerCompanyList.Select(x => x.Entity).ToList();
            // The "LegalCompanyList" key carries the duplicate-check function, not a list.
            var parameters = new Dictionary<string, object>
            {
                { "RefreshList", refreshList },
                { "LegalCompanyList", checkDuplicate },
                { "AccountingCompanyId", _coyId },
                { "SelectedLegalCompany", _selectedLegalCompany },
                { "IsAdd", false },
                { "CustomerMappedList", customerMappedList }
            };
            VMService.ModuleNavigationService.SalesInvoicing.AddEditMapLegalEntityDialogView(NavigationContext, parameters);
        }

        /// <summary>
        /// Passed to the dialog as its refresh callback. Unlike Refresh it collects the ids of
        /// every mapping record, and it does not reset the search text.
        /// </summary>
        private async void RefreshLegalEntityList(string selectedLegalCompany)
        {
            var mappedLegalCompanies = await GetMappedLegalCompaniesList(_coyId);
            _preservedLegalCompanyList = await GetCompanyDetailsAsync(mappedLegalCompanies.SelectMany(l => l.cmpIds).ToList());
            LegalCompanyList = _preservedLegalCompanyList ?? new List<CompanyDetailsResponse>();
            if (selectedLegalCompany != null)
            {
                // An id missing from the reloaded list gives a null selection, so no mapping load
                // runs.
                SelectedLegalCompany = LegalCompanyList.FirstOrDefault(x => x.CmpId == selectedLegalCompany);
            }
            else
            {
                SelectedLegalCompany = LegalCompanyList.FirstOrDefault();
            }
        }

        /// <summary>
        /// Checks the visible LegalCompanyList, which holds only the matching entries while a
        /// search filter is applied.
        /// </summary>
        private bool CheckDuplicateLegalCompany(string legalCmpId)
        {
            return LegalCompanyList != null && LegalCompanyList.Any(x => x.CmpId == legalCmpId);
        }

        /// <summary>
        /// Add mode passes a null selection and no customer mapping list.
        /// </summary>
        private void AddLegalEntityCompany()
        {
            Action<string> refreshList = RefreshLegalEntityList;
            Func<string, bool> checkDuplicate = CheckDuplicateLegalCompany;
            var parameters = new Dictionary<string, object>
            {
                { "RefreshList", refreshList },
                { "LegalCompanyList", checkDuplicate },
                { "AccountingCompanyId", _coyId },
                { "SelectedLegalCompany", null },
                { "IsAdd", true }
            };
            VMService.ModuleNavigationService.SalesInvoicing.AddEditMapLegalEntityDialogView(NavigationContext, parameters);
        }

        /// <summary>
        /// Add depends only on the module's permission flag for this security key, not on any
        /// loaded data.
        /// </summary>
        private bool CanAddLegalEntityCompany()
        {
            return VMService.ModuleService.GetSecurityKey("SalesInvoicing", "3313BDD4-8D90-4343-B6ED-ED4F8B792365").Permission;
        }

        /// <summary>
        /// Requires a non-empty list, a selected entity with a non-blank id and the permission for
        /// this key.
        /// </summary>
        private bool CanEditLegalEntityCompany()
        {
            return LegalCompanyList != null
                && LegalCompanyList.Any()
                && SelectedLegalCompany != null
                && !string.IsNullOrWhiteSpace(SelectedLegalCompany.CmpId)
                && VMService.ModuleService.GetSecurityKey("SalesInvoicing", "8D2B86A2-F01C-4750-AA11-EA96188E14BE").Permission;
        }

        private bool CanDeleteLegalEntityCompany()
        {
            return LegalCompanyList != null
                && LegalCompanyList.Any()
                && SelectedLegalCompany != null
                && !string.IsNullOrWhiteSpace(SelectedLegalCompany.CmpId)
                && VMService.ModuleService.GetSecurityKey("SalesInvoicing", "01A1E50F-8414-4EA5-8D79-ED9179680EF8").Permission;
        }

        /// <summary>
        /// The delete runs only when the dialog closes with a value equal to true; No or any other
        /// result does nothing.
        /// </summary>
        private void DeleteLegalEntityCompany()
        {
            var dialogParameters = new DialogParameters
            {
                Content = "Are you sure you want to delete the selected item?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = value =>
                {
                    if (Equals(value, true))
                    {
                        DeleteLegalEntityAsync();
                    }
                }
            };
            VMService.DialogService.Confirm(dialogParameters);
        }

        /// <summary>
        /// On success it reruns Refresh with the stored Parameter, which reloads the list and
        /// selects its first entry.
        /// </summary>
        private async Task DeleteLegalEntityAsync()
        {
            AddIsBusy();
            // The previous token is released and a new one created, so this call runs on a fresh
            // token.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            var request = new CoyCompanyDetailsRequestV2
            {
                companyDetailsList = new List<CoyCompanyDetailsV2>(),
                coyId = _coyId
            };
            // Only the selected legal entity's id is sent for deletion.
            var deletedData = new List<CoyCompanyDetailsV2>
            {
                new CoyCompanyDetailsV2 { legalCmpId = SelectedLegalCompany.CmpId }
            };
            request.companyDetailsList.AddRange(deletedData);

            var response = new APIResultResponse();
            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.AccountServiceOMNI.DeleteLegalEntity(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response.isSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Legal Entity deleted successfully.");
                Refresh(Parameter);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Unable to delete Legal Entity.");
            }
        }

        /// <summary>
        /// Search is enabled only with non-blank text and a non-empty visible list.
        /// </summary>
        private bool CanSearchLegalEntity()
        {
            return LegalCompanyList != null && LegalCompanyList.Any() && !string.IsNullOrWhiteSpace(SearchLegalEntityText);
        }

        private void SearchLegalEntity()
        {
            // Case-insensitive prefix match on Name over the preserved list, e.g. "ac" matches
            // "Acme" but not "Bacon".
            if (!string.IsNullOrEmpty(SearchLegalEntityText) && _preservedLegalCompanyList != null)
            {
                LegalCompanyList = _preservedLegalCompanyList.Where(x => x.Name.ToLower().StartsWith(SearchLegalEntityText.ToLower())).ToList();
            }
            else
            {
                LegalCompanyList = _preservedLegalCompanyList;
            }
        }

        /// <summary>
        /// Typing does not filter; only emptying the text restores the full list, and filtering
        /// waits for the search command.
        /// </summary>
        private void OnSearchTextChanged()
        {
            if (string.IsNullOrEmpty(SearchLegalEntityText))
            {
                LegalCompanyList = _preservedLegalCompanyList;
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// The null checks keep this from creating commands just to notify them.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_clearLegalEntitySearchCommand != null)
            {
                ClearLegalEntitySearchCommand.RaiseCanExecuteChanged();
            }
            if (_searchLegalEntityCommand != null)
            {
                SearchLegalEntityCommand.RaiseCanExecuteChanged();
            }
            if (_addLegalEntityCommand != null)
            {
                _addLegalEntityCommand.RaiseCanExecuteChanged();
            }
            if (_editLegalEntityCommand != null)
            {
                _editLegalEntityCommand.RaiseCanExecuteChanged();
            }
            if (_deleteLegalEntityCommand != null)
            {
                _deleteLegalEntityCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Clear is always enabled, even with no search applied.
        /// </summary>
        private bool CanClearLegalEntitySearch()
        {
            return true;
        }

        private void ClearLegalEntitySearch()
        {
            // Setting the text to null already restores the full list through OnSearchTextChanged;
            // the SearchLegalEntity call below assigns the same list again.
            SearchLegalEntityText = null;
            IsSearchComplete = false;
            SearchLegalEntity();
        }

        /// <summary>
        /// Drops the lists and commands; the command getters would create new instances if they
        /// were accessed again.
        /// </summary>
        public override void Cleanup()
        {
            if (_legalCompanyList != null)
            {
                _legalCompanyList.Clear();
                _legalCompanyList = null;
            }
            if (_customerCompanyList != null)
            {
                _customerCompanyList.Clear();
                _customerCompanyList = null;
            }
            _clearLegalEntitySearchCommand = null;
            _searchLegalEntityCommand = null;
            _addLegalEntityCommand = null;
            _editLegalEntityCommand = null;
            _deleteLegalEntityCommand = null;
            base.Cleanup();
        }
    }
}
