/*
 * Holds one crew-list row: department, rank, name and notes text, plus three independent yes/no
 * answers that stay false until set.
 */
namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data {
    public class JobSafetyAnalysisCrewList {
        public JobSafetyAnalysisCrewList() {

        }

        public string Department { get; set; }

        public string Notes { get; set; }

        public string Rank { get; set; }

        public string Name { get; set; }

        public bool HasMeetingAttended { get; set; }
        public bool HasWorkInstructionUnderstood { get; set; }
        public bool HasSatisfiedWithPrecaution { get; set; }
    }
}
