/*
 * Wraps an LOAnalysisDetail entity and exposes the analysis number and a computed yearly total for
 * binding.
 */
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Budget
{
    public partial class LOAnalysisDetailViewModel : BaseEntityWrapper<LOAnalysisDetail>
    {
        #region Private Variables

        private int _mainEngineReading;
        private int _dGOne;
        private int _dGTwo;
        private int _dGThree;
        private int _dGFour;
        private int _eDG;
        private int _sternTube;
        private int _hYDForward;
        private int _hYDAfter;
        private int _valueHYD;
        private int _thrusters;
        private int _cPP;
        private int _cargoCrane;
        private int? _perYear;
        double _costPerSampleDollar;
        private decimal? _samplePointsTotal;
        private decimal? _total;
        private decimal? _costSampleUSD;

        #endregion

        #region Public Properties
        public decimal? LOAnalysisNumber
        {
            // Null when no entity is wrapped; the setter then does nothing.
            get => Entity?.LOAnalysisNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LOAnalysisNumber, value))
                    {
                        Entity.LOAnalysisNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LOAnalysisNumber);
                }
            }
        }

        public decimal? Total
        {
            // The getter never reads _total; it returns the product of SamplePointsTotal, PerYear
            // and CostSampleUSD. Example: 10 sample points, 4 per year and 25 per sample gives
            // 1000. If any factor is null, the product is null.
            get => SamplePointsTotal * PerYear * CostSampleUSD;
            set
            {
                if (Set(() => Total, ref _total, value))
                {
                    Total = SamplePointsTotal * PerYear * CostSampleUSD;
                }
            }
        }
        #endregion
    }
}
