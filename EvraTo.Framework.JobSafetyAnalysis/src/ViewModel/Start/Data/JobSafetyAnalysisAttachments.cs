/*
 * Holds one attachment row: an optional date plus title, uploader and notes text, all freely
 * settable with no checks.
 */
using System;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data {
    public class JobSafetyAnalysisAttachments {
        public JobSafetyAnalysisAttachments() {

        }

        public DateTime? Date { get; set; }

        public string Title { get; set; }

        public string UploadedBy { get; set; }

        public string Notes { get; set; }
    }
}
