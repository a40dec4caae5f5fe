/*
 * Exposes each field of an ATCMaintainerResponse entity as a bindable property, all following the
 * same pattern. Each getter reads through to the wrapped Entity and falls back to null or false
 * when there is none. Each setter writes to the Entity only when the value differs, then calls
 * AddConditionalIsDirty and raises a change notification. The view model holds no field values of
 * its own, so the entity supplied to a constructor, or created by one, is the only state. The
 * constructors differ in whether they wrap a given entity or build a new empty one.
 */
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    public partial class ATCMaintainerResponseViewModel : BaseEntityWrapper<ATCMaintainerResponse>
    {
        /// <summary>
        /// Read and written straight through to Entity.ACCID, so a change made to the entity
        /// directly shows on the next read, although no notification is raised for it.
        /// </summary>
        public string ACCID
        {
            get { return Entity != null ? Entity.ACCID : null; }
            set
            {
                // Without this guard a set with no wrapped entity would throw; instead the value
                // is dropped and no notification is raised.
                if (Entity != null)
                {
                    // Static Equals compares strings by ordinal value, so setting "A" over "A"
                    // skips the write and the dirty call, while "a" over "A" counts as a change;
                    // null over null is equal.
                    if (!Equals(Entity.ACCID, value))
                    {
                        Entity.ACCID = value;

                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so bindings refresh on every set
                    // while only a real change reaches AddConditionalIsDirty.
                    RaisePropertyChanged(() => ACCID);
                }
            }
        }
        public string ATCCode
        {
            get { return Entity != null ? Entity.ATCCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ATCCode, value))
                    {
                        Entity.ATCCode = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ATCCode);
                }
            }
        }
        public string ATCType
        {
            get { return Entity != null ? Entity.ATCType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ATCType, value))
                    {
                        Entity.ATCType = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ATCType);
                }
            }
        }
        public string ATCID
        {
            get { return Entity != null ? Entity.ATCID : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ATCID, value))
                    {
                        Entity.ATCID = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ATCID);
                }
            }
        }
        public string Description
        {
            get { return Entity != null ? Entity.Description : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }
        public string GuideCriteria
        {
            get { return Entity != null ? Entity.GuideCriteria : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GuideCriteria, value))
                    {
                        Entity.GuideCriteria = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GuideCriteria);
                }
            }
        }
        public string CountryCode
        {
            get { return Entity != null ? Entity.CountryCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CountryCode, value))
                    {
                        Entity.CountryCode = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CountryCode);
                }
            }
        }
        public string CountryName
        {
            get { return Entity != null ? Entity.CountryName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CountryName, value))
                    {
                        Entity.CountryName = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CountryName);
                }
            }
        }
        /// <summary>
        /// Returns false when no entity is wrapped, which a caller cannot tell apart from an entity
        /// whose flag is false.
        /// </summary>
        public bool IsActive
        {
            get { return Entity != null ? Entity.IsActive : false; }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed for Equals, which still compares them by value, so true
                    // over true is no change.
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
        /// <summary>
        /// Delegates with true as the flag, so wrapping an entity through this overload passes true
        /// as the fourth base argument.
        /// </summary>
        public ATCMaintainerResponseViewModel(ATCMaintainerResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument for a supplied entity; isMutable goes in the
        /// fourth position, the slot the context-only constructor fills with isStartMarkingDirty.
        /// </summary>
        public ATCMaintainerResponseViewModel(ATCMaintainerResponse entity, INavigationContext context, bool isMutable) : base(entity, context, false, isMutable, true)
        {
        }

        public ATCMaintainerResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Creates a new ATCMaintainerResponse for the base instead of taking one, and passes true
        /// as the third base argument where the wrapping constructor passes false.
        /// </summary>
        public ATCMaintainerResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ATCMaintainerResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Supplies no entity or context from this class; the null checks on Entity in every
        /// property keep reads and writes from throwing in that case.
        /// </summary>
        public ATCMaintainerResponseViewModel()
        {
        }
    }
}
