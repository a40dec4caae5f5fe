using Sdcontracts.Enums.Common;
using EvraTo.Framework.Common.Model.MOC;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Overview;

namespace EvraTo.Framework.Dashboard.HSEQManager.Model
{
    /// <summary>
    /// Carries what a dashboard content view is opened or refreshed with. It holds filter, tab and
    /// filter indexes, the selected vessel or fleet, and any preloaded counts or data.
    /// </summary>
    public class DashboardContentParameters
    {
        public bool IsEnteringMgmt;
        public bool IsLeftMgmt;
        public bool IsLeavingMgmt;

        /// <summary>
        /// For new and least lagging
        /// </summary>
        public string SelectedFilterId { get; set; }

        public string FltId { get; set; }

        /// <summary>
        /// Grid count: Open, Close...
        /// </summary>
        public int? TabIndex { get; set; }

        /// <summary>
        /// Filters: Internal, external audits....
        /// </summary>
        public int? FilterIndex { get; set; }

        public string ViewKey { get; set; }

        /// <summary>
        /// Will be used as QueryKey value from QueryParameter
        /// </summary> 
        public string AdditionalProperty { get; set; }

        /// <summary>
        /// Indicates the type of parameter submitted in <see cref="SelectedIdenetifier"/>
        /// </summary>
        public QueryParameterType ParameterType { get; set; }

        /// <summary>
        /// Represents a vessel or a common fleet identifier (new and least lagging)
        /// </summary>
        public string SelectedIdenetifier { get; set; }

        public int TypeId { get; set; }

        public string CoyId { get; set; }

        /// <summary>
        /// Typed as object, so each consumer must cast it to the type it expects.
        /// </summary>
        public object Data { get; set; }
        public object HazOccsData { get; set; }
        public bool IsAutoRefresh { get; set; }
        //dashboard json navigation context
        public INavigationContext NavigationContext { get; set; }

        public DashboardMocCountStatisticResponse DashboardMOCSummaryCount { get; set; }
        public VesselDetailForSelectedMenuTypeReq VesselDetailForSelected { get; set; }

        public int CyvoFenInspectionsOverdueFindingsCount { get; set; }

        public OverviewControlOfWorkViewModel COWdashboardCount { get; set; }
       
        public SideListFilterViewModel SideListFilter { get; set; }
    }
}
