/*
 * A mutable bag of values used to initialize dashboard content. It holds a selected filter and
 * query type, optional tab and filter positions, identifiers, a navigation context, untyped data
 * payloads, refresh flags and several preloaded summary objects. It has no behaviour of its own,
 * so every member is set and read by callers.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Model
{
    using System;
    using EvraTo.Framework.Common.Services;
    using Sdcontracts.Enums.Common;

    using EvraTo.Framework.Common.Module.ViewModel.Filters;
    using EvraTo.Framework.Common.Model.MOC;
    using EvraTo.Framework.Common.Model.VesselDetails;
    using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Overview;

    public class DashboardContentParameters
    {
        /// <summary>
        /// These are public fields rather than properties, and WPF data binding only resolves
        /// properties, so code can read these flags but bindings cannot reach them.
        /// </summary>
        public bool IsEnteringMgmt;

        public bool IsLeftMgmt;

        public bool IsLeavingMgmt;

        /// <summary>
        /// Filter selected for dashboard initialization
        /// </summary>
        public string SelectedFilterId { get; set; }

        /// <summary>
        /// Type of query(you need to set filter and/or date parameters)
        /// </summary>
        public QueryParameterType ParameterType { get; set; }

        /// <summary>
        /// Nullable, so null means no index was supplied, which is distinct from index 0.
        /// </summary>
        public int? TabIndex { get; set; }

        public int? FilterIndex { get; set; }

        public string ViewKey { get; set; }

        public string AdditionalProperty { get; set; }

        public string CoyId { get; set; }

        public string FltId { get; set; }

        public INavigationContext NavigationContext { get; set; }

        public int TypeId { get; set; }

        /// <summary>
        /// Typed as object, so readers must cast to whatever type the producer stored, and a
        /// mismatched cast fails only at run time.
        /// </summary>
        public object Data { get; set; }

        public object HazOccsData { get; set; }

        public object JsaData { get; set; }

        public object PerformanceData { get; set; }

        public bool IsAutoRefresh { get; set; }

        public bool IsAlwaysRefresh { get; set; }

        public DashboardMocCountStatisticResponse DashboardMOCSummaryCount { get; set; }

        public OverviewControlOfWorkViewModel COWdashboardCount { get; set; }

        public VesselDetailForSelectedMenuTypeReq VesselDetailForSelected { get; set; }
    
        public SideListFilterViewModel SideListFilter { get; set; }
    }
}
