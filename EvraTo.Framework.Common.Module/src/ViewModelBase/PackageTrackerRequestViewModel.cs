/*
 * Holds the criteria for a package tracking search as bindable properties over a
 * PackageTrackerRequest. Most fields are nullable, so any of them can be left unset. Each setter
 * writes through to the wrapped Entity, calls AddConditionalIsDirty only on a real change, and
 * then raises the change notification; with no Entity set it does nothing. Only FromDate also
 * calls a partial hook, which another part of this partial class can implement. The constructors
 * come in three kinds: an entity pair, a context-only pair that wraps a new empty request, and a
 * parameterless one.
 */
using System;
using EvraTo.Framework.Common.Services;
using System.Linq.Expressions;

using GalaSoft.MvvmLight;

using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PackageTrackerRequestViewModel : BaseEntityWrapper<PackageTrackerRequest>
    {
        /// <summary>
        /// Nullable so a search can leave the site out; null here is a valid request value, not a
        /// missing field.
        /// </summary>
        public int? SiteId
        {
            get
            {
                return (Entity != null) ? Entity.SiteId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Null over null counts as no change, so clearing an already empty site filter
                    // leaves the dirty state alone. Setting 3 over null is a change.
                    if (!Equals(Entity.SiteId, value))
                    {
                        Entity.SiteId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SiteId);
                }
            }
        }

        public string Description
        {
            get
            {
                return (Entity != null) ? Entity.Description : null;
            }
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

        /// <summary>
        /// The type name matches an enum name, so inside this class the bare name PackageType means
        /// the property, and the enum has to be reached through a qualified name.
        /// </summary>
        public PackageType? PackageType
        {
            get
            {
                return (Entity != null) ? Entity.PackageType : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed enum values compare by type and underlying value, so assigning the
                    // member already stored is no change, and null over null is no change either.
                    if (!Equals(Entity.PackageType, value))
                    {
                        Entity.PackageType = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PackageType);
                }
            }
        }

        /// <summary>
        /// Set independently of PackageType; nothing in this file checks that the two belong
        /// together.
        /// </summary>
        public PackageSubType? PackageSubType
        {
            get
            {
                return (Entity != null) ? Entity.PackageSubType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PackageSubType, value))
                    {
                        Entity.PackageSubType = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PackageSubType);
                }
            }
        }

        public int? PackageNumber
        {
            get
            {
                return (Entity != null) ? Entity.PackageNumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed nullable ints compare by value, so 0 over null is a change that
                    // reaches AddConditionalIsDirty, even though both may look empty on screen.
                    if (!Equals(Entity.PackageNumber, value))
                    {
                        Entity.PackageNumber = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PackageNumber);
                }
            }
        }

        public DateTime? FromDate
        {
            get
            {
                return (Entity != null) ? Entity.FromDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Dates that share the same ticks compare equal, so a value that differs only
                    // in Kind neither marks the record dirty nor reaches OnFromDateChanged.
                    if (!Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;

                        AddConditionalIsDirty();
                        // Called only when FromDate really changes and after the new value is
                        // stored, so the handler reads the updated date. ToDate has no such hook,
                        // so changing it alone triggers nothing.
                        OnFromDateChanged();
                    }

                    // Notifies for FromDate after OnFromDateChanged has run, so anything the
                    // handler changed is already in place when bindings refresh.
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }

        public DateTime? ToDate
        {
            get
            {
                return (Entity != null) ? Entity.ToDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }

        public int? RunId
        {
            get
            {
                return (Entity != null) ? Entity.RunId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // The same no-change rule holds for RunId: assigning 12 over 12 raises the
                    // notification but leaves the dirty state untouched.
                    if (!Equals(Entity.RunId, value))
                    {
                        Entity.RunId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RunId);
                }
            }
        }
        /// <summary>
        /// A long despite its name; reads 0 with no Entity.
        /// </summary>
        public long PackageRowGuid
        {
            get
            {
                return (Entity != null) ? Entity.PackageRowGuid : 0;
            }
            set
            {
                if (Entity != null)
                {
                    // Compared as boxed longs, so re-assigning the stored value is no change; the
                    // 0 fallback only applies to reads when Entity is null.
                    if (!Equals(Entity.PackageRowGuid, value))
                    {
                        Entity.PackageRowGuid = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackageRowGuid);
                }
            }
        }
        /// <summary>
        /// This is declared without a body here, so the call in FromDate's setter has an effect
        /// only if another part of this partial class supplies one. It takes no arguments, so any
        /// implementation must read FromDate and ToDate itself.
        /// </summary>
        partial void OnFromDateChanged();

        #region Constructors

        /// <summary>
        /// Chains with true for isStartMarkingDirty, so omitting the flag behaves like passing
        /// true.
        /// </summary>
        public PackageTrackerRequestViewModel(PackageTrackerRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, while the context-only constructor passes true,
        /// and hands the caller's flag through unchanged.
        /// </summary>
        public PackageTrackerRequestViewModel(PackageTrackerRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// For callers with no request to edit, such as a fresh search form; it defaults
        /// isStartMarkingDirty to true, like the entity pair.
        /// </summary>
        public PackageTrackerRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a new empty PackageTrackerRequest and passes true as the third base argument,
        /// unlike the entity constructor.
        /// </summary>
        public PackageTrackerRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PackageTrackerRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains to the base class's parameterless constructor and passes neither a record nor a
        /// context.
        /// </summary>
        public PackageTrackerRequestViewModel()
        {
        }

        #endregion
    }
}
