/*
 * Job classes 0 to 14; Critical (0) and Critical_MO (4) are separate, as are Non_Critical (9) and
 * Non_Critical_MO (10).
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum JobClassType
    {
        Critical,
        CM,
        CP,
        Class,
        Critical_MO,
        Dry_Dock,
        Emergency,
        JobClassType_Survey,
        MM,
        Non_Critical,
        Non_Critical_MO,
        OPS,
        SM,
        Statutory,
        Underway,
    }
}
