/*
 * Records that a sales quote was won, optionally with a PDF confirmation document attached.
 * Refresh takes the sales order id, the company id and a list-refresh callback from a dictionary,
 * then loads the allowed document extensions. A PDF chosen in the file dialog or dropped onto the
 * view is validated, wrapped in a document view model and shown in a preview; cancelling the
 * preview clears the chosen file name. Save uploads the attachment while a file name is set, then
 * sets the order status to won, clears dirty state, calls the refresh callback and closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.Summary
{
    /// <summary>
    /// ViewModel for Sales Quote Won Dialog.
    /// </summary>
    public class EntitySalesQuoteWonDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Callback run after the status update succeeds; set from the RefreshList entry of the
        /// Refresh parameter.
        /// </summary>
        public Action RefreshList;

        // cached at construction – avoids repeated service-layer calls later
        private static double _maxAttachmentSizeDefault;

        /// <summary>
        /// Allowed extensions loaded in Refresh and passed to each attachment created later; stays
        /// null until that load completes, or if the load is cancelled.
        /// </summary>
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;

        private string _coyId;
        private string _sloId;

        /// <summary>
        /// Path of the chosen PDF. Save uploads the attachment only while this is non-blank, so
        /// clearing it on dialog cancel or preview cancel drops the upload.
        /// </summary>
        private string _uploadConfirmationFileName;
        public string UploadConfirmationFileName
        {
            get { return _uploadConfirmationFileName; }
            set
            {
                if (Set(() => UploadConfirmationFileName, ref _uploadConfirmationFileName, value))
                {
                    // Only flag as modified once data has loaded
                    if (IsDataLoaded)
                    {
                        AddIsDirty();
                    }
                }
            }
        }

        /// <summary>
        /// Document view model built by AttachConfirmationDocument for the latest accepted file;
        /// Save calls its Save method.
        /// </summary>
        private DocumentDetailViewModel _attachment;
        public DocumentDetailViewModel Attachment
        {
            get { return _attachment; }
            set
            {
                Set(() => Attachment, ref _attachment, value);
            }
        }

        private RelayCommand _saveCommand;
        /// <summary>
        /// Gets the Save command.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                    ??
                    (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        private RelayCommand _openFileCommand;
        /// <summary>
        /// Gets the OpenFile command.
        /// </summary>
        public RelayCommand OpenFileCommand
        {
            get
            {
                return _openFileCommand
                    ?? (_openFileCommand
                    = new RelayCommand(OpenFile, CanOpenFile));
            }
        }

        private RelayCommand<DragEventArgs> _dropFileCommand;
        /// <summary>
        /// Gets the DropFile command.
        /// </summary>
        public RelayCommand<DragEventArgs> DropFileCommand
        {
            get
            {
                return _dropFileCommand
                    ??
                    (_dropFileCommand = new RelayCommand<DragEventArgs>(DropFile));
            }
        }

        public EntitySalesQuoteWonDialogViewModel()
            : base("Quote Won", "Quote Won")
        {
            Closed += EntitySalesQuoteWonDialogViewModel_Closed;
            // The static field is overwritten by each new instance, so all instances share the
            // size limit read at the latest construction.
            _maxAttachmentSizeDefault = VMService.ModuleService.GlobalSettings.DefaultAttachmentMaxSize;
        }

        protected override async void Refresh(object parameter)
        {
            // A null or non-dictionary parameter skips this setup. Missing SelectedItem or
            // AccountingCompanyId keys give null ids, but RefreshList is indexed directly, so the
            // caller must supply that key.
            if (parameter != null)
            {
                var param = parameter as Dictionary<string, object>;
                if (param != null)
                {
                    _sloId = param.ContainsKey("SelectedItem") ? Convert.ToString(param["SelectedItem"]) : null;
                    _coyId = param.ContainsKey("AccountingCompanyId") ? Convert.ToString(param["AccountingCompanyId"]) : null;
                    RefreshList = (Action)param["RefreshList"];
                    // Pre-populate allowed extensions
                    await GetAllowedExtension(GetCurrentCancellationToken());
                }
            }
            base.Refresh(parameter);
        }

        public bool CanCancel()
        {
            // Cancelling is allowed only while no service call is in progress and the base class
            // allows closing.
            return !IsBusy && CanClose();
        }

        /// <summary>
        /// Refreshes enabled state only for commands whose getters have already created them.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            if (_openFileCommand != null)
            {
                _openFileCommand.RaiseCanExecuteChanged();
            }

            if (_dropFileCommand != null)
            {
                _dropFileCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        #region File Actions
        /// <summary>
        /// Single-file PDF filter; DropFile relies on Multiselect being false to reject more than
        /// one dropped file.
        /// </summary>
        private FileDialogParameters GetFileDialogParameters()
        {
            return new FileDialogParameters(true)
            {
                Filter = "Pdf Files (*.pdf)|*.pdf",
                Title = "Open",
                Multiselect = false
            };
        }

        /// <summary>
        /// Gets allowed CEO_Extension
        /// </summary>
        /// <returns></returns>
        private async Task GetAllowedExtension(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // The same entity-extension id is set on the document detail and on the attachment
                // parameters in AttachConfirmationDocument.
                _cloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("GLAS00000243", null, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        private bool CanOpenFile()
        {
            return true;
        }

        private void OpenFile()
        {
            var dialogParameters = GetFileDialogParameters();

            VMService.DialogService.OpenFileDialog(dialogParameters, (confirm, parameters) =>
            {
                // Any dialog result other than true takes the cancel path, which clears the file
                // name so Save skips the upload.
                if (confirm == true)
                {
                    var valFile = ValidateFile(parameters);
                    if (!string.IsNullOrWhiteSpace(valFile))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, valFile);
                        return;
                    }
                    AttachConfirmationDocument(parameters.FileName);
                }
                else
                {
                    UploadConfirmationFileName = string.Empty;
                }
            });
        }

        /// <summary>
        /// Save is always enabled because the attachment is optional; without a file, Save only
        /// changes the status.
        /// </summary>
        private bool CanSave()
        {
            return true;
        }

        /// <summary>
        /// Returns the error message for the first failed check, or null when the file is usable.
        /// The checks run in this order: path present and existing, .pdf extension in any letter
        /// case, not locked by another process, then size.
        /// </summary>
        private string ValidateFile(FileDialogParameters parameters)
        {
            if (parameters == null || string.IsNullOrWhiteSpace(parameters.FileName) || !File.Exists(parameters.FileName))
            {
                return "Invalid file. Please select a valid PDF file.";
            }

            // Check file-type is PDF
            var extension = Path.GetExtension(parameters.FileName);
            if (string.IsNullOrWhiteSpace(extension) || !extension.Equals(".pdf", StringComparison.OrdinalIgnoreCase))
            {
                return "Invalid file. Please select a valid PDF file.";
            }

            // Check if file is locked to be used by other process
            string isFileInUse = parameters.IsFileinUse();
            if (!string.IsNullOrWhiteSpace(isFileInUse))
            {
                return isFileInUse;
            }

            #region check attachment max size limit
            try
            {
                var fileInfo = new FileInfo(parameters.FileName);
                long fileSizeBytes = fileInfo.Length;
                // Bytes are converted to megabytes by dividing by 1024*1024; for example,
                // 5,242,880 bytes gives 5.0 MB, which passes only if the configured maximum is at
                // least 5.
                double fileSizeMB = fileSizeBytes / (1024.0 * 1024.0);

                if (fileSizeBytes == 0 || fileSizeMB <= 0)
                {
                    return "Cannot upload 0 byte file.";
                }

                double maxSizeMB = _maxAttachmentSizeDefault;

                if (fileSizeMB > maxSizeMB)
                {
                    return "Select file with size less than 10 MB";
                }
            }
            catch
            {
                return "Could not determine the file size. Please try again.";
            }
            #endregion

            return null;
        }

        private void AttachConfirmationDocument(string fileName)
        {
            // Checks the path again even after validation, so a file removed in between is
            // reported instead of attached.
            if (string.IsNullOrWhiteSpace(fileName) || !File.Exists(fileName))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Invalid file. Please select a valid PDF file.");
                return;
            }

            UploadConfirmationFileName = fileName;

            // Create DocumentDetail model for Sales Confirmation doc
            DocumentDetail detail = new DocumentDetail()
            {
                CategoryName = EntitySalesOrderDocCategory.ConfMessages.ToString(),
                DctId = EnumsHelper.GetKeyValue(EntitySalesOrderDocCategory.ConfMessages),
                FilePath = fileName,
                CreatedOn = DateTime.Now,
                RequiredToSync = true,
                EtxId = "GLAS00000243",
                SourceId = _sloId,
                Title = Path.GetFileNameWithoutExtension(fileName),
                SsmId = EnumsHelper.GetKeyValue(SubModule.SalesOrder),
            };
            // Prepare attachment parameters withj sales-order's specific values
            AttachmentParameters attachmentParameters = new AttachmentParameters()
            {
                DocumentSubModule = SubModule.SalesOrder, // SalesOrder
                Category = DocumentCategory.Dialog,
                EtxId = "GLAS00000243",
                SourceId = _sloId,
                IsFinalSave = true,
                CloudEntityExtensionDetails = _cloudEntityExtensionDetails
            };

            // Create attachment DocumentDetailViewModel with required context
            var attachment = new DocumentDetailViewModel(NavigationContext, attachmentParameters, fileName, NavigationContext.ID, true);
            // Assign the DocumentDetail model
            attachment.Entity = detail;
            // Each accepted file replaces the previous attachment view model; the document detail
            // and the attachment parameters both carry this sales order id as SourceId.
            Attachment = attachment;

            // Show the PDF preview
            OnFileNameChanged(fileName);
        }

        /// <summary>
        /// The busy flag covers the whole sequence. The attachment is saved before the status
        /// change, so a cancelled upload skips the status update, and either cancellation ends the
        /// save without an alert.
        /// </summary>
        private async void Save()
        {
            AddIsBusy();

            try
            {

                // A blank file name, whether from no selection or a rejected preview, skips the
                // upload and leaves only the status change.
                if (!string.IsNullOrWhiteSpace(UploadConfirmationFileName))
                {
                    await Attachment.Save();
                }

                await MoveToStage(CreateCurrentCancelationToken());

            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Sends the won status for this order. Only a response with Result true shows the success
        /// alert, clears dirty state on this view, its navigation context and the parent context,
        /// runs the refresh callback and closes; any other outcome leaves the dialog open with no
        /// message.
        /// </summary>
        private async Task MoveToStage(CancellationToken token)
        {
            UpdateResponse<bool> result = null;

            try
            {
                UpdateSalesOrderStatusRequest request = new UpdateSalesOrderStatusRequest()
                {
                    SalesOrderId = _sloId,
                    Status = EnumsHelper.GetKeyValue(EntitySalesOrderStatus.SalesOrderWon)
                };

                result = await VMService.DataService.SalesOrderServiceCoreAPI.UpdateSalesOrderStatus(request, token);

            }
            catch (OperationCanceledException) { }

            //If success
            if (result != null && result.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Sales order status updated successfully.");

                ClearIsDirty();
                NavigationContext.ClearIsDirty();
                NavigationContext.ParentNavigationContext.ClearIsDirty();

                if (RefreshList != null)
                {
                    RefreshList();
                }
                CloseAfterSave();
            }
        }

        #region Drop file
        private void DropFile(DragEventArgs drgevent)
        {
            // The event is marked handled before any checks, so rejected drops are not passed on
            // either.
            drgevent.Handled = true;

            if (drgevent.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
            {
                var files = (string[])drgevent.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);

                var parameters = GetFileDialogParameters();
                // Multiselect is false for these parameters, so two or more dropped files are
                // refused.
                if (files.Length > 1 && !parameters.Multiselect)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Please drag only one file.");
                    return;
                }

                var filePath = files.FirstOrDefault();
                if (!string.IsNullOrWhiteSpace(filePath))
                {
                    parameters.FileName = filePath;

                    var valFile = ValidateFile(parameters);
                    if (!string.IsNullOrWhiteSpace(valFile))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, valFile);
                        return;
                    }

                    AttachConfirmationDocument(filePath);
                }
            }
        }
        #endregion

        #region File-PDF Confirmation
        /// <summary>
        /// Previews only the chosen file. Cancelling the preview clears the file name but keeps
        /// Attachment, so a later Save skips the upload.
        /// </summary>
        private void OnFileNameChanged(string fileName)
        {
            var docRequest = new DocumentPreviewRequest()
            {
                Files = new List<string> { fileName },
                CanAddNewFiles = false,
                CloseOnCancelAction = RejectDocumentAction
            };

            VMService.ModuleNavigationService.Common.NavigateToDocumentPreviewView(NavigationContext, docRequest);
        }

        private void RejectDocumentAction()
        {
            UploadConfirmationFileName = null;
        }
        #endregion

        public override void Close()
        {
            base.Close();
        }

        /// <summary>
        /// On close, clears the dirty flags on the attachment, this view and its navigation
        /// context, so nothing is left reported as unsaved after the dialog goes.
        /// </summary>
        private void EntitySalesQuoteWonDialogViewModel_Closed(object sender, EventArgs e)
        {
            AddIsBusy();
            if (Attachment != null)
            {
                Attachment.ClearIsDirty();
            }
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            RemoveIsBusy();
        }

        public override void Cleanup()
        {
            // The constructor subscribed this handler, so it is removed first; the fields are then
            // reset before the base cleanup.
            Closed -= EntitySalesQuoteWonDialogViewModel_Closed;

            if (Attachment != null)
            {
                Attachment = null;
            }

            _saveCommand = null;
            _openFileCommand = null;
            _dropFileCommand = null;
            _coyId = null;
            _sloId = null;
            _uploadConfirmationFileName = null;

            base.Cleanup();
        }
        #endregion
    }
}
