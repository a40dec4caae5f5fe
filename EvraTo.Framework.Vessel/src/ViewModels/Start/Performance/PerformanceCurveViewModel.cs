/*
 * Provides a fixed, in-memory table of performance curve rows for display and calls no data
 * service. The constructor fills PerformanceData with three DummyEntityForPrototype rows, each
 * made of a label and five string values. Property change is raised only when the list instance is
 * replaced, not when rows are added to it.
 */
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance
{
    public class PerformanceCurveViewModel : ViewModelBase
    {

        private List<DummyEntityForPrototype> _performanceData;

        public List<DummyEntityForPrototype> PerformanceData
        {
            get => _performanceData;
            set => Set(() => PerformanceData, ref _performanceData, value);
        }

        public  PerformanceCurveViewModel()
        {
            // The list is assigned through the setter before the rows are added, so the single
            // change notification is raised while the list is still empty.
            PerformanceData = new List<DummyEntityForPrototype>();
            PerformanceData.Add(new DummyEntityForPrototype("Fuel Command", "50.6", "60.1", "64.6", "71.1", "61.0"));
            PerformanceData.Add(new DummyEntityForPrototype("T/C Efficiency (%)", "", "", "", "", ""));
            PerformanceData.Add(new DummyEntityForPrototype("T/C RPM  (r/min)", "8900", "11100", "12000", "12800", "11000"));
        }
    }
}
