/*
 * Wraps an OrderMemoDetail entity so its memo fields can be bound and edited with change tracking.
 * Every wrapped property returns the type's default while Entity is null and ignores assignments
 * then. Otherwise a setter lets a Changing hook rewrite the value, compares it with object.Equals,
 * and on a real difference writes the entity, calls AddConditionalIsDirty and fires the Changed
 * hook. It raises a change notification in either case. Two constructors create a new empty entity
 * and run OnCreated then OnInitialised. The two that take an entity wrap it without running those
 * hooks, and the overloads without isStartMarkingDirty pass true.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PMSOrders
{
    public partial class OrderMemoDetailViewModel : BaseEntityWrapper<OrderMemoDetail>
    {
    
        #region Wrapped Properties
        
        /// <summary>
        /// Returns null with no entity attached. Assigning the current value still raises a
        /// notification but leaves dirty state alone.
        /// </summary>
        public string MorId
        {
            get { return Entity == null ? default(string) : Entity.MorId; }
            set
            {
                // Without an entity the setter does nothing at all, including no notification.
                if (Entity != null)
                {
                    // The value arrives by reference, so the hook can normalise it before the
                    // equality test. A partial method left unimplemented is dropped along with its
                    // calls.
                    OnMorIdChanging(ref value);
                    // Two nulls compare equal, and strings compare by content.
                    if (!object.Equals(Entity.MorId, value))
                    {
                        Entity.MorId = value;
                        // Runs only after the entity field has been written, so dirty tracking
                        // sees the new value.
                        AddConditionalIsDirty();
                        OnMorIdChanged();
                    }
					// Raised on every assignment while an entity exists, even when the value was
					// unchanged.
					RaisePropertyChanged(() => MorId);
                }
            }
        }
        
        /// <summary>
        /// Kept independently of IsReplied. Setting one does not change the other.
        /// </summary>
        public string RepliedToMemoId
        {
            get { return Entity == null ? default(string) : Entity.RepliedToMemoId; }
            set
            {
                if (Entity != null)
                {
                    OnRepliedToMemoIdChanging(ref value);
                    if (!object.Equals(Entity.RepliedToMemoId, value))
                    {
                        Entity.RepliedToMemoId = value;
                        AddConditionalIsDirty();
                        OnRepliedToMemoIdChanged();
                    }
					RaisePropertyChanged(() => RepliedToMemoId);
                }
            }
        }
        
        /// <summary>
        /// For the nullable date, null to any date is a change. Setting the same date and time
        /// again is not a change and marks nothing dirty.
        /// </summary>
        public DateTime? MemoDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.MemoDate; }
            set
            {
                if (Entity != null)
                {
                    OnMemoDateChanging(ref value);
                    if (!object.Equals(Entity.MemoDate, value))
                    {
                        Entity.MemoDate = value;
                        AddConditionalIsDirty();
                        OnMemoDateChanged();
                    }
					RaisePropertyChanged(() => MemoDate);
                }
            }
        }
        
        /// <summary>
        /// Plain string wrapper. An empty string and null are different values for object.Equals,
        /// so switching between them marks the wrapper dirty.
        /// </summary>
        public string Title
        {
            get { return Entity == null ? default(string) : Entity.Title; }
            set
            {
                if (Entity != null)
                {
                    OnTitleChanging(ref value);
                    if (!object.Equals(Entity.Title, value))
                    {
                        Entity.Title = value;
                        AddConditionalIsDirty();
                        OnTitleChanged();
                    }
					RaisePropertyChanged(() => Title);
                }
            }
        }
        
        /// <summary>
        /// Nullable enum with no value while no entity is attached. Clearing a set category to null
        /// counts as a change; reassigning the same member does not.
        /// </summary>
        public OrderMemoType? Category
        {
            get { return Entity == null ? default(OrderMemoType?) : Entity.Category; }
            set
            {
                if (Entity != null)
                {
                    OnCategoryChanging(ref value);
                    if (!object.Equals(Entity.Category, value))
                    {
                        Entity.Category = value;
                        AddConditionalIsDirty();
                        OnCategoryChanged();
                    }
					RaisePropertyChanged(() => Category);
                }
            }
        }
        
        /// <summary>
        /// From, SenderRole and To are independent entity fields. None of these setters touches the
        /// others.
        /// </summary>
        public string From
        {
            get { return Entity == null ? default(string) : Entity.From; }
            set
            {
                if (Entity != null)
                {
                    OnFromChanging(ref value);
                    if (!object.Equals(Entity.From, value))
                    {
                        Entity.From = value;
                        AddConditionalIsDirty();
                        OnFromChanged();
                    }
					RaisePropertyChanged(() => From);
                }
            }
        }
        
        public string SenderRole
        {
            get { return Entity == null ? default(string) : Entity.SenderRole; }
            set
            {
                if (Entity != null)
                {
                    OnSenderRoleChanging(ref value);
                    if (!object.Equals(Entity.SenderRole, value))
                    {
                        Entity.SenderRole = value;
                        AddConditionalIsDirty();
                        OnSenderRoleChanged();
                    }
					RaisePropertyChanged(() => SenderRole);
                }
            }
        }
        
        public string To
        {
            get { return Entity == null ? default(string) : Entity.To; }
            set
            {
                if (Entity != null)
                {
                    OnToChanging(ref value);
                    if (!object.Equals(Entity.To, value))
                    {
                        Entity.To = value;
                        AddConditionalIsDirty();
                        OnToChanged();
                    }
					RaisePropertyChanged(() => To);
                }
            }
        }
        
        /// <summary>
        /// Three states: null, true and false. Moving from null to false is a change and marks the
        /// wrapper dirty, even though both read as "not true".
        /// </summary>
        public bool? IsReplied
        {
            get { return Entity == null ? default(bool?) : Entity.IsReplied; }
            set
            {
                if (Entity != null)
                {
                    OnIsRepliedChanging(ref value);
                    if (!object.Equals(Entity.IsReplied, value))
                    {
                        Entity.IsReplied = value;
                        AddConditionalIsDirty();
                        OnIsRepliedChanged();
                    }
					RaisePropertyChanged(() => IsReplied);
                }
            }
        }
        
        /// <summary>
        /// Same string rule as Title. Assigning the identical message text raises a notification
        /// without marking dirty.
        /// </summary>
        public string Message
        {
            get { return Entity == null ? default(string) : Entity.Message; }
            set
            {
                if (Entity != null)
                {
                    OnMessageChanging(ref value);
                    if (!object.Equals(Entity.Message, value))
                    {
                        Entity.Message = value;
                        AddConditionalIsDirty();
                        OnMessageChanged();
                    }
					RaisePropertyChanged(() => Message);
                }
            }
        }
        
        /// <summary>
        /// CoyId and CompanyId are separate entity fields, each compared and dirty-tracked on its
        /// own. Setting one leaves the other as it was.
        /// </summary>
        public string CoyId
        {
            get { return Entity == null ? default(string) : Entity.CoyId; }
            set
            {
                if (Entity != null)
                {
                    OnCoyIdChanging(ref value);
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                        OnCoyIdChanged();
                    }
					RaisePropertyChanged(() => CoyId);
                }
            }
        }
        
        /// <summary>
        /// A string on the entity, so equality is by exact text. Leading zeros or spaces make a
        /// different value.
        /// </summary>
        public string OrderNumber
        {
            get { return Entity == null ? default(string) : Entity.OrderNumber; }
            set
            {
                if (Entity != null)
                {
                    OnOrderNumberChanging(ref value);
                    if (!object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                        OnOrderNumberChanged();
                    }
					RaisePropertyChanged(() => OrderNumber);
                }
            }
        }
        
        /// <summary>
        /// Nullable enum handled like Category. Null and each member are distinct, so null to any
        /// member marks the wrapper dirty.
        /// </summary>
        public RecipientType? Recipient
        {
            get { return Entity == null ? default(RecipientType?) : Entity.Recipient; }
            set
            {
                if (Entity != null)
                {
                    OnRecipientChanging(ref value);
                    if (!object.Equals(Entity.Recipient, value))
                    {
                        Entity.Recipient = value;
                        AddConditionalIsDirty();
                        OnRecipientChanged();
                    }
					RaisePropertyChanged(() => Recipient);
                }
            }
        }
        
        /// <summary>
        /// Independent of Recipient and ReceiverName. Setting one does not fill in the others.
        /// </summary>
        public string MemoToUserId
        {
            get { return Entity == null ? default(string) : Entity.MemoToUserId; }
            set
            {
                if (Entity != null)
                {
                    OnMemoToUserIdChanging(ref value);
                    if (!object.Equals(Entity.MemoToUserId, value))
                    {
                        Entity.MemoToUserId = value;
                        AddConditionalIsDirty();
                        OnMemoToUserIdChanged();
                    }
					RaisePropertyChanged(() => MemoToUserId);
                }
            }
        }
        
        public string CompanyId
        {
            get { return Entity == null ? default(string) : Entity.CompanyId; }
            set
            {
                if (Entity != null)
                {
                    OnCompanyIdChanging(ref value);
                    if (!object.Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                        OnCompanyIdChanged();
                    }
					RaisePropertyChanged(() => CompanyId);
                }
            }
        }
        
        /// <summary>
        /// Plain string wrapper with the same compare-then-mark-dirty flow as the other properties.
        /// </summary>
        public string ReceiverName
        {
            get { return Entity == null ? default(string) : Entity.ReceiverName; }
            set
            {
                if (Entity != null)
                {
                    OnReceiverNameChanging(ref value);
                    if (!object.Equals(Entity.ReceiverName, value))
                    {
                        Entity.ReceiverName = value;
                        AddConditionalIsDirty();
                        OnReceiverNameChanged();
                    }
					RaisePropertyChanged(() => ReceiverName);
                }
            }
        }
        

		#endregion

		#region ctor constructor
		/// <summary>
		/// Creates a fresh entity and passes validateOnPropertyChanged: true. It then runs
		/// OnCreated before OnInitialised, so initialisation hooks can rely on creation hooks
		/// having run.
		/// </summary>
		public OrderMemoDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OrderMemoDetail(), context: context, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            OnCreated();
            OnInitialised();
        }
   		#endregion
        /// <summary>
        /// Changing hooks take the value by ref and may alter it. Changed hooks fire only after a
        /// real change has been written to the entity.
        /// </summary>
        partial void OnMorIdChanging(ref string value);
        partial void OnMorIdChanged();
        partial void OnRepliedToMemoIdChanging(ref string value);
        partial void OnRepliedToMemoIdChanged();
        partial void OnMemoDateChanging(ref DateTime? value);
        partial void OnMemoDateChanged();
        partial void OnTitleChanging(ref string value);
        partial void OnTitleChanged();
        partial void OnCategoryChanging(ref OrderMemoType? value);
        partial void OnCategoryChanged();
        partial void OnFromChanging(ref string value);
        partial void OnFromChanged();
        partial void OnSenderRoleChanging(ref string value);
        partial void OnSenderRoleChanged();
        partial void OnToChanging(ref string value);
        partial void OnToChanged();
        partial void OnIsRepliedChanging(ref bool? value);
        partial void OnIsRepliedChanged();
        partial void OnMessageChanging(ref string value);
        partial void OnMessageChanged();
        partial void OnCoyIdChanging(ref string value);
        partial void OnCoyIdChanged();
        partial void OnOrderNumberChanging(ref string value);
        partial void OnOrderNumberChanged();
        partial void OnRecipientChanging(ref RecipientType? value);
        partial void OnRecipientChanged();
        partial void OnMemoToUserIdChanging(ref string value);
        partial void OnMemoToUserIdChanged();
        partial void OnCompanyIdChanging(ref string value);
        partial void OnCompanyIdChanged();
        partial void OnReceiverNameChanging(ref string value);
        partial void OnReceiverNameChanged();

        /// <summary>
        /// Chains to the three-argument constructor with isStartMarkingDirty set to true.
        /// </summary>
        public OrderMemoDetailViewModel(OrderMemoDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the given entity without running OnCreated or OnInitialised, unlike the
        /// entity-free constructors.
        /// </summary>
        public OrderMemoDetailViewModel(OrderMemoDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains to the entity-free constructor with isStartMarkingDirty set to true, so a new
        /// entity is created and both hooks run.
        /// </summary>
        public OrderMemoDetailViewModel(INavigationContext context) : this(context, true)
        {
        }
    }
}
