/*
 * Keeps draught readings in private fields of the view model rather than on a wrapped entity, so
 * no setter here calls AddConditionalIsDirty. Each property is a plain getter plus a Set call on
 * its own backing field, with no check on range or sign. The constructor only passes the
 * navigation context to the base and registers nothing for validation.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting
{
    /// <summary>
    /// Fore, mid, aft and mean draught readings plus a description for each of four points: Eosp,
    /// Berthed, LeftBerth and Faop. The setters only store and notify. No mean is recalculated
    /// until CalculateMeans is called.
    /// </summary>
    public partial class PortRobDraftDetailsViewModel : BaseViewModel
    {

        /// <summary>
        /// Free-text note for the EOSP readings; null or an empty string is stored as given.
        /// </summary>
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

        /// <summary>
        /// Nullable, so a draught that was never read stays null instead of showing 0. EOSP,
        /// Berthed, LeftBerth and Faop each carry the same four figures.
        /// </summary>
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

        /// <summary>
        /// Stored on its own. Changing Fore, Mid or Aft leaves this value as it was, so Fore 8.0
        /// and Aft 9.0 can sit beside a Mean of 7.5 until something writes a new mean.
        /// </summary>
        public decimal? EospMean
        {
            get => _eospMean;
            set
            {
                Set(() => EospMean, ref _eospMean, value);
            }
        }

        /// <summary>
        /// The Berthed, LeftBerth and Faop groups below repeat the EOSP pattern exactly, with one
        /// backing field for each property.
        /// </summary>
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

        /// <summary>
        /// Like the other means, it accepts any value, including one outside the span of its own
        /// Fore, Mid and Aft readings.
        /// </summary>
        public decimal? FaopMean
        {
            get => _faopMean;
            set
            {
                Set(() => FaopMean, ref _faopMean, value);
            }
        }

        /// <summary>
        /// Unlike the entity wrappers in this module, this view model takes no entity and has no
        /// OnInitialised step, so every reading starts empty.
        /// </summary>
        public PortRobDraftDetailsViewModel(INavigationContext context) : base(context)
        {
      
        }
    }
}
