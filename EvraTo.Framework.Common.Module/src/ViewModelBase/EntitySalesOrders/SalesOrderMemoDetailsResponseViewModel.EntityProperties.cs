/*
 * Exposes each field of a wrapped SalesOrderMemoDetailsResponse as a bindable property that reads
 * from and writes to the Entity held by the BaseEntityWrapper base class. Every getter falls back
 * to its type's default when Entity is null, and every setter then does nothing at all. A setter
 * writes to the entity and calls AddConditionalIsDirty only when the new value differs by
 * object.Equals, yet it raises the change notification whenever Entity exists. The constructors
 * either wrap a supplied entity or create a fresh one, and they chain to the base with
 * isStartMarkingDirty defaulting to true.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Model.SalesOrder;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    // Provides an experience to manage an individual SalesOrderMemoDetailsResponse instance.
    public partial class SalesOrderMemoDetailsResponseViewModel : BaseEntityWrapper<SalesOrderMemoDetailsResponse>
    {
        #region Public Properties
        #region SMemoId
        /// <summary>Gets or sets the SMemoId value for this SalesOrderMemoDetailsResponse.</summary>
        public String SMemoId
        {
            // With no entity this returns null, since default(String) is null, so bound views see
            // an empty value rather than an exception.
            get { return (Entity != null) ? Entity.SMemoId : default(String); }
            // The setter follows the same three-step pattern as every other property here: guard
            // on Entity, compare, then notify.
            set
            { 
                // Writes made while Entity is null are dropped without a notification, so a value
                // set before an entity exists is lost rather than kept for later.
                if(Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by content, so
                    // setting "A" over "A" skips the write; setting null over "A" counts as a
                    // change.
                    if(!object.Equals(Entity.SMemoId, value))
                    {
                        // The entity is updated before AddConditionalIsDirty and the notification,
                        // so anything reacting to either already reads the new value.
                        Entity.SMemoId = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised even when the value did not change, so a redundant write
                    // still notifies listeners but leaves the dirty tracking untouched.
                    RaisePropertyChanged(() => SMemoId);
                }
            }
        }
        #endregion SMemoId

        #region CoyId
        /// <summary>Gets or sets the CoyId value for this SalesOrderMemoDetailsResponse.</summary>
        public String CoyId
        {
            // Same null fallback as SMemoId: a missing entity reads as null.
            get { return (Entity != null) ? Entity.CoyId : default(String); }
            set
            { 
                if(Entity != null)
                {
                    // A change in case or whitespace counts as a different string here, because
                    // the comparison is ordinal content equality.
                    if(!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        #endregion CoyId

        #region SalesOrderNo
        /// <summary>Gets or sets the SalesOrderNo value for this SalesOrderMemoDetailsResponse.</summary>
        public String SalesOrderNo
        {
            // Reads pass straight through to the entity, so a change made to the entity object
            // directly is visible here but raises no notification.
            get { return (Entity != null) ? Entity.SalesOrderNo : default(String); }
            set
            { 
                if(Entity != null)
                {
                    // Only an actual difference reaches the assignment and the
                    // AddConditionalIsDirty call below.
                    if(!object.Equals(Entity.SalesOrderNo, value))
                    {
                        Entity.SalesOrderNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SalesOrderNo);
                }
            }
        }
        #endregion SalesOrderNo

        #region SMemoFrom
        /// <summary>Gets or sets the SMemoFrom value for this SalesOrderMemoDetailsResponse.</summary>
        public String SMemoFrom
        {
            get { return (Entity != null) ? Entity.SMemoFrom : default(String); }
            set
            { 
                if(Entity != null)
                {
                    if(!object.Equals(Entity.SMemoFrom, value))
                    {
                        Entity.SMemoFrom = value;
                        AddConditionalIsDirty();
                    }
                    // Notification uses the expression form, so renaming the property keeps the
                    // raised name in step with it.
                    RaisePropertyChanged(() => SMemoFrom);
                }
            }
        }
        #endregion SMemoFrom

        #region SMemoTo
        /// <summary>Gets or sets the SMemoTo value for this SalesOrderMemoDetailsResponse.</summary>
        public String SMemoTo
        {
            get { return (Entity != null) ? Entity.SMemoTo : default(String); }
            set
            { 
                if(Entity != null)
                {
                    if(!object.Equals(Entity.SMemoTo, value))
                    {
                        Entity.SMemoTo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SMemoTo);
                }
            }
        }
        #endregion SMemoTo

        #region SMemoTitle
        /// <summary>Gets or sets the SMemoTitle value for this SalesOrderMemoDetailsResponse.</summary>
        public String SMemoTitle
        {
            // Returns null when no entity is wrapped.
            get { return (Entity != null) ? Entity.SMemoTitle : default(String); }
            set
            { 
                if(Entity != null)
                {
                    if(!object.Equals(Entity.SMemoTitle, value))
                    {
                        Entity.SMemoTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SMemoTitle);
                }
            }
        }

        #endregion SMemoTitle
        #region SMemoDate
        #endregion SMemoDate

        #region IsReplyPending
        /// <summary>Gets or sets the IsReplyPending value for this SalesOrderMemoDetailsResponse.</summary>
        public bool IsReplyPending
        {
            // With no entity this reads as false, which a view cannot tell apart from an entity
            // whose flag is really false.
            get { return (Entity != null) ? Entity.IsReplyPending : default(bool); }
            set
            { 
                if(Entity != null)
                {
                    // Both bools are boxed for object.Equals, which still compares them by value:
                    // writing false over false skips the write and the dirty call.
                    if(!object.Equals(Entity.IsReplyPending, value))
                    {
                        Entity.IsReplyPending = value;
                        // Reached only on a real flip, for example from false to true.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsReplyPending);
                }
            }
        }
        #endregion IsReplyPending

        #region SMemoTypeId
        /// <summary>Gets or sets the SMemoTypeId value for this SalesOrderMemoDetailsResponse.</summary>
        public String SMemoTypeId
        {
            // Same pass-through as the other string properties; null when there is no entity.
            get { return (Entity != null) ? Entity.SMemoTypeId : default(String); }
            set
            { 
                if(Entity != null)
                {
                    if(!object.Equals(Entity.SMemoTypeId, value))
                    {
                        Entity.SMemoTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SMemoTypeId);
                }
            }
        }
        #endregion SMemoTypeId

        #region SMemoTypeName
        /// <summary>Gets or sets the SMemoTypeName value for this SalesOrderMemoDetailsResponse.</summary>
        public String SMemoTypeName
        {
            get { return (Entity != null) ? Entity.SMemoTypeName : default(String); }
            set
            { 
                if(Entity != null)
                {
                    // Setting an identical name is ignored for dirty tracking but still notifies.
                    if(!object.Equals(Entity.SMemoTypeName, value))
                    {
                        Entity.SMemoTypeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SMemoTypeName);
                }
            }
        }
        #endregion SMemoTypeName

        #region RoleIdentifier
        /// <summary>Gets or sets the RoleIdentifier value for this SalesOrderMemoDetailsResponse.</summary>
        public String RoleIdentifier
        {
            // Read straight from the entity with no transformation or validation.
            get { return (Entity != null) ? Entity.RoleIdentifier : default(String); }
            set
            { 
                if(Entity != null)
                {
                    if(!object.Equals(Entity.RoleIdentifier, value))
                    {
                        Entity.RoleIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RoleIdentifier);
                }
            }
        }
        #endregion RoleIdentifier

        #region SMemoToUserId
        /// <summary>Gets or sets the SMemoToUserId value for this SalesOrderMemoDetailsResponse.</summary>
        public String SMemoToUserId
        {
            get { return (Entity != null) ? Entity.SMemoToUserId : default(String); }
            set
            { 
                if(Entity != null)
                {
                    // An empty string and null are different under object.Equals, so replacing
                    // null with "" counts as a change.
                    if(!object.Equals(Entity.SMemoToUserId, value))
                    {
                        Entity.SMemoToUserId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SMemoToUserId);
                }
            }
        }
        #endregion SMemoToUserId

        #region SMemoToCompanyId
        /// <summary>Gets or sets the SMemoToCompanyId value for this SalesOrderMemoDetailsResponse.</summary>
        public String SMemoToCompanyId
        {
            get { return (Entity != null) ? Entity.SMemoToCompanyId : default(String); }
            set
            { 
                if(Entity != null)
                {
                    if(!object.Equals(Entity.SMemoToCompanyId, value))
                    {
                        Entity.SMemoToCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SMemoToCompanyId);
                }
            }
        }
        #endregion SMemoToCompanyId

        #region SMemoMessage
        /// <summary>Gets or sets the SMemoMessage value for this SalesOrderMemoDetailsResponse.</summary>
        public String SMemoMessage
        {
            get { return (Entity != null) ? Entity.SMemoMessage : default(String); }
            set
            { 
                if(Entity != null)
                {
                    // The text is stored exactly as given, with no trimming or length check.
                    if(!object.Equals(Entity.SMemoMessage, value))
                    {
                        Entity.SMemoMessage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SMemoMessage);
                }
            }
        }
        #endregion SMemoMessage

        #region SMemoJustification
        /// <summary>Gets or sets the SMemoJustification value for this SalesOrderMemoDetailsResponse.</summary>
        public String SMemoJustification
        {
            // The last mapped property follows the same pattern, so a new field added here should
            // copy the guard, compare, assign, dirty and notify order.
            get { return (Entity != null) ? Entity.SMemoJustification : default(String); }
            set
            { 
                if(Entity != null)
                {
                    if(!object.Equals(Entity.SMemoJustification, value))
                    {
                        Entity.SMemoJustification = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SMemoJustification);
                }
            }
        }
        #endregion SMemoJustification
        #endregion Public Properties

        #region Constructors
        /// <summary>
        /// Wraps an existing entity and defaults isStartMarkingDirty to true by chaining to the
        /// three-argument overload.
        /// </summary>
        public SalesOrderMemoDetailsResponseViewModel(SalesOrderMemoDetailsResponse entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// Passes the supplied entity through with false as the third base argument, whereas the
        /// context-only overloads pass true together with a freshly created entity.
        /// </summary>
        public SalesOrderMemoDetailsResponseViewModel(SalesOrderMemoDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        { }

        /// <summary>
        /// Creates a new entity via the overload below, again defaulting isStartMarkingDirty to
        /// true.
        /// </summary>
        public SalesOrderMemoDetailsResponseViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// A new, empty SalesOrderMemoDetailsResponse is built here, so every string property reads
        /// as whatever that object's defaults are until set.
        /// </summary>
        public SalesOrderMemoDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SalesOrderMemoDetailsResponse(), context, true, isStartMarkingDirty, true)
        { }

        /// <summary>
        /// Neither an entity nor a context is passed to the base here; if Entity is left null, the
        /// guards in every property make reads return defaults and writes do nothing.
        /// </summary>
        public SalesOrderMemoDetailsResponseViewModel()
        { }
        #endregion Constructors
    }
}
