/*
 * Wraps a VesselAgent for display and gives its address on one line, with each CRLF line break
 * turned into a comma separator.
 */
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Account;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class VesselAgentViewModel : BaseWrapper<VesselAgent>
    {
        public VesselAgentViewModel(VesselAgent entity)
            : base(entity)
        {
        }

        public string FormattedAddress
        {
            // Only "\r\n" is replaced, so "A\r\nB" becomes "A, B", while a lone "\n" is kept. A
            // null entity or a blank address gives an empty string.
            get { return Entity != null && !string.IsNullOrWhiteSpace(Entity.AgentAddress)
                    ? Entity.AgentAddress.Replace("\r\n", ", ").Trim()
                    : string.Empty; }
        }
    }
}
