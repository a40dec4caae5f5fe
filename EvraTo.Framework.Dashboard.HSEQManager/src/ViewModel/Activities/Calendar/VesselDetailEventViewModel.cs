/*
 * Calendar event for one vessel on a date, pairing the vessel name with its activity detail groups
 * by activity type.
 */
using System.Collections.Generic;
using Sdcontracts.Enums.Common;
using Sdcontracts.Enums.Inspections;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Calendar
{
    class VesselDetailEventViewModel : EventViewModel
    {
        private string _vesselName;

        public string VesselName
        {
            get { return _vesselName; }
            set { Set<string>(ref _vesselName, value); }
        }

        List<VesselActivityDetailViewModel> _vesselActivityDetails;

        public List<VesselActivityDetailViewModel> VesselActivityDetails
        {
            get { return _vesselActivityDetails; }
            set { Set<List<VesselActivityDetailViewModel>>(ref _vesselActivityDetails, value); }
        }

        /// <summary>
        /// Empties the list instance before releasing it, so other references to the same list find
        /// it empty, then runs the inherited cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (VesselActivityDetails != null)
            {
                VesselActivityDetails.Clear();
                VesselActivityDetails = null;
            }
            base.Cleanup();
        }
    }
}
