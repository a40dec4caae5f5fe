/*
 * Calendar event for a date carrying a total activity count and the per-vessel counts behind it;
 * the total is set separately and is not computed from the list.
 */
using System.Collections.Generic;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Calendar
{
    class TotalActivityCountEventViewModel : EventViewModel
    {
        private int _activityCount;

        public int ActivityCount
        {
            get { return _activityCount; }
            set { Set<int>(ref _activityCount, value); }
        }


        private List<VesselActivityCountEventViewModel> _vesselEvents;

        public List<VesselActivityCountEventViewModel> VesselEvents
        {
            get { return _vesselEvents; }
            set { Set<List<VesselActivityCountEventViewModel>>(ref _vesselEvents, value); }
        }

        /// <summary>
        /// Cleanup empties the list before dropping it, so any other holder of the same list sees
        /// it empty too.
        /// </summary>
        public override void Cleanup()
        {
            if(VesselEvents != null)
            {
                VesselEvents.Clear();
                VesselEvents = null;
            }

            base.Cleanup();
        }
    }
}
