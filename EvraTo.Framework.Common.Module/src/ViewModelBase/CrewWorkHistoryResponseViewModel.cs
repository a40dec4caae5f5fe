/*
 * Wraps a CrewWorkHistoryResponse, binding its start and end dates and its week error flag and
 * deriving display values from them. WarningColor turns the week error flag into a KPI colour.
 * IsSignOffDatePass tests for an active record whose end date has passed, and IsCommentRequired
 * looks for any day entry with a status. Fields for per-day detail view models and for totals of
 * normal, overtime, rest and drill hours are declared alongside.
 */
#region Using Directives

using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq;
using EvraTo.Framework.Common.Model;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewWorkHistoryResponseViewModel : BaseEntityWrapper<CrewWorkHistoryResponse>
    {
        private Action _onIsCrewWorkHistoryResponseUpdated;

        private bool _isChecked;
        private bool _isCheckEnable;
        private KPI _warningColor;


        private int _total;
        private bool? _isWatch;
        private string _crewName;
        private string _comment;
        private double _totalNormalHours;
        private double _totalOverTimeHours;
        private double _totalHours;
        private double _totalRestHours;
        private double _totalDrillHours;
        private double _totalNormalAndDrillHours;

        /// <summary>
        /// One detail view model field for each of 31 day slots.
        /// </summary>
        private CrewMonthlyDetailViewModel _day1;
        private CrewMonthlyDetailViewModel _day2;
        private CrewMonthlyDetailViewModel _day3;
        private CrewMonthlyDetailViewModel _day4;
        private CrewMonthlyDetailViewModel _day5;
        private CrewMonthlyDetailViewModel _day6;
        private CrewMonthlyDetailViewModel _day7;
        private CrewMonthlyDetailViewModel _day8;
        private CrewMonthlyDetailViewModel _day9;
        private CrewMonthlyDetailViewModel _day10;
        private CrewMonthlyDetailViewModel _day11;
        private CrewMonthlyDetailViewModel _day12;
        private CrewMonthlyDetailViewModel _day13;
        private CrewMonthlyDetailViewModel _day14;
        private CrewMonthlyDetailViewModel _day15;
        private CrewMonthlyDetailViewModel _day16;
        private CrewMonthlyDetailViewModel _day17;
        private CrewMonthlyDetailViewModel _day18;
        private CrewMonthlyDetailViewModel _day19;
        private CrewMonthlyDetailViewModel _day20;
        private CrewMonthlyDetailViewModel _day21;
        private CrewMonthlyDetailViewModel _day22;
        private CrewMonthlyDetailViewModel _day23;
        private CrewMonthlyDetailViewModel _day24;
        private CrewMonthlyDetailViewModel _day25;
        private CrewMonthlyDetailViewModel _day26;
        private CrewMonthlyDetailViewModel _day27;
        private CrewMonthlyDetailViewModel _day28;
        private CrewMonthlyDetailViewModel _day29;
        private CrewMonthlyDetailViewModel _day30;
        private CrewMonthlyDetailViewModel _day31;

        public DateTime? StartDate
        {
            get
            {
                // A null entity and an entity with no start date both read as null.
                return Entity?.StartDate ?? default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when nothing changed, so bindings refresh on every assignment
                    // made while an entity is present.
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public DateTime? EndDate
        {
            get
            {
                return Entity?.EndDate ?? default(DateTime?);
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
                return Entity?.IsWeekError ?? default(bool?);
            }
            set
            {
                if (Entity != null)
                {
                    // Equals on bool? treats null as distinct from false, so moving from no value
                    // to false marks the wrapper dirty.
                    if (!Equals(Entity.IsWeekError, value))
                    {
                        Entity.IsWeekError = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsWeekError);
                }
            }
        }


        /// <summary>
        /// Three-way mapping of IsWeekError: true gives Yellow, false gives Green, and null,
        /// including the no-entity case, gives Gray.
        /// </summary>
        public KPI WarningColor
        {
            get
            {
                if (IsWeekError == true)
                {
                    return KPI.Yellow;
                }
                else if(IsWeekError == false)
                {
                    return KPI.Green;
                }
                return KPI.Gray;
            }
            set
            {
                Set(() => WarningColor, ref _warningColor, value);
            }
        }

        /// <summary>
        /// True only for an active record whose EndDate is strictly before today's local date,
        /// since DateTime.Now.Date drops the time. An end date of today, or no end date, yields
        /// false. With today as the 12th, an EndDate on the 11th of an active record returns true.
        /// </summary>
        public bool IsSignOffDatePass
        {
            get
            {
                return EndDate != null && EndDate.Value < DateTime.Now.Date && IsActive;
            }
        }

        public bool IsCommentRequired
        {
            get
            {
                // False when the collection is null or empty. A single entry with any Status
                // value, whatever that value is, makes a comment required.
                return CrewMonthlyDetail != null && CrewMonthlyDetail.Any(x => x.Status.HasValue);
            }
        }
    }
}
