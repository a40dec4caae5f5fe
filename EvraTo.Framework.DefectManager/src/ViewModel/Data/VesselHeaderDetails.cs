/*
 * Holds vessel header fields shown with a defect and reached through
 * DummyEntityViewModel.VesselDetails. VesselAge is stored text set on its own and is not worked
 * out from VesselBuiltDate, so the two can disagree.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DefectManager.ViewModel.Data
{
    public class VesselHeaderDetails : BaseViewModel
    {

        private string _vesselType;
        public string VesselType
        {
            get => _vesselType;
            set => Set(() => VesselType, ref _vesselType, value);
        }

        private DateTime? _vesselBuiltDate;
        public DateTime? VesselBuiltDate
        {
            get => _vesselBuiltDate;
            set => Set(() => VesselBuiltDate, ref _vesselBuiltDate, value);
        }

        private string _vesselAge;
        public string VesselAge
        {
            get => _vesselAge;
            set => Set(() => VesselAge, ref _vesselAge, value);
        }
    }
}
