/*
 * Wraps a MainEngineDetail entity and derives main engine fuel and cost figures step by step. A
 * change to MainEngineNCRRating sets NonContinuousRatingKiloWatt from MCR. A change to GPerKWHR
 * sets the daily and yearly kilograms from that kilowatt figure. A change to USDPerLiter sets the
 * yearly cost from Litres. Each handler reads its inputs when it runs, so a figure reflects
 * whatever its inputs hold at that moment.
 */
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Budget
{
    public partial class MainEngineDetailViewModel : BaseEntityWrapper<MainEngineDetail>
    {
        #region Private Variables

        private decimal _noOfDays;
        private decimal _budgetMonth;
        private int _budgetYear;


        /// <summary>
        /// Nullable derived and input figures held on the view model, not on the wrapped entity.
        /// </summary>
        private decimal? _mCR;
        private int? _daysAtSea;
        private decimal? _nonContinuousRatingKiloWatt;
        private decimal? _kiloGramPerDay;
        private decimal? _kiloGramPerYear;
        private decimal? _litres;
        private decimal? _perYearUnitedStatesDollar;
        private decimal? _perDayUnitedStatesDollar;
        #endregion

        #region Properties

        public decimal? MainEngineNCRRating
        {
            get
            {
                return Entity != null ? Entity.MainEngineNCRRating : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MainEngineNCRRating, value))
                    {
                        Entity.MainEngineNCRRating = value;
                        AddConditionalIsDirty();
                        // Called only on a real change and after the entity is updated, so the
                        // calculation sees the new rating.
                        OnMainEngineNCRRatingChanged();
                    }

                    RaisePropertyChanged(() => MainEngineNCRRating);
                }
            }
        }

        public decimal? GPerKWHR
        {
            get
            {
                return Entity != null ? Entity.GPerKWHR : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GPerKWHR, value))
                    {
                        Entity.GPerKWHR = value;
                        AddConditionalIsDirty();
                        // The kilogram figures use the current NonContinuousRatingKiloWatt, so
                        // MainEngineNCRRating and MCR must already be set for them to be non-null.
                        OnGPerKWHRChanged();
                    }

                    RaisePropertyChanged(() => GPerKWHR);
                }
            }
        }

        public decimal? USDPerLiter
        {
            get
            {
                return Entity != null ? Entity.USDPerLiter : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.USDPerLiter, value))
                    {
                        Entity.USDPerLiter = value;
                        AddConditionalIsDirty();
                        OnUSDPerLiterChanged();
                    }

                    RaisePropertyChanged(() => USDPerLiter);
                }
            }
        }

        public decimal EotKgtoLiterConversionFactor
        {
            get => Entity != null ? Entity.EotKgtoLiterConversionFactor : default(decimal);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EotKgtoLiterConversionFactor, value))
                    {
                        Entity.EotKgtoLiterConversionFactor = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EotKgtoLiterConversionFactor);
                }
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Treats the rating as a percentage of MCR. Example: rating 85 with MCR 10000 gives 0.85 *
        /// 10000 = 8500. Decimal division keeps the fraction, and a null rating or MCR gives null.
        /// This handler only assigns NonContinuousRatingKiloWatt.
        /// </summary>
        private void OnMainEngineNCRRatingChanged()

        {
            int hour = 100;
            NonContinuousRatingKiloWatt = (MainEngineNCRRating / hour) * MCR;
        }
        /// <summary>
        /// Example: 8500 kW at 180 g/kWh gives 8500 * 180 * 24 / 1000 = 36720 per day. With
        /// DaysAtSea 300, the yearly figure is 11016000. A null DaysAtSea nulls only the yearly
        /// figure.
        /// </summary>
        private void OnGPerKWHRChanged()
        {
            int hour = 24;
            int gramToKG = 1000;

            KiloGramPerDay = (NonContinuousRatingKiloWatt * GPerKWHR * hour) / gramToKG;

            KiloGramPerYear = (NonContinuousRatingKiloWatt * GPerKWHR * DaysAtSea * hour) / gramToKG;
        }

        /// <summary>
        /// Litres times USDPerLiter; a null in either gives a null yearly cost.
        /// </summary>
        private void OnUSDPerLiterChanged()
        {
            PerYearUnitedStatesDollar = Litres * USDPerLiter;
        }

        #endregion
    }
}
