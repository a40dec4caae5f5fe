/*
 * Wraps a reschedule awaiting acknowledgement, exposing its interval value and due date for
 * binding. Reads return null without an entity. Writes are ignored without one, mark the wrapper
 * dirty only when the value differs, and raise notification even when it does not.
 */
#region Namespaces

using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wrapper for <see cref="ReschedulePendingAck"/> entity
    /// </summary>
    public partial class ReschedulePendingAckViewModel : BaseEntityWrapper<ReschedulePendingAck>
    {
        #region Properties
        /// <summary>
        /// Gets or sets IntervalValue value of the entity
        /// </summary>
        public int? IntervalValue
        {
            get { return Entity?.IntervalValue; }
            set
            {
                // Without an entity both dirty marking and notification are skipped.
                if (Entity != null)
                {
                    // Nullable values are boxed and compared with static Equals, so clearing an
                    // already-null value is not a change.
                    if (!Equals(Entity.IntervalValue, value))
                    {
                        Entity.IntervalValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets DueDate value of the entity
        /// </summary>
        public System.DateTime? DueDate
        {
            get { return Entity?.DueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }
        #endregion

    }
}
