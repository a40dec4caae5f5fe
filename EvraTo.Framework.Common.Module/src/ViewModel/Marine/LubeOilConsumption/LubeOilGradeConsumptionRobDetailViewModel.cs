/*
 * Wraps one lube oil grade consumption detail entity so that a view can edit it field by field.
 * Every property reads from the wrapped entity and writes back into it through the same guard:
 * nothing happens without an entity, a differing value is stored and then reported through
 * AddConditionalIsDirty, and a property change is raised either way. One constructor starts from a
 * newly created entity and passes true to the base; the other wraps an entity supplied by the
 * caller.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.LubeOilConsumption
{
    /// <summary>
    /// Editable wrapper over a lube oil grade consumption detail. Each setter writes through to the
    /// entity and marks the wrapper dirty only when the value actually changes.
    /// </summary>
    public class LubeOilGradeConsumptionRobDetailViewModel : BaseEntityWrapper<LubeOilGradeConsumptionRobDetail>
    {

        /// <summary>
        /// All thirteen properties below follow this shape, so a new field should copy it and keep
        /// the equality check ahead of the write.
        /// </summary>
        public string LorId
        {
            // Returns null while no entity is wrapped.
            get => Entity?.LorId;
            set
            {
                // With no entity, the setter drops the value and raises no notification.
                if (Entity != null)
                {
                    // Compares values with object.Equals, so setting the same value again,
                    // including null over null, never marks the wrapper dirty.
                    if (!object.Equals(Entity.LorId, value))
                    {
                        // The entity is updated before the dirty mark is added, so any code
                        // reacting to that mark already sees the new value.
                        Entity.LorId = value;
                        AddConditionalIsDirty();
                    }
                    // The property change is raised even when the value is unchanged, so bound
                    // controls refresh every time.
                    RaisePropertyChanged(() => LorId);
                }
            }
        }

        public string LosId
        {
            get => Entity?.LosId;
            set
            {
                if (Entity != null)
                {
                    // Strings are compared ordinally and case-sensitively, so changing "abc" to
                    // "ABC", or null to an empty string, counts as a change and marks the wrapper
                    // dirty.
                    if (!object.Equals(Entity.LosId, value))
                    {
                        Entity.LosId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LosId);
                }
            }
        }

        public string GrdId
        {
            get => Entity?.GrdId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GrdId, value))
                    {
                        Entity.GrdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GrdId);
                }
            }
        }

        public string ComponentId
        {
            get => Entity?.ComponentId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        public DateTime? ReadingDate
        {
            // Returns null while no entity is wrapped, in the same way as the string properties.
            get => Entity == null ? default(DateTime?) : Entity.ReadingDate;
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind, so replacing a local time
                    // with the same clock reading marked as UTC counts as unchanged and leaves the
                    // dirty state alone.
                    if (!object.Equals(Entity.ReadingDate, value))
                    {
                        Entity.ReadingDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReadingDate);
                }
            }
        }

        public string MlaIdAttribute
        {
            get => Entity?.MlaIdAttribute;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MlaIdAttribute, value))
                    {
                        Entity.MlaIdAttribute = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIdAttribute);
                }
            }
        }

        /// <summary>
        /// Null is a distinct value here: setting null over 0, or 0 over null, counts as a change,
        /// because a boxed empty nullable never equals a boxed zero.
        /// </summary>
        public decimal? AttributeNumericValue
        {
            get => Entity == null ? default(decimal?) : Entity.AttributeNumericValue;
            set
            {
                if (Entity != null)
                {
                    // The nullable decimals are compared after boxing, so equal values count as
                    // unchanged. A change only in scale, such as 1.0 against 1.00, also counts as
                    // unchanged.
                    if (!object.Equals(Entity.AttributeNumericValue, value))
                    {
                        Entity.AttributeNumericValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttributeNumericValue);
                }
            }
        }

        /// <summary>
        /// Stored separately from AttributeNumericValue; setting one leaves the other as it was, so
        /// both may hold values at the same time.
        /// </summary>
        public string AttributeTextValue
        {
            get => Entity?.AttributeTextValue;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttributeTextValue, value))
                    {
                        Entity.AttributeTextValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttributeTextValue);
                }
            }
        }

        public string MlaIdReason
        {
            get => Entity?.MlaIdReason;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MlaIdReason, value))
                    {
                        Entity.MlaIdReason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIdReason);
                }
            }
        }

        /// <summary>
        /// Kept apart from MlaIdReason; neither setter touches the other field, so the two can
        /// differ.
        /// </summary>
        public string Reason
        {
            get => Entity?.Reason;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Reason, value))
                    {
                        Entity.Reason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Reason);
                }
            }
        }

        public string MlaIdSourceType
        {
            get => Entity?.MlaIdSourceType;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MlaIdSourceType, value))
                    {
                        Entity.MlaIdSourceType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIdSourceType);
                }
            }
        }

        /// <summary>
        /// Setting UnitId leaves UnitDescription unchanged, so callers must set both to keep them
        /// consistent.
        /// </summary>
        public string UnitId
        {
            get => Entity?.UnitId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UnitId, value))
                    {
                        Entity.UnitId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnitId);
                }
            }
        }

        public string UnitDescription
        {
            get => Entity?.UnitDescription;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UnitDescription, value))
                    {
                        Entity.UnitDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnitDescription);
                }
            }
        }


        /// <summary>
        /// Builds a new empty entity for the wrapper, so the setters have an entity to write into
        /// from the start.
        /// </summary>
        public LubeOilGradeConsumptionRobDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new LubeOilGradeConsumptionRobDetail(), context, true)
        {
        }

        /// <summary>
        /// Edits made through the setters go into the entity given here; unlike the other
        /// constructor, no extra flag is passed to the base.
        /// </summary>
        public LubeOilGradeConsumptionRobDetailViewModel(LubeOilGradeConsumptionRobDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
