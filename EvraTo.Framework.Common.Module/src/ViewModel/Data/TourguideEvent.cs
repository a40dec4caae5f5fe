/*
 * Event payload for a tour guide step, carrying a message type and a step title.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class TourguideEvent
    {
        public string MessageType { get; set; }
        public string StepTitle { get; set; }

    }
}
