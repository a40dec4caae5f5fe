/*
 * Wraps an AuxiliaryEngineDetail entity for binding and derives generator fuel figures from its
 * inputs. Each property reads from and writes to the wrapped Entity, marks the wrapper dirty only
 * when the value really changes, and then raises change notification. When GPerKWHR changes, the
 * daily kilogram figure per engine is recalculated. When USDPerLiter changes, the yearly dollar
 * figure is recalculated from Litres. If Entity is null, getters return null or zero and setters
 * do nothing.
 */
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Budget
{
    public partial class AuxiliaryEngineDetailViewModel : BaseEntityWrapper<AuxiliaryEngineDetail>
    {
        #region Private Variable

        private decimal _noOfDays;
        private decimal _budgetMonth;
        private int _budgetYear;
        private string _description;


        /// <summary>
        /// Nullable figures held on the view model itself rather than on the wrapped entity, so
        /// each can stay unset (null).
        /// </summary>
        private decimal? _maximumContinuousRatingGenset;
        private decimal? _nonContinousRating;
        private decimal? _averageKiloWattLoadForVesselAtSea;
        private decimal? _averageKiloWattLoadInPort;
        private decimal? _kiloGramPerDayPerEngine;
        private decimal? _gensetRunningAtPort;
        private decimal? _gensetRunningAtSea;
        private decimal? _daysAtSea;
        private decimal? _generatorDaysInService;
        private decimal? _kiloGramPerYear;
        private decimal? _litres;
        private decimal? _perYearUnitedStatesDollar;
        private decimal? _perDayUnitedStatesDollar;

        #endregion Private Variable


        #region Properties
        public decimal? AverageLoadAtSea
        {
            get => Entity?.AverageLoadAtSea;
            set
            {
                // With no entity the assignment is dropped silently and no notification is raised.
                if (Entity != null)
                {
                    // Equals on the boxed nullable values treats null and null as equal, so
                    // assigning the same value does not mark the row dirty.
                    if (!Equals(Entity.AverageLoadAtSea, value))
                    {
                        Entity.AverageLoadAtSea = value;
                        AddConditionalIsDirty();
                    }

                    // Notification is raised even when the value was unchanged, so bound controls
                    // are refreshed on every assignment.
                    RaisePropertyChanged(() => AverageLoadAtSea);
                }
            }
        }

        public decimal? AverageLoadAtPort
        {
            get => Entity?.AverageLoadAtPort;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AverageLoadAtPort, value))
                    {
                        Entity.AverageLoadAtPort = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AverageLoadAtPort);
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
                        // The entity is updated before OnGPerKWHRChanged runs, so the
                        // recalculation reads the new GPerKWHR through the getter.
                        Entity.GPerKWHR = value;
                        AddConditionalIsDirty();
                        // Only a real change triggers the recalculation; assigning the same value
                        // leaves KiloGramPerDayPerEngine as it was.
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
                        // Runs after the entity holds the new price, so PerYearUnitedStatesDollar
                        // is computed from the value just set.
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
        /// Scales NonContinousRating by 100 as a fraction, then multiplies and divides by the
        /// constants. Example: MaximumContinuousRatingGenset 500, GPerKWHR 200, NonContinousRating
        /// 80 gives 500 * 200 * 0.8 * 24 / 1000 = 1920. NonContinousRating is a nullable decimal,
        /// so dividing by the int 100 is decimal division and is not truncated. If any operand is
        /// null, the lifted operators make the result null.
        /// </summary>
        private void OnGPerKWHRChanged()
        {
            int hour = 100;
            int daysPerMonth = 24;
            int gramToKG = 1000;

            KiloGramPerDayPerEngine = MaximumContinuousRatingGenset * GPerKWHR * (NonContinousRating / hour) * daysPerMonth / gramToKG;

        }

        /// <summary>
        /// Litres times USDPerLiter; if either is null, PerYearUnitedStatesDollar becomes null.
        /// </summary>
        private void OnUSDPerLiterChanged()

        {
            PerYearUnitedStatesDollar = Litres * USDPerLiter;
        }
        #endregion

    }
}
