/*
 * Wraps a CrewTransactionDetailResponse entity for editing. Each pass-through property writes to
 * the entity, marks the wrapper dirty only when the value really differs, and raises a change
 * notification whenever an entity is present. At construction it builds an attachment collection
 * from the entity's ObaId and VesselId. When ObaId is filled it refreshes that collection and,
 * once the refresh completes, listens for attachment edits; each edit marks the wrapper dirty,
 * re-announces IsDocumentAdded after a delay and invokes the IsCollectionChanged callback. Two
 * validations are registered: a transaction date is required once an input amount exists, and an
 * earning whose amount reaches its currency's limit needs a non-deleted attachment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Model.Marine.OnboardCrewing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewTransactionDetailResponseViewModel : BaseEntityWrapper<CrewTransactionDetailResponse>
    {
        #region Public Events

        /// <summary>
        /// On Collection Changed Event
        /// </summary>
        public Action IsCollectionChanged;

        #endregion

        #region Private Variables

        /// <summary>
        /// Threshold Limit
        /// </summary>
        private TransactionThresholdLimit _thresholdLimit;

        /// <summary>
        /// Is Visible
        /// </summary>
        private bool _isVisible;

        /// <summary>
        /// Is Account Open
        /// </summary>
        private bool _isAccountOpen;

        /// <summary>
        /// Attachment List
        /// </summary>
        private DocumentDetailCollectionViewModel _attachmentList;

        /// <summary>
        /// Threshold Limits
        /// </summary>
        private List<TransactionThresholdLimit> _thresholdLimits;

        #endregion

        #region Public Properties

        /// <summary>
        /// Get / Set Oba Id
        /// </summary>
        public string ObaId
        {
            // Like every entity-backed property below, the getter yields null when no entity is
            // wrapped, and the setter then does nothing at all. With an entity, the setter stores
            // the value and marks dirty only when it differs, but raises the change notification
            // even when the same value is assigned again.
            get { return Entity?.ObaId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ObaId, value))
                    {
                        // The attachment collection's SourceId was read from the entity once in
                        // OnInitialised, so changing ObaId afterwards does not change which
                        // attachments that collection refers to.
                        Entity.ObaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ObaId);
                }
            }
        }

        /// <summary>
        /// Get / Set Interlinked Oba Id
        /// </summary>
        public string InterlinkedObaId
        {
            get { return Entity?.InterlinkedObaId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InterlinkedObaId, value))
                    {
                        Entity.InterlinkedObaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InterlinkedObaId);
                }
            }
        }

        /// <summary>
        /// Get / Set Vessel Id
        /// </summary>
        public string VesselId
        {
            get { return Entity?.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        // VesselId was likewise copied into the attachment parameters at
                        // construction, so this change does not reach them.
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Get / Set Transaction Date
        /// </summary>
        public DateTime? TransactionDate
        {
            // Checked by the date rule in CreateValidations: a null date is an error only while
            // TransactionInputAmount has a value.
            get { return Entity?.TransactionDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TransactionDate, value))
                    {
                        Entity.TransactionDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TransactionDate);
                }
            }
        }

        /// <summary>
        /// Get / Set Transaction Type Id
        /// </summary>
        public string TransactionTypeId
        {
            // Only when this equals the Earning key value does ValidatePaymentLimitAmount apply
            // the threshold check; any other value, including null, passes that check.
            get { return Entity?.TransactionTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TransactionTypeId, value))
                    {
                        Entity.TransactionTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TransactionTypeId);
                }
            }
        }

        /// <summary>
        /// Get / Set Transaction Type
        /// </summary>
        public string TransactionType
        {
            get { return Entity?.TransactionType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TransactionType, value))
                    {
                        Entity.TransactionType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TransactionType);
                }
            }
        }

        /// <summary>
        /// Get / Set Transaction Input Amount
        /// </summary>
        public decimal? TransactionInputAmount
        {
            // Compared against the limit of the ThresholdLimits entry whose currency matches
            // InputCurrencyId; a null amount counts as zero in that comparison through
            // GetValueOrDefault.
            get { return Entity?.TransactionInputAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TransactionInputAmount, value))
                    {
                        Entity.TransactionInputAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TransactionInputAmount);
                }
            }
        }

        /// <summary>
        /// Get / Set Input Currency Id
        /// </summary>
        public string InputCurrencyId
        {
            // Selects the threshold entry. Matching goes through Equals on strings, so it is exact
            // and case-sensitive, and a currency missing from a non-null ThresholdLimits makes an
            // earning invalid.
            get { return Entity?.InputCurrencyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InputCurrencyId, value))
                    {
                        Entity.InputCurrencyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InputCurrencyId);
                }
            }
        }

        /// <summary>
        /// Get / Set Transaction Base Amount
        /// </summary>
        public decimal? TransactionBaseAmount
        {
            get { return Entity?.TransactionBaseAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TransactionBaseAmount, value))
                    {
                        Entity.TransactionBaseAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TransactionBaseAmount);
                }
            }
        }

        /// <summary>
        /// Get / Set Base Currency Id
        /// </summary>
        public string BaseCurrencyId
        {
            get { return Entity?.BaseCurrencyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BaseCurrencyId, value))
                    {
                        Entity.BaseCurrencyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BaseCurrencyId);
                }
            }
        }

        /// <summary>
        /// Get / Set Remark
        /// </summary>
        public string Remark
        {
            get { return Entity?.Remark; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Remark, value))
                    {
                        Entity.Remark = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Remark);
                }
            }
        }

        /// <summary>
        /// Get / Set Account Status Id
        /// </summary>
        public string AccountStatusId
        {
            get { return Entity?.AccountStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountStatusId, value))
                    {
                        Entity.AccountStatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountStatusId);
                }
            }
        }

        /// <summary>
        /// Get / Set Account Status
        /// </summary>
        public string AccountStatus
        {
            get { return Entity?.AccountStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountStatus, value))
                    {
                        Entity.AccountStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountStatus);
                }
            }
        }

        /// <summary>
        /// Get / Set Transaction Status
        /// </summary>
        public string TransactionStatus
        {
            get { return Entity?.TransactionStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TransactionStatus, value))
                    {
                        Entity.TransactionStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TransactionStatus);
                }
            }
        }

        /// <summary>
        /// Get / Set Is Receipt
        /// </summary>
        public bool IsReceipt
        {
            // Reads as false when no entity is wrapped, because the null-conditional access gives
            // a null bool? that ?? turns into false.
            get { return Entity?.IsReceipt ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsReceipt, value))
                    {
                        Entity.IsReceipt = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsReceipt);
                }
            }
        }

        /// <summary>
        /// Get / Set Account Type
        /// </summary>
        public string AccountType
        {
            get { return Entity?.AccountType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountType, value))
                    {
                        Entity.AccountType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountType);
                }
            }
        }

        /// <summary>
        /// Get / Set Dat Id
        /// </summary>
        public string DatId
        {
            get { return Entity?.DatId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DatId, value))
                    {
                        Entity.DatId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DatId);
                }
            }
        }

        /// <summary>
        /// Get / Set Interlink Dat Id
        /// </summary>
        public string InterlinkDatId
        {
            get { return Entity?.InterlinkDatId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InterlinkDatId, value))
                    {
                        Entity.InterlinkDatId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InterlinkDatId);
                }
            }
        }

        /// <summary>
        /// Get / Set Is Deleted
        /// </summary>
        public bool? IsDeleted
        {
            // When true, the input amount validation returns no error whatever the payment limit;
            // null and false both keep the check.
            get { return Entity?.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Get / Set Crew Joining Date
        /// </summary>
        public DateTime? CrewJoiningDate
        {
            get { return Entity?.CrewJoiningDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewJoiningDate, value))
                    {
                        Entity.CrewJoiningDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewJoiningDate);
                }
            }
        }

        /// <summary>
        /// Get / Set Transaction Month
        /// </summary>
        public DateTime? TransactionMonth
        {
            get { return Entity?.TransactionMonth; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TransactionMonth, value))
                    {
                        Entity.TransactionMonth = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TransactionMonth);
                }
            }
        }

        /// <summary>
        /// Get / Set Document Count
        /// </summary>
        public int DocumentCount
        {
            // Reads 0 without an entity. This stored count is separate from AttachmentList, and
            // nothing in this class updates it when attachments change.
            get { return Entity?.DocumentCount ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocumentCount, value))
                    {
                        Entity.DocumentCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DocumentCount);
                }
            }
        }

        #endregion

        /// <summary>
        /// Always wraps a newly created CrewTransactionDetailResponse, and isStartMarkingDirty is
        /// passed straight to the base wrapper. OnInitialised runs after the base constructor, so
        /// Entity and NavigationContext are already set when it reads them.
        /// </summary>
        public CrewTransactionDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewTransactionDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// On Initialised
        /// </summary>
        private void OnInitialised()
        {
            // The parameter values are read from the entity once here. The collection is tied to
            // the onboard account sub-module and the payments category, and it is given a maximum
            // upload count of one.
            AttachmentList = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
            {
                SourceId = Entity.ObaId,
                VesselId = Entity.VesselId,
                DocumentSubModule = SubModule.OnboardAccount,
                Category = DocumentCategory.Payments,
                MaxUploadFileCount = 1,
                EtxId = "GLAS00000102"
            });

            // With a blank ObaId there is nothing to load, so neither the refresh nor the
            // refresh-complete handler is set up. As a result, attachment edits then never mark
            // the wrapper dirty or invoke IsCollectionChanged, because CollectionChanged is
            // subscribed only inside AttachCollectionChanged.
            if (!string.IsNullOrWhiteSpace(ObaId))
            {
                AttachmentList.Refresh();
                // The handler is attached after Refresh is started; it is the step that later
                // hooks CollectionChanged.
                AttachmentList.OnRefreshComplete += AttachCollectionChanged;
            }

            // Validations are registered last, after AttachmentList exists, because the amount
            // rule reads it through IsDocumentAdded.
            CreateValidations();
        }

        #region Public Properties

        /// <summary>
        /// Is Document Added
        /// </summary>
        public bool IsDocumentAdded
        {
            // An empty list, or one whose items are all deleted, gives false. A null list also
            // gives false, which is the state after Cleanup.
            get
            {
                // This is true when any attachment is not deleted.
                return AttachmentList != null &&
                       AttachmentList.Any(x => !x.IsDeleted);
            }
        }

        #endregion

        #region Public Events

        /// <summary>
        /// On Attachment Collection Changed
        /// </summary>
        private void AttachCollectionChanged()
        {
            // First announces IsDocumentAdded for the freshly loaded items, then starts observing
            // later additions and removals.
            DocumentChanged();
            AttachmentList.CollectionChanged += AttachmentList_CollectionChanged;
        }

        private async void DocumentChanged()
        {
            // DocumentChanged returns to its caller at this await, so callers carry on before the
            // notification. After half a second the IsDocumentAdded notification is raised, and
            // bindings re-read the attachment state at that later time.
            await Task.Delay(500);
            RaisePropertyChanged(() => IsDocumentAdded);
        }

        /// <summary>
        /// Attachment List Collection Changed
        /// </summary>
        private void AttachmentList_CollectionChanged(object sender,
            System.Collections.Specialized.NotifyCollectionChangedEventArgs eventArgs)
        {
            // Any change to the attachment collection requests a dirty mark through
            // AddConditionalIsDirty, even though no entity property changed.
            AddConditionalIsDirty();
            DocumentChanged();

            // The optional callback runs after the dirty mark, while the IsDocumentAdded
            // notification is still pending from DocumentChanged.
            if (IsCollectionChanged != null)
            {
                IsCollectionChanged();
            }
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Create Validations
        /// </summary>
        private void CreateValidations()
        {
            // An empty string means valid. For example, a 250.00 amount with no date yields
            // DateBlankMessage, while no amount and no date is valid, and so is a date with no
            // amount.
            AddPropertyValidation(() => TransactionDate, () =>
            {
                if (!TransactionDate.HasValue && TransactionInputAmount.HasValue) return Messages.DateBlankMessage;
                return string.Empty;
            });

            AddPropertyValidation(() => TransactionInputAmount, () =>
            {
                string valid = string.Empty;
                // ValidatePaymentLimitAmount must run before the message is built, because it sets
                // _thresholdLimit, whose Currency and ThresholdLimit go into the text. When no
                // entry matched the currency, the message shows the values of the instance created
                // at the start of that call.
                if (IsDeleted != true && !ValidatePaymentLimitAmount())
                {
                    valid =
                        $"Please attach a supporting document as the amount of {"payment"} is the same or\nexceeds the VCA payment limit of {_thresholdLimit.Currency} {_thresholdLimit.ThresholdLimit:#,##0.00}, specified in the vessel crew profile.";
                }

                return valid;
            });
        }

        /// <summary>
        /// Validate Payment Limit Amount
        /// </summary>
        private bool ValidatePaymentLimitAmount()
        {
            bool isValid = false;

            // Reset on every call, so a limit found for an earlier currency is not carried into
            // this call's message.
            _thresholdLimit = new TransactionThresholdLimit();

            // Only earnings are limited; any other transaction type returns true straight away.
            if (string.Equals(TransactionTypeId, EarningDeductionTransactionType.Earning.GetKeyValue()))
            {
                // Any followed by FirstOrDefault ensures the match found below is not null.
                // Example: with a USD 1,000.00 limit, an input of USD 1,000.00 or 1,500.00 is
                // valid only with a non-deleted attachment, while USD 999.99 is valid without one;
                // equality counts as reaching the limit.
                if (ThresholdLimits != null && ThresholdLimits.Any(x => Equals(x.Currency, InputCurrencyId)))
                {
                    _thresholdLimit =
                        ThresholdLimits.FirstOrDefault(x => Equals(x.Currency, InputCurrencyId));

                    // Earning And Greater Than Or Equal To Threshold Limit
                    isValid = TransactionInputAmount.GetValueOrDefault() >= _thresholdLimit.ThresholdLimit
                        ? IsDocumentAdded
                        : true;
                }
                else if (ThresholdLimits == null)
                {
                    // No limit list at all means no limit applies to the earning.
                    isValid = true;
                }
                else
                {
                    // A list that exists but has no entry for the input currency, including an
                    // empty list, fails the earning whatever attachments are present.
                    isValid = false;
                }
            }
            else
            {
                isValid = true;
            }

            return isValid;
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Both handlers are removed before the collection is cleaned up and dropped, so the
            // collection no longer holds references back to this wrapper through them.
            if (AttachmentList != null)
            {
                AttachmentList.OnRefreshComplete -= AttachCollectionChanged;
                AttachmentList.CollectionChanged -= AttachmentList_CollectionChanged;
                AttachmentList.Cleanup();
                AttachmentList = null;
            }

            if (IsCollectionChanged != null)
            {
                // Drops whatever callback was assigned, so no later collection change can reach
                // the old listener.
                IsCollectionChanged = null;
            }

            if (_thresholdLimits != null)
            {
                // ThresholdLimits stores the caller's list by reference, so Clear also empties
                // that list for any other holder of it.
                _thresholdLimits.Clear();
                _thresholdLimits = null;
            }

            if (_thresholdLimit != null)
            {
                // Drops the last matched limit used for the validation message.
                _thresholdLimit = null;
            }

            // The base cleanup runs last, after this class has released its own collection,
            // callback and limit data.
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Replacing the collection raises a change notification but does not move the
        /// OnRefreshComplete or CollectionChanged subscriptions to the new instance, and it does
        /// not mark the wrapper dirty.
        /// </summary>
        public DocumentDetailCollectionViewModel AttachmentList
        {
            get { return _attachmentList; }
            set
            {
                _attachmentList = value;
                RaisePropertyChanged(() => AttachmentList);
            }
        }

        /// <summary>
        /// The list is kept as given, not copied, so later edits to it by its owner change the
        /// result of ValidatePaymentLimitAmount. Leaving it null disables the earning limit
        /// entirely.
        /// </summary>
        public List<TransactionThresholdLimit> ThresholdLimits
        {
            get { return _thresholdLimits; }
            set
            {
                _thresholdLimits = value;
                RaisePropertyChanged(() => ThresholdLimits);
            }
        }
    }
}
