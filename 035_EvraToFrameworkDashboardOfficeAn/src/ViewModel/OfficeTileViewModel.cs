using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Chart;
using EvraTo.Framework.Common.Common;
using EvraTo.Framework.Common.ExtensionHelper;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CertificateMonitoring;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.DashboardDefinition;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Model.MarineAnalytics;
using EvraTo.Framework.Common.Model.Vessel;
using EvraTo.Framework.Common.Model.VesselDashboard;
using EvraTo.Framework.Common.Model.VesselFilter;
using EvraTo.Framework.Common.Model.Voyages;
using EvraTo.Framework.Common.Workflow;
using EvraTo.Framework.Dashboard.OfficeAnalytics.Helper;
using EvraTo.Framework.Dashboard.OfficeAnalytics.Model;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.ViewModel
{
    /// <summary>
    /// Empty tile type; everything it has comes from BaseTileViewModel.
    /// </summary>
    public  class OfficeTileViewModel : BaseTileViewModel
    {
    }
}
