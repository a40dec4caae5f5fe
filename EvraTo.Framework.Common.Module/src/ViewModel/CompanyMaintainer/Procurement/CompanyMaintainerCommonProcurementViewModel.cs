namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Procurement
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading;
    using System.Threading.Tasks;

    using static Enumeration;

    using GalaSoft.MvvmLight.Command;

    using EvraTo.Contracts.Custom.Purchasing;
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.DocumentAPI;
    using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
    using EvraTo.Framework.Common.Model.SharedAPI;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public partial class CompanyMaintainerCommonProcurementViewModel : TabItemViewModel<CompanyMaintainerParameterWrapper>
    {
        /// <summary>
        /// Company key set by Refresh only when its parameter carries a non-blank id; the
        /// catalogue, maker, statistics, upload and feedback requests all read it, so a later
        /// Refresh without an id keeps the previous company's value.
        /// </summary>
        private string _companyId;
        #region Local variable

        /// <summary>
        /// Becomes true once the first Refresh has finished the purchasing-rights and
        /// supplier-category lookups, so later refreshes skip those two calls.
        /// </summary>
        private bool _isModuleRightsLoaded;

        /// <summary>
        /// Stays false until a statistics search returns a result; SupplierStatisticsLabel adds the
        /// date range only after that.
        /// </summary>
        private bool _isInitialLoad;

        /// <summary>
        /// Copied from IsFromCompanyMaintainer on each Refresh that gets a parameter with an
        /// entity; when true, CanSave, CanCancel, CanOpenFile and CanEditCompanyProcuremntDetails
        /// all turn false.
        /// </summary>
        private bool _isReadOnly;

        /// <summary>
        /// Last parameter that had an entity; Cancel reloads from it and OnSelected uses it to set
        /// the URL again.
        /// </summary>
        private CompanyMaintainerParameterWrapper _currentParameter;

        private SpecialisedObservableCollection<Lookup> _supplierCategory;

        private bool _hasPurchasingRights;

        private bool _hasMakerAttached;

        private bool _canEditCompanyProcuremntDetails;

        /// <summary>
        /// Filled once in the constructor with every ProcurementMethod value, and cleared by
        /// Cleanup.
        /// </summary>
        private List<ProcurementMethod> _procurementMethodList;

        /// <summary>
        /// Null until a procurement detail loads; it is then set from the detail's ProcurementType,
        /// and Cleanup sets it back to null.
        /// </summary>
        private ProcurementMethod? _selectedProcurementMethod;

        /// <summary>
        /// Replaced on every load of the detail; GetCompanyProcurementDetail detaches this class's
        /// PropertyChanged handler from the old instance before cleaning it up and attaches it to
        /// the new one.
        /// </summary>
        private CompanyProcurementDetailViewModel _procurementDetail;

        private SpecialisedObservableCollection<CatalogueHeaderDetailViewModel> _mappedCataloguesList;

        private CatalogueHeaderDetailViewModel _selectedCatalog;

        /// <summary>
        /// Statistics range start; the constructor sets it to the first day of the current year and
        /// a validation rule compares it with _toDate.
        /// </summary>
        private DateTime _fromDate;

        private DateTime _toDate;

        private decimal _totalRFQIssuedCount;

        private decimal _rFQIssuedCount;

        private decimal _totalPOsWonCount;

        private decimal _pOsWonCount;

        private decimal _totalSpend;

        private CompanyProcurementStatisticsResponse _companyProcurementStatistics;

        /// <summary>
        /// Sum of Count over the IssuedRQF entries of the latest statistics result, or 0 when that
        /// list is null; _issuedPOCount is built the same way from IssuedPO.
        /// </summary>
        private int _issuedRQFCount;

        private int _issuedPOCount;

        private CommonVesselDeliveryFeedbackScrollCollection _supplierFeedbackCollection;

        private string _groupCurrency;

        /// <summary>
        /// Identifier (EttId) of the terms document already stored for the company, found by
        /// GetDeocumentDetails; downloads and uploads send it as EttId, and Refresh clears it
        /// before reloading.
        /// </summary>
        private string _oldInvoiceFileName;

        /// <summary>
        /// Local path picked in the file dialog; a non-blank value means a document waits to be
        /// uploaded on the next save.
        /// </summary>
        private string _uploadTermsAndConditionFileName;

        /// <summary>
        /// Allowed upload extensions, fetched once and then reused; they build the dialog filter,
        /// give the size limit in ConfirmUpload and the extension detail sent with an upload.
        /// </summary>
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;

        /// <summary>
        /// Indicator created before a download or upload and dropped afterwards, or as soon as it
        /// reports completion.
        /// </summary>
        private ProgressIndicator _progress;
        #endregion

        #region relay commands

        private RelayCommand _saveCommand;

        private RelayCommand _cancelCommand;

        private RelayCommand _viewCatalogDetailsCommand;

        private RelayCommand _searchSupplierStatisticsCommand;

        private RelayCommand<object> _navigateOrderCommand; 

        private RelayCommand<object> _navigateSupplierFeedbackCommand;

        private RelayCommand _openFileCommand;

        private RelayCommand _viewFileCommand;
        #endregion

        #region Propeties
        /// <summary>
        ///  Gets SupplierStatisticsLabel
        /// </summary>
        public string SupplierStatisticsLabel
        {
            get
            {
                // Before any successful search the label has no dates; afterwards both dates are
                // appended in the current culture's short date format, for example "No. of RFQ's
                // Issued and PO's Won -" followed by the start date, " to " and the end date.
                return this._isInitialLoad ? string.Format("No. of RFQ's Issued and PO's Won -{0} to {1}", this.FromDate.ToShortDateString(), this.ToDate.ToShortDateString()) : "No. of RFQ's Issued and PO's Won";
            }
        }

        /// <summary>
        /// Gets or sets UploadTermsAndConditionFileName
        /// </summary>
        public string UploadTermsAndConditionFileName
        {
            get
            {
                // A picked local path wins over the stored document id, so while an upload is
                // pending the view shows the path; once the path is cleared, the stored id shows
                // again.
                return !string.IsNullOrWhiteSpace(this._uploadTermsAndConditionFileName) ? this._uploadTermsAndConditionFileName : this._oldInvoiceFileName;
            }

            set
            {
                // MvvmLight's Set returns false when the value is unchanged, so assigning the same
                // name again neither opens the preview nor marks the tab dirty.
                if (this.Set(() => this.UploadTermsAndConditionFileName, ref this._uploadTermsAndConditionFileName, value))
                {
                    // A blank value, as set after a rejected or invalid pick, skips the document
                    // preview but still counts as a change below.
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        this.OnInvoiceFileNameChanged();
                    }

                    // Refresh resets the backing fields directly instead of going through this
                    // setter, so loading data never marks the tab dirty here.
                    this.AddIsDirty();
                }
            }
        }

        /// <summary>
        /// SaveCommand
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // Each command is built on first access and cached in its field; Cleanup nulls the
                // fields, so a later access builds a new command wired to the same methods.
                return this._saveCommand ?? (this._saveCommand = new RelayCommand(this.Save, this.CanSave));
            }
        }

        /// <summary>
        /// CancelCommand
        /// </summary>
        public RelayCommand CancelCommand
        {
            get
            {
                return this._cancelCommand ?? (this._cancelCommand = new RelayCommand(this.Cancel, this.CanCancel));
            }
        }

        /// <summary>
        /// ViewCatalogDetailsCommand
        /// </summary>
        public RelayCommand ViewCatalogDetailsCommand
        {
            get
            {
                return this._viewCatalogDetailsCommand ?? (this._viewCatalogDetailsCommand = new RelayCommand(this.ViewCatalogDetails, this.CanViewCatalogDetails));
            }
        }

        /// <summary>
        /// SearchSupplierStatisticsCommand
        /// </summary>
        public RelayCommand SearchSupplierStatisticsCommand
        {
            get
            {
                // Built without a can-execute predicate, so it is always enabled; the date-range
                // validation happens inside SearchSupplierStatistics, and the async lambda runs as
                // fire-and-forget.
                return this._searchSupplierStatisticsCommand ?? (this._searchSupplierStatisticsCommand = new RelayCommand(async () => await this.SearchSupplierStatistics()));
            }
        }

        /// <summary>
        /// NavigateOrderCommand
        /// </summary>
        public RelayCommand<object> NavigateOrderCommand
        {
            get
            {
                // ViewOrder and ViewSupplierFeedback receive the row as object and do nothing
                // unless it is a VesselDeliveryFeedbackDetailResponseViewModel with both ids
                // filled.
                return this._navigateOrderCommand ?? (this._navigateOrderCommand = new RelayCommand<object>(this.ViewOrder));
            }
        }

        /// <summary>
        /// NavigateSupplierFeedbackCommand
        /// </summary>
        public RelayCommand<object> NavigateSupplierFeedbackCommand
        {
            get
            {
                return this._navigateSupplierFeedbackCommand ?? (this._navigateSupplierFeedbackCommand = new RelayCommand<object>(this.ViewSupplierFeedback));
            }
        }

        /// <summary>
        /// OpenFileCommand
        /// </summary>
        public RelayCommand OpenFileCommand
        {
            get
            {
                return this._openFileCommand ?? (this._openFileCommand = new RelayCommand(this.OpenFile, this.CanOpenFile));
            }
        }

        /// <summary>
        /// ViewFileCommand
        /// </summary>
        public RelayCommand ViewFileCommand
        {
            get
            {
                return this._viewFileCommand ?? (this._viewFileCommand = new RelayCommand(this.ViewFile, this.CanViewFile));
            }
        }
        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="CompanyMaintainerCommonProcurementViewModel"/> class.
        /// </summary>
        /// <param name="navigationContext">Here, element specifies navigation context</param>
        public CompanyMaintainerCommonProcurementViewModel(INavigationContext navigationContext)
            : base(navigationContext, "PROCUREMENT", false)
        {
            // In the designer the catalogue list gets four sample entries, each built with a
            // design-time navigation context.
            if (this.IsInDesignMode)
            {
                this.MappedCataloguesList = new SpecialisedObservableCollection<CatalogueHeaderDetailViewModel>()
                {
                    new CatalogueHeaderDetailViewModel(
                        new CatalogueHeaderDetail()
                        {
                            CatId = "VGRP00000049",
                            CatName = "Man B & W - 01 July 2019",
                            CatType = "Spare",
                            CatIsActive = true,
                            CatIsContract = true,
                            CatFromDate = DateTime.Now.AddMonths(-6),
                            CatToDate = DateTime.Now
                        },
                        EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()),
                    new CatalogueHeaderDetailViewModel(
                        new CatalogueHeaderDetail()
                        {
                            CatId = "VGRP00000002",
                            CatName = "Contracted spare Catalogue",
                            CatType = "Spares",
                            CatIsActive = true,
                            CatFromDate = DateTime.Now.AddMonths(-6),
                            CatToDate = DateTime.Now
                        },
                        EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()),
                    new CatalogueHeaderDetailViewModel(
                        new CatalogueHeaderDetail()
                        {
                            CatId = "VGRP00000001",
                            CatName = "B&W Engine Catalogue",
                            CatType = "Spare",
                            CatIsActive = true,
                            CatFromDate = DateTime.Now.AddMonths(-6),
                            CatToDate = DateTime.Now
                        },
                        EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()),
                    new CatalogueHeaderDetailViewModel(
                        new CatalogueHeaderDetail()
                        {
                            CatId = "VGRP00000050",
                            CatName = "Catalogue Consumables",
                            CatType = "Consumable",
                            CatIsActive = true,
                            CatFromDate = DateTime.Now.AddMonths(-6),
                            CatToDate = DateTime.Now
                        },
                        EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
                };
            }

            // Default statistics range runs from the first day of the current year to now; the
            // feedback request below gets the same range.
            this.FromDate = new DateTime(DateTime.Now.Year, 1, 1);
            this.ToDate = DateTime.Now;

            // The method list is filled before any detail loads, so a selected method set later
            // always has a matching entry.
            this.GetProcurementMethodData();

            // Ensures the feedback collection and its request exist before the dates are set on
            // the request; Refresh later only adds the company id.
            if (this.SupplierFeedbackCollection == null)
            {
                this.SupplierFeedbackCollection = new CommonVesselDeliveryFeedbackScrollCollection(this.NavigationContext);
            }

            if (this.SupplierFeedbackCollection != null)
            {
                if (this.SupplierFeedbackCollection.SupplierRequest == null)
                {
                    this.SupplierFeedbackCollection.SupplierRequest = new VesselDeliveryFeedbackDetailRequestViewModel(this.NavigationContext, false);
                }

                this.SupplierFeedbackCollection.SupplierRequest.StartDate = new DateTime(DateTime.Now.Year, 1, 1);
                this.SupplierFeedbackCollection.SupplierRequest.EndDate = DateTime.Now;
            }

            // Starts empty and is refilled by GetCatalogsByCompanyId on each refresh.
            this.MappedCataloguesList = new SpecialisedObservableCollection<CatalogueHeaderDetailViewModel>();

            // Each date is checked against the other, and SearchSupplierStatistics runs these
            // rules through Validate; for example From set after To gives a message on both fields
            // and no request is sent, while equal dates pass both checks.
            this.AddPropertyValidation(() => this.FromDate, () =>
            {
                return this.FromDate > this.ToDate ? "From Date cannot be greater than To Date." : string.Empty;
            });

            this.AddPropertyValidation(() => this.ToDate, () =>
            {
                return this.ToDate < this.FromDate ? "To Date cannot be less than or equal to From date." : string.Empty;
            });
        }

        private async Task ViewDocumentAsync()
        {
            if (this.CanViewFile())
            {
                // A stored document takes precedence: it is downloaded through the document
                // service and opened from the returned path; only when no document is stored is a
                // locally picked file opened directly.
                if (!string.IsNullOrWhiteSpace(this._oldInvoiceFileName))
                {
                    this.AddIsBusy();
                    this.CreateProgress();
                    // Like the other requests in this class, this releases the current token
                    // before creating the one passed to the call.
                    this.ReleaseCurrentCancelationToken();

                    var cancelToken = this.CreateCurrentCancelationToken();
                    string documentPath = null;

                    // A cancelled download leaves documentPath null, so nothing is opened and no
                    // alert appears.
                    try
                    {
                        documentPath = await this.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest() { EttId = this._oldInvoiceFileName, EtxId = "GLAS00000238" }, new CustomQueueRequest() { HideDownloadedDocumentOnUI = true }, cancelToken);
                    }
                    catch (OperationCanceledException)
                    {

                    }
                    finally
                    {
                        this.RemoveIsBusy();
                    }

                    if (!string.IsNullOrWhiteSpace(documentPath))
                    {
                        // Process.Start with a file path opens it in the application associated
                        // with its file type; the alert below shows only when a path came back but
                        // no file exists there.
                        if (System.IO.File.Exists(documentPath))
                        {
                            System.Diagnostics.Process.Start(documentPath);
                        }
                        else
                        {
                            this.VMService.DialogService.AlertOnUI(MessageType.Error, "Document does not exist.");
                        }
                    }

                    // The progress indicator is cleaned up only on the stored-document branch; the
                    // local-file branch never creates one.
                    this.CleanupProgress();
                }
                else if (!string.IsNullOrWhiteSpace(this._uploadTermsAndConditionFileName))
                {
                    // A local path that no longer exists is silently skipped.
                    if (System.IO.File.Exists(this._uploadTermsAndConditionFileName))
                    {
                        System.Diagnostics.Process.Start(this._uploadTermsAndConditionFileName);
                    }
                }
            }
        }

        private bool CanViewFile()
        {
            // Reads the combined property, so the command is enabled when either a stored document
            // id or a picked local path is present.
            return !string.IsNullOrWhiteSpace(this.UploadTermsAndConditionFileName);
        }

        private async Task OpenDialogAsync()
        {
            // Extensions are fetched (or taken from the cache) before the dialog opens;
            // ConfirmUpload receives the dialog result and the chosen file.
            var filters = await this.GetAllowedFileExtensions();

            var fileParameters = this.GetFileDialogParameters(filters);

            this.VMService.DialogService.OpenFileDialog(fileParameters, this.ConfirmUpload);
        }

        private FileDialogParameters GetFileDialogParameters(string filters)
        {
            // Falls back to a PDF-only filter when no allowed extensions came back; the filter
            // uses the file dialog's "name|pattern" pairs.
            return new FileDialogParameters(true)
            {
                Filter = !string.IsNullOrWhiteSpace(filters) ? filters : "Pdf Files (*.pdf)|*.pdf",
                Title = "Open",
                Multiselect = false
            };
        }

        private void ConfirmUpload(bool? confirm, FileDialogParameters parameters)
        {
            // Any dialog result other than true, including null, clears the pending path.
            if (confirm == true)
            {
                // Both extension checks have to pass before the file is looked at further.
                if (parameters.ValidateSelectedFileForExtension() && parameters.ValidateSelectedFilesForExtension())
                {
                    // IsFileinUse returns a message when the file can't be used; a blank result
                    // means the pick can go on.
                    var fileValidateMessage = parameters.IsFileinUse();
                    if (string.IsNullOrWhiteSpace(fileValidateMessage))
                    {
                        // Size is converted from bytes to megabytes by dividing by 1048576; for
                        // example 5242880 bytes gives 5.0.
                        double orgFileLength = new System.IO.FileInfo(parameters.FileName).Length;
                        orgFileLength = orgFileLength / (1024.0 * 1024.0);

                        // Limit in megabytes, 10 unless the extension data supplies a positive
                        // CteMaxUploadSize.
                        var extDetail = 10.0;

                        CloudEntityExtensionDetail cloudEntityExtension = null;
                        // Only the first extension entry's limit is used, whatever the picked
                        // file's extension; for example a CteMaxUploadSize of 20971520 bytes gives
                        // a limit of 20.
                        if (this.CloudEntityExtensionDetails != null && this.CloudEntityExtensionDetails.FirstOrDefault() != null)
                        {
                            cloudEntityExtension = this.CloudEntityExtensionDetails.FirstOrDefault();
                        }

                        if (cloudEntityExtension != null && cloudEntityExtension.CteMaxUploadSize > 0)
                        {
                            extDetail = cloudEntityExtension.CteMaxUploadSize / (1024.0 * 1024.0);
                        }

                        // With the default limit, a 12 MB file is turned down with a message
                        // naming the file and "10 MB", and the pending path is cleared.
                        if (orgFileLength > extDetail)
                        {
                            this.VMService.DialogService.Alert(string.Format("File {0} is greater than {1} MB!", parameters.FileName, extDetail));
                            this.UploadTermsAndConditionFileName = "";
                        }
                        else if (orgFileLength <= 0)
                        {
                            this.VMService.DialogService.Alert("Cannot upload 0 byte file.");
                            this.UploadTermsAndConditionFileName = "";
                        }
                        else
                        {
                            // Going through the setter opens the document preview and marks the
                            // tab dirty.
                            this.UploadTermsAndConditionFileName = parameters.FileName;
                        }
                    }
                    else
                    {
                        this.VMService.DialogService.Alert(fileValidateMessage);

                        this.UploadTermsAndConditionFileName = "";
                    }
                }
                else
                {
                    this.VMService.DialogService.Alert("Cannot select file. Extension not valid.");
                    this.UploadTermsAndConditionFileName = "";
                }
            }
            else
            {
                this.UploadTermsAndConditionFileName = "";
            }

            // Runs after every outcome so Save, Cancel, Open and View re-evaluate against the new
            // path.
            this.RaiseCommandChanges();
        }

        private void OnInvoiceFileNameChanged()
        {
            // The preview shows only the picked file with adding turned off, and
            // RejectDocumentAction is passed as the action for cancelling it.
            var preview = new DocumentPreviewRequest()
            {
                Files = new List<string>() { this.UploadTermsAndConditionFileName },
                CanAddNewFiles = false,
                CloseOnCancelAction = this.RejectDocumentAction,
            };

            this.VMService.ModuleNavigationService.Common.NavigateToDocumentPreviewView(this.NavigationContext, preview);
        }

        /// <summary>
        /// Get Allowed file extensions from Api
        /// </summary>
        /// <returns>string of comma seperated extensions</returns>
        private async Task<string> GetAllowedFileExtensions()
        {
            // The service is called only while the cache is null or empty; a cancelled call leaves
            // it unchanged, so the next call tries again.
            if (this._cloudEntityExtensionDetails == null || !this._cloudEntityExtensionDetails.Any())
            {
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();

                try
                {
                    // Writes the field directly, so no property-change notification is raised for
                    // CloudEntityExtensionDetails here.
                    this._cloudEntityExtensionDetails = await this.VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("GLAS00000238", null, token);
                }
                catch (OperationCanceledException)
                {
                }                
            }

            string fileFilters = null;
            // Builds one "name|*ext" pair per entry plus a combined entry; for example entries
            // PDF/.pdf and Word/.docx give "PDF|*.pdf|Word|*.docx" after the trailing bar is
            // trimmed, then "|All Files|*.pdf;*.docx" is appended.
            if (this._cloudEntityExtensionDetails != null && this._cloudEntityExtensionDetails.Any())
            {
                var allFileFilters = new List<string>();
                foreach (var item in this._cloudEntityExtensionDetails)
                {
                    allFileFilters.Add("*" + item.DetExtension);

                    fileFilters = fileFilters + item.DetName + "|*" + item.DetExtension + "|";
                }

                fileFilters = fileFilters.Trim(new char[] { '|' });

                if (allFileFilters != null && allFileFilters.Any())
                {
                    fileFilters = fileFilters + "|All Files|" + string.Join(";", allFileFilters);
                }
            }

            // Null when no extensions are known, which makes GetFileDialogParameters fall back to
            // the PDF filter.
            return fileFilters;
        }

        /// <summary>
        /// Navigate to supplier vesseldelivery feedback item
        /// </summary>
        /// <param name="selectedItem"></param>
        private void ViewSupplierFeedback(object selectedItem)
        {
            // Both the accounting company id and the order number are needed; they are passed
            // under the keys AccountingCompanyId and OrderNumber.
            if (selectedItem is VesselDeliveryFeedbackDetailResponseViewModel response)
            {
                if (!string.IsNullOrWhiteSpace(response.AccountingCompanyId)
                    && !string.IsNullOrWhiteSpace(response.OrderNumber))
                {
                    var parameters = new Dictionary<string, object>();
                    parameters.Add("AccountingCompanyId", response.AccountingCompanyId);
                    parameters.Add("OrderNumber", response.OrderNumber);
                    this.VMService.ModuleNavigationService.Common.NavigateSupplierVesselDeliveryFeedback(this.NavigationContext, parameters);
                }
            }
        }

        /// <summary>
        /// Navigate to order
        /// </summary>
        /// <param name="selectedItem"></param>
        private void ViewOrder(object selectedItem)
        {
            if (selectedItem is VesselDeliveryFeedbackDetailResponseViewModel response)
            {
                if (!string.IsNullOrWhiteSpace(response.AccountingCompanyId)
                    && !string.IsNullOrWhiteSpace(response.OrderNumber))
                {
                    // Opens the purchasing order identified by the row's order number and
                    // accounting company.
                    this.VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(response.OrderNumber, response.AccountingCompanyId);
                }
            }
        }

        /// <summary>
        /// CheckPurchasingAccessAsync
        /// </summary>
        /// <param name="token">CancellationToken token</param>
        private async Task CheckPurchasingAccessAsync(CancellationToken token)
        {
            this.AddIsBusy();

            try
            {
                // Rights are granted when any module in the returned list is named exactly
                // "Purchasing"; the field is written without notification, and Refresh raises
                // HasPurchasingRights after both startup lookups finish.
                var moduleList = await this.VMService.ModuleService.GetModules();
                this._hasPurchasingRights = moduleList != null
                    && moduleList.Any(x => x.ModuleName == "Purchasing");
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// GetSupplierCategory
        /// </summary>
        /// <param name="token">CancellationToken token</param>
        private async Task GetSupplierCategory(CancellationToken token)
        {
            List<Lookup> response = null;

            this.AddIsBusy();

            try
            {
                response = await this.VMService.DataService.PurchasingDataserviceAPI.GetSupplierCategory(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // A failed or cancelled call still leaves an empty collection instead of null, so the
            // binding always has a collection.
            if (response != null)
            {
                this.SupplierCategory = new SpecialisedObservableCollection<Lookup>(this.NavigationContext, response);
            }
            else
            {
                this.SupplierCategory = new SpecialisedObservableCollection<Lookup>(this.NavigationContext);
            }
        }

        /// <summary>
        /// GetCatalogsByCompanyId
        /// </summary>
        /// <param name="token">CancellationToken token</param>
        private async Task GetCatalogsByCompanyId(CancellationToken token)
        {
            // Existing entries get CleanupItems and are removed before the call, so the list is
            // rebuilt for the current company rather than appended to.
            if (this.MappedCataloguesList == null)
            {
                this.MappedCataloguesList = new SpecialisedObservableCollection<CatalogueHeaderDetailViewModel>(this.NavigationContext);
            }

            if (this.MappedCataloguesList != null && this.MappedCataloguesList.Any())
            {
                this.MappedCataloguesList.CleanupItems();
                this.MappedCataloguesList.Clear();
            }

            List<CatalogueHeaderDetail> data = null;
            this.AddIsBusy();
            try
            {
                data = await this.VMService.DataService.PurchasingDataserviceAPI.GetCatalogsByCompanyId(this._companyId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (data != null && data.Any())
            {
                // Each returned header is wrapped in its own view model with this tab's navigation
                // context.
                this.MappedCataloguesList.AddRange(data.Select(x => new CatalogueHeaderDetailViewModel(x, this.NavigationContext)));
            }
        }

        /// <summary>
        /// GetHasMakerAttached
        /// </summary>
        /// <param name="token">CancellationToken token</param>
        private async Task GetHasMakerAttached(CancellationToken token)
        {
            // With a blank company id nothing is asked and HasMakerAttached keeps its previous
            // value.
            if (!string.IsNullOrWhiteSpace(this._companyId))
            {
                this.AddIsBusy();
                try
                {
                    this.HasMakerAttached = await this.VMService.DataService.ShipsureMaintainerService.IsMakerAttached(this._companyId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// GetProcurementMethodData
        /// </summary>
        private void GetProcurementMethodData()
        {
            this.ProcurementMethodList = new List<ProcurementMethod>();
            // Enum.GetValues returns the values in ascending order of their underlying numbers,
            // which sets the list order.
            this.ProcurementMethodList.AddRange((ProcurementMethod[])Enum.GetValues(typeof(ProcurementMethod)));
        }

        /// <summary>
        /// GetCompanyProcurementDetail
        /// </summary>
        /// <param name="companyId">string companyId</param>
        /// <param name="token">CancellationToken token</param>
        private async Task GetCompanyProcurementDetail(string companyId, CancellationToken token)
        {
            // The handler is detached before Cleanup, so the old detail no longer re-queries
            // SaveCommand once it is replaced.
            if (this.ProcurementDetail != null)
            {
                this.ProcurementDetail.PropertyChanged -= this.ProcurementDetail_PropertyChanged;
                this.ProcurementDetail.Cleanup();
                this.ProcurementDetail = null;
            }

            this.AddIsBusy();

            CompanyProcurementDetail companyProcurementDetail = null;
            try
            {
                companyProcurementDetail = await this.VMService.DataService.PurchasingDataserviceAPI.GetCompanyProcurementDetail(companyId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // A failed or cancelled call still produces an empty detail, so the code below and
            // Save always have an instance.
            if (companyProcurementDetail != null)
            {
                this.ProcurementDetail = new CompanyProcurementDetailViewModel(companyProcurementDetail, this.NavigationContext, false);
            }
            else
            {
                this.ProcurementDetail = new CompanyProcurementDetailViewModel(this.NavigationContext, false);
            }

            this.ProcurementDetail.PropertyChanged += this.ProcurementDetail_PropertyChanged;
            // Marked as the clean starting point after loading, so later edits can be told apart
            // from the loaded values.
            this.ProcurementDetail.SetStartMarkDirty();

            if (this.ProcurementDetail != null)
            {
                // The stored ProcurementType key is turned into an enum name by EnumsHelper and
                // then parsed; Enum.Parse throws when that result isn't a ProcurementMethod name.
                this.SelectedProcurementMethod = (ProcurementMethod)Enum.Parse(typeof(ProcurementMethod), EnumsHelper.GetEnumItemFromKeyValue(typeof(ProcurementMethod), this.ProcurementDetail.Entity.ProcurementType));
            }

            if (this.SaveCommand != null)
            {
                this.SaveCommand.RaiseCanExecuteChanged();
            }
        }

        private void ProcurementDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change on the detail re-queries CanSave, so Save enables as soon as an
            // edit makes the detail dirty.
            if (this.SaveCommand != null)
            {
                this.SaveCommand.RaiseCanExecuteChanged();
            }
        }

        private bool CanSave()
        {
            // Enabled only when not read-only and either this tab is dirty (for example after a
            // file pick) or both the navigation context and the detail are dirty; a dirty detail
            // alone, with a clean navigation context, leaves Save disabled.
            return ((this.ProcurementDetail != null && this.NavigationContext.IsDirty && this.ProcurementDetail.IsDirty) || this.IsDirty) && !this._isReadOnly;
        }

        /// <summary>
        /// SaveCompanyProcurementAsync
        /// </summary>
        private async Task SaveCompanyProcurementAsync()
        {
            // A pending file is checked again for being in use before anything is sent; a message
            // here stops the whole save, detail included.
            if (!string.IsNullOrWhiteSpace(this._uploadTermsAndConditionFileName))
            {
                var filters = await this.GetAllowedFileExtensions();

                var fileParameters = this.GetFileDialogParameters(filters);

                if (fileParameters != null)
                {
                    fileParameters.FileName = this._uploadTermsAndConditionFileName;
                    var fileValidateMessage = fileParameters.IsFileinUse();
                    fileParameters = null;
                    if (!string.IsNullOrWhiteSpace(fileValidateMessage))
                    {
                        this.VMService.DialogService.Alert(fileValidateMessage);
                        return;
                    }
                }
            }

            // CanSave is checked again after the file check.
            if (this.CanSave())
            {
                var saveCompleted = true;

                // A detail that fails validation is not sent and the save counts as failed. The
                // document upload below still runs in that case.
                if (this.ProcurementDetail.IsDirty && this.ProcurementDetail.Validate())
                {
                    this.ReleaseCurrentCancelationToken();
                    var token = this.CreateCurrentCancelationToken();

                    this.AddIsBusy();
                    try
                    {
                        // The returned value is not inspected; only a cancellation marks the
                        // detail save as failed.
                        var response = await this.VMService.DataService.PurchasingDataserviceAPI.SaveCompanyProcurementDetail(this.ProcurementDetail.Entity, token);
                    }
                    catch (OperationCanceledException)
                    {
                        saveCompleted = false;
                    }
                    finally
                    {
                        this.RemoveIsBusy();
                    }

                    if (saveCompleted)
                    {
                        this.VMService.DialogService.AlertOnUI(
                            MessageType.Message,
                            string.Format("{0} saved successfully", "Company Procurement Detail"));
                    }
                    else
                    {
                        this.VMService.DialogService.AlertOnUI(
                            MessageType.Error,
                            string.Format("{0} save failed", "Company Procurement Detail"));
                    }
                }
                else if (this.ProcurementDetail.IsDirty)
                {
                    saveCompleted = false;
                    this.VMService.DialogService.AlertOnUI(
                        MessageType.Error,
                        string.Format("{0} save failed", "Company Procurement Detail"));
                }

                var docsUpload = await this.UploadDocument();

                // Both parts must succeed to clear the dirty flags and reload, so unsaved edits or
                // a pending document are kept when either part fails.
                if (saveCompleted && docsUpload)
                {
                    this.ClearIsDirty();

                    if (this.NavigationContext != null)
                    {
                        this.NavigationContext.ClearIsDirty();
                    }
                }

                // Refresh reloads everything from the server, which also clears both file names
                // and picks up the newly stored document id.
                if ((saveCompleted && docsUpload) && this.Parameter != null)
                {
                    this.Refresh(this.Parameter);
                }
            }
        }

        private async Task<bool> UploadDocument()
        {
            var docsUpload = true;

            // With no pending file nothing is uploaded and the method returns true.
            if (!string.IsNullOrEmpty(this._uploadTermsAndConditionFileName))
            {
                this.CreateProgress();

                var documentUploadResponse = new ApiCloudDocumentUploadResponse();

                this.ReleaseCurrentCancelationToken();

                var cancelToken = this.CreateCurrentCancelationToken();

                this.AddIsBusy();

                try
                {
                    CloudEntityExtensionDetail extDetail = null;
                    // Extensions are compared case-insensitively, so a file ending ".PDF" matches
                    // an entry ".pdf"; without a match or without cached data extDetail stays
                    // null.
                    if (this._cloudEntityExtensionDetails != null && this._cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new System.IO.FileInfo(this.UploadTermsAndConditionFileName).Extension.ToLower()))
                    {
                        extDetail = this._cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == System.IO.Path.GetExtension(this.UploadTermsAndConditionFileName).ToLower());
                    }

                    // The request carries the stored document id as EttId and the company as
                    // MatchedId, and the file is sent from the local path.
                    documentUploadResponse = await this.VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(
                        new CloudFileRequestNew()
                        {
                            EtxId = "GLAS00000238",
                            EttId = this._oldInvoiceFileName,
                            MatchedId = this._companyId,
                            FriendlyFileName = "SupplierTermsAndConditions"
                        },
                        this._companyId,
                        this.UploadTermsAndConditionFileName,
                        "Supplier Terms and Condition Document",
                        true,
                        extDetail,
                        cancelToken);
                }
                catch (OperationCanceledException)
                {
                    this.VMService.DialogService.Alert("Invoice created. Document upload failed!");
                    docsUpload = false;
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (documentUploadResponse != null && documentUploadResponse.OperationSuccess)
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Message, "Document was saved successfully.");
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, "Could not save document.");
                }
            }

            // Runs on both branches, including when no file was pending.
            this.CleanupProgress();
            this.RemoveIsBusy();

            return docsUpload;
        }

        private void CreateProgress()
        {
            // An existing indicator is reused, so the completion handler is subscribed only once.
            if (this.Progress == null)
            {
                this.Progress = new ProgressIndicator();
                this.Progress.ProgressComplete += this.ProgressIndicatorOnProgressComplete;
            }
        }

        private void CleanupProgress()
        {
            // Unsubscribes before dropping the indicator; a second call, for example from the
            // completion handler, finds it null and does nothing.
            if (this.Progress != null)
            {
                this.Progress.ProgressComplete -= this.ProgressIndicatorOnProgressComplete;
                this.Progress = null;
            }
        }

        /// <summary>
        /// Cancel
        /// </summary>
        private void Cancel()
        {
            // Only the detail's dirty state triggers the prompt; a pending file alone is dropped
            // without asking, because the reload clears both file names.
            if (this.ProcurementDetail.IsDirty)
            {
                var parameters = new DialogParameters()
                {
                    Content = "Do you want to abandon your unsaved changes?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = value =>
                    {
                        // Only an explicit "Yes" (true) discards the edits and reloads. Any other
                        // dialog result keeps them.
                        if (!Equals(value, true)) return;

                        this.NavigationContext.ClearIsDirty();
                        this.Refresh(this._currentParameter);
                    }
                };

                this.VMService.DialogService.Confirm(parameters);
                return;
            }

            // A clean detail is reloaded straight away from the last parameter.
            this.NavigationContext.ClearIsDirty();
            this.Refresh(this._currentParameter);
        }

        private bool CanCancel()
        {
            return !this._isReadOnly;
        }

        private bool CanViewCatalogDetails()
        {
            // The command needs a selected catalogue; ViewCatalogDetails opens that catalogue's
            // item view by its CatId.
            return this.SelectedCatalog != null;
        }

        private void ViewCatalogDetails()
        {
            this.VMService.ModuleNavigationService.ProcurementMaintenance.NavigateToCatalogueItemDetailView(this.NavigationContext, this.SelectedCatalog.CatId);
        }

        private async Task SearchSupplierStatistics()
        {
            // Validate runs the date rules added in the constructor; an invalid range sends no
            // request.
            if (this.Validate())
            {
                this.ReleaseCurrentCancelationToken();
                var request = new CompanyProcurementStatisticsRequest()
                {
                    CompanyId = this._companyId,
                    FromDate = this.FromDate,
                    ToDate = this.ToDate
                };

                this.AddIsBusy();
                try
                {
                    // A cancelled request leaves the previous statistics in place, so the counts
                    // below are recomputed from that earlier result.
                    this.CompanyProcurementStatistics = await this.VMService.DataService.PurchasingDataserviceAPI.GetCompanyProcurementStatsById(request, this.CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (this.CompanyProcurementStatistics != null)
                {
                    this._isInitialLoad = true;
                    // Sums Count over every entry; for example entries with 3 and 4 give 7, and a
                    // null list gives 0.
                    this.IssuedRQFCount = this.CompanyProcurementStatistics.IssuedRQF != null ? this.CompanyProcurementStatistics.IssuedRQF.Sum(x => x.Count) : 0;
                    this.IssuedPOCount = this.CompanyProcurementStatistics.IssuedPO != null ? this.CompanyProcurementStatistics.IssuedPO.Sum(x => x.Count) : 0;
                    this.RaisePropertyChanged(() => this.SupplierStatisticsLabel);
                }
            }
        }

        private void RaiseCommandChanges()
        {
            // Reads the fields rather than the properties, so commands that haven't been created
            // yet are not built here; the catalogue and statistics commands are not refreshed by
            // this method.
            if (this._saveCommand != null)
            {
                this._saveCommand.RaiseCanExecuteChanged();
            }

            if (this._cancelCommand != null)
            {
                this._cancelCommand.RaiseCanExecuteChanged();
            }

            if (this._openFileCommand != null)
            {
                this._openFileCommand.RaiseCanExecuteChanged();
            }

            if (this._viewFileCommand != null)
            {
                this._viewFileCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// GetGroupCurrency
        /// </summary>
        /// <param name="token">CancellationToken token</param>
        private async Task GetGroupCurrency(CancellationToken token)
        {
            try
            {
                var currencies = await this.VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);

                // The configured group currency is used only when it is among the lookup
                // identifiers; otherwise, including an empty or failed lookup, the currency
                // becomes "USD".
                if (currencies != null
                    && currencies.Any()
                    && this.VMService.ModuleService.GlobalSettings != null
                    && !string.IsNullOrWhiteSpace(this.VMService.ModuleService.GlobalSettings.GroupCurrency)
                    && currencies.Where(x => x.Identifier == this.VMService.ModuleService.GlobalSettings.GroupCurrency).Any())
                {
                    this.GroupCurrency = this.VMService.ModuleService.GlobalSettings.GroupCurrency;
                }
                else
                {
                    this.GroupCurrency = "USD";
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Refresh
        /// </summary>
        /// <param name="parameter">CompanyMaintainerParameterWrapper parameter</param>
        public override async void Refresh(CompanyMaintainerParameterWrapper parameter)
        {
            // Refresh is async void, so callers can't await it; the first call loads rights and
            // supplier categories in parallel on one token.
            if (!this._isModuleRightsLoaded)
            {
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();

                await Task.WhenAll(
                    this.CheckPurchasingAccessAsync(token),
                    this.GetSupplierCategory(token));

                this._isModuleRightsLoaded = true;
                this.RaisePropertyChanged(() => this.HasPurchasingRights);
            }

            var companyId = string.Empty;
            // A null parameter or entity leaves the read-only flag, the current parameter and the
            // URL as they were, and companyId stays empty.
            if (parameter != null && parameter.Entity != null)
            {
                companyId = parameter.Entity.CmpId;
                this._isReadOnly = parameter.IsFromCompanyMaintainer;
                this._currentParameter = parameter;

                this.CallSetURL(parameter);
            }

            // Both names are cleared so any pending upload is dropped; the notification lets the
            // view show no document until GetDeocumentDetails supplies the stored id again.
            this._oldInvoiceFileName = this._uploadTermsAndConditionFileName = null;
            this.RaisePropertyChanged(() => this.UploadTermsAndConditionFileName);

            if (!string.IsNullOrWhiteSpace(companyId))
            {
                // One new token is shared by all five loaders, which run at the same time; the
                // view is updated once each finishes.
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();

                this._companyId = companyId;

                await Task.WhenAll(
                    this.GetCompanyProcurementDetail(this._companyId, token),
                    this.GetCatalogsByCompanyId(token),
                    this.GetHasMakerAttached(token),
                    this.GetGroupCurrency(token),
                    this.GetDeocumentDetails(this._companyId, token));
            }

            if (this.SupplierFeedbackCollection != null)
            {
                if (this.SupplierFeedbackCollection.SupplierRequest == null)
                {
                    this.SupplierFeedbackCollection.SupplierRequest = new VesselDeliveryFeedbackDetailRequestViewModel(this.NavigationContext, false);
                }

                // The feedback request is pointed at the current company before the collection
                // reloads.
                this.SupplierFeedbackCollection.SupplierRequest.CmpId = this._companyId;
            }

            this.SupplierFeedbackCollection.Refresh();

            // Editing needs a writable tab and the permission of a fixed security key, checked
            // again on every refresh.
            this.CanEditCompanyProcuremntDetails = !this._isReadOnly && this.VMService.ModuleService.GetSecurityKey(null, "8BBD7F5B-E319-4889-AD9E-83222DEE7C3C").Permission;
            this.RaiseCommandChanges();
        }

        private async Task GetDeocumentDetails(string companyId, CancellationToken token)
        {
            var cloudDocumentCountResponses = new List<CloudDocumentCountResponse>();
            this.AddIsBusy();

            try
            {
                cloudDocumentCountResponses = await this.VMService.DataService.SolmeLixDocumentServiceAPI.GetCloudDocumentSearch(new List<CloudDocumentCountRequest>()
                {
                    new CloudDocumentCountRequest()
                    {
                        EtxId = "GLAS00000238",
                        FkMatchedIds = new List<string>() { companyId },
                    },
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Only the first result's EttId is taken as the stored document; any further results
            // are ignored.
            if (cloudDocumentCountResponses != null && cloudDocumentCountResponses.Any())
            {
                this._oldInvoiceFileName = cloudDocumentCountResponses.FirstOrDefault().EttId;
                this.RaisePropertyChanged(() => this.UploadTermsAndConditionFileName);
            }

            // Refreshes the commands so View becomes available once a stored document is found.
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Update the URL with the Workspace.  This assumes that the URL is already clean.
        /// </summary>
        protected override void OnSelected()
        {
            // Sets the URL again for the current company each time the tab is selected, before the
            // base handling runs.
            if (this._currentParameter != null && this._currentParameter.Entity != null)
            {
                this.CallSetURL(this._currentParameter);
            }

            base.OnSelected();
        }

        public override void Cleanup()
        {
            // Most members are cleared through their backing fields without notifications;
            // ProcurementMethodList, SelectedCatalog and SelectedProcurementMethod go through
            // their setters and do raise them.
            if (this._procurementDetail != null)
            {
                this._procurementDetail.Cleanup();
                this._procurementDetail = null;
            }

            if (this._supplierCategory != null)
            {
                this._supplierCategory.Cleanup();
                this._supplierCategory = null;
            }

            if (this.ProcurementMethodList != null)
            {
                this.ProcurementMethodList.Clear();
                this.ProcurementMethodList = null;
            }

            if (this._mappedCataloguesList != null)
            {
                this._mappedCataloguesList.Cleanup();
                this._mappedCataloguesList = null;
            }

            if (this.SelectedCatalog != null)
            {
                this.SelectedCatalog.Cleanup();
                this.SelectedCatalog = null;
            }

            if (this._companyProcurementStatistics != null)
            {
                this._companyProcurementStatistics = null;
            }

            if (this._supplierFeedbackCollection != null)
            {
                this._supplierFeedbackCollection.Cleanup();
                this._supplierFeedbackCollection = null;
            }

            if (this._cloudEntityExtensionDetails != null)
            {
                this._cloudEntityExtensionDetails.Clear();
                this._cloudEntityExtensionDetails = null;
            }

            // Nulled commands are rebuilt on next access by their lazy getters.
            this._saveCommand = null;
            this._cancelCommand = null;
            this.SelectedProcurementMethod = null;
            this._viewCatalogDetailsCommand = null;
            this._searchSupplierStatisticsCommand = null;

            this._currentParameter = null;
            this._openFileCommand = null;
            this._viewFileCommand = null;

            base.Cleanup();
        }

        public SpecialisedObservableCollection<Lookup> SupplierCategory
        {
            get { return _supplierCategory; }
            // These setters assign and notify on every call, even when the value is unchanged,
            // unlike UploadTermsAndConditionFileName, which uses Set.
            set
            {
                _supplierCategory = value;
                RaisePropertyChanged(() => SupplierCategory);
            }
        }

        public bool HasPurchasingRights
        {
            get { return _hasPurchasingRights; }
            set
            {
                _hasPurchasingRights = value;
                RaisePropertyChanged(() => HasPurchasingRights);
            }
        }

        public bool HasMakerAttached
        {
            get { return _hasMakerAttached; }
            set
            {
                _hasMakerAttached = value;
                RaisePropertyChanged(() => HasMakerAttached);
            }
        }

        public bool CanEditCompanyProcuremntDetails
        {
            get { return _canEditCompanyProcuremntDetails; }
            set
            {
                _canEditCompanyProcuremntDetails = value;
                RaisePropertyChanged(() => CanEditCompanyProcuremntDetails);
            }
        }

        public List<ProcurementMethod> ProcurementMethodList
        {
            get { return _procurementMethodList; }
            set
            {
                _procurementMethodList = value;
                RaisePropertyChanged(() => ProcurementMethodList);
            }
        }

        public ProcurementMethod? SelectedProcurementMethod
        {
            get { return _selectedProcurementMethod; }
            set
            {
                _selectedProcurementMethod = value;
                RaisePropertyChanged(() => SelectedProcurementMethod);
            }
        }

        public CompanyProcurementDetailViewModel ProcurementDetail
        {
            get { return _procurementDetail; }
            // Setting this property does not attach or detach the PropertyChanged handler;
            // GetCompanyProcurementDetail does that around each replacement.
            set
            {
                _procurementDetail = value;
                RaisePropertyChanged(() => ProcurementDetail);
            }
        }

        public SpecialisedObservableCollection<CatalogueHeaderDetailViewModel> MappedCataloguesList
        {
            get { return _mappedCataloguesList; }
            set
            {
                _mappedCataloguesList = value;
                RaisePropertyChanged(() => MappedCataloguesList);
            }
        }

        public CatalogueHeaderDetailViewModel SelectedCatalog
        {
            get { return _selectedCatalog; }
            set
            {
                _selectedCatalog = value;
                RaisePropertyChanged(() => SelectedCatalog);
            }
        }

        public DateTime FromDate
        {
            get { return _fromDate; }
            set
            {
                _fromDate = value;
                RaisePropertyChanged(() => FromDate);
            }
        }

        public DateTime ToDate
        {
            get { return _toDate; }
            set
            {
                _toDate = value;
                RaisePropertyChanged(() => ToDate);
            }
        }

        public CompanyProcurementStatisticsResponse CompanyProcurementStatistics
        {
            get { return _companyProcurementStatistics; }
            set
            {
                _companyProcurementStatistics = value;
                RaisePropertyChanged(() => CompanyProcurementStatistics);
            }
        }

        public int IssuedRQFCount
        {
            get { return _issuedRQFCount; }
            set
            {
                _issuedRQFCount = value;
                RaisePropertyChanged(() => IssuedRQFCount);
            }
        }

        public int IssuedPOCount
        {
            get { return _issuedPOCount; }
            set
            {
                _issuedPOCount = value;
                RaisePropertyChanged(() => IssuedPOCount);
            }
        }

        public CommonVesselDeliveryFeedbackScrollCollection SupplierFeedbackCollection
        {
            get { return _supplierFeedbackCollection; }
            set
            {
                _supplierFeedbackCollection = value;
                RaisePropertyChanged(() => SupplierFeedbackCollection);
            }
        }

        public string GroupCurrency
        {
            get { return _groupCurrency; }
            set
            {
                _groupCurrency = value;
                RaisePropertyChanged(() => GroupCurrency);
            }
        }

        public List<CloudEntityExtensionDetail> CloudEntityExtensionDetails
        {
            get { return _cloudEntityExtensionDetails; }
            // GetAllowedFileExtensions and Cleanup write the backing field directly, so this
            // setter's notification fires only when the property itself is assigned.
            set
            {
                _cloudEntityExtensionDetails = value;
                RaisePropertyChanged(() => CloudEntityExtensionDetails);
            }
        }

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set
            {
                _progress = value;
                RaisePropertyChanged(() => Progress);
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // Runs when the indicator reports completion; dropping it means the next download or
            // upload creates a new one.
            CleanupProgress();
        }

        private async void Save()
        {
            // Wraps the async save so RelayCommand can take a plain action; OpenFile and ViewFile
            // below wrap their async work the same way.
            await this.SaveCompanyProcurementAsync();
        }

        private async void OpenFile()
        {
            await this.OpenDialogAsync();
        }

        /// <summary>
        /// A terms and conditions file can be picked unless the tab is read-only.
        /// </summary>
        private bool CanOpenFile()
        {
            return !this._isReadOnly;
        }

        private async void ViewFile()
        {
            await this.ViewDocumentAsync();
        }

        /// <summary>
        /// A file turned down in the preview is dropped, so the stored document shows again.
        /// </summary>
        private void RejectDocumentAction()
        {
            // Going through the setter with an empty value skips the preview but still marks the
            // tab dirty when the value changes.
            this.UploadTermsAndConditionFileName = string.Empty;
            this.RaiseCommandChanges();
        }
    }
}
