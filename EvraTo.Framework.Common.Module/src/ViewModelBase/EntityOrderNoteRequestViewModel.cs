/*
 * Wraps an EntityOrderNoteRequest so a view can bind to its fields. Each property reads through to
 * the entity and writes back to it only while an entity is present. All four constructors reach
 * OnInitialised exactly once, through the two that call the base constructor, so the three
 * mandatory-field rules are registered on every instance. Two constructors take a request from the
 * caller and two create a new EntityOrderNoteRequest, and the shorter overloads pass true for
 * isStartMarkingDirty.
 */
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a new memo request for binding. It uses the same dirty-tracking rule as the other
    /// wrappers and adds mandatory-field checks for title, message and category.
    /// </summary>
    public class EntityOrderNoteRequestViewModel : BaseEntityWrapper<EntityOrderNoteRequest>
    {
        /// <summary>
        /// The change check uses object.Equals, so unless MemoEmailParameters overrides Equals,
        /// assigning a different instance with identical contents still counts as a change and
        /// marks the object dirty.
        /// </summary>
        public MemoEmailParameters MemoEmailParameters
        {
            get => Entity?.MemoEmailParameters;
            set
            {
                // Without an entity the setter returns before RaisePropertyChanged, so a bound
                // control gets no notification and keeps showing its own value.
                if (Entity == null) { return; }
                if (!Equals(Entity.MemoEmailParameters, value))
                {
                    this.Entity.MemoEmailParameters = value;
                    AddConditionalIsDirty();
                }

                // This runs on every set, even when the value is unchanged, so bindings refresh
                // without the object becoming dirty.
                RaisePropertyChanged(() => MemoEmailParameters);
            }
        }

        public string AccountingCompanyId
        {
            get => Entity?.AccountingCompanyId;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.AccountingCompanyId, value))
                {
                    this.Entity.AccountingCompanyId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => AccountingCompanyId);
            }
        }

        public string OrderNo
        {
            get => Entity?.OrderNo;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.OrderNo, value))
                {
                    this.Entity.OrderNo = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OrderNo);
            }
        }

        /// <summary>
        /// CategoryId has its own mandatory rule in CreateValidations, which goes through this
        /// getter rather than reading Entity.
        /// </summary>
        public string CategoryId
        {
            get => Entity?.CategoryId;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.CategoryId, value))
                {
                    this.Entity.CategoryId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CategoryId);
            }
        }

        public string UserId
        {
            get => Entity?.UserId;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.UserId, value))
                {
                    this.Entity.UserId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => UserId);
            }
        }

        public string CompanyId
        {
            get => Entity?.CompanyId;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.CompanyId, value))
                {
                    this.Entity.CompanyId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CompanyId);
            }
        }

        public string MemoTo
        {
            get => Entity?.MemoTo;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.MemoTo, value))
                {
                    this.Entity.MemoTo = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => MemoTo);
            }
        }

        /// <summary>
        /// The Title rule in CreateValidations is keyed by this property's expression, while its
        /// check reads Entity.Title directly.
        /// </summary>
        public string Title
        {
            get => Entity?.Title;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.Title, value))
                {
                    this.Entity.Title = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Title);
            }
        }

        /// <summary>
        /// The Message rule is keyed by this property's expression in the same way as the Title
        /// rule.
        /// </summary>
        public string Message
        {
            get => Entity?.Message;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.Message, value))
                {
                    this.Entity.Message = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Message);
            }
        }

        public string RepliedToMemoId
        {
            get => Entity?.RepliedToMemoId;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.RepliedToMemoId, value))
                {
                    this.Entity.RepliedToMemoId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RepliedToMemoId);
            }
        }

        public string RoleIdentifier
        {
            get => Entity?.RoleIdentifier;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.RoleIdentifier, value))
                {
                    this.Entity.RoleIdentifier = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RoleIdentifier);
            }
        }

        public string SupplierOrderId
        {
            get => Entity?.SupplierOrderId;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.SupplierOrderId, value))
                {
                    this.Entity.SupplierOrderId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => SupplierOrderId);
            }
        }

        public string Justification
        {
            get => Entity?.Justification;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.Justification, value))
                {
                    this.Entity.Justification = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Justification);
            }
        }

        /// <summary>
        /// Because the value is a nullable bool, setting null over null is not a change. Setting
        /// false over null is a change and marks the object dirty, although both may look unchecked
        /// in a view.
        /// </summary>
        public bool? IsBudgetExceed
        {
            get => Entity?.IsBudgetExceed;
            set
            {
                if (Entity == null) { return; }
                // For bool? the comparison is by value, so setting true over true skips
                // AddConditionalIsDirty and only raises the notification.
                if (!Equals(Entity.IsBudgetExceed, value))
                {
                    this.Entity.IsBudgetExceed = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsBudgetExceed);
            }
        }

        /// <summary>
        /// Each instance registers its rules once, because the one-argument and two-argument
        /// constructors chain to the overloads that call this, rather than calling it themselves.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
        }

        /// <summary>
        /// Registers the rules that Title, Message and CategoryId must be filled in. A rule returns
        /// its error text when it fails and null when it passes.
        /// </summary>
        private void CreateValidations()
        {
            // Each call pairs a property expression with a rule that returns an error string or
            // null.
            AddPropertyValidation(() => Title, () =>
            {
                // This reads Entity directly, without the null guard used by the properties, so it
                // assumes an entity is set when the rule runs. Only null or empty fails here; a
                // title of just spaces is accepted.
                if (string.IsNullOrEmpty(this.Entity.Title))
                {
                    // Returning this text is what marks Title as invalid.
                    return "Title is mandatory.";
                }
                // default is null for string, which marks the property as valid.
                return default;
            });

            // The message is tested for null or empty only, so a single space passes.
            AddPropertyValidation(() => Message, () =>
            {
                // Like the title rule, this reads Entity directly and accepts a message of only
                // whitespace.
                if (string.IsNullOrEmpty(this.Entity.Message))
                {
                    return "Message is mandatory.";
                }
                return default;
            });

            // For a freshly created request, CategoryId is whatever new EntityOrderNoteRequest
            // leaves it at. If that is null or blank, this rule fails until a category is chosen.
            AddPropertyValidation(() => CategoryId, () =>
            {
                // Unlike the title and message rules, this goes through the property, so a missing
                // entity reads as null and is reported as missing. A whitespace-only category is
                // also rejected.
                if (string.IsNullOrWhiteSpace(CategoryId))
                {
                    return "Category is mandatory.";
                }
                return default;
            });
        }

        /// <summary>
        /// Chains to the three-argument overload with isStartMarkingDirty set to true.
        /// </summary>
        public EntityOrderNoteRequestViewModel(EntityOrderNoteRequest entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// The caller supplies the entity here, and false is passed as the third base argument; the
        /// constructor that creates its own entity passes true there instead.
        /// </summary>
        public EntityOrderNoteRequestViewModel(EntityOrderNoteRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // The rules are added only after the base constructor has returned.
            OnInitialised();
        }

        /// <summary>
        /// Chains to the overload below with isStartMarkingDirty set to true.
        /// </summary>
        public EntityOrderNoteRequestViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// A new EntityOrderNoteRequest is created here, so Entity is not null when the rules are
        /// registered. The direct Entity reads in the Title and Message rules therefore have an
        /// object to read while it stays set.
        /// </summary>
        public EntityOrderNoteRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EntityOrderNoteRequest(), context, true, isStartMarkingDirty, true)
        {
            // As in the entity-taking overload, the rules are added once, after the base
            // constructor has returned.
            OnInitialised();
        }
    }
}
