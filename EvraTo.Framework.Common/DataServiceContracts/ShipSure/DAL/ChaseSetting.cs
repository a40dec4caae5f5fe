/*
 * Plain settings class with no data contract attributes: one company's chase options, an active
 * flag, a short buffer value and nullable per-document flags.
 */
namespace EvraTo.DataServices.ShipSure.DAL
{
    public class ChaseSetting
    {
        public bool ChsActive { get; set; }
        public short ChsChaseBuffer { get; set; }
        public bool? ChsEnquiry { get; set; }
        public bool? ChsFreight { get; set; }
        public bool? ChsInvoice { get; set; }
        public string ChsNote { get; set; }
        public bool? ChsOmnidocs { get; set; }
        public bool? ChsOrder { get; set; }
        public bool? ChsVessel { get; set; }
        public string CmpId { get; set; }
        public string CmpName { get; set; }
    }
}
