/*
 * Update request carrying only a notes string.
 */
namespace EvraTo.DataServices.ShipSure.DAL.DataAccess
{
    public class CrewServiceTrackingDetailsUpdateRequest
    {
        public string Notes { get; set; }
    }
}
