/*
 * Calendar event for one date and one inspection activity type, holding that type's activity count
 * and a description, all bindable through MVVM Light's Set.
 */
using Sdcontracts.Enums.Inspections;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Calendar
{
    class VesselActivityCountEventViewModel : EventViewModel
    {
        private InspectionActivityType _activityType;

        public InspectionActivityType ActivityType
        {
            get { return _activityType; }
            set { Set<InspectionActivityType>(ref _activityType, value); }
        }


        /// <summary>
        /// The count is set directly; unlike VesselActivityDetailViewModel, it is not derived from
        /// a list.
        /// </summary>
        private int _activityCount;

        public int ActivityCount
        {
            get { return _activityCount; }
            set { Set<int>(ref _activityCount, value); }
        }

        private string _description;

        public string Description
        {
            get { return _description; }
            set { Set<string>(ref _description, value); }
        }
    }
}
