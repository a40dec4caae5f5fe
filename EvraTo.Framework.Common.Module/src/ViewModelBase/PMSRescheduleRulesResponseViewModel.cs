/*
 * Gives a bound view typed access to the nullable integer values of a PMSRescheduleRulesResponse;
 * the other part of the class holds its identifier and flag properties. Each property passes
 * values through Entity with no conversion or validation, so the entity holds exactly what was
 * written.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Edit model for a reschedule rule response; each setter updates the entity only when one is
    /// attached and marks it dirty only on a real change.
    /// </summary>
    public partial class PMSRescheduleRulesResponseViewModel : BaseEntityWrapper<PMSRescheduleRulesResponse>
    {
        #region Public Properties
        /// <summary>
        /// FromValue and ToValue are stored independently; nothing here enforces FromValue not
        /// exceeding ToValue.
        /// </summary>
        public int? FromValue
        {
            // Returns null both when no entity is attached and when the stored value is null, so
            // the two cases cannot be told apart here.
            get => Entity?.FromValue;
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares the boxed nullable values: 5 over 5 and null over
                    // null count as unchanged, but null over 0 is a change and marks the entity
                    // dirty.
                    if (!Equals(Entity.FromValue, value))
                    {
                        Entity.FromValue = value;
                        AddConditionalIsDirty();
                    }

                    // Raised on every write with an entity attached, so bindings re-read even an
                    // unchanged value.
                    RaisePropertyChanged(() => FromValue);
                }
            }
        }

        public int? ToValue
        {
            get => Entity?.ToValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToValue, value))
                    {
                        Entity.ToValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ToValue);
                }
            }
        }

        /// <summary>
        /// Value is stored apart from FromValue and ToValue; setting one neither changes nor
        /// notifies the others.
        /// </summary>
        public int? Value
        {
            get => Entity?.Value;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Value, value))
                    {
                        Entity.Value = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Value);
                }
            }
        }

        public int? PercentValue
        {
            get => Entity?.PercentValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PercentValue, value))
                    {
                        Entity.PercentValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PercentValue);
                }
            }
        }

        public int? MonthsValue
        {
            get => Entity?.MonthsValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MonthsValue, value))
                    {
                        Entity.MonthsValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MonthsValue);
                }
            }
        }
        #endregion

    }
}
