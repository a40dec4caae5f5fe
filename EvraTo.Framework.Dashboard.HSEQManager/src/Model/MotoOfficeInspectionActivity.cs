using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;

namespace EvraTo.Framework.Dashboard.HSEQManager.Model
{
    /// <summary>
    /// An overdue finding row of the MOTO office inspections tab; its own type picks the tab's grid layout.
    /// </summary>
    internal class MotoOfficeInspectionActivity : OfficeInspectionOverdueDetailsResponse
    {
    }
}
