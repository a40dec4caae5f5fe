/*
 * Drives a dialog that emails a sales quote or an order acknowledgement for one sales order.
 * Refresh reads the order context from a parameter dictionary, builds the attachment list and
 * starts parallel loads of the email template, the customer's email, the sender's email and the
 * order notes. Typed addresses are checked against one shared regex and moved into the To or Cc
 * chip lists. CachedEmailList tracks every address already placed, so an address cannot appear
 * twice across both lists. Send validates, may move the order to a new status first, then posts a
 * single send request and closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Security;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.Summary
{
    public class EntitySalesQuoteEmailViewModel : BaseNavigationViewModel
    {
        #region Private Variables

        /// <summary>
        /// Callback supplied by the opener through the "RefreshList" key; MoveToStage invokes it
        /// after a successful status change so the caller can reload its list.
        /// </summary>
        private System.Action _refreshList;

        private ObservableCollection<string> _toRecepients;
        private ObservableCollection<string> _ccRecipients;
        private string _subject;
        private string _emailBody;
        private string _toSearchText;
        private string _ccSearchText;
        /// <summary>
        /// Holds every address currently in ToRecipients or CcRecipients combined; adds are refused
        /// when the address is already here, and the collection-changed handlers remove entries
        /// when chips are removed.
        /// </summary>
        private ObservableCollection<string> _cachedEmailList;
        private EmailTemplateDetail _emailTemplate;
        /// <summary>
        /// Sender address, filled only when GetCurrentUser and GetUserEmail both succeed; Send
        /// refuses to proceed while it is blank or fails the regex.
        /// </summary>
        private string _userEmailId;
        private string _coyId;
        private string _coyName;
        private string _cmpId;
        private string _orderNumber;
        private string _cmpEmail;
        /// <summary>
        /// This flag and _isSalesOrderEmail choose the template, the placeholder set, the status
        /// transition and the success message; the quote flag is checked first wherever both are
        /// tested.
        /// </summary>
        private bool _isSalesQuoteEmail;
        private bool _isSalesOrderEmail;
        private DocumentDetailCollectionViewModel _documentList;
        private string _orderNotes;
        private bool _includeOrderNotes;
        private bool _attachementVisibility;
        private string _sloId;
        private string _orderStatus;
        /// <summary>
        /// Passed through unchanged to the send request; this view model never reads it otherwise.
        /// </summary>
        private bool _isUploadQuoteDocToCloud;

        #endregion

        #region Public Methods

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
                // Set returns true only when the value actually changed, so assigning the same
                // text does not mark the form dirty.
                if (Set(() => Subject, ref _subject, value))
                {
                    if (!IsDirty)
                    {
                        AddIsDirty();
                    }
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
        /// Text being typed in the To box before it becomes a chip; it takes part in CanSend, so a
        /// valid address left here still allows sending.
        /// </summary>
        public string ToSearchText
        {
            get
            {
                return _toSearchText;
            }

            set
            {
                if (Set(() => ToSearchText, ref _toSearchText, value))
                {
                    if (!IsDirty)
                    {
                        AddIsDirty();
                    }

                    // Clearing the box drops the "invalid address" rule so an old error does not
                    // stay shown on an empty field; the rule is added again only by the add
                    // command.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        ValidationRules.Remove(GetPropertyName(() => ToSearchText));
                    }
                }

                // Called even when the value is unchanged, so the Send button's enabled state is
                // re-evaluated on every keystroke.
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
                if (Set(() => CcSearchText, ref _ccSearchText, value))
                {
                    if (!IsDirty)
                    {
                        AddIsDirty();
                    }

                    // Same rule removal as ToSearchText, but there is no command refresh here
                    // because CanSend does not look at the Cc text.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        ValidationRules.Remove(GetPropertyName(() => CcSearchText));
                    }
                }
            }
        }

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

        /// <summary>
        /// List of type DocumentDetailViewModel.
        /// </summary>
        public DocumentDetailCollectionViewModel DocumentList
        {
            get
            {
                return _documentList;
            }
            set
            {
                Set(() => DocumentList, ref _documentList, value);
            }
        }

        public string OrderNotes
        {
            get
            {
                return _orderNotes;
            }
            set
            {
                Set(() => OrderNotes, ref _orderNotes, value);
            }
        }

        public bool IncludeOrderNotes
        {
            get
            {
                return _includeOrderNotes;
            }

            set
            {
                // Every real change marks the form dirty and refreshes commands; the value is
                // copied into the request's IsIncludeNotes on send.
                if (Set(() => IncludeOrderNotes, ref _includeOrderNotes, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        public bool AttachementVisibility
        {
            get
            {
                return _attachementVisibility;
            }
            set
            {
                Set(() => AttachementVisibility, ref _attachementVisibility, value);
            }
        }

        private RelayCommand _toItemAddedCommand;

        public RelayCommand ToItemAddedCommand
        {
            get
            {
                // Created lazily on first binding; Cleanup nulls the field, so a later access
                // builds a fresh command.
                return _toItemAddedCommand ??
                       (_toItemAddedCommand = new RelayCommand(AddToSearchTextToToRecipients));
            }
        }


        private RelayCommand _ccItemAddedCommand;

        public RelayCommand CcItemAddedCommand
        {
            get
            {
                return _ccItemAddedCommand ??
                       (_ccItemAddedCommand = new RelayCommand(AddCcSearchTextToCcRecipients));
            }
        }

        private RelayCommand _sendCommand;

        public RelayCommand SendCommand
        {
            // CanSend gates this command; RaiseCommandChanges calls RaiseCanExecuteChanged on it
            // once it exists.
            get { return _sendCommand ?? (_sendCommand = new RelayCommand(Send, CanSend)); }
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Single regex shared by the validation rules, the add commands, the company email
        /// pre-fill, CanSend and the sender check, compiled with IgnoreCase.
        /// </summary>
        private Regex _emailRegex = new Regex(EnumsHelper.GetKeyValue(RegexType.EmailRegex), RegexOptions.IgnoreCase);

        #endregion

        #region Constructor

        public EntitySalesQuoteEmailViewModel()
            : base("Send Quote", "Send Quote", (BaseIconViewModel)null)
        {
            // Sample data only shown by a designer; at run time the collections are set up through
            // Initialise instead.
            if (IsInDesignMode)
            {
                Initialise();
                CachedEmailList = new ObservableCollection<string>();
                ToRecipients = new ObservableCollection<string> { "recipient.one@mail.example" };
                CcRecipients = new ObservableCollection<string> { "recipient.two@mail.example" };
                Subject = "Sales quote - S1245783 - Sample Shipping Ltd";
                EmailBody = "Send Sales Quote email";
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Expects a Dictionary&lt;string, object&gt;; each key is optional and only overwrites its
        /// field when present. The flag keys must hold bool values, since they are cast directly.
        /// The loads start only when company id, company name, customer id and order number are all
        /// known.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> inputparameter = parameter as Dictionary<string, object>;
                if (inputparameter.ContainsKey("AccountingCompanyId"))
                {
                    _coyId = inputparameter["AccountingCompanyId"] as string;
                }
                if (inputparameter.ContainsKey("AccountingCompanyName"))
                {
                    _coyName = inputparameter["AccountingCompanyName"] as string;
                }

                if (inputparameter.ContainsKey("CustomerId"))
                {
                    _cmpId = inputparameter["CustomerId"] as string;
                }

                if (inputparameter.ContainsKey("Sales Quotes Order Number"))
                {
                    _orderNumber = inputparameter["Sales Quotes Order Number"] as string;
                }
                if (inputparameter.ContainsKey("IsSalesQuoteEmail"))
                {
                    _isSalesQuoteEmail = (bool)inputparameter["IsSalesQuoteEmail"];
                }
                if (inputparameter.ContainsKey("IsSalesOrderEmail"))
                {
                    _isSalesOrderEmail = (bool)inputparameter["IsSalesOrderEmail"];
                    // Only the order-acknowledgement case changes the title; quotes keep the "Send
                    // Quote" title from the constructor.
                    if (_isSalesOrderEmail)
                    {
                        Title = "Send Order Acknowledgement";
                    }
                }
                if (inputparameter.ContainsKey("RefreshList"))
                {
                    _refreshList = inputparameter["RefreshList"] as Action;
                }
                if (inputparameter.ContainsKey("SioId"))
                {
                    _sloId = inputparameter["SioId"] as string;
                }
                if (inputparameter.ContainsKey("StatusDescription"))
                {
                    _orderStatus = inputparameter["StatusDescription"] as string;
                }
                if (inputparameter.ContainsKey("IsUploadQuoteDocToCloud"))
                {
                    _isUploadQuoteDocToCloud = (bool)inputparameter["IsUploadQuoteDocToCloud"];
                }
                // The attachment list is created once per instance and reused on later refreshes;
                // it is bound to the order id in _sloId as its source and limited to email
                // attachments.
                if (DocumentList is null)
                {
                    DocumentList = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
                    {
                        DocumentSubModule = SubModule.SalesOrder,
                        Category = DocumentCategory.EmailAttachment,
                        EtxId = "GLAS00000243",
                        SourceId = _sloId,
                        IsFinalSave = true
                    }
                     );
                }
                DocumentList.Refresh();
                // When the attachment load finishes, SetAttachmentVisibility decides whether the
                // attachment area is shown; Cleanup removes this handler.
                DocumentList.OnRefreshComplete += SetAttachmentVisibility;

                // The previous token is released before a new one is created, so the four loads
                // below share one fresh token.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                if (_coyId != null && _coyName != null && _cmpId != null && _orderNumber != null)
                {
                    // The four loads run concurrently and each manages its own busy count; they
                    // write different fields, so they do not depend on each other.
                    Task.WhenAll(
                    GetEmailTemplate(token),
                    GetCompanyEmailAddress(token),
                    GetCurrentUser(token),
                    GetSalesOrderNotes(token));
                }
            }

        }

        private void SetAttachmentVisibility()
        {
            // Shows the attachment area only when the list exists and has at least one document.
            AttachementVisibility = DocumentList != null && DocumentList.Any() ? true : false;
        }

        protected override void Initialise()
        {
            // Fields are set directly and the changes raised by hand, which bypasses the setters
            // and so does not mark the new form dirty.
            _subject = string.Empty;
            RaisePropertyChanged(() => Subject);
            _emailBody = string.Empty;
            RaisePropertyChanged(() => EmailBody);
            CachedEmailList = new ObservableCollection<string>();
            ToRecipients = new ObservableCollection<string>();
            CcRecipients = new ObservableCollection<string>();
            // Removing a To chip frees its address in the cache and re-runs CanSend, because an
            // empty To list can disable sending.
            ToRecipients.CollectionChanged += (sender, e) => { RemoveFromCachedEmailList(e); RaiseCommandChanges(); };
            // Cc changes only update the cache; the Cc list plays no part in CanSend.
            CcRecipients.CollectionChanged += (sender, e) => RemoveFromCachedEmailList(e);
            AttachementVisibility = false;

        }

        /// <summary>
        /// Only OldItems are handled, so adds and removals both work: additions have no old items,
        /// and the add paths put the address in the cache themselves.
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

        public override void RaiseCommandChanges()
        {
            // Validation runs before the can-execute refresh so that error messages and the button
            // state come from the same pass.
            Validate();
            if (_sendCommand != null)
            {
                _sendCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        public override bool CanClose()
        {
            // Blocks closing while any AddIsBusy call is still waiting for its RemoveIsBusy, that
            // is while a load, status update or send is in flight.
            return !IsBusy;
        }

        /// <summary>
        /// Two-step lookup: the session's user id first, then the user detail record that carries
        /// the email address; a cancelled or failed first step skips the second.
        /// </summary>
        private async Task GetCurrentUser(CancellationToken token)
        {
            AddIsBusy();
            User user = null;
            try
            {
                // The token is not passed here, only to the following GetUserEmail call.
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
                await GetUserEmail(user.UserId, token);
            }
        }

        private async Task GetUserEmail(string usrId, CancellationToken token)
        {
            AddIsBusy();
            UserDetailMain user = null;
            try
            {
                // Cancellation leaves user null, so _userEmailId keeps its previous value.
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

        private void AddToSearchTextToToRecipients()
        {
            // The rule is added before validating so a bad address shows an error; on success it
            // is removed again, so the rule exists only while the typed text is invalid.
            AddToRecipientsValidations();
            if (Validate())
            {
                ValidationRules.Remove(GetPropertyName(() => ToSearchText));
            }
            if (!string.IsNullOrWhiteSpace(ToSearchText))
            {
                var emailAddress = ToSearchText.Trim(); ;
                // Duplicates are checked against the shared cache, so an address already in Cc is
                // not added to To. Invalid or duplicate text stays in the box instead of being
                // cleared.
                if (_emailRegex.IsMatch(emailAddress) && CachedEmailList != null && !CachedEmailList.Contains(emailAddress))
                {
                    if (ToRecipients == null)
                    {
                        ToRecipients = new ObservableCollection<string>();
                    }
                    ToRecipients.Add(emailAddress);
                    // Clearing the box goes through the setter, which drops the validation rule
                    // and refreshes the Send command.
                    ToSearchText = null;
                    // Cached after the add; the To collection-changed handler only removes, so
                    // adding here does not conflict with it.
                    CachedEmailList.Add(emailAddress);
                }
            }
        }

        private void AddCcSearchTextToCcRecipients()
        {
            // Mirrors the To path: the rule is added, validated, and removed again when the text
            // is valid.
            AddCcRecipientsValidations();
            if (Validate())
            {
                ValidationRules.Remove(GetPropertyName(() => CcSearchText));
            }
            if (!string.IsNullOrWhiteSpace(CcSearchText))
            {
                var emailAddress = CcSearchText.Trim(); ;
                // Uses the same shared cache, so an address already in To is refused here.
                if (_emailRegex.IsMatch(emailAddress) && CachedEmailList != null && !CachedEmailList.Contains(emailAddress))
                {
                    if (CcRecipients == null)
                    {
                        CcRecipients = new ObservableCollection<string>();
                    }
                    CcRecipients.Add(emailAddress);
                    CcSearchText = null;
                    CachedEmailList.Add(emailAddress);
                }
            }
        }


        /// <summary>
        /// Registers the rule only once; the key check stops a duplicate-key error when the add
        /// command runs repeatedly.
        /// </summary>
        private void AddToRecipientsValidations()
        {
            if (!ValidationRules.ContainsKey(GetPropertyName(() => ToSearchText)))
            {
                ValidationRules.Add(GetPropertyName(() => ToSearchText), () =>
                {
                    // Empty text passes, so the rule only reports text that is present and fails
                    // the regex.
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

        private void AddCcRecipientsValidations()
        {
            if (!ValidationRules.ContainsKey(GetPropertyName(() => CcSearchText)))
            {
                ValidationRules.Add(GetPropertyName(() => CcSearchText), () =>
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
        /// Returns false and shows an alert for a missing or malformed sender address; the email is
        /// not sent in either case.
        /// </summary>
        private bool ValidateSendersEmail()
        {
            if (string.IsNullOrWhiteSpace(_userEmailId))
            {

                VMService.DialogService.Alert("Sender’s email address not found.");
                return false;
            }
            // Always true once the blank check above has passed.
            if (!string.IsNullOrEmpty(_userEmailId))
            {
                if (!_emailRegex.IsMatch(_userEmailId))
                {
                    VMService.DialogService.Alert("Sender’s email address is invalid.");
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Subject and message rules are registered only at send time, so an empty template does
        /// not show errors while the dialog loads.
        /// </summary>
        private void CreateValidationRules()
        {
            if (ValidationRules != null && !ValidationRules.Any(x => x.Key == GetPropertyName(() => Subject)))
            {
                AddPropertyValidation(() => Subject,
                    () =>
                    {
                        return string.IsNullOrWhiteSpace(Subject) ? "Subject is missing." : null;
                    }
                   );
            }
            if (ValidationRules != null && !ValidationRules.Any(x => x.Key == GetPropertyName(() => EmailBody)))
            {
                AddPropertyValidation(() => EmailBody,
                    () =>
                    {
                        // Line breaks are removed before the blank test; after that, a body of
                        // only spaces or tabs still counts as missing.
                        var emailBody = (EmailBody ?? "").Replace("\n", "").Replace("\r", "");
                        return string.IsNullOrWhiteSpace(emailBody) ? "Message is missing." : null;
                    }
                   );
            }

        }

        private async Task GetCompanyEmailAddress(CancellationToken token)
        {
            // The customer's stored email is pre-filled as the first To recipient when it is a
            // valid address that is not already cached.
            if (!string.IsNullOrEmpty(_cmpId))
            {
                AddIsBusy();
                try
                {
                    _cmpEmail = await VMService.DataService.AccountsServiceCoreAPI.GetCompanyEmailByCmpId(_cmpId, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }                
                // After a cancellation _cmpEmail is unchanged, so this check decides whether
                // anything is added.
                if (!string.IsNullOrWhiteSpace(_cmpEmail))
                {
                    var emailAddress = _cmpEmail.Trim();
                    if (_emailRegex.IsMatch(emailAddress) && CachedEmailList != null && !CachedEmailList.Contains(emailAddress))
                    {
                        if (ToRecipients == null)
                        {
                            ToRecipients = new ObservableCollection<string>();
                        }
                        ToRecipients.Add(emailAddress);
                        CachedEmailList.Add(emailAddress);
                    }
                }
            }
        }

        public async Task GetSalesOrderNotes(CancellationToken token)
        {
            // Reset first so notes from a previously shown order do not remain when this order has
            // none or the call is cancelled.
            OrderNotes = "";

            SalesOrderGeneralDetail _generalDetailResponse = null;
            AddIsBusy();
            try
            {
                _generalDetailResponse = await VMService.DataService.SalesOrderServiceCoreAPI.GetSalesOrderGeneralDetail(_coyId, _orderNumber, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (_generalDetailResponse != null && !string.IsNullOrWhiteSpace(_generalDetailResponse.Note))
            {
                OrderNotes = _generalDetailResponse.Note;
            }
        }

        /// <summary>
        /// Fills placeholders in the template already loaded into _emailTemplate. In the order case
        /// company "C01" and order "S100" give "C01 - S100" for ##CoyIDAndOrderNumber##.
        /// </summary>
        private void ExtractEmailTemplate()
        {
            if (_emailTemplate != null && _isSalesQuoteEmail)
            {
                // "<br/>" tags become platform newlines so the body reads as plain multi-line text
                // in the editor.
                var sb = _emailTemplate.EmailBody.Replace("<br/>", Environment.NewLine);
                if (!string.IsNullOrWhiteSpace(sb))
                {
                    if (sb.Contains("##CoyID##"))
                    {
                        sb = sb.Replace("##CoyID##", _coyId);
                    }
                    if (sb.Contains("##QuoteNo##"))
                    {
                        sb = sb.Replace("##QuoteNo##", _orderNumber);
                    }
                    if (sb.Contains("##EntityName##"))
                    {
                        sb = sb.Replace("##EntityName##", _coyName);
                    }
                    // Assigning through the setter marks the form dirty and replaces the raw body
                    // set by GetEmailTemplate.
                    EmailBody = sb;
                }
                var se = _emailTemplate.EmailSubject;
                if (!string.IsNullOrWhiteSpace(se))
                {

                    // The quote subject supports ##QuoteNo## and ##EntityName## only; ##CoyID## is
                    // replaced only in the body.
                    if (se.Contains("##QuoteNo##"))
                    {
                        se = se.Replace("##QuoteNo##", _orderNumber);
                    }
                    if (se.Contains("##EntityName##"))
                    {
                        se = se.Replace("##EntityName##", _coyName);
                    }
                    Subject = se;
                }
            }
            else if (_emailTemplate != null && _isSalesOrderEmail)
            {
                var fileheader = string.Format("{0} - {1}", _coyId, _orderNumber);
                var sb = _emailTemplate.EmailBody.Replace("<br/>", Environment.NewLine);
                if (!string.IsNullOrWhiteSpace(sb))
                {
                    if (sb.Contains("##CoyIDAndOrderNumber##"))
                    {
                        sb = sb.Replace("##CoyIDAndOrderNumber##", fileheader);
                    }
                    EmailBody = sb;
                }
                var se = _emailTemplate.EmailSubject;
                if (!string.IsNullOrWhiteSpace(se))
                {
                    if (se.Contains("##CoyIDAndOrderNumber##"))
                    {
                        se = se.Replace("##CoyIDAndOrderNumber##", fileheader);
                    }
                    Subject = se;
                }
            }
        }

        /// <summary>
        /// When neither flag is set no template is requested, and _emailTemplate keeps whatever it
        /// held before.
        /// </summary>
        private async Task GetEmailTemplate(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                if (_isSalesQuoteEmail)
                {
                    _emailTemplate = await VMService.DataService.SSSharedAPI.GetEmailTemplateById(EnumsHelper.GetKeyValue(EmailTemplate.SendQuoteEmail), token);
                }
                else if (_isSalesOrderEmail)
                {
                    _emailTemplate = await VMService.DataService.SSSharedAPI.GetEmailTemplateById(EnumsHelper.GetKeyValue(EmailTemplate.SendOrderAcknowledgementEmail), token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            if (_emailTemplate != null)
            {
                // The raw template is shown first; ExtractEmailTemplate then overwrites both
                // fields with the substituted text.
                Subject = _emailTemplate.EmailSubject;
                EmailBody = _emailTemplate.EmailBody;
                // Placeholder substitution is skipped when the body is null or empty, leaving the
                // raw subject in place.
                if (EmailBody != null && EmailBody.Any())
                {
                    ExtractEmailTemplate();
                }
            }
        }

        #endregion

        #region Command execute methods

        /// <summary>
        /// CanSend method returns true or false if Send button can be enable or disable
        /// </summary>
        /// <returns>Returns true if validation successful,returns false if validation fails</returns>
        private bool CanSend()
        {
            // Returns true either when the To box holds text matching the regex, or when the box
            // is blank and at least one To chip exists. For example, "abc" in the box disables
            // Send even if chips exist, while a blank box with one chip enables it.
            return (!(string.IsNullOrWhiteSpace(ToSearchText)) && _emailRegex.IsMatch(ToSearchText)) ||
                    ((string.IsNullOrWhiteSpace(ToSearchText)) && ToRecipients != null && ToRecipients.Any());
        }

        /// <summary>
        /// Updates the order status where needed and sends the email.
        /// </summary>
        public async void Send()
        {
            bool isSendEmail = false;
            // Adds the subject and message rules on first use, so the Validate call below checks
            // them together with any recipient rules still registered.
            CreateValidationRules();
            if (Validate())
            {
                if (ValidateSendersEmail())
                {
                    // Moves any valid address still in the To box into ToRecipients before the
                    // list is copied into the request.
                    AddToSearchTextToToRecipients();
                    // A quote always moves to Quoted before sending; if that update fails the
                    // email is not sent and an error is shown.
                    if (_isSalesQuoteEmail)
                    {
                        bool statusChange = await MoveToStage(EntitySalesOrderStatus.Quoted);
                        if (statusChange)
                        {
                            isSendEmail = true;
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Sales order status update failed.");
                        }
                    }
                    else if (_isSalesOrderEmail && _orderStatus != EnumsHelper.GetKeyValue(EntitySalesOrderStatus.SentAckNote)
                        && _orderStatus != EnumsHelper.GetKeyValue(EntitySalesOrderStatus.PartiallyAllocated)
                        && _orderStatus != EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Confirmed))
                    {
                        // An order moves to SentAckNote only when it is not already SentAckNote,
                        // PartiallyAllocated or Confirmed; in those three states the email is sent
                        // with no status change.
                        bool statusChange = await MoveToStage(EntitySalesOrderStatus.SentAckNote);
                        if (statusChange)
                        {
                            isSendEmail = true;
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Sales order status update failed.");
                        }
                    }
                    else
                    {
                        isSendEmail = true;
                    }
                    if (isSendEmail)
                    {
                        // A new token is created for the send call.
                        ReleaseCurrentCancelationToken();
                        var token = CreateCurrentCancelationToken();
                        var request = new SalesOrderSendEmailRequest();
                        request.ToRecipients = ToRecipients.ToList();
                        request.CcRecipients = CcRecipients.ToList();
                        request.Subject = Subject;
                        request.EmailBody = EmailBody;
                        request.FromEmailAddress = _userEmailId;
                        request.IsSalesQuoteEmail = _isSalesQuoteEmail;
                        request.CoyId = _coyId;
                        request.OrderNumber = _orderNumber;
                        request.IsSalesOrderEmail = _isSalesOrderEmail;
                        request.IsUploadQuoteDocToCloud = _isUploadQuoteDocToCloud;
                        request.Slo_Id = _sloId;
                        // Selected attachments are passed by reference, mapping EttId to
                        // Identifier and EtxId to Description; with no selection an empty list is
                        // sent.
                        if (DocumentList.SelectedItems != null && DocumentList.SelectedItems.Count > 0)
                        {
                            request.DocumentList = DocumentList.SelectedItems.Select(x => new Lookup { Identifier = x.EttId, Description = x.EtxId }).ToList();
                        }
                        else
                        {
                            request.DocumentList = new List<Lookup>();
                        }
                        request.IsIncludeNotes = IncludeOrderNotes;
                        AddIsBusy();
                        string result = string.Empty;
                        try
                        {
                            result = await VMService.DataService.AccountsServiceCoreAPI.SalesQuoteAndOrderSendEmail(request, token);
                        }
                        catch (OperationCanceledException)
                        {
                        }
                        finally
                        {
                            RemoveIsBusy();
                        }
                        // A non-empty result string counts as success; an empty one, including
                        // after cancellation, shows the failure message.
                        if (!string.IsNullOrWhiteSpace(result))
                        {
                            if (_isSalesQuoteEmail)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.OnlyMessage, "Entity Sales Quote Email request sent successfully.");
                            }
                            else if (_isSalesOrderEmail)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.OnlyMessage, "Entity Sales Order Acknowledgment Email request sent successfully.");
                            }
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Entity Sales Quote Email request failed.");
                        }
                        
                        // Reached after both success and failure of the send call; only a failed
                        // status change leaves the dialog open.
                        CloseAfterSave();
                    }
                }
            }
        }

        /// <summary>
        /// Updates the order to the given status and returns the service's Result flag; a cancelled
        /// call or a null response returns false.
        /// </summary>
        private async Task<bool> MoveToStage(EntitySalesOrderStatus statusType)
        {
            UpdateResponse<bool> result = null;
            try
            {
                AddIsBusy();
                var request = new UpdateSalesOrderStatusRequest();
                request.SalesOrderId = _sloId;
                request.Status = EnumsHelper.GetKeyValue(statusType);
                // A new cancellation token is created for this call without releasing the one
                // Refresh created.
                result = await VMService.DataService.SalesOrderServiceCoreAPI.UpdateSalesOrderStatus(request, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null)
            {
                if (result.Result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.OnlyMessage, "Sales order status updated successfully.");
                    // A successful status change clears the dirty flag and asks the opener to
                    // reload through _refreshList.
                    ClearIsDirty();

                    if (_refreshList != null)
                    {
                        _refreshList();
                    }
                }
            }
            return result != null ? result.Result : false;
        }
        #endregion

        /// <summary>
        /// Releases the collections, cached commands, template and attachment list; the attachment
        /// handler is removed before the list's own Cleanup so SetAttachmentVisibility is not
        /// called on a disposed view model.
        /// </summary>
        public override void Cleanup()
        {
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
            if (_emailTemplate != null)
            {
                _emailTemplate = null;
            }

            if (_documentList != null)
            {
                _documentList.OnRefreshComplete -= SetAttachmentVisibility;
                _documentList.Cleanup();
                _documentList = null;
            }
            _refreshList = null;
            base.Cleanup();
        }
    }
}
