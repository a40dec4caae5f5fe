/*
 * Holds one task-sequence row; the number, step and description texts, responsibility fields and
 * optional completion date are plain values with no ordering or validation.
 */
using System;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data {
    public class JobSafetyAnalysisTaskSequence {
        public JobSafetyAnalysisTaskSequence() {

        }
        public int TaskSequenceNumber { get; set; }

        public string Steps { get; set; }

        public string TaskDescription { get; set; }

        public DateTime? EstimatedCompletionDate { get; set; }

        public string Responsibility { get; set; }


        public string ResponsiblePerson { get; set; }
    }
}
