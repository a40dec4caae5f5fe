/*
 * Holds one component row as plain settable values; the Critical text and the IsCritical flag are
 * separate properties, and nothing here keeps them in agreement.
 */
namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data {
    public class JobSafetyAnalysisComponents {
        public JobSafetyAnalysisComponents() {

        }
        public string Name { get; set; }

        public string Position { get; set; }

        public string Maker { get; set; }

        public string Model { get; set; }

        public string Critical { get; set; }

        public string ClassCode { get; set; }

        public bool IsCritical { get; set; }
    }
}
