/*
 * Wraps an OrderMemoDetail entity so a view can bind to its memo fields. Each property reads from
 * the entity and writes back to it. A setter calls AddConditionalIsDirty only when the new value
 * differs from the stored one, and raises a change notification on every set that reaches an
 * entity. With no entity, getters return null or a default value and setters do nothing. Both
 * constructors pass an entity and a navigation context to BaseEntityWrapper, then register the
 * Title and Message blank checks.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The entity is held by BaseEntityWrapper and reached through this.Entity, so every property
    /// here is a pass-through with no backing field of its own.
    /// </summary>
    public class OrderMemoDetailViewModel : BaseEntityWrapper<OrderMemoDetail>
    {
        #region Public Properties
        #region MorId
        /// <summary>
        /// Gets or sets the memo ID
        /// </summary>

        public string MorId
        {
            // The null-conditional read returns null instead of throwing when no entity is
            // wrapped.
            get => this.Entity?.MorId;
            set
            {
                // Without an entity there is nothing to store into, so the setter returns before
                // any dirty marking or notification.
                if (this.Entity == null)
                    return;
                // Static Equals accepts null on either side, and strings compare by content, so
                // setting "A" over an existing "A" changes nothing and does not mark the wrapper
                // dirty.
                if (!Equals(this.Entity.MorId, value))
                {
                    this.Entity.MorId = value;
                    this.AddConditionalIsDirty();
                }
                // The notification is raised even when the value was unchanged, so bindings
                // re-read the property after every set that reaches an entity.
                RaisePropertyChanged(() => this.MorId);
            }
        }

        #endregion

        #region RepliedTo
        /// <summary>
        /// Gets or sets the id of the message this message is replying to
        /// </summary>
        public string RepliedToMemoId
        {
            // Like MorId, this returns null both when no entity is wrapped and when the memo
            // replies to nothing.
            get => this.Entity?.RepliedToMemoId;
            set
            {
                if (this.Entity == null)
                    return;
                if (!Equals(this.Entity.RepliedToMemoId, value))
                {
                    this.Entity.RepliedToMemoId = value;
                    this.AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.RepliedToMemoId);
            }
        }
        #endregion

        #region MemoDate
        /// <summary>
        /// Gets or sets the date the memo was issued
        /// </summary>

        public DateTime MemoDate
        {
            // DateTime cannot be null, so a missing entity yields new DateTime(), which is
            // DateTime.MinValue; callers cannot tell this apart from a stored minimum date.
            get => this.Entity?.MemoDate ?? new DateTime();
            set
            {
                if (this.Entity == null)
                    return;
                // DateTime equality compares ticks only and ignores Kind, so assigning the same
                // instant with a different Kind is treated as no change and the entity keeps its
                // old Kind.
                if (!Equals(this.Entity.MemoDate, value))
                {
                    this.Entity.MemoDate = value;
                    this.AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.MemoDate);
            }
        }

        #endregion

        #region Title
        /// <summary>
        /// Gets or sets the Memo's title
        /// </summary>
        public string Title
        {
            get => this.Entity?.Title;
            set
            {
                if (this.Entity == null)
                    return;
                if (!Equals(this.Entity.Title, value))
                {
                    this.Entity.Title = value;
                    this.AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.Title);
            }
        }
        #endregion

        #region MemoType
        /// <summary>
        /// Gets or sets the how the memo should be treated
        /// </summary>

        public OrderMemoType? Category
        {
            // Category is a nullable enum, so null means no category as well as no entity.
            get => this.Entity?.Category;
            set
            {
                if (this.Entity == null)
                    return;
                // Equals on two nulls is true, so clearing an already-null Category leaves the
                // dirty state untouched.
                if (!Equals(this.Entity.Category, value))
                {
                    this.Entity.Category = value;
                    this.AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.Category);
            }
        }
        #endregion

        #region From
        /// <summary>
        /// Gets or sets the name of the person who sent the message
        /// </summary>
        public string From
        {
            get => this.Entity?.From;
            set
            {
                if (this.Entity == null)
                    return;
                if (!Equals(this.Entity.From, value))
                {
                    this.Entity.From = value;
                    this.AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.From);
            }
        }
        #endregion

        #region SenderRole
        /// <summary>
        /// Gets or sets the role of the sender
        /// </summary>
        public string SenderRole
        {
            get => this.Entity?.SenderRole;
            set
            {
                if (this.Entity == null)
                    return;
                if (!Equals(this.Entity.SenderRole, value))
                {
                    this.Entity.SenderRole = value;
                    this.AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.SenderRole);
            }
        }
        #endregion

        #region To
        /// <summary>
        /// Gets or sets the recipient of the memo
        /// </summary>

        public string To
        {
            get => this.Entity?.To;
            set
            {
                if (this.Entity == null)
                    return;
                if (!Equals(this.Entity.To, value))
                {
                    this.Entity.To = value;
                    this.AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.To);
            }
        }
        #endregion

        #region IsReplied
        /// <summary>
        /// Gets or sets whether there has been a reply to this memo
        /// </summary>

        public bool? IsReplied
        {
            // Three states are possible: true, false, or null, which covers both an unset value
            // and a missing entity.
            get => this.Entity?.IsReplied;
            set
            {
                if (this.Entity == null)
                    return;
                // Boxed nullable bools compare by value, so setting false over false is not a
                // change, while false over null is.
                if (!Equals(this.Entity.IsReplied, value))
                {
                    this.Entity.IsReplied = value;
                    this.AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.IsReplied);
            }
        }
        #endregion

        #region Message
        /// <summary>
        /// Gets or sets the memo message
        /// </summary>

        public string Message
        {
            get => this.Entity?.Message;
            set
            {
                if (this.Entity == null)
                    return;
                if (!Equals(this.Entity.Message, value))
                {
                    this.Entity.Message = value;
                    this.AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.Message);
            }
        }
        #endregion

        #region CoyId
        /// <summary>
        /// Gets or sets the company id
        /// </summary>

        public string CoyId
        {
            // CoyId and CompanyId map to two separate entity fields; writing one never updates the
            // other.
            get => this.Entity?.CoyId;
            set
            {
                if (this.Entity == null)
                    return;
                if (!Equals(this.Entity.CoyId, value))
                {
                    this.Entity.CoyId = value;
                    this.AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.CoyId);
            }
        }
        #endregion

        #region OrderNumber
        /// <summary>
        /// Gets or sets the purchase order number
        /// </summary>
        public string OrderNumber
        {
            get => this.Entity?.OrderNumber;
            set
            {
                if (this.Entity == null)
                    return;
                if (!Equals(this.Entity.OrderNumber, value))
                {
                    this.Entity.OrderNumber = value;
                    this.AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.OrderNumber);
            }
        }
        #endregion

        #region Recipient
        /// <summary>
        /// Gets or sets the role of the person who the memo is meant for
        /// </summary>

        public RecipientType Recipient
        {
            // Recipient is not nullable, so a missing entity yields default(RecipientType), the
            // enum's zero value, and is indistinguishable from a stored zero.
            get => this.Entity?.Recipient ?? default(RecipientType);
            set
            {
                if (this.Entity == null)
                    return;
                // Enum values compare by their underlying value after boxing, so reassigning the
                // current recipient is not counted as a change.
                if (!Equals(this.Entity.Recipient, value))
                {
                    this.Entity.Recipient = value;
                    this.AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.Recipient);
            }
        }
        #endregion

        #region MemoToUserId
        /// <summary>
        /// Gets or sets the memo to user id
        /// </summary>

        public string MemoToUserId
        {
            get => this.Entity?.MemoToUserId;
            set
            {
                if (this.Entity == null)
                    return;
                if (!Equals(this.Entity.MemoToUserId, value))
                {
                    this.Entity.MemoToUserId = value;
                    this.AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.MemoToUserId);
            }
        }
        #endregion


        #region CompanyId
        /// <summary>
        /// Gets or sets the company id
        /// </summary>

        public string CompanyId
        {
            // Independent of CoyId above; both must be set where both are needed.
            get => this.Entity?.CompanyId;
            set
            {
                if (this.Entity == null)
                    return;
                if (!Equals(this.Entity.CompanyId, value))
                {
                    this.Entity.CompanyId = value;
                    this.AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.CompanyId);
            }
        }
        #endregion

        #region ReceiverName
        /// <summary>
        /// Gets or sets the name of the person who the message is meant for
        /// </summary>

        public string ReceiverName
        {
            // ReceiverName is stored separately from To and MemoToUserId, and no setter here keeps
            // them in step.
            get => this.Entity?.ReceiverName;
            set
            {
                if (this.Entity == null)
                    return;
                if (!Equals(this.Entity.ReceiverName, value))
                {
                    this.Entity.ReceiverName = value;
                    this.AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.ReceiverName);
            }
        }
        #endregion
        #endregion
        #region Private Method

        /// <summary>
        /// Both constructors call this after the base constructor has run, so the validations are
        /// registered against an entity that is already assigned.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
        }

        private void CreateValidations()
        {
            // Each rule returns an error message when the field fails and string.Empty when it
            // passes. IsNullOrEmpty means null or "" fails, but a title of only spaces such as "
            // " passes.
            AddPropertyValidation(() => this.Title,
             () => string.IsNullOrEmpty(this.Title)
                     ? "Title cannot be blank."
                     : string.Empty);

            // Same rule as Title; a Message of whitespace only is accepted, while null or ""
            // yields the blank error.
            AddPropertyValidation(() => this.Message,
                () => string.IsNullOrEmpty(this.Message)
                        ? "Message cannot be blank."
                        : string.Empty);
        }
        #endregion

        /// <summary>
        /// Starts from a freshly created OrderMemoDetail, so every property reads its entity
        /// default and Title and Message fail validation until they are filled. This overload
        /// passes true as the third base argument, which the other constructor does not.
        /// </summary>
        public OrderMemoDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new OrderMemoDetail(), context, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity through the two-argument base overload. Property writes go
        /// straight into that same object, so any other holder of the reference sees them.
        /// </summary>
        public OrderMemoDetailViewModel(OrderMemoDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }
    }
}
