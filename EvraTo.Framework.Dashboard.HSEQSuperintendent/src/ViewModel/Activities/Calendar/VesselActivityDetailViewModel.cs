/*
 * Groups the activities of one inspection activity type and keeps ActivityCount equal to the size
 * of the assigned list. Setting Activities replaces the list and recomputes the count; Cleanup
 * clears and releases the list.
 */
using System.Collections.Generic;
using Sdcontracts.Enums.Inspections;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Calendar
{
    class VesselActivityDetailViewModel : ViewModelBase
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


        private List<ActivityDetailViewModel> _activities;

        public List<ActivityDetailViewModel> Activities
        {
            get { return _activities; }
            set
            {
                Set<List<ActivityDetailViewModel>>(ref _activities, value);
                // The count follows the list only when the property is set: assigning a list of 3
                // gives 3 and null gives 0, but later Add calls on the same list do not update it.
                ActivityCount = _activities != null ? _activities.Count : 0;
            }
        }

        public override void Cleanup()
        {
            if(this.Activities != null)
            {
                this.Activities.Clear();
                this.Activities = null;
            }
            base.Cleanup();
        }
    }
}
