/*
 * Drives a dialog that maps customer companies to a legal entity under one accounting company, for
 * both adding a new legal entity and editing an existing one. The caller configures it by passing
 * a dictionary to RefreshAsync, which builds the editable customer row collection and the company
 * lookup. The lookup's selection feeds SelectedLegalCmpId, its validation rule and the Save
 * command's enabled state through the dirty flags. On save, the current rows are compared with the
 * originally loaded rows to build deletions, additions and updates in one request. After a save it
 * refreshes the caller's list, and it clears dirty state at every level before closing so that no
 * unsaved-changes prompt appears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Company;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.MapLegalEntity
{
    /// <summary>
    /// Works with two row sets: _custOgList, the mapping rows as first loaded, and
    /// CustomerCompanyList, the rows the user edits; Save sends the difference between the two.
    /// </summary>
    public class AddEditMapLegalEntityDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// The refresh action
        /// </summary>
        private Action<string> _refreshAction;

        /// <summary>
        /// The duplicate legal company check
        /// </summary>
        private Func<string, bool> _duplicateLegalCmpId;

        /// <summary>
        /// Accounting company Id
        /// </summary>
        private string _coyId;

        /// <summary>
        /// Whether view is for Add
        /// </summary>
        private bool _isForAddView = false;

        /// <summary>
        /// Selected company from main list
        /// </summary>
        private CompanyDetailsResponse _selectedLegalCompany;

        /// <summary>
        /// Gets or sets the isForAddView
        /// </summary>
        public bool IsForAddView
        {
            get
            {
                return _isForAddView;
            }
            set
            {
                // Set stores the value and raises PropertyChanged only when the value differs.
                Set(() => IsForAddView, ref _isForAddView, value);
            }
        }

        /// <summary>
        /// Selected legal entity
        /// </summary>
        private Lookup _legalEntitySelected;

        /// <summary>
        /// Gets or sets the legal entity selected
        /// </summary>
        public Lookup LegalEntitySelected
        {
            get
            {
                return _legalEntitySelected;
            }

            set
            {
                Set(() => LegalEntitySelected, ref _legalEntitySelected, value);
            }
        }

        /// <summary>
        /// Bind CustomerCompanyList
        /// </summary>
        private AddCustCompanyEditableCollectionViewModel _customerCompanyList;

        /// <summary>
        /// Gets or sets the CustomerCompanyList.
        /// </summary>
        public AddCustCompanyEditableCollectionViewModel CustomerCompanyList
        {
            get
            {
                return _customerCompanyList;
            }

            set
            {
                Set(() => CustomerCompanyList, ref _customerCompanyList, value);
            }
        }

        /// <summary>
        /// The legal company lookup
        /// </summary>
        private CompanyLookupControlViewModel _companyLookup;

        /// <summary>
        /// Gets or sets the company lookup.
        /// </summary>
        public CompanyLookupControlViewModel CompanyLookup
        {
            get
            {
                return _companyLookup;
            }

            set
            {
                Set(() => CompanyLookup, ref _companyLookup, value);
            }
        }

        /// <summary>
        /// List of Company vs Customer to be validated against
        /// </summary>
        private List<CoyLegalCompanyDetailsResponseV2> _custOgList;

        /// <summary>
        /// Selected legal company id
        /// </summary>
        private string _selectedLegalCmpId;

        /// <summary>
        /// Gets or sets the selected legal company id
        /// </summary>
        public string SelectedLegalCmpId
        {
            get
            {
                return _selectedLegalCmpId;
            }

            set
            {
                // Validated by the rule registered in AddValidationRules; it is null in the add
                // view until a company is picked.
                Set(() => SelectedLegalCmpId, ref _selectedLegalCmpId, value);
            }
        }

        /// <summary>
        /// The save command
        /// </summary>
        private RelayCommand _saveCommand;

        /// <summary>
        /// Gets the save command.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily on first access, so _saveCommand stays null until the view binds
                // to it; RaiseCommandChanges checks for that case.
                return _saveCommand ?? (_saveCommand = new RelayCommand(ExecuteSave, CanSave));
            }
        }

        /// <summary>
        /// Initializes a new instance of the AddEditMapLegalEntityDialogViewModel class.
        /// </summary>
        public AddEditMapLegalEntityDialogViewModel()
        {
            // Registered in the constructor so the blank-id rule already exists before
            // RefreshAsync assigns SelectedLegalCmpId.
            AddValidationRules();
        }

        /// <summary>
        /// Refreshes the view
        /// </summary>
        /// <param name="parameter">parameter</param>
        public override async Task RefreshAsync(object parameter)
        {
            // Reads the recognised keys ("SelectedLegalCompany", "RefreshList",
            // "LegalCompanyList", "AccountingCompanyId", "IsAdd", "CustomerMappedList"), ignores
            // any others and builds the lookup only when a dictionary is passed. A key whose value
            // has the wrong type is skipped for the two delegates but throws a cast exception for
            // the others.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                var dictParam = parameter as Dictionary<string, object>;
                if (dictParam.ContainsKey("SelectedLegalCompany"))
                {
                    _selectedLegalCompany = (CompanyDetailsResponse)dictParam["SelectedLegalCompany"];
                }

                if (dictParam != null && dictParam.ContainsKey("RefreshList")
                   && dictParam["RefreshList"] is Action<string>)
                {
                    _refreshAction = dictParam["RefreshList"] as Action<string>;
                }

                if (dictParam != null && dictParam.ContainsKey("LegalCompanyList")
                    && dictParam["LegalCompanyList"] is Func<string, bool>)
                {
                    _duplicateLegalCmpId = dictParam["LegalCompanyList"] as Func<string, bool>;
                }

                if (dictParam != null && dictParam.ContainsKey("AccountingCompanyId"))
                {
                    // Must be read before the "IsAdd" and "CustomerMappedList" blocks below,
                    // because both pass _coyId into the row collection.
                    _coyId = dictParam["AccountingCompanyId"].ToString();
                }

                if (dictParam.ContainsKey("IsAdd"))
                {
                    // Add mode starts with no original rows, so projecting the empty list yields
                    // an empty editable collection.
                    _isForAddView = (bool)dictParam["IsAdd"];

                    _custOgList = new List<CoyLegalCompanyDetailsResponseV2>();
                    CustomerCompanyList = new AddCustCompanyEditableCollectionViewModel(
                        this.NavigationContext,
                        _coyId,
                        _custOgList.Select(x => new CoyLegalCompanyDetailsResponseViewModel(new CoyLegalCompanyDetailsResponseV2()
                        {
                            coyId = x.coyId,
                            legalCmpId = x.legalCmpId,
                            cmpId = x.cmpId,
                            custCmpName = x.custCmpName,
                            ccId = x.ccId,
                            isDeleted = x.isDeleted,
                        }, this.NavigationContext, false)).ToList(),
                        false, RaiseCommandChanges);
                }

                if (dictParam.ContainsKey("CustomerMappedList"))
                {
                    // If "IsAdd" is also present, this block runs second and replaces the empty
                    // collection, so the mapped list wins.
                    _custOgList = (List<CoyLegalCompanyDetailsResponseV2>)dictParam["CustomerMappedList"];

                    // Each original is copied field by field into a new response object before
                    // being wrapped, so edits to the rows leave the _custOgList baseline
                    // unchanged. RaiseCommandChanges is passed to the collection as a callback.
                    CustomerCompanyList = new AddCustCompanyEditableCollectionViewModel(
                        this.NavigationContext,
                        _coyId,
                        _custOgList.Select(x => new CoyLegalCompanyDetailsResponseViewModel(new CoyLegalCompanyDetailsResponseV2()
                        {
                            coyId = x.coyId,
                            legalCmpId = x.legalCmpId,
                            cmpId = x.cmpId,
                            custCmpName = x.custCmpName,
                            ccId = x.ccId,
                            isDeleted = x.isDeleted,
                        }, this.NavigationContext, false)).ToList(),
                        false, RaiseCommandChanges);
                }

                // For example, with _coyId "C001", the edit title reads "Edit Legal Entity -
                // C001".
                if (!_isForAddView)
                {
                    Title = string.Format("Edit Legal Entity - {0}", _coyId);
                }
                else
                {
                    Title = string.Format("Add Legal Entity - {0}", _coyId);
                }

                //Get Company search lookup
                CompanyLookup = new CompanyLookupControlViewModel(this.NavigationContext, new CompanyLookupParameters
                {
                    CompanyTypes = new List<CompanyTypeEnum>
                            {
                                CompanyTypeEnum.LegalEntity,
                                CompanyTypeEnum.AccountingCompany,
                                CompanyTypeEnum.SalesIntercompany,
                                CompanyTypeEnum.VendorSalesIntercmp
                            },
                    FetchOnlyActivatedAccountingCompanies = true,
                    ShowCredit = true,
                    SelectedItem = new CompanySearchResponse
                    {
                        CompanyId = _isForAddView ? null : _selectedLegalCompany.CmpId,
                        CompanyName = _isForAddView ? null : _selectedLegalCompany.Name
                    }
                }, CompanyLookup_SelectedItemChanged, false);

                // Mirrors the lookup's initial selection, so the blank-id rule passes at once in
                // edit mode.
                SelectedLegalCmpId = _isForAddView ? null : _selectedLegalCompany.CmpId;
            }

            // Force start the IsDirty tracking
            if (CustomerCompanyList != null && CustomerCompanyList.Any())
            {
                // Marks each row's current values as its clean starting point, so later edits can
                // be told apart from the loaded data.
                CustomerCompanyList.ForEach(x => x.SetStartMarkDirty());
            }

            //
            // Setup Events for Tracking Changes
            //
            CompanyLookup.OnSelectedItemChanged += CompanyLookup_SelectedItemChanged;
            // Reaches CompanyLookup unconditionally, so calling this without a dictionary
            // parameter needs a lookup created earlier.
            Closed += LegalEntityViewModel_Closed;

            // Refresh the IsForAddView
            RaisePropertyChanged(() => IsForAddView);

            base.Refresh(parameter);
        }

        /// <summary>
        /// The company lookup selected item changed.
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        private void CompanyLookup_SelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            // A null item, a null entity or a blank id all clear SelectedLegalCmpId, which then
            // fails the blank-id rule.
            if (selectedItem != null && selectedItem.Entity != null
                && !string.IsNullOrWhiteSpace(selectedItem.Entity.CompanyId))
            {
                SelectedLegalCmpId = selectedItem.Entity.CompanyId;
            }
            else
            {
                SelectedLegalCmpId = null;
            }

            // Marks the dialog dirty so CanSave returns true, then re-queries the Save button's
            // enabled state.
            AddIsDirty();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Adds the validation rules.
        /// </summary>
        private void AddValidationRules()
        {
            AddPropertyValidation(() => SelectedLegalCmpId, () =>
            {
                // A null return means the property is valid; any text is the error shown for it.
                return string.IsNullOrWhiteSpace(SelectedLegalCmpId) ? "Legal Entity Company cannot be blank." : null;
            });
        }

        /// <summary>
        /// Raise changes for save command
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                // Only the command is re-queried here; without this, the Save button would not
                // react to dirty-state changes.
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Determines whether this instance can save.
        /// </summary>
        private bool CanSave()
        {
            // Save is enabled when either this view model or its navigation context has unsaved
            // changes.
            return IsDirty || (this.NavigationContext != null && this.NavigationContext.IsDirty);
        }

        /// <summary>
        /// Executes the save.
        /// </summary>
        private void ExecuteSave()
        {
            if (CanSave())
            {
                // Save is started without being awaited; the returned task is held only in a local
                // variable.
                Task saveTask = Save();
            }
        }

        /// <summary>
        /// Save method to save data.
        /// </summary>
        private async Task Save()
        {
            bool isValid = true;

            if (CustomerCompanyList != null)
            {
                // Each row is validated first so that IsValid reflects the current values of every
                // row.
                CustomerCompanyList.ForEach(company => company.Validate());
                isValid = CustomerCompanyList.All(company => company.IsValid);
            }

            if (_isForAddView)
            {
                // In the add view, isValid is reassigned from this view model's own validation,
                // which includes the SelectedLegalCmpId rule.
                isValid = this.Validate();
            }

            // ValidationsCheck runs only when isValid is true, and it may show several error
            // alerts.
            if (isValid && ValidationsCheck())
            {
                APIResultResponse saveResponse = null;
                bool isNewLegalEntity = false;
                bool isEditedLegalEntity = false;
                string selectedLegalCompanyId = null;

                // New means no mapping was passed in but the lookup holds an id. Edited means the
                // lookup id differs from the passed mapping's CmpId. For example, a passed mapping
                // "L1" with lookup "L2" counts as edited, and every updated row is sent with legal
                // company "L2".
                if (_selectedLegalCompany == null && CompanyLookup != null && CompanyLookup.SelectedItem != null
                    && CompanyLookup.SelectedItem.Entity != null && !string.IsNullOrEmpty(CompanyLookup.SelectedItem.Entity.CompanyId))
                {
                    isNewLegalEntity = true;
                }
                else if (CompanyLookup != null && CompanyLookup.SelectedItem != null && CompanyLookup.SelectedItem.Entity != null
                    && CompanyLookup.SelectedItem.Entity.CompanyId != _selectedLegalCompany.CmpId)
                {
                    isEditedLegalEntity = true;
                }

                if (isEditedLegalEntity || isNewLegalEntity)
                {
                    selectedLegalCompanyId = CompanyLookup.SelectedItem.Entity.CompanyId;
                }

                List<CoyCompanyDetailsV2> editedData = CustomerCompanyList.Where(item => item.IsDirty).Select(item => new CoyCompanyDetailsV2
                {
                    cmpId = item.cmpId,
                    legalCmpId = item.legalCmpId
                }).ToList();

                // Originals whose ccId is no longer found among the current rows' entities become
                // deletions. For example, originals with ccIds {1,2,3} and current rows {1,3,new}
                // produce one deletion, ccId 2. A null ccId falls back to 0 through
                // GetValueOrDefault.
                List<CoyCompanyDetailsV2> deletedData = _custOgList.Where(cost => 
                !CustomerCompanyList.Select(cc => cc.Entity).Any(cc => cc.ccId == cost.ccId)).
                    Select(deleted => new CoyCompanyDetailsV2
                    {
                        isDeleted = true,
                        ccId = deleted.ccId.GetValueOrDefault(),
                        legalCmpId = deleted.legalCmpId,
                        cmpId = deleted.cmpId
                    }).ToList();

                // Rows flagged IsNew are tied to the lookup's current legal company rather than to
                // any legal id stored on the row.
                List<CoyCompanyDetailsV2> addedData = CustomerCompanyList.Where(item => item.IsNew).Select(item => new CoyCompanyDetailsV2
                {
                    cmpId = item.cmpId,
                    legalCmpId = CompanyLookup.SelectedItem.Entity.CompanyId,
                    isDeleted = false
                }).ToList();

                // Only rows whose ccId matches an original and whose cmpId or legal company changed
                // are sent as updates.
                List<CoyCompanyDetailsV2> updatedData = CustomerCompanyList.Where(
                    item => _custOgList.Any(cost => cost.ccId == item.ccId && (cost.cmpId != item.cmpId || isEditedLegalEntity)))
                    .Select(item => new CoyCompanyDetailsV2
                    {
                        ccId = item.ccId.GetValueOrDefault(),
                        isDeleted = false,
                        cmpId = item.cmpId,
                        legalCmpId = isEditedLegalEntity ? selectedLegalCompanyId : item.legalCmpId
                    }).ToList();

                // AddIsBusy and RemoveIsBusy are paired through finally, so the busy state is
                // released even when the call fails or is cancelled.
                AddIsBusy();

                try
                {
                    var request = new CoyCompanyDetailsRequestV2
                    {
                        companyDetailsList = new List<CoyCompanyDetailsV2>(),
                        coyId = _coyId
                    };

                    // The request lists deletions first, then additions, then updates, all under
                    // the same accounting company id.
                    request.companyDetailsList.AddRange(deletedData);
                    request.companyDetailsList.AddRange(addedData);
                    request.companyDetailsList.AddRange(updatedData);

                    // A cancelled call is swallowed and leaves saveResponse null, which leads to
                    // the final else branch below.
                    saveResponse = await VMService.DataService.AccountServiceOMNI.SaveMappedLegalEntitiesDetails(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (saveResponse != null && saveResponse.isSuccess)
                {
                    if (_refreshAction != null)
                    {
                        // The callback receives the lookup's legal company id, so the caller's
                        // list can refresh around the entity just saved.
                        _refreshAction(CompanyLookup.SelectedItem.Entity.CompanyId);
                    }

                    if (!IsForAddView)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Legal entity details updated successfully.");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Legal entity details added successfully.");
                    }

                    //Cleanup
                    if (CustomerCompanyList != null)
                    {
                        // Clears dirty state on the collection and on each row, then on this view
                        // model and its navigation context, so closing does not raise an
                        // unsaved-changes prompt.
                        CustomerCompanyList.ClearIsDirty();
                        CustomerCompanyList.ForEach(x => x.ClearIsDirty());
                    }

                    //
                    // Clear IsDirty Flag
                    //
                    ClearIsDirty();
                    NavigationContext.ClearIsDirty();

                    //Close Dialog
                    CloseAfterSave();
                    return;
                }
                else if (saveResponse != null && saveResponse.errorMessage != null)
                {
                    // Shows the service's error message and leaves the dialog open with its edits
                    // and dirty state intact.
                    VMService.DialogService.AlertOnUI(MessageType.Error, saveResponse.errorMessage);
                }
                else
                {
                    //Cleanup
                    if (CustomerCompanyList != null)
                    {
                        // Reached when there is no response, for example after a cancellation, or
                        // when a response reports no success and no error message. The dialog
                        // clears its dirty state and closes without any alert.
                        CustomerCompanyList.ClearIsDirty();
                        CustomerCompanyList.ForEach(x => x.ClearIsDirty());
                    }

                    //
                    // Clear IsDirty Flag
                    //
                    ClearIsDirty();
                    NavigationContext.ClearIsDirty();

                    //Close Dialog
                    CloseAfterSave();
                    return;
                }
            }
        }

        /// <summary>
        /// Performs validation check
        /// </summary>
        private bool ValidationsCheck()
        {
            // Counts failures instead of returning early, so every problem found gets its own
            // alert in one pass.
            int errorCount = 0;

            bool validate = false;

            if(CustomerCompanyList != null && CustomerCompanyList.Any())
            {
                // True when any customer company id appears in more than one row. For example,
                // rows A, B, A form group A with a count of 2, so the result is true.
                validate = CustomerCompanyList.GroupBy(item => item.cmpId).Any(cust => cust.Count() > 1);
            }

            if (IsForAddView && (CompanyLookup == null || CompanyLookup.SelectedItem == null || CompanyLookup.SelectedItem.Entity == null
                    || string.IsNullOrWhiteSpace(CompanyLookup.SelectedItem.Entity.CompanyId)))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Legal Entity Company cannot be blank.");
                errorCount++;
            }

            if (IsForAddView && _duplicateLegalCmpId != null)
            {
                // Uses the lookup's selected id with the caller's predicate to reject a legal
                // entity that is already mapped under this accounting company.
                var duplicate = _duplicateLegalCmpId(CompanyLookup.SelectedItem.Entity.CompanyId);
                if (duplicate)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Legal Entity already exists for this accounting company.");
                    errorCount++;
                }
            }          

            // Fails when there are no rows at all, or when any row has a blank customer company
            // id.
            if ((CustomerCompanyList == null || CustomerCompanyList.Count == 0) || (CustomerCompanyList != null && CustomerCompanyList.Any(item => string.IsNullOrWhiteSpace(item.cmpId))))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Customer Company cannot be blank.");
                errorCount++;
            }

            if (validate)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Selected Customer Company is already mapped.");
                errorCount++;
            }


            // Passes only when all four checks found nothing.
            if (errorCount > 0)
            {
                return false;
            }
            else
            {
                return true;
            }

        }

        /// <summary>
        /// Gets called when dialog is closed
        /// </summary>
        private void LegalEntityViewModel_Closed(object sender, EventArgs eventArgument)
        {
            //Clear IsDirty at all levels without raising Dialog
            ClearIsDirty();

            // The collection and each row are cleared as well as this view model, because CanSave
            // and the close prompt also read those flags.
            if (CustomerCompanyList != null)
            {
                CustomerCompanyList.ClearIsDirty();
                CustomerCompanyList.ForEach(x => x.ClearIsDirty());
            }

            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();

                // The parent context is cleared too, so that closing this dialog does not leave
                // its parent marked dirty.
                if (NavigationContext.ParentNavigationContext != null)
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                }
            }
        }

        /// <summary>
        /// Closes the page.
        /// </summary>
        public override void Close()
        {
            base.Close();
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            if (CustomerCompanyList != null)
            {
                // The row collection is cleaned up and emptied before the reference is dropped;
                // the property setter notifies the view of the null.
                CustomerCompanyList.Cleanup();
                CustomerCompanyList.Clear();
                CustomerCompanyList = null;
            }

            // Detaches the Closed handler registered in RefreshAsync and drops the caller's
            // delegates, so this instance no longer holds references to them.
            Closed -= LegalEntityViewModel_Closed;
            _saveCommand = null;

            _refreshAction = null;
            _duplicateLegalCmpId = null;

            base.Cleanup();
        }
    }
}
