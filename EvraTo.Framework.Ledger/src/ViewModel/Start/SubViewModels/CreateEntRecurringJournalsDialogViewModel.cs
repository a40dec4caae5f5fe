/*
 * Lets the user schedule repeated copies of an existing ledger voucher. RefreshAsync takes the
 * voucher, reads its cut-off and threshold dates and whether it is a reversing journal, and loads
 * schedule types and allowed upload extensions in parallel. The view command validates the
 * schedule type and first date, then AddJournals builds one dated row per occurrence, stepping by
 * the schedule's month frequency. The user can attach an optional file, which is picked through a
 * filtered file dialog, size-checked and previewed. The create command uploads that file, then
 * sends the source voucher number and the row dates to the finance service.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Interface;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;

namespace EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels
{
    public class CreateEntRecurringJournalsDialogViewModel : BaseNavigationViewModel
    {
        #region Private Members

        /// <summary>
        /// The voucher being repeated. It supplies the company id, voucher number, date limits and
        /// reversing flag, and Cleanup cleans it up as an owned object.
        /// </summary>
        private LedgerViewModel _existingVoucher;

        /// <summary>
        /// Holds the generated rows. AddJournals refills it, and the create command is enabled only
        /// while it has items.
        /// </summary>
        private EntRecurringJournalsCollectionViewModel _recurringJournalsList;
        private DateTime? _firstDate;
        private int _occurences;
        private bool _isCopyExistingDoc;
        private string _uploadAdditionalFileName;
        private RelayCommand _viewCommand;
        private RelayCommand _createCommand;
        private List<GLVouchersScheduleDetailsResponse> _gLVoucherScheduleTypes;
        private GLVouchersScheduleDetailsResponse _selectedScheduleType;
        /// <summary>
        /// Lower and upper bounds for FirstDate, copied from the voucher in RefreshAsync. Either
        /// may be null, and the FirstDate rule picks its message by which of them are set.
        /// </summary>
        private DateTime? _ledgerCutOffDate;
        private DateTime? _thresholdDate;
        private RelayCommand _openFileCommand;
        /// <summary>
        /// Set when the voucher type contains "Reversing". It forces each generated date onto a
        /// month's last day and adds an end-of-month validation rule.
        /// </summary>
        private bool _isReversingJournal;

        /// <summary>
        /// Allowed upload extensions, with display names and a per-extension maximum size in bytes.
        /// They build the file filter and size limit, and the upload call receives them.
        /// </summary>
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;

        #endregion Private Members

        #region Public Properties

        public LedgerViewModel ExistingVoucher
        {
            get { return _existingVoucher; }
            set
            {
                if (Set(() => ExistingVoucher, ref _existingVoucher, value))
                {
                }
            }
        }

        public EntRecurringJournalsCollectionViewModel RecurringJournalsList
        {
            get { return _recurringJournalsList; }
            set
            {
                if (Set(() => RecurringJournalsList, ref _recurringJournalsList, value))
                {
                }
            }
        }

        public DateTime? FirstDate
        {
            get { return _firstDate; }
            set
            {
                if (Set(() => FirstDate, ref _firstDate, value))
                {
                }
            }
        }

        public int Occurences
        {
            get { return _occurences; }
            set
            {
                if (Set(() => Occurences, ref _occurences, value))
                {
                }
            }
        }

        public bool IsCopyExistingDoc
        {
            get { return _isCopyExistingDoc; }
            set
            {
                if (Set(() => IsCopyExistingDoc, ref _isCopyExistingDoc, value))
                {
                }
            }
        }

        public string UploadAdditionalFileName
        {
            get { return _uploadAdditionalFileName; }
            set
            {
                if (Set(() => UploadAdditionalFileName, ref _uploadAdditionalFileName, value))
                {
                    // Only a non-blank name opens the preview. Clearing the name after a rejection
                    // or a preview cancel does not reopen it.
                    if (!string.IsNullOrWhiteSpace(value))
                        OnUploadFileNameChanged();

                    // Every actual change, clearing included, marks the dialog dirty.
                    AddIsDirty();
                }
            }
        }

        public RelayCommand ViewCommand
        {
            get
            {
                return _viewCommand ?? (_viewCommand = new RelayCommand(ViewRecurringJournals));
            }
        }

        public RelayCommand CreateCommand
        {
            get
            {
                // Created lazily with CanCreateRecurringJournals as its guard. AddJournals raises
                // CanExecuteChanged on this same instance once rows exist.
                return _createCommand ?? (_createCommand = new RelayCommand(CreateRecurringJournals, CanCreateRecurringJournals));
            }
        }

        public List<GLVouchersScheduleDetailsResponse> GLVoucherScheduleTypes
        {
            get { return _gLVoucherScheduleTypes; }
            set
            {
                if (Set(() => GLVoucherScheduleTypes, ref _gLVoucherScheduleTypes, value))
                {
                }
            }
        }

        public GLVouchersScheduleDetailsResponse SelectedScheduleType
        {
            get { return _selectedScheduleType; }
            set
            {
                if (Set(() => SelectedScheduleType, ref _selectedScheduleType, value))
                {
                }
            }
        }

        public RelayCommand OpenFileCommand
        {
            get { return _openFileCommand ?? (_openFileCommand = new RelayCommand(OpenFile)); }
        }

        private ProgressIndicator _progress;
        public ProgressIndicator ProgressIndicator
        {
            get { return _progress; }
            set
            {
                if (Set(() => ProgressIndicator, ref _progress, value))
                {
                }
            }
        }

        #endregion Public Properties

        #region Constructors

        public CreateEntRecurringJournalsDialogViewModel()
            : base("Create Recurring Journal", "Create Recurring Journal")
        {
        }

        #endregion Constructors

        #region Protected Methods

        /// <summary>
        /// Sets the defaults: the first date is today and there is one occurrence. RefreshAsync may
        /// move the date to month end for reversing journals.
        /// </summary>
        protected override void Initialise()
        {
            RecurringJournalsList = new EntRecurringJournalsCollectionViewModel(this.NavigationContext);
            FirstDate = DateTime.Today;
            Occurences = 1;
            AddValidations();

            base.Initialise();
        }

        private void AddValidations()
        {
            // Each rule returns an error message, or an empty string when the property is valid.
            ValidationRules.Add(nameof(SelectedScheduleType), () =>
            {
                if (SelectedScheduleType == null)
                {
                    return "Schedule Type is mandatory.";
                }

                return string.Empty;
            });

            ValidationRules.Add(nameof(FirstDate), () =>
            {
                if (FirstDate == null)
                {
                    return "First date is mandatory.";
                }

                // The bounds are inclusive, so a date equal to either bound passes. With both
                // bounds set, one message covers both sides. With only one set, only that side is
                // checked, and with neither set, any date passes this part.
                if (_thresholdDate != null && _ledgerCutOffDate != null && (FirstDate < _ledgerCutOffDate || FirstDate > _thresholdDate))
                {
                    return "First date should be between Ledger Cut off date and Threshold date.";
                }
                if (_thresholdDate != null && _ledgerCutOffDate == null && FirstDate > _thresholdDate)
                {
                    return "First date should be less than Threshold date.";
                }
                if (_thresholdDate == null && _ledgerCutOffDate != null && FirstDate < _ledgerCutOffDate)
                {
                    return "First date should be greater than Ledger Cut off date.";
                }

                // The day must equal the month's length. For example, day 30 passes in a 30-day
                // month but fails in a 31-day month.
                if (_isReversingJournal && FirstDate.Value.Day != DateTime.DaysInMonth(FirstDate.Value.Year, FirstDate.Value.Month))
                {
                    return "First date has to be end of the month.";
                }

                return string.Empty;
            });
        }

        public override async Task RefreshAsync(object parameter)
        {
            // A parameter that is not a LedgerViewModel leaves ExistingVoucher null, and the date
            // limits and reversing flag stay as they were.
            ExistingVoucher = parameter as LedgerViewModel;

            if (ExistingVoucher != null)
            {
                if (ExistingVoucher.VoucherType.Contains("Reversing"))
                {
                    _isReversingJournal = true;
                    // The last day of the current month, so the default date meets the
                    // end-of-month rule.
                    FirstDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month));
                }

                _thresholdDate = ExistingVoucher.LedgerThreshHoldDays;
                _ledgerCutOffDate = ExistingVoucher.Entity?.AccoutingCompanyDetails?.CoyGeneralLedgerCutoffDate;
            }

            // Cancels any earlier load before creating the token for this one.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            // Both lookups run at the same time, and Refresh runs only after both finish. Each
            // task swallows OperationCanceledException, so Refresh still runs after a cancelled
            // load.
            await Task.WhenAll(GetGLVoucherScheduleTypes(token), GetAllowedExtension(token));

            Refresh(parameter);
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Generates rows only when the schedule type and first date pass validation. If rows
        /// already exist, it asks first, because AddJournals discards them, and proceeds only on a
        /// returned true.
        /// </summary>
        private void ViewRecurringJournals()
        {
            if (Validate())
            {
                if (RecurringJournalsList.Any())
                {
                    DialogParameters dialogParameters = new DialogParameters
                    {
                        Content = "Existing data will get cleared. Do you want to proceed?",
                        CancelButtonContent = "No",
                        OkButtonContent = "Yes",
                        Closed = returnValue =>
                        {
                            if ((returnValue != null) && (bool)returnValue)
                            {
                                AddJournals();
                            }
                        }
                    };
                    VMService.DialogService.Confirm(dialogParameters);
                }
                else
                {
                    AddJournals();
                }
            }
        }

        /// <summary>
        /// Relies on FirstDate and SelectedScheduleType being non-null, which ViewRecurringJournals
        /// ensures through Validate before calling it.
        /// </summary>
        public void AddJournals()
        {
            AddIsBusy();

            // Old rows are cleaned up before the frequency is checked, so an invalid schedule
            // leaves the list empty.
            if (RecurringJournalsList.Any())
                RecurringJournalsList.Cleanup();

            List<LedgerVoucherViewModel> lstvoucher = new List<LedgerVoucherViewModel>();
            DateTime tempDate = FirstDate.Value;
            // A missing frequency counts as zero and leads to the alert below.
            int frequency = SelectedScheduleType.ScheduleMonthFrequency.HasValue ? SelectedScheduleType.ScheduleMonthFrequency.Value : 0;
            if (frequency > 0)
            {
                // Example: with frequency 3 and three occurrences, serials 1, 2 and 3 fall on the
                // first date, then 3 and 6 months later. AddMonths clamps to the month's length,
                // so a 31st stepped monthly lands on the 28th or 29th in February and keeps that
                // day afterwards. Reversing rows replace the day with the month's last day each
                // time. Zero occurrences give no rows.
                for (int i = 0; i < Occurences; i++)
                {
                    lstvoucher.Add(new LedgerVoucherViewModel(new LedgerVoucher { SerialNo = i + 1, TransactionDate = !_isReversingJournal ? new DateTime(tempDate.Year, tempDate.Month, tempDate.Day) : new DateTime(tempDate.Year, tempDate.Month, DateTime.DaysInMonth(tempDate.Year, tempDate.Month)) }
                                                             , this.NavigationContext
                                                             , _ledgerCutOffDate
                                                             , _thresholdDate
                                                             , _isReversingJournal));
                    tempDate = tempDate.AddMonths(frequency);
                }

                RecurringJournalsList.AddRange(lstvoucher);

                // The command field stays null until CreateCommand is first read. When it exists,
                // this refreshes the button now that rows exist.
                if (_createCommand != null)
                    _createCommand.RaiseCanExecuteChanged();
            }
            else
                VMService.DialogService.AlertOnUI(MessageType.Alert, "Selected schedule type has Invalid monthly frequency!");

            RemoveIsBusy();
        }

        private bool CanCreateRecurringJournals()
        {
            return RecurringJournalsList != null && RecurringJournalsList.Any();
        }

        /// <summary>
        /// Validates every row with &amp;=, which keeps looping past the first failure so all rows
        /// show their errors. It then uploads the optional attachment and posts the company id,
        /// copy flag, source voucher number and each row's transaction date.
        /// </summary>
        private async void CreateRecurringJournals()
        {
            bool isValid = true;
            foreach (var journal in RecurringJournalsList)
            {
                isValid &= journal.Validate();
            }

            if (isValid)
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();

                String result = null;
                CreateEntRecurringJournalsRequest recurringJournalsRequest = new CreateEntRecurringJournalsRequest();

                try
                {
                    if (!String.IsNullOrWhiteSpace(UploadAdditionalFileName))
                    { recurringJournalsRequest.AdditionalDocumentId = await UploadFileAsync(token); }

                    recurringJournalsRequest.CoyId = ExistingVoucher.AccountingCompanyID;
                    recurringJournalsRequest.IsCopyExistingDoc = IsCopyExistingDoc;
                    recurringJournalsRequest.ExistingVoucherNo = ExistingVoucher.Entity.VoucherNo;
                    recurringJournalsRequest.NewVouchersDate = new List<DateTime>(RecurringJournalsList.Select(x => x.TransactionDate.Value).ToList());

                    // The reply is only tested for being blank: any non-blank string counts as
                    // success.
                    result = await VMService.DataService.SSFinanceAPI.CreateEntRecurringJournals(recurringJournalsRequest, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // A cancellation leaves result null and so reports failure. The dialog closes in
                // both cases.
                if (!String.IsNullOrWhiteSpace(result))
                { VMService.DialogService.AlertOnUI(MessageType.Info, "Process of creating Recurring journals has started."); }
                else
                { VMService.DialogService.AlertOnUI(MessageType.Alert, "Creating Recurring journals has failed!"); }

                CloseAfterSave();
            }
        }

        private void OpenFile()
        {
            OpenFileWithDrag(false);
        }

        private void OpenFileWithDrag(bool isDrag)
        {
            // Shows the file dialog with the extension filter, and ConfirmUpload receives the
            // user's choice.
            FileDialogParameters dialogParameters = GetFileDialogParameters();
            VMService.DialogService.OpenFileDialog(dialogParameters, ConfirmUpload);
        }

        private FileDialogParameters GetFileDialogParameters()
        {
            // With no extension list loaded, the filter stays empty and the index stays 0.
            string fileTypeFilter = string.Empty;
            string filterExtenstion = string.Empty;
            int filterIndex = 0;

            if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any())
            {
                // Example: entries PDF with .pdf and PNG with .png give "PDF|*.pdf|PNG|*.png|All
                // Files|*.pdf;*.png" after the trailing semicolon is trimmed.
                foreach (var c in _cloudEntityExtensionDetails)
                {
                    fileTypeFilter = fileTypeFilter + c.DetName + "|*" + c.DetExtension + "|";
                    filterExtenstion += "*" + c.DetExtension + ";";
                }

                fileTypeFilter = fileTypeFilter + "All Files|" + filterExtenstion;
                fileTypeFilter = fileTypeFilter.Trim(';');

                // The example splits into 6 parts, giving 3, the number of name-and-pattern pairs.
                // That index points at the last pair, All Files, when the index counts from one.
                filterIndex = (fileTypeFilter.Split('|').Length) / 2;
            }

            FileDialogParameters dialogParameters = new FileDialogParameters(true)
            {
                Filter = fileTypeFilter,
                Title = "Open",
                Multiselect = false,
                FilterIndex = filterIndex
            };

            return dialogParameters;
        }

        /// <summary>
        /// Each rejection path, and a cancelled dialog, resets the name to empty, which drops any
        /// file accepted earlier.
        /// </summary>
        private void ConfirmUpload(bool? confirm, FileDialogParameters parameters)
        {
            if (confirm == true)
            {
                if (parameters.ValidateSelectedFileForExtension() && parameters.ValidateSelectedFilesForExtension())
                {
                    string fileUsed = parameters.IsFileinUse();
                    if (string.IsNullOrWhiteSpace(fileUsed))
                    {
                        double maxFileSize = 10; // set default value to 10 MB

                        // Extensions match without regard to case. A listed extension's byte limit
                        // becomes megabytes, so 5242880 bytes gives 5 MB. Unlisted extensions keep
                        // the 10 MB default.
                        if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(parameters.FileName).Extension.ToLower()))
                        {
                            var item = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(parameters.FileName).Extension.ToLower());
                            maxFileSize = item.CteMaxUploadSize / 1048576.0;
                        }

                        double currentFileSize = new FileInfo(parameters.FileName).Length;
                        currentFileSize = currentFileSize / 1048576.0;

                        // The comparison is in megabytes, and a file exactly at the limit passes.
                        if (currentFileSize > maxFileSize)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Alert, string.Format("File '{0}' is greater than {1} MB!", parameters.FileName, Math.Round(maxFileSize, 2)) + Environment.NewLine);
                            UploadAdditionalFileName = "";
                        }
                        else if (currentFileSize <= 0)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Alert, "Cannot upload 0 byte file.");
                            UploadAdditionalFileName = "";
                        }
                        else
                        { UploadAdditionalFileName = parameters.FileName; }
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Alert, fileUsed);
                        UploadAdditionalFileName = "";
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Alert, "Cannot select file. Extension not valid.");
                    UploadAdditionalFileName = "";
                }
            }
            else
            {
                UploadAdditionalFileName = "";
            }
        }

        private void OnUploadFileNameChanged()
        {
            // Previews only the chosen file and allows no additions. Cancelling the preview runs
            // RejectDocumentAction, which clears the name.
            DocumentPreviewRequest request = new DocumentPreviewRequest()
            {
                Files = new List<string>() { UploadAdditionalFileName },
                CanAddNewFiles = false,
                CloseOnCancelAction = RejectDocumentAction,
            };

            VMService.ModuleNavigationService.Common.NavigateToDocumentPreviewView(this.NavigationContext, request);
        }

        private void RejectDocumentAction()
        {
            UploadAdditionalFileName = string.Empty;
        }

        /// <summary>
        /// Stores the allowed extensions for the filter, size checks and upload. On cancellation
        /// the field keeps its previous value, and while it is null the filter is empty and the 10
        /// MB default applies.
        /// </summary>
        private async Task GetAllowedExtension(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                _cloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("GLAS00000031", null, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Returns the stored document's identifier on success. Any other outcome shows an alert
        /// and returns null.
        /// </summary>
        private async Task<string> UploadFileAsync(CancellationToken token)
        {
            ApiCloudDocumentUploadResponse documentUploadResponse = new ApiCloudDocumentUploadResponse();

            // Creates the indicator only if none exists. It is removed after the call or when it
            // reports completion, whichever comes first. CleanupProgess checks for null, so the
            // second removal does nothing.
            CreateProgess();
            AddIsBusy();
            try
            {
                CloudEntityExtensionDetail extDetail = null;
                // extDetail stays null when the file's extension is not in the allowed list.
                if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(UploadAdditionalFileName).Extension.ToLower()))
                {
                    extDetail = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(UploadAdditionalFileName).Extension.ToLower());
                }

                CloudFileRequestNew request = new CloudFileRequestNew
                {
                    CoyId = ExistingVoucher.AccountingCompanyID
                };
                documentUploadResponse = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(request, null, UploadAdditionalFileName, Path.GetFileName(UploadAdditionalFileName), true, extDetail, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            CleanupProgess();

            if (documentUploadResponse != null && documentUploadResponse.OperationSuccess)
            { return documentUploadResponse.Identifier; }
            else
            { VMService.DialogService.AlertOnUI(MessageType.Info, "Could not save document."); }

            return null;
        }

        /// <summary>
        /// Subscribes once per new indicator, so ProgressComplete cannot call the handler twice for
        /// the same instance.
        /// </summary>
        private void CreateProgess()
        {
            if (ProgressIndicator == null)
            {
                ProgressIndicator = new ProgressIndicator();
                ProgressIndicator.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }
        private void CleanupProgess()
        {
            if (ProgressIndicator != null)
            {
                ProgressIndicator.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                ProgressIndicator = null;
            }
        }
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs e)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Fills the list that the schedule type selector binds to. On cancellation the previous
        /// list is kept.
        /// </summary>
        private async Task GetGLVoucherScheduleTypes(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                GLVoucherScheduleTypes = await VMService.DataService.SSFinanceAPI.GetGLVouchersScheduleDetails(token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Cleans up the voucher and rows as owned objects, empties the lookup lists, and drops the
        /// commands so their getters would build new ones. base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_existingVoucher != null)
            {
                _existingVoucher.Cleanup();
                _existingVoucher = null;
            }

            if (_recurringJournalsList != null)
            {
                _recurringJournalsList.Cleanup();
                _recurringJournalsList = null;
            }

            if (_gLVoucherScheduleTypes != null)
            {
                _gLVoucherScheduleTypes.Clear();
                _gLVoucherScheduleTypes = null;
            }

            if (_cloudEntityExtensionDetails != null)
            {
                _cloudEntityExtensionDetails.Clear();
                _cloudEntityExtensionDetails = null;
            }

            _selectedScheduleType = null;
            _createCommand = null;
            _viewCommand = null;
            _openFileCommand = null;

            base.Cleanup();
        }

        #endregion Private Methods
    }
}
