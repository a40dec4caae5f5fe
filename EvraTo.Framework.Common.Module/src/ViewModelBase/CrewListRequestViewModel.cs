/*
 * Wraps a crew list request entity so its filter fields (vessel, date range, department, rank
 * category, rank group and display flags) can be bound and edited. Every property reads from and
 * writes to Entity. When Entity is null, the getter returns the type's default and the setter does
 * nothing, not even raising a notification. When Entity exists, a setter marks the wrapper dirty
 * through AddConditionalIsDirty only if the value really changed, but it raises PropertyChanged on
 * every assignment. The two date properties first pass the incoming value through a changing hook
 * that strips the time of day, so comparison and storage use the date alone.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Class CrewListRequestViewModel.
    /// </summary>
    public class CrewListRequestViewModel : BaseEntityWrapper<EvraTo.DataServices.Shared.Contracts.Crew.CrewListRequest>
    {
        #region Methods   

        #region Property changed events

        /// <summary>
        /// Pattern used by every property below: compare with object.Equals, write and mark dirty
        /// on a change, then notify regardless.
        /// </summary>
        public string VesselId
        {
            get { return Entity == null ? default(string) : Entity.VesselId; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal, so setting null over a null id does
                    // not mark the wrapper dirty.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        /// <summary>
        /// A value that differs from the stored date only in time of day normalises to the same
        /// date, so it is not a change. For example, 14:30 and 09:00 on one day both become
        /// midnight and compare equal.
        /// </summary>
        public DateTime? FromDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.FromDate; }
            set
            {
                if (Entity != null)
                {
                    // Called before the comparison so the dirty check sees the normalised value,
                    // not the raw input.
                    this.OnFromDateChanging(ref value);
                    // DateTime equality compares ticks only, so a stored value with a different
                    // Kind but the same date counts as equal.
                    if (!object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }
        /// <summary>
        /// Mirrors FromDate. The two dates are normalised separately, and nothing here checks that
        /// ToDate falls on or after FromDate.
        /// </summary>
        public DateTime? ToDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.ToDate; }
            set
            {
                if (Entity != null)
                {
                    this.OnToDateChanging(ref value);
                    if (!object.Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }
        /// <summary>
        /// For bools the comparison boxes both sides. Setting true over true still raises
        /// PropertyChanged without marking the wrapper dirty.
        /// </summary>
        public bool IsHistorical
        {
            get { return Entity == null ? default(bool) : Entity.IsHistorical; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsHistorical, value))
                    {
                        Entity.IsHistorical = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsHistorical);
                }
            }
        }
        public bool IsOnShore
        {
            get { return Entity == null ? default(bool) : Entity.IsOnShore; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOnShore, value))
                    {
                        Entity.IsOnShore = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOnShore);
                }
            }
        }
        /// <summary>
        /// Null and an empty string are different values here, so switching between them counts as
        /// a change.
        /// </summary>
        public string DepartmentId
        {
            get { return Entity == null ? default(string) : Entity.DepartmentId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentId, value))
                    {
                        Entity.DepartmentId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentId);
                }
            }
        }
        public string RankCategoryId
        {
            get { return Entity == null ? default(string) : Entity.RankCategoryId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankCategoryId, value))
                    {
                        Entity.RankCategoryId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankCategoryId);
                }
            }
        }
        /// <summary>
        /// The display flags from here through IsShowSafeManning follow the same write-through
        /// rule, and none of them changes another within this class.
        /// </summary>
        public bool IsShowSlots
        {
            get { return Entity == null ? default(bool) : Entity.IsShowSlots; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsShowSlots, value))
                    {
                        Entity.IsShowSlots = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsShowSlots);
                }
            }
        }
        public bool IsShowOptimised
        {
            get { return Entity == null ? default(bool) : Entity.IsShowOptimised; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsShowOptimised, value))
                    {
                        Entity.IsShowOptimised = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsShowOptimised);
                }
            }
        }
        public bool IsViewByBerth
        {
            get { return Entity == null ? default(bool) : Entity.IsViewByBerth; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsViewByBerth, value))
                    {
                        Entity.IsViewByBerth = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsViewByBerth);
                }
            }
        }
        public bool IsShowSuggestedRecruitment
        {
            get { return Entity == null ? default(bool) : Entity.IsShowSuggestedRecruitment; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsShowSuggestedRecruitment, value))
                    {
                        Entity.IsShowSuggestedRecruitment = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsShowSuggestedRecruitment);
                }
            }
        }
        public bool IsFromGanttView
        {
            get { return Entity == null ? default(bool) : Entity.IsFromGanttView; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsFromGanttView, value))
                    {
                        Entity.IsFromGanttView = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFromGanttView);
                }
            }
        }
        public bool IsShowSafeManning
        {
            get { return Entity == null ? default(bool) : Entity.IsShowSafeManning; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsShowSafeManning, value))
                    {
                        Entity.IsShowSafeManning = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsShowSafeManning);
                }
            }
        }
        /// <summary>
        /// Like the other ids, this is stored exactly as given, with no trimming or validation.
        /// </summary>
        public string CrewRankGroupId
        {
            get { return Entity == null ? default(string) : Entity.CrewRankGroupId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewRankGroupId, value))
                    {
                        Entity.CrewRankGroupId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewRankGroupId);
                }
            }
        }

        #endregion Property changed events

        #region Property changing and changed events

        #region FromDate property

        /// <summary>
        /// Takes the value by reference so the setter continues with the normalised date; null
        /// passes through unchanged.
        /// </summary>
        private void OnFromDateChanging(ref DateTime? value)
        {
            if (value.HasValue)
            {
                // Date drops the time of day, and SpecifyKind relabels the kind without converting
                // the clock time. A UTC 23:00 value therefore keeps its own calendar date instead
                // of shifting through a time zone conversion.
                value = DateTime.SpecifyKind(value.Value.Date, DateTimeKind.Unspecified);
            }
        }

        #endregion FromDate property

        #region ToDate property

        /// <summary>
        /// Same normalisation as OnFromDateChanging, kept as a separate hook for the end date.
        /// </summary>
        private void OnToDateChanging(ref DateTime? value)
        {
            if (value.HasValue)
            {
                value = DateTime.SpecifyKind(value.Value.Date, DateTimeKind.Unspecified);
            }
        }

        #endregion ToDate property

        #endregion Property changing and changed events       

        #endregion Methods

    }
}
