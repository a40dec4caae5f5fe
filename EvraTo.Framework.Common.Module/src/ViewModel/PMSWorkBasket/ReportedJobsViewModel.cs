/*
 * Wraps a ReportedJobs entity for binding, passing VesId, Date and Count through to it. Each
 * setter uses the same guarded sequence: an optional Changing hook, a value comparison, then
 * store, dirty marking and the Changed hook only on a difference, and a notification either way.
 * Day is a two-character weekday label held only in this view model. OnInitialised derives it from
 * Date at construction and again inside the Date setter, so it is never written to the entity.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using ReportedJobs = EvraTo.Contracts.Custom.PlannedMaintenance.ReportedJobs;

namespace EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket
{
    /// <summary>
    /// ViewModel object for entity ReportedJobs
    /// </summary>
    public partial class ReportedJobsViewModel : BaseEntityWrapper<ReportedJobs>
    {
        #region Properties
        /// <summary>Sets / Gets value for  VesId</summary>
        public string VesId
        {
            get { return Entity != null ? Entity.VesId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnVesIdChanging(ref value);
                    // String comparison through object.Equals is by value, so an equal string from
                    // another instance counts as no change, and null over null is also treated as
                    // equal.
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        /// <summary>Sets / Gets value for  Date</summary>
        public Nullable<System.DateTime> Date
        {
            // A missing entity reads as null, not as a default date.
            get { return Entity != null ? Entity.Date : default(Nullable<System.DateTime>); }
            set
            {
                if (Entity != null)
                {
                    OnDateChanging(ref value);
                    if (!object.Equals(Entity.Date, value))
                    {
                        Entity.Date = value;
                        // Day is recomputed before dirty marking and OnDateChanged, so both see a
                        // Day consistent with the new Date; Day's assignment also happens before
                        // Date's notification is raised.
                        OnInitialised();
                        AddConditionalIsDirty();
                        OnDateChanged();
                    }
                    RaisePropertyChanged(() => Date);
                }
            }
        }
        /// <summary>Sets / Gets value for  Count</summary>
        public int Count
        {
            get { return Entity != null ? Entity.Count : default(int); }
            set
            {
                if (Entity != null)
                {
                    OnCountChanging(ref value);
                    if (!object.Equals(Entity.Count, value))
                    {
                        Entity.Count = value;
                        AddConditionalIsDirty();
                        OnCountChanged();
                    }
                    RaisePropertyChanged(() => Count);
                }
            }
        }
        /// <summary>
        /// Not stored on the entity, so changing Day never calls AddConditionalIsDirty.
        /// </summary>
        private string _day;
        public string Day
        {
            get { return _day; }
            set
            {
                // Uses the base Set helper rather than the entity guard, so Day can be assigned
                // even when Entity is null.
                Set(() => Day, ref _day, value);
            }
        }
        #endregion
        /// <summary>
        /// Delegates with isStartMarkingDirty set to true.
        /// </summary>
        public ReportedJobsViewModel(ReportedJobs entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public ReportedJobsViewModel(ReportedJobs entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Only this constructor runs OnCreated, and it runs before OnInitialised computes Day from
        /// the new entity's Date.
        /// </summary>
        public ReportedJobsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ReportedJobs(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Day is computed here, and again whenever Date changes.
        /// </summary>
        private void OnInitialised()
        {
            // A null Date makes Convert.ToDateTime return DateTime.MinValue, which falls on a
            // Monday, so Day becomes "Mo" under English culture; "ddd" follows the current
            // culture, so "Thu" would likewise become "Th".
            Day = Convert.ToDateTime(Date).ToString("ddd").Substring(0, 2);
        }
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnDateChanging(ref Nullable<System.DateTime> value);
        partial void OnDateChanged();
        partial void OnCountChanging(ref int value);
        partial void OnCountChanged();
    }
}
