using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.ShipsureMaintainer
{
    /// <summary>
    /// Accounts-payable group wrapper. It carries two separate sets of validation rules.
    /// </summary>
    public class AccountPayableGroupViewModel : BaseEntityWrapper<AccountPayableGroup>, IScrollItem, ICleanup
    {
        /// <summary>
        /// Truncates toward zero: a Priority of 2.7 gives 2, and null gives 0. The Priority setter
        /// raises no notification for this property.
        /// </summary>
        public int PriorityInt
        {
            get => Priority.HasValue ? (int)Priority.Value : 0;
        }

        public string Name
        {
            get => Entity != null ? Entity.Name : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Name);
                }
            }
        }
        public string CreatedBy
        {
            get => Entity != null ? Entity.CreatedBy : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }
        public string ApplicableToId
        {
            get => Entity != null ? Entity.ApplicableToId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApplicableToId, value))
                    {
                        Entity.ApplicableToId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApplicableToId);
                }
            }
        }
        public decimal? Priority
        {
            get => Entity?.Priority;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Priority, value))
                    {
                        Entity.Priority = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Priority);
                }
            }
        }
        public System.DateTime? CreatedOn
        {
            get => Entity?.CreatedOn;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedOn);
                }
            }
        }
        public bool IsSubGroup
        {
            get => Entity != null ? Entity.IsSubGroup : false;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSubGroup, value))
                    {
                        // Unlike the other setters, a change here does not mark the wrapper dirty.
                        Entity.IsSubGroup = value;
                    }
                    RaisePropertyChanged(() => IsSubGroup);
                }
            }
        }

        public AccountPayableGroupViewModel(AccountPayableGroup entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public AccountPayableGroupViewModel(AccountPayableGroup entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        public AccountPayableGroupViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Fresh entity, so the third base argument is true. The constructor above passes false for
        /// a supplied entity.
        /// </summary>
        public AccountPayableGroupViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new AccountPayableGroup(), context, true, isStartMarkingDirty, true)
        {
        }

        public AccountPayableGroupViewModel()
        {
        }

        /// <summary>
        /// Full rule set: Name and ApplicableToId must not be blank. Priority fails when it is null
        /// or exactly 0, so a negative or fractional priority passes.
        /// </summary>
        public void AddValidationRules()
        {
            AddPropertyValidation(() => Name, () => string.IsNullOrWhiteSpace(Name) ? "Name cannot be blank." : string.Empty);
            AddPropertyValidation(() => Priority, () => Priority == null || Priority == 0? "Priority is Mandatory" : string.Empty);
            AddPropertyValidation(() => ApplicableToId, () => string.IsNullOrWhiteSpace(ApplicableToId) ? "Applicable To cannot be blank" : string.Empty);

        }

        /// <summary>
        /// Reduced rule set that checks only Name.
        /// </summary>
        public void AddAccountGroupValidationRules()
        {
            AddPropertyValidation(() => Name, () => string.IsNullOrWhiteSpace(Name) ? "Name cannot be blank." : string.Empty);
        }
    }
}
