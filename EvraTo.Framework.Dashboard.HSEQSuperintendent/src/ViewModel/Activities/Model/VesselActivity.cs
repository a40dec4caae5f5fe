/*
 * Fields shared by every activity subtype: a date, the vessel id and name, an activity id, display
 * text and a summary.
 */
using System;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Model
{
    class VesselActivity
    {
        public DateTime Date { get; set; }
        public string VesselId { get; set; }
        public string VesselName { get; set; }
        public string ActivityId { get; set; }
        public string ActivityIdText { get; set; }
        public string Summary { get; set; }
    }
}
