/*
 * Calendar event for one vessel-level entry: a description, an activity count and the inspection
 * activity type, each a bindable property notifying on change through Set; it adds no logic beyond
 * the inherited date.
 */
using Sdcontracts.Enums.Common;
using Sdcontracts.Enums.Inspections;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Calendar
{
    class VesselActivityCountEventViewModel : EventViewModel
    {
        private InspectionActivityType _activityType;
        private int _activityCount;
        private string _description;

        public string Description
        {
            get { return _description; }
            set { Set<string>(ref _description, value); }
        }

        public int ActivityCount
        {
            get { return _activityCount; }
            set { Set<int>(ref _activityCount, value); }
        }

        public InspectionActivityType ActivityType
        {
            get { return _activityType; }
            set { Set<InspectionActivityType>(ref _activityType, value); }
        }
    }
}
