/*
 * Wraps an additional job linked to a defect and exposes its due date, interval value, last-done
 * date and critical flag. Each setter writes back to the entity only on a real change, marks the
 * wrapper dirty and then raises a notification. None of these setters call changing or changed
 * hooks, and each drops the value silently when no entity is attached.
 */
using EvraTo.Contracts.Custom.DefectManager;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    [ViewModel]
    public partial class DefectAdditionalJobViewModel : BaseEntityWrapper<DefectAdditionalJob>
    {
        #region Fields
        /// <summary>
        /// State kept on the wrapper rather than on the entity.
        /// </summary>
        private bool _isAlreadyMapped, _isChecked, _isAdditionalJobChecked;
        #endregion

        #region Properties
        [DependsOn(nameof(Entity) + "." + nameof(DefectAdditionalJob.DueDate))]
        public DateTime? DueDate
        {
            get { return Entity?.DueDate;}
            set
            {
                if (Entity != null)
                {
                    // Equals treats two nulls as equal, so clearing an already empty date neither
                    // writes nor marks dirty. The notification is still raised.
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        [DependsOn(nameof(Entity) + "." + nameof(DefectAdditionalJob.IntervalValue))]
        public int? IntervalValue
        {
            get { return Entity?.IntervalValue;}
            set
            {
                if (Entity != null)
                {
                    // A null interval and an interval of 0 are different values, so switching
                    // between them writes to the entity and marks the wrapper dirty.
                    if (!Equals(Entity.IntervalValue, value))
                    {
                        Entity.IntervalValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IntervalValue);
                }
            }
        }

        [DependsOn(nameof(Entity) + "." + nameof(DefectAdditionalJob.LastDoneDate))]
        public DateTime? LastDoneDate
        {
            get { return Entity?.LastDoneDate;}
            set
            {
                if (Entity != null)
                {
                    // A last-done date is compared by its full value, time part included, so the
                    // same day with a different time counts as a change.
                    if (!Equals(Entity.LastDoneDate, value))
                    {
                        Entity.LastDoneDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastDoneDate);
                }
            }
        }

        [DependsOn(nameof(Entity) + "." + nameof(DefectAdditionalJob.IsCritical))]
        public bool? IsCritical
        {
            get { return Entity?.IsCritical;}
            set
            {
                if (Entity != null)
                {
                    // Setting false over null is a change, so it writes to the entity and marks
                    // the wrapper dirty.
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }
        #endregion
    }
}
