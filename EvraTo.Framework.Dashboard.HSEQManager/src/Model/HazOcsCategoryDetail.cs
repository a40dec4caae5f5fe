/*
 * Holds per-label open and closed counts for four occurrence kinds (unsafe acts, near misses,
 * accidents and incidents) as one row per chart category.
 */
namespace EvraTo.Framework.Dashboard.HSEQManager.Model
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
