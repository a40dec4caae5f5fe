/*
 * Wraps a TaskMappedRanks entity so that a rank's man-hours and cost can be edited and selected in
 * a list. Edits to ManHours and Cost are written back to the entity and reported through the
 * ValuesChanged callback, and toggling IsSelected calls SelectionChanged. Clearing either value to
 * null resets it to zero instead.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    /// <summary>
    /// Wrapper class for TaskMappedRanks
    /// </summary>
    public class TaskMappedRanksWrapper : BaseWrapper<TaskMappedRanks>
    {
        #region EventHandler

        /// <summary>
        /// Public delegate fields rather than events. Assigning one replaces any earlier
        /// subscriber.
        /// </summary>
        public Action ValuesChanged;

        public Action SelectionChanged;

        #endregion

        #region Fields

        /// <summary>
        /// Starts at zero, so ManHours reads 0 when the entity has no man-hours.
        /// </summary>
        private int? _manHours = 0;
        private bool _isSelected;
        private string _rankDecription;
        private decimal? _cost;
        #endregion

        #region Bindings

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    RaiseSelectionChanged();
                }
            }
        }

        public string RankDecription
        {
            get
            {
                return _rankDecription;
            }
            set
            {
                Set(() => RankDecription, ref _rankDecription, value);
            }
        }

        /// <summary>
        /// The getter maps null to 0. A null assignment stores null, then assigns 0 again through
        /// the setter. For example, going from 5 to null stores null and then 0. The write of 0
        /// goes to the entity, marks the wrapper dirty and raises ValuesChanged once.
        /// </summary>
        public int? ManHours
        {
            get
            {
                return _manHours ?? 0;
            }
            set
            {
                if (Set(() => ManHours, ref _manHours, value))
                {
                    if (value.HasValue)
                    {
                        this.Entity.ManHours = ManHours.Value;
                        AddIsDirty();
                        RaiseValueChanged();
                    }
                    else
                    {
                        ManHours = 0;
                    }
                }
            }
        }
        public decimal? Cost
        {
            get
            {
                // Read rounded to two places with Math.Round's default to-even rule, so 12.345
                // reads as 12.34 and a null cost reads as zero.
                return _cost.HasValue ? Math.Round(_cost.Value, 2) : decimal.Zero;
            }
            set
            {
                // Writes the rounded value to the entity. Unlike ManHours, it does not call
                // AddIsDirty. A null assignment is replaced by zero through a second pass of this
                // setter.
                if (Set(() => Cost, ref _cost, value))
                {
                    if (value.HasValue)
                    {
                        Entity.Cost = Cost.Value;
                        RaiseValueChanged();
                    }
                    else
                    {
                        decimal costValue = decimal.Zero;
                        Cost = costValue;
                    }
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Only man-hours are copied from the entity. _cost stays null, so Cost reads zero until it
        /// is assigned.
        /// </summary>
        public TaskMappedRanksWrapper(TaskMappedRanks entity, INavigationContext context, string rankDecription) : base(entity, context)
        {
            this._rankDecription = rankDecription;
            if (entity != null)
            {
                if (entity.ManHours.HasValue)
                {
                    _manHours = entity.ManHours;
                }
            }
        }
        #endregion

        #region ICommand
        private void RaiseValueChanged()
        {
            if (ValuesChanged != null)
            {
                ValuesChanged();
            }
        }

        private void RaiseSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Drops the ValuesChanged subscriber before the base cleanup. SelectionChanged is left as
        /// it is.
        /// </summary>
        public override void Cleanup()
        {
            if (ValuesChanged != null)
            {
                ValuesChanged = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
