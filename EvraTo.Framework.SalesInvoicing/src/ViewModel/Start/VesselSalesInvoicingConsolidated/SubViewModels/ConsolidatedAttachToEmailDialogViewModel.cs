/*
 * Drives a dialog that emails a set of consolidated sales invoice documents: the caller's
 * parameter dictionary supplies the document ids and, optionally, a customer company whose email
 * becomes the first To address. Typed To or Cc text is trimmed, checked against one
 * case-insensitive email regex and moved into ToRecipients or CcRecipients. CachedEmailList
 * records every added address so none appears twice across both lists. Each refresh ends by
 * loading the current user's email as the sender, and Send packs ids, recipients, subject, body
 * and sender into one accounts service request. A busy count raised around each service call
 * blocks closing.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Text.RegularExpressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.Custom.Security;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using EvraTo.Framework.Common.Model;
using EvraTo.Contracts.Custom.Accounts;
using System.Linq;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicingConsolidated.SubViewModels
{
    public class ConsolidatedAttachToEmailDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Document ids from the "DocumentList" parameter entry; starts empty and is sent as-is in
        /// the request.
        /// </summary>
        List<string> _documentIds;
        /// <summary>
        /// Every address currently in either recipient list. Entries are removed when an address
        /// leaves ToRecipients or CcRecipients, so a removed address can be added again.
        /// </summary>
        ObservableCollection<string> _cachedEmailList;
        ObservableCollection<string> _toRecepients;
        ObservableCollection<string> _ccRecipients;
        string _subject;
        string _toSearchText;
        string _ccSearchText;
        string _emailBody;
        bool _showCompaniesDiffNote;
        bool _showCompaniesEmailMissingNote;
        /// <summary>
        /// Built once from the configured email pattern and used for typed addresses, the
        /// validation rules, CanSend and the sender's address.
        /// </summary>
        Regex _emailRegex = new Regex(EnumsHelper.GetKeyValue(RegexType.EmailRegex), RegexOptions.IgnoreCase);
        /// <summary>
        /// Sender address filled by GetUserEmail; it stays null if the user or their details could
        /// not be loaded, and Send then stops with an alert.
        /// </summary>
        string _userEmailId;

        public ObservableCollection<string> CachedEmailList
        {
            get
            {
                return _cachedEmailList;
            }
            set
            {
                Set(() => CachedEmailList, ref _cachedEmailList, value);
            }
        }

        public ObservableCollection<string> ToRecipients
        {
            get
            {
                return _toRecepients;
            }
            set
            {
                Set(() => ToRecipients, ref _toRecepients, value);
            }
        }

        public ObservableCollection<string> CcRecipients
        {
            get
            {
                return _ccRecipients;
            }
            set
            {
                Set(() => CcRecipients, ref _ccRecipients, value);
            }
        }

        public string Subject
        {
            get
            {
                return _subject;
            }
            set
            {
                Set(() => Subject, ref _subject, value);
            }
        }

        public string ToSearchText
        {
            get
            {
                return _toSearchText;
            }
            set
            {
                Set(() => ToSearchText, ref _toSearchText, value);
                // Clearing the text drops the To validation rule so an earlier "invalid" message
                // does not linger on an empty box.
                if (string.IsNullOrWhiteSpace(value))
                {
                    ValidationRules.Remove(nameof(ToSearchText));
                }
                // Re-runs validation and refreshes SendCommand, because CanSend depends on this
                // text.
                RaiseCommandChanges();
            }
        }

        public string CcSearchText
        {
            get
            {
                return _ccSearchText;
            }
            set
            {
                Set(() => CcSearchText, ref _ccSearchText, value);
                // Unlike ToSearchText, no command refresh follows here, because CanSend does not
                // read the Cc text.
                if (string.IsNullOrWhiteSpace(value))
                {
                    ValidationRules.Remove(nameof(CcSearchText));
                }
            }
        }

        public string EmailBody
        {
            get
            {
                return _emailBody;
            }
            set
            {
                Set(() => EmailBody, ref _emailBody, value);
            }
        }

        public bool ShowCompaniesDiffNote
        {
            get
            {
                return _showCompaniesDiffNote;
            }
            set
            {
                Set(() => ShowCompaniesDiffNote, ref _showCompaniesDiffNote, value);
            }
        }

        public bool ShowCompaniesEmailMissingNote
        {
            get
            {
                return _showCompaniesEmailMissingNote;
            }
            set
            {
                Set(() => ShowCompaniesEmailMissingNote, ref _showCompaniesEmailMissingNote, value);
            }
        }

        #region Commands

        RelayCommand _toItemAddedCommand;
        public RelayCommand ToItemAddedCommand
        {
            get
            {
                // Created on first access; Cleanup nulls the field, so a later access would build
                // a new command.
                return _toItemAddedCommand ?? (_toItemAddedCommand = new RelayCommand(AddToSearchTextToToRecipients));
            }
        }

        RelayCommand _ccItemAddedCommand;
        public RelayCommand CcItemAddedCommand
        {
            get
            {
                return _ccItemAddedCommand ?? (_ccItemAddedCommand = new RelayCommand(AddCcSearchTextToCcRecipients));
            }
        }

        RelayCommand _sendCommand;
        public RelayCommand SendCommand
        {
            get
            {
                // RaiseCommandChanges refreshes this command's enabled state whenever ToSearchText
                // or ToRecipients changes.
                return _sendCommand ?? (_sendCommand = new RelayCommand(Send, CanSend));
            }
        }
        #endregion

        public ConsolidatedAttachToEmailDialogViewModel()
            : base("Attach To Email", "Attach To Email", null)
        {
        }

        /// <summary>
        /// Validation runs before the CanExecute refresh so the bound error state and the Send
        /// button update together.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            Validate();
            if (_sendCommand != null)
            {
                _sendCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Keeps the dialog open while any service call holds the busy count.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy;
        }

        /// <summary>
        /// Loads the session user and then that user's email. A cancelled lookup leaves user null
        /// and skips the email step, so _userEmailId stays unset.
        /// </summary>
        private async Task GetCurrentUser()
        {
            AddIsBusy();
            User user = null;
            try
            {
                user = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (user != null)
            {
                await GetUserEmail(user.UserId);
            }
        }

        /// <summary>
        /// Starts from a freshly created cancellation token; cancellation is swallowed and leaves
        /// _userEmailId unchanged.
        /// </summary>
        private async Task GetUserEmail(string usrId)
        {
            AddIsBusy();
            UserDetailMain user = null;
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                user = await VMService.DataService.SSSharedAPI.GetUserDetailById(usrId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (user != null)
            {
                _userEmailId = user.EmailId;
            }
        }

        /// <summary>
        /// Subject and body start from the global FinanceVSIEmailSubject and FinanceVSIEmailBody
        /// settings. The collections are created here, before any Refresh, because the add methods
        /// and the handlers below use them.
        /// </summary>
        protected override void Initialise()
        {
            Subject = VMService.ModuleService.GlobalSettings.FinanceVSIEmailSubject;
            EmailBody = VMService.ModuleService.GlobalSettings.FinanceVSIEmailBody;
            _documentIds = new List<string>();
            CachedEmailList = new ObservableCollection<string>();
            ToRecipients = new ObservableCollection<string>();
            CcRecipients = new ObservableCollection<string>();
            // Removing a To address frees it in the cache and re-evaluates CanSend, since an empty
            // To list with blank text disables sending.
            ToRecipients.CollectionChanged += (sender, e) => { RemoveFromCachedEmailList(e); RaiseCommandChanges(); };
            // Cc changes only update the cache; they do not affect CanSend.
            CcRecipients.CollectionChanged += (sender, e) => RemoveFromCachedEmailList(e);
        }

        /// <summary>
        /// Only removed or replaced items carry OldItems. A plain Add leaves the cache alone
        /// because the add methods have already cached the address.
        /// </summary>
        private void RemoveFromCachedEmailList(NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null && CachedEmailList != null)
            {
                foreach (string item in e.OldItems)
                {
                    CachedEmailList.Remove(item);
                }
            }
        }

        /// <summary>
        /// Expects a Dictionary&lt;string, object&gt;; a non-null parameter of another type makes
        /// inputparameter null and the key lookup throw.
        /// </summary>
        protected async override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> inputparameter = parameter as Dictionary<string, object>;
                if (inputparameter.ContainsKey("DocumentList"))
                {
                    _documentIds = (inputparameter["DocumentList"] as List<string>);
                }

                // The company entry has three outcomes: a blank id shows the different-companies
                // note, an id with no email shows the missing-email note, and otherwise the email
                // goes through the same add path as typed text.
                if (inputparameter.ContainsKey("CustomerCompanyId"))
                {
                    var companyId = inputparameter["CustomerCompanyId"] as string;
                    if (!string.IsNullOrWhiteSpace(companyId))
                    {
                        var cmpEmail = await GetCompanyEmailAddress(companyId);
                        if (!string.IsNullOrWhiteSpace(cmpEmail))
                        {
                            ToSearchText = cmpEmail;
                            AddToSearchTextToToRecipients();
                        }
                        else
                            ShowCompaniesEmailMissingNote = true;
                    }
                    else
                        ShowCompaniesDiffNote = true;

                }
            }

            // Runs whether or not a parameter was given, so the sender address is requested on
            // every refresh.
            await GetCurrentUser();
        }

        /// <summary>
        /// Returns string.Empty when the call is cancelled, which Refresh treats as a missing
        /// company email.
        /// </summary>
        private async Task<string> GetCompanyEmailAddress(string companyId)
        {
            var cmpEmail = string.Empty;
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                cmpEmail = await VMService.DataService.AccountsServiceCoreAPI.GetCompanyEmailByCmpId(companyId, token);

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            return cmpEmail;
        }

        /// <summary>
        /// Registers the To rule, then removes it again if validation passes. The rule therefore
        /// stays only while the text is invalid, and its message shows.
        /// </summary>
        private void AddToSearchTextToToRecipients()
        {
            AddToRecipientsValidations();
            if (Validate())
            {
                ValidationRules.Remove(nameof(ToSearchText));
            }
            if (!string.IsNullOrWhiteSpace(ToSearchText))
            {
                var email = ToSearchText.Trim();
                if (_emailRegex.IsMatch(email) && !CachedEmailList.Contains(email) && CachedEmailList != null)
                {
                    if (ToRecipients == null)
                    {
                        ToRecipients = new ObservableCollection<string>();
                    }
                    ToRecipients.Add(email);
                    // Clearing the box through the setter also drops the validation rule and
                    // refreshes SendCommand.
                    ToSearchText = null;
                    CachedEmailList.Add(email);
                }
            }
        }

        /// <summary>
        /// Same flow as the To path, applied to CcSearchText and CcRecipients and sharing the one
        /// cache.
        /// </summary>
        private void AddCcSearchTextToCcRecipients()
        {
            AddCcRecipientsValidations();
            if (Validate())
            {
                ValidationRules.Remove(nameof(CcSearchText));
            }
            if (!string.IsNullOrWhiteSpace(CcSearchText))
            {
                var email = CcSearchText.Trim();
                if (_emailRegex.IsMatch(email) && !CachedEmailList.Contains(email) && CachedEmailList != null)
                {
                    if (CcRecipients == null)
                    {
                        CcRecipients = new ObservableCollection<string>();
                    }
                    CcRecipients.Add(email);
                    CcSearchText = null;
                    CachedEmailList.Add(email);
                }
            }
        }
        /// <summary>
        /// A blank sender address and one failing the regex each raise their own alert and return
        /// false.
        /// </summary>
        private bool ValidateSendersEmail()
        {
            bool result = true;
            if (string.IsNullOrWhiteSpace(_userEmailId))
            {
                VMService.DialogService.Alert("Sender’s email address not found.");
                result = false;
            }
            else if (!string.IsNullOrEmpty(_userEmailId) && !_emailRegex.IsMatch(_userEmailId))
            {
                VMService.DialogService.Alert("Sender’s email address is invalid.");
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Adds the rule at most once. The rule returns an error only for non-empty text that fails
        /// the regex, so empty text counts as valid.
        /// </summary>
        private void AddToRecipientsValidations()
        {
            if (!ValidationRules.ContainsKey(nameof(ToSearchText)))
            {
                ValidationRules.Add(nameof(ToSearchText), new Func<string>(() =>
                {
                    if (!string.IsNullOrEmpty(ToSearchText) && !_emailRegex.IsMatch(ToSearchText))
                    {
                        return "Entered email address is invalid.";
                    }
                    return null;
                }));
            }
        }

        private void AddCcRecipientsValidations()
        {
            if (!ValidationRules.ContainsKey(nameof(CcSearchText)))
            {
                ValidationRules.Add(nameof(CcSearchText), new Func<string>(() =>
                {
                    if (!string.IsNullOrEmpty(CcSearchText) && !_emailRegex.IsMatch(CcSearchText))
                    {
                        return "Entered email address is invalid.";
                    }
                    return null;
                }));
            }
        }

        /// <summary>
        /// Sending is allowed when the To box holds text matching the regex, or when the box is
        /// blank and at least one To recipient exists. With blank text and one recipient it returns
        /// true; with "abc" typed it returns false even if recipients exist.
        /// </summary>
        private bool CanSend()
        {
            return ((!String.IsNullOrWhiteSpace(ToSearchText) && (_emailRegex.IsMatch(ToSearchText))) || ((string.IsNullOrWhiteSpace(ToSearchText)) && ((ToRecipients) != null && ToRecipients.Any())));
        }

        /// <summary>
        /// Any valid text still in the To box is added first, because CanSend lets the user send
        /// with an address typed but not yet added.
        /// </summary>
        public async void Send()
        {
            if (Validate() && ValidateSendersEmail())
            {
                AddToSearchTextToToRecipients();
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                SalesInvoicingEmailRequest request = new SalesInvoicingEmailRequest();
                request.DocumentIds = _documentIds;
                request.ToRecipients = ToRecipients.ToList();
                request.CcRecipients = CcRecipients.ToList();
                request.Subject = Subject;
                request.EmailBody = EmailBody;
                request.FromEmailAddress = _userEmailId;
                AddIsBusy();
                string result = string.Empty;
                try
                {
                    result= await VMService.DataService.AccountsServiceCoreAPI.VesselSalesInvoicingAttachToEmail(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // A blank result, including one after cancellation, counts as failure: an error
                // alert shows and the dialog stays open for another try.
                if (!string.IsNullOrWhiteSpace(result))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Vessel Sales Invoice Attach to Email request sent successfully.");
                    CloseAfterSave();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Vessel Sales Invoice Attach to Email request failed.");
                    return;
                }
            }
        }

        /// <summary>
        /// The collections are cleared before being dropped, and the backing fields are nulled
        /// directly, bypassing the property setters.
        /// </summary>
        public override void Cleanup()
        {
            if (_documentIds != null)
            {
                _documentIds.Clear();
                _documentIds = null;
            }

            if (_toRecepients != null)
            {
                _toRecepients.Clear();
                _toRecepients = null;
            }

            if (_ccRecipients != null)
            {
                _ccRecipients.Clear();
                _ccRecipients = null;
            }

            if (_cachedEmailList != null)
            {
                _cachedEmailList.Clear();
                _cachedEmailList = null;
            }

            _toItemAddedCommand = null;
            _ccItemAddedCommand = null;
            _sendCommand = null;
            base.Cleanup();
        }
    }
}
