/*
 * Adds a crew contract template: the user picks a Word file, its form fields are read for mapping,
 * and saving stores the template record and then uploads the document. Initialise builds the
 * details and form-field view models, marks the details dirty, and loads the available form fields
 * and contract types together under one cancellation token. Browse loads the chosen file into a
 * Spire.Doc document held in a field. That document feeds the form-field list, the Save command's
 * enabled state and the later upload. Save maps each form field to its chosen field id and saves
 * the entity. It copies back the returned template id and uploads the document under that id,
 * closing the screen only when both steps succeed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Spire.Doc;
using Spire.Doc.Documents;
using Spire.Doc.Fields;
using EvraTo.Contracts.DtoClasses;
using CrewContractTemplateMainTypes = EvraTo.Contracts.DtoClasses.CrewContractTemplateMainTypes;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Helper.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Messaging;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ContractTemplateMaintainer
{
    public class AddContractTemplateViewModel : BaseNavigationViewModel
    {
        private CrewContractTemplateMainViewModel _contractTemplateDetails;
        private ContractTemplateMaintainerCollectionViewModel _formFieldCollection;
        private List<Lookup> _contractTypeList;
        /// <summary>
        /// The loaded template document, replaced only by Browse and read by GetFormFieldsFromFile,
        /// CanSave and UploadTemplateDocument; Cleanup drops it.
        /// </summary>
        private Document _contractTemplateDocument;
        private string _browseFileName;
        public string _fileWriteDirectory;
        /// <summary>
        /// Commands are created lazily on first access, and Cleanup nulls them, so a later access
        /// would build new instances.
        /// </summary>
        private RelayCommand _browseCommand, _saveCommand, _cancelCommand;

        public CrewContractTemplateMainViewModel ContractTemplateDetails { get { return _contractTemplateDetails; } set { Set(() => ContractTemplateDetails, ref _contractTemplateDetails, value); } }
        public ContractTemplateMaintainerCollectionViewModel FormFieldCollection { get { return _formFieldCollection; } set { Set(() => FormFieldCollection, ref _formFieldCollection, value); } }
        public List<Lookup> ContractTypeList { get { return _contractTypeList; } set { Set(() => ContractTypeList, ref _contractTypeList, value); } }
        public RelayCommand BrowseCommand { get { return _browseCommand ?? (_browseCommand = new RelayCommand(Browse)); } }
        /// <summary>
        /// CanSave decides the enabled state, so RaiseCommandChanges has to be called after
        /// anything it reads changes; that is why the details' PropertyChanged is hooked up in
        /// Initialise.
        /// </summary>
        public RelayCommand SaveCommand { get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); } }
        public RelayCommand CancelCommand { get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel)); } }

        public AddContractTemplateViewModel() : base("Add Contract Template", "Add Contract Template", new ResourceIcon("RightGeometry"))
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// A cancellation is swallowed here and leaves ContractTypeList unchanged, so this task
        /// completes normally inside Task.WhenAll in Initialise.
        /// </summary>
        public async Task GetContractTypes(CancellationToken token)
        {
            try
            {
                ContractTypeList = await VMService.DataService.CrewingDataserviceAPI.GetServiceContractType(true, token);
            }
            catch (OperationCanceledException) { }
        }

        private void Browse()
        {
            // The first filter entry accepts all three extensions; the chosen file is checked
            // again with ValidateSelectedFileForExtension after the size checks.
            FileDialogParameters fileParameters = new FileDialogParameters(false)
            {
                Filter = "All files |*.docx;*.dot;*.doc" +
                "|Doc files(.doc)|*.doc" +
                "|Docx files(.docx) |*.docx" +
                "|DOT files(.dot) |*.dot",
                Title = "Open",
                Multiselect = false
            };

            VMService.DialogService.OpenFileDialog(fileParameters, (b, result) =>
            {
                // Comparing with Equals treats a null and a false dialog result alike, so a
                // cancelled dialog changes nothing.
                if (Equals(b, true))
                {
                    if (result != null)
                    {
                        var fs = new FileStream(result.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

                        // Converts bytes to megabytes: a 3,145,728 byte file gives 3.0 and is
                        // rejected, while exactly 2,097,152 bytes gives 2.0 and passes.
                        var fileSize = fs.Length / 1048576d;
                        var finalFilename = Path.GetFileName(result.FileName);
                        // Each rejection returns before the document field is replaced, so a
                        // previously loaded document and its form fields stay in place.
                        if (fileSize > 2)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, $"File {finalFilename} is greater than 2 MB!");
                            return;
                        }
                        else if (fileSize <= 0)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, $"File {finalFilename} is a 0 byte file!");
                            return;
                        }
                        else if (!fileParameters.ValidateSelectedFileForExtension())
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, $"File {finalFilename} is not an acceptable type!");
                            return;
                        }

                        // Together with the non-null document, the dirty mark from AddIsDirty is
                        // what lets CanSave return true.
                        _contractTemplateDocument = new Spire.Doc.Document(fs);
                        AddIsDirty();
                    }

                    // Runs even when result is null, refreshing the form-field list from whatever
                    // document is currently held.
                    RaiseDocumentChanged();
                }
            });

            // Re-evaluates the Save command's enabled state once the dialog call returns.
            RaiseCommandChanges();
        }

        private void RaiseDocumentChanged()
        {
            GetFormFieldsFromFile();
        }

        /// <summary>
        /// Gathers the form fields of every section body in section order and hands them to the
        /// collection for mapping; with no document the collection is cleared instead.
        /// </summary>
        private void GetFormFieldsFromFile()
        {
            if (_contractTemplateDocument != null)
            {
                var formFields = new List<FormField>();
                foreach (Section section in _contractTemplateDocument.Sections)
                {
                    formFields.AddRange(section.Body.FormFields.Cast<FormField>());
                }

                FormFieldCollection?.UpdateFormFields(formFields, null);
            }
            else
            {
                FormFieldCollection?.Clear();
            }
        }

        private void Cancel()
        {
            Close();
        }

        private async void Save()
        {
            // Invalid or missing details end the save here, before any busy flag or service call.
            if (ContractTemplateDetails != null && ContractTemplateDetails.Validate())
            {
                UpdateResponse<CrewContractTemplateMain> contractSaveResult = null;
                ApiCloudDocumentUploadResponse documentUploadResponse = null;
                if (ContractTemplateDetails != null)
                {
                    AddIsBusy();
                    // Trims surrounding whitespace, so "  Deck Contract " is saved as "Deck
                    // Contract".
                    if (!String.IsNullOrWhiteSpace(ContractTemplateDetails.TemplateName))
                    {
                        ContractTemplateDetails.TemplateName = ContractTemplateDetails.TemplateName.Trim();
                    }

                    // The mapping list is rebuilt from scratch on each save, so a repeated save
                    // does not append duplicates. A field with no chosen mapping is still sent,
                    // with a null CffId.
                    if (FormFieldCollection != null && FormFieldCollection.Any())
                    {
                        ContractTemplateDetails.Entity.CrewFormFieldTemplateMappings = new List<CrewContractTemplateMainTypes.CrewFormFieldTemplateMapping>();
                        foreach (ContractFormFieldViewModel field in FormFieldCollection)
                        {
                            ContractTemplateDetails.Entity.CrewFormFieldTemplateMappings.Add(new CrewContractTemplateMainTypes.CrewFormFieldTemplateMapping
                            {
                                CffId = field.SelectedFormFieldMapping != null && field.SelectedFormFieldMapping.Entity != null ? field.SelectedFormFieldMapping.Entity.FormFieldId : null,
                                TemplateFormFieldName = field.FormFieldName,
                                TmpId = ContractTemplateDetails.TemplateId,
                                IsCancelled = false
                            });
                        }
                    }

                    // Releases the current token so that CreateCurrentCancelationToken below
                    // supplies a new one for this save.
                    ReleaseCurrentCancelationToken();


                    // Empty lists rather than nulls are sent when there are no form-field or
                    // signature mappings.
                    if (ContractTemplateDetails != null && ContractTemplateDetails.Entity != null && ContractTemplateDetails.Entity.CrewFormFieldTemplateMappings == null)
                    {
                        //No Field Map
                        ContractTemplateDetails.Entity.CrewFormFieldTemplateMappings = new List<CrewContractTemplateMainTypes.CrewFormFieldTemplateMapping>();
                    }
                    if (ContractTemplateDetails != null && ContractTemplateDetails.Entity != null && ContractTemplateDetails.Entity.CrewContractTemplateSignatureMaps == null)
                    {
                        // Without signature maps, the template is marked as not using dynamic
                        // signature positions.
                        ContractTemplateDetails.UsesDynamicSignaturePosition = false;
                        ContractTemplateDetails.Entity.CrewContractTemplateSignatureMaps = new List<CrewContractTemplateMainTypes.CrewContractTemplateSignatureMap>();
                    }

                    try
                    {
                        // A cancellation leaves contractSaveResult null, so after the busy flag is
                        // cleared nothing else happens.
                        contractSaveResult = await VMService.DataService.CrewingDataserviceAPI.SaveCrewContractTemplateDetail(ContractTemplateDetails.Entity, CreateCurrentCancelationToken());
                    }
                    catch (OperationCanceledException) { }

                    RemoveIsBusy();

                    // Requires both the success flag and a returned entity; otherwise no message
                    // is shown and the screen stays open.
                    if (contractSaveResult != null && contractSaveResult.Result != null && contractSaveResult.OperationSuccess)
                    {
                        // The returned id is copied back before the upload so that the document is
                        // stored against the saved template.
                        ContractTemplateDetails.TemplateId = contractSaveResult.Result.TemplateId;

                        documentUploadResponse = await UploadTemplateDocument();
                        if (documentUploadResponse != null && documentUploadResponse.OperationSuccess)
                        {
                            ClearDirtyMarks();
                            // Announces the added template to listeners, passing the parent
                            // context's ID when there is a parent and null otherwise.
                            Messenger.Default.Send(new EntityChangedMessage<CrewContractTemplateMainViewModel>(ContractTemplateDetails, ChangeTypes.Added, NavigationContext != null && NavigationContext.ParentNavigationContext != null ? NavigationContext.ParentNavigationContext.ID : null));
                            VMService.DialogService.AlertOnUI(MessageType.Info, "Contract template saved successfully.");
                            CloseAfterSave();
                        }
                        else
                        {
                            // The screen stays open and dirty so the document upload can be retried.
                            VMService.DialogService.AlertOnUI(MessageType.Warning, "Contract template document could not be uploaded.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears the dirty state on this context and, if present, its parent, so neither still
        /// reports unsaved changes after closing.
        /// </summary>
        private void ClearDirtyMarks()
        {
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
                if (NavigationContext.ParentNavigationContext != null)
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                }
            }
        }

        /// <summary>
        /// Writes the in-memory document as .docx to a uniquely named temporary file and uploads
        /// that file under the template id and name. Returns null when there are no details, no
        /// document, or the upload is cancelled.
        /// </summary>
        private async Task<ApiCloudDocumentUploadResponse> UploadTemplateDocument()
        {
            ApiCloudDocumentUploadResponse documentUploadResponse = null;
            if (ContractTemplateDetails != null && _contractTemplateDocument != null)
            {
                // A GUID file name keeps repeated uploads from colliding in the shared temp
                // folder.
                string newFilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".docx");

                // The write stream is closed before the upload starts, so the file is complete
                // when it is read.
                using (FileStream fs = File.OpenWrite(newFilePath))
                {
                    _contractTemplateDocument.SaveToStream(fs, FileFormat.Docx);
                }

                ReleaseCurrentCancelationToken();

                AddIsBusy();
                try
                {
                    var cr = new CloudFileRequestNew
                    {
                        EtxId = "GLAS00000065"
                    };

                    var response = await DocumentUploadHelper.UpdateDocumentOnCloudInternalAsync(cr, ContractTemplateDetails.TemplateId, newFilePath, ContractTemplateDetails.TemplateName, CreateCurrentCancelationToken());
                    return response;

                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }

            return documentUploadResponse;
        }

        private bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty && _contractTemplateDocument != null;
        }

        /// <summary>
        /// Any change to the details re-evaluates whether Save can run.
        /// </summary>
        private void ContractTemplateDetails_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The view models are created before the loads start because GetContractFormFields runs on
        /// the new collection instance.
        /// </summary>
        protected override async void Initialise()
        {
            FormFieldCollection = new ContractTemplateMaintainerCollectionViewModel(NavigationContext);

            ContractTemplateDetails = new CrewContractTemplateMainViewModel(new CrewContractTemplateMain()
            {
                IsCancelled = false
            }, NavigationContext, false);
            ContractTemplateDetails.SetStartMarkDirty();
            ContractTemplateDetails.PropertyChanged += ContractTemplateDetails_PropertyChanged;

            _fileWriteDirectory = Directories.GetWindowsDefaultDownloadsDirectory();

            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                // Both loads run concurrently on one token; a cancellation is caught, so
                // base.Initialise still runs.
                await Task.WhenAll(new[]
                {
                    FormFieldCollection.GetContractFormFields(token), //Form Field For Populate Once Doc Loaded    
                    GetContractTypes(token),
                });
            }
            catch (OperationCanceledException) { }

            base.Initialise();
        }

        /// <summary>
        /// Closing is refused while a save or upload holds the busy flag, or when there is no
        /// navigation context.
        /// </summary>
        public override bool CanClose()
        {
            return NavigationContext != null && !NavigationContext.IsBusy;
        }

        /// <summary>
        /// Cleans up and releases the owned view models and lists, then drops the document and
        /// commands before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (ContractTemplateDetails != null)
            {
                ContractTemplateDetails.Cleanup();
                ContractTemplateDetails = null;
            }

            if (FormFieldCollection != null)
            {
                FormFieldCollection.Cleanup();
                FormFieldCollection.CleanupItems();
                FormFieldCollection = null;
            }

            if (ContractTypeList != null)
            {
                ContractTypeList.Clear();
                ContractTypeList = null;
            }

            _contractTemplateDocument = null;
            _browseCommand = null;
            _saveCommand = null;
            _cancelCommand = null;

            base.Cleanup();
        }
    }
}
