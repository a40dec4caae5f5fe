/*
 * Per-label counts of open and closed items for four occurrence kinds. No totals are derived, so
 * callers must sum each pair themselves.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Model
{
    public class HazOcsCategoryDetail
    {
        public string Label { get; set; }

        public int UnsafeActOpen { get; set; }

        public int UnsafeActClosed { get; set; }

        public int NearMissOpen { get; set; }

        public int NearMissClosed { get; set; }

        public int AccidentOpen { get; set; }

        public int AccidentClosed { get; set; }

        public int IncidentOpen { get; set; }

        public int IncidentClosed { get; set; }
    }
}
