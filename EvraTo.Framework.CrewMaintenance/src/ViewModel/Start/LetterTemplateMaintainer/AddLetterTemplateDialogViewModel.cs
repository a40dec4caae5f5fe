/*
 * Runs a dialog that creates a letter template and uploads its document file. Initialise builds
 * the template detail on the navigation context and hooks its changes to command re-evaluation.
 * RefreshAsync stores the opener's callback and loads the template type and email template lookups
 * side by side. Browse reads a chosen .doc, .docx or .dot file into memory after size, empty and
 * extension checks, and marks the context dirty. Save validates, saves the template record, then
 * uploads the held bytes under the file name and CftId the server returned, and finally alerts,
 * closes and hands the new CftId to the callback.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.LetterTemplateMaintainer
{
    public class AddLetterTemplateDialogViewModel : BaseNavigationViewModel
    {
        #region Privates
        CrewFormTemplateDetailViewModel _templateDetails;
        List<CrewFormTemplateTypeLookup> _templateTypeList;
        List<EmailTemplateDetail> _emailTemplateTypeList;
        /// <summary>
        /// Holds the whole contents of the file that Browse accepted. It stays null until a file
        /// passes every check, and a null here makes the save skip the upload.
        /// </summary>
        byte[] _uploadedFileStream;
        string _uploadedFileName;
        Action<string> _onSaveExecuted;
        RelayCommand _saveCommand;
        RelayCommand _browseCommand;
        #endregion

        #region Bindings

        public CrewFormTemplateDetailViewModel TemplateDetails
        {
            get
            {
                return _templateDetails;
            }
            set
            {
                Set(() => TemplateDetails, ref _templateDetails, value);
            }
        }
        
        public List<CrewFormTemplateTypeLookup> TemplateTypeList
        {
            get
            {
                return _templateTypeList;
            }
            set
            {
                Set(() => TemplateTypeList, ref _templateTypeList, value);
            }
        }

        public List<EmailTemplateDetail> EmailTemplateTypeList
        {
            get
            {
                return _emailTemplateTypeList;
            }
            set
            {
                Set(() => EmailTemplateTypeList, ref _emailTemplateTypeList, value);
            }
        }

        public string UploadedFileName
        {
            get
            {
                return _uploadedFileName;
            }
            set
            {
                Set(() => UploadedFileName, ref _uploadedFileName, value);
                // Mirrors the name into the template entity so the saved record carries it. The
                // copy is skipped before Initialise has built TemplateDetails.
                if (TemplateDetails != null)
                {
                    TemplateDetails.FileName = value;
                }

                // Re-queries CanSave on each name change, including the restore after a rejected
                // file.
                RaiseCommandChanges();
            }
        }

        public AddLetterTemplateDialogViewModel() : base("Add Template", string.Empty, default(BaseIconViewModel)) { }

        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public RelayCommand BrowseCommand
        {
            get
            {
                return _browseCommand ?? (_browseCommand = new RelayCommand(Browse));
            }
        }
        #endregion

        #region Command functions
        private void Browse()
        {
            // Each filter entry pairs a label with a semicolon list of patterns. The first entry
            // accepts all three extensions at once.
            FileDialogParameters fileParameters = new FileDialogParameters(false)
            {
                Filter = "All files |*.docx;*.dot;*.doc|Doc files(.doc)|*.doc|Docx files(.docx) |*.docx|DOT files(.dot) |*.dot",
                Title = "Open",
                Multiselect = false
            };

            VMService.DialogService.OpenFileDialog(fileParameters, (b, result) =>
            {
                // Only an explicit true counts as a confirmed choice; any other value leaves
                // everything untouched.
                if (b == true)
                {
                    if (result != null)
                    {
                        FileStream fS = new FileStream(result.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                        // Dividing the length by 1048576 gives the size in MiB. For example,
                        // 3,145,728 bytes gives 3.0, which passes the size check, while an empty
                        // file gives 0 and is rejected below.
                        double fileSize = (fS.Length / 1048576d);

                        // The name is set before the checks so the alerts can show it, and the
                        // previous name is restored when the file is rejected.
                        string previousFileName = UploadedFileName;
                        UploadedFileName = Path.GetFileName(result.FileName);
                        fS.Close();

                        // The checks run in order: size, then empty, then extension. The first
                        // failure alerts, restores the name and returns before any bytes are read,
                        // so bytes from an earlier accepted file stay in _uploadedFileStream.
                        if (fileSize > 10d)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("File {0} is greater than 2 MB!", UploadedFileName));
                            UploadedFileName = previousFileName;
                            return;
                        }
                        else if (fileSize <= 0)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("File {0} is a 0 byte file!", UploadedFileName));
                            UploadedFileName = previousFileName;
                            return;
                        }
                        else if (!fileParameters.ValidateSelectedFileForExtension())
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("File {0} is not an acceptable type!", UploadedFileName));
                            UploadedFileName = previousFileName;
                            return;
                        }

                        // The file is opened a second time to copy its bytes. FileShare.ReadWrite
                        // lets the open succeed while another process holds the file for writing.
                        using (FileStream readStream = new FileStream(result.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        using (MemoryStream memoryStream = new MemoryStream())
                        {
                            readStream.CopyTo(memoryStream);
                            _uploadedFileStream = memoryStream.ToArray();
                        }
                        // This marks the shared context dirty, which is what CanSave checks, so
                        // picking a valid file is enough to enable saving.
                        AddIsDirty();
                    }

                    RaiseCommandChanges();
                }
            });

            // This is raised straight after the dialog call as well, whether or not the callback
            // has already run.
            RaiseCommandChanges();
        }

        private async Task FetchTemplateTypeListAsync(System.Threading.CancellationToken cancellationToken)
        {
            List<CrewFormTemplateTypeLookup> typeList = null;

            AddIsBusy();

            try
            {
                typeList = await VMService.DataService.SSCrewingAPI.GetFormTemplateTypeLookup(true, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Only a non-empty result replaces the bound list; an empty or cancelled fetch keeps
            // the previous one.
            if (typeList != null && typeList.Count > 0)
            {
                TemplateTypeList = typeList;
            }
        }

        private async Task FetchEmailTemplateTypeListAsync(System.Threading.CancellationToken cancellationToken)
        {
            List<EmailTemplateDetail> emailList = null;

            AddIsBusy();

            try
            {
                emailList = await VMService.DataService.SSCrewingAPI.GetEmailTemplateSummary(GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The same rule applies as for the type list: an empty or cancelled fetch leaves
            // EmailTemplateTypeList as it was.
            if (emailList != null && emailList.Count > 0)
            {
                EmailTemplateTypeList = emailList;
            }
        }
        /// <summary>
        /// Any property change on the template detail re-queries the save command.
        /// </summary>
        private void LetterTemplate_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private async void Save()
        {
            // When validation fails, nothing is sent and the dialog stays open.
            if (TemplateDetails.Validate())
            {
                await SaveLetterTemplateAsync();
            }
        }

        private async Task SaveLetterTemplateAsync()
        {
            // One token is taken up front and shared by the record save and the upload that
            // follows it.
            System.Threading.CancellationToken token = GetCurrentCancellationToken();
            UpdateResponse<CrewFormTemplateDetail> response = null;
            AddIsBusy();
            try
            {
                // Only cancellation is caught here. A cancelled save leaves response null, which
                // leads to the error alert.
                response = await VMService.DataService.SSCrewingAPI.SaveFormTemplateDetail(TemplateDetails.Entity, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.OperationSuccess)
            {
                // The upload needs the stored file name and the CftId that only the saved record
                // provides, so it must follow the save. With no file chosen, the record is saved
                // without any upload.
                if (response.Result != null && _uploadedFileStream != null)
                {
                    // A failed upload shows an error, and the success alert for the template still
                    // follows.
                    await UploadFile(response.Result.FileName, response.Result.CftId, token);
                }

                VMService.DialogService.AlertOnUI(MessageType.Success, "Template saved successfully.");
                TemplateDetails.Cleanup();
                CloseAfterSave();

                // The callback runs after CloseAfterSave, so the opener gets the new CftId once
                // the dialog has been asked to close.
                if (_onSaveExecuted != null && response != null && response.Result != null)
                {
                    _onSaveExecuted(response.Result.CftId);
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save Template.");
            }
        }

        private async Task UploadFile(string newFileName, string identifier, System.Threading.CancellationToken token)
        {
            // Bundles the held bytes with the server-assigned file name, the template's CftId as
            // identifier and the current vessel user's id.
            CrewDocumentDetailsRequestDTO crewDocumentRequest = new CrewDocumentDetailsRequestDTO()
            {
                NewFileName = newFileName,
                ByteStream = _uploadedFileStream,
                Identifier = identifier,
                UserId = VMService.ModuleService.VesselUserDetail.UsrId
            };

            bool result = false;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCrewTemplate(crewDocumentRequest, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled upload leaves result false and shows the failure alert.
            if (result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Template uploaded successfully");                
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to upload Template.");
            }
        }
        #endregion

        #region Cleanup

        protected override void Initialise()
        {
            // The detail is built on this dialog's NavigationContext, the same context whose
            // IsDirty flag CanSave reads.
            TemplateDetails = new CrewFormTemplateDetailViewModel(NavigationContext, true);
            TemplateDetails.PropertyChanged += LetterTemplate_PropertyChanged;
        }

        #region Override functions
        public async override Task RefreshAsync(object parameter)
        {
            // This dialog expects the callback itself, not a dictionary as the type dialog does.
            // Any other parameter leaves _onSaveExecuted null.
            _onSaveExecuted = parameter as Action<string>;

            System.Threading.CancellationToken token = GetCurrentCancellationToken();

            // Both lookups run concurrently on the same token, and each adds and removes its own
            // busy mark.
            await Task.WhenAll(FetchTemplateTypeListAsync(token), FetchEmailTemplateTypeListAsync(token));
        }

        public override void RaiseCommandChanges()
        {
            if(null != SaveCommand)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            if (TemplateDetails != null)
            {
                // The handler is detached first, so the detail's cleanup cannot call back into
                // this dialog. The lists, commands and held file bytes are dropped afterwards.
                TemplateDetails.PropertyChanged -= LetterTemplate_PropertyChanged;
                TemplateDetails.Cleanup();
                TemplateDetails = null;
            }

            if (EmailTemplateTypeList != null)
            {
                EmailTemplateTypeList.Clear();
                EmailTemplateTypeList = null;
            }

            if (TemplateTypeList != null)
            {
                TemplateTypeList.Clear();
                TemplateTypeList = null;
            }

            _saveCommand = null;
            _browseCommand = null;
            _uploadedFileStream = null;

            base.Cleanup();
        }
        #endregion
        #endregion
    }
}
