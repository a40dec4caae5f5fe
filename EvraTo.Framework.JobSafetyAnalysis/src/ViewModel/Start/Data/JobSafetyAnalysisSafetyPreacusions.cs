/*
 * Holds one safety precaution line: its description text and whether it applies, false by default.
 */
namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data {
    public class JobSafetyAnalysisSafetyPreacusions {

        public JobSafetyAnalysisSafetyPreacusions() {

        }
        public string Description { get; set; }

        public bool IsApplicable { get; set; }
    }
}
