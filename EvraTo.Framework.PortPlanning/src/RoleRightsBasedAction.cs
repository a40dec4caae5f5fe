/*
 * Holds four GUID-formatted string constants, one for each port planning action named by its
 * field. They are opaque identifiers.
 */
using System;

namespace EvraTo.Framework.PortPlanning
{
    public class RoleRightsBasedAction
    {
        public const String CreatePortCallLocation = "291DB740-21C8-46A7-8F1C-309157F7A2EB";
        public const String ExportToExcel = "63757961-8954-40A1-A4C4-D769CA758D21";
        public const String PostponeToFuturePort = "B9D512A2-38D3-458E-85D8-EB5A4041B8E9";
        public const String DeleteCard = "507275A7-2DC5-4E20-AAA1-BBA4D132723C";
    }
}
