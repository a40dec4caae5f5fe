/*
 * Wraps a daily crew hours response entity for binding. Its start date, end date and week-error
 * flag write through to the entity, mark the wrapper dirty only on a real change, and raise change
 * notifications. On initialisation it builds a child month-history view model, around the existing
 * CrewMonthHistory or around a new all-zero record, and gives it a callback that forwards record
 * updates to this wrapper's stored action. Cleanup tears down the child and drops that action
 * before the base cleanup runs.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.Contracts.Custom.WorkAndRest;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewDailyHoursResponseViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.WorkAndRest.CrewDailyHoursResponse>
    {
     
        #region Private Variables
        /// <summary>
        /// Child month-history view model; Cleanup calls its Cleanup and then releases it.
        /// </summary>
        CrewMonthHistoryResponseViewModel _crewHoursStatHistory;
        /// <summary>
        /// Action run by OnIsWorkAndRestRecordUpdated whenever the child reports an updated record;
        /// while it is null, updates are ignored.
        /// </summary>
        Action _onIsWorkAndRestRecordUpdated = null;
        #endregion
        #region Public Properties
        public DateTime StartDate
        {
            get
            {
                // With no entity the getter yields DateTime.MinValue rather than throwing, and the
                // setter below ignores writes.
                return Entity?.StartDate ?? default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares the boxed values, so setting the same date again
                    // leaves the dirty state alone; the notification after this block still fires
                    // for any write while an entity exists.
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public DateTime EndDate
        {
            get
            {
                return Entity?.EndDate ?? default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        public bool? IsWeekError
        {
            get
            {
                // Returns null both when the entity is missing and when the flag itself is unset,
                // so callers cannot tell these two cases apart.
                return Entity?.IsWeekError ?? default(bool?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsWeekError, value))
                    {
                        Entity.IsWeekError = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsWeekError);
                }
            }
        }
        #endregion
        #region Private methods
        private void OnInitialised()
        {
            if (CrewMonthHistory != null)
            {
                CrewHoursStatHistory = new CrewMonthHistoryResponseViewModel(CrewMonthHistory, this.NavigationContext, OnIsWorkAndRestRecordUpdated, false);
            }
            else
            {
                // With no existing history the child wraps a fresh record with every hour count at
                // zero, no approved date, an empty comment and IsWatch false, so
                // CrewHoursStatHistory is assigned on both paths.
                CrewHoursStatHistory = new CrewMonthHistoryResponseViewModel(new EvraTo.Contracts.Custom.WorkAndRest.CrewMonthHistoryResponse()
                {
                    ApprovedDate = default(DateTime?),
                    Comment = string.Empty,
                    CommentCount = 0,
                    HourCount1 = 0,
                    HourCount2 = 0,
                    HourCount3 = 0,
                    HourCount4 = 0,
                    HourCount5 = 0,
                    HourCount6 = 0,
                    HourCount7 = 0,
                    HourCount8 = 0,
                    HourCount9 = 0,
                    HourCount10 = 0,
                    HourCount11 = 0,
                    HourCount12 = 0,
                    HourCount13 = 0,
                    HourCount14 = 0,
                    HourCount15 = 0,
                    HourCount16 = 0,
                    HourCount17 = 0,
                    HourCount18 = 0,
                    HourCount19 = 0,
                    HourCount20 = 0,
                    HourCount21 = 0,
                    HourCount22 = 0,
                    HourCount23 = 0,
                    HourCount24 = 0,
                    HourCount25 = 0,
                    HourCount26 = 0,
                    HourCount27 = 0,
                    HourCount28 = 0,
                    HourCount29 = 0,
                    HourCount30 = 0,
                    HourCount31 = 0,
                    HourCount32 = 0,
                    HourCount33 = 0,
                    HourCount34 = 0,
                    HourCount35 = 0,
                    HourCount36 = 0,
                    HourCount37 = 0,
                    HourCount38 = 0,
                    HourCount39 = 0,
                    HourCount40 = 0,
                    HourCount41 = 0,
                    HourCount42 = 0,
                    HourCount43 = 0,
                    HourCount44 = 0,
                    HourCount45 = 0,
                    HourCount46 = 0,
                    HourCount47 = 0,
                    HourCount48 = 0,
                    IsWatch = false,
                }, this.NavigationContext, OnIsWorkAndRestRecordUpdated, false);
            }
        }

        /// <summary>
        /// The child gets this method rather than the stored action, so it reads the field at call
        /// time and does nothing once Cleanup has cleared it.
        /// </summary>
        private void OnIsWorkAndRestRecordUpdated()
        {
            if (_onIsWorkAndRestRecordUpdated != null)
            {
                _onIsWorkAndRestRecordUpdated();
            }
        }

        #endregion

        public override void Cleanup()
        {
            // The child is cleaned up and then released, so a second Cleanup call skips it.
            if (_crewHoursStatHistory != null)
            {
                _crewHoursStatHistory.Cleanup();
                _crewHoursStatHistory = null;
            }
            if (_onIsWorkAndRestRecordUpdated != null)
            {
                _onIsWorkAndRestRecordUpdated = null;
            }
            base.Cleanup();
        }
    }
}
