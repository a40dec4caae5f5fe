/*
 * Calendar event for one vessel on a date, listing details per activity type; the date comes from
 * EventViewModel.
 */
using System.Collections.Generic;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Calendar
{
    class VesselDetailEventViewModel : EventViewModel
    {
        private string _vesselName;

        public string VesselName
        {
            get { return _vesselName; }
            set { Set<string>(ref _vesselName, value); }
        }


        private List<VesselActivityDetailViewModel> _vesselActivityDetails;

        public List<VesselActivityDetailViewModel> VesselActivityDetails
        {
            get { return _vesselActivityDetails; }
            set { Set<List<VesselActivityDetailViewModel>>(ref _vesselActivityDetails, value); }
        }

        /// <summary>
        /// The details list is cleared in place and then released, so any other reference to it
        /// also ends up empty; the detail view models themselves are not cleaned up here.
        /// </summary>
        public override void Cleanup()
        {
            if(VesselActivityDetails != null)
            {
                VesselActivityDetails.Clear();
                VesselActivityDetails = null;
            }
            base.Cleanup();
        }
    }
}
