namespace EvraTo.DataServices.ShipSure.DAL.EnvironmentService.Discharge
{
    /// <summary>
    /// Sewage discharge detail of the environment service; the sewage event view declares one as a resource.
    /// </summary>
    public class SSDischargeSewageDetail
    {
    }
}
