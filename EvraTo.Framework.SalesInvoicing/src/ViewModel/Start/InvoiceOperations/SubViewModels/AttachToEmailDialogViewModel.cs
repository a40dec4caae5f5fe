/*
 * Drives a dialog that emails sales invoices, either as a plain attach-to-email request or as part
 * of an invoice issue batch. Refresh takes the document ids, an optional issue request and an
 * optional customer company id, looks up the company's address to prefill To, then loads the
 * signed-in user's email as the sender. Typed addresses pass through ToSearchText or CcSearchText,
 * are checked against one email regex and moved into the recipient lists. CachedEmailList holds
 * every address currently in either list, so an address cannot be added twice. Send builds one
 * request from this state and posts it to one of two service calls.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using System.Text.RegularExpressions;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Contracts.Custom.Security;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
    /// <summary>
    /// View Model class to attach sales invoices to an email message.
    /// </summary>
    public class AttachToEmailDialogViewModel : BaseNavigationViewModel
    {
        #region Private Members

        /// <summary>
        /// Ids of the invoices to attach; replaced by the "DocumentList" value in Refresh and
        /// cleared in Cleanup.
        /// </summary>
        private List<string> _documentIds;

        /// <summary>
        /// Union of the addresses in both recipient lists; add paths check it to reject duplicates,
        /// and collection-change handlers drop removed addresses from it.
        /// </summary>
        private ObservableCollection<string> _cachedEmailList;

        private ObservableCollection<string> _toRecepients;

        private ObservableCollection<string> _ccRecipients;

        private string _subject;

        private string _toSearchText;

        private string _ccSearchText;

        private string _emailBody;

        private bool _showCompaniesDiffNote;

        private bool _showCompaniesEmailMissingNote;

        /// <summary>
        /// When Refresh sets this, Send wraps the email request inside it and calls the issue-batch
        /// service instead of the attach-to-email service.
        /// </summary>
        private IssueSalesInvoiceBatchRequest _issueRequest;

        /// <summary>
        /// Sender address, filled by GetUserEmail at the end of Refresh; stays null if either
        /// lookup returns nothing or is cancelled, and ValidateSendersEmail then blocks sending.
        /// </summary>
        private string _userEmailId;

        #endregion

        #region Properties

        public ObservableCollection<string> CachedEmailList
        {
            get
            {
                return this._cachedEmailList;
            }
            set
            {
                Set(() => this.CachedEmailList, ref _cachedEmailList, value);
            }
        }

        public ObservableCollection<string> ToRecipients
        {
            get
            {
                return this._toRecepients;
            }
            set
            {
                Set(() => this.ToRecipients, ref _toRecepients, value);
            }
        }

        public ObservableCollection<string> CcRecipients
        {
            get
            {
                return this._ccRecipients;
            }
            set
            {
                Set(() => this.CcRecipients, ref _ccRecipients, value);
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
                Set(() => this.Subject, ref _subject, value);
            }
        }

        public string ToSearchText
        {
            get
            {
                return this._toSearchText;
            }
            set
            {
                Set(() => this.ToSearchText, ref _toSearchText, value);
                // Clearing the text drops its validation rule, so an empty box never shows the
                // invalid-address error.
                if (string.IsNullOrWhiteSpace(value))
                {
                    this.ValidationRules.Remove(ObservableObject.GetPropertyName(() => this.ToSearchText));
                }
                // Only the To box refreshes commands, because CanSend depends on ToSearchText but
                // not on CcSearchText.
                RaiseCommandChanges();
            }

        }

        public string CcSearchText
        {
            get
            {
                return this._ccSearchText;
            }

            set
            {
                Set(() => this.CcSearchText, ref _ccSearchText, value);
                // Same rule removal as the To box, but with no command refresh, since Cc text does
                // not affect CanSend.
                if (string.IsNullOrWhiteSpace(value))
                {
                    this.ValidationRules.Remove(ObservableObject.GetPropertyName(() => this.CcSearchText));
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
                Set(() => this.EmailBody, ref _emailBody, value);
            }
        }

        public bool ShowCompaniesDiffNote
        {
            get
            {
                return this._showCompaniesDiffNote;
            }
            set
            {
                Set(() => this.ShowCompaniesDiffNote, ref _showCompaniesDiffNote, value);
            }
        }

        public bool ShowCompaniesEmailMissingNote
        {
            get
            {
                return this._showCompaniesEmailMissingNote;
            }
            set
            {
                Set(() => this.ShowCompaniesEmailMissingNote, ref _showCompaniesEmailMissingNote, value);
            }
        }
        #endregion

        #region Commands
        private RelayCommand _toItemAddedCommand;
        public RelayCommand ToItemAddedCommand
        {
            get
            {
                // Created lazily; Cleanup sets the field to null, so the next read builds a fresh
                // command.
                return this._toItemAddedCommand ?? (this._toItemAddedCommand = new RelayCommand(this.AddToSearchTextToToRecipients));
            }
        }
        private RelayCommand _ccItemAddedCommand;
        public RelayCommand CcItemAddedCommand
        {
            get
            {
                return this._ccItemAddedCommand ?? (this._ccItemAddedCommand = new RelayCommand(this.AddCcSearchTextToCcRecipients));
            }
        }

        private RelayCommand _sendCommand;
        public RelayCommand SendCommand
        {
            get
            {
                // CanSend is queried again each time RaiseCommandChanges calls
                // RaiseCanExecuteChanged.
                return _sendCommand ?? (_sendCommand = new RelayCommand(this.Send, CanSend));
            }
        }

        #endregion

        #region Regex

        /// <summary>
        /// One case-insensitive pattern used for every address check: typed text, CanSend, the
        /// validation rules and the sender address.
        /// </summary>
        Regex _emailRegex = new Regex(RegexType.EmailRegex.GetKeyValue(), RegexOptions.IgnoreCase);
        #endregion

        #region Constructor
        /// <summary>
        /// Init Constructor
        /// </summary>
        public AttachToEmailDialogViewModel()
            : base("Attach To Email", "Attach To Email", null)
        {

            // Sample data shown only in the designer; at runtime the collections are created by
            // Initialise.
            if (this.IsInDesignMode)
            {
                this.Initialise();
                this.CachedEmailList = new ObservableCollection<string>();
                this.ToRecipients = new ObservableCollection<string>() { "jane.doe@company.example" };
                this.CcRecipients = new ObservableCollection<string>() { "john.smith@company.example" };

                this.Subject = "Issued Invoices - MK01";
                this.EmailBody = "Please find issued invoices as on 4th feb 2020 for coy MK01";
            }
        }
        #endregion

        #region Event Handlers

        public override void RaiseCommandChanges()
        {
            // Revalidates first so the error state and the Send button's enabled state are updated
            // together.
            this.Validate();
            if (this._sendCommand != null)
            {
                this._sendCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Override the Can close, can be overridden in the child view model to add a check before closing
        /// </summary>
        /// <returns>Returns True if the child should close, ideally returns false if the view model has any work running</returns>
        public override bool CanClose()
        {
            // Refuses to close while the view model reports busy, so the dialog cannot be closed
            // during a service call.
            return !this.IsBusy;
        }

        /// <summary>
        /// First of two chained lookups: gets the session user, then passes its UserId to
        /// GetUserEmail. A cancelled or null result skips the second step and leaves the sender
        /// address unset.
        /// </summary>
        private async System.Threading.Tasks.Task GetCurrentUser()
        {
            this.AddIsBusy();
            User user = null;
            // Replaces the current cancellation token before the call; the same pattern precedes
            // every service call in this class.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            try
            {
                user = await this.VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            if (user != null)
            {
                await GetUserEmail(user.UserId);
            }
        }

        /// <summary>
        /// Looks up the user's details by id with the new token and stores EmailId as the sender;
        /// on cancellation or a null result the previous value is kept.
        /// </summary>
        private async System.Threading.Tasks.Task GetUserEmail(string usrId)
        {
            this.AddIsBusy();
            UserDetailMain user = null;
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            try
            {
                user = await this.VMService.DataService.SSSharedAPI.GetUserDetailById(usrId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            if (user != null)
            {
                _userEmailId = user.EmailId;
            }
        }
        #endregion

        #region overrides
        /// <summary>
        /// Overrides the Initialise
        /// </summary>
        protected override void Initialise()
        {
            // Subject and body start from global module settings and the user can edit them before
            // sending.
            this.Subject = this.VMService.ModuleService.GlobalSettings.FinanceVSIEmailSubject;
            this.EmailBody = this.VMService.ModuleService.GlobalSettings.FinanceVSIEmailBody;
            this._documentIds = new List<string>();
            this.CachedEmailList = new ObservableCollection<string>();
            this.ToRecipients = new ObservableCollection<string>();
            this.CcRecipients = new ObservableCollection<string>();
            // Removing an address from To frees it in the cache and refreshes commands, because
            // CanSend depends on ToRecipients having items.
            this.ToRecipients.CollectionChanged += (sender, e) => { this.RemoveFromCachedEmailList(e); this.RaiseCommandChanges(); };
            // Cc removals only free the cache entry; CanSend does not look at Cc.
            this.CcRecipients.CollectionChanged += (sender, e) => this.RemoveFromCachedEmailList(e);
        }

        private void RemoveFromCachedEmailList(NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null && this.CachedEmailList != null)
            {
                foreach (string item in e.OldItems)
                {
                    this.CachedEmailList.Remove(item);
                }
            }
        }

        /// <summary>
        /// Refresh
        /// </summary>
        /// <param name="parameter">The parameters</param>
        protected async override void Refresh(object parameter)
        {
            // Reads three optional keys from a string-keyed dictionary; a missing key leaves the
            // matching state as Initialise set it.
            if (parameter != null)
            {
                Dictionary<string, object> inputparameter = parameter as Dictionary<string, object>;
                if (inputparameter.ContainsKey("DocumentList"))
                {
                    this._documentIds = inputparameter["DocumentList"] as List<string>;
                }
                if (inputparameter.ContainsKey("IssueBatchRequest"))
                {
                    this._issueRequest = inputparameter["IssueBatchRequest"] as IssueSalesInvoiceBatchRequest;
                    // A non-null issue request switches the dialog title and, later, the Send
                    // path.
                    if (this._issueRequest != null)
                    {
                        this.Title = "Issue Invoice(s)";
                    }
                }
                // Get the company email address by company id and set it to To: 
                if (inputparameter.ContainsKey("CustomerCompanyId"))
                {
                    string companyId = inputparameter["CustomerCompanyId"] as string;
                    // A blank company id sets the company-difference note; a valid id whose lookup
                    // returns a blank address sets the missing-email note instead.
                    if (!string.IsNullOrWhiteSpace(companyId))
                    {
                        string cmpEmail = await this.GetCompanyEmailAddress(companyId);
                        if (!string.IsNullOrWhiteSpace(cmpEmail))
                        {
                            // The company address goes through the same path as a typed entry, so
                            // it is regex-checked and cached like any other.
                            this.ToSearchText = cmpEmail;
                            this.AddToSearchTextToToRecipients();
                        }
                        else
                        {
                            this.ShowCompaniesEmailMissingNote = true;
                        }
                    }
                    else
                    {
                        this.ShowCompaniesDiffNote = true;
                    }
                }
            }

            //Get the current user's email address as sender
            await this.GetCurrentUser();
        }

        /// <summary>
        /// Gets the company email address by company id
        /// </summary>
        /// <param name="companyId"></param>
        /// <returns></returns>
        private async Task<string> GetCompanyEmailAddress(string companyId)
        {
            // Starts as empty so that a cancelled call returns an empty string and the caller
            // shows the missing-email note.
            string cmpEmail = string.Empty;
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            #region Busy Binder

            this.AddIsBusy();
            try
            {
                cmpEmail = await this.VMService.DataService.AccountsServiceCoreAPI.GetCompanyEmailByCmpId(companyId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
            #endregion
            return cmpEmail;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Moves the typed To text into ToRecipients. The validation rule is added first so
        /// Validate can flag bad text; if everything validates, the rule is removed again. The
        /// address is trimmed, and it is added only if it matches the regex and is not already in
        /// either list. Clearing ToSearchText afterwards goes through its setter, which drops the
        /// rule and refreshes commands.
        /// </summary>
        private void AddToSearchTextToToRecipients()
        {
            this.AddToRecipientsValidations();
            if (this.Validate())
            {
                this.ValidationRules.Remove(ObservableObject.GetPropertyName(() => this.ToSearchText));
            }
            if (!string.IsNullOrWhiteSpace(this.ToSearchText))
            {
                var email = this.ToSearchText.Trim();
                if(this._emailRegex.IsMatch(email)&& !this.CachedEmailList.Contains(email))
                if (this.CachedEmailList != null)
                {
                    if (this.ToRecipients == null)
                    {
                        this.ToRecipients = new ObservableCollection<string>();
                    }
                    this.ToRecipients.Add(email);
                    this.ToSearchText = null;
                    this.CachedEmailList.Add(email);
                }
            }
        }

        /// <summary>
        /// Cc counterpart of AddToSearchTextToToRecipients with the same trim, regex and duplicate
        /// checks against the shared cache.
        /// </summary>
        private void AddCcSearchTextToCcRecipients()
        {
            this.AddCcRecipientsValidations();
            if (this.Validate())
            {
                this.ValidationRules.Remove(ObservableObject.GetPropertyName(() => this.CcSearchText));
            }
            if (!string.IsNullOrWhiteSpace(this.CcSearchText))
            {
                var email = this.CcSearchText.Trim();
                if (this._emailRegex.IsMatch(email) && !this.CachedEmailList.Contains(email))
                if (this.CachedEmailList != null)
                {
                    if (this.CcRecipients == null)
                    {
                        this.CcRecipients = new ObservableCollection<string>();
                    }
                    this.CcRecipients.Add(email);
                    this.CcSearchText = null;
                    this.CachedEmailList.Add(email);
                }
            }
        }

        /// <summary>
        /// Validates senders email id
        /// </summary>
        private bool ValidateSendersEmail()
        {
            // A blank sender address and one that fails the regex give different alerts; either
            // one stops Send.
            if (string.IsNullOrWhiteSpace(this._userEmailId))
            {
                this.VMService.DialogService.Alert("Sender’s email address not found.");
                return false;
            }
            else if (!string.IsNullOrEmpty(_userEmailId) && !this._emailRegex.IsMatch(_userEmailId))
            {
                this.VMService.DialogService.Alert("Sender’s email address is invalid.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Registers the To rule at most once, keyed by property name; the rule reports an error
        /// only when text is present and fails the regex.
        /// </summary>
        private void AddToRecipientsValidations()
        {
            if (!this.ValidationRules.ContainsKey(ObservableObject.GetPropertyName(() => this.ToSearchText)))
            {
                this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.ToSearchText), (() =>
                {
                    if (!string.IsNullOrEmpty(this.ToSearchText) && !this._emailRegex.IsMatch(this.ToSearchText))
                    {
                        return "Entered email address is invalid.";
                    }

                    return null;
                }));
            }
        }

        /// <summary>
        /// Cc version of the same rule, stored under the CcSearchText key.
        /// </summary>
        private void AddCcRecipientsValidations()
        {
            if (!this.ValidationRules.ContainsKey(ObservableObject.GetPropertyName(() => this.CcSearchText)))
            {
                this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.CcSearchText), (() =>
                {
                    if (!string.IsNullOrEmpty(this.CcSearchText) && !this._emailRegex.IsMatch(this.CcSearchText))
                    {
                        return "Entered email address is invalid.";
                    }

                    return null;
                }));
            }
        }

        private bool CanSend()
        {
            return (!string.IsNullOrWhiteSpace(this.ToSearchText) && this._emailRegex.IsMatch(this.ToSearchText))
                || (string.IsNullOrWhiteSpace(this.ToSearchText) && this.ToRecipients != null && this.ToRecipients.Any());
        }
        #endregion

        /// <summary>
        /// Requires both property validation and a valid sender before doing anything. Any address
        /// still typed in the To box is moved into ToRecipients first, so it is included in the
        /// request.
        /// </summary>
        public async void Send()
        {
            //Validate all properties i.e. subject, cc and to recepient fields which are empty
            if (this.Validate() && this.ValidateSendersEmail())
            {
                this.AddToSearchTextToToRecipients();
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();

                SalesInvoicingEmailRequest request = new SalesInvoicingEmailRequest();
                request.DocumentIds = this._documentIds;
                // Copies the recipient lists into the request, so later edits in the dialog do not
                // change what is sent.
                request.ToRecipients = this.ToRecipients.ToList();
                request.CcRecipients = this.CcRecipients.ToList();
                request.Subject = this.Subject;
                request.EmailBody = this.EmailBody;
                request.FromEmailAddress = this._userEmailId;

                // Issue path: the email request rides inside the batch request, and the dialog
                // closes whether the call succeeds or fails.
                if (this._issueRequest != null)
                {
                    this._issueRequest.EmailRequest = request;

                    this.AddIsBusy();
                    string result = null;
                    try
                    {
                        result = await this.VMService.DataService.AccountsServiceCoreAPI.VesselSalesInvoiceIssueBatch(this._issueRequest, token);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        this.RemoveIsBusy();
                    }

                    // A non-empty result counts as success; cancellation leaves it null, which
                    // shows the failure alert.
                    if (!string.IsNullOrEmpty(result))
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Question, "Sales invoice issue request successfully sent for processing.");
                        // Refreshing the Outer  VSIHistory Details Screen after VSI Issue Succeed!!
                        Messenger.Default.Send<VesselSalesInvoiceHeaderWrapperViewModel>(new VesselSalesInvoiceHeaderWrapperViewModel(),
                        "Refresh vessel sales invoice list without changing search parameter");
                    }
                    else
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Error, "Sales invoice issue request failed.");
                    }
                    this.CloseAfterSave();
                }
                else
                {
                    // Attach path: unlike the issue path, the dialog stays open on failure so the
                    // user can retry.
                    this.AddIsBusy();
                    string result = string.Empty;
                    try
                    {
                        result = await this.VMService.DataService.AccountsServiceCoreAPI.VesselSalesInvoicingAttachToEmail(request, token);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        this.RemoveIsBusy();
                    }

                    // A whitespace-only or empty result, including one left by cancellation, is
                    // treated as failure.
                    if (!string.IsNullOrWhiteSpace(result))
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Question, "Vessel Sales Invoice Attach to Email request sent successfully.");
                        this.CloseAfterSave();
                    }
                    else
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Error, "Vessel Sales Invoice Attach to Email request failed.");
                    }
                }
            }
        }

        /// <summary>
        /// Clears and drops every collection and command, then lets the base class clean up; the
        /// commands are rebuilt lazily if they are read again.
        /// </summary>
        public override void Cleanup()
        {
            if (this._documentIds != null)
            {
                this._documentIds.Clear();
                this._documentIds = null;
            }
            if (this._toRecepients != null)
            {
                this._toRecepients.Clear();
                this._toRecepients = null;
            }
            if (this._ccRecipients != null)
            {
                this._ccRecipients.Clear();
                this._ccRecipients = null;
            }
            if (this._cachedEmailList != null)
            {
                this._cachedEmailList.Clear();
                this._cachedEmailList = null;
            }
            this._toItemAddedCommand = null;
            this._ccItemAddedCommand = null;
            this._sendCommand = null;
            base.Cleanup();
        }
    }
}
