/*
 * Backs the detail pane for one letter template: it loads the template's details and the email
 * template summary list for the CftId in the selected summary, lets the user pick a Word file,
 * saves the details, and then uploads the picked file. A picked file is held as bytes in
 * _uploadedFileStream until a successful save sends it with the old and new file names. Save and
 * Cancel are enabled only while the NavigationContext is dirty, and Download only while it is
 * clean, so picking a file (which marks the context dirty) blocks download until the user saves or
 * cancels. After a save, the summary's OnSaveRefresh callback receives the saved CftId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.LetterTemplateMaintainer
{
    public class LetterTemplateMaintainerStartItemViewModel : DetailViewModel<CrewFormTemplateSummaryViewModel>
    {
        /// <summary>
        /// File name of the template as last loaded by GetTemplateDetails; it is sent as
        /// OldFileName when a newly picked file is uploaded after a save.
        /// </summary>
        string _oldFileName;
        /// <summary>
        /// Full contents of the file picked in Browse; null until a file passes the size and type
        /// checks, and reset to null by Cancel and Cleanup.
        /// </summary>
        private byte[] _uploadedFileStream;
        /// <summary>
        /// Callback taken from the selected summary in Refresh and invoked with the saved CftId
        /// after a successful save.
        /// </summary>
        public Action<string> _onSaveRefresh;
        #region ViewModel Properties

        #region Properties
        private CrewFormTemplateDetailViewModel _templateDetails;
        public CrewFormTemplateDetailViewModel TemplateDetails
        {
            get { return _templateDetails; }
            set { Set(() => TemplateDetails, ref _templateDetails, value); }
        }
        private List<CrewFormTemplateTypeLookup> _templateTypeList;
        public List<CrewFormTemplateTypeLookup> TemplateTypeList
        {
            get { return _templateTypeList; }
            set { Set(() => TemplateTypeList, ref _templateTypeList, value); }
        }
        private List<EmailTemplateDetail> _emailTemplateTypeList;
        public List<EmailTemplateDetail> EmailTemplateTypeList
        {
            get { return _emailTemplateTypeList; }
            set { Set(() => EmailTemplateTypeList, ref _emailTemplateTypeList, value); }
        }
        private string _uploadedFileName;
        /// <summary>
        /// Setting this also copies the name into TemplateDetails.FileName, so the saved entity
        /// carries the picked file's name and CanDownload sees the change.
        /// </summary>
        public string UploadedFileName
        {
            get { return _uploadedFileName; }

            set
            {
                Set(() => UploadedFileName, ref _uploadedFileName, value);
                if (TemplateDetails != null)
                {
                    TemplateDetails.FileName = value;
                }
                RaiseCommandChanges();
            }
        }
        #endregion

        #region Commands
        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _browseCommand;
        private RelayCommand _downloadCommand;

        /// <summary>
        /// Commands are created on first read; Cleanup nulls the fields so a later read builds new
        /// ones.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (
                    _saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (
                  _cancelCommand = new RelayCommand(Cancel, CanCancel));
            }
        }
        public RelayCommand BrowseCommand
        {
            get
            {
                return _browseCommand ?? (
                  _browseCommand = new RelayCommand(Browse));
            }
        }

        public RelayCommand DownloadCommand
        {
            get
            {
                return _downloadCommand ?? (
                  _downloadCommand = new RelayCommand(Download, CanDownload));
            }
        }

        #endregion

        #endregion

        #region Constructors

        public LetterTemplateMaintainerStartItemViewModel(INavigationContext context)
            : base(context)
        {            
        }

        /// <summary>
        /// Design-time constructor: it uses a design navigation context and calls Initialise only
        /// when running in a designer.
        /// </summary>
        public LetterTemplateMaintainerStartItemViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                Initialise();              
            }
        }


        #endregion

        #region Data Load/Fetch Methods
        /// <summary>
        /// Only the email template list is loaded here; the form template type list is pushed in
        /// from the parent through SetTemplateTypeList.
        /// </summary>
        async Task LoadDropDownList(CancellationToken token)
        {
            await FetchEmailTemplateTypeListAsync(token);
        }

        /// <summary>
        /// A cancelled or null fetch still leaves a TemplateDetails object, built empty, so later
        /// code can read it; _oldFileName keeps its previous value in that case.
        /// </summary>
        async Task GetTemplateDetails(string cftId, CancellationToken token)
        {
            CrewFormTemplateDetail data = null;

            try
            {
                AddIsBusy();
                data = await VMService.DataService.SSCrewingAPI.GetFormTemplateDetail(cftId, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (data != null)
            {
                _oldFileName = data.FileName;
                TemplateDetails = new CrewFormTemplateDetailViewModel(data, NavigationContext, false);
            }
            else
            {
                TemplateDetails = new CrewFormTemplateDetailViewModel(NavigationContext, false);
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Returns early once the list holds at least one item, so repeated Refresh calls do not
        /// refetch it; an empty or null list is fetched again. Cancellation leaves the current list
        /// unchanged.
        /// </summary>
        async Task FetchEmailTemplateTypeListAsync(CancellationToken cancellationToken)
        {
            if (EmailTemplateTypeList != null && EmailTemplateTypeList.Any())
            {
                return;
            }
            try
            {
                AddIsBusy();
                EmailTemplateTypeList = await VMService.DataService.SSCrewingAPI.GetEmailTemplateSummary(cancellationToken);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }
        #endregion

        #region Methods
        void TemplateDetails_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Called whenever the file name, template details or dirty state change, so the buttons
        /// re-query CanSave, CanCancel and CanDownload.
        /// </summary>
        void RaiseCommandChanges()
        {
            if (CancelCommand != null)
            {
                CancelCommand.RaiseCanExecuteChanged();
            }

            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            
            if(DownloadCommand != null)
            {
                DownloadCommand.RaiseCanExecuteChanged();
            }    
        }

        #endregion

        #region Save

        bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Nothing is sent when TemplateDetails or its Entity is missing or when Validate fails.
        /// </summary>
        async void Save()
        {
            if (TemplateDetails != null && TemplateDetails.Entity != null && TemplateDetails.Validate())
            {
                await SaveLetterTemplateAsync();
            }
        }
        #endregion

        #region Cancel
        bool CanCancel()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Drops the picked file and the dirty flag, then reloads the same template from the
        /// service through Refresh, which discards any unsaved edits.
        /// </summary>
        void Cancel()
        {
            UploadedFileName = null;
            _uploadedFileStream = null;
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            RaiseCommandChanges();
            Refresh(Parameter);
        }
        #endregion

        #region Save Methods
        /// <summary>
        /// The details are saved before the file is uploaded, because the upload uses the FileName
        /// and CftId that the save returns; a failed or cancelled save shows an error and uploads
        /// nothing.
        /// </summary>
        private async Task SaveLetterTemplateAsync()
        {
            CancellationToken token = GetCurrentCancellationToken();
            UpdateResponse<CrewFormTemplateDetail> response = null;
            try
            {
                AddIsBusy();
                response = await VMService.DataService.SSCrewingAPI.SaveFormTemplateDetail(TemplateDetails.Entity, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (response != null && response.OperationSuccess)
            {
                // Clearing the dirty state right away re-enables Download and disables Save and
                // Cancel before the upload finishes.
                RemoveIsDirty();

                VMService.DialogService.AlertOnUI(MessageType.Information, "Template saved successfully.");
                // The upload runs only when a file was picked since the last load or cancel; a
                // save that changes only the details skips it.
                if (response.Result != null && _uploadedFileStream != null)
                {
                    await UploadFile(_oldFileName, response.Result.FileName, response.Result.CftId, token);
                }
                if (TemplateDetails != null)
                {
                    TemplateDetails.ClearIsDirty();
                }
                if (_onSaveRefresh != null && response.Result != null)
                {
                    _onSaveRefresh(response.Result.CftId);
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save Template.");
            }
        }

        /// <summary>
        /// Called by the parent view model after it fetches the type list; a null list leaves the
        /// current TemplateTypeList in place.
        /// </summary>
        public void SetTemplateTypeList(List<CrewFormTemplateTypeLookup> templateTypeList)
        {
            if (TemplateDetails != null)
            {
                TemplateDetails.Cleanup();
            }
            if (templateTypeList != null)
            {
                TemplateTypeList = templateTypeList;
            }
        }
        #endregion

        #region Uploader
        /// <summary>
        /// The dialog callback checks size first, then emptiness, then extension, and stops at the
        /// first failure, so a rejected file leaves the earlier selection and the dirty state
        /// unchanged.
        /// </summary>
        private void Browse()
        {
            var fileParameters = new FileDialogParameters(false)
            {
                Filter = "All files |*.docx;*.dot;*.doc|Doc files(.doc)|*.doc|Docx files(.docx) |*.docx|DOT files(.dot) |*.dot",
                Title = "Open",
                Multiselect = false
            };
            VMService.DialogService.OpenFileDialog(fileParameters, (b, result) =>
            {
                if (Equals(b, true))
                {
                    if (result != null)
                    {
                        // This first stream is opened only to read the length and is closed before
                        // the checks; the bytes are read again by a second stream further down.
                        var str = new FileStream(result.FileName, FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite);
                        // Converts bytes to megabytes: 3,145,728 bytes gives 3.0 and is rejected,
                        // while exactly 2,097,152 bytes gives 2.0 and passes, because the test is
                        // strictly greater than 2.
                        var length = str.Length / 1048576.00d;

                        // The name is taken before the checks so the messages can show it; it is
                        // set on the template only for an accepted file.
                        var fileName = Path.GetFileName(result.FileName);
                        str.Close();
                        if (length > 2.00)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("File {0} is greater than 2 MB!", fileName));
                            return;
                        }
                        if (length <= 0.00)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("File {0} is a 0 byte file!", fileName));
                            return;
                        }
                        if (!fileParameters.ValidateSelectedFileForExtension())
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("File {0} is not an acceptable type!", fileName));
                            return;
                        }
                        using (var fs = new FileStream(result.FileName, FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite))
                        using (var ms = new MemoryStream())
                        {
                            fs.CopyTo(ms);
                            // The whole file is held in memory until the next save sends it in the
                            // upload request.
                            _uploadedFileStream = ms.ToArray();
                        }
                        UploadedFileName = fileName;
                        // Marking the context dirty enables Save and Cancel and disables Download
                        // until the change is saved or cancelled.
                        AddIsDirty();
                    }
                    RaiseCommandChanges();
                }
            });
            RaiseCommandChanges();
        }

        /// <summary>
        /// Asks the document service for the template's stored file under TemplateDetails.FileName;
        /// when a local path comes back, the file is opened with the application registered for its
        /// type. A cancelled request or an empty path shows nothing.
        /// </summary>
        private async void Download()
        {
            string filePath = null;
            var customQueue = new CustomQueueRequest()
            {
                HideDownloadedDocumentOnUI = false
            };
            try
            {
                AddIsBusy();
                filePath = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadCrewTemplate(TemplateDetails.FileName, new ProgressIndicator(), customQueue, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (!string.IsNullOrEmpty(filePath))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Template downloaded successfully");

                Process.Start(filePath);
            }
        }
        /// <summary>
        /// Download needs a clean context and a file name, so a file that was picked but not yet
        /// saved cannot be downloaded.
        /// </summary>
        private bool CanDownload()
        {
            return NavigationContext != null && !NavigationContext.IsDirty && TemplateDetails != null && TemplateDetails.FileName != null;
        }

        /// <summary>
        /// Sends the bytes from _uploadedFileStream along with the old and new names, the saved
        /// template's id and the current vessel user's id; only a true result shows a message.
        /// </summary>
        private async Task UploadFile(string oldFileName,string newFileName,string identifier, CancellationToken token)
        {
            CrewDocumentDetailsRequestDTO crewDocumentRequest = new CrewDocumentDetailsRequestDTO
            {
                OldFileName = oldFileName,
                NewFileName = newFileName,
                ByteStream = _uploadedFileStream,
                Identifier = identifier,
                UserId = VMService.ModuleService.VesselUserDetail.UsrId
            };

            var result = false;
            try
            {
                AddIsBusy();
                result = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCrewTemplate(crewDocumentRequest, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Template uploaded successfully");
            }
        }
        #endregion

        #region Refresh Method
        /// <summary>
        /// Works only for a CrewFormTemplateSummaryViewModel with a non-blank CftId; any other
        /// parameter skips the load but still reaches base.Refresh. The email list is loaded before
        /// the details, both with the same cancellation token.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            
            var templateDetails = parameter as CrewFormTemplateSummaryViewModel;
            if (templateDetails != null && !string.IsNullOrWhiteSpace(templateDetails.CftId))
            {
                _onSaveRefresh = templateDetails.OnSaveRefresh;
                var token = GetCurrentCancellationToken();

                await LoadDropDownList(token);
                await GetTemplateDetails(templateDetails.CftId, token);
                if (TemplateDetails != null)
                {
                    // Edits to the loaded details re-evaluate the command states through
                    // TemplateDetails_PropertyChanged.
                    TemplateDetails.PropertyChanged += TemplateDetails_PropertyChanged;
                    TemplateDetails.SetStartMarkDirty();
                }
            }
            base.Refresh(parameter);
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// The handler is detached before the details are cleaned up and dropped, so the released
        /// object no longer calls back into this view model.
        /// </summary>
        public override void Cleanup()
        {
            if (TemplateDetails != null)
            {
                TemplateDetails.PropertyChanged -= TemplateDetails_PropertyChanged;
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
            _cancelCommand = null;
            _browseCommand = null;
            _downloadCommand = null;
            _uploadedFileStream = null;
            base.Cleanup();
        }
        #endregion
    }
}
