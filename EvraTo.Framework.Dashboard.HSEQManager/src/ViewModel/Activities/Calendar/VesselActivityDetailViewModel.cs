/*
 * Groups a list of activity detail items under one inspection activity type and keeps
 * ActivityCount in step with the list size.
 */
using System.Collections.Generic;
using Sdcontracts.Enums.Common;
using Sdcontracts.Enums.Inspections;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Calendar
{
    class VesselActivityDetailViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        private InspectionActivityType _activityType;

        public InspectionActivityType ActivityType
        {
            get { return _activityType; }
            set { Set<InspectionActivityType>(ref _activityType, value); }
        }

        private int _activityCount;

        public int ActivityCount
        {
            get { return _activityCount; }
            set { Set<int>(ref _activityCount, value); }
        }

        List<ActivityDetailViewModel> _activities;

        public List<ActivityDetailViewModel> Activities
        {
            get { return _activities; }
            set
            {
                Set<List<ActivityDetailViewModel>>(ref _activities, value);
                // ActivityCount is recomputed on each assignment and a null list gives 0; Add or
                // Remove calls on the same list do not update it, so only a new assignment changes
                // the count.
                ActivityCount = _activities != null ? _activities.Count : 0;
            }
        }


        /// <summary>
        /// Clearing and then assigning null drives ActivityCount to 0 through the Activities
        /// setter.
        /// </summary>
        public override void Cleanup()
        {
            if (Activities != null)
            {
                Activities.Clear();
                Activities = null;
            }
            base.Cleanup();
        }
    }
}
