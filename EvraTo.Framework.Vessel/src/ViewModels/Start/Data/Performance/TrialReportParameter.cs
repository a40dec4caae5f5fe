/*
 * Carries the settings needed to open or fill a trial report: identifiers, a view-mode flag, load
 * point and cylinder figures, the run list and trial view model, a vessel header, and a completion
 * callback. It holds no logic, and every member is a settable property.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start.Performance.AddTrial;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data.Performance
{
    public class TrialReportParameter
    {
        public string TrialId { get; set; }

        public string VesselName { get; set; }
        public string VesselId { get; set; }

        public string ParentId { get; set; }

        public bool IsViewMode { get; set; }

        /// <summary>
        /// LoadPointIndex is a plain int, while LoadPointPercentage is nullable and may be left
        /// unset.
        /// </summary>
        public int LoadPointIndex { get; set; }

        public int? LoadPointPercentage { get; set; }

        public int CylinderCount { get; set; }

        public VesselPerformanceTrialViewModel Parameter { get; set; }

        public SpecialisedObservableCollection<MainEngineDetailsRunViewModel> RunsList { get; set; }

        /// <summary>
        /// Callback that receives the cylinder view models when the add operation completes.
        /// </summary>
        public Action<List<VesPerformanceTrialCylinderViewModel>> OnAddComplete { get; set; }

        public VesselHeaderDetailViewModel VesselHeaderDetail { get; set; }
    }
}
