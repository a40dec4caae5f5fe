/*
 * Holds a rank's details as bindable properties: rank name, short name, category, department and
 * industry as strings, an integer sequence, and seven flags. Every setter passes its backing field
 * by reference and the property, written as this.Property in the lambda, to the inherited Set
 * helper.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public class DummyRankUpDetails : BaseViewModel
    {
        private string _rank;
        private string _shortName;
        /// <summary>
        /// Category, department and industry are held as free text rather than ids, so nothing here
        /// checks them against any list.
        /// </summary>
        private string _category;
        private string _department;
        private string _industry;
        /// <summary>
        /// Non-nullable, so an unset sequence reads as 0 and cannot be told apart from an explicit
        /// 0.
        /// </summary>
        private int _sequence;
        /// <summary>
        /// All seven flags default to false and are stored independently; setting one never changes
        /// another, so combinations such as trainee and appraiser together are allowed here.
        /// </summary>
        private bool _isActive;
        private bool _isAppraiser;
        private bool _isTrainee;
        private bool _isSupernumerary;
        private bool _isApplicant;
        private bool _isFamily;
        private bool _isWatchKeeping;


        public string Rank
        {
            get
            {
                return _rank;
            }
            set
            {
                Set(() => this.Rank, ref _rank, value);
            }
        }
        /// <summary>
        /// ShortName is stored separately from Rank; neither is derived from the other.
        /// </summary>
        public string ShortName
        {
            get
            {
                return _shortName;
            }
            set
            {
                Set(() => this.ShortName, ref _shortName, value);
            }
        }
        public string Category
        {
            get
            {
                return _category;
            }
            set
            {
                Set(() => this.Category, ref _category, value);
            }
        }

        public string Department
        {
            get
            {
                return _department;
            }
            set
            {
                Set(() => this.Department, ref _department, value);
            }
        }
        public string Industry
        {
            get
            {
                return _industry;
            }
            set
            {
                Set(() => this.Industry, ref _industry, value);
            }
        }
        /// <summary>
        /// Sequence holds any int, including negative numbers; no range is enforced in this class.
        /// </summary>
        public int Sequence
        {
            get
            {
                return _sequence;
            }
            set
            {
                Set(() => this.Sequence, ref _sequence, value);
            }
        }
        public bool IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                Set(() => this.IsActive, ref _isActive, value);
            }
        }
        public bool IsAppraiser
        {
            get
            {
                return _isAppraiser;
            }
            set
            {
                Set(() => this.IsAppraiser, ref _isAppraiser, value);
            }
        }
        public bool IsTrainee
        {
            get
            {
                return _isTrainee;
            }
            set
            {
                Set(() => this.IsTrainee, ref _isTrainee, value);
            }
        }
        public bool IsSupernumerary
        {
            get
            {
                return _isSupernumerary;
            }
            set
            {
                Set(() => this.IsSupernumerary, ref _isSupernumerary, value);
            }
        }
        public bool IsApplicant
        {
            get
            {
                return _isApplicant;
            }
            set
            {
                Set(() => this.IsApplicant, ref _isApplicant, value);
            }
        }
        public bool IsFamily
        {
            get
            {
                return _isFamily;
            }
            set
            {
                Set(() => this.IsFamily, ref _isFamily, value);
            }
        }
        /// <summary>
        /// IsWatchKeeping is the last flag; like the rest it goes straight through Set with no
        /// extra logic in this class.
        /// </summary>
        public bool IsWatchKeeping
        {
            get
            {
                return _isWatchKeeping;
            }
            set
            {
                Set(() => this.IsWatchKeeping, ref _isWatchKeeping, value);
            }
        }
        #region Constructor
        /// <summary>
        /// The constructor adds nothing, so a new instance starts with null strings, a sequence of
        /// 0 and every flag false.
        /// </summary>
        public DummyRankUpDetails() : base()
        {

        }
        #endregion
    }
}
