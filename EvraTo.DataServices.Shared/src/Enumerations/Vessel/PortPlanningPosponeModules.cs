/*
 * Port planning modules 0 to 7; DefectManager (0), PortDefectManager (5) and Defect (7) are
 * distinct members.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum PortPlanningPosponeModules
    {
        DefectManager,
        CertificateVisit,
        InspReport,
        Landingform,
        NewTasks,
        PortDefectManager,
        Certificates,
        Defect,
    }
}
