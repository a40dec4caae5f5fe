/*
 * Calendar event with an activity count and a list of per-vessel count events, both bindable with
 * change notification.
 */
using System.Collections.Generic;
using Sdcontracts.Enums.Common;
using Sdcontracts.Enums.Inspections;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Calendar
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
        /// Clears the list before dropping it, so other references to the same list instance find
        /// it empty; assigning null raises change notification before the inherited cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (VesselEvents != null)
            {
                VesselEvents.Clear();
                VesselEvents = null;
            }
            base.Cleanup();
        }


    }
}
