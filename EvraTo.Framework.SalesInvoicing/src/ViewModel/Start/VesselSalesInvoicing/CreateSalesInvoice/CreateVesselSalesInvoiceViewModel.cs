/*
 * Runs the screen that creates, edits, copies or reverses a vessel sales invoice, a master invoice
 * or a credit note. Refresh copies a parameter dictionary into private fields, loads the
 * accounting company, currency, country and document data in parallel, and then builds a header
 * wrapper. That wrapper comes from a fetched invoice for edit, copy or reverse, or from an empty
 * entity for a new invoice, and Refresh then sets the title and invoice type. A master invoice
 * picked in a dialog arrives through the MvvmLight messenger and replaces the wrapper; the lines
 * it displaces are queued for deletion. Save recalculates line amounts, posts the entity, uploads
 * up to ten queued documents under the new invoice id and closes. The wrapper, the currency lists,
 * the document collection and one shared cancellation token (released and recreated by each load)
 * are the state these methods share.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing.CreateSalesInvoice
{
    /// <summary>
    /// Keeps all screen state in private fields that Refresh fills. Each load path replaces
    /// VesselSalesInvoiceDetail with a new wrapper, built from the same field values, instead of
    /// changing the old one.
    /// </summary>
    public class CreateVesselSalesInvoiceViewModel : BaseNavigationViewModel
    {
        #region Fields
        private string _supplierCompanyName;
        /// <summary>
        /// Read from the "SupplierChartID" key and passed on to every wrapper and dialog this class
        /// opens.
        /// </summary>
        private string _chartHeaderId;
        /// <summary>
        /// Read from the "SupplierCoyID" key. It keys the company lookup, the document collections,
        /// the default-country lookup and the document uploads.
        /// </summary>
        private string _supplierCoyId;
        private string _baseCurrency;
        private object _parameter;
        /// <summary>
        /// Read from the "InvoiceHeaderId" key with ToString. GetData fetches the invoice by this
        /// id, and it also keys the document collections.
        /// </summary>
        private string _invoiceHeaderId;
        private string _localCurrency;
        private bool _isCopy;
        private bool _isReverseInvoice;
        /// <summary>
        /// Filled by GetAllowedExtension and searched by file extension in SaveHeaderDocuments. It
        /// stays null until that call has completed.
        /// </summary>
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        private bool _isMasterInvoice;
        private bool _isCreditNote;
        private string _invoiceType;
        private bool _isInEditMode;
        private List<Lookup> _fullCurrencyList;
        private List<Lookup> _currencyList;
        private VesselSalesInvoiceHeaderWrapperViewModel _vesselSalesInvoiceDetail;
        /// <summary>
        /// Not read from the parameters. GetBaseParameter sets it from the accounting company's
        /// company record. If that lookup returns nothing, it keeps its earlier value, and
        /// GetCurrencies does nothing while it is null.
        /// </summary>
        private string _supplierCompanyId;
        /// <summary>
        /// Documents queued for upload. AddDocument creates it on demand, UpdateDocumentList
        /// replaces it, and GetDocumentData loads it for an edited non-master invoice.
        /// SaveHeaderDocuments nulls it once the upload has run.
        /// </summary>
        private VesselSalesInvoicingDocumentCollectionViewModel _newDocList;
        private bool _showAddDocuments;
        private List<CountryDetails> _countries;
        private int _documentCount;
        private RelayCommand _createFromMasterCommand;
        private RelayCommand _saveCommand;
        private RelayCommand _basicLineItemsCommand;
        private RelayCommand _addDocumentsCommand;
        private RelayCommand _showDocumentListCommand;
        #endregion

        #region Properties
        public string InvoiceType
        {
            get
            {
                return _invoiceType;
            }
            set
            {
                Set(() => InvoiceType, ref _invoiceType, value);
            }
        }

        public bool IsInEditMode
        {
            get
            {
                return _isInEditMode;
            }
            set
            {
                Set(() => IsInEditMode, ref _isInEditMode, value);
            }
        }

        /// <summary>
        /// Every currency, with each Description rewritten by GetCurrencyLookup as "identifier -
        /// description".
        /// </summary>
        public List<Lookup> FullCurrencyList
        {
            get
            {
                return _fullCurrencyList;
            }
            set
            {
                Set(() => FullCurrencyList, ref _fullCurrencyList, value);
            }
        }

        /// <summary>
        /// The part of FullCurrencyList that the supplier company accepts. It stays null when the
        /// supplier has no currencies or the company id is unknown, and Refresh treats null as
        /// acceptable.
        /// </summary>
        public List<Lookup> CurrencyList
        {
            get
            {
                return _currencyList;
            }
            set
            {
                Set(() => CurrencyList, ref _currencyList, value);
            }
        }

        /// <summary>
        /// Header wrapper for the invoice on screen. Each load replaces it, and each replacement is
        /// given OnPropertyChanged so that edits refresh the command states.
        /// </summary>
        public VesselSalesInvoiceHeaderWrapperViewModel VesselSalesInvoiceDetail
        {
            get
            {
                return _vesselSalesInvoiceDetail;
            }

            set
            {
                Set(() => VesselSalesInvoiceDetail, ref _vesselSalesInvoiceDetail, value);
            }
        }

        /// <summary>
        /// GetBaseParameter writes the backing field directly, so that update raises no change
        /// notification.
        /// </summary>
        public string SupplierCompanyId
        {
            get
            {
                return _supplierCompanyId;
            }

            set
            {
                Set(() => SupplierCompanyId, ref _supplierCompanyId, value);
            }
        }

        public bool ShowAddDocuments
        {
            get
            {
                return _showAddDocuments;
            }
            set
            {
                Set(() => ShowAddDocuments, ref _showAddDocuments, value);
            }
        }
        public CalloutViewModel<string, CompanyEntityDetails> CustomerDetail { get; private set; }

        public List<CountryDetails> Countries
        {
            get
            {
                return _countries;
            }
            set
            {
                Set(() => Countries, ref _countries, value);
            }
        }

        /// <summary>
        /// Number of documents in _newDocList, shown to the user. It is updated by GetDocumentData
        /// and UpdateDocumentList.
        /// </summary>
        public int DocumentCount
        {
            get
            {
                return _documentCount;
            }
            set
            {
                Set(() => DocumentCount, ref _documentCount, value);
            }
        }

        public RelayCommand CreateFromMasterCommand
        {
            get
            {
                // The command is created on first access. RaiseCommandChanges only refreshes
                // commands that already exist, so a command never read by a binding is never
                // refreshed.
                return _createFromMasterCommand ?? (_createFromMasterCommand = new RelayCommand(CreateFromMaster, CanCreateFromMaster));
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // RelayCommand takes an Action, so the async lambda runs as async void. The
                // command returns as soon as Save reaches its first await.
                return _saveCommand ?? (_saveCommand = new RelayCommand(async () => await Save(), CanSave));
            }
        }

        public RelayCommand BasicLineItemsCommand
        {
            get
            {
                return _basicLineItemsCommand ?? (_basicLineItemsCommand = new RelayCommand(BasicLineItems, CanBasicLineItems));
            }
        }

        public RelayCommand AddDocumentsCommand
        {
            get
            {
                return _addDocumentsCommand ?? (_addDocumentsCommand = new RelayCommand(AddDocument, CanAddDocument));
            }
        }

        public RelayCommand ShowDocumentListCommand
        {
            get
            {
                // Has no CanExecute, so the command is always enabled. ViewDocument does nothing
                // when no documents are queued.
                return _showDocumentListCommand ?? (_showDocumentListCommand = new RelayCommand(ViewDocument));
            }
        }
        #endregion

        #region Overriders
        /// <summary>
        /// async void override. A non-null parameter triggers the full reload. A null parameter
        /// only reruns the title and dirty-tracking logic, using field values kept from the last
        /// call.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // Releases the old wrapper before any path builds a new one. The reference is kept
                // until that replacement is assigned.
                CleanupVesselSalesInvoiceDetailBeforeRefresh();
                // The token is NavigationContext.ID, so only master selections sent for this
                // navigation context reach AttachActionAfterSelectingMaster.
                Messenger.Default.Register<VesselSalesInvoiceHeaderWrapperViewModel>(this, NavigationContext.ID, AttachActionAfterSelectingMaster);
                _parameter = parameter;
                // The parameter is read as a Dictionary<string, object>. A missing key leaves its
                // field at the value from an earlier Refresh, and the bool casts throw if a value
                // is not a bool.
                var param = parameter as Dictionary<string, object>;

                if (param.ContainsKey("IsCopyInvoice"))
                {
                    _isCopy = (bool)param["IsCopyInvoice"];
                }

                if (param.ContainsKey("BaseCurrency"))
                {
                    _baseCurrency = param["BaseCurrency"] as string;
                }

                if (param.ContainsKey("SupplierChartID"))
                {
                    _chartHeaderId = (string)param["SupplierChartID"];
                }

                if (param.ContainsKey("SupplierCoyID"))
                {
                    _supplierCoyId = (string)param["SupplierCoyID"];
                }

                if (param.ContainsKey("SupplierVesselName"))
                {
                    _supplierCompanyName = (string)param["SupplierVesselName"];
                }

                if (param.ContainsKey("IsCreditNote"))
                {
                    _isCreditNote = (bool)param["IsCreditNote"];
                }

                if (param.ContainsKey("IsMasterInvoice"))
                {
                    _isMasterInvoice = (bool)param["IsMasterInvoice"];
                }

                if (param.ContainsKey("IsEdit"))
                {
                    IsInEditMode = (bool)param["IsEdit"];
                }

                if (param.ContainsKey("InvoiceHeaderId"))
                {
                    // ToString lets the id arrive as any type, not only as a string.
                    _invoiceHeaderId = param["InvoiceHeaderId"].ToString();
                }
                if (param.ContainsKey("LocalCurrency"))
                {
                    _localCurrency = param["LocalCurrency"] as string;
                }

                if (param.ContainsKey("IsReverseInvoice"))
                {
                    _isReverseInvoice = (bool)param["IsReverseInvoice"];
                }
                // Must finish first. GetData and the wrappers need _supplierCompanyId and the
                // currency lists, and SetDefaultCountry and the master handler need Countries.
                await GetServiceData();
                // An edit loads the invoice immediately. A copy or reversal first asks whether to
                // copy auxiliaries and loads inside OnCopyWithAuxiliary. Any other case starts
                // from an empty entity.
                if (IsInEditMode)
                {
                    await GetData(false);
                }
                else if (_isCopy || _isReverseInvoice)
                {
                    VMService.ModuleNavigationService.SalesInvoicing.CopyVesselSalesInvoiceWithAuxiliaryDialogView(NavigationContext, OnCopyWithAuxiliary);
                }
                else
                {
                    if (_isMasterInvoice)
                    {
                        // A master invoice starts with its destination set to the supplier's own
                        // company and accounting company ids. A plain sales invoice starts with an
                        // empty entity.
                        VesselSalesInvoiceDetail = new VesselSalesInvoiceHeaderWrapperViewModel(new VesselSalesInvoiceHeaderWrapperParameters
                        {
                            Context = NavigationContext,
                            Entity = new VessInvoiceHeaderTemporaryMain() { DestinationCompanyId = _supplierCompanyId, DestinationCoyId = _supplierCoyId },
                            OnValueChanges = RaiseCommandChanges,
                            BaseCurrency = _baseCurrency,
                            ChartHeaderId = _chartHeaderId,
                            SupplierCoyId = _supplierCoyId,
                            SupplierCompanyName = _supplierCompanyName,
                            IsInEditMode = _isInEditMode,
                            IsCreditNote = _isCreditNote,
                            IsMasterInvoice = _isMasterInvoice,
                            SourceCompanyId = _supplierCompanyId,
                            LocalCurrency = _localCurrency,
                            IsCopyMode = _isCopy,
                            IsReverseInvoice = _isReverseInvoice
                        });
                        // Loads the wrapper's own lookups before the user can edit it.
                        await VesselSalesInvoiceDetail.GetAllServiceData();
                    }
                    else
                    {

                        VesselSalesInvoiceDetail = new VesselSalesInvoiceHeaderWrapperViewModel(new VesselSalesInvoiceHeaderWrapperParameters
                        {
                            Context = NavigationContext,
                            Entity = new VessInvoiceHeaderTemporaryMain(),
                            OnValueChanges = RaiseCommandChanges,
                            BaseCurrency = _baseCurrency,
                            ChartHeaderId = _chartHeaderId,
                            SupplierCoyId = _supplierCoyId,
                            SupplierCompanyName = _supplierCompanyName,
                            IsInEditMode = _isInEditMode,
                            IsCreditNote = _isCreditNote,
                            IsMasterInvoice = _isMasterInvoice,
                            SourceCompanyId = _supplierCompanyId,
                            LocalCurrency = _localCurrency,
                            IsCopyMode = _isCopy,
                            IsReverseInvoice = _isReverseInvoice
                        });
                        await VesselSalesInvoiceDetail.GetAllServiceData();
                    }

                    // New invoices can take documents straight away. Edit mode leaves the flag as
                    // it was.
                    ShowAddDocuments = true;
                }

                param = null;
            }

            // The checks run in this order and the first match wins: credit note, master, edit,
            // copy, reverse, plain create. A default country is set only on the create paths.
            if (_isCreditNote)
            {
                Title = "Create credit note invoice";
                InvoiceType = "Credit Note";
                await SetDefaultCountry();
            }
            else if (_isMasterInvoice)
            {
                if (IsInEditMode)
                {
                    Title = "Edit Master Invoice";
                    Description = "Edit Master Invoice";
                    InvoiceType = "Master Invoice";
                }
                else
                {
                    Title = "Create Master Invoice";
                    Description = "Create Master Invoice";
                    InvoiceType = "Master Invoice";
                    await SetDefaultCountry();
                }

            }
            else if (IsInEditMode)
            {
                // In edit mode the credit-note status comes from the loaded wrapper, not from the
                // IsCreditNote parameter.
                if (VesselSalesInvoiceDetail != null && VesselSalesInvoiceDetail.IsCreditNote)
                {
                    Title = "Edit Credit Invoice";
                    InvoiceType = "Credit Note";
                }
                else
                {
                    Title = "Edit Sales Invoice";
                    InvoiceType = "Sales Invoice";
                }

            }
            else if (_isCopy)
            {
                // If the auxiliary dialog has not called back yet, the wrapper is null here and
                // the title falls through to "Copy Sales Invoice". OnCopyWithAuxiliary calls
                // SetTitleForCopy again after loading.
                SetTitleForCopy();
                ShowAddDocuments = true;
            }
            else if (_isReverseInvoice)
            {
                Title = "Create credit note invoice";
                InvoiceType = "Credit Note";
                ShowAddDocuments = true;
            }
            else
            {
                Title = "Create Sales Invoice";
                InvoiceType = "Sales Invoice";
                await SetDefaultCountry();
            }

            // Dirty tracking starts here only for newly created invoices. Edited, copied and
            // reversed invoices start it in OnRefreshComplete once the wrapper has loaded. The
            // currency test fails only for an empty list: null passes, and so does a list with one
            // or more entries.
            if (VesselSalesInvoiceDetail != null && !IsInEditMode && !_isCopy && !_isReverseInvoice
                && (CurrencyList == null || (CurrencyList != null && CurrencyList.Any())))
            {
                VesselSalesInvoiceDetail.PropertyChanged += OnPropertyChanged;
                SetMarkingdirty();
            }

            RaiseCommandChanges();
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Credit note is checked before master, so a wrapper flagged as both gets the credit-note
        /// title.
        /// </summary>
        public void SetTitleForCopy()
        {
            if (VesselSalesInvoiceDetail != null && VesselSalesInvoiceDetail.IsCreditNote)
            {
                Title = "Copy Credit Invoice";
                InvoiceType = "Credit Note";
            }
            else if (VesselSalesInvoiceDetail != null && VesselSalesInvoiceDetail.IsMasterInvoice)
            {
                Title = "Copy Master Invoice";
                InvoiceType = "Master Invoice";
            }
            else
            {
                Title = "Copy Sales Invoice";
                InvoiceType = "Sales Invoice";
            }
        }
        /// <summary>
        /// Callback from the add-document dialog. It builds a fresh collection for the current
        /// company and invoice, copies the dialog's items into it and updates the count.
        /// </summary>
        private void UpdateDocumentList(object docList)
        {
            _newDocList = new VesselSalesInvoicingDocumentCollectionViewModel(NavigationContext, _supplierCoyId,
                _invoiceHeaderId);
            // The items are wrapped in a new SpecialisedObservableCollection for this context
            // before they are added.
            _newDocList.AddRange(new SpecialisedObservableCollection<VesselSalesInvoicingCloudDocumentWrapper>(NavigationContext, (docList as SpecialisedObservableCollection<VesselSalesInvoicingCloudDocumentWrapper>)));
            DocumentCount = _newDocList.Count;
            RaiseCommandChanges();
        }
        /// <summary>
        /// Releases any earlier token and creates a new one for these loads. A cancellation is
        /// swallowed, and the busy count is always decremented.
        /// </summary>
        private async Task GetServiceData()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // The four loads are independent, so they run together. GetCurrencies runs only
                // afterwards, because it filters FullCurrencyList and needs _supplierCompanyId,
                // which two of those loads set.
                await Task.WhenAll(GetBaseParameter(token), GetCurrencyLookup(token), SetCountriesAsync(token), GetDocumentData(token));
                await GetCurrencies(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Only an edited non-master invoice has its existing documents fetched. Every other case
        /// starts with no documents.
        /// </summary>
        private async Task GetDocumentData(CancellationToken token)
        {
            if (IsInEditMode && !_isMasterInvoice)
            {
                _newDocList = new VesselSalesInvoicingDocumentCollectionViewModel(NavigationContext, _supplierCoyId,
                _invoiceHeaderId);
                await _newDocList.GetData(token);
                DocumentCount = _newDocList.Count;
            }
        }
        /// <summary>
        /// Messenger handler for the master picked in the dialog. A null message is ignored.
        /// </summary>
        private void AttachActionAfterSelectingMaster(VesselSalesInvoiceHeaderWrapperViewModel item)
        {
            if (item != null)
            {
                SetMasterInvoiceDetails(item);
                // Notifies the nested routing path after the wrapper has been swapped.
                RaisePropertyChanged(() => VesselSalesInvoiceDetail.SelectedInvoiceRouting);
            }
        }
        /// <summary>
        /// async void, so callers continue before the new wrapper has finished loading. The new
        /// wrapper carries the master's Attribute and, when editing, the previous InvId, so that
        /// saving updates the same invoice.
        /// </summary>
        private async void SetMasterInvoiceDetails(VesselSalesInvoiceHeaderWrapperViewModel selectedMaster)
        {
            if (selectedMaster != null)
            {
                // Only an edited invoice keeps its id and has its saved lines replaced; a copy or
                // reversal is saved as a new invoice, so the source's lines are not queued.
                var previousDetail = _isCopy || _isReverseInvoice ? null : VesselSalesInvoiceDetail;
                VesselSalesInvoiceDetail = new VesselSalesInvoiceHeaderWrapperViewModel(
                        new VesselSalesInvoiceHeaderWrapperParameters
                        {
                            Context = NavigationContext,
                            Entity = new VessInvoiceHeaderTemporaryMain
                            {
                                Attribute = selectedMaster.Attribute,
                                InvId = previousDetail?.Entity?.InvId
                            },
                            OnValueChanges = RaiseCommandChanges,
                            BaseCurrency = _baseCurrency,
                            ChartHeaderId = _chartHeaderId,
                            SupplierCoyId = _supplierCoyId,
                            SupplierCompanyName = _supplierCompanyName,
                            IsInEditMode = _isInEditMode,
                            IsCreditNote = _isCreditNote,
                            IsMasterInvoice = _isMasterInvoice,
                            SourceCompanyId = _supplierCompanyId,
                            LocalCurrency = _localCurrency,
                            IsCopyMode = _isCopy,
                            IsReverseInvoice = _isReverseInvoice,
                            MarkIsDirty = true
                        });
                // Loads lookups before any field is copied from the master.
                await VesselSalesInvoiceDetail.GetAllServiceData();

                // The result is a normal invoice built from the master, so the master attribute is
                // removed and AP invoice creation is switched off and locked.
                VesselSalesInvoiceDetail.RemoveMasterAttribute();
                VesselSalesInvoiceDetail.CreateAPInvoice = false;
                VesselSalesInvoiceDetail.IsCreateAPEnabled = false;

                // Makes sure the list exists so the AddRange calls below have a target.
                if (VesselSalesInvoiceDetail != null && VesselSalesInvoiceDetail.DeletedIndIds == null)
                {
                    VesselSalesInvoiceDetail.DeletedIndIds = new List<string>();
                }

                // Carries forward header-level deletions that the previous wrapper had already
                // queued.
                if (previousDetail != null && previousDetail.DeletedIndIds != null && VesselSalesInvoiceDetail.DeletedIndIds != null)
                {
                    VesselSalesInvoiceDetail.DeletedIndIds.AddRange(previousDetail.DeletedIndIds);
                }

                // Line IDs on the previous wrapper's lines, and lines it already marked deleted,
                // are queued for deletion because its lines are replaced by the master's lines.
                // Blank IDs are skipped.
                if (VesselSalesInvoiceDetail != null && VesselSalesInvoiceDetail.DeletedIndIds != null && previousDetail != null && previousDetail.SalesInvoiceDetail != null)
                {
                    if (previousDetail.SalesInvoiceDetail.DeletedInvoiceDetailLineIndId != null && previousDetail.SalesInvoiceDetail.DeletedInvoiceDetailLineIndId.Any(x => !string.IsNullOrWhiteSpace(x)))
                    {
                        VesselSalesInvoiceDetail.DeletedIndIds.AddRange(previousDetail.SalesInvoiceDetail.DeletedInvoiceDetailLineIndId
                        .Where(x => !string.IsNullOrWhiteSpace(x))
                        .Select(y => y)
                        .ToList());
                    }

                    if (previousDetail.SalesInvoiceDetail.Any(x => !string.IsNullOrWhiteSpace(x.IndId)))
                    {
                        VesselSalesInvoiceDetail.DeletedIndIds.AddRange(previousDetail.SalesInvoiceDetail
                        .Where(x => !string.IsNullOrWhiteSpace(x.IndId))
                        .Select(y => y.IndId)
                        .ToList());
                    }

                }
                // Copies the master's header fields onto the new wrapper.
                VesselSalesInvoiceDetail.PortId = selectedMaster.PortId;
                VesselSalesInvoiceDetail.DepartmentId = selectedMaster.DepartmentId;
                VesselSalesInvoiceDetail.NoteDescription = selectedMaster.NoteDescription;
                VesselSalesInvoiceDetail.TaxPointDate = selectedMaster.TaxPointDate;
                // The master's line collection is assigned by reference, so the master object and
                // this wrapper share it.
                VesselSalesInvoiceDetail.SalesInvoiceDetail = selectedMaster.SalesInvoiceDetail;
                // Points the shared lines' callback at this view model so that line edits refresh
                // these commands.
                VesselSalesInvoiceDetail.SalesInvoiceDetail.RaiseCommandChangesAction = RaiseCommandChanges;
                // Recomputes each line's missing-auxiliary flag for the current context.
                VesselSalesInvoiceDetail.SalesInvoiceDetail.ToList().ForEach(x => x.CheckForAuxMissing());
                // Matches the country by id. If no country matches, SelectedCountry is set to
                // null.
                VesselSalesInvoiceDetail.SelectedCountry = Countries.Where(x => x.CntId == selectedMaster.CountryId)
                    .FirstOrDefault();
                // Attached only after the copy, so the header changes above do not recalculate the
                // lines.
                VesselSalesInvoiceDetail.SetHeaderCurrency = OnHeaderCurrencyChanged;
                if (CurrencyList != null && CurrencyList.Any())
                {
                    // Keeps the master's currency only if exactly one supplier currency has that
                    // id. For example, a master in X with X listed once keeps X; if X is not
                    // listed, the currency is cleared for the user to choose.
                    if (CurrencyList.Where(x => x.Identifier == selectedMaster.CurrencyId).Count() == 1)
                        VesselSalesInvoiceDetail.CurrencyId = selectedMaster.CurrencyId;
                    else
                        VesselSalesInvoiceDetail.CurrencyId = null;
                }

                // Lines follow the header currency, including a null one.
                VesselSalesInvoiceDetail.SalesInvoiceDetail.HeaderCurrencyId = VesselSalesInvoiceDetail.CurrencyId;
                VesselSalesInvoiceDetail.BankDetailId = selectedMaster.BankDetailId;
                VesselSalesInvoiceDetail.PropertyChanged += OnPropertyChanged;
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// async void callback fired when the user changes the header currency. It converts the
        /// lines to the new currency while the screen shows as busy.
        /// </summary>
        private async void OnHeaderCurrencyChanged(string headerCurrency)
        {
            if (VesselSalesInvoiceDetail != null && VesselSalesInvoiceDetail.SalesInvoiceDetail != null)
            {
                AddIsBusy();
                await VesselSalesInvoiceDetail.SalesInvoiceDetail.SetHeaderCurrency(headerCurrency, true);
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Finds the accounting company for _supplierCoyId and takes its company id. A cancellation
        /// leaves _supplierCompanyId unchanged.
        /// </summary>
        private async Task GetBaseParameter(CancellationToken token)
        {
            AccCompanyDetail baseParamater = null;
            try
            {
                baseParamater = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(_supplierCoyId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
               
            }
            if (baseParamater != null && baseParamater.Company != null)
            {
                _supplierCompanyId = baseParamater.Company.CmpId;
            }
        }
        /// <summary>
        /// Enabled only when the wrapper allows new rows and its line collection exists and is not
        /// itself in edit mode.
        /// </summary>
        private bool CanBasicLineItems()
        {
            return VesselSalesInvoiceDetail != null && VesselSalesInvoiceDetail.CanUserAddNewRows &&
                VesselSalesInvoiceDetail.SalesInvoiceDetail != null &&
                VesselSalesInvoiceDetail.SalesInvoiceDetail.IsInEditMode != true;
        }
        /// <summary>
        /// Opens the line-items dialog with the supplier and customer ids and the base and header
        /// currencies of the current wrapper.
        /// </summary>
        private void BasicLineItems()
        {
            if (VesselSalesInvoiceDetail != null)
            {
                VMService.ModuleNavigationService.SalesInvoicing.VesselBasicLineItemsDialogView(NavigationContext,
            new Dictionary<string, object>()
            {
                {"AccountingCompanyId", _supplierCoyId},
                {"ChartHeaderId", _chartHeaderId },
                {"CustomerCompanyId", VesselSalesInvoiceDetail.DestinationCompanyId },
                {"CustomerAccountingCompanyId", VesselSalesInvoiceDetail.DestinationCoyId },
                {"BaseCurrency", _baseCurrency },
                {"HeaderCurrency", VesselSalesInvoiceDetail.CurrencyId }
            }
            );
            }
        }
        /// <summary>
        /// With no wrapper yet, for example while the copy dialog is still open, adding documents
        /// is allowed.
        /// </summary>
        private bool CanAddDocument()
        {
            if (VesselSalesInvoiceDetail != null)
            {
                return VesselSalesInvoiceDetail.CanUserAddNewRows && VesselSalesInvoiceDetail.SalesInvoiceDetail != null
                    && VesselSalesInvoiceDetail.SalesInvoiceDetail.IsInEditMode != true;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Creates the document collection on first use. It then starts the allowed-extension fetch
        /// without awaiting it, and the dialog opens at once.
        /// </summary>
        private void AddDocument()
        {
            if (_newDocList == null)
            {
                _newDocList = new VesselSalesInvoicingDocumentCollectionViewModel(NavigationContext, _supplierCoyId,
                    _invoiceHeaderId);
            }
            var tkn = GetAllowedExtension(CreateCurrentCancelationToken());

            VMService.ModuleNavigationService.SalesInvoicing.VesselSalesInvoicingAddDocumentDialogView(NavigationContext,
            _newDocList,
            UpdateDocumentList, false);
        }
        /// <summary>
        /// Opens the same dialog with no callback, so changes made there are not copied back
        /// through UpdateDocumentList.
        /// </summary>
        private void ViewDocument()
        {
            if (_newDocList != null && _newDocList.Count > 0)
            {
                VMService.ModuleNavigationService.SalesInvoicing.VesselSalesInvoicingAddDocumentDialogView(NavigationContext, _newDocList, null, true);
            }

        }
        /// <summary>
        /// Fetches one invoice by _invoiceHeaderId and wraps it. excludeAux asks the service to
        /// leave out auxiliary data. If the fetch is cancelled or returns null, the existing
        /// wrapper stays.
        /// </summary>
        private async Task GetData(bool excludeAux)
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            VessInvoiceHeaderTemporaryMain invoiceResponse = null;
            AddIsBusy();
            try
            {
                invoiceResponse = await VMService.DataService.AccountsServiceCoreAPI.GetVesselSalesInvoiceById(new GetVesselSalesInvoiceByIdRequest()
                {
                    InvoiceHeaderId = _invoiceHeaderId,
                    ExcludeAux = excludeAux
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (invoiceResponse != null)
            {
                // Holds the source invoice number, because InvoiceNumber is blanked below.
                string tempInvoiceNumber = string.Empty;
                // A copy or reversal becomes a new document. Its reference, voucher, number and
                // issue date are cleared and the date is set to now. A reversal's note reads, for
                // example, "CREDIT NOTE REVERSING INVOICE 123" for source invoice 123.
                if (_isCopy || _isReverseInvoice)
                {
                    invoiceResponse.InvoiceCustomerRefNumber = string.Empty;
                    invoiceResponse.InvoiceDate = DateTime.Now;
                    invoiceResponse.NoteDescription = _isReverseInvoice ? string.Format("CREDIT NOTE REVERSING INVOICE {0}", invoiceResponse.InvoiceNumber) : string.Empty;
                    tempInvoiceNumber = invoiceResponse.InvoiceNumber;
                    invoiceResponse.Voucher = string.Empty;
                    invoiceResponse.InvoiceNumber = string.Empty;
                    invoiceResponse.IssueDate = null;
                }

                VesselSalesInvoiceDetail = new VesselSalesInvoiceHeaderWrapperViewModel(
                    new VesselSalesInvoiceHeaderWrapperParameters
                    {
                        Context = NavigationContext,
                        Entity = invoiceResponse,
                        OnValueChanges = RaiseCommandChanges,
                        BaseCurrency = _baseCurrency,
                        ChartHeaderId = _chartHeaderId,
                        SupplierCoyId = _supplierCoyId,
                        SupplierCompanyName = _supplierCompanyName,
                        IsInEditMode = _isInEditMode,
                        IsCreditNote = _isCreditNote,
                        IsMasterInvoice = _isMasterInvoice,
                        SourceCompanyId = _supplierCompanyId,
                        LocalCurrency = _localCurrency,
                        IsCopyMode = _isCopy,
                        IsReverseInvoice = _isReverseInvoice,
                        OnRefreshComplete = OnRefreshComplete
                    });

                await VesselSalesInvoiceDetail.GetAllServiceData();
                // Set after GetAllServiceData so that the currency's lookup data is already
                // loaded.
                VesselSalesInvoiceDetail.CurrencyId = invoiceResponse.CurrencyId;
                // When a reversal's wrapper is not a credit note, the note becomes, for source
                // invoice 123, "INVOICE REVERSING CREDIT NOTE 123" in place of the text set above.
                if (_isReverseInvoice && !VesselSalesInvoiceDetail.IsCreditNote)
                {
                    VesselSalesInvoiceDetail.NoteDescription = string.Format("INVOICE REVERSING CREDIT NOTE {0}", tempInvoiceNumber);
                }
                VesselSalesInvoiceDetail.PropertyChanged += OnPropertyChanged;
            }
        }
        /// <summary>
        /// Selects the invoice's saved country when Countries contains it, then starts dirty
        /// tracking on the header and every line.
        /// </summary>
        private void OnRefreshComplete()
        {
            if (VesselSalesInvoiceDetail != null && Countries != null && Countries.Any(x => x.CntId == VesselSalesInvoiceDetail.CountryId))
            {
                VesselSalesInvoiceDetail.SelectedCountry = Countries.Where(x => x.CntId == VesselSalesInvoiceDetail.CountryId)
                            .FirstOrDefault();
            }
            SetMarkingdirty();
        }
        /// <summary>
        /// Requires VesselSalesInvoiceDetail to be non-null. Marks the header and each line as the
        /// clean starting point for change tracking.
        /// </summary>
        public void SetMarkingdirty()
        {
            VesselSalesInvoiceDetail.SetStartMarkDirty();

            if (VesselSalesInvoiceDetail.SalesInvoiceDetail != null && VesselSalesInvoiceDetail.SalesInvoiceDetail.Any())
            {
                VesselSalesInvoiceDetail.SalesInvoiceDetail.ToList().ForEach(x => x.SetStartMarkDirty());
            }
        }
        /// <summary>
        /// The dialog answer is inverted into excludeAux: answering true loads with auxiliaries
        /// (excludeAux false). The title is set again once the wrapper exists.
        /// </summary>
        private async void OnCopyWithAuxiliary(bool copyAuxiliary)
        {
            await GetData(!copyAuxiliary);
            SetTitleForCopy();
        }
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }
        /// <summary>
        /// Blocked while the line collection is in edit mode or has not been created.
        /// </summary>
        private bool CanCreateFromMaster()
        {
            return VesselSalesInvoiceDetail != null && VesselSalesInvoiceDetail.SalesInvoiceDetail != null
                && VesselSalesInvoiceDetail.SalesInvoiceDetail.IsInEditMode != true;
        }
        /// <summary>
        /// If the invoice already has lines, the user must confirm clearing them before the master
        /// picker opens. A master delivered through the messenger registration made in Refresh is
        /// handled by AttachActionAfterSelectingMaster.
        /// </summary>
        private void CreateFromMaster()
        {
            if (VesselSalesInvoiceDetail != null && VesselSalesInvoiceDetail.SalesInvoiceDetail != null
                && VesselSalesInvoiceDetail.SalesInvoiceDetail.Any())
            {
                DialogParameters d = new DialogParameters
                {
                    Content = "Invoice lines step contains line(s), changing/selecting the master invoice will clear this line(s).\nAre you sure you want to clear existing line(s)?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = delegate (bool? returnValue)
                    {
                        // A null or false dialog result counts as No, and nothing opens.
                        if (returnValue.HasValue && returnValue.Value)
                        {
                            VMService.ModuleNavigationService.SalesInvoicing.CreateFromMasterVesselDialogView(NavigationContext,
                               new Dictionary<string, object>()
                               {
                                {"AccountingCompanyId", _supplierCoyId },
                                {"ChartHeaderId", _chartHeaderId },
                                {"AccountingCompanyName", _supplierCompanyName },
                                {"BaseCurrency", _baseCurrency},
                                {"LocalCurrency", _localCurrency},
                                {"IsCreditNote", _isCreditNote}
                               }
                           );
                        }
                    }
                };

                VMService.DialogService.Confirm(d);

            }   
            else
            {
                // With no lines there is nothing to lose, so the picker opens without asking.
                VMService.ModuleNavigationService.SalesInvoicing.CreateFromMasterVesselDialogView(NavigationContext, new Dictionary<string, object>()
            {
                {"AccountingCompanyId", _supplierCoyId },
                {"ChartHeaderId", _chartHeaderId },
                {"AccountingCompanyName", _supplierCompanyName },
                {"BaseCurrency", _baseCurrency},
                {"LocalCurrency", _localCurrency},
                {"IsCreditNote", _isCreditNote}
            }
                );
            }
        }

        /// <summary>
        /// Limits FullCurrencyList to the currency ids configured for the supplier company. Nothing
        /// changes when the company id is null, the call is cancelled or the supplier has no
        /// currencies.
        /// </summary>
        private async Task GetCurrencies(CancellationToken token)
        {
            if (_supplierCompanyId != null)
            {
                List<CmpCurrDetail> supplierCurrencyList = null;
                try
                {
                    supplierCurrencyList = await VMService.DataService.AccountsServiceCoreAPI.GetCurrencyListForSupplier(new List<string> { _supplierCompanyId }, token);
                }
                catch (OperationCanceledException) { }
                if (supplierCurrencyList != null && supplierCurrencyList.Any())
                {
                    List<string> curList = supplierCurrencyList.OrderByDescending(x => x.CmcDefault).Select(x => x.CurId).ToList();
                    CurrencyList = FullCurrencyList.Where(x => curList.Contains(x.Identifier)).ToList();
                }
            }
        }

        /// <summary>
        /// After a completed or cancelled call, Countries is non-null: an empty list replaces a
        /// null or empty response.
        /// </summary>
        private async Task SetCountriesAsync(CancellationToken token)
        {
            List<CountryDetails> countries = null;
            AddIsBusy();
            try
            {
                countries = await VMService.DataService.SSSharedAPI.GetCountries(null, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            Countries = countries != null && countries.Any() == true ? countries.ToList() : new List<CountryDetails>();
        }

        /// <summary>
        /// Looks up the country of the supplier accounting company's responsible office. It selects
        /// that country only if the id is non-blank, appears in Countries and a wrapper exists. It
        /// releases and recreates the shared token first.
        /// </summary>
        private async Task SetDefaultCountry()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            string countryId = string.Empty;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_supplierCoyId))
                {
                    var responseOffice = await VMService.DataService.AccountsServiceCoreAPI.GetResponsibleOfficeCountryByCoy(_supplierCoyId, token);
                    countryId = responseOffice;
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (!string.IsNullOrWhiteSpace(countryId) && Countries != null && Countries.Any(x => x.CntId == countryId) && VesselSalesInvoiceDetail != null)
            {
                VesselSalesInvoiceDetail.SelectedCountry = Countries.Where(x => x.CntId == countryId)
                    .FirstOrDefault();
            }
        }

        /// <summary>
        /// Builds display entries such as "EUR - Euro" from identifier "EUR" and description
        /// "Euro". New Lookup objects are created, and a null response leaves FullCurrencyList
        /// unchanged.
        /// </summary>
        private async Task GetCurrencyLookup(CancellationToken token)
        {
            List<Lookup> lookups = new List<Lookup>();
            try
            {
                lookups = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);
            }
            catch (OperationCanceledException) { }
            finally
            {
            }
            if (lookups != null)
            {
                FullCurrencyList = lookups.Select(l => new Lookup
                {
                    Identifier = l.Identifier,
                    Description = l.Identifier + " - " + l.Description
                }).ToList();
            }

        }
        /// <summary>
        /// Re-evaluates CanExecute for the four commands that have conditions, skipping any that
        /// have not been created yet.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
                _saveCommand.RaiseCanExecuteChanged();
            if (_basicLineItemsCommand != null)
                _basicLineItemsCommand.RaiseCanExecuteChanged();
            if (_createFromMasterCommand != null)
                _createFromMasterCommand.RaiseCanExecuteChanged();
            if (_addDocumentsCommand != null)
                _addDocumentsCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// A reversal can be saved with no edits. Any other invoice needs a dirty navigation
        /// context.
        /// </summary>
        private bool CanSave()
        {
            return (NavigationContext != null && NavigationContext.IsDirty) || _isReverseInvoice;
        }
        /// <summary>
        /// Does nothing when validation fails. Otherwise it prepares the entity, saves it, uploads
        /// documents and closes on success, or shows an error.
        /// </summary>
        private async Task Save()
        {
            if (VesselSalesInvoiceDetail.Validate())
            {
                // Fetches exchange rates for the lines and recalculates every line's amounts. If
                // no rates come back, the lines keep their current amounts.
                List<CurrencyHistoryDetail> currencyHistories = await VesselSalesInvoiceDetail.SalesInvoiceDetail.GetCurrencyRate();
                if (currencyHistories != null && currencyHistories.Any())
                {
                    foreach (var line in VesselSalesInvoiceDetail.SalesInvoiceDetail)
                    {
                        line.CalculateAmounts(currencyHistories.ToList());
                    }
                }

                // The entity's detail list is rebuilt from the line wrappers, in their current
                // order.
                VesselSalesInvoiceDetail.Entity.VessInvoiceDetailTemporaries =
                    VesselSalesInvoiceDetail.SalesInvoiceDetail.
                    ToList().Select(x => x.Entity).ToList();
                // The sum of header-currency line amounts is rounded to two decimals using
                // Math.Round's default banker's rounding, so 10.125 becomes 10.12 and 10.135
                // becomes 10.14.
                VesselSalesInvoiceDetail.Entity.Total = VesselSalesInvoiceDetail.Entity.VessInvoiceDetailTemporaries.Sum(x => x.LineItemHcur).HasValue == true ?
                    Math.Round(VesselSalesInvoiceDetail.Entity.VessInvoiceDetailTemporaries.Sum(x => x.LineItemHcur).Value, 2) : decimal.Zero;
                // Collects the line ids to delete from both the line collection and the header
                // wrapper, skipping blank ones.
                List<string> deleteIds = new List<string>();
                if (VesselSalesInvoiceDetail.SalesInvoiceDetail != null && VesselSalesInvoiceDetail.SalesInvoiceDetail.DeletedInvoiceDetailLineIndId != null && VesselSalesInvoiceDetail.SalesInvoiceDetail.Any())
                {
                    deleteIds.AddRange(VesselSalesInvoiceDetail.SalesInvoiceDetail.DeletedInvoiceDetailLineIndId
                    .Where(x => !string.IsNullOrWhiteSpace(x))
                    .ToList());
                }

                if (VesselSalesInvoiceDetail.DeletedIndIds != null && VesselSalesInvoiceDetail.DeletedIndIds.Any())
                {
                    deleteIds.AddRange(VesselSalesInvoiceDetail.DeletedIndIds
                    .Where(x => !string.IsNullOrWhiteSpace(x))
                    .ToList());
                }

                if (deleteIds != null && deleteIds.Any())
                {
                    // Duplicates are removed, so ["a","b","a"] is sent as ["a","b"].
                    VesselSalesInvoiceDetail.Entity.InvoiceDetailLinesIndIdToDelete = deleteIds.Distinct().Select(x => x)
                    .ToList();
                }
                
                // The entity is never sent with a null delete list.
                if(VesselSalesInvoiceDetail.Entity.InvoiceDetailLinesIndIdToDelete == null)
                {
                    VesselSalesInvoiceDetail.Entity.InvoiceDetailLinesIndIdToDelete = new List<string>();
                }
                // The header is flagged as missing auxiliaries when any line is.
                if (VesselSalesInvoiceDetail.SalesInvoiceDetail.Any(x => x.IsAuxMissing))
                {
                    VesselSalesInvoiceDetail.IsAuxMissing = true;
                }
                else
                {
                    VesselSalesInvoiceDetail.IsAuxMissing = false;
                }

                // Clearing the header and line ids makes the service store a copy or reversal as a
                // new invoice with new lines.
                if (_isCopy || _isReverseInvoice)
                {
                    VesselSalesInvoiceDetail.Entity.InvId = null;
                    if (VesselSalesInvoiceDetail.Entity != null && VesselSalesInvoiceDetail.Entity.VessInvoiceDetailTemporaries != null && VesselSalesInvoiceDetail.Entity.VessInvoiceDetailTemporaries.Any())
                    {
                        VesselSalesInvoiceDetail.Entity.VessInvoiceDetailTemporaries.ForEach(x => x.IndId = null);
                    }

                }
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();
                EvraTo.DataServices.Shared.Contracts.Accounts.PostingResult result = null;
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.AccountsServiceCoreAPI.SaveVesselSalesInvoice(VesselSalesInvoiceDetail.Entity, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // Success means a non-empty InvoiceHeaderId. Documents are uploaded under that new
                // id before the confirmation alert.
                if (result != null && !string.IsNullOrEmpty(result.InvoiceHeaderId))
                {
                    AddIsBusy();
                    await SaveHeaderDocuments(_supplierCoyId, result.InvoiceHeaderId);
                    RemoveIsBusy();
                    if (_isMasterInvoice)
                    {
                        VMService.DialogService.Alert(string.Format("Master invoice successfully saved for invoice id {0}.", result.InvoiceHeaderId));
                    }
                    else
                    {
                        VMService.DialogService.Alert(string.Format("Vessel sales invoice successfully saved for invoice id {0}.", result.InvoiceHeaderId));
                    }
                    if (NavigationContext != null)
                    {
                        // Cleared before the message is sent and the screen closes, so the context
                        // is no longer dirty at that point.
                        NavigationContext.ClearIsDirty();
                        // Sends a null payload on the "CreateVesselSalesInvoiceViewModel" token to
                        // anyone registered for it.
                        Messenger.Default.Send<CreateVesselSalesInvoiceViewModel>(null, "CreateVesselSalesInvoiceViewModel");
                        CloseAfterSave();
                    }
                }
                else
                {
                    // Reached on a cancelled save as well as on a null or id-less result.
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save sales invoice.");
                }
            }
        }

        /// <summary>
        /// Records the uploaded document names against the invoice. Every exception is swallowed,
        /// so a logging failure never changes the outcome of the save.
        /// </summary>
        private async Task SetLogsForDocument(List<string> fileName, string invoiceId)
        {
            try
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                var response = await VMService.DataService.AccountsServiceCoreAPI.SetDocumentLogsForSalesInvoice(new DocumentLoggerRequest()
                {
                    FileName = fileName,
                    InvoiceId = invoiceId
                }, token);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Uploads only while not in edit mode, and only if at most ten documents are queued. With
        /// eleven, a warning is shown, nothing is uploaded and the list is kept.
        /// </summary>
        private async Task SaveHeaderDocuments(string coyId, string invoiceId)
        {
            if (_newDocList != null && _newDocList.Any() && !IsInEditMode)
            {
                if (_newDocList.Count <= 10)
                {
                    int documentsSavedSuccessfully = 0;
                    List<string> fileNames = new List<string>();
                    ReleaseCurrentCancelationToken();
                    CancellationToken token = CreateCurrentCancelationToken();
                    ApiCloudDocumentUploadResponse cloudDocument = null;
                    CloudEntityExtensionDetail extDetail = null;
                    foreach (var headerDocument in _newDocList)
                    {
                        try
                        {
                            // The extension is compared case-insensitively. FileInfo.Extension
                            // includes the dot, so "scan.PDF" gives ".pdf".
                            if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => 
                            x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(headerDocument.FileName).Extension.ToLower()))
                            {
                                extDetail = _cloudEntityExtensionDetails.FirstOrDefault(x => 
                                x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(headerDocument.FileName).Extension.ToLower());
                            }
                            cloudDocument = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(
                                new CloudFileRequestNew()
                                {   
                                    CoyId = coyId
                                },invoiceId,
                                headerDocument.FileName,
                                headerDocument.DocumentDescription, 
                                false, 
                                extDetail,
                                GetCurrentCancellationToken());

                        }
                        catch (OperationCanceledException) { }

                        // Counts successes and records their descriptions for the log call.
                        if (cloudDocument != null && cloudDocument.OperationSuccess)
                        {
                            documentsSavedSuccessfully++;
                            fileNames.Add(headerDocument.DocumentDescription);

                        }
                    }
                    if(fileNames != null && fileNames.Any())
                    {
                        await SetLogsForDocument(fileNames, invoiceId);
                    }
                    
                    // Reports the shortfall. For example, 3 of 5 uploaded shows "Could not save 2
                    // out of 5 document(s)."
                    if (_newDocList != null && documentsSavedSuccessfully != _newDocList.Count)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("Could not save {0} out of {1} document(s).",
                            _newDocList.Count - documentsSavedSuccessfully, _newDocList.Count));
                    }
                    // The queue is released after an upload attempt, whether or not every document
                    // succeeded.
                    if (_newDocList != null)
                    {
                        _newDocList.Cleanup();
                        _newDocList = null;
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("Cannot upload more than {0} files.", 10));
                }
            }
        }
        /// <summary>
        /// Fetches the allowed extensions for a fixed identifier and stores them for
        /// SaveHeaderDocuments. A cancellation leaves the previous list.
        /// </summary>
        private async Task GetAllowedExtension(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                _cloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("GLAS00000126"
                    , null, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// A dirty screen closes only after the user confirms losing changes. Clearing the dirty
        /// flag first lets the base Close proceed.
        /// </summary>
        public override void Close()
        {
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                VMService.DialogService.Confirm("All changes will be lost. Do you want to continue?", delegate (bool? confirmed)
                {
                    if (confirmed == true)
                    {
                        if (NavigationContext != null)
                        {
                            NavigationContext.ClearIsDirty();
                            base.Close();
                        }
                    }
                });
            }
            else
            {
                base.Close();
            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Releases the current wrapper but keeps the reference. Refresh assigns the replacement
        /// later, once it is built.
        /// </summary>
        private void CleanupVesselSalesInvoiceDetailBeforeRefresh()
        {
            if (_vesselSalesInvoiceDetail != null)
            {
                _vesselSalesInvoiceDetail.Cleanup();
            }
        }
        /// <summary>
        /// Writes the backing fields directly, so no property-change notifications are raised while
        /// tearing down.
        /// </summary>
        private void CleanupVesselSalesInvoice()
        {
            if (_vesselSalesInvoiceDetail != null)
            {
                _vesselSalesInvoiceDetail.Cleanup();
                _vesselSalesInvoiceDetail = null;
            }

            if (_currencyList != null)
            {
                _currencyList.Clear();
                _currencyList = null;
            }

            if (_fullCurrencyList != null)
            {
                _fullCurrencyList.Clear();
                _fullCurrencyList = null;
            }
            if (_newDocList != null)
            {
                _newDocList.Cleanup();
                _newDocList.Clear();
                _newDocList = null;
            }

        }

        /// <summary>
        /// Unregisters the messenger handler with the same token and method used in Refresh, then
        /// releases the wrapper, the lists, the commands and the callout before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<VesselSalesInvoiceHeaderWrapperViewModel>(this, NavigationContext.ID,
                new Action<VesselSalesInvoiceHeaderWrapperViewModel>(AttachActionAfterSelectingMaster));
            CleanupVesselSalesInvoice();
            _createFromMasterCommand = null;
            _basicLineItemsCommand = null;
            _saveCommand = null;
            _addDocumentsCommand = null;
            if (CustomerDetail != null)
            {
                CustomerDetail.Cleanup();
                CustomerDetail = null;
            }
            if (_countries != null)
            {
                _countries.Clear();
                _countries = null;
            }
            if (_cloudEntityExtensionDetails != null)
            {
                 _cloudEntityExtensionDetails.Clear();
                _cloudEntityExtensionDetails = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
