/*
 * Backs the pending tab of a seafarer recoveries screen for one company: it loads the rows, lets
 * the user edit and save them, toggles optional grid columns and exports the grid to an Excel
 * file. Refresh runs three steps in order. It fetches the accounting company, then the recovery
 * action lookup list, and then builds a new collection view model from both and points it at the
 * company. Edits mark the navigation context dirty, which enables Save. Save validates the dirty
 * rows, sends them in one request and reloads. The grid reaches the view model through a static
 * attached property, so every instance of this class shares one grid reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.EntityFilters;
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Invoicing.Model.Enumerations;
using EvraTo.Framework.Invoicing.ViewModel.Data;
using static EvraTo.Framework.Invoicing.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource.Controls;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using Telerik.Windows.Data;
using EvraTo.Contracts.Custom.Accounts;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Document;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using System.IO;
using System.Diagnostics;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.SeafarerRecoveries
{
    public class SeafarerRecoveriesPendingTabViewModel : TabItemViewModel<EntityCompanyFilterItem>
    {
        #region INSTANCE VARIABLES
        /// <summary>
        /// Static, so it holds the grid most recently attached through the DataGrid attached
        /// property, whichever instance of this class is showing it. It is set only by
        /// OnDataGridChanged and is used by Refresh and Cancel to clear column filters.
        /// </summary>
        private static EvraTo.Framework.Resource.Controls.VGridView _dataGrid = null;
        private SeafarerRecoveriesCollectionViewModel _seafarerRecoveriesDetailsList;
        /// <summary>
        /// Lookup codes for the recovery action dropdown. This is the result of
        /// IntialiseRecoveryActionDropdown and is passed into each new collection view model, so it
        /// must be loaded before GetSeafarerRecoveriesDetails runs.
        /// </summary>
        private List<FNAttributeLookupCodeDetails> _recoveryActionList;
        private SpecialisedObservableCollection<SeafarerRecoveriesAdditionalWrapperColumns> _additionalColumnsWrapper;
        private bool _isCrewIdChecked;
        private bool _isInvoiceLineIdChecked;
        private SeafarerRecoveriesSearchRequestViewModel _seafarerRecoveriesSearchRequest;
        /// <summary>
        /// Result of GetCompanyDetails. It is handed to the collection view model on every reload,
        /// and it keeps its previous value if the fetch is cancelled.
        /// </summary>
        private AccCompanyDetail accountingCompany;
        private bool _isProcessingErrorChecked;
        private bool _isOriginalVesselDataChecked;
        private bool _isProcessingStatusChecked;
        private bool _signOn;
        private bool _signOff;

        #region COMMANDS EXPOSED
        /// <summary>
        /// Every command below is created lazily by its property getter. These fields stay null
        /// until the view binds them, which is why RaiseCommandChanges checks each one before
        /// raising.
        /// </summary>
        private RelayCommand<object> _additionalColumnCheckUncheckedCommand;
        private RelayCommand<VGridView> _clearFilterCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _saveCommand;
        private RelayCommand<VGridView> _exportCommand;
        #endregion
        #endregion

        #region Public Properties
        /// <summary>
        /// To get and set seafarer bank recoveries details
        /// </summary>
        public SeafarerRecoveriesCollectionViewModel SeafarerRecoveriesDetailsList
        {
            get
            {
                return _seafarerRecoveriesDetailsList;
            }
            set
            {
                Set(() => SeafarerRecoveriesDetailsList, ref _seafarerRecoveriesDetailsList, value);
            }
        }

        /// <summary>
        /// To get and set additional columns to be displayed
        /// </summary>
        public SpecialisedObservableCollection<SeafarerRecoveriesAdditionalWrapperColumns> AdditionalColumnsWrapper
        {
            get
            {
                return _additionalColumnsWrapper;
            }
            set
            {
                Set(() => AdditionalColumnsWrapper, ref _additionalColumnsWrapper, value);
            }
        }

        /// <summary>
        /// To get and set if crew id column should be shown in grid
        /// </summary>
        public bool IsCrewIdChecked
        {
            get
            {
                return _isCrewIdChecked;
            }
            set
            {
                Set(() => IsCrewIdChecked, ref _isCrewIdChecked, value);
            }
        }

        /// <summary>
        /// To get and set if invoice line id should be shown in grid
        /// </summary>
        public bool IsInvoiceLineIdChecked
        {
            get
            {
                return _isInvoiceLineIdChecked;
            }
            set
            {
                Set(() => IsInvoiceLineIdChecked, ref _isInvoiceLineIdChecked, value);
            }
        }

        /// <summary>
        /// Registered as an attached property named "DataGrid" with this class as owner. Setting it
        /// in the view invokes OnDataGridChanged, which stores the element the property is set on,
        /// not the value passed in.
        /// </summary>
        public static readonly DependencyProperty VGridViewProperty = DependencyProperty.RegisterAttached("DataGrid", typeof(EvraTo.Framework.Resource.Controls.VGridView), typeof(SeafarerRecoveriesPendingTabViewModel), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnDataGridChanged)));
        public static void SetDataGrid(DependencyObject element, EvraTo.Framework.Resource.Controls.VGridView value)
        {
            element.SetValue(VGridViewProperty, value);
        }
        public static EvraTo.Framework.Resource.Controls.VGridView GetDataGrid(DependencyObject element)
        {
            return (EvraTo.Framework.Resource.Controls.VGridView)element.GetValue(VGridViewProperty);
        }
        public SeafarerRecoveriesSearchRequestViewModel SeafarerRecoveriesSearchRequest
        {
            get
            {
                return _seafarerRecoveriesSearchRequest;
            }
            set
            {
                Set(() => SeafarerRecoveriesSearchRequest, ref _seafarerRecoveriesSearchRequest, value);
            }
        }
        /// <summary>
        /// To get and set if processing error should be shown in grid
        /// </summary>
        public bool IsProcessingErrorChecked
        {
            get
            {
                return _isProcessingErrorChecked;
            }
            set
            {
                Set(() => IsProcessingErrorChecked, ref _isProcessingErrorChecked, value);
            }
        }
        /// <summary>
        /// To get and set if original vessel data should be shown in grid
        /// </summary>
        public bool IsOriginalVesselDataChecked
        {
            get
            {
                return _isOriginalVesselDataChecked;
            }
            set
            {
                Set(() => IsOriginalVesselDataChecked, ref _isOriginalVesselDataChecked, value);
            }
        }
        /// <summary>
        /// To get and set if processing status should be shown in grid
        /// </summary>
        public bool IsProcessingStatusChecked
        {
            get
            {
                return _isProcessingStatusChecked;
            }
            set
            {
                Set(() => IsProcessingStatusChecked, ref _isProcessingStatusChecked, value);
            }
        }

        /// <summary>
        /// To get and set if sign on column should be visible in the grid
        /// </summary>
        public bool SignOn
        {
            get
            {
                return _signOn;
            }
            set
            {
                Set(() => SignOn, ref _signOn, value);
            }
        }

        /// <summary>
        /// To get and set if sign off column should be visible in the grid
        /// </summary>
        public bool SignOff
        {
            get
            {
                return _signOff;
            }
            set
            {
                Set(() => SignOff, ref _signOff, value);
            }
        }
        #endregion

        #region COMMANDS AND PROPERTIES
        /// <summary>
        /// To get the additional column check uncheck command
        /// </summary>
        public RelayCommand<object> AdditionalColumnCheckUncheckedCommand
        {
            get
            {
                // The command parameter is the toggled wrapper item. SetSelectedColumnsNumber
                // recounts the selections and mirrors that item's state into the matching
                // visibility flag.
                return _additionalColumnCheckUncheckedCommand ?? (_additionalColumnCheckUncheckedCommand = new RelayCommand<object>(SetSelectedColumnsNumber));
            }
        }
        /// <summary>
        /// To get the command to call clear filter
        /// </summary>
        public RelayCommand<VGridView> ClearFilterCommand
        {
            get
            {
                return _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters));
            }
        }

        /// <summary>
        /// To get the cancel command
        /// </summary>
        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel));
            }
        }

        /// <summary>
        /// To get the save command
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // Save is enabled only while CanSave returns true. RaiseCommandChanges must be
                // called after the dirty state or the list changes, or the button state goes
                // stale.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        /// <summary>
        /// To get the export command
        /// </summary>
        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(Export));
            }
        }
        #endregion

        #region CONSTRUCTOR
        public SeafarerRecoveriesPendingTabViewModel(INavigationContext context) : base(context, "PENDING", true, true)
        {
            // Builds the seven optional column choices, all unselected, so the column flags all
            // start false. Their order here is the order the view lists them in.
            AdditionalColumnsWrapper = new SpecialisedObservableCollection<SeafarerRecoveriesAdditionalWrapperColumns>(NavigationContext);
            AdditionalColumnsWrapper.Add(new SeafarerRecoveriesAdditionalWrapperColumns { IsSelected = false, AdditionalColumn = SeafarerRecoveriesAdditionalColumnsEnum.CrewId });
            AdditionalColumnsWrapper.Add(new SeafarerRecoveriesAdditionalWrapperColumns { IsSelected = false, AdditionalColumn = SeafarerRecoveriesAdditionalColumnsEnum.SignOn });
            AdditionalColumnsWrapper.Add(new SeafarerRecoveriesAdditionalWrapperColumns { IsSelected = false, AdditionalColumn = SeafarerRecoveriesAdditionalColumnsEnum.SignOff });
            AdditionalColumnsWrapper.Add(new SeafarerRecoveriesAdditionalWrapperColumns { IsSelected = false, AdditionalColumn = SeafarerRecoveriesAdditionalColumnsEnum.InvoiceLineId });
            AdditionalColumnsWrapper.Add(new SeafarerRecoveriesAdditionalWrapperColumns { IsSelected = false, AdditionalColumn = SeafarerRecoveriesAdditionalColumnsEnum.ProcessingError });
            AdditionalColumnsWrapper.Add(new SeafarerRecoveriesAdditionalWrapperColumns { IsSelected = false, AdditionalColumn = SeafarerRecoveriesAdditionalColumnsEnum.OriginalVesselData });
            AdditionalColumnsWrapper.Add(new SeafarerRecoveriesAdditionalWrapperColumns { IsSelected = false, AdditionalColumn = SeafarerRecoveriesAdditionalColumnsEnum.ProcessingStatus });
            // Listens for "RefreshSeafarerRecovery" messages that carry a company identifier.
            // CallRefresh reloads only when that identifier matches the company this tab shows.
            Messenger.Default.Register(this, "RefreshSeafarerRecovery", (Action<string>)CallRefresh);
        }
        #endregion

        #region PUBLIC METHODS
        /// <summary>
        /// Refreshes the view model
        /// </summary>
        /// <param name="parameter">Param as EntityCompanyFilterItem to be passed for refreshing</param>
        public async override void Refresh(EntityCompanyFilterItem parameter)
        {
            // Filters are cleared on the shared static grid before reloading, even when parameter
            // is null.
            ClearFilters(_dataGrid);
            if (parameter != null)
            {
                // The order matters: GetSeafarerRecoveriesDetails builds the collection from
                // _recoveryActionList and accountingCompany, so both awaits must finish first.
                // With a null parameter, only the filter clearing and the base call run.
                await GetCompanyDetails();
                await IntialiseRecoveryActionDropdown();
                GetSeafarerRecoveriesDetails();
            }
            base.Refresh(parameter);
        }

        /// <summary>
        /// Method to be called from landing page when the seafarer recoveries is saved.
        /// </summary>
        /// <param name="coyId"></param>
        public void CallRefresh(string coyId)
        {
            // For example, a message carrying "C1" reloads a tab whose current entity identifier
            // is "C1" and is ignored by tabs showing any other company or no entity.
            if (Parameter != null && Parameter.Entity != null && coyId == Parameter.Entity.Identifier)
            {
                Refresh(Parameter);
            }
        }
        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// To get Seafarer recoveries details
        /// </summary>
        private void GetSeafarerRecoveriesDetails()
        {
            // The collection is rebuilt on every call, so rows, filters and edits from the last
            // load do not carry over. The old instance is reset and cleaned up before it is
            // replaced, and RaiseCommandChanges is passed in so the rows can refresh the command
            // states.
            if (SeafarerRecoveriesDetailsList == null)
            {
                SeafarerRecoveriesDetailsList = new SeafarerRecoveriesCollectionViewModel(NavigationContext, _recoveryActionList, RaiseCommandChanges);
            }
            else
            {
                SeafarerRecoveriesDetailsList.Reset();
                SeafarerRecoveriesDetailsList.Cleanup();
                SeafarerRecoveriesDetailsList = new SeafarerRecoveriesCollectionViewModel(NavigationContext, _recoveryActionList, RaiseCommandChanges);
            }
            // The search request object is created once and reused across reloads, but its company
            // list is replaced each time below.
            if (SeafarerRecoveriesSearchRequest == null)
            {
                SeafarerRecoveriesSearchRequest = new SeafarerRecoveriesSearchRequestViewModel(new SeafarerRecoveriesSearchRequest(), NavigationContext, false);
            }
            // A fresh list holds only the current company. If the identifier is blank, the list
            // stays empty and the search is sent with no company.
            SeafarerRecoveriesSearchRequest.Entity.CoyIds = new List<string>();
            if (!string.IsNullOrWhiteSpace(Parameter.Entity.Identifier))
            {
                SeafarerRecoveriesSearchRequest.Entity.CoyIds.Add(Parameter.Entity.Identifier);
            }
            // Search criteria and company must be set on the collection before its Refresh runs
            // the query.
            SeafarerRecoveriesDetailsList.SetSeafarerDetails(SeafarerRecoveriesSearchRequest.Entity);
            SeafarerRecoveriesDetailsList.SetAccountingCompany(accountingCompany);
            SeafarerRecoveriesDetailsList.Refresh();
            RaiseCommandChanges();
        }

        /// <summary>
        /// To initialise RecoveryAction dropdown
        /// </summary>
        public async Task IntialiseRecoveryActionDropdown()
        {
            // The list is reset to empty before the call. If the request is cancelled, the
            // dropdown is left with no actions rather than the previous ones.
            _recoveryActionList = new List<FNAttributeLookupCodeDetails>();
            CancellationToken token = CreateCurrentCancelationToken();
            List<FinanceAttributeLookupCode> financeAttributeLookupCodes = new List<FinanceAttributeLookupCode>();
            financeAttributeLookupCodes.Add(FinanceAttributeLookupCode.SeafarerRecoveriesRecoveryAction);
            if (financeAttributeLookupCodes != null)
            {
                // AddIsBusy and RemoveIsBusy are paired through finally, so the busy indicator is
                // removed even when the call throws.
                AddIsBusy();
                try
                {
                    _recoveryActionList = await VMService.DataService.AccountsServiceCoreAPI.GetFinanceAttributeByLookupCode(
                                          new GetFinanceAttributeByLookupCodeRequest() { LookupCodeList = financeAttributeLookupCodes }, token);
                }
                catch (OperationCanceledException)
                {
                    // Do nothing
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// For setting the number of additional columns to be displayed
        /// </summary>
        /// <param name="item"></param>
        public void SetSelectedColumnsNumber(object item)
        {
            SeafarerRecoveriesAdditionalWrapperColumns columnSelected = null;
            if (item != null)
            {
                columnSelected = item as SeafarerRecoveriesAdditionalWrapperColumns;
            }
            if (AdditionalColumnsWrapper != null && columnSelected != null)
            {
                // The count covers every selected item, not just the toggled one. For example,
                // with CrewId and SignOn ticked, ticking ProcessingError gives SelectedItemCount
                // 3, and unticking SignOn then gives 2.
                AdditionalColumnsWrapper.SelectedItemCount = AdditionalColumnsWrapper.Where(x => x.IsSelected).Count();
                // Each branch copies the toggled item's state into one visibility flag the grid
                // binds to. If AdditionalColumn is not of this enum type, the cast yields null, no
                // branch matches and no flag changes.
                if ((columnSelected.AdditionalColumn as SeafarerRecoveriesAdditionalColumnsEnum?) == SeafarerRecoveriesAdditionalColumnsEnum.CrewId)
                {
                    IsCrewIdChecked = columnSelected.IsSelected;
                }
                else if ((columnSelected.AdditionalColumn as SeafarerRecoveriesAdditionalColumnsEnum?) == SeafarerRecoveriesAdditionalColumnsEnum.SignOn)
                {
                    SignOn = columnSelected.IsSelected;
                }
                else if ((columnSelected.AdditionalColumn as SeafarerRecoveriesAdditionalColumnsEnum?) == SeafarerRecoveriesAdditionalColumnsEnum.SignOff)
                {
                    SignOff = columnSelected.IsSelected;
                }
                else if ((columnSelected.AdditionalColumn as SeafarerRecoveriesAdditionalColumnsEnum?) == SeafarerRecoveriesAdditionalColumnsEnum.InvoiceLineId)
                {
                    IsInvoiceLineIdChecked = columnSelected.IsSelected;
                }
                else if ((columnSelected.AdditionalColumn as SeafarerRecoveriesAdditionalColumnsEnum?) == SeafarerRecoveriesAdditionalColumnsEnum.ProcessingError)
                {
                    IsProcessingErrorChecked = columnSelected.IsSelected;
                }
                else if ((columnSelected.AdditionalColumn as SeafarerRecoveriesAdditionalColumnsEnum?) == SeafarerRecoveriesAdditionalColumnsEnum.OriginalVesselData)
                {
                    IsOriginalVesselDataChecked = columnSelected.IsSelected;
                }
                else if ((columnSelected.AdditionalColumn as SeafarerRecoveriesAdditionalColumnsEnum?) == SeafarerRecoveriesAdditionalColumnsEnum.ProcessingStatus)
                {
                    IsProcessingStatusChecked = columnSelected.IsSelected;
                }
            }
        }

        /// <summary>
        /// Method to clear filters
        /// </summary>
        /// <param name="dataGrid"></param>
        private void ClearFilters(EvraTo.Framework.Resource.Controls.VGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                // Notifications are suspended so that clearing each column's filter does not
                // refilter the grid once per column. Resuming applies the change once at the end.
                dataGrid.FilterDescriptors.SuspendNotifications();

                foreach (var column in dataGrid.Columns)
                {
                    column.ClearFilters();
                }
                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        /// <summary>
        /// Method to raise command changes
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_cancelCommand != null)
            {
                _cancelCommand.RaiseCanExecuteChanged();
            }
            if (_clearFilterCommand != null)
            {
                _clearFilterCommand.RaiseCanExecuteChanged();
            }
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Method to cancel the current operation
        /// </summary>
        public void Cancel()
        {
            // A confirmation is shown only when there are unsaved changes. If the context is not
            // dirty, Cancel does nothing.
            if ((NavigationContext != null) && (NavigationContext.IsDirty))
            {
                VMService.DialogService.Confirm("Are you sure you want to cancel the current operation? Unsaved data will be lost.", obj =>
                {
                    // The dialog result is a nullable bool, and only an explicit true discards the
                    // changes. Closing the dialog or answering no keeps the edits.
                    if (obj.HasValue && obj.Value)
                    {
                        // The dirty state is cleared on both this view model and the navigation
                        // context before reloading, so Save turns disabled again once
                        // RaiseCommandChanges runs.
                        ClearIsDirty();
                        if (NavigationContext != null)
                        {
                            NavigationContext.ClearIsDirty();
                        }
                        if (SeafarerRecoveriesDetailsList != null)
                        {
                            ClearFilters(_dataGrid);
                            GetSeafarerRecoveriesDetails();
                        }
                        RaiseCommandChanges();
                    }
                });
            }
        }

        /// <summary>
        /// Method to check whether the current context can be saved
        /// </summary>
        private bool CanSave()
        {
            // Save needs unsaved changes on the context and a loaded collection. A dirty context
            // with no collection keeps the command disabled.
            return
                 (
                   (NavigationContext != null
                   &&
                   NavigationContext.IsDirty == true
                   )
                   &&
                   SeafarerRecoveriesDetailsList != null
                 );
        }

        /// <summary>
        /// Method to Save the current context
        /// </summary>
        private void Save()
        {
            // Only rows whose own IsDirty is true are sent. The save task is stored but not
            // awaited, so this method returns before the request finishes and the async overload
            // handles its own messages.
            List<EntSeafarerRecoveriesDetailsResponseViewModel> savedData =
                SeafarerRecoveriesDetailsList.Where(x => x.IsDirty == true).ToList();
            Task saveOperation = Save(savedData);
        }

        /// <summary>
        /// Save the data
        /// </summary>
        /// <param name="savedData"></param>
        /// <returns></returns>
        private async Task Save(List<EntSeafarerRecoveriesDetailsResponseViewModel> savedData)
        {
            Boolean isValid = true;
            Boolean isAuxValid = false;
            Boolean isDetailValid = false;
            if (savedData != null && savedData.Any())
            {
                // Validate is called on every row, so the row-level validation state is updated
                // for all of them before any result is shown. isAuxValid and isDetailValid become
                // true once any row reports missing aux or non-aux mandatory details.
                foreach (EntSeafarerRecoveriesDetailsResponseViewModel item in savedData)
                {
                    bool itemValid = item.Validate();
                    isAuxValid = isAuxValid || item.IsAuxMandatoryDetailsMissing;
                    isDetailValid = isDetailValid || item.IsNonAuxMandatoryDetailsMissing;
                    isValid &= itemValid;
                }
                if (!isValid)
                {
                    // Missing non-aux details take precedence over missing aux details, so only
                    // one warning appears. If validation fails with neither flag set, no message
                    // is shown and nothing is saved.
                    if (isDetailValid)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Mandatory fields are missing at detail level.");
                    }
                    else if (isAuxValid)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Mandatory aux fields are missing at detail level.");
                    }
                }
                if (isValid)
                {
                    List<SeafarerRecoveriesSaveRequest> saveRequest = new List<SeafarerRecoveriesSaveRequest>();
                    foreach (EntSeafarerRecoveriesDetailsResponseViewModel item in savedData)
                    {
                        // Each dirty row maps to one request entry. The action is the selected
                        // dropdown item's FlnId, or null when no action is chosen, and the aux
                        // fields are sent as short codes.
                        saveRequest.Add(new SeafarerRecoveriesSaveRequest
                        {
                            SeafarerRecoveryId = item.SeafarerRecoveryId,
                            Action = (item.SelectedRecoveryAction != null ? item.SelectedRecoveryAction.FlnId : null),
                            Account = item.Account,
                            Auxiliary = new AuxiliaryDetail
                            {
                                Aux7Id = item.Aux7ShortCode,
                                Aux8Id = item.Aux8ShortCode,
                                Aux9Id = item.Aux9ShortCode,
                                DepartmentId = item.DepartmentShortCode,
                                EmployeeId = item.EmployeeShortCode,
                                EntityVesselId = item.EntityVesselShortCode,
                                GroupId = item.GroupShortCode,
                                ExpenseId = item.ExpenseShortCode,
                                ProjectId = item.ProjectShortCode,
                                Hfmc1ShortCode = item.Hfmc1ShortCode,
                                Hfmc3ShortCode = item.Hfmc3ShortCode,
                            },
                            CrewMovementId = item.CrewMovementId,
                            IsOBValidated = item.IsOBValidated,
                            ProcessingStatus = item.ProcessingStatus,
                            RecoveryCompanyId = item.RecoveryCompanyId,
                            RecoveryCoyId = item.RecoveryCoyId,
                            ServiceId = item.ServiceId,
                            VesselId = item.VesselId
                        });
                    }
                    // If the call is cancelled, the method returns without a message, without
                    // clearing the dirty state and without reloading the data.
                    CancellationToken cancellationToken = CreateCurrentCancelationToken();
                    Dictionary<string, string> result = null;
                    AddIsBusy();
                    try
                    {
                        result = await VMService.DataService.SSFinanceAPI.SaveOCRSeafarerRecoveryDetails(saveRequest, cancellationToken);
                    }
                    catch (OperationCanceledException)
                    {
                        return;
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // The "Webworker Id" entry is removed before the count check below. A result
                    // holding only that key therefore shows the started message and then the
                    // success message, while a result with other entries also opens the summary.
                    if (result != null && result.ContainsKey("Webworker Id"))
                    {
                        result.Remove("Webworker Id");
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Started the process of Copying Invoice document to Suspense/Reverse Suspense Vouchers.");
                    }

                    if (result == null || result.Count == 0)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Seafarer recovery details saved successfully.");
                    }
                    else if (result != null && result.Count > 0)
                    {
                        // The remaining entries, with the "Webworker Id" key already removed, are
                        // passed to the summary page.
                        VMService.ModuleNavigationService.Invoicing.NavigateSaveSeafarerRecoverySummary(NavigationContext, result, null);
                    }
                    // After either outcome, the dirty flags are cleared and the data is reloaded.
                    // GetSeafarerRecoveriesDetails then rebuilds the collection and refreshes the
                    // commands.
                    ClearIsDirty();
                    if (SeafarerRecoveriesDetailsList != null)
                    {
                        SeafarerRecoveriesDetailsList.ClearIsDirty();
                    }
                    GetSeafarerRecoveriesDetails();
                }
            }
        }

        /// <summary>
        /// To call the export query
        /// </summary>
        /// <param name="gridView"></param>
        private async void Export(VGridView gridView)
        {
            // Export is skipped while the collection is still loading, so an incomplete grid is
            // not written out.
            if (SeafarerRecoveriesDetailsList != null && !SeafarerRecoveriesDetailsList.IsBusy)
            {
                await ExportAsync(gridView);
            }
        }

        /// <summary>
        /// To perform the export operation
        /// </summary>
        /// <param name="gridView"></param>
        private async Task ExportAsync(VGridView gridView)
        {
            // The time parts are not zero-padded; for example, 9:05:03 gives "9-5-3".
            // ToShortDateString follows the current culture; its '/' and '\' become '-'.
            string fileName = string.Format(
                "SeafarerDetails_{0}_{1} {2}-{3}-{4}",
                Parameter.Entity.Identifier,
                DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"),
                DateTime.Now.Hour,
                DateTime.Now.Minute,
                DateTime.Now.Second
                );

            // The header contains a newline, so the company line and "PENDING" appear as two lines
            // in the sheet title.
            string header = String.Format("SEAFARER RECOVERIES ({0})\nPENDING", Parameter.Entity.Identifier);

            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            Stream stream = new MemoryStream();
            // The workbook is built from the grid passed as the command parameter. The two false
            // flags are passed straight to ExportGridHelper.
            Telerik.Windows.Documents.Spreadsheet.Model.Workbook book = ExportGridHelper.CreateWorkbook(gridView, header, false, false);
            formatProvider.Export(book, stream);
            // The stream is rewound to the start after writing, so the download service reads the
            // whole workbook and not from its end.
            stream.Seek(0, SeekOrigin.Begin);
            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The extension comes from the xlsx provider's first supported extension, which is
            // appended to the name built above.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();
            AddIsBusy();
            string path = null;
            try
            {

                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            catch (OperationCanceledException)
            {
                // Do nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null or blank path, for example after a cancelled download, skips both the message
            // and the file opening.
            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported successfully.");
                // Process.Start on a file path opens the file with the application the operating
                // system associates with that extension.
                System.Diagnostics.Process.Start(path);
            }
        }

        /// <summary>
        /// To get company details
        /// </summary>
        private async Task GetCompanyDetails()
        {
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // The identifier of the current entity selects the company. Refresh calls this
                // only when its parameter is not null.
                accountingCompany =
                    await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(Parameter.Entity.Identifier, token);
            }
            catch (OperationCanceledException)
            {
                // Do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Dependency property triggered method
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="args"></param>
        public static void OnDataGridChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // obj is the element the attached property was set on. If that element is not a
            // VGridView, the shared field becomes null and filter clearing does nothing.
            _dataGrid = obj as VGridView;
        }
        #endregion

        #region Clean up
        /// <summary>
        /// To cleanup the model and command itself
        /// </summary>
        public override void Cleanup()
        {
            // The collection is cleaned up before it is cleared and released, matching the order
            // used when GetSeafarerRecoveriesDetails replaces it.
            if (_seafarerRecoveriesDetailsList != null)
            {
                _seafarerRecoveriesDetailsList.Cleanup();
                _seafarerRecoveriesDetailsList.Clear();
                _seafarerRecoveriesDetailsList = null;
            }
            if (_additionalColumnsWrapper != null)
            {
                _additionalColumnsWrapper.Clear();
                _additionalColumnsWrapper = null;
            }
            if (_seafarerRecoveriesSearchRequest != null)
            {
                _seafarerRecoveriesSearchRequest.Cleanup();
                _seafarerRecoveriesSearchRequest = null;
            }
            if (accountingCompany != null)
            {
                accountingCompany = null;
            }
            if (_recoveryActionList != null)
            {
                _recoveryActionList.Clear();
                _recoveryActionList = null;
            }
            // The grid field is static, so clearing it here also removes the grid reference for
            // any other instance of this class until the attached property is set again.
            _dataGrid = null;
            // The command fields are nulled, so if the getters are read again later they build new
            // commands.
            _additionalColumnCheckUncheckedCommand = null;
            _clearFilterCommand = null;
            _cancelCommand = null;
            _saveCommand = null;
            _exportCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
