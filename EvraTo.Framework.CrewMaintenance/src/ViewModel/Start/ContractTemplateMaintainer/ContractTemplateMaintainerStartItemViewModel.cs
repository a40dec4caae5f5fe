/*
 * Runs the detail pane for one crew contract template. It loads the template record from the
 * crewing service and finds the template's stored Word file through a cloud document search. The
 * user can then download that file or browse for a replacement. Refresh fills
 * ContractTemplateDetails, the signature mapping view model and the form-field collection.
 * IsFileCurrentlyFromBrowse is the shared switch that decides where form fields come from, whether
 * Save rebuilds or updates mappings, and whether a document is uploaded. Dirty state on the
 * navigation context enables or disables Save, Cancel and Add.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using Spire.Doc;
using Spire.Doc.Fields;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.Helper.Crew;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;
using static EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data.Enumerations;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Contracts.DtoClasses.CrewContractTemplateMainTypes;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ContractTemplateMaintainer
{
    /// <summary>
    /// Detail view model bound to a ContractTemplateWrapper passed to Refresh; a wrapper without an
    /// entity puts the view into add mode.
    /// </summary>
    public class ContractTemplateMaintainerStartItemViewModel
        : DetailViewModel<ContractTemplateWrapper>
    {
        #region Attributes
        private string _browseFilePath;
        private string _downloadFilename;
        /// <summary>
        /// True once a local file has been picked through Browse; false after Reset, meaning the
        /// document and mappings come from the stored template.
        /// </summary>
        private bool _isFileCurrentlyFromBrowse;
        /// <summary>
        /// Cached contract types; GetContractTypes skips the service call while this holds any
        /// entries.
        /// </summary>
        List<Lookup> _contractTypeList;
        private CrewContractTemplateMainViewModel _contractTemplateDetails;
        /// <summary>
        /// Download request built from the first cloud search hit, or null when the search found
        /// nothing.
        /// </summary>
        private CloudDocumentDownloadRequest _downloadRequest;
        /// <summary>
        /// Cloud search result for the template's stored file, or an empty placeholder when none
        /// was found. Save does nothing while this is null, and the upload reads its identifier and
        /// category from it.
        /// </summary>
        private CloudDocumentSearchResponse _downloadResponse;
        private ContractTemplateMaintainerCollectionViewModel _contractTemplateCollection;
        private Document _document;
        private RelayCommand _browseCommand;
        private RelayCommand _downloadDocumentCommand;
        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _addContractTemplateCommand;
        private MenuItem _contractTemplateMenuActions;

        private ContractTemplateSignatureMappingViewModel _signatureMappingDetails;

        #endregion

        #region Properties
        public string BrowseFilePath
        {
            get
            {
                return _browseFilePath;
            }
            set
            {
                // Only a non-blank path marks the view dirty, so Reset assigning null leaves the
                // dirty state untouched.
                Set(() => BrowseFilePath, ref _browseFilePath, value);
                if (!string.IsNullOrWhiteSpace(BrowseFilePath))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        public string DownloadFilename
        {
            get
            {
                return _downloadFilename;
            }
            set
            {
                Set(() => DownloadFilename, ref _downloadFilename, value);
            }
        }

        public bool IsFileCurrentlyFromBrowse
        {
            get
            {
                return _isFileCurrentlyFromBrowse;
            }
            set
            {
                Set(() => IsFileCurrentlyFromBrowse, ref _isFileCurrentlyFromBrowse, value);
            }
        }

        public List<Lookup> ContractTypeList
        {
            get
            {
                return _contractTypeList;
            }
            set
            {
                Set(() => ContractTypeList, ref _contractTypeList, value);
            }
        }

        public CrewContractTemplateMainViewModel ContractTemplateDetails
        {
            get
            {
                return _contractTemplateDetails;
            }
            set
            {
                Set(() => ContractTemplateDetails, ref _contractTemplateDetails, value);
            }
        }

        public ContractTemplateMaintainerCollectionViewModel ContractTemplateCollection
        {
            get
            {
                return _contractTemplateCollection;
            }
            set
            {
                Set(() => ContractTemplateCollection, ref _contractTemplateCollection, value);
            }
        }

        public Document ContractDocument
        {
            get
            {
                return _document;
            }
            set
            {
                // Every assignment, including null from Cleanup or add mode, broadcasts the new
                // document to listeners.
                Set(() => ContractDocument, ref _document, value);
                SendContractChangedMessenger();
            }
        }

        public ContractTemplateSignatureMappingViewModel SignatureMappingDetails
        {
            get
            {
                return _signatureMappingDetails;

            }
            set
            {
                Set(() => SignatureMappingDetails, ref _signatureMappingDetails, value);
            }
        }

        #region RelayCommand
        public RelayCommand BrowseCommand
        {
            get
            {
                // Browse has no can-execute check, so it stays enabled in every state, unlike the
                // other commands.
                return _browseCommand ?? (_browseCommand = new RelayCommand(Browse));
            }
        }

        public RelayCommand DownloadDocumentCommand
        {
            get
            {
                return _downloadDocumentCommand ?? (_downloadDocumentCommand = new RelayCommand(DownloadDocument, CanDownloadDocument));
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));
            }
        }

        public RelayCommand AddContractTemplateCommand
        {
            get
            {
                return _addContractTemplateCommand ?? (_addContractTemplateCommand = new RelayCommand(AddContractTemplate, CanAddContractTemplate));
            }
        }

        public MenuItem ContractTemplateMenuActions
        {
            get
            {
                // Built on first access; its single Add entry is wired to
                // AddContractTemplateCommand, so it follows that command's enabled state.
                return _contractTemplateMenuActions ?? (_contractTemplateMenuActions = CreateContractTemplateMenuAction());
            }
        }
        #endregion

        #endregion

        #region Constructor
        public ContractTemplateMaintainerStartItemViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        /// <summary>
        /// Parameterless constructor uses a design-time navigation context so the view model can be
        /// created without a live navigation stack.
        /// </summary>
        public ContractTemplateMaintainerStartItemViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {

        }

        private void SendContractChangedMessenger()
        {
            // The message is tagged with the navigation context ID, or an empty string when there
            // is no context, so receivers can filter by their own pane.
            Messenger.Default.Send<SelectionMessage<Document>>(new SelectionMessage<Document>(ContractDocument, NavigationContext != null ? NavigationContext.ID : string.Empty));

        }
        #endregion

        #region Private Methods

        #region ICommand methods
        private void Browse()
        {
            // Single-file dialog limited to .docx, .doc and .dot; the extension is checked again
            // after selection.
            FileDialogParameters fileParameters = new FileDialogParameters(false)
            {
                Filter = "All files |*.docx;*.dot;*.doc|Doc files(.doc)|*.doc|Docx files(.docx) |*.docx|DOT files(.dot) |*.dot",
                Title = "Open",
                Multiselect = false
            };
            VMService.DialogService.OpenFileDialog(fileParameters, (b, result) =>
            {
                // The callback's first argument is compared to true, so a null or false result
                // (dialog cancelled) changes nothing.
                if (true.Equals(b))
                {
                    if (result != null)
                    {
                        FileStream fileStream = new FileStream(result.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                        // Converts bytes to megabytes. For example, 3,145,728 bytes gives 3.0 and
                        // is rejected, while exactly 2,097,152 bytes gives 2.0 and passes because
                        // the test is strictly greater than 2.
                        double totalSize = fileStream.Length / (1024.0 * 1024.0);
                        // The filename is set before validation, so a rejected file still leaves
                        // its name in DownloadFilename.
                        DownloadFilename = Path.GetFileName(result.FileName);

                        if (totalSize > 2)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("File {0} is greater than 2 MB!", DownloadFilename));
                            // Each rejection returns from the callback, so
                            // IsFileCurrentlyFromBrowse stays unchanged and no form fields are
                            // reread.
                            return;
                        }
                        else if (totalSize <= 0)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("File {0} is a 0 byte file!", DownloadFilename));
                            return;
                        }
                        else if (!fileParameters.ValidateSelectedFileForExtension())
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("File {0} is not an acceptable type!", DownloadFilename));
                            return;
                        }
                        // Loading the document through the setter publishes the selection message
                        // before the dirty flag is raised.
                        ContractDocument = new Document(fileStream);
                        AddIsDirty();
                    }
                    // From here on, form fields and Save treat the document as a local replacement
                    // rather than the stored template file.
                    IsFileCurrentlyFromBrowse = true;
                    // Rereads form fields from the newly loaded file into the collection.
                    RaiseDocumentChanged();
                }
            });
            RaiseCommandChanges();
        }

        /// <summary>
        /// Runs only for stored templates: it fetches the current cloud file first, then hands a
        /// re-serialized copy to the document download pipeline so the user receives it.
        /// </summary>
        private async void DownloadDocument()
        {
            if (!_isFileCurrentlyFromBrowse)
            {
                // GetFileFromCloud replaces ContractDocument; if the download fails it sets
                // ContractDocument to null, and the block below is skipped.
                await GetFileFromCloud(CreateCurrentCancelationToken());
                //Download from cloud
                if (ContractDocument != null)
                {
                    Stream fileStream = new MemoryStream();
                    ContractDocument.SaveToStream(fileStream, FileFormat.Docx);
                    // Rewinds the memory stream so the download pipeline reads from the first byte
                    // after the save.
                    fileStream.Position = 0;

                    ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse()
                    {
                        ByteStream = fileStream,
                        Identifier = Path.GetFileNameWithoutExtension(DownloadFilename) + "_" + GetCurrentTimeStamp() + Path.GetExtension(DownloadFilename)
                    };

                    AddIsBusy();
                    try
                    {
                        // HideDownloadedDocumentOnUI is false here, unlike the fetch in
                        // GetFileFromCloud, which sets it to true.
                        await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest()
                        {
                            HideDownloadedDocumentOnUI = false
                        });
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
            }
        }

        private void AddContractTemplate()
        {
            VMService.ModuleNavigationService.CrewMaintenance.CrewingNavigateAddContractTemplate(NavigationContext);

        }

        private void Cancel()
        {
            // Each item's dirty flag is cleared before the collection is emptied, so removed rows
            // do not leave dirty state behind.
            if (ContractTemplateCollection != null)
            {
                ContractTemplateCollection.ToList().ForEach(x => x.ClearIsDirty());
                ContractTemplateCollection.Clear();
            }
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            // Reloads the same wrapper, which discards edits and any browsed file by fetching the
            // template again.
            Refresh(Parameter);
        }

        private bool CanDownloadDocument()
        {
            return !IsFileCurrentlyFromBrowse;
        }

        private bool CanSave()
        {
            // Requires unsaved changes. When a file was browsed, a loaded document is also
            // required; for a stored template, dirtiness alone is enough.
            return NavigationContext != null && NavigationContext.IsDirty && ((IsFileCurrentlyFromBrowse && ContractDocument != null) || !IsFileCurrentlyFromBrowse) ;
        }

        private bool CanCancel()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private bool CanAddContractTemplate()
        {
            // Add is allowed only when nothing is pending, so navigating away cannot drop unsaved
            // edits.
            return NavigationContext != null && !NavigationContext.IsDirty;
        }
        #endregion

        /// <summary>
        /// Loads in two busy phases. First it fetches the template record and builds the detail and
        /// signature view models. Then it runs the cloud search, the form-field catalogue load and
        /// the contract-type load in parallel. A cancelled fetch leaves data null, so the first
        /// phase is skipped but the second still runs.
        /// </summary>
        private async Task SetContractTemplateDetailsFromService(string templateId, ContractTemplateWrapper crewContractTemplate)
        {
            CrewContractTemplateMain data = null;

            AddIsBusy();
            try
            {
                data = await VMService.DataService.CrewingDataserviceAPI.GetContractTemplateDetailsById(templateId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            // Busy is released before the null check, so a failed or cancelled fetch still clears
            // the first busy marker.
            RemoveIsBusy();

            if (data != null)
            {
                await SignatureMappingDetails.RefreshAsync(crewContractTemplate);
                SignatureMappingDetails.GetSignatureMappingDetails(data);

                ContractTemplateDetails = new CrewContractTemplateMainViewModel(data, NavigationContext, false);
                // Reset has set IsFileCurrentlyFromBrowse to false by this point, so this fills
                // the collection from the record's non-cancelled stored mappings.
                GetFormFieldsFromFile();

                // Records the freshly loaded state as the baseline for later dirty tracking.
                ContractTemplateDetails.SetStartMarkDirty();
            }

            AddIsBusy();
            try
            {

                CancellationToken token = GetCurrentCancellationToken();

                // Covers the case where Cleanup has nulled the collection since Initialise.
                if (ContractTemplateCollection == null)
                {
                    ContractTemplateCollection = new ContractTemplateMaintainerCollectionViewModel(NavigationContext);
                }

                // SetInitialDownloadrequest reads ContractTemplateDetails.TemplateId, so it
                // depends on the details being set above. It also fills _downloadResponse, which
                // Save needs.
                await Task.WhenAll(SetInitialDownloadrequest(token),
                    ContractTemplateCollection.GetContractFormFields(token),
                    GetContractTypes(token));

                if (ContractTemplateCollection != null)
                {
                    // Collection changes re-evaluate the command states, for example enabling Save
                    // when rows are added.
                    ContractTemplateCollection.CollectionChanged += ContractTemplateCollection_CollectionChanged;
                    // Loading the catalogue may touch item state, so each item's dirty flag is
                    // reset afterwards to show a clean form.
                    ContractTemplateCollection.ToList().ForEach(x => x.ClearIsDirty());
                }

            }
            catch (OperationCanceledException)
            {
            }
            RemoveIsBusy();

        }

        private void ContractTemplateCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Loads contract types once; a cancelled call leaves the list as it was.
        /// </summary>
        public async Task GetContractTypes(CancellationToken token)
        {
            if (ContractTypeList != null && ContractTypeList.Any())
            {
                //no need to call service again
                return;
            }
            try
            {
                ContractTypeList = (await VMService.DataService.CrewingDataserviceAPI.GetServiceContractType(true, token));
            }
            catch (OperationCanceledException)
            {

            }
        }

        /// <summary>
        /// Runs the cloud search, downloads the first match to a local path, and opens it as
        /// ContractDocument. When no match or no path comes back, it clears the document, filename
        /// and form-field collection instead.
        /// </summary>
        private async Task GetFileFromCloud(CancellationToken token)
        {
            _downloadRequest = await GetDownloadRequest(token);
            string documentPath = null;
            if (_downloadRequest != null)
            {
                AddIsBusy();
                try
                {
                    CustomQueueRequest customQueue = new CustomQueueRequest()
                    {
                        HideDownloadedDocumentOnUI = true
                    };
                    // The category identifier is a fixed value, the same one stamped on the
                    // placeholder response in GetDownloadRequest.
                    documentPath = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest() {EttId = _downloadRequest.Identifier, EtxId = "GLAS00000065" }, customQueue, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            if (!string.IsNullOrWhiteSpace(documentPath))
            {
                // Setting the document broadcasts it; the filename is the downloaded file's local
                // name, which DownloadDocument later timestamps.
                ContractDocument = new Document(documentPath);
                DownloadFilename = Path.GetFileName(documentPath);
            }
            else
            {
                ContractDocument = null;
                DownloadFilename = null;
                if (ContractTemplateCollection != null)
                {
                    ContractTemplateCollection.Clear();
                }
            }
        }

        /// <summary>
        /// Searches the template's cloud documents by template ID and returns a request for the
        /// first hit. It also stores the hit, or a placeholder, in _downloadResponse for Save.
        /// Requires ContractTemplateDetails to be set.
        /// </summary>
        private async Task<CloudDocumentDownloadRequest> GetDownloadRequest(CancellationToken token)
        {
            CloudDocumentSearchRequest request = new CloudDocumentSearchRequest()
            {
                MatchedIdentifiers = new List<string>() { ContractTemplateDetails.TemplateId },
                DocumentCategories = new List<DocumentCategory>() { DocumentCategory.ContractTemplate },
                Status = CloudUploadStatus.PendingAcknowledgeDelete,
                FieldValue = ContractTemplateDetails.TemplateId,
                FieldInfo = new FieldInfo(CloudDocumentFieldIndex.ContractTemplateId)
            };

            List<CloudDocumentSearchResponse> documents = new List<CloudDocumentSearchResponse>();
            try
            {
                documents = await VMService.DataService.SolmeLixDocumentServiceAPI.CloudDocumentSearch(request, token);
            }
            catch (OperationCanceledException)
            {
            }

            // When results exist, the method returns from inside this block without stamping a
            // category onto the stored response.
            if (documents != null && documents.Any())
            {
                _downloadResponse = documents.FirstOrDefault();
                if (_downloadResponse != null)
                {
                    return new CloudDocumentDownloadRequest()
                    {
                        Identifier = _downloadResponse.CloudDocumentIdentifier,
                    };
                }
            }
            else
            {
                // With no cloud match, an empty response is kept so Save can still proceed and
                // upload a browsed file under the fixed category.
                _downloadResponse = new CloudDocumentSearchResponse();
            }

            if (_downloadResponse != null)
            {
                _downloadResponse.DocumentCateogoryId = "GLAS00000065";
            }
            return null;
        }

        private void RaiseDocumentChanged()
        {
            GetFormFieldsFromFile();
        }

        /// <summary>
        /// Picks the form-field source from the state. With a browsed document it reads the fields
        /// from every section; with a stored template it uses the record's non-cancelled mappings;
        /// otherwise it empties the collection.
        /// </summary>
        private void GetFormFieldsFromFile()
        {
            if (_document != null && _document.Sections != null && _document.Sections[0].Body != null && IsFileCurrentlyFromBrowse)
            {
                List<FormField> formFields = new List<FormField>();

                foreach (Section section in _document.Sections)
                {
                    // Gathers fields from all sections, not just the first, so multi-section
                    // templates map completely.
                    formFields.AddRange(section.Body.FormFields.Cast<FormField>());
                }

                if (ContractTemplateCollection != null)
                {
                    // Browsed fields go in the first argument and stored mappings in the second;
                    // each branch passes null for the argument it does not use.
                    ContractTemplateCollection.UpdateFormFields(formFields, null);
                }
            }
            else if (!IsFileCurrentlyFromBrowse && ContractTemplateDetails != null && ContractTemplateDetails.Entity != null)
            {
                if (ContractTemplateCollection != null)
                {
                    // A null mapping list is treated as empty, and cancelled mappings are left out
                    // so superseded rows are not shown.
                    ContractTemplateCollection.UpdateFormFields(null, (ContractTemplateDetails.Entity.CrewFormFieldTemplateMappings ?? new List<CrewFormFieldTemplateMapping>()).Where(x => !x.IsCancelled).ToList());
                }

            }
            else
            {
                if (ContractTemplateCollection != null)
                {
                    ContractTemplateCollection.Clear();
                }
            }
        }
        #endregion

        #region Toolbar Action

        private MenuItem CreateContractTemplateMenuAction()
        {
            MenuItem actions = new MenuItem();
            MenuItem add = new MenuItem(EnumsHelper.GetDescription(CrewMaintainerFunctions.Add),
                EnumsHelper.GetDescription(CrewMaintainerFunctions.Add), "PlusGeometry", AddContractTemplateCommand)
            {
                DisplaySize = DisplaySize.FirstLevelText
            };

            actions.Items.Add(add);
            return actions;
        }

        private void NavigationContext_IsDirtyChanged(object sender, EventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Appends one new mapping per unfiltered collection row, taking CffId from the row's
        /// selected form field or null when none is selected. Save calls this after marking the old
        /// mappings cancelled, so old rows stay in the list flagged cancelled and the new ones
        /// follow them.
        /// </summary>
        private void InsertMappingFields()
        {
            if (ContractTemplateCollection != null)
            {
                // ItemsUnFiltered is used so rows hidden by a filter are still saved.
                if (ContractTemplateCollection.ItemsUnFiltered != null && ContractTemplateCollection.ItemsUnFiltered.Any())
                {
                    foreach (var mappingField in ContractTemplateCollection.ItemsUnFiltered)
                    {
                        if (ContractTemplateDetails.Entity != null)
                        {
                            if (ContractTemplateDetails.Entity.CrewFormFieldTemplateMappings == null)
                            {
                                ContractTemplateDetails.Entity.CrewFormFieldTemplateMappings = new List<CrewFormFieldTemplateMapping>();
                            }

                            ContractTemplateDetails.Entity.CrewFormFieldTemplateMappings.Add(new CrewFormFieldTemplateMapping()
                            {
                                CffId = mappingField.SelectedFormFieldMapping != null && mappingField.SelectedFormFieldMapping.Entity != null ? mappingField.SelectedFormFieldMapping.Entity.FormFieldId : null,
                                TemplateFormFieldName = mappingField.FormFieldName,
                                TmpId = ContractTemplateDetails.TemplateId
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For a stored template it updates existing mappings in place, matching them to collection
        /// rows by form-field name. Every mapping that shares a name gets the same CffId, cancelled
        /// ones included.
        /// </summary>
        private void UpdateMappingFields()
        {
            if (ContractTemplateDetails != null && ContractTemplateDetails.Entity != null)
            {
                List<CrewFormFieldTemplateMapping> crewFormFieldTemplateMappings = ContractTemplateDetails.Entity.CrewFormFieldTemplateMappings;

                foreach (var mappingField in ContractTemplateCollection)
                {
                    foreach (CrewFormFieldTemplateMapping crewFormFieldTemplateMapping in crewFormFieldTemplateMappings.Where(x => x.TemplateFormFieldName == mappingField.FormFieldName))
                    {
                        crewFormFieldTemplateMapping.CffId = mappingField.SelectedFormFieldMapping != null && mappingField.SelectedFormFieldMapping.Entity != null ? mappingField.SelectedFormFieldMapping.Entity.FormFieldId : null;
                    }
                }
            }
        }

        /// <summary>
        /// Validates the record, rebuilds the form-field and signature mappings, then saves the
        /// template record. The browsed file is uploaded only after that save succeeds. Success
        /// clears dirty state everywhere and broadcasts an update message. Nothing happens until a
        /// cloud search has filled _downloadResponse.
        /// </summary>
        private async void Save()
        {
            if (ContractTemplateDetails != null)
            {
                ContractTemplateDetails.Validate();
                if(!ContractTemplateDetails.IsValid) return;

                if (_downloadResponse != null && ContractTemplateDetails != null)
                {
                    if (ContractTemplateDetails != null && ContractTemplateDetails.Entity != null)
                    {
                        bool oldMappingsExist = ContractTemplateDetails.Entity.CrewFormFieldTemplateMappings != null && ContractTemplateDetails.Entity.CrewFormFieldTemplateMappings.Any();

                        if (IsFileCurrentlyFromBrowse)
                        {
                            if (oldMappingsExist)
                            {
                                // Every mapping is visited: the assignment inside the lambda
                                // yields true, so All continues through each one and marks it
                                // cancelled.
                                ContractTemplateDetails.Entity.CrewFormFieldTemplateMappings.All(x => x.IsCancelled = true);
                            }
                            InsertMappingFields();
                        }
                        else
                        {
                            UpdateMappingFields();
                        }
                    }

                    ReleaseCurrentCancelationToken();
                    UpdateResponse<CrewContractTemplateMain> contractDetailsSaveResponse = new UpdateResponse<CrewContractTemplateMain>();
                    ApiCloudDocumentUploadResponse documentUploadResponse = null;

                    // Trimming happens before both the record save and the upload, so the stored
                    // name and the uploaded file title match.
                    if (!string.IsNullOrWhiteSpace(ContractTemplateDetails.TemplateName))
                    {
                        ContractTemplateDetails.TemplateName = ContractTemplateDetails.TemplateName.Trim();
                    }

                    // The signature list from the mapping view replaces the entity's list only
                    // when the entity already has a non-null list.
                    if (SignatureMappingDetails != null && SignatureMappingDetails.AllSignatures != null && ContractTemplateDetails != null && ContractTemplateDetails.Entity != null && ContractTemplateDetails.Entity.CrewContractTemplateSignatureMaps != null)
                    {
                        ContractTemplateDetails.Entity.CrewContractTemplateSignatureMaps = SignatureMappingDetails.AllSignatures.Select(x => x.Entity).ToList();
                    }

                    if (ContractTemplateDetails != null && ContractTemplateDetails.Entity != null)
                    {
                        ContractTemplateDetails.Entity.UsesDynamicSignaturePosition = ContractTemplateDetails.UsesDynamicSignaturePosition;
                    }
                    // With fixed signature positions, all signature maps are removed before
                    // saving.
                    if (ContractTemplateDetails.UsesDynamicSignaturePosition == false && ContractTemplateDetails.Entity.CrewContractTemplateSignatureMaps != null)
                    {
                        ContractTemplateDetails.Entity.CrewContractTemplateSignatureMaps.Clear();
                    }

                    // When the entity has no signature map list at all, the whole save and upload
                    // block is skipped and no message is shown.
                    if (ContractTemplateDetails.Entity.CrewContractTemplateSignatureMaps != null)
                    {
                        // Dynamic positioning needs a mix of signer types. For example, maps with
                        // types [0, 1] pass, while [0, 0], [1, 1] or an empty list raise the
                        // warning and nothing is saved.
                        if (ContractTemplateDetails.UsesDynamicSignaturePosition == true
                            && (!ContractTemplateDetails.Entity.CrewContractTemplateSignatureMaps.Any()
                            || ContractTemplateDetails.Entity.CrewContractTemplateSignatureMaps.All(x => x.SignerType == 0)
                            || ContractTemplateDetails.Entity.CrewContractTemplateSignatureMaps.All(x => x.SignerType == 1)))
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, "Manager's and Crew's both signatures are compulsory to proceed.");
                        }
                        else
                        {
                            ReleaseCurrentCancelationToken();
                            AddIsBusy();
                            try
                            {
                                contractDetailsSaveResponse = await VMService.DataService.CrewingDataserviceAPI.SaveCrewContractTemplateDetail(ContractTemplateDetails.Entity, CreateCurrentCancelationToken());
                            }
                            catch (OperationCanceledException)
                            {
                            }
                            finally
                            {
                                RemoveIsBusy();
                            }


                            bool isDocumentUploaded = false;
                            // Only a browsed file is uploaded; a stored template keeps its
                            // existing cloud file.
                            if (contractDetailsSaveResponse != null 
                                && contractDetailsSaveResponse.OperationSuccess 
                                && (ContractDocument != null && IsFileCurrentlyFromBrowse))
                            {
                                isDocumentUploaded = true;
                                // The document is written to a uniquely named temporary .docx so
                                // the upload helper can read it from disk.
                                string newFilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".docx");

                                // The using block closes the file before the upload helper opens
                                // it.
                                using (FileStream fs = File.OpenWrite(newFilePath))
                                {
                                    ContractDocument.SaveToStream(fs, FileFormat.Docx2010);
                                }
                                ReleaseCurrentCancelationToken();
                                AddIsBusy();

                                try
                                {
                                    documentUploadResponse = await DocumentUploadHelper.UpdateDocumentOnCloudInternalAsync(new CloudFileRequestNew()
                                    {
                                        EttId = _downloadResponse.CloudDocumentIdentifier,
                                        EtxId = _downloadResponse.DocumentCateogoryId
                                    }, ContractTemplateDetails.TemplateId, newFilePath, ContractTemplateDetails.TemplateName, CreateCurrentCancelationToken());
                                }
                                catch (OperationCanceledException)
                                {
                                }
                                finally
                                {
                                    RemoveIsBusy();
                                }

                            }

                            // && binds before ||, so this reads as two cases: no upload attempted
                            // and the record save succeeded, or an upload attempted and it
                            // succeeded. For example, a record saved with an upload that failed
                            // shows the error.
                            if (isDocumentUploaded == false && contractDetailsSaveResponse != null && contractDetailsSaveResponse.OperationSuccess
                                || (isDocumentUploaded == true && documentUploadResponse != null && documentUploadResponse.OperationSuccess == true))
                            {

                                ClearIsDirty();
                                if (NavigationContext != null)
                                {
                                    NavigationContext.ClearIsDirty();
                                }
                                // Lets list views refresh the saved template, tagged with this
                                // pane's navigation context ID.
                                Messenger.Default.Send(new EntityChangedMessage<CrewContractTemplateMainViewModel>(ContractTemplateDetails, ChangeTypes.Updated, NavigationContext?.ID));
                                VMService.DialogService.AlertOnUI(MessageType.Success, "Contract template saved successfully.");
                            }
                            else
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Error, "Contract template cannot be saved.");
                            }
                        }
                    }
                }
            }

        }
        #endregion

        #region Private Methods
        private string GetCurrentTimeStamp()
        {
            // Twelve digits, two each for year, month, day, hour, minute and second, in local
            // time.
            return DateTime.Now.ToString("yyMMddHHmmss");
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the view to the stored-template state: no browsed path, no filename and the
        /// browse flag off.
        /// </summary>
        private void Reset()
        {
            BrowseFilePath = null;
            DownloadFilename = null;
            IsFileCurrentlyFromBrowse = false;
        }

        /// <summary>
        /// Re-queries all four commands that have can-execute checks; Browse has none, so it is
        /// left out.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (CancelCommand != null)
            {
                CancelCommand.RaiseCanExecuteChanged();
            }
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            if (DownloadDocumentCommand != null)
            {
                DownloadDocumentCommand.RaiseCanExecuteChanged();
            }
            if (AddContractTemplateCommand != null)
            {
                AddContractTemplateCommand.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// Runs the cloud search during load so _downloadResponse is ready before the user presses
        /// Save.
        /// </summary>
        private async Task SetInitialDownloadrequest(CancellationToken token)
        {
            _downloadRequest = await GetDownloadRequest(token);

        }

        /// <summary>
        /// Callback given to the signature mapping view: adding a signature marks this pane dirty
        /// so Save and Cancel light up.
        /// </summary>
        private void OnAddingSignature()
        {
            AddIsDirty();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Creates the child view models and subscribes to the context's dirty changes before base
        /// initialisation, so command states follow edits from the start.
        /// </summary>
        public override void Initialise()
        {
            ContractTemplateCollection = new ContractTemplateMaintainerCollectionViewModel(NavigationContext);
            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged += NavigationContext_IsDirtyChanged;
            }
            SignatureMappingDetails = new ContractTemplateSignatureMappingViewModel(NavigationContext);
            SignatureMappingDetails.OnAddSignature = OnAddingSignature;
            base.Initialise();
        }

        /// <summary>
        /// Resets the browse state and then either loads the wrapped template or, for a wrapper
        /// with no entity, clears the document and collection for add mode. Parameters that are not
        /// wrappers only reset.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            Reset();
            base.Refresh(parameter);
            if (SignatureMappingDetails == null)
            {
                // A replacement created here after Cleanup does not get the OnAddSignature
                // callback that Initialise sets.
                SignatureMappingDetails = new ContractTemplateSignatureMappingViewModel(NavigationContext);
            }

            if (parameter is ContractTemplateWrapper)
            {
                ContractTemplateWrapper templateDetails = parameter as ContractTemplateWrapper;
                if (templateDetails != null && templateDetails.Entity != null)
                {
                    // Task.WhenAll over a single task is equivalent to awaiting that task
                    // directly.
                    await Task.WhenAll(SetContractTemplateDetailsFromService(templateDetails.Entity.Identifier, templateDetails));
                }
                else
                {
                    //Add Mode
                    ContractDocument = null;
                    if (ContractTemplateCollection != null)
                    {
                        ContractTemplateCollection.Clear();
                    }
                }
            }
            RaiseCommandChanges();

        }

        /// <summary>
        /// Detaches the collection handler before disposing the collection so it cannot call back
        /// into this view model. Commands are nulled, so their getters would rebuild them on next
        /// access.
        /// </summary>
        public override void Cleanup()
        {

            if (_contractTemplateDetails != null)
            {
                _contractTemplateDetails.Cleanup();
                _contractTemplateDetails = null;
            }
            if (_contractTemplateCollection != null)
            {
                _contractTemplateCollection.CollectionChanged -= ContractTemplateCollection_CollectionChanged;
                _contractTemplateCollection.CleanupItems();
                _contractTemplateCollection.Cleanup();
                _contractTemplateCollection = null;
            }
            if (_contractTypeList != null)
            {
                _contractTypeList.Clear();
                _contractTypeList = null;
            }
            if (_contractTemplateMenuActions != null)
            {
                _contractTemplateMenuActions.Cleanup();
                _contractTemplateMenuActions = null;
            }

            _downloadRequest = null;
            _downloadResponse = null;
            // Goes through the setter, so a null document selection message is still broadcast
            // during cleanup.
            ContractDocument = null;
            _downloadDocumentCommand = null;
            _browseCommand = null;
            _saveCommand = null;
            _cancelCommand = null;
            _addContractTemplateCommand = null;
            base.Cleanup();
        }

        #endregion

    }
}
