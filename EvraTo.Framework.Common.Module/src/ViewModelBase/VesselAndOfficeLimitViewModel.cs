/*
 * Exposes the six nullable decimal limit amounts of a wrapped VesselAndOfficeLimit entity as
 * bindable properties. Every property reads straight from the entity and writes straight back to
 * it, so the wrapper keeps no copy of its own. A change goes through AddConditionalIsDirty only
 * when the value actually differs. A property-changed notification follows every set made while an
 * entity is present.
 */
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Declares no constructor, so only the compiler-supplied parameterless one exists, and Entity
    /// gets no value from this class itself.
    /// </summary>
    public class VesselAndOfficeLimitViewModel : BaseEntityWrapper<VesselAndOfficeLimit>
    {
        #region Public Properties

        public decimal? VesselLimit
        {
            // Reads null both when no entity is wrapped and when the entity has no vessel limit,
            // so callers cannot tell those two cases apart here.
            get => Entity?.VesselLimit;
            set
            {
                // Without an entity the assignment is dropped silently and no notification is
                // raised.
                if (Entity != null)
                {
                    // Nullable decimals compare by numeric value, so setting 5.0 over 5.00 counts
                    // as unchanged and is not flagged, while null over 0 is a change.
                    if (!Equals(Entity.VesselLimit, value))
                    {
                        Entity.VesselLimit = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so bound views refresh on every
                    // set.
                    RaisePropertyChanged(() => VesselLimit);
                }
            }
        }

        public decimal? OfficeLimit
        {
            get => Entity?.OfficeLimit;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OfficeLimit, value))
                    {
                        Entity.OfficeLimit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OfficeLimit);
                }
            }
        }

        public decimal? Level1Limit
        {
            get => Entity?.Level1Limit;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Level1Limit, value))
                    {
                        Entity.Level1Limit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Level1Limit);
                }
            }
        }

        public decimal? Level2Limit
        {
            get => Entity?.Level2Limit;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Level2Limit, value))
                    {
                        Entity.Level2Limit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Level2Limit);
                }
            }
        }

        public decimal? Level3Limit
        {
            get => Entity?.Level3Limit;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Level3Limit, value))
                    {
                        Entity.Level3Limit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Level3Limit);
                }
            }
        }

        public decimal? ClientLimit
        {
            get => Entity?.ClientLimit;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientLimit, value))
                    {
                        Entity.ClientLimit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ClientLimit);
                }
            }
        }

        #endregion Public Properties
    }
}
