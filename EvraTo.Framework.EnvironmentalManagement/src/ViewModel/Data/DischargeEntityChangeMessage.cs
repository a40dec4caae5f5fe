/*
 * Immutable message describing a change to one discharge: its id, its DischargeType and the kind
 * of change. The constructor sets all three once.
 */
using EvraTo.Framework.Common.Messaging;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Data
{
    public class DischargeEntityChangeMessage
    {
        public ChangeTypes EntityChangeType { get; private set; }

        public string DischargeId { get; private set; }
        public DischargeType DischargeType { get; private set; }

        public DischargeEntityChangeMessage(string dischargeId, DischargeType dischargeType, ChangeTypes entityChangeType)
        {
            DischargeId = dischargeId;
            DischargeType = dischargeType;
            EntityChangeType = entityChangeType;
        }
    }
}
