/*
 * Holds one likelihood description together with six RiskTypeViewModel entries named by severity,
 * from Minor to Disaster, for binding as one line of a risk matrix. Each property goes through
 * Set, which notifies bindings only when the value actually changes.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Vessel
{
    public class RiskTypeDetailMatrixViewModel : BaseViewModel
    {
        private string _likelihoodDescription;
        /// <summary>
        /// Replacing an entry raises a notification here; changes to an entry's own properties are
        /// notified by that entry, not by this class.
        /// </summary>
        private RiskTypeViewModel _minor;
        private RiskTypeViewModel _moderate;
        private RiskTypeViewModel _severe;
        private RiskTypeViewModel _major;
        private RiskTypeViewModel _critical;
        private RiskTypeViewModel _disaster;

        /// <summary>
        /// Stored separately from the LikelihoodDescription held by each entry, and nothing in this
        /// class keeps the two in step.
        /// </summary>
        public string LikelihoodDescription
        {
            get
            {
                return _likelihoodDescription;
            }
            set
            {
                Set(() => this.LikelihoodDescription, ref _likelihoodDescription, value);
            }
        }
        public RiskTypeViewModel Minor
        {
            get
            {
                return _minor;
            }
            set
            {
                Set(() => this.Minor, ref _minor, value);
            }
        }
        public RiskTypeViewModel Moderate
        {
            get
            {
                return _moderate;
            }
            set
            {
                Set(() => this.Moderate, ref _moderate, value);
            }
        }
        public RiskTypeViewModel Severe
        {
            get
            {
                return _severe;
            }
            set
            {
                Set(() => this.Severe, ref _severe, value);
            }
        }
        public RiskTypeViewModel Major
        {
            get
            {
                return _major;
            }
            set
            {
                Set(() => this.Major, ref _major, value);
            }
        }
        public RiskTypeViewModel Critical
        {
            get
            {
                return _critical;
            }
            set
            {
                Set(() => this.Critical, ref _critical, value);
            }
        }
        public RiskTypeViewModel Disaster
        {
            get
            {
                return _disaster;
            }
            set
            {
                Set(() => this.Disaster, ref _disaster, value);
            }
        }
    }
}
