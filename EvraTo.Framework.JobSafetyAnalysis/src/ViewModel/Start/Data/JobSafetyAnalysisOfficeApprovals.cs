/*
 * Holds the office approval dates for a job, with one optional date each for hot works, diving,
 * fire watch, scaffolding and one other task. Each date property stores into its own private field
 * through the Set helper inherited from BaseViewModel, so every change to a date passes through
 * that shared path. A null date means no value is recorded.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data {
    public class JobSafetyAnalysisOfficeApprovals:BaseViewModel {
        private DateTime? _hotWorksDate;
        private DateTime? _divingDate;
        private DateTime? _fireWatchDate;
        private DateTime? _scaffoldingDate;
        private DateTime? _otherDate;

        public JobSafetyAnalysisOfficeApprovals() {

        }

        /// <summary>
        /// Unlike the five dates, this is a plain auto-property, so assigning it makes no Set call.
        /// </summary>
        public string OtherTaskName { get; set; }
        public DateTime? HotWorksDate {
            get { return _hotWorksDate; }
            set {
                Set(() => HotWorksDate, ref _hotWorksDate, value);
            }
        }

        public DateTime? DivingDate {
            get { return _divingDate; }
            set {
                Set(() => DivingDate, ref _divingDate, value);
            }
        }

        public DateTime? FireWatchDate {
            get { return _fireWatchDate; }
            set {
                Set(() => FireWatchDate, ref _fireWatchDate, value);
            }
        }

        public DateTime? ScaffoldingDate {
            get { return _scaffoldingDate; }
            set {
                Set(() => ScaffoldingDate, ref _scaffoldingDate, value);
            }
        }

        public DateTime? OtherDate {
            get { return _otherDate; }
            set {
                Set(() => OtherDate, ref _otherDate, value);
            }
        }
    }
}
