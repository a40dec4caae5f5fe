using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;

namespace EvraTo.Framework.Dashboard.HSEQManager.Model
{
    /// <summary>
    /// An overdue finding row of the MOCO office inspections tab; its own type picks the tab's grid layout.
    /// </summary>
    internal class MocoOfficeInspectionActivity : OfficeInspectionOverdueDetailsResponse
    {
    }
}
