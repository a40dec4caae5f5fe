/*
 * Holds two vessel management responsibility records, the old one and the upcoming one, together
 * in one response.
 */
using EvraTo.Contracts.Custom.Vessel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data
{
    public class ChangeResponsibilityResponse
    {
        public VesselManagementResponsibilityService OldResponsibility { get; set; }

        public VesselManagementResponsibilityService UpcomingResponsibility { get; set; }
    }
}
