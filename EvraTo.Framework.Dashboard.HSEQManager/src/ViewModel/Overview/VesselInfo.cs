/*
 * Plain holder pairing a VesselId with a UserMenuItemType MgmtType and a CoyId; it has no logic or
 * validation.
 */
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Overview
{
    public class VesselInfo
    {
        public string VesselId { get; set; }
        public UserMenuItemType MgmtType { get; set; }
        public string CoyId { get; set; }
    }
}
