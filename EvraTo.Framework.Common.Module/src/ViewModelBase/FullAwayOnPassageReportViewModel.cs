/*
 * Wraps a FullAwayOnPassageReport so a view can bind to its report date and a set of float
 * readings: remaining-on-board quantities, drafts, engine and generator values, and running-hour
 * totals. Every property reads through Entity and falls back to a default when no entity is set:
 * DateTime.MinValue for the date and 0 for each float. Every setter writes into the entity, calls
 * AddConditionalIsDirty only when object.Equals finds a difference, and then raises a change
 * notification. No property is computed from another here, so each holds only what was assigned or
 * loaded.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using EvraTo.Contracts.Custom.VoyageReporting;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Defines the <see cref="FullAwayOnPassageReportViewModel" />
    /// </summary>
    public class FullAwayOnPassageReportViewModel : BaseEntityWrapper<FullAwayOnPassageReport>
    {
        #region Property
        public DateTime ReportDate
        {
            get
            {
                // The default here is DateTime.MinValue, so a report without an entity and a
                // report dated DateTime.MinValue look the same to the view.
                return Entity?.ReportDate ?? default;
            }

            set
            {
                // A date assigned before Entity is set is dropped silently, with no notification,
                // so bindings keep showing the default.
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so changing just the Kind, with the
                    // same ticks, is not treated as a change.
                    if (!object.Equals(Entity.ReportDate, value))
                    {
                        Entity.ReportDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportDate);
                }
            }
        }

        public float RemainingOnBoardFuelOil
        {
            get
            {
                // Returns 0 without an entity, so the view cannot tell a missing report from a
                // stored zero.
                return Entity != null ? Entity.RemainingOnBoardFuelOil : 0;
            }

            set
            {
                if (Entity != null)
                {
                    // The floats are boxed and compared with float.Equals, so assigning 0 over -0,
                    // or NaN over NaN, counts as no change and skips AddConditionalIsDirty.
                    if (!object.Equals(Entity.RemainingOnBoardFuelOil, value))
                    {
                        Entity.RemainingOnBoardFuelOil = value;
                        AddConditionalIsDirty();
                    }
                    // Raised on every assignment while an entity exists. For example, setting
                    // 250.5 when 250.5 is already stored skips the dirty call but still notifies.
                    RaisePropertyChanged(() => RemainingOnBoardFuelOil);
                }
            }
        }

        public float RemainingOnBoardLowSulphurFuelOil
        {
            get
            {
                // Read and written separately from RemainingOnBoardFuelOil; nothing here adds or
                // compares the two values.
                return Entity != null ? Entity.RemainingOnBoardLowSulphurFuelOil : 0;
            }

            set
            {
                if (Entity != null)
                {
                    // The comparison is exact, so going from 10.5 to 10.25 marks the wrapper dirty
                    // even if the view shows both rounded to the same figure.
                    if (!object.Equals(Entity.RemainingOnBoardLowSulphurFuelOil, value))
                    {
                        Entity.RemainingOnBoardLowSulphurFuelOil = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RemainingOnBoardLowSulphurFuelOil);
                }
            }
        }

        public float RemainingOnBoardDieselOil
        {
            get
            {
                return Entity != null ? Entity.RemainingOnBoardDieselOil : 0;
            }

            set
            {
                if (Entity != null)
                {
                    // No range check is made, so negative quantities are accepted and stored as
                    // given.
                    if (!object.Equals(Entity.RemainingOnBoardDieselOil, value))
                    {
                        Entity.RemainingOnBoardDieselOil = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RemainingOnBoardDieselOil);
                }
            }
        }

        public float RemainingOnBoardGasOil
        {
            get
            {
                return Entity != null ? Entity.RemainingOnBoardGasOil : 0;
            }

            set
            {
                if (Entity != null)
                {
                    // Like the other floats, a write is ignored while Entity is null, and the
                    // getter keeps returning 0.
                    if (!object.Equals(Entity.RemainingOnBoardGasOil, value))
                    {
                        Entity.RemainingOnBoardGasOil = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RemainingOnBoardGasOil);
                }
            }
        }

        public float RemainingOnBoardFreshWaterDomestic
        {
            get
            {
                return Entity != null ? Entity.RemainingOnBoardFreshWaterDomestic : 0;
            }

            set
            {
                if (Entity != null)
                {
                    // Domestic and technical fresh water are kept as two independent values, and
                    // this class holds no total of both.
                    if (!object.Equals(Entity.RemainingOnBoardFreshWaterDomestic, value))
                    {
                        Entity.RemainingOnBoardFreshWaterDomestic = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RemainingOnBoardFreshWaterDomestic);
                }
            }
        }

        public float RemainingOnBoardFreshWaterTechnical
        {
            get
            {
                return Entity != null ? Entity.RemainingOnBoardFreshWaterTechnical : 0;
            }

            set
            {
                if (Entity != null)
                {
                    // A change here raises only this property's notification, so a view showing a
                    // combined figure must react to both fresh-water properties.
                    if (!object.Equals(Entity.RemainingOnBoardFreshWaterTechnical, value))
                    {
                        Entity.RemainingOnBoardFreshWaterTechnical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RemainingOnBoardFreshWaterTechnical);
                }
            }
        }

        public float TotalRevolution
        {
            get
            {
                // Stored as a float like the other readings, so large counts lose precision beyond
                // about seven significant digits. For example, 123456789 is held as 123456792.
                return Entity != null ? Entity.TotalRevolution : 0;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalRevolution, value))
                    {
                        Entity.TotalRevolution = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalRevolution);
                }
            }
        }


        public float DraftForeOnDepature
        {
            get
            {
                return Entity != null ? Entity.DraftForeOnDepature : 0;
            }

            set
            {
                if (Entity != null)
                {
                    // Fore and aft drafts at departure are separate inputs and feed no calculation
                    // in this class.
                    if (!object.Equals(Entity.DraftForeOnDepature, value))
                    {
                        Entity.DraftForeOnDepature = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DraftForeOnDepature);
                }
            }
        }

        public float DraftAftOnDeparture
        {
            get
            {
                return Entity != null ? Entity.DraftAftOnDeparture : 0;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DraftAftOnDeparture, value))
                    {
                        Entity.DraftAftOnDeparture = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DraftAftOnDeparture);
                }
            }
        }

        public float DraftMeanOnDeparture
        {
            get
            {
                return Entity != null ? Entity.DraftMeanOnDeparture : 0;
            }

            set
            {
                if (Entity != null)
                {
                    // Not derived from the fore and aft drafts. Setting fore to 8.0 and aft to 9.0
                    // leaves this value at whatever was last assigned, so callers must set it
                    // themselves.
                    if (!object.Equals(Entity.DraftMeanOnDeparture, value))
                    {
                        Entity.DraftMeanOnDeparture = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DraftMeanOnDeparture);
                }
            }
        }

        public float MainEngineOne
        {
            get
            {
                return Entity != null ? Entity.MainEngineOne : 0;
            }

            set
            {
                if (Entity != null)
                {
                    // MainEngineOne and MainEngineTwo are independent values, and each setter
                    // notifies only for its own property.
                    if (!object.Equals(Entity.MainEngineOne, value))
                    {
                        Entity.MainEngineOne = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MainEngineOne);
                }
            }
        }

        public float MainEngineTwo
        {
            get
            {
                return Entity != null ? Entity.MainEngineTwo : 0;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MainEngineTwo, value))
                    {
                        Entity.MainEngineTwo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MainEngineTwo);
                }
            }
        }

        public float DieselGeneratorOne
        {
            get
            {
                return Entity != null ? Entity.DieselGeneratorOne : 0;
            }

            set
            {
                if (Entity != null)
                {
                    // The four diesel generator values are independent, with no total kept here;
                    // setting one leaves the others and their notifications untouched.
                    if (!object.Equals(Entity.DieselGeneratorOne, value))
                    {
                        Entity.DieselGeneratorOne = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DieselGeneratorOne);
                }
            }
        }

        public float DieselGeneratorTwo
        {
            get
            {
                return Entity != null ? Entity.DieselGeneratorTwo : 0;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DieselGeneratorTwo, value))
                    {
                        Entity.DieselGeneratorTwo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DieselGeneratorTwo);
                }
            }
        }

        public float DieselGeneratorThree
        {
            get
            {
                return Entity != null ? Entity.DieselGeneratorThree : 0;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DieselGeneratorThree, value))
                    {
                        Entity.DieselGeneratorThree = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DieselGeneratorThree);
                }
            }
        }

        public float DieselGeneratorFour
        {
            get
            {
                return Entity != null ? Entity.DieselGeneratorFour : 0;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DieselGeneratorFour, value))
                    {
                        Entity.DieselGeneratorFour = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DieselGeneratorFour);
                }
            }
        }

        public float FWGRunningHoursTotal
        {
            get
            {
                return Entity != null ? Entity.FWGRunningHoursTotal : 0;
            }

            set
            {
                if (Entity != null)
                {
                    // A repeated write of the same total, for example 1200 over 1200, leaves the
                    // dirty state untouched but still notifies.
                    if (!object.Equals(Entity.FWGRunningHoursTotal, value))
                    {
                        Entity.FWGRunningHoursTotal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FWGRunningHoursTotal);
                }
            }
        }

        public float ShaftGenRunningHoursTotal
        {
            get
            {
                return Entity != null ? Entity.ShaftGenRunningHoursTotal : 0;
            }

            set
            {
                if (Entity != null)
                {
                    // Accepts any float, including one lower than the value already stored, so
                    // this class does not enforce that a running total only grows.
                    if (!object.Equals(Entity.ShaftGenRunningHoursTotal, value))
                    {
                        Entity.ShaftGenRunningHoursTotal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShaftGenRunningHoursTotal);
                }
            }
        }

        public float TurboAltRunningHoursTotal
        {
            get
            {
                return Entity != null ? Entity.TurboAltRunningHoursTotal : 0;
            }

            set
            {
                if (Entity != null)
                {
                    // Like every float here, it reads as 0 and ignores writes while Entity is
                    // null, so assign the entity before binding values into it.
                    if (!object.Equals(Entity.TurboAltRunningHoursTotal, value))
                    {
                        Entity.TurboAltRunningHoursTotal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TurboAltRunningHoursTotal);
                }
            }
        }
        #endregion Property
    }
}
