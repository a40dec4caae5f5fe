/*
 * Backs an attachments tab for one vessel inspection, holding two lists: documents attached to the
 * inspection itself and documents attached to its findings. Refresh stores the inspection and
 * starts GetTabData, which rebuilds both collections, loads module attachment details and then
 * fetches the combined inspection-and-finding attachment rows, splitting them by source ID and
 * sub-module. Commands let the user view or delete the selected inspection document, or queue bulk
 * cloud downloads of either list into a chosen folder. A messenger registration keyed on the tab's
 * ID reloads everything on demand, and Cleanup removes that registration and releases the
 * collections and commands.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.InspectionManager;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Inspections;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Unity;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;

namespace EvraTo.Framework.Inspection.ViewModel.Start.SupportingDocuments
{
    /// <summary>
    /// Tab view model whose refresh parameter is the inspection item; the tab is created with the
    /// "ATTACHMENTS" key and false as the third base argument.
    /// </summary>
    public class SupportingDocumentsTabViewModel : TabItemViewModel<VesselInspectionItemViewModel>
    {

        #region Properties

        /// <summary>
        /// Inspection passed to the latest Refresh call; every loading, permission and delete path
        /// reads its IDs from here, so it must be set before GetTabData runs.
        /// </summary>
        private VesselInspectionItemViewModel _parameter;
        /// <summary>
        /// Attachment settings for the inspection-level collection, rebuilt on every load so
        /// SourceId and VesselId follow the current inspection.
        /// </summary>
        private AttachmentParameters _inspectionAttachmentParameters;
        
        /// <summary>
        /// Replaced with a new instance on each load, so views bound to the property get a change
        /// notification rather than an in-place clear.
        /// </summary>
        private DocumentDetailCollectionViewModel _inspectionDocuments;

        public DocumentDetailCollectionViewModel InspectionDocuments
        {
            get { return _inspectionDocuments; }
            set { Set(() => InspectionDocuments, ref _inspectionDocuments, value); }
        }

        /// <summary>
        /// Finding attachments, filtered from the same server response as the inspection documents
        /// and also rebuilt with a new instance on each load.
        /// </summary>
        private SpecialisedObservableCollection<InspectionAndFindingDocumentViewModel> _findingDocuments;

        public SpecialisedObservableCollection<InspectionAndFindingDocumentViewModel> FindingDocuments
        {
            get { return _findingDocuments; }
            set { Set(() => FindingDocuments, ref _findingDocuments, value); }
        }

        /// <summary>
        /// No command depends on this selection, so changing it raises no CanExecute update.
        /// </summary>
        private InspectionAndFindingDocumentViewModel _selectedFindingDocument;

        public InspectionAndFindingDocumentViewModel SelectedFindingDocument
        {
            get { return _selectedFindingDocument; }
            set { Set(() => SelectedFindingDocument, ref _selectedFindingDocument, value); }
        }
        /// <summary>
        /// View and delete act on this document; both take the DatId path when it is set and the
        /// cloud EttId path when it is blank.
        /// </summary>
        private DocumentDetailViewModel _selectedInspectionDocument;

        public DocumentDetailViewModel SelectedInspectionDocument
        {
            get { return _selectedInspectionDocument; }
            set
            {
                // Set returns true only when the value really changed, so re-selecting the same
                // document skips the command refresh.
                if (Set(() => SelectedInspectionDocument, ref _selectedInspectionDocument, value))
                {
                    RaiseCommandChange();
                }
            }
        }

        /// <summary>
        /// Starts false, so adding inspection documents stays disabled until something sets it
        /// true.
        /// </summary>
        private bool _isVesselInManagement;

        public bool IsVesselInManagement
        {
            get { return _isVesselInManagement; }
            set { Set(() => IsVesselInManagement, ref _isVesselInManagement, value); }
        }

        /// <summary>
        /// Bindable copy of the refresh parameter; Refresh assigns it and _parameter together.
        /// </summary>
        private VesselInspectionItemViewModel _inspection;

        public VesselInspectionItemViewModel Inspection
        {
            get { return _inspection; }
            set { Set(() => this.Inspection, ref _inspection, value); }
        }



        private RelayCommand _viewInspectionAttachmentCommand;

        /// <summary>
        /// Gets the ViewInspectionAttachmentCommand.
        /// </summary>
        public RelayCommand ViewInspectionAttachmentCommand
        {
            get
            {
                // Commands are created lazily on first get, so RaiseCommandChange checks the
                // backing fields and skips commands the view never asked for.
                return _viewInspectionAttachmentCommand
                    ?? (_viewInspectionAttachmentCommand = new RelayCommand(
                    new Action(ViewInspectionAttachment), () => CanViewInspectionAttachment()));
            }
        }

        private RelayCommand _deleteInspectionAttachmentCommand;

        /// <summary>
        /// Gets the DeleteInspectionAttachmentCommand.
        /// </summary>
        public RelayCommand DeleteInspectionAttachmentCommand
        {
            get
            {
                return _deleteInspectionAttachmentCommand
                    ?? (_deleteInspectionAttachmentCommand = new RelayCommand(() => DeleteInspectionAttachment(), () => CanDeleteInspectionAttachment()));
            }
        }

        private RelayCommand _downloadAllInspectionAttachmentCommand;

        /// <summary>
        /// Gets the DownloadAllInspectionAttachmentCommand.
        /// </summary>
        public RelayCommand DownloadAllInspectionAttachmentCommand
        {
            get
            {
                return _downloadAllInspectionAttachmentCommand
                    ?? (_downloadAllInspectionAttachmentCommand = new RelayCommand(
                    () => DownloadAllInspectionAttachment(), () => CanDownloadAllInspectionAttachment()));
            }
        }

        private RelayCommand _downloadAllFindingAttachmentCommand;

        /// <summary>
        /// Gets the DownloadAllFindingAttachmentCommand.
        /// </summary>
        public RelayCommand DownloadAllFindingAttachmentCommand
        {
            get
            {
                return _downloadAllFindingAttachmentCommand
                    ?? (_downloadAllFindingAttachmentCommand = new RelayCommand(
                    () => DownloadAllFindingAttachment(), () => CanDownloadAllFindingAttachment()));
            }
        }


        #endregion

        /// <summary>
        /// Any bool message sent with this tab's ID as the token triggers a full reload; the bool
        /// value itself is ignored by RefreshList.
        /// </summary>
        public SupportingDocumentsTabViewModel(INavigationContext context) : base(context, "ATTACHMENTS", false)
        {
            Messenger.Default.Register<bool>(this, ID, RefreshList);
        }

        /// <summary>
        /// Design-time constructor; it uses a design navigation context and registers no messenger
        /// handler.
        /// </summary>
        public SupportingDocumentsTabViewModel() : base(Framework.Common.Services.Default.NavigationContext.DesignContext(), "ATTACHMENTS", false)
        {
            if (IsInDesignMode)
            {
            }
        }

        #region Methods

        /// <summary>
        /// Loading starts only for a non-null parameter and is not awaited, so base.Refresh runs
        /// while the fetch is still in progress; a null parameter leaves the previous collections
        /// in place.
        /// </summary>
        public override void Refresh(VesselInspectionItemViewModel parameter)
        {
            _parameter = parameter;
            Inspection = parameter;
            if (_parameter != null)
            {
                // The returned task is kept only in a local, so exceptions from loading are not
                // observed here.
                var x = GetTabData();
            }
            base.Refresh(parameter);
        }

        /// <summary>
        /// Order matters: the new inspection collection must exist and finish
        /// GetModuleDetailForAttachment before the combined fetch appends its inspection rows to
        /// that same collection. Each call replaces both collections, so repeated calls, such as
        /// after a delete or a messenger refresh, never merge with older results.
        /// </summary>
        private async Task GetTabData()
        {
            _inspectionAttachmentParameters = new AttachmentParameters()
            {
                SourceId = _parameter.InspectionId,
                VesselId = _parameter.VesselId,
                DocumentSubModule = SubModule.Inspection,
                Category = DocumentCategory.CloudGeneralInspectionDocument,
                IsFinalSave = true,
                IsInlineEditing = false,
                IsAuditLog = true,
                CanAddFunc = CanAddInspectionDocument,
                CanEditFunc = CanEditInspectionDocument,
                CanDeleteFunc = CanDeleteInspectionDocument,
                EtxId = "GLAS00000009"
            };
            // Passes the add, edit and delete predicates defined below through the parameters
            // object, so the collection can query this tab for permissions.
            InspectionDocuments = new DocumentDetailCollectionViewModel(NavigationContext, _inspectionAttachmentParameters);
            FindingDocuments = new SpecialisedObservableCollection<InspectionAndFindingDocumentViewModel>(NavigationContext);

            await InspectionDocuments.GetModuleDetailForAttachment();
            await GetInspectionAndFindingsDocuments();
        }

        /// <summary>
        /// Adding needs all four conditions: a loaded inspection that is not deleted, the
        /// permission from the "Inspection" security key, and the vessel flagged as in management.
        /// </summary>
        private bool CanAddInspectionDocument(object arg)
        {
            return _parameter != null &&
                   !_parameter.IsDeleted &&
                   VMService.ModuleService.GetSecurityKey("Inspection", "29013FBA-9950-45C0-BCC7-CC5D5CBBE930").Permission
                   && IsVesselInManagement;
        }

        /// <summary>
        /// Only checks that something is selected; no ownership or permission test applies to
        /// deletion here.
        /// </summary>
        private bool CanDeleteInspectionDocument(object selectedDocument)
        {
            return selectedDocument != null;
        }

        private bool CanEditInspectionDocument(object selectedDocument)
        {
            return selectedDocument != null;
        }

        /// <summary>
        /// Any earlier request is cancelled before a new token is created, so overlapping reloads
        /// leave only the latest one active; a cancelled call is swallowed and leaves result null,
        /// which adds nothing.
        /// </summary>
        private async Task GetInspectionAndFindingsDocuments()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            List<InspFindingAttachmentResponse> result = null;

            InspFindingAttachmentRequest request = new InspFindingAttachmentRequest()
            {
                VesId = _parameter.Entity.VesselId,
                IsVesselView = IsVesselView,
                InspectionId = _parameter.Entity.InspectionId,
                ShowFindingAttachments = true
            };
            try
            {
                // The server is called only when both vessel and inspection IDs are non-blank;
                // otherwise result stays null, the lists stay empty and only the command states
                // refresh.
                if (!string.IsNullOrWhiteSpace(_parameter.Entity.VesselId) && !string.IsNullOrWhiteSpace(_parameter.Entity.InspectionId))
                {
                    result = await VMService.DataService.SSVesselInspectionManagerAPI.GetInspFindingAttachments(request, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // Runs on success, cancellation and any other exception, so the busy count added
                // above is always released; exceptions other than cancellation still propagate
                // after this.
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                //Add Inspection Document
                if (result.Any(x => x.SourceId == _parameter.InspectionId))
                {
                    // Rows are added newest first; CreatedDate.Value is read for every matched
                    // row, so a row without a created date throws here.
                    InspectionDocuments.AddRange(result
                        .Where(x => x.SourceId == _parameter.InspectionId)
                        .OrderByDescending(y => y.CreatedDate)
                        .Select(findingAttachment => new DocumentDetailViewModel(new DocumentDetail()
                        {
                            CanRequestDocument = findingAttachment.CanRequestDocument,
                            CategoryName = findingAttachment.CategoryName,
                            CloudDocumentStatus = findingAttachment.CloudDocumentStatus,
                            CloudFileName = findingAttachment.CloudFileName,
                            CreatedOn = findingAttachment.CreatedDate.Value,
                            DatId = findingAttachment.DatId,
                            DctId = findingAttachment.DctId,
                            Description = findingAttachment.AttachmentDescription,
                            DocumentType = findingAttachment.DocumentType,
                            EttId = findingAttachment.EttId,
                            Originator = findingAttachment.Originator,
                            SsmId = findingAttachment.SsmId,
                            ThbId = findingAttachment.ThbId,
                            Title = findingAttachment.AttachmentTitle,
                            WebAddress = findingAttachment.WebAddress,
                            RequiredToSync = findingAttachment.TransferToOffice,
                            VesId = _parameter.VesselId
                        }, NavigationContext
                        , new AttachmentParameters()
                        {
                            SourceId = findingAttachment.SourceId,
                            VesselId = _parameter.VesselId,
                            DocumentSubModule = SubModule.Inspection,
                            Category = DocumentCategory.CloudGeneralInspectionDocument,
                            IsFinalSave = true,
                            GetThumbnailData = false,
                            IsAuditLog = true
                        }, ID, false)));


                    // Applies to every item now in the collection, including any added by
                    // GetModuleDetailForAttachment before these rows were appended.
                    InspectionDocuments.ToList().ForEach(x => x.SetStartMarkDirty());
                }

                // Finding rows are those whose SsmId equals the key value of the FindingManager
                // sub-module; for example, a row with that SsmId and a finding's SourceId lands
                // only in FindingDocuments.
                if (result.Any(x => x.SsmId == EnumsHelper.GetKeyValue(SubModule.FindingManager)))
                {

                    FindingDocuments.AddRange(result
                        .Where(x => x.SsmId == EnumsHelper.GetKeyValue(SubModule.FindingManager))
                        .OrderByDescending(y => y.CreatedDate)
                        .Select(findingAttachment =>
                        {

                            // Each finding document carries the finding's own SourceId with the
                            // FindingManager sub-module and finding category, so later actions on
                            // it target the finding rather than the inspection.
                            var f = new InspectionAndFindingDocumentViewModel(new DocumentDetail()
                            {
                                CanRequestDocument = findingAttachment.CanRequestDocument,
                                CategoryName = findingAttachment.CategoryName,
                                CloudDocumentStatus = findingAttachment.CloudDocumentStatus,
                                CloudFileName = findingAttachment.CloudFileName,
                                CreatedOn = findingAttachment.CreatedDate.Value,
                                DatId = findingAttachment.DatId,
                                DctId = findingAttachment.DctId,
                                Description = findingAttachment.AttachmentDescription,
                                DocumentType = findingAttachment.DocumentType,
                                EttId = findingAttachment.EttId,
                                Originator = findingAttachment.Originator,
                                SsmId = findingAttachment.SsmId,
                                ThbId = findingAttachment.ThbId,
                                Title = findingAttachment.AttachmentTitle,
                                WebAddress = findingAttachment.WebAddress,
                                RequiredToSync = findingAttachment.TransferToOffice,
                                VesId = _parameter.VesselId
                            }, NavigationContext
                            , new AttachmentParameters()
                            {
                                SourceId = findingAttachment.SourceId,
                                VesselId = _parameter.VesselId,
                                DocumentSubModule = SubModule.FindingManager,
                                Category = DocumentCategory.CloudFindingDocument,
                                IsFinalSave = true,
                                GetThumbnailData = false,
                                IsAuditLog = true
                            }, ID);
                            // The finding reference number is set after construction because it is
                            // not part of DocumentDetail.
                            f.RefNumber = findingAttachment.FindingReferenceNumber;
                            return f;
                        }));
                }

            }
            // Called whether or not rows arrived, so the download-all commands pick up the new
            // collection counts.
            RaiseCommandChange();
        }


        private bool CanViewInspectionAttachment()
        {
            return SelectedInspectionDocument != null;
        }


        /// <summary>
        /// Documents with a DatId open through their own view model; those without one are fetched
        /// from cloud storage by ViewFile. The cloud task is not awaited, so its errors are
        /// reported only by ViewFile's own handlers.
        /// </summary>
        private void ViewInspectionAttachment()
        {
            if (!string.IsNullOrWhiteSpace(SelectedInspectionDocument.DatId))
            {
                SelectedInspectionDocument.ViewFile();
            }
            else
            {
                var x = ViewFile();
            }

        }

        /// <summary>
        /// Downloads the selected cloud document with its EttId as the identifier and opens the
        /// local copy. The file name must split on '.' into exactly two parts, otherwise the method
        /// returns silently: "scan.pdf" proceeds, while "scan.v2.pdf" or "scan" does nothing.
        /// </summary>
        public async Task ViewFile()
        {
            var splitfileName = SelectedInspectionDocument.CloudFileName.Split('.');
            if (splitfileName.Length != 2) { return; }
            string uppercaseIdentifier = $"{splitfileName[0]}.{splitfileName[1].ToUpper()}";
            string lowercaseIdentifier = $"{splitfileName[0]}.{splitfileName[1].ToLower()}";
            // The busy count and the token live inside the try, so the finally releases the busy
            // state even when the download throws.
            try
            {
                AddIsBusy();
                // Cancels any earlier load or download on this tab before starting, since all of
                // them share the current cancellation token.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                var request = new CloudDocumentDownloadRequest()
                {
                    DocumentCategory = EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.CloudGeneralInspectionDocument,
                    Identifier = SelectedInspectionDocument.EttId,
                    FileName = SelectedInspectionDocument.CloudFileName,
                    DocumentFileType = GetDocumentFileType(SelectedInspectionDocument.CloudFileName)
                };
                string documentPath = await VMService.DataService.DocumentService.GetCloudEntityDocument(request, new ProgressIndicator(), cancelToken);
                // A blank path means no file came back; nothing is shown to the user in that case.
                if (!string.IsNullOrWhiteSpace(documentPath))
                {
                    if (File.Exists(documentPath))
                    {
                        // Hands the local path to Process.Start so the operating system opens it
                        // with its associated program.
                        Process.Start(documentPath);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Cannot view document. File does not exist.");
                    }
                }
            }
            catch (OperationCanceledException)
            {

            }
            catch (Exception ex)
            {
                // Cancellation is ignored silently; any other failure, including an unparsable
                // extension, becomes an alert with the exception message.
                VMService.DialogService.Alert($"An error occurred opening the file.\n{ex.Message}.");
            }
            finally
            {
                RemoveIsBusy();
            }

        }

        /// <summary>
        /// Maps a file name's extension to DocumentFileType by enum name after lowercasing it and
        /// capitalising its first letter. Example: "Report.PDF" has its first '.' at 6, so the
        /// extension starts at 7 and is "PDF", becomes "pdf", then "Pdf", which is parsed by name.
        /// With no dot, IndexOf gives -1, the start becomes 0 and the whole name is parsed; an
        /// empty extension makes First throw, and a name that is not an enum member makes
        /// Enum.Parse throw.
        /// </summary>
        public static DocumentFileType GetDocumentFileType(string filename)
        {
            int fileextensionIndex = filename.IndexOf(".") + 1;
            string fileExtension = filename.Substring(fileextensionIndex, filename.Length - (fileextensionIndex));
            fileExtension = fileExtension.ToLower();
            string fileExt = fileExtension.First().ToString().ToUpper() + string.Join("", fileExtension.Skip(1));
            DocumentFileType documentType = (DataServices.Shared.Enumerations.Document.DocumentFileType)Enum.Parse(typeof(DataServices.Shared.Enumerations.Document.DocumentFileType), fileExt);
            return documentType;
        }


        private bool CanDeleteInspectionAttachment()
        {
            return SelectedInspectionDocument != null;
        }

        /// <summary>
        /// Deletion runs only after the user confirms; the confirm callback's value is converted
        /// with Convert.ToBoolean, and the async delete is started without being awaited.
        /// </summary>
        private void DeleteInspectionAttachment()
        {
            string confirmStr = "Are you sure you want to delete selected document?";
            VMService.DialogService.Confirm(confirmStr, (delete) =>
            {
                if (Convert.ToBoolean(delete))
                {
                    var x = DeleteInspectionAttachmentAsync();
                }
            });
        }

        /// <summary>
        /// Chooses the delete path the same way ViewInspectionAttachment chooses the view path,
        /// then reloads the whole tab so both lists reflect the removal.
        /// </summary>
        private async Task DeleteInspectionAttachmentAsync()
        {
            if (!string.IsNullOrWhiteSpace(SelectedInspectionDocument.DatId))
            {
                await SelectedInspectionDocument.Delete();
            }
            else
            {
                await DeleteAttachment();
            }
            await GetTabData();
        }

        /// <summary>
        /// isSuccess starts true, so the success alert is held back only when the document service
        /// returns false; a cancelled call or a blank EttId still shows it.
        /// </summary>
        private async Task DeleteAttachment()
        {
            bool isSuccess = true;
            try
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                // The EttId check guards the service call; without an EttId no request is sent.
                if (SelectedInspectionDocument != null && !string.IsNullOrWhiteSpace(SelectedInspectionDocument.EttId))
                {
                    isSuccess = await VMService.DataService.SolmeLixDocumentServiceAPI.DeleteDocument(SelectedInspectionDocument.EttId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            if (isSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Document deleted successfully.");
            }

        }

        /// <summary>
        /// Messenger handler registered in the constructor; it ignores the flag and always reloads,
        /// without awaiting the load.
        /// </summary>
        private void RefreshList(bool refresh)
        {
            var x = GetTabData();
        }

        private bool CanDownloadAllInspectionAttachment()
        {
            // Also re-evaluated after every load through RaiseCommandChange, since the collection
            // instance changes on each load.
            return InspectionDocuments != null && InspectionDocuments.Any();
        }

        private void DownloadAllInspectionAttachment()
        {
            // The count is taken before the prompt, so the number in the message reflects the list
            // at the moment of the click.
            int attachmentCount = InspectionDocuments.Count;
            VMService.DialogService.Confirm($"Are you sure you want to download {attachmentCount} inspection documents(s)?", (confirm) =>
            {
                if (confirm == true)
                {
                    FolderBrowserDialog folderBrowser = new FolderBrowserDialog();
                    // Re-checked inside the callback because a reload or Cleanup can replace or
                    // null the collection while the prompt is open.
                    if (InspectionDocuments != null && InspectionDocuments.Any())
                    {
                        if (folderBrowser.ShowDialog() == DialogResult.OK)
                        {
                            string selectedPath = folderBrowser.SelectedPath;
                            List<DownloadInspectionAttachmentDetail> attachmentList = new List<DownloadInspectionAttachmentDetail>();
                            // Each entry carries the cloud EttId, the inspection category and the
                            // status key; a missing status falls back to the enum's default value
                            // before its key is taken.
                            InspectionDocuments.ToList().ForEach(attachment =>
                            {
                                attachmentList.Add(new DownloadInspectionAttachmentDetail()
                                {
                                    EttId = attachment.EttId,
                                    Category = EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.CloudGeneralInspectionDocument,
                                    Title = attachment.Title,
                                    CloudDocumentStatus = attachment.CloudDocumentStatus.GetValueOrDefault().GetKeyValue(),
                                });
                            });
                            // The queued request hides downloaded documents in the UI and does not
                            // open them; both download-all commands use the same service method
                            // and differ only in category and messages.
                            DocumentDownloadParameters downloadParameters = new DocumentDownloadParameters
                            {
                                Parameters = attachmentList,
                                SelectedPath = selectedPath,
                                DownloadStartMessage = $"Inspection documents(s) download have been queued for processing.",
                                ServiceMethod = DocumentDownloadServiceMethod.DownloadStandardManagementDocument,
                                DownloadFinishSuccessMessage = $"Inspection documents(s) downloaded successfully at selected location.",
                                CountMessageHeader = "Download Inspection documents(s)",
                                QueueRequest = new CustomQueueRequest()
                                {
                                    HideDownloadedDocumentOnUI = true,
                                    OpenDownloadedFile = false
                                }
                            };
                            VMService.DataService.DocumentService.DownloadDocumentsFromCloud(downloadParameters);
                        }
                    }
                }
            });
        }

        private bool CanDownloadAllFindingAttachment()
        {
            return FindingDocuments != null && FindingDocuments.Any();
        }

        private void DownloadAllFindingAttachment()
        {
            // Mirrors DownloadAllInspectionAttachment for FindingDocuments, tagging every entry
            // with the finding document category instead.
            int attachmentCount = FindingDocuments.Count;
            VMService.DialogService.Confirm($"Are you sure you want to download {attachmentCount} finding documents(s)?", (confirm) =>
            {
                if (confirm == true)
                {
                    FolderBrowserDialog folderBrowser = new FolderBrowserDialog();
                    // Same guard as the inspection variant, against the collection being replaced
                    // or nulled while the prompt was open.
                    if (FindingDocuments != null && FindingDocuments.Any())
                    {
                        if (folderBrowser.ShowDialog() == DialogResult.OK)
                        {
                            string selectedPath = folderBrowser.SelectedPath;
                            List<DownloadInspectionAttachmentDetail> attachmentList = new List<DownloadInspectionAttachmentDetail>();
                            FindingDocuments.ToList().ForEach(attachment =>
                            {
                                attachmentList.Add(new DownloadInspectionAttachmentDetail()
                                {
                                    EttId = attachment.EttId,
                                    Category = EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.CloudFindingDocument,
                                    Title = attachment.Title,
                                    CloudDocumentStatus = attachment.CloudDocumentStatus.GetValueOrDefault().GetKeyValue(),
                                });
                            });
                            DocumentDownloadParameters downloadParameters = new DocumentDownloadParameters
                            {
                                Parameters = attachmentList,
                                SelectedPath = selectedPath,
                                DownloadStartMessage = $"Finding documents(s) download have been queued for processing.",
                                ServiceMethod = DocumentDownloadServiceMethod.DownloadStandardManagementDocument,
                                DownloadFinishSuccessMessage = $"Finding documents(s) downloaded successfully at selected location.",
                                CountMessageHeader = "Download Finding documents(s)",
                                QueueRequest = new CustomQueueRequest()
                                {
                                    HideDownloadedDocumentOnUI = true,
                                    OpenDownloadedFile = false
                                }
                            };
                            VMService.DataService.DocumentService.DownloadDocumentsFromCloud(downloadParameters);
                        }
                    }

                }
            });
        }


        #endregion

        #region Command

        /// <summary>
        /// Refreshes CanExecute only for commands already created, so this method never builds a
        /// command just to notify it.
        /// </summary>
        private void RaiseCommandChange()
        {
            if (_viewInspectionAttachmentCommand != null)
            {
                ViewInspectionAttachmentCommand.RaiseCanExecuteChanged();
            }
            if (_deleteInspectionAttachmentCommand != null)
            {
                DeleteInspectionAttachmentCommand.RaiseCanExecuteChanged();
            }
            if (_downloadAllInspectionAttachmentCommand != null)
            {
                DownloadAllInspectionAttachmentCommand.RaiseCanExecuteChanged();
            }
            if (_downloadAllFindingAttachmentCommand != null)
            {
                DownloadAllFindingAttachmentCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Unregisters with the same token and handler as the constructor, so later refresh
        /// messages no longer reach this instance.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, ID, RefreshList);

            // Collections are cleaned up before being nulled; a later GetTabData would create
            // fresh ones.
            if (_inspectionDocuments != null)
            {
                _inspectionDocuments.Cleanup();
                _inspectionDocuments = null;
            }
            if (_findingDocuments != null)
            {
                _findingDocuments.Cleanup();
                _findingDocuments = null;
            }

            // Nulling the backing fields means a later getter call builds a new command rather
            // than reusing a released one.
            _viewInspectionAttachmentCommand = null;
            _deleteInspectionAttachmentCommand = null;
            _downloadAllFindingAttachmentCommand = null;
            _downloadAllInspectionAttachmentCommand = null;

            // Runs last, after this class has released its own registration and resources.
            base.Cleanup();
        }
        #endregion
    }
}
