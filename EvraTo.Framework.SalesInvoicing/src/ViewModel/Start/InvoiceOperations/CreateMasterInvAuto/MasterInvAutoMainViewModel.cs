/*
 * Drives a navigation page that creates, edits, copies or views an automatic master invoice
 * configuration for one supplier company and a set of customer companies. Refresh reads a
 * parameter dictionary. With no HMIId it seeds the supplier fields and loads lookup data for a
 * fresh record. Otherwise it fetches the saved template, loads the same lookups, and then copies
 * the template into the SalesInvoiceWrapperViewModel and the customer list. Save validates the
 * wrapper, builds a SaveAutoMasterInvoiceRequest from its fields and the selected customers, sends
 * it, and on success broadcasts a refresh message and closes. Refresh subscribes to
 * NavigationContext.IsDirtyChanged so command availability follows the dirty state, and Cleanup
 * unsubscribes.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using EvraTo.Framework.Common.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CreateMasterInvAuto
{
    public class MasterInvAutoMainViewModel : BaseNavigationViewModel
    {
        #region Variables

        /// <summary>
        /// Lookup values for finance attribute code F0182, filled by
        /// GetAsyncCrewSpecificAccountType during Refresh.
        /// </summary>
        private List<FNAttributeLookupCodeDetails> _consumeFromTypes;
        /// <summary>
        /// Taken from global settings. It is left unchanged when the settings call returns null or
        /// is cancelled.
        /// </summary>
        private int _paymentTerms;

        /// <summary>
        /// Header fields of the configuration. It is created in Initialise, read by Save, and set
        /// to null by Cleanup.
        /// </summary>
        private SalesInvoiceWrapperViewModel _salesInvoiceMasterData;
        /// <summary>
        /// Assigned in Refresh. When an existing record is loaded, the instance is built with
        /// MapCustomerAfterFetch as a callback.
        /// </summary>
        private MasterInvAutoCustomerListViewModel _customerCompanyList;

        private bool _isCopy;
        private bool _isInViewMode;
        private bool _isInEditMode;

        /// <summary>
        /// Customers of the fetched template. MapCustomerAfterFetch uses them to drop already
        /// chosen companies from the available CompanyList.
        /// </summary>
        private List<AMICustomerDetails> _mapperCustList;

        #endregion

        #region Commands

        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;

        #endregion

        #region Properties

        public List<FNAttributeLookupCodeDetails> ConsumeFromTypes
        {
            get => _consumeFromTypes;
            set => Set(() => ConsumeFromTypes, ref _consumeFromTypes, value);
        }

        public int PaymentTerms
        {
            get => _paymentTerms;
            set => Set(() => PaymentTerms, ref _paymentTerms, value);
        }

        public SalesInvoiceWrapperViewModel SalesInvoiceMasterData
        {
            get => _salesInvoiceMasterData;
            set => Set(() => SalesInvoiceMasterData, ref _salesInvoiceMasterData, value);
        }

        public MasterInvAutoCustomerListViewModel CustomerCompanyList
        {
            get => _customerCompanyList;
            set => Set(() => CustomerCompanyList, ref _customerCompanyList, value);
        }

        public bool IsCopy
        {
            get => _isCopy;
            set => Set(() => IsCopy, ref _isCopy, value);
        }

        public bool IsInViewMode
        {
            get => _isInViewMode;
            set => Set(() => IsInViewMode, ref _isInViewMode, value);
        }

        public bool IsInEditMode
        {
            get => _isInEditMode;
            set => Set(() => IsInEditMode, ref _isInEditMode, value);
        }

        #endregion

        #region Commands

        /// <summary>
        /// Created lazily on first access. Cleanup nulls the field, so a later access builds a new
        /// command.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand = _saveCommand ?? new RelayCommand(Save, CanSave);

        public RelayCommand CancelCommand => _cancelCommand = _cancelCommand ?? new RelayCommand(Cancel, CanCancel);

        #endregion

        #region Constructor

        /// <summary>
        /// Only the icon is passed to the base. The page title is set later in Refresh, depending
        /// on mode.
        /// </summary>
        public MasterInvAutoMainViewModel() : base(null, null, new ResourceIcon("CreateInvoiceGeometry"))
        {

        }

        #endregion

        #region Methods

        #region SaveCommand

        /// <summary>
        /// Save is enabled only while the navigation context reports unsaved changes.
        /// RaiseCommandChanges re-evaluates this whenever IsDirtyChanged fires.
        /// </summary>
        private bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }


        private async void Save()
        {
            // Validation runs on every Save, even when nothing has changed. The request is sent
            // only when validation passes and the page is dirty.
            bool validation = SalesInvoiceMasterData.Validate();
            if (CanSave() & validation)
            {
                var customerDetailsList = GetCustomerDetailsList();

                // HMIId stays null for a new record and for a copy, because
                // SetMasterInvoiceTemplateData assigns it only when IsCopy is false. An empty
                // period description is sent as null rather than as an empty string.
                SaveAutoMasterInvoiceRequest request = new SaveAutoMasterInvoiceRequest
                {
                    HMIId = SalesInvoiceMasterData.HMIId,
                    FNLLineAttribute = SalesInvoiceMasterData.FNLLineAttribute,
                    SrcCmpId = SalesInvoiceMasterData.SrcCmpId,
                    SrcCoyId = SalesInvoiceMasterData.SrcCoyId,
                    CurId = SalesInvoiceMasterData.CurId,
                    BADId = SalesInvoiceMasterData.BADId,
                    ITLId = SalesInvoiceMasterData.ITLId,
                    DepId = SalesInvoiceMasterData.DepId,
                    HMIPaymentTerm = SalesInvoiceMasterData.HMIPaymentTerm,
                    HMIDesc = SalesInvoiceMasterData.HMIDesc,
                    HMIAttribute = SalesInvoiceMasterData.HMIAttribute,
                    HMIMasterName = SalesInvoiceMasterData.HMIMasterName,
                    HMIPeriodDesc = (!string.IsNullOrEmpty(SalesInvoiceMasterData.HMIPeriodDesc))?SalesInvoiceMasterData.HMIPeriodDesc : null,
                    CustomerDetailsList = customerDetailsList
                };

                SaveAutoMasterInvoiceResponse result = null;

                AddIsBusy();

                try
                {
                    // A cancelled call is swallowed and leaves result null. It then falls through
                    // to the generic failure alert below.
                    result = await VMService.DataService.SSFinanceAPI.SaveAutoMasterInvoice(request, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // There are three outcomes. Success closes the page. A failure that carries
                // ErrorMsg shows that message. Anything else, including cancellation or a failure
                // with no message, shows the generic error.
                if (result != null && result.IsSuccess)
                {
                    // A non-null HMIId means an existing record was updated rather than a new one
                    // created.
                    if (SalesInvoiceMasterData.HMIId != null )
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Auto config invoice updated successfully.");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Auto Config Invoice saved successfully.");
                    }
                    // A null payload is sent under this token. Recipients registered for the token
                    // reload the invoice list with their current search parameters.
                    Messenger.Default.Send<SalesInvoiceWrapperViewModel>(null, "Refresh invoice list without changing search parameter");
                    // Both dirty flags are cleared before Close, so the page no longer counts as
                    // having unsaved changes when it closes.
                    SalesInvoiceMasterData.ClearIsDirty();
                    CustomerCompanyList.ClearIsDirty();

                    Close();
                }
                else if (result != null && !string.IsNullOrEmpty(result.ErrorMsg) && !result.IsSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, result.ErrorMsg);
                }
                else { VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save Auto config invoice."); }
            }
        }

        /// <summary>
        /// Turns each selected company lookup into an AMICustomerDetails. Null or empty ids and
        /// names become string.Empty, and a missing IsAPValid becomes false. If no companies are
        /// selected, or the list is null, the result is an empty list.
        /// </summary>
        private List<AMICustomerDetails> GetCustomerDetailsList()
        {
            var customerDetailsList = new List<AMICustomerDetails>();

            if (CustomerCompanyList.SelectedCompanyList != null && CustomerCompanyList.SelectedCompanyList.Any())
            {
                foreach (var companyCode in CustomerCompanyList.SelectedCompanyList)
                {
                    var customerDetail = new AMICustomerDetails
                    {
                        CompanyId = string.IsNullOrEmpty(companyCode.CompanyId) ? string.Empty : companyCode.CompanyId,
                        CompanyName = string.IsNullOrEmpty(companyCode.CompanyName) ? string.Empty : companyCode.CompanyName,
                        CoyId = string.IsNullOrEmpty(companyCode.AccountingCompanyId) ? string.Empty : companyCode.AccountingCompanyId,
                        APvalid = companyCode.IsAPValid.GetValueOrDefault()
                    };
                    customerDetailsList.Add(customerDetail);
                }
            }

            return customerDetailsList;
        }

        #endregion

        #region CancelCommand

        private bool CanCancel()
        {
            return true;
        }

        /// <summary>
        /// Does nothing while the wrapper is null. A clean page closes at once. A dirty page asks
        /// for confirmation and closes only on an explicit true. A false or null answer, such as a
        /// dismissed dialog, keeps the page open.
        /// </summary>
        private void Cancel()
        {
            if (SalesInvoiceMasterData != null)
            {
                if (NavigationContext != null && NavigationContext.IsDirty)
                {
                    VMService.DialogService.Confirm("Are you sure you want to cancel the current operation?", new Action<bool?>(obj =>
                    {
                        if (obj != null && obj.Value)
                        {
                            SalesInvoiceMasterData.ClearIsDirty();
                            CustomerCompanyList.ClearIsDirty();

                            Close();
                        }
                    }));
                }
                else
                {
                    Close();
                }
            }
        }

        #endregion

        /// <summary>
        /// Cancellation is swallowed, so PaymentTerms keeps its previous value when the settings
        /// are not obtained.
        /// </summary>
        private async Task GetGlobalSettingsAsync(CancellationToken token)
        {
            GlobalSettings result = null;

            try
            {
                result = await VMService.UserSessionData.GetGlobalSettings();
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
            }

            if (result != null)
            {
                PaymentTerms = result.PaymentTerms;
            }
        }

        /// <summary>
        /// Any change in the dirty state re-checks whether Save and Cancel can run.
        /// </summary>
        private void NavigationContext_IsDirtyChanged(object sender, EventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Notifies both commands of this page, then lets the base class notify its own.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            if (CancelCommand != null)
            {
                CancelCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Requests lookup values for the single code F0182. If the call is cancelled,
        /// ConsumeFromTypes keeps its previous value.
        /// </summary>
        private async Task GetAsyncCrewSpecificAccountType(CancellationToken token)
        {
            var financeAttributeLookupCodes = new List<FinanceAttributeLookupCode>
            {
                EvraTo.DataServices.Shared.Enumerations.Accounts.FinanceAttributeLookupCode.F0182
            };

            if (financeAttributeLookupCodes != null)
            {
                try
                {
                    ConsumeFromTypes = await VMService.DataService.AccountsServiceCoreAPI.GetFinanceAttributeByLookupCode(new GetFinanceAttributeByLookupCodeRequest { LookupCodeList = financeAttributeLookupCodes }, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Returns null on cancellation. Refresh treats null as no record and skips the rest of the
        /// edit setup.
        /// </summary>
        private async Task<SaveAutoMasterInvoiceRequest> FetchMasterInvoiceTemplateRecord(string hmiId)
        {
            try
            {
                var result = await VMService.DataService.SSFinanceAPI.GetMasterTemplateEditFetchQuery(hmiId, CreateCurrentCancelationToken());
                return result;
            }
            catch (OperationCanceledException)
            {
                return null;
            }
        }

        /// <summary>
        /// Copies the fetched template into the wrapper field by field. It picks the invoice
        /// template whose id equals ITLId; if several keys match, the last one wins. It then
        /// appends the saved customers, as lookup wrappers, to SelectedCompanyList. Except when
        /// copying, it restores HMIId and clears the dirty state so a freshly loaded edit starts
        /// unchanged. A copy keeps HMIId empty, so Save creates a new record.
        /// </summary>
        private void SetMasterInvoiceTemplateData(SaveAutoMasterInvoiceRequest result)
        {
            SalesInvoiceMasterData.SrcCmpId = result.SrcCmpId;
            SalesInvoiceMasterData.SrcCoyId = result.SrcCoyId;
            SalesInvoiceMasterData.FNLLineAttribute = result.FNLLineAttribute;
            SalesInvoiceMasterData.CurId = result.CurId;
            SalesInvoiceMasterData.ITLId = result.ITLId;
            SalesInvoiceMasterData.BADId = result.BADId;
            SalesInvoiceMasterData.DepId = result.DepId;
            SalesInvoiceMasterData.HMIAttribute = result.HMIAttribute;
            SalesInvoiceMasterData.HMIPaymentTerm = result.HMIPaymentTerm;
            SalesInvoiceMasterData.HMIMasterName = result.HMIMasterName;
            SalesInvoiceMasterData.HMIDesc = result.HMIDesc;
            SalesInvoiceMasterData.HMIPeriodDesc = result.HMIPeriodDesc;
            foreach (var keyValue in SalesInvoiceMasterData.InvoiceTemplateTypesList)
            {
                if (EnumsHelper.GetKeyValue(keyValue.Key) == result.ITLId)
                {
                    SalesInvoiceMasterData.SelectedInvoiceTemplateValue = keyValue.Key;
                }
            }
            _mapperCustList = result.CustomerDetailsList;

            // Saved customers are reshaped into CompanySearchResponse, the form the company lookup
            // wrapper takes. CoyId maps to AccountingCompanyId and APvalid maps to IsAPValid.
            var matchedList = _mapperCustList.Select(existingCustomer => new CompanySearchResponse
            {
                CompanyId = existingCustomer.CompanyId,
                AccountingCompanyId = existingCustomer.CoyId,
                CompanyName = existingCustomer.CompanyName,
                IsAPValid = existingCustomer.APvalid
            }).ToList();

            var matchedCustomerlist = matchedList.Select(x => new Common.Module.ViewModel.Lookups.Data.CompanyLookupWrapper(NavigationContext, x)).ToList();
            CustomerCompanyList.SelectedCompanyList.AddRange(matchedCustomerlist);

            if (!IsCopy)
            {
                SalesInvoiceMasterData.HMIId = result.HMIId;
                SalesInvoiceMasterData.ClearIsDirty();
            }
        }

        /// <summary>
        /// Passed to MasterInvAutoCustomerListViewModel as a callback. It removes from the
        /// available CompanyList every company already saved on the template, so a company cannot
        /// be picked twice. In view mode nothing is removed.
        /// </summary>
        private void MapCustomerAfterFetch()
        {
            if (_mapperCustList != null && !IsInViewMode)
            {
                var matchedCompany = new List<Common.Module.ViewModel.Lookups.Data.CompanyLookupWrapper>();
                foreach (var customer in _mapperCustList)
                {
                    // A match needs an equal CompanyId. A saved customer with a CoyId matches only
                    // the same AccountingCompanyId. For example, CompanyId "A" with CoyId ""
                    // matches an entry "A" whose AccountingCompanyId is null, but not one whose
                    // AccountingCompanyId is "X".
                    var matched = CustomerCompanyList.CompanyList.FirstOrDefault(x =>
                    x.CompanyId == customer.CompanyId &&
                    (!string.IsNullOrEmpty(customer.CoyId) ? x.AccountingCompanyId == customer.CoyId :
                    x.AccountingCompanyId == null));

                    if (matched != null)
                    {
                        matchedCompany.Add(matched);
                    }
                }
                foreach (var customer in matchedCompany)
                {
                    CustomerCompanyList.CompanyList.Remove(customer);
                }
            }
        }

        #endregion

        #region Base Methods

        /// <summary>
        /// The wrapper starts from an empty request bound to NavigationContext. Refresh later fills
        /// it for either the create or the edit path.
        /// </summary>
        protected override void Initialise()
        {
            SalesInvoiceMasterData = new SalesInvoiceWrapperViewModel(NavigationContext, new SaveAutoMasterInvoiceRequest());

            base.Initialise();
        }

        /// <summary>
        /// A non-dictionary parameter skips straight to base.Refresh. The keys "IsCopy", "HMIId",
        /// "SupplierCompanyId", "AccountingCompanyId" and "AccountingCompanyName" are read by
        /// direct indexing and casts, so they must be present with the right types. "IsInViewMode"
        /// and "IsInEditMode" are optional.
        /// </summary>
        protected async override void Refresh(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                var parameterList = parameter as Dictionary<string, object>;

                if (parameterList != null && SalesInvoiceMasterData != null)
                {
                    IsCopy = (bool)parameterList["IsCopy"];

                    if (parameterList.ContainsKey("IsInViewMode"))
                    {
                        IsInViewMode = (bool)parameterList["IsInViewMode"];
                        Title = "View Master Invoice";
                    }
                    // This if/else always sets the title, replacing the view title set just above.
                    // For example, view mode without an edit key ends with the create title. Only
                    // the existing-record path later restores "View Master Invoice".
                    if (parameterList.ContainsKey("IsInEditMode"))
                    {
                        IsInEditMode = (bool)parameterList["IsInEditMode"];
                        Title = "Edit Auto Config (HOB/R&R)";
                    }
                    else
                    {
                        Title = "Create Auto Config (HOB/R&R)";
                    }

                    var HMId = (string)parameterList["HMIId"];
                    // An empty id means a new configuration. The customer list then gets no
                    // mapping callback, because there are no saved customers to remove.
                    if (string.IsNullOrEmpty(HMId))
                    {
                        CustomerCompanyList = new MasterInvAutoCustomerListViewModel(NavigationContext, IsInViewMode);

                        SalesInvoiceMasterData.SrcCmpId = (string)parameterList["SupplierCompanyId"];
                        SalesInvoiceMasterData.SrcCoyId = (string)parameterList["AccountingCompanyId"];
                        SalesInvoiceMasterData.SupplierCompanyName = (string)parameterList["AccountingCompanyName"];
                        RaisePropertyChanged(() => SalesInvoiceMasterData.SrcCoyId);
                        // The dirty state is cleared after seeding the supplier fields, so values
                        // prefilled from the parameters do not enable Save.
                        SalesInvoiceMasterData.ClearIsDirty();
                        RaisePropertyChanged(() => SalesInvoiceMasterData.InvoicingCompany);

                        var cancelationToken = GetCurrentCancellationToken();

                        AddIsBusy();

                        try
                        {
                            // The wrapper details, the F0182 lookup and the global settings load
                            // concurrently under one busy indicator. Cancellation is swallowed,
                            // and the indicator is removed in finally.
                            await Task.WhenAll(new Task[] {
                                SalesInvoiceMasterData.LoadRequiredDetails(),
                                GetAsyncCrewSpecificAccountType(cancelationToken),
                                GetGlobalSettingsAsync(cancelationToken)
                            }).WithCatchCancellation();
                        }
                        catch (OperationCanceledException)
                        {
                        }
                        finally
                        {
                            RemoveIsBusy();
                        }
                    }
                    else
                    {
                        SaveAutoMasterInvoiceRequest masterInvoiceTemplateData = null;
                        // The template is fetched before the customer list is created. If it comes
                        // back null, the rest of this branch is skipped and CustomerCompanyList is
                        // not replaced.
                        masterInvoiceTemplateData = await FetchMasterInvoiceTemplateRecord(HMId);

                        if (masterInvoiceTemplateData != null)
                        {
                            CustomerCompanyList = new MasterInvAutoCustomerListViewModel(NavigationContext, new Action(MapCustomerAfterFetch), IsInViewMode);

                            SalesInvoiceMasterData.SrcCmpId = (string)parameterList["SupplierCompanyId"];
                            SalesInvoiceMasterData.SrcCoyId = (string)parameterList["AccountingCompanyId"];
                            SalesInvoiceMasterData.SupplierCompanyName = (string)parameterList["AccountingCompanyName"];

                            // HMIAttribute is taken from the template here, ahead of the
                            // concurrent loads. The remaining template fields are applied only
                            // after those loads end.
                            SalesInvoiceMasterData.HMIAttribute = masterInvoiceTemplateData.HMIAttribute;
                            RaisePropertyChanged(() => SalesInvoiceMasterData.SrcCoyId);

                            if (IsInViewMode)
                            {
                                Title = "View Master Invoice";
                            }

                            SalesInvoiceMasterData.ClearIsDirty();
                            RaisePropertyChanged(() => SalesInvoiceMasterData.InvoicingCompany);

                            var cancelationToken = GetCurrentCancellationToken();

                            AddIsBusy();

                            try
                            {
                                await Task.WhenAll(new Task[] {
                                    SalesInvoiceMasterData.LoadRequiredDetails(),
                                        GetAsyncCrewSpecificAccountType(cancelationToken),
                                        GetGlobalSettingsAsync(cancelationToken)
                                }).WithCatchCancellation();
                            }
                            catch (OperationCanceledException)
                            {

                            }
                            finally
                            {
                                // Placed in finally so the template is applied after the
                                // concurrent loads complete or are cancelled, and before the busy
                                // indicator is removed.
                                SetMasterInvoiceTemplateData(masterInvoiceTemplateData);
                                RemoveIsBusy();
                            }
                        }

                        masterInvoiceTemplateData = null;
                    }

                    // Only a brand-new create takes defaults from InvoiceApOriginDetails. A
                    // template id that is not a valid InvoiceTemplateTypes id falls back to
                    // Default. RemoveCoverInvoice is true only when Attribute equals 1, and a null
                    // Attribute gives false.
                    if (!IsInViewMode && !IsInEditMode && !IsCopy)
                    {
                        if (SalesInvoiceMasterData.InvoiceApOriginDetails != null)
                        {
                            if (!string.IsNullOrWhiteSpace(SalesInvoiceMasterData.InvoiceApOriginDetails.ItlId))
                            {
                                SalesInvoiceMasterData.SelectedInvoiceTemplateValue = EnumsHelper.HasValidEnumById<InvoiceTemplateTypes>(SalesInvoiceMasterData.InvoiceApOriginDetails.ItlId) ? EnumsHelper.GetEnumById<InvoiceTemplateTypes>(SalesInvoiceMasterData.InvoiceApOriginDetails.ItlId) : InvoiceTemplateTypes.Default;
                            }
                            SalesInvoiceMasterData.RemoveCoverInvoice = SalesInvoiceMasterData.InvoiceApOriginDetails.Attribute.HasValue && SalesInvoiceMasterData.InvoiceApOriginDetails.Attribute.Value == 1;
                            SalesInvoiceMasterData.ShowZeroTotalLines = SalesInvoiceMasterData.InvoiceApOriginDetails.IsDefaultShowZeroTotalLines;
                        }
                    }

                    HMId = null;
                }
                parameterList = null;
            }
            base.Refresh(parameter);
            // The subscription is made after base.Refresh, so later dirty changes re-evaluate Save
            // and Cancel. Cleanup removes the handler.
            NavigationContext.IsDirtyChanged += NavigationContext_IsDirtyChanged;
        }

        /// <summary>
        /// Unsubscribes from the navigation context, cleans up and releases both child view models,
        /// and drops the fetched customer list. It also nulls the command fields so their getters
        /// would build new instances.
        /// </summary>
        public override void Cleanup()
        {
            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged -= NavigationContext_IsDirtyChanged;
            }

            if (_salesInvoiceMasterData != null)
            {
                _salesInvoiceMasterData.Cleanup();
                _salesInvoiceMasterData = null;
            }

            if (_customerCompanyList != null)
            {
                _customerCompanyList.Cleanup();
                _customerCompanyList = null;
            }

            if (_mapperCustList != null)
            {
                _mapperCustList = null;
            }

            _saveCommand = null;
            _cancelCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
