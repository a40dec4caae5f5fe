/*
 * Wraps a CompanyEntityDetails record so a view can bind to it. Most properties read and write
 * straight through to the entity: they fall back to a default when there is no entity, mark the
 * wrapper dirty only when a value really changes, and notify on every set made while an entity
 * exists. Read-only members summarise the first CompanyPayments entry as hold status, start date
 * and reason. Two commands download a document and hand the local path to Process.Start. Each
 * download swaps the current cancellation token and brackets its work with AddIsBusy and
 * RemoveIsBusy; the compliance path also creates a ProgressIndicator, which CleanupProgess
 * detaches on the UI dispatcher. CreateValidations and RemoveValidations toggle the name and
 * country rules, which apply only while CanUserUpdateDetails is true, and Cleanup drops the cached
 * commands and the indicator before the base teardown.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CompanyEntityDetailsViewModel : BaseEntityWrapper<CompanyEntityDetails>
    {
        #region PrivateFields
        /// <summary>
        /// Guards CreateValidations and RemoveValidations so the two rules are registered at most
        /// once and removed only if present; it is true exactly between a CreateValidations call
        /// and the next RemoveValidations call.
        /// </summary>
        private bool _hasValidations;
        /// <summary>
        /// Backing store for CanUserUpdateDetails, which the validation rules read each time they
        /// are evaluated.
        /// </summary>
        private bool _canUserUpdateDetails;
        /// <summary>
        /// Backing store for Progress; it is non-null from CreateProgess until CleanupProgess
        /// clears it on the dispatcher.
        /// </summary>
        private ProgressIndicator _progress;
        /// <summary>
        /// Backing store for IsTermsAndConditionDoc, a plain flag with no tie to the entity.
        /// </summary>
        private bool _isTermsAndConditionDoc;
        private string _termsAndConditionDocId;
        #endregion

        #region support properties
        public bool? IsSupplierOnhold
        {
            // Reads only the first CompanyPayments entry. A missing entity, a null collection and
            // an empty collection all give false rather than null, so null comes back only when
            // the first payment's CopIsOnHold is itself null. The collection is evaluated once by
            // Any and again by FirstOrDefault.
            get { if (Entity != null) return Entity.CompanyPayments == null || !Entity.CompanyPayments.Any() ? false : Entity.CompanyPayments.FirstOrDefault().CopIsOnHold; else return false; }
        }

        public DateTime? OnHoldStartDate
        {
            // With no entity or no payments this returns new DateTime(), which is
            // DateTime.MinValue wrapped in a nullable, not null. A binding therefore gets a real
            // but minimal date instead of an empty value, and callers that test HasValue will see
            // true in that case.
            get { if (Entity != null) return Entity.CompanyPayments == null || !Entity.CompanyPayments.Any() ? new DateTime?(new DateTime()) : Entity.CompanyPayments.FirstOrDefault().CopStartDate; else return new DateTime?(new DateTime()); }
        }

        public string OnHoldReason
        {
            // Returns null in three cases: no entity, no payments, or a first payment with no
            // PurchAttributeLookup. Only when all three are present does it return that lookup's
            // PatDescription. For example, a single payment whose lookup is null gives null, not
            // an empty string.
            get { if (Entity != null) return Entity.CompanyPayments == null || !Entity.CompanyPayments.Any() || Entity.CompanyPayments.FirstOrDefault().PurchAttributeLookup == null ? null : Entity.CompanyPayments.FirstOrDefault().PurchAttributeLookup.PatDescription; else return null; }
        }

        public string TermsAndConditionDoc
        {
            get
            {
                // Passes through to the entity and gives null when there is none;
                // ViewDocumentAsync reads this value as the document id it downloads.
                return (Entity == null) ? default(string) : Entity.TermsAndConditionDoc;
            }
            set
            {
                // When there is no entity the assignment is dropped silently and no notification
                // is raised, so the binding keeps showing null.
                if (Entity != null)
                {
                    // String equality is by value, so setting the same text again is not a change,
                    // but null and an empty string are different and switching between them counts
                    // as one.
                    if (!(Object.Equals(Entity.TermsAndConditionDoc, value)))
                    {
                        Entity.TermsAndConditionDoc = value;
                        // AddConditionalIsDirty runs only when the stored value really changes.
                        this.AddConditionalIsDirty();
                    }

                    // Raised whenever an entity exists, even when the value did not change, so
                    // bindings are refreshed on every set.
                    RaisePropertyChanged(() => TermsAndConditionDoc);
                }
            }
        }

        #endregion

        #region Commands 
        private RelayCommand<string> _viewDocumentCommand;
        public RelayCommand<string> ViewDocumentCommand
        {
            get
            {
                // The command is built lazily on the first get and cached in the field. Cleanup
                // nulls the field, so a get after Cleanup builds a fresh one. The string command
                // parameter is passed on to ViewComplianceDocument, and with no canExecute
                // delegate the command is always enabled.
                return _viewDocumentCommand ?? (_viewDocumentCommand = new RelayCommand<string>(ViewComplianceDocument));
            }
        }

        private RelayCommand _viewTermsAndConditionCommand;
        public RelayCommand ViewTermsAndConditionCommand
        {
            get
            {
                // Cached like ViewDocumentCommand. It takes no parameter because ViewFile reads
                // the id from TermsAndConditionDoc, and it is also reset by Cleanup.
                return _viewTermsAndConditionCommand ?? (_viewTermsAndConditionCommand = new RelayCommand(ViewFile));
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Registers the company-name and country rules. Both depend on CanUserUpdateDetails, so a
        /// user who cannot edit never sees these messages, whatever the field values are.
        /// </summary>
        public void CreateValidations()
        {
            // A second call while the rules are already registered does nothing, so they cannot be
            // added twice.
            if (!_hasValidations)
            {
                // IsNullOrWhiteSpace treats null, "" and "   " alike. For example, with
                // CanUserUpdateDetails true and CmpName "   " the rule yields "Company name cannot
                // be blank". With CanUserUpdateDetails false it yields string.Empty, the no-error
                // value, whatever the name is.
                AddPropertyValidation(() => CmpName, () => CanUserUpdateDetails && string.IsNullOrWhiteSpace(CmpName) ? "Company name cannot be blank" : string.Empty);
                // Same shape for CntId: blank or whitespace while editing is allowed gives
                // "Country cannot be blank.", and anything else gives string.Empty.
                AddPropertyValidation(() => CntId, () => CanUserUpdateDetails && string.IsNullOrWhiteSpace(CntId) ? "Country cannot be blank." : string.Empty);
                // The flag is set only after both rules are in place; RemoveValidations checks it
                // before removing anything.
                _hasValidations = true;
            }
        }

        /// <summary>
        /// Undoes CreateValidations. Afterwards CreateValidations can register the rules again
        /// because the guard flag is reset.
        /// </summary>
        public void RemoveValidations()
        {
            // Calling this when no rules were registered does nothing, so RemovePropertyValidation
            // is never called for a rule that was not added here.
            if (_hasValidations)
            {
                RemovePropertyValidation(() => CmpName);
                RemovePropertyValidation(() => CntId);
                // Reset last, after both removals.
                _hasValidations = false;
            }
        }
        #endregion

        #region private methods

        /// <summary>
        /// Entry point for ViewDocumentCommand. A null, empty or whitespace identifier is ignored,
        /// so no busy state or progress indicator is created for it.
        /// </summary>
        private void ViewComplianceDocument(string documentIdentifier)
        {
            if (!string.IsNullOrWhiteSpace(documentIdentifier))
            {
                // The returned Task is not awaited. The command handler returns at the first await
                // inside DownloadFile, and the rest of the download, the file open and the cleanup
                // run later as its continuation.
                DownloadFile(documentIdentifier);
            }
        }

        /// <summary>
        /// Downloads a company document by identifier and opens it. The order is: mark busy, swap
        /// the cancellation token, make sure a progress indicator exists, download, open or report,
        /// then clear progress and busy. Cancellation ends quietly with no message and nothing
        /// opened; any other failure shows "Document could not be downloaded." and also opens
        /// nothing.
        /// </summary>
        private async Task DownloadFile(string documentIdentifier)
        {
            // Stays null unless the download returns a path, and the open step below is keyed on
            // it. A cancelled or failed download therefore falls straight through to cleanup.
            string documentPath = null;
            if (!string.IsNullOrWhiteSpace(documentIdentifier))
            {
                // Paired with the RemoveIsBusy call at the end of the method, which runs on every
                // path that reaches it.
                AddIsBusy();
                // The previous current token is released before the new one is created, so the
                // token made on the next line is the current one while this download runs.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                // Reuses an existing indicator if there is one, so ProgressComplete is subscribed
                // only once per indicator.
                CreateProgess();
                try
                {
                    // Uses the COMPANYDOCUMENTS category and passes Progress and the new token.
                    // Progress is read at the moment of the call, just after CreateProgess has
                    // made sure it is set.
                    documentPath = await VMService.DataService.DocumentService.DownloadCloudDocument(documentIdentifier, null, DocumentCategory.COMPANYDOCUMENTS, Progress, cancelToken);
                }
                catch (OperationCanceledException) { }
                catch (Exception)
                {
                    // Any failure other than cancellation is reported to the user with a fixed
                    // message, and the exception itself is not kept.
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Document could not be downloaded.");
                }
            }

            // A null or whitespace path means nothing to open, whether the identifier was blank or
            // the download was cancelled or failed.
            if (!string.IsNullOrWhiteSpace(documentPath))
            {
                // The returned path is checked on disk first, so a path to a file that is no
                // longer there gives a message instead of a failed Process.Start call.
                if (File.Exists(documentPath))
                {
                    // The local file path is passed as is to Process.Start.
                    System.Diagnostics.Process.Start(documentPath);
                }
                else
                {
                    // Shown when the service returned a path but no file exists there.
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Document does not exist.");
                }
            }

            // Runs after success, cancellation, failure, or a blank identifier. The progress
            // indicator and busy state are cleared in every case that reaches here.
            CleanupProgess();
            RemoveIsBusy();
        }

        /// <summary>
        /// Called when the indicator raises ProgressComplete. It can run before or after the final
        /// CleanupProgess in DownloadFile; whichever runs second finds Progress already null and
        /// does nothing.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Creates the indicator only when none exists and wires its completion event to
        /// ProgressIndicatorOnProgressComplete.
        /// </summary>
        private void CreateProgess()
        {
            // If an earlier download left an indicator in place, this one is reused rather than
            // replaced, so no second handler is added to it.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                // This subscription makes the indicator hold a reference to this view model until
                // CleanupProgess removes the handler.
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Handler for ViewTermsAndConditionCommand. RelayCommand takes a void Action, so the async
        /// method is started here and its Task is stored in a local that nothing awaits.
        /// </summary>
        private void ViewFile()
        {
            // The download runs in the background; ViewDocumentAsync handles busy state.
            var task = ViewDocumentAsync();
        }

        /// <summary>
        /// Downloads the terms-and-conditions document named by TermsAndConditionDoc and opens it.
        /// Unlike DownloadFile it creates no progress indicator and shows no message on a failed
        /// download.
        /// </summary>
        private async Task ViewDocumentAsync()
        {
            // A blank TermsAndConditionDoc makes the whole method a no-op: no busy state and no
            // token change.
            if (!string.IsNullOrWhiteSpace(TermsAndConditionDoc))
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                string documentPath = null;
                try
                {
                    // The request carries the entity's document id as EttId and a fixed EtxId
                    // value, and the second argument is null. This goes through a different
                    // service from the one DownloadFile uses.
                    documentPath = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new Framework.Common.Model.DocumentAPI.DownloadDocumentRequest
                    {
                        EttId = TermsAndConditionDoc,
                        EtxId = "GLAS00000238",
                    }, null, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    // In a finally block, so busy state is cleared after success, cancellation or
                    // any exception. Exceptions other than cancellation are not caught here; after
                    // this block runs they leave through the returned Task.
                    RemoveIsBusy();
                }
                // Reached only after a normal completion or a swallowed cancellation, and a
                // cancelled call leaves documentPath null, so nothing opens.
                if (!string.IsNullOrWhiteSpace(documentPath))
                {
                    if (File.Exists(documentPath))
                    {
                        System.Diagnostics.Process.Start(documentPath);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Document does not exist.");
                    }
                    return;
                }
            }

        }

        /// <summary>
        /// Detaches and clears the progress indicator. The work is sent through the application
        /// dispatcher so the Progress property changes on the UI thread. Dispatcher.Invoke is
        /// synchronous, so the caller waits until the work has run, and when called from the UI
        /// thread it runs inline.
        /// </summary>
        private void CleanupProgess()
        {
            // Application.Current.Dispatcher is the WPF application's UI dispatcher.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                if (Progress != null)
                {
                    // The handler is removed before the reference is dropped, so the old indicator
                    // no longer points back at this view model and a late ProgressComplete from it
                    // does not call in again.
                    Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                    // Setting the property rather than the field raises the change notification,
                    // so any bound progress display drops the old indicator.
                    Progress = null;
                }
            }));
        }

        /// <summary>
        /// Tears down what this class owns, then calls the base. The order keeps this class's own
        /// state released before the base teardown runs.
        /// </summary>
        public override void Cleanup()
        {
            _viewDocumentCommand = null;
            _viewTermsAndConditionCommand = null;
            // Safe to call even when no download ever ran, because CleanupProgess checks for a
            // null indicator.
            CleanupProgess();
            // Called last so the base teardown runs after the commands and indicator are gone.
            base.Cleanup();
        }
        #endregion

        /// <summary>
        ///  Gets or sets the CmpAddr  
        /// </summary>         
        public string CmpAddr
        {
            // Every string pass-through below follows this shape: null when there is no entity,
            // otherwise the entity's stored value.
            get { return Entity == null ? null : Entity.CmpAddr; }
            // Every pass-through setter in this class has the same three rules: it ignores the
            // value with no entity, marks dirty only on a real change, and notifies on every set
            // while an entity exists.
            set
            {
                 if (Entity != null)
                 {
                     // object.Equals compares strings by content. For example, replacing "1 High
                     // St" with an equal string is not a change, while replacing null with "" is.
                     if (!object.Equals(Entity.CmpAddr, value))
                     {
                         Entity.CmpAddr = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpAddr);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpAlternateCode  
        /// </summary>         
        public string CmpAlternateCode
        {
            get { return Entity == null ? null : Entity.CmpAlternateCode; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpAlternateCode, value))
                     {
                         Entity.CmpAlternateCode = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpAlternateCode);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpAuxcode  
        /// </summary>         
        public string CmpAuxcode
        {
            get { return Entity == null ? null : Entity.CmpAuxcode; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpAuxcode, value))
                     {
                         Entity.CmpAuxcode = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpAuxcode);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpAuxiliaryCode  
        /// </summary>         
        public string CmpAuxiliaryCode
        {
            get { return Entity == null ? null : Entity.CmpAuxiliaryCode; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpAuxiliaryCode, value))
                     {
                         Entity.CmpAuxiliaryCode = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpAuxiliaryCode);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpBlocked  
        /// </summary>         
        public bool? CmpBlocked
        {
            // new bool?() is null, so with no entity the view sees an unset tri-state value, not
            // false.
            get { return Entity == null ? new bool?() : Entity.CmpBlocked; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpBlocked, value))
                     {
                         Entity.CmpBlocked = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpBlocked);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpCoyId  
        /// </summary>         
        public string CmpCoyId
        {
            get { return Entity == null ? null : Entity.CmpCoyId; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpCoyId, value))
                     {
                         Entity.CmpCoyId = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpCoyId);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpCurrent  
        /// </summary>         
        public byte? CmpCurrent
        {
            // new Byte?() is null when there is no entity. Setting the same byte value boxes both
            // sides, and object.Equals compares the boxed values, so it is not treated as a
            // change.
            get { return Entity == null ? new Byte?() : Entity.CmpCurrent; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpCurrent, value))
                     {
                         Entity.CmpCurrent = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpCurrent);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpDateActive  
        /// </summary>         
        public DateTime? CmpDateActive
        {
            // A missing entity gives a null date here, unlike OnHoldStartDate, which gives
            // DateTime.MinValue in that case.
            get { return Entity == null ? new DateTime?() : Entity.CmpDateActive; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpDateActive, value))
                     {
                         Entity.CmpDateActive = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpDateActive);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpDateExpiry  
        /// </summary>         
        public DateTime? CmpDateExpiry
        {
            get { return Entity == null ? new DateTime?() : Entity.CmpDateExpiry; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpDateExpiry, value))
                     {
                         Entity.CmpDateExpiry = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpDateExpiry);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpDeleted  
        /// </summary>         
        public bool CmpDeleted
        {
            // A non-nullable flag, so a missing entity reads as false and cannot be told apart
            // from a stored false.
            get { return Entity == null ? false : Entity.CmpDeleted; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpDeleted, value))
                     {
                         Entity.CmpDeleted = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpDeleted);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpEcommerceId  
        /// </summary>         
        public string CmpEcommerceId
        {
            get { return Entity == null ? null : Entity.CmpEcommerceId; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpEcommerceId, value))
                     {
                         Entity.CmpEcommerceId = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpEcommerceId);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpEmail  
        /// </summary>         
        public string CmpEmail
        {
            get { return Entity == null ? null : Entity.CmpEmail; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpEmail, value))
                     {
                         Entity.CmpEmail = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpEmail);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpFacebookId  
        /// </summary>         
        public string CmpFacebookId
        {
            get { return Entity == null ? null : Entity.CmpFacebookId; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpFacebookId, value))
                     {
                         Entity.CmpFacebookId = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpFacebookId);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpFax  
        /// </summary>         
        public string CmpFax
        {
            get { return Entity == null ? null : Entity.CmpFax; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpFax, value))
                     {
                         Entity.CmpFax = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpFax);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpHeadOffice  
        /// </summary>         
        public string CmpHeadOffice
        {
            get { return Entity == null ? null : Entity.CmpHeadOffice; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpHeadOffice, value))
                     {
                         Entity.CmpHeadOffice = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpHeadOffice);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpHoldingAccId  
        /// </summary>         
        public string CmpHoldingAccId
        {
            get { return Entity == null ? null : Entity.CmpHoldingAccId; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpHoldingAccId, value))
                     {
                         Entity.CmpHoldingAccId = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpHoldingAccId);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpHoldingCoy  
        /// </summary>         
        public string CmpHoldingCoy
        {
            get { return Entity == null ? null : Entity.CmpHoldingCoy; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpHoldingCoy, value))
                     {
                         Entity.CmpHoldingCoy = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpHoldingCoy);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpId  
        /// </summary>         
        public string CmpId
        {
            get { return Entity == null ? null : Entity.CmpId; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpId, value))
                     {
                         Entity.CmpId = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpId);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpImonumber  
        /// </summary>         
        public string CmpImonumber
        {
            get { return Entity == null ? null : Entity.CmpImonumber; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpImonumber, value))
                     {
                         Entity.CmpImonumber = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpImonumber);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpInvTravelType  
        /// </summary>         
        public string CmpInvTravelType
        {
            get { return Entity == null ? null : Entity.CmpInvTravelType; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpInvTravelType, value))
                     {
                         Entity.CmpInvTravelType = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpInvTravelType);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpIso9000  
        /// </summary>         
        public byte CmpIso9000
        {
            // A missing entity reads as 0, the byte default.
            get { return Entity == null ? (byte)0 : Entity.CmpIso9000; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpIso9000, value))
                     {
                         Entity.CmpIso9000 = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpIso9000);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpLegalEntity  
        /// </summary>         
        public string CmpLegalEntity
        {
            get { return Entity == null ? null : Entity.CmpLegalEntity; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpLegalEntity, value))
                     {
                         Entity.CmpLegalEntity = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpLegalEntity);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpLocaloffice  
        /// </summary>         
        public string CmpLocaloffice
        {
            get { return Entity == null ? null : Entity.CmpLocaloffice; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpLocaloffice, value))
                     {
                         Entity.CmpLocaloffice = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpLocaloffice);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpLocCode  
        /// </summary>         
        public string CmpLocCode
        {
            get { return Entity == null ? null : Entity.CmpLocCode; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpLocCode, value))
                     {
                         Entity.CmpLocCode = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpLocCode);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpLogo  
        /// </summary>         
        public byte[] CmpLogo
        {
            // The logo is handed over as the entity's own array reference, not a copy made here.
            get { return Entity == null ? null : Entity.CmpLogo; }
            set
            {
                 if (Entity != null)
                 {
                     // For arrays object.Equals compares references. A new array with the same
                     // bytes counts as a change and marks dirty, while changing bytes inside the
                     // array already stored bypasses this setter altogether.
                     if (!object.Equals(Entity.CmpLogo, value))
                     {
                         Entity.CmpLogo = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpLogo);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpLogoName  
        /// </summary>         
        public string CmpLogoName
        {
            get { return Entity == null ? null : Entity.CmpLogoName; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpLogoName, value))
                     {
                         Entity.CmpLogoName = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpLogoName);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpBelvito  
        /// </summary>         
        public bool CmpBelvito
        {
            get { return Entity == null ? false : Entity.CmpBelvito; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpBelvito, value))
                     {
                         Entity.CmpBelvito = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpBelvito);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpBelvitoTier  
        /// </summary>         
        public int? CmpBelvitoTier
        {
            get { return Entity == null ? new int?() : Entity.CmpBelvitoTier; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpBelvitoTier, value))
                     {
                         Entity.CmpBelvitoTier = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpBelvitoTier);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpMgmtType  
        /// </summary>         
        public string CmpMgmtType
        {
            get { return Entity == null ? null : Entity.CmpMgmtType; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpMgmtType, value))
                     {
                         Entity.CmpMgmtType = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpMgmtType);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpMobile  
        /// </summary>         
        public string CmpMobile
        {
            get { return Entity == null ? null : Entity.CmpMobile; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpMobile, value))
                     {
                         Entity.CmpMobile = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpMobile);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpName  
        /// </summary>         
        public string CmpName
        {
            // CmpName is one of the two fields checked by the rule that CreateValidations
            // registers.
            get { return Entity == null ? null : Entity.CmpName; }
            set
            {
                 if (Entity != null)
                 {
                     // A whitespace-only name passes this equality check as a change, and the
                     // registered rule then reports it as blank while CanUserUpdateDetails is
                     // true.
                     if (!object.Equals(Entity.CmpName, value))
                     {
                         Entity.CmpName = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpName);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpNote  
        /// </summary>         
        public string CmpNote
        {
            get { return Entity == null ? null : Entity.CmpNote; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpNote, value))
                     {
                         Entity.CmpNote = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpNote);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpParentId  
        /// </summary>         
        public string CmpParentId
        {
            get { return Entity == null ? null : Entity.CmpParentId; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpParentId, value))
                     {
                         Entity.CmpParentId = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpParentId);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpPostCode  
        /// </summary>         
        public string CmpPostCode
        {
            get { return Entity == null ? null : Entity.CmpPostCode; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpPostCode, value))
                     {
                         Entity.CmpPostCode = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpPostCode);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpPreferredCom  
        /// </summary>         
        public string CmpPreferredCom
        {
            get { return Entity == null ? null : Entity.CmpPreferredCom; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpPreferredCom, value))
                     {
                         Entity.CmpPreferredCom = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpPreferredCom);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpRatingId  
        /// </summary>         
        public string CmpRatingId
        {
            get { return Entity == null ? null : Entity.CmpRatingId; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpRatingId, value))
                     {
                         Entity.CmpRatingId = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpRatingId);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpRegno  
        /// </summary>         
        public string CmpRegno
        {
            get { return Entity == null ? null : Entity.CmpRegno; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpRegno, value))
                     {
                         Entity.CmpRegno = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpRegno);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpShortname  
        /// </summary>         
        public string CmpShortname
        {
            get { return Entity == null ? null : Entity.CmpShortname; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpShortname, value))
                     {
                         Entity.CmpShortname = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpShortname);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpSkypeId  
        /// </summary>         
        public string CmpSkypeId
        {
            get { return Entity == null ? null : Entity.CmpSkypeId; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpSkypeId, value))
                     {
                         Entity.CmpSkypeId = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpSkypeId);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpState  
        /// </summary>         
        public string CmpState
        {
            get { return Entity == null ? null : Entity.CmpState; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpState, value))
                     {
                         Entity.CmpState = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpState);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpSuptype  
        /// </summary>         
        public string CmpSuptype
        {
            get { return Entity == null ? null : Entity.CmpSuptype; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpSuptype, value))
                     {
                         Entity.CmpSuptype = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpSuptype);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpTaxnumber  
        /// </summary>         
        public string CmpTaxnumber
        {
            get { return Entity == null ? null : Entity.CmpTaxnumber; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpTaxnumber, value))
                     {
                         Entity.CmpTaxnumber = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpTaxnumber);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpTaxRegistered  
        /// </summary>         
        public bool? CmpTaxRegistered
        {
            get { return Entity == null ? new bool?() : Entity.CmpTaxRegistered; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpTaxRegistered, value))
                     {
                         Entity.CmpTaxRegistered = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpTaxRegistered);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpTelephone  
        /// </summary>         
        public string CmpTelephone
        {
            get { return Entity == null ? null : Entity.CmpTelephone; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpTelephone, value))
                     {
                         Entity.CmpTelephone = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpTelephone);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpTelex  
        /// </summary>         
        public string CmpTelex
        {
            get { return Entity == null ? null : Entity.CmpTelex; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpTelex, value))
                     {
                         Entity.CmpTelex = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpTelex);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpTitle  
        /// </summary>         
        public string CmpTitle
        {
            get { return Entity == null ? null : Entity.CmpTitle; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpTitle, value))
                     {
                         Entity.CmpTitle = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpTitle);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpTown  
        /// </summary>         
        public string CmpTown
        {
            get { return Entity == null ? null : Entity.CmpTown; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpTown, value))
                     {
                         Entity.CmpTown = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpTown);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpUpdatedBy  
        /// </summary>         
        public string CmpUpdatedBy
        {
            get { return Entity == null ? null : Entity.CmpUpdatedBy; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpUpdatedBy, value))
                     {
                         Entity.CmpUpdatedBy = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpUpdatedBy);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpUpdatedOn  
        /// </summary>         
        public DateTime CmpUpdatedOn
        {
            // new DateTime() is DateTime.MinValue, so a missing entity reads as the minimum date,
            // not as an absent value.
            get { return Entity == null ? new DateTime() : Entity.CmpUpdatedOn; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpUpdatedOn, value))
                     {
                         Entity.CmpUpdatedOn = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpUpdatedOn);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpVesselCostCentre  
        /// </summary>         
        public string CmpVesselCostCentre
        {
            get { return Entity == null ? null : Entity.CmpVesselCostCentre; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpVesselCostCentre, value))
                     {
                         Entity.CmpVesselCostCentre = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpVesselCostCentre);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CmpWww  
        /// </summary>         
        public string CmpWww
        {
            get { return Entity == null ? null : Entity.CmpWww; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.CmpWww, value))
                     {
                         Entity.CmpWww = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CmpWww);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the CntId  
        /// </summary>         
        public string CntId
        {
            // CntId is the second field checked by the rule that CreateValidations registers; it
            // is stored separately from the Country object below.
            get { return Entity == null ? null : Entity.CntId; }
            set
            {
                 if (Entity != null)
                 {
                     // Changing CntId does not touch Country, and setting Country does not change
                     // CntId here.
                     if (!object.Equals(Entity.CntId, value))
                     {
                         Entity.CntId = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => CntId);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the NonMarine  
        /// </summary>         
        public bool? NonMarine
        {
            get { return Entity == null ? new bool?() : Entity.NonMarine; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.NonMarine, value))
                     {
                         Entity.NonMarine = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => NonMarine);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the Rowguid  
        /// </summary>         
        public Guid Rowguid
        {
            // new Guid() is Guid.Empty, the all-zero value, returned when there is no entity.
            get { return Entity == null ? new Guid() : Entity.Rowguid; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.Rowguid, value))
                     {
                         Entity.Rowguid = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => Rowguid);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the Country  
        /// </summary>         
        public CountryEntityDetails Country
        {
            get { return Entity == null ? null : Entity.Country; }
            set
            {
                 if (Entity != null)
                 {
                     // Whether a new Country counts as a change depends on object.Equals, which
                     // uses the Equals behaviour of CountryEntityDetails.
                     if (!object.Equals(Entity.Country, value))
                     {
                         Entity.Country = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => Country);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the ProcurementType  
        /// </summary>         
        public string ProcurementType
        {
            get { return Entity == null ? null : Entity.ProcurementType; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.ProcurementType, value))
                     {
                         Entity.ProcurementType = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => ProcurementType);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the IsGroupCompany  
        /// </summary>         
        public bool IsGroupCompany
        {
            get { return Entity == null ? false : Entity.IsGroupCompany; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.IsGroupCompany, value))
                     {
                         Entity.IsGroupCompany = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => IsGroupCompany);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the DefaultCurrency  
        /// </summary>         
        public string DefaultCurrency
        {
            get { return Entity == null ? null : Entity.DefaultCurrency; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.DefaultCurrency, value))
                     {
                         Entity.DefaultCurrency = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => DefaultCurrency);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the IsCompanyCertified  
        /// </summary>         
        public bool IsCompanyCertified
        {
            get { return Entity == null ? false : Entity.IsCompanyCertified; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.IsCompanyCertified, value))
                     {
                         Entity.IsCompanyCertified = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => IsCompanyCertified);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the IsSDocCompliance  
        /// </summary>         
        public bool IsSDocCompliance
        {
            get { return Entity == null ? false : Entity.IsSDocCompliance; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.IsSDocCompliance, value))
                     {
                         Entity.IsSDocCompliance = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => IsSDocCompliance);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the SDocComplianceDocumentId  
        /// </summary>         
        public string SDocComplianceDocumentId
        {
            get { return Entity == null ? null : Entity.SDocComplianceDocumentId; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.SDocComplianceDocumentId, value))
                     {
                         Entity.SDocComplianceDocumentId = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => SDocComplianceDocumentId);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the IsLogoAvailable  
        /// </summary>         
        public bool IsLogoAvailable
        {
            get { return Entity == null ? false : Entity.IsLogoAvailable; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.IsLogoAvailable, value))
                     {
                         Entity.IsLogoAvailable = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => IsLogoAvailable);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the IsSupplierAuditCompleted  
        /// </summary>         
        public bool IsSupplierAuditCompleted
        {
            get { return Entity == null ? false : Entity.IsSupplierAuditCompleted; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.IsSupplierAuditCompleted, value))
                     {
                         Entity.IsSupplierAuditCompleted = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => IsSupplierAuditCompleted);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the SupplierAuditStartDate  
        /// </summary>         
        public DateTime? SupplierAuditStartDate
        {
            get { return Entity == null ? new DateTime?() : Entity.SupplierAuditStartDate; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.SupplierAuditStartDate, value))
                     {
                         Entity.SupplierAuditStartDate = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => SupplierAuditStartDate);
                 }
            }
        }

        /// <summary>
        ///  Gets or sets the SupplierAuditEndDate  
        /// </summary>         
        public DateTime? SupplierAuditEndDate
        {
            get { return Entity == null ? new DateTime?() : Entity.SupplierAuditEndDate; }
            set
            {
                 if (Entity != null)
                 {
                     if (!object.Equals(Entity.SupplierAuditEndDate, value))
                     {
                         Entity.SupplierAuditEndDate = value;
                         AddConditionalIsDirty();
                     }
                     RaisePropertyChanged(() => SupplierAuditEndDate);
                 }
            }
        }

        /// <summary>
        /// Wraps an entity the caller supplies. The third base argument is false here and true in
        /// the constructor that creates its own CompanyEntityDetails, and the fourth is fixed at
        /// true.
        /// </summary>
        public CompanyEntityDetailsViewModel(CompanyEntityDetails entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        /// <summary>
        /// Runs only the base parameterless constructor. If that leaves Entity null, every
        /// pass-through getter returns its default and every setter does nothing.
        /// </summary>
        public CompanyEntityDetailsViewModel()
        {
        }

        /// <summary>
        /// Creates a fresh CompanyEntityDetails and passes the caller's isStartMarkingDirty to the
        /// base. It is the only constructor here that calls OnInitialised.
        /// </summary>
        public CompanyEntityDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CompanyEntityDetails(), context, true, isStartMarkingDirty, true)
        {
            // Called after the base constructor has run with the new entity.
            OnInitialised();
        }


        /// <summary>
        /// Read by both validation rules each time they run. While it is false, blank name and
        /// country produce no message.
        /// </summary>
        public bool CanUserUpdateDetails
        {
            get { return _canUserUpdateDetails; }
            // No equality check: every assignment, even of the same value, stores it and raises
            // the notification.
            set
            {
                _canUserUpdateDetails = value;
                RaisePropertyChanged(() => CanUserUpdateDetails);
            }
        }

        /// <summary>
        /// Set by CreateProgess and cleared by CleanupProgess, and DownloadFile passes it to the
        /// download call. Each assignment raises a notification.
        /// </summary>
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set
            {
                _progress = value;
                RaisePropertyChanged(() => Progress);
            }
        }

        /// <summary>
        /// Like the two-argument entity constructor, but the caller chooses the fourth base
        /// argument, isStartMarkingDirty, instead of it being fixed at true.
        /// </summary>
        public CompanyEntityDetailsViewModel(CompanyEntityDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains with isStartMarkingDirty set to true, so it builds a new entity and runs
        /// OnInitialised.
        /// </summary>
        public CompanyEntityDetailsViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// A view-side flag with its own backing field, not stored on the entity. Every assignment
        /// raises a notification, even when the value is unchanged.
        /// </summary>
        public bool IsTermsAndConditionDoc
        {
            get { return _isTermsAndConditionDoc; }
            set
            {
                _isTermsAndConditionDoc = value;
                RaisePropertyChanged(() => IsTermsAndConditionDoc);
            }
        }
    }
}
