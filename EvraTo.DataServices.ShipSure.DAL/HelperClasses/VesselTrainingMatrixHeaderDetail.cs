/*
 * Carries one vessel's training matrix header: its id, name, description and notes, an IsOver500GT
 * flag, and two optional LMSNotification values.
 */
namespace EvraTo.DataServices.ShipSure.DAL.HelperClasses
{
    public class VesselTrainingMatrixHeaderDetail
    {
        public string MatrixHeaderId { get; set; }
        public string VesselId { get; set; }
        public string MatrixHeaderName { get; set; }
        public string MatrixHeaderDescription { get; set; }
        public string MatrixHeaderNotes { get; set; }
        public bool IsOver500GT { get; set; }
        public int? LMSNotification1 { get; set; }
        public int? LMSNotification2 { get; set; }
    }
}
