/*
 * Maps the AccountPayableGroup entity's Name, CreatedBy, ApplicableToId and IsSubGroup onto
 * bindable properties and supplies the constructors. Each setter does nothing without an Entity.
 * Otherwise it writes only a differing value and raises the change notice on every call, and the
 * string setters also call AddConditionalIsDirty when they write. The four constructors that take
 * a context end in two base calls, which differ only in whether the entity is supplied or created
 * new.
 */
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.ShipsureMaintainer
{
    /// <summary>
    /// Accounts-payable group wrapper. It carries two separate sets of validation rules.
    /// </summary>
    public partial class AccountPayableGroupViewModel : BaseEntityWrapper<AccountPayableGroup>, IScrollItem, ICleanup
    {

        public string Name
        {
            get => Entity != null ? Entity.Name : null;
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by value, so
                    // setting null over null, or "A" over "A", leaves the dirty state as it was.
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
        /// <summary>
        /// AddValidationRules requires this to be non-blank, while AddAccountGroupValidationRules
        /// does not check it.
        /// </summary>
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
        public bool IsSubGroup
        {
            // With no Entity this reads false, the same as a real entity that is not a subgroup.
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

        /// <summary>
        /// No constructor here registers validation, so a caller must run AddValidationRules or
        /// AddAccountGroupValidationRules to choose the rule set.
        /// </summary>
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

        /// <summary>
        /// Passes no entity or context to the base, unlike the other four constructors.
        /// </summary>
        public AccountPayableGroupViewModel()
        {
        }
    }
}
