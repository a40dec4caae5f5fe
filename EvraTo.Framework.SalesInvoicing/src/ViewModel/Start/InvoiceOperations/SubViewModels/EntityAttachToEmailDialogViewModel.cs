using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Security;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
    /// <summary>
    /// EntityAttachToEmailDialogViewModel for  InvoiceOperations.
    /// </summary>  
    public class EntityAttachToEmailDialogViewModel : BaseNavigationViewModel
    {
        #region vars

        /// <summary>
        /// Private variable for interest header fields and stores the list of document ids.
        /// </summary>
        private List<string> _documentIds;

        /// <summary>
        /// Private variable for interest header fields and stores the list of email types in search dropdown.
        /// </summary>
        private ObservableCollection<string> _cachedEmailList;

        /// <summary>
        /// Private variable for interest header fields and stores the email list as saved in the database.
        /// </summary>
        private ObservableCollection<string> _toRecepients;

        /// <summary>
        /// Private variable for interest header fields and stores the cc recipients.
        /// </summary>
        private ObservableCollection<string> _ccRecipients;

        /// <summary>
        /// Private variable for interest header fields and stores the email subject.
        /// </summary>
        private string _subject;

        /// <summary>
        /// Private variable for interest header fields and stores the to search text.
        /// </summary>
        private string _toSearchText;

        /// <summary>
        /// Private variable for interest header fields and stores the cc search text.
        /// </summary>
        private string _ccSearchText;

        /// <summary>
        /// Private variable for interest header fields and stores the message. 
        /// </summary>
        private string _emailBody;

        /// <summary>
        /// Private variable for interest header fields and stores the boolean to display the company warning note.
        /// </summary>
        private bool _showCompaniesDiffNote = false;

        /// <summary>
        /// Private variable to hold sender's email id.
        /// </summary>
        private string _userEmailId;

        /// <summary>
        /// Private variable for issue sales invoice batch request.
        /// </summary>
        private IssueSalesInvoiceBatchRequest _issueRequest;

        /// <summary>
        /// Private variable to hold the email template.
        /// </summary>
        private EmailTemplateDetail _emailTemplate;

        /// <summary>
        /// Private variable for adding to block email adresses which is not required.
        /// </summary>
        private RelayCommand _toItemAddedCommand;

        /// <summary>
        /// Private variable for adding cc block email adresses which is not required.
        /// </summary>
        private RelayCommand _ccItemAddedCommand;

        /// <summary>
        /// Private variable for send command for sending the email to address.
        /// </summary>
        private RelayCommand _sendCommand;
        #endregion

        #region properties

        /// <summary>
        /// Property for cached emails.
        /// </summary>
        public ObservableCollection<string> CachedEmailList
        {
            get { return _cachedEmailList; }
            set { Set(() => CachedEmailList, ref _cachedEmailList, value); }
        }

        /// <summary>
        /// Property for to recipients.
        /// </summary>
        public ObservableCollection<string> ToRecipients
        {
            get { return _toRecepients; }
            set { Set(() => ToRecipients, ref _toRecepients, value); }
        }

        /// <summary>
        /// Property for cc recipients.
        /// </summary>
        public ObservableCollection<string> CcRecipients
        {
            get { return _ccRecipients; }
            set { Set(() => CcRecipients, ref _ccRecipients, value); }
        }

        /// <summary>
        /// Property for email subject.
        /// </summary>
        public string Subject
        {
            get { return _subject; }
            set
            {
                if (Set(() => Subject, ref _subject, value))
                {
                    if (!IsDirty)
                    {
                        AddIsDirty();
                    }
                }
            }
        }

        /// <summary>
        /// Property for to search text.
        /// </summary>
        public string ToSearchText
        {
            get { return _toSearchText; }
            set
            {
                if (Set(() => ToSearchText, ref _toSearchText, value))
                {
                    if (!IsDirty)
                    {
                        AddIsDirty();
                    }
                    //Need to remove validation message while updating the search preference
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        // Clearing the box removes the rule, so an error for an abandoned entry
                        // does not keep Validate failing and block Send.
                        ValidationRules.Remove(ObservableObject.GetPropertyName(() => ToSearchText));
                    }
                    
                }
                // This runs even when the value is unchanged, so Validate and the Send can-execute
                // state refresh on every assignment from the view.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Property for cc search text.
        /// </summary>
        public string CcSearchText
        {
            get { return _ccSearchText; }
            set
            {
                if (Set(() => CcSearchText, ref _ccSearchText, value))
                {
                    if (!IsDirty)
                    {
                        AddIsDirty();
                    }
                    //Need to remove validation message while updating the search preference
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        ValidationRules.Remove(ObservableObject.GetPropertyName(() => CcSearchText));
                    }                    
                }
            }
        }

        /// <summary>
        /// Property for message to be sent in email body.
        /// </summary>
        public string EmailBody
        {
            get { return _emailBody; }
            set
            {
                if (Set(() => EmailBody, ref _emailBody, value))
                {
                    if (!IsDirty)
                    {
                        AddIsDirty();
                    }
                }
            }
        }

        /// <summary>
        /// Property for display of mutliple selected companies note.
        /// </summary>
        public bool ShowCompaniesDiffNote
        {
            get { return _showCompaniesDiffNote; }
            set { Set(() => ShowCompaniesDiffNote, ref _showCompaniesDiffNote, value); }
        }

        #endregion

        #region commands

        /// <summary>
        /// Command for adding a block email addresses.
        /// </summary>
        public RelayCommand ToItemAddedCommand
        {
            get { return _toItemAddedCommand ?? (_toItemAddedCommand = new RelayCommand(AddToSearchTextToToRecipients)); }
        }

        /// <summary>
        /// Command for adding a block cc email addresses.
        /// </summary>
        public RelayCommand CcItemAddedCommand
        {
            get { return _ccItemAddedCommand ?? (_ccItemAddedCommand = new RelayCommand(AddCcSearchTextToCcRecipients)); }
        }

        /// <summary>
        /// Command for sending emails.
        /// </summary>
        public RelayCommand SendCommand
        {
            get { return _sendCommand ?? (_sendCommand = new RelayCommand(Send, CanSend)); }
        }

        #endregion

        #region Members -----------------

        //Variable to validate the email field.
        private readonly Regex _emailRegex = new Regex(EnumsHelper.GetKeyValue(RegexType.EmailRegex),
            RegexOptions.IgnoreCase);
        #endregion

        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public EntityAttachToEmailDialogViewModel() : base("Attach To Email", "Attach To Email", null)
        {
            // The sample data is only set at design time. At run time the collections come from
            // Initialise, which is not called here.
            if (IsInDesignMode)
            {
                Initialise();

                CachedEmailList = new ObservableCollection<string>();

                ToRecipients = new ObservableCollection<string>
                {
                    "to.recipient@mail.example"
                };

                CcRecipients = new ObservableCollection<string>
                {
                    "cc.recipient@mail.example"
                };

                Subject = "Issued Invoices - GLW";
                EmailBody = "Please find issued invoices as on 4th feb 2020 for coy MK01";
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Method to raise changes when command changes
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Validate runs before CanExecute is raised, so the view shows current errors at the
            // same time the Send button state updates.
            Validate();

            if (_sendCommand != null)
            {
                _sendCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Method to check if the window can be closed or not
        /// </summary>
        /// <returns>Returns a boolean defining if window can close or not</returns>
        public override bool CanClose()
        {            
            // Closing is blocked while any service call holds the busy count, because the
            // Add/RemoveIsBusy pairs wrap every awaited call here.
            return !IsBusy;
        }

        #endregion

        #region methods

        /// <summary>
        /// The sender address is resolved in two steps, session user first and then user detail,
        /// and only stored when both succeed. If either returns null or is cancelled, _userEmailId
        /// stays null and ValidateSendersEmail blocks sending.
        /// </summary>
        private async Task GetCurrentUser()
        {
            AddIsBusy();

            User user = null;
            // Each call releases the previous shared cancellation token, so starting one lookup
            // cancels whatever call was still using the earlier token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                user = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            finally
            {
                RemoveIsBusy();
            }

            if (user != null)
                await GetUserEmail(user.UserId);
        }

        /// <summary>
        /// Gets the email address of the user.
        /// </summary>
        /// <param name="usrId"></param>
        /// <returns></returns>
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
                // ignored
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
        /// Method to initialise the view model
        /// </summary>
        protected override void Initialise()
        {
            _subject = string.Empty;
            RaisePropertyChanged(() => Subject);
            _emailBody = string.Empty;
            RaisePropertyChanged(() => EmailBody);            

            _documentIds = new List<string>();

            CachedEmailList = new ObservableCollection<string>();

            ToRecipients = new ObservableCollection<string>();

            CcRecipients = new ObservableCollection<string>();

            // Only ToRecipients is hooked, because CanSend looks at ToRecipients and the To box
            // alone. A collection assigned later through the setter, for example by the null
            // branch in AddToSearchTextToToRecipients, does not get this handler.
            ToRecipients.CollectionChanged += (sender, e) => { RemoveFromCachedEmailList(e); RaiseCommandChanges(); };
            CcRecipients.CollectionChanged += (sender, e) => RemoveFromCachedEmailList(e);

        }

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
        /// Method to refresh data on drill back
        /// </summary>
        /// <param name="parameter">Drill Back parameter object</param>
        protected override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // This assumes the parameter is a string-keyed dictionary. Any other non-null type
                // makes inputparameter null and the ContainsKey call fails.
                var inputparameter = parameter as Dictionary<string, object>;

                if (inputparameter.ContainsKey("DocumentList"))
                {
                    _documentIds = inputparameter["DocumentList"] as List<string>;
                }

                if (inputparameter.ContainsKey("IssueBatchRequest"))
                {
                    _issueRequest = inputparameter["IssueBatchRequest"] as IssueSalesInvoiceBatchRequest;

                    if (_issueRequest != null)
                    {
                        // The title changes only when the entry holds an
                        // IssueSalesInvoiceBatchRequest. A key whose value is another type leaves
                        // _issueRequest null and the dialog in attach mode.
                        Title = "Issue Invoice(s)";
                    }
                }

                if (inputparameter.ContainsKey("DiffCompaniesSelected"))
                {
                    ShowCompaniesDiffNote = (bool)inputparameter["DiffCompaniesSelected"];
                }

                if (inputparameter.ContainsKey("IsAttachSupplierIdsAvailable") &&
                    (bool)inputparameter["IsAttachSupplierIdsAvailable"])
                {
                    // The template is loaded before the user lookup. Its subject and body go
                    // through the property setters, so the dialog is marked dirty before the user
                    // types anything.
                    await GetEmailTemplate();
                }

            }

            // This runs even when the parameter is null, so the sender address is always looked up
            // on refresh.
            await GetCurrentUser();
        }

        /// <summary>
        /// Async method to get the email address of the company.
        /// </summary>
        /// <param name="companyId">Company Id to get the email address for.</param>
        private async Task<string> GetCompanyEmailAddress(string companyId)
        {
            string cmpEmail = string.Empty;

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            AddIsBusy();

            try
            {
                cmpEmail = await VMService.DataService.AccountsServiceCoreAPI.GetCompanyEmailByCmpId(companyId, token);
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            finally
            {
                RemoveIsBusy();
            }

            return cmpEmail;
        }

        /// <summary>
        /// Method to validate the search text and add it to the receipients address list.
        /// </summary>
        private void AddToSearchTextToToRecipients()
        {
            // The rule is registered once per key, then evaluated. When validation passes, the
            // rule is dropped again so a stale error does not linger on the box.
            AddToRecipientsValidations();

            //Remove the validation if exists
            if (Validate())
            {
                //Need to remove validation message while updating the search preference                
                ValidationRules.Remove(ObservableObject.GetPropertyName(() => ToSearchText));
            }

            if (!string.IsNullOrWhiteSpace(ToSearchText))
            {
                var match = ToSearchText.Trim();

                // CachedEmailList holds every address added to either To or Cc, so an address
                // already used in one list cannot be added again to To or Cc. The match is exact,
                // because List.Contains on strings is case-sensitive.
                if (_emailRegex.IsMatch(match) && !CachedEmailList.Contains(match))
                {
                    // This null check runs after CachedEmailList.Contains has already been called,
                    // so a null list fails at the Contains call before reaching it.
                    if (CachedEmailList != null)
                    {
                        if (ToRecipients == null)
                        {
                            ToRecipients = new ObservableCollection<string>();
                        }
                        ToRecipients.Add(match);
                        // Clearing the box re-runs the ToSearchText setter, which removes the To
                        // validation rule and re-evaluates Send now that ToRecipients is
                        // non-empty.
                        ToSearchText = null;

                        CachedEmailList.Add(match);
                    }
                }
            }
        }

        /// <summary>
        /// Method to validate the cc search text and add it to the cc minutes address list.
        /// </summary>
        private void AddCcSearchTextToCcRecipients()
        {
            AddCcRecipientsValidations();

            //Remove the validation if exists
            if (Validate())
            {
                //Need to remove validation message while updating the search preference                
                ValidationRules.Remove(ObservableObject.GetPropertyName(() => CcSearchText));
            }

            if (!string.IsNullOrWhiteSpace(CcSearchText))
            {
                var match = CcSearchText.Trim();

                // The same CachedEmailList is shared with the To path, so Cc duplicates are
                // rejected against To addresses too.
                if (_emailRegex.IsMatch(match) && !CachedEmailList.Contains(match))
                {
                    if (CachedEmailList != null)
                    {
                        if (CcRecipients == null)
                        {
                            CcRecipients = new ObservableCollection<string>();
                        }
                        CcRecipients.Add(match);
                        // Unlike the To path, Cc changes do not call RaiseCommandChanges, because
                        // Send availability depends only on the To side.
                        CcSearchText = null;

                        CachedEmailList.Add(match);
                    }
                }
            }
        }

        /// <summary>
        /// Method to validate the sender's email address.
        /// </summary>
        private bool ValidateSendersEmail()
        {
            // A missing address and a regex-invalid address get separate alerts. Either one stops
            // the send.
            if (string.IsNullOrWhiteSpace(_userEmailId))
            {
                VMService.DialogService.Alert("Sender’s email address not found.");
                return false;
            }
            else
            {
                if (!string.IsNullOrEmpty(_userEmailId))
                {
                    if (!_emailRegex.IsMatch(_userEmailId))
                    {
                        VMService.DialogService.Alert("Sender’s email address is invalid.");
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Method to add validation for to recipients.
        /// </summary>
        private void AddToRecipientsValidations()
        {
            if (!ValidationRules.ContainsKey(ObservableObject.GetPropertyName(() => ToSearchText)))
            {
                ValidationRules.Add(ObservableObject.GetPropertyName(() => ToSearchText), () =>
                {
                    if (!string.IsNullOrEmpty(ToSearchText))
                    {
                        if (!_emailRegex.IsMatch(ToSearchText))
                        {
                            return "Entered email address is invalid.";
                        }
                    }

                    return null;
                });
            }

        }

        /// <summary>
        /// Method to add validation for cc recipients.
        /// </summary>
        private void AddCcRecipientsValidations()
        {
            if (!ValidationRules.ContainsKey(ObservableObject.GetPropertyName(() => CcSearchText)))
            {
                ValidationRules.Add(ObservableObject.GetPropertyName(() => CcSearchText), () =>
                {
                    if (!string.IsNullOrEmpty(CcSearchText))
                    {
                        if (!_emailRegex.IsMatch(CcSearchText))
                        {
                            return "Entered email address is invalid.";
                        }
                    }

                    return null;
                });
            }

        }

        /// <summary>
        /// Method to check if send operation can be performed or not.
        /// </summary>
        private bool CanSend()
        {
            // A valid address left in the To box enables the button; Send adds it to ToRecipients
            // before the request is built from ToRecipients.
            return (!string.IsNullOrWhiteSpace(ToSearchText) && _emailRegex.IsMatch(ToSearchText)) ||
                (string.IsNullOrWhiteSpace(ToSearchText) && (ToRecipients != null && ToRecipients.Any()));

        }

        /// <summary>
        /// Method to send the selected auto mail type and email address to Mssaging service.
        /// </summary>
        public async void Send()
        {
            //Validate the email body.
            CreateValidationRules();

            // The sender check comes after field validation, so its alert only shows once the form
            // itself is valid. A failure shows only the alert and sends nothing.
            if (Validate() && ValidateSendersEmail())
            {
                AddToSearchTextToToRecipients();
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                var request = new SalesInvoicingEmailRequest();
                request.DocumentIds = _documentIds;

                request.ToRecipients = ToRecipients.ToList();
                request.CcRecipients = CcRecipients.ToList();
                request.Subject = Subject;
                request.EmailBody = EmailBody;
                request.FromEmailAddress = _userEmailId;

                // A batch request passed in through Refresh switches Send to the issue path, with
                // this email embedded. Otherwise only the documents are emailed.
                if (_issueRequest != null)
                {
                    _issueRequest.EmailRequest = request;

                    AddIsBusy();
                    bool result = false;

                    try
                    {
                        // A cancelled call leaves result false, so cancellation is reported to the
                        // user as a failure.
                        result = await VMService.DataService.AccountsServiceCoreAPI.IssueSalesInvoiceBatch(_issueRequest, token);
                    }
                    catch (OperationCanceledException)
                    {
                        // ignored
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    if (result)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Message, "Sales invoice issue request successfully sent for processing.");

                        // The token string must match the one the invoice list registered with on
                        // Messenger, otherwise no refresh happens. The payload is a fresh, empty
                        // wrapper.
                        Messenger.Default.Send(new SalesInvoiceHeaderWrapperViewModel(), "Refresh invoice list without changing search parameter");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Failed, "Sales invoice issue request failed.");
                    }

                    // The issue path closes the dialog whether it succeeded or failed. The attach
                    // path below closes only on success, so the user can retry.
                    CloseAfterSave();
                }
                else
                {
                    AddIsBusy();
                    string result = string.Empty;

                    try
                    {
                        result = await VMService.DataService.AccountsServiceCoreAPI.EntitySalesInvoicingAttachToEmail(request, token);
                    }
                    catch (OperationCanceledException)
                    {
                        // ignored
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // The attach call reports success as any non-blank returned string. An empty
                    // string, including the default left by cancellation, is treated as failure.
                    if (!string.IsNullOrWhiteSpace(result))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Message, "Entity Sales Invoice Attach to Email request sent successfully.");

                        //Close the Popup
                        CloseAfterSave();
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Failed, "Entity Sales Invoice Attach to Email request failed.");
                    }
                }


            }
        }

        /// <summary>
        /// Method to Add validation rules for subject and message
        /// </summary>
        private void CreateValidationRules()
        {
            if (ValidationRules != null && ValidationRules.Any(x => x.Key == ObservableObject.GetPropertyName(() => Subject)) == false)
            {
                AddPropertyValidation(() => Subject, () => string.IsNullOrWhiteSpace(Subject)
                    ? "Subject is missing." : null);
            }

            

            if (ValidationRules != null && ValidationRules.Any(x => x.Key == ObservableObject.GetPropertyName(() => EmailBody)) == false)
            {
                AddPropertyValidation(() => EmailBody, () =>
                {
                    // Line breaks are stripped before the blank check, so a body containing only
                    // "\r\n" counts as missing. string.IsNullOrWhiteSpace would already treat
                    // those as whitespace.
                    var match = (EmailBody ?? "").Replace("\n", "").Replace("\r", "");
                    return string.IsNullOrWhiteSpace(match) ? "Message is missing." : null;
                });
            }

        }
        /// <summary>
        /// Method to get the email template from SS.
        /// </summary>
        /// <returns></returns>
        private async Task GetEmailTemplate()
        {
            AddIsBusy();

            try
            {
                // Unlike the other calls, this one reuses the current token instead of creating a
                // new one.
                _emailTemplate = await VMService.DataService.SSSharedAPI.GetEmailTemplateById
                    (EnumsHelper.GetKeyValue(EmailTemplate.TemplateForSIORequestQueueJob), GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            finally
            {
                RemoveIsBusy();
            }

            if (_emailTemplate != null)
            {   
                Subject = _emailTemplate.EmailSubject;
                // The template stores breaks as "<br/>". They are converted for the text box, so
                // "A<br/>B" becomes "A", a new line, then "B". Other tags are left as they are.
                EmailBody = _emailTemplate.EmailBody.Replace("<br/>",Environment.NewLine);
            }

        }

        #endregion

        #region Dispose
        /// <summary>
        /// Collections are cleared and the fields nulled, so bound views see the lists empty out
        /// and the commands are rebuilt lazily if they are accessed again.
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

            if (_issueRequest != null)
            {
                _issueRequest = null;
            }

            if (_emailTemplate != null)
            {
                _emailTemplate = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
