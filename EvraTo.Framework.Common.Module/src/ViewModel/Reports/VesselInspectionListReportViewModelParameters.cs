/*
 * Passes the fleet id that a vessel inspection list report is run for.
 */
using EvraTo.DataServices.Shared.Constants;

namespace EvraTo.Framework.Common.Module.ViewModel.Reports
{
    public class VesselInspectionListReportViewModelParameters
    {
        public string FleetId { get; set; }

    }

}
