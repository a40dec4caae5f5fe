/*
 * Plain data holder that groups a vessel id, a management type value and the CoyId string.
 */
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Overview
{
    public class VesselInfo
    {
        public string VesselId { get; set; }
        public UserMenuItemType MgmtType { get; set; }
        public string CoyId { get; set; }
    }
}
