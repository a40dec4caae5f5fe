using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting
{
    /// <summary>
    /// Fore, mid, aft and mean draught readings plus a description for each of four points: Eosp,
    /// Berthed, LeftBerth and Faop. The setters only store and notify. No mean is recalculated
    /// until CalculateMeans is called.
    /// </summary>
    public class PortRobDraftDetailsViewModel : BaseViewModel
    {
        private string _eospDescription;
        private string _berthedDescription;
        private string _leftBerthDescription;
        private string _faopDescription;

        private decimal? _eospFore;
        private decimal? _eospMid;
        private decimal? _eospAft;
        private decimal? _eospMean;
        private decimal? _berthedFore;
        private decimal? _berthedMid;
        private decimal? _berthedAft;
        private decimal? _berthedMean;
        private decimal? _leftBerthFore;
        private decimal? _leftBerthMid;
        private decimal? _leftBerthAft;
        private decimal? _leftBerthMean;
        private decimal? _faopFore;
        private decimal? _faopMid;
        private decimal? _faopAft;
        private decimal? _faopMean;

        public string EospDescription
        {
            get => _eospDescription; 
            set 
            { 
                Set(() => EospDescription, ref _eospDescription, value); 
            }
        }
        public string BerthedDescription
        {
            get => _berthedDescription;
            set
            {
                Set(() => BerthedDescription, ref _berthedDescription, value);
            }
        }
        public string LeftBerthDescription
        {
            get => _leftBerthDescription;
            set
            {
                Set(() => LeftBerthDescription, ref _leftBerthDescription, value);
            }
        }
        public string FaopDescription
        {
            get => _faopDescription;
            set
            {
                Set(() => FaopDescription, ref _faopDescription, value);
            }
        }

        public decimal? EospFore
        {
            get => _eospFore;
            set
            {
                Set(() => EospFore, ref _eospFore, value);
            }
        }

        public decimal? EospMid
        {
            get => _eospMid;
            set
            {
                Set(() => EospMid, ref _eospMid, value);
            }
        }

        public decimal? EospAft
        {
            get => _eospAft;
            set
            {
                Set(() => EospAft, ref _eospAft, value);
            }
        }

        public decimal? EospMean
        {
            get => _eospMean;
            set
            {
                Set(() => EospMean, ref _eospMean, value);
            }
        }

        public decimal? BerthedFore
        {
            get => _berthedFore;
            set
            {
                Set(() => BerthedFore, ref _berthedFore, value);
            }
        }

        public decimal? BerthedMid
        {
            get => _berthedMid;
            set
            {
                Set(() => BerthedMid, ref _berthedMid, value);
            }
        }

        public decimal? BerthedAft
        {
            get => _berthedAft;
            set
            {
                Set(() => BerthedAft, ref _berthedAft, value);
            }
        }

        public decimal? BerthedMean
        {
            get => _berthedMean;
            set
            {
                Set(() => BerthedMean, ref _berthedMean, value);
            }
        }

        public decimal? LeftBerthFore
        {
            get => _leftBerthFore;
            set
            {
                Set(() => LeftBerthFore, ref _leftBerthFore, value);
            }
        }

        public decimal? LeftBerthMid
        {
            get => _leftBerthMid;
            set
            {
                Set(() => LeftBerthMid, ref _leftBerthMid, value);
            }
        }

        public decimal? LeftBerthAft
        {
            get => _leftBerthAft;
            set
            {
                Set(() => LeftBerthAft, ref _leftBerthAft, value);
            }
        }

        public decimal? LeftBerthMean
        {
            get => _leftBerthMean;
            set
            {
                Set(() => LeftBerthMean, ref _leftBerthMean, value);
            }
        }

        public decimal? FaopFore
        {
            get => _faopFore;
            set
            {
                Set(() => FaopFore, ref _faopFore, value);
            }
        }

        public decimal? FaopMid
        {
            get => _faopMid;
            set
            {
                Set(() => FaopMid, ref _faopMid, value);
            }
        }

        public decimal? FaopAft
        {
            get => _faopAft;
            set
            {
                Set(() => FaopAft, ref _faopAft, value);
            }
        }

        public decimal? FaopMean
        {
            get => _faopMean;
            set
            {
                Set(() => FaopMean, ref _faopMean, value);
            }
        }

        public PortRobDraftDetailsViewModel(INavigationContext context) : base(context)
        {
      
        }

        /// <summary>
        /// Sets only EospMean and FaopMean. Berthed and LeftBerth means keep whatever was assigned,
        /// and mid readings are not used. A missing fore or aft reading counts as zero, so both
        /// means are always non-null after this call.
        /// </summary>
        public void CalculateMeans()
        {
            // For example, fore 8.40 and aft 9.00 give 8.70. Fore 8.40 with no aft reading gives
            // 4.20.
            EospMean = ((EospFore.HasValue ? EospFore.Value : decimal.Zero) + (EospAft.HasValue ? EospAft.Value : decimal.Zero)) / 2;
            FaopMean = ((FaopFore.HasValue ? FaopFore.Value : decimal.Zero) + (FaopAft.HasValue ? FaopAft.Value : decimal.Zero)) / 2;
        }
    }
}
