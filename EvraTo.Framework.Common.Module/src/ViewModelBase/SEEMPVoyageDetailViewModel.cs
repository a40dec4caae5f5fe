/*
 * Wraps one SEEMP voyage detail record for editing in a view. Each property reads and writes the
 * entity, marks it dirty only when the value really changes, and raises change notification.
 * Write-only Set* properties store per-group missing flags, which are kept only on sea passages.
 * The matching Is*Missing getters combine that stored flag with the group's current values, while
 * Is*Editable keeps the state captured when the flag was set. The constructor registers validation
 * rules that read those flags and derives CharterId once. SetColumns builds the per-fuel grid
 * cells, SetValuesForColumns fills them from the entity's records, and OnValuesChanged writes
 * edits back and recomputes TotalConsumption.
 */
using System;
using System.Linq;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SEEMPVoyageDetailViewModel : BaseEntityWrapper<SEEMPVoyageDetail>
    {
        /// <summary>
        /// A charter type with this code is shown as NO_CHARTER_TYPE_DESC, the same as a blank
        /// charter id.
        /// </summary>
        private const string NO_CHARTER_TYPE = "NC";
        /// <summary>
        /// Display text used for CharterId when there is no charter, either because the charter id
        /// is blank or because the charter type matches NO_CHARTER_TYPE.
        /// </summary>
        private const string NO_CHARTER_TYPE_DESC = "No Charter";
        private int _index;

        /// <summary>
        /// Backing store for Columns. It holds this row's own cell objects, built by SetColumns, so
        /// edits in one row's cells never touch another row's cells.
        /// </summary>
        private SpecialisedObservableCollection<BunkeringFuelAdditionalColumn> _columns;

        /// <summary>
        /// Backing store for CharterId. OnInitialised fills it once, and later changes to Poslist
        /// or PoslistChtId do not recompute it.
        /// </summary>
        private string _charterId;

        /// <summary>
        /// Every Set*Missing setter reads this flag, so it should be set before them. Changing it
        /// afterwards does not recalculate the flags that are already stored.
        /// </summary>
        public bool IsSeapassage
        {
            // With no entity this reads false, so every Set*Missing setter then stores false
            // whatever value it is given.
            get => Entity?.IsSeapassage ?? false;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSeapassage, value))
                    {
                        Entity.IsSeapassage = value;
                        // Dirty is marked only when the value actually differs.
                        AddConditionalIsDirty();
                    }

                    // Change notification is raised even when the value is unchanged, so the view
                    // refreshes. Nothing happens at all when Entity is null.
                    RaisePropertyChanged(() => IsSeapassage);
                }
            }
        }

        /// <summary>
        /// Written by OnValuesChanged from the grid cells. IsFuelConsumptionMissing reads this
        /// total.
        /// </summary>
        public decimal? TotalConsumption
        {
            // Returns null when there is no entity, which IsFuelConsumptionMissing treats the same
            // as zero.
            get => Entity?.TotalConsumption;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalConsumption, value))
                    {
                        Entity.TotalConsumption = value;
                        AddConditionalIsDirty();
                    }

                    // The setter raises only its own name. IsFuelConsumptionMissing is not
                    // refreshed here, which is why OnValuesChanged raises it separately after
                    // assigning the total.
                    RaisePropertyChanged(() => TotalConsumption);
                }
            }
        }

        /// <summary>
        /// Like every plain property below, it forwards to the entity, marks dirty on a real change
        /// and always notifies while an entity is present. Without an entity, writes are dropped
        /// and reads give null.
        /// </summary>
        public string PosId
        {
            get => Entity?.PosId;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PosId);
                }
            }
        }

        /// <summary>
        /// The comparison uses object.Equals, so assigning a different Poslist instance counts as a
        /// change unless that type defines its own equality. A new Poslist does not recompute
        /// CharterId.
        /// </summary>
        public SEEMPVoyageDetailTypes.Poslist Poslist
        {
            get => Entity?.Poslist;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Poslist, value))
                    {
                        Entity.Poslist = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Poslist);
                }
            }
        }

        /// <summary>
        /// OnInitialised reads this id to decide whether the charter is blank. Setting it later
        /// leaves CharterId as it was.
        /// </summary>
        public string PoslistChtId
        {
            get => Entity?.PoslistChtId;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PoslistChtId, value))
                    {
                        Entity.PoslistChtId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PoslistChtId);
                }
            }
        }

        /// <summary>
        /// IsSeaPassageActivity and ActivityTypes are derived from this code, but this setter
        /// raises only PoslistPlaId. A view bound to those two is not told when the code changes.
        /// </summary>
        public string PoslistPlaId
        {
            get => Entity?.PoslistPlaId;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PoslistPlaId, value))
                    {
                        Entity.PoslistPlaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PoslistPlaId);
                }
            }
        }

        public string PosPortFrom
        {
            get => Entity?.PosPortFrom;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PosPortFrom, value))
                    {
                        Entity.PosPortFrom = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PosPortFrom);
                }
            }
        }

        public string PosPortTo
        {
            get => Entity?.PosPortTo;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PosPortTo, value))
                    {
                        Entity.PosPortTo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PosPortTo);
                }
            }
        }

        public string SphId
        {
            get => Entity?.SphId;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SphId, value))
                    {
                        Entity.SphId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SphId);
                }
            }
        }

        /// <summary>
        /// Its change handler refreshes IsEngineConsumptionMissing, which reads this value.
        /// </summary>
        public float? SvdAeFuelCon
        {
            // The getter yields null without an entity. Null counts as zero in every missing-flag
            // check that reads it.
            get => Entity?.SvdAeFuelCon;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdAeFuelCon, value))
                    {
                        Entity.SvdAeFuelCon = value;
                        AddConditionalIsDirty();
                        // The handler runs only after the entity holds the new value, so the flag
                        // getter it notifies already sees that value. It does not run when the
                        // value is unchanged.
                        OnSvdAeFuelConChanged();
                    }

                    RaisePropertyChanged(() => SvdAeFuelCon);
                }
            }
        }

        /// <summary>
        /// Its change handler refreshes IsMeAePwrOutMissing, which reads this value.
        /// </summary>
        public float? SvdAePwrOut
        {
            get => Entity?.SvdAePwrOut;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdAePwrOut, value))
                    {
                        Entity.SvdAePwrOut = value;
                        AddConditionalIsDirty();
                        // A non-zero auxiliary engine power output is enough to clear the
                        // power-output flag, even if shaft, turbine and main engine outputs stay
                        // empty.
                        OnSvdAePwrOutChanged();
                    }

                    RaisePropertyChanged(() => SvdAePwrOut);
                }
            }
        }

        /// <summary>
        /// Its change handler refreshes IsRunningHourMissing, which reads this value.
        /// </summary>
        public float? SvdAerunHrs
        {
            get => Entity?.SvdAerunHrs;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdAerunHrs, value))
                    {
                        Entity.SvdAerunHrs = value;
                        AddConditionalIsDirty();
                        // Auxiliary engine run hours are one of the four inputs to the
                        // running-hours flag. The anchorage-hours validation also reads that flag.
                        OnSvdAerunHrsChanged();
                    }

                    RaisePropertyChanged(() => SvdAerunHrs);
                }
            }
        }

        /// <summary>
        /// The running-hours validation checks anchorage hours, but they are not part of the flag's
        /// clearing condition and have no change handler. Filling only this field therefore leaves
        /// IsRunningHourMissing true, and the anchorage hours error is then cleared only by a
        /// non-zero value.
        /// </summary>
        public decimal? SvdAncHrs
        {
            get => Entity?.SvdAncHrs;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdAncHrs, value))
                    {
                        Entity.SvdAncHrs = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SvdAncHrs);
                }
            }
        }

        /// <summary>
        /// Its change handler refreshes IsCargoBallastMissing, which reads this value.
        /// </summary>
        public decimal? SvdBall
        {
            get => Entity?.SvdBall;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdBall, value))
                    {
                        Entity.SvdBall = value;
                        AddConditionalIsDirty();
                        // Ballast and cargo share one flag. Either handler raises
                        // IsCargoBallastMissing so the view re-reads the combined result.
                        OnSvdBallChanged();
                    }

                    RaisePropertyChanged(() => SvdBall);
                }
            }
        }

        /// <summary>
        /// Boiler consumption is the third input to the engine consumption flag, next to main and
        /// auxiliary engine consumption.
        /// </summary>
        public float? SvdBoilFuelCons
        {
            get => Entity?.SvdBoilFuelCons;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdBoilFuelCons, value))
                    {
                        Entity.SvdBoilFuelCons = value;
                        AddConditionalIsDirty();
                        // Raises IsEngineConsumptionMissing. A non-zero boiler figure alone clears
                        // that flag and, with it, the validation errors on the other two
                        // consumption fields.
                        OnSvdBoilFuelConsChanged();
                    }

                    RaisePropertyChanged(() => SvdBoilFuelCons);
                }
            }
        }

        /// <summary>
        /// No missing flag or validation rule reads this value.
        /// </summary>
        public decimal? SvdBreakHrs
        {
            get => Entity?.SvdBreakHrs;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdBreakHrs, value))
                    {
                        Entity.SvdBreakHrs = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SvdBreakHrs);
                }
            }
        }

        /// <summary>
        /// Its change handler refreshes IsCargoBallastMissing, which reads this value.
        /// </summary>
        public float? SvdCargo
        {
            get => Entity?.SvdCargo;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdCargo, value))
                    {
                        Entity.SvdCargo = value;
                        AddConditionalIsDirty();
                        // Cargo is a float and ballast a decimal, but each is compared with zero
                        // separately, so the type difference does not matter to the flag.
                        OnSvdCargoChanged();
                    }

                    RaisePropertyChanged(() => SvdCargo);
                }
            }
        }

        /// <summary>
        /// No missing flag or validation rule reads this value.
        /// </summary>
        public decimal? SvdCharterSpeed
        {
            get => Entity?.SvdCharterSpeed;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdCharterSpeed, value))
                    {
                        Entity.SvdCharterSpeed = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SvdCharterSpeed);
                }
            }
        }

        public bool SvdDelete
        {
            // Without an entity this reads false.
            get => Entity?.SvdDelete ?? false;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdDelete, value))
                    {
                        Entity.SvdDelete = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SvdDelete);
                }
            }
        }

        /// <summary>
        /// This is a separate field from SvdDistPassage and is not read by the voyage distance
        /// flag.
        /// </summary>
        public float? SvdDisEngine
        {
            get => Entity?.SvdDisEngine;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdDisEngine, value))
                    {
                        Entity.SvdDisEngine = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SvdDisEngine);
                }
            }
        }

        /// <summary>
        /// Its change handler refreshes IsVoyDistanceMissing.
        /// </summary>
        public float? SvdDistPassage
        {
            get => Entity?.SvdDistPassage;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdDistPassage, value))
                    {
                        Entity.SvdDistPassage = value;
                        AddConditionalIsDirty();
                        // Only this distance field feeds IsVoyDistanceMissing.
                        OnSvdDistPassageChanged();
                    }

                    RaisePropertyChanged(() => SvdDistPassage);
                }
            }
        }

        /// <summary>
        /// Its change handler refreshes IsFuelConsumptionMissing, although that flag reads
        /// TotalConsumption rather than this field.
        /// </summary>
        public decimal? SvdDoFuelCons
        {
            get => Entity?.SvdDoFuelCons;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdDoFuelCons, value))
                    {
                        Entity.SvdDoFuelCons = value;
                        AddConditionalIsDirty();
                        // Raising the flag here re-reads TotalConsumption, which this setter does
                        // not change. The flag only moves when OnValuesChanged updates the total.
                        OnSvdDoFuelConsChanged();
                    }

                    RaisePropertyChanged(() => SvdDoFuelCons);
                }
            }
        }

        /// <summary>
        /// No missing flag or validation rule reads draft.
        /// </summary>
        public float? SvdDrft
        {
            get => Entity?.SvdDrft;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdDrft, value))
                    {
                        Entity.SvdDrft = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SvdDrft);
                }
            }
        }

        public decimal? SvdFoFuelCons
        {
            get => Entity?.SvdFoFuelCons;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdFoFuelCons, value))
                    {
                        Entity.SvdFoFuelCons = value;
                        AddConditionalIsDirty();
                        // Same as the other per-fuel fields: notifies IsFuelConsumptionMissing
                        // without changing the total that flag depends on.
                        OnSvdFoFuelConsChanged();
                    }

                    RaisePropertyChanged(() => SvdFoFuelCons);
                }
            }
        }

        public decimal? SvdGoFuelCons
        {
            get => Entity?.SvdGoFuelCons;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdGoFuelCons, value))
                    {
                        Entity.SvdGoFuelCons = value;
                        AddConditionalIsDirty();
                        // Same as the other per-fuel fields: notifies IsFuelConsumptionMissing
                        // without changing the total that flag depends on.
                        OnSvdGoFuelConsChanged();
                    }

                    RaisePropertyChanged(() => SvdGoFuelCons);
                }
            }
        }

        /// <summary>
        /// Plain forwarding property. Nothing else in the class reads it.
        /// </summary>
        public string SvdId
        {
            get => Entity?.SvdId;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdId, value))
                    {
                        Entity.SvdId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SvdId);
                }
            }
        }

        public decimal? SvdLngcargoFuelCons
        {
            get => Entity?.SvdLngcargoFuelCons;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdLngcargoFuelCons, value))
                    {
                        Entity.SvdLngcargoFuelCons = value;
                        AddConditionalIsDirty();
                        // Same as the other per-fuel fields: notifies IsFuelConsumptionMissing
                        // without changing the total that flag depends on.
                        OnSvdLngcargoFuelConsChanged();
                    }

                    RaisePropertyChanged(() => SvdLngcargoFuelCons);
                }
            }
        }

        public decimal? SvdLngFuelCons
        {
            get => Entity?.SvdLngFuelCons;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdLngFuelCons, value))
                    {
                        Entity.SvdLngFuelCons = value;
                        AddConditionalIsDirty();
                        // Same as the other per-fuel fields: notifies IsFuelConsumptionMissing
                        // without changing the total that flag depends on.
                        OnSvdLngFuelConsChanged();
                    }

                    RaisePropertyChanged(() => SvdLngFuelCons);
                }
            }
        }

        public decimal? SvdLsfoFuelCons
        {
            get => Entity?.SvdLsfoFuelCons;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdLsfoFuelCons, value))
                    {
                        Entity.SvdLsfoFuelCons = value;
                        AddConditionalIsDirty();
                        // Same as the other per-fuel fields: notifies IsFuelConsumptionMissing
                        // without changing the total that flag depends on.
                        OnSvdLsfoFuelConsChanged();
                    }

                    RaisePropertyChanged(() => SvdLsfoFuelCons);
                }
            }
        }

        public float? SvdMeFuelCon
        {
            get => Entity?.SvdMeFuelCon;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdMeFuelCon, value))
                    {
                        Entity.SvdMeFuelCon = value;
                        AddConditionalIsDirty();
                        // Main engine consumption feeds the engine consumption flag. Its
                        // validation rule reports the period fuel consumption messages.
                        OnSvdMeFuelConChanged();
                    }

                    RaisePropertyChanged(() => SvdMeFuelCon);
                }
            }
        }

        public float? SvdMePwrOut
        {
            get => Entity?.SvdMePwrOut;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdMePwrOut, value))
                    {
                        Entity.SvdMePwrOut = value;
                        AddConditionalIsDirty();
                        // Main engine power output is one of the four inputs to
                        // IsMeAePwrOutMissing. No validation rule checks power output directly.
                        OnSvdMePwrOutChanged();
                    }

                    RaisePropertyChanged(() => SvdMePwrOut);
                }
            }
        }

        public float? SvdMerunHrs
        {
            get => Entity?.SvdMerunHrs;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdMerunHrs, value))
                    {
                        Entity.SvdMerunHrs = value;
                        AddConditionalIsDirty();
                        // Main engine run hours feed the running-hours flag and carry their own
                        // blank and zero validation messages.
                        OnSvdMerunHrsChanged();
                    }

                    RaisePropertyChanged(() => SvdMerunHrs);
                }
            }
        }

        /// <summary>
        /// Record count stored with the entity. The flags and rules do not read it.
        /// </summary>
        public int? SvdNoRecs
        {
            get => Entity?.SvdNoRecs;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdNoRecs, value))
                    {
                        Entity.SvdNoRecs = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SvdNoRecs);
                }
            }
        }

        /// <summary>
        /// Neither date is read by the flags or validations, and their setters raise only their own
        /// names.
        /// </summary>
        public DateTime? SvdPosDate1
        {
            get => Entity?.SvdPosDate1;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdPosDate1, value))
                    {
                        Entity.SvdPosDate1 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SvdPosDate1);
                }
            }
        }

        public DateTime? SvdPosDate2
        {
            get => Entity?.SvdPosDate2;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdPosDate2, value))
                    {
                        Entity.SvdPosDate2 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SvdPosDate2);
                }
            }
        }

        /// <summary>
        /// Not read by any flag. The revolution flag depends on propeller pitch and Revs/1000
        /// instead.
        /// </summary>
        public decimal? SvdPropEng
        {
            get => Entity?.SvdPropEng;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdPropEng, value))
                    {
                        Entity.SvdPropEng = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SvdPropEng);
                }
            }
        }

        /// <summary>
        /// Read by SetRevolutionMissing only when it runs. Changing the pitch later does not update
        /// the revolution flag.
        /// </summary>
        public float? SvdPropPitch
        {
            get => Entity?.SvdPropPitch;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdPropPitch, value))
                    {
                        Entity.SvdPropPitch = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SvdPropPitch);
                }
            }
        }

        /// <summary>
        /// Its change handler refreshes IsRevolutionMissing.
        /// </summary>
        public float? SvdRevPer1000
        {
            get => Entity?.SvdRevPer1000;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdRevPer1000, value))
                    {
                        Entity.SvdRevPer1000 = value;
                        AddConditionalIsDirty();
                        // Raises IsRevolutionMissing. A non-zero value clears it whatever the
                        // stored pitch was when SetRevolutionMissing ran.
                        OnSvdRevPer1000Changed();
                    }

                    RaisePropertyChanged(() => SvdRevPer1000);
                }
            }
        }

        public float? SvdShftPwrOut
        {
            get => Entity?.SvdShftPwrOut;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdShftPwrOut, value))
                    {
                        Entity.SvdShftPwrOut = value;
                        AddConditionalIsDirty();
                        // Shaft power output is one of the four inputs to IsMeAePwrOutMissing.
                        OnSvdShftPwrOutChanged();
                    }

                    RaisePropertyChanged(() => SvdShftPwrOut);
                }
            }
        }

        public float? SvdShftRunHrs
        {
            get => Entity?.SvdShftRunHrs;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdShftRunHrs, value))
                    {
                        Entity.SvdShftRunHrs = value;
                        AddConditionalIsDirty();
                        // Shaft run hours are one of the four inputs to IsRunningHourMissing.
                        OnSvdShftRunHrsChanged();
                    }

                    RaisePropertyChanged(() => SvdShftRunHrs);
                }
            }
        }

        /// <summary>
        /// Slip, sludge and trim are plain forwarding properties with no flag or validation
        /// attached.
        /// </summary>
        public float? SvdSlip
        {
            get => Entity?.SvdSlip;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdSlip, value))
                    {
                        Entity.SvdSlip = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SvdSlip);
                }
            }
        }

        public float? SvdSludge
        {
            get => Entity?.SvdSludge;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdSludge, value))
                    {
                        Entity.SvdSludge = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SvdSludge);
                }
            }
        }

        public float? SvdTrmStrn
        {
            get => Entity?.SvdTrmStrn;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdTrmStrn, value))
                    {
                        Entity.SvdTrmStrn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SvdTrmStrn);
                }
            }
        }

        public float? SvdTurbPwrOut
        {
            get => Entity?.SvdTurbPwrOut;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdTurbPwrOut, value))
                    {
                        Entity.SvdTurbPwrOut = value;
                        AddConditionalIsDirty();
                        // Turbine power output is one of the four inputs to IsMeAePwrOutMissing.
                        OnSvdTurbPwrOutChanged();
                    }

                    RaisePropertyChanged(() => SvdTurbPwrOut);
                }
            }
        }

        public float? SvdTurbRunHrs
        {
            get => Entity?.SvdTurbRunHrs;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdTurbRunHrs, value))
                    {
                        Entity.SvdTurbRunHrs = value;
                        AddConditionalIsDirty();
                        // Turbine run hours are one of the four inputs to IsRunningHourMissing.
                        OnSvdTurbRunHrsChanged();
                    }

                    RaisePropertyChanged(() => SvdTurbRunHrs);
                }
            }
        }

        /// <summary>
        /// Voyage hours are not read by any missing flag, including the running-hours group.
        /// </summary>
        public float? SvdVoyHrs
        {
            get => Entity?.SvdVoyHrs;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdVoyHrs, value))
                    {
                        Entity.SvdVoyHrs = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SvdVoyHrs);
                }
            }
        }

        /// <summary>
        /// Its change handler refreshes IsWindDirMissing.
        /// </summary>
        public decimal? SvdWindDir
        {
            get => Entity?.SvdWindDir;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdWindDir, value))
                    {
                        Entity.SvdWindDir = value;
                        AddConditionalIsDirty();
                        // Raises IsWindDirMissing, which stays true for 0 as well as for blank.
                        OnSvdWindDirChanged();
                    }

                    RaisePropertyChanged(() => SvdWindDir);
                }
            }
        }

        /// <summary>
        /// Its change handler refreshes IsWindForceMissing.
        /// </summary>
        public decimal? SvdWindForce
        {
            get => Entity?.SvdWindForce;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvdWindForce, value))
                    {
                        Entity.SvdWindForce = value;
                        AddConditionalIsDirty();
                        // Raises IsWindForceMissing. As with direction, only a non-zero force
                        // clears it.
                        OnSvdWindForceChanged();
                    }

                    RaisePropertyChanged(() => SvdWindForce);
                }
            }
        }

        public string VesId
        {
            // Plain forwarding property. Nothing else in the class reads it.
            get => Entity?.VesId;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        /// <summary>
        /// Runs once, from the constructor. With no entity both Poslist and PoslistChtId read null,
        /// so CharterId becomes "No Charter".
        /// </summary>
        private void OnInitialised()
        {
            // Validations are registered before CharterId is set, so they are in place when the
            // first change notification goes out.
            AddPropertyValidations();
            // A blank charter id, or the "NC" charter type, is shown as "No Charter". The type
            // check only applies when Poslist is loaded.
            if (string.IsNullOrWhiteSpace(PoslistChtId) || (Poslist != null && string.Equals(Poslist.ChtType, NO_CHARTER_TYPE)))
            {
                // If the charter id is set but Poslist is null, CharterId keeps its current value.
                CharterId = NO_CHARTER_TYPE_DESC;
            }
            else if (Poslist != null)
            {
                // Parts are joined with "/", and the number and voyage are added only when
                // present. Example: company A, vessel B, type T, no number, voyage 3 gives
                // "A/B/T/3".
                CharterId = Poslist.ChtCompany + "/" + Poslist.ChtVessel + "/" + Poslist.ChtType + (!string.IsNullOrWhiteSpace(Poslist.ChtNumber) ? "/" + Poslist.ChtNumber : null) + (Poslist.ChtVoyage.HasValue ? "/" + Poslist.ChtVoyage.ToString() : null);
            }
        }

        private void OnSvdAeFuelConChanged()
        {
            // Only the flag is re-raised. Its Editable counterpart keeps its snapshot from the
            // Set* call.
            RaisePropertyChanged(() => IsEngineConsumptionMissing);
        }

        private void OnSvdAePwrOutChanged()
        {
            // Power output changes from shaft, turbine, main or auxiliary engine all raise this
            // same flag.
            RaisePropertyChanged(() => IsMeAePwrOutMissing);
        }

        private void OnSvdAerunHrsChanged()
        {
            // Run hour changes from turbine, shaft, main or auxiliary engine all raise this same
            // flag.
            RaisePropertyChanged(() => IsRunningHourMissing);
        }

        private void OnSvdBallChanged()
        {
            // Both cargo and ballast raise this, because the flag reads the two together.
            RaisePropertyChanged(() => IsCargoBallastMissing);
        }

        private void OnSvdBoilFuelConsChanged()
        {
            RaisePropertyChanged(() => IsEngineConsumptionMissing);
        }

        private void OnSvdCargoChanged()
        {
            RaisePropertyChanged(() => IsCargoBallastMissing);
        }

        private void OnSvdDistPassageChanged()
        {
            RaisePropertyChanged(() => IsVoyDistanceMissing);
        }

        private void OnSvdDoFuelConsChanged()
        {
            // Every per-fuel field raises this flag, but the value it reports comes from
            // TotalConsumption alone.
            RaisePropertyChanged(() => IsFuelConsumptionMissing);
        }

        private void OnSvdFoFuelConsChanged()
        {
            RaisePropertyChanged(() => IsFuelConsumptionMissing);
        }

        private void OnSvdGoFuelConsChanged()
        {
            RaisePropertyChanged(() => IsFuelConsumptionMissing);
        }

        private void OnSvdLngcargoFuelConsChanged()
        {
            RaisePropertyChanged(() => IsFuelConsumptionMissing);
        }

        private void OnSvdLngFuelConsChanged()
        {
            RaisePropertyChanged(() => IsFuelConsumptionMissing);
        }

        private void OnSvdLsfoFuelConsChanged()
        {
            RaisePropertyChanged(() => IsFuelConsumptionMissing);
        }

        private void OnSvdMeFuelConChanged()
        {
            RaisePropertyChanged(() => IsEngineConsumptionMissing);
        }

        private void OnSvdMePwrOutChanged()
        {
            RaisePropertyChanged(() => IsMeAePwrOutMissing);
        }

        private void OnSvdMerunHrsChanged()
        {
            RaisePropertyChanged(() => IsRunningHourMissing);
        }

        private void OnSvdRevPer1000Changed()
        {
            // Only Revs/1000 raises the revolution flag. Changing pitch does not.
            RaisePropertyChanged(() => IsRevolutionMissing);
        }

        private void OnSvdShftPwrOutChanged()
        {
            RaisePropertyChanged(() => IsMeAePwrOutMissing);
        }

        private void OnSvdShftRunHrsChanged()
        {
            RaisePropertyChanged(() => IsRunningHourMissing);
        }

        private void OnSvdTurbPwrOutChanged()
        {
            RaisePropertyChanged(() => IsMeAePwrOutMissing);
        }

        private void OnSvdTurbRunHrsChanged()
        {
            RaisePropertyChanged(() => IsRunningHourMissing);
        }

        private void OnSvdWindDirChanged()
        {
            RaisePropertyChanged(() => IsWindDirMissing);
        }

        private void OnSvdWindForceChanged()
        {
            RaisePropertyChanged(() => IsWindForceMissing);
        }

        /// <summary>
        /// This depends on PoslistPlaId, not on IsSeapassage, so the two can disagree. The
        /// Set*Missing gates use IsSeapassage only.
        /// </summary>
        public bool? IsSeaPassageActivity
        {
            get
            {
                // Null when there is no activity code, so a binding can tell "unknown" apart from
                // "port call". Only the code "SP" counts as a sea passage.
                return string.IsNullOrWhiteSpace(PoslistPlaId) ? null : (PoslistPlaId == "SP");
            }
        }

        /// <summary>
        /// Read-only display text derived from the same code as IsSeaPassageActivity, on each read.
        /// </summary>
        public string ActivityTypes
        {
            get
            {
                // Any non-blank code other than "SP" is shown as a port call. A blank code gives
                // an empty string.
                return !string.IsNullOrWhiteSpace(PoslistPlaId) ? PoslistPlaId == "SP" ? "Sea Passage" : "Port Call" : string.Empty;
            }
        }

        /// <summary>
        /// Raw flag after the sea-passage gate. The public getter also checks the current values.
        /// </summary>
        private bool _isCargoBallastMissing;
        /// <summary>
        /// Write-only, with no getter. If cargo is already 5 when true is passed,
        /// IsCargoBallastMissing reads false at once, so editability is captured as false and the
        /// fields stay locked.
        /// </summary>
        public bool SetCargoBallastMissing
        {
            set
            {
                // The flag is stored only for sea passages. Passing true for a port call leaves it
                // false, so nothing is flagged there.
                _isCargoBallastMissing = value && IsSeapassage;
                // Editability is a snapshot of the missing state at the moment this is set. It
                // stays fixed when the user later fills the values, so the fields stay open for
                // correction while IsCargoBallastMissing turns false.
                _isCargoBallastEditable = IsCargoBallastMissing;
                // Both names are raised every time, even when neither result changed.
                RaisePropertyChanged(() => IsCargoBallastMissing);
                RaisePropertyChanged(() => IsCargoBallastEditable);
            }
        }

        /// <summary>
        /// Computed on every read rather than stored, so it follows edits without
        /// SetCargoBallastMissing being called again. The view learns of a change only through the
        /// cargo and ballast change handlers.
        /// </summary>
        public bool IsCargoBallastMissing
        {
            // Any non-zero cargo or ballast clears the flag; null counts as zero. Example: cargo
            // null and ballast 0 keeps it missing; ballast 12 clears it.
            get => _isCargoBallastMissing && (SvdCargo.GetValueOrDefault() == 0 && SvdBall.GetValueOrDefault() == 0);
        }

        private bool _isCargoBallastEditable;
        /// <summary>
        /// Has no setter. It changes only when SetCargoBallastMissing runs.
        /// </summary>
        public bool IsCargoBallastEditable
        {
            get => _isCargoBallastEditable;
        }

        private bool _isEngineConsumptionMissing;
        /// <summary>
        /// The gate and snapshot work as for cargo and ballast. If any of the three consumption
        /// values is already non-zero when this runs, both the flag and editability read false.
        /// </summary>
        public bool SetEngineConsumptionMissing
        {
            set
            {
                _isEngineConsumptionMissing = value && IsSeapassage;
                _isEngineConsumptionEditable = IsEngineConsumptionMissing;
                RaisePropertyChanged(() => IsEngineConsumptionMissing);
                RaisePropertyChanged(() => IsEngineConsumptionEditable);
            }
        }

        /// <summary>
        /// Example: flag set, main engine null, auxiliary 0, boiler 0 gives true. Setting the
        /// boiler figure to 1.2 makes it false.
        /// </summary>
        public bool IsEngineConsumptionMissing
        {
            // Cleared as soon as any one of ME, A/E or boiler consumption is non-zero; null counts
            // as zero.
            get => _isEngineConsumptionMissing && (SvdMeFuelCon.GetValueOrDefault() == 0 && SvdAeFuelCon.GetValueOrDefault() == 0 && SvdBoilFuelCons.GetValueOrDefault() == 0);
        }

        private bool _isEngineConsumptionEditable;
        /// <summary>
        /// Has no setter. It changes only when SetEngineConsumptionMissing runs.
        /// </summary>
        public bool IsEngineConsumptionEditable
        {
            get => _isEngineConsumptionEditable;
        }

        private bool _isFuelConsumptionMissing;
        /// <summary>
        /// Editability is captured from TotalConsumption as it stands when this runs. If the grid
        /// total is already non-zero, the fuel fields are not made editable.
        /// </summary>
        public bool SetFuelConsumptionMissing
        {
            set
            {
                _isFuelConsumptionMissing = value && IsSeapassage;
                // Same snapshot rule as the cargo and ballast flag: editability does not follow
                // later edits.
                _isFuelConsumptionEditable = IsFuelConsumptionMissing;
                RaisePropertyChanged(() => IsFuelConsumptionMissing);
                RaisePropertyChanged(() => IsFuelConsumptionEditable);
            }
        }

        /// <summary>
        /// Example: flag set and total null gives true. After a grid cell is set to 2.5,
        /// OnValuesChanged sets the total to 2.5 and this turns false.
        /// </summary>
        public bool IsFuelConsumptionMissing
        {
            // Depends only on TotalConsumption, which OnValuesChanged recalculates from the
            // per-fuel grid cells, not on the individual Svd*FuelCons fields.
            get => _isFuelConsumptionMissing && TotalConsumption.GetValueOrDefault() == 0;
        }

        private bool _isFuelConsumptionEditable;
        /// <summary>
        /// Has no setter. It changes only when SetFuelConsumptionMissing runs.
        /// </summary>
        public bool IsFuelConsumptionEditable
        {
            get => _isFuelConsumptionEditable;
        }

        private bool _isMeAePwrOutMissing;
        /// <summary>
        /// Editability copies the computed flag, so any non-zero power output present at this
        /// moment leaves the group locked.
        /// </summary>
        public bool SetMeAePwrOutMissing
        {
            set
            {
                _isMeAePwrOutMissing = value && IsSeapassage;
                _isMeAePwrOutEditable = IsMeAePwrOutMissing;
                RaisePropertyChanged(() => IsMeAePwrOutMissing);
                RaisePropertyChanged(() => IsMeAePwrOutEditable);
            }
        }

        public bool IsMeAePwrOutMissing
        {
            // Cleared as soon as any of shaft, turbine, ME or A/E power output is non-zero; null
            // counts as zero.
            get => _isMeAePwrOutMissing && (
                    SvdShftPwrOut.GetValueOrDefault() == 0 &&
                    SvdTurbPwrOut.GetValueOrDefault() == 0 &&
                    SvdMePwrOut.GetValueOrDefault() == 0 &&
                    SvdAePwrOut.GetValueOrDefault() == 0);
        }

        private bool _isMeAePwrOutEditable;
        /// <summary>
        /// Has no setter. It changes only when SetMeAePwrOutMissing runs.
        /// </summary>
        public bool IsMeAePwrOutEditable
        {
            get => _isMeAePwrOutEditable;
        }

        private bool _isRevolutionMissing;
        /// <summary>
        /// This is the only Set* property that reads a third value, the propeller pitch, at the
        /// moment it runs.
        /// </summary>
        public bool SetRevolutionMissing
        {
            set
            {
                // Parsed as (value && IsSeapassage && SvdPropPitch.HasValue) ? SvdPropPitch.Value
                // > 0 : false, so revolutions are flagged only on a sea passage with a positive
                // propeller pitch. Example: value true, sea passage, pitch 0 gives false; pitch
                // 1.5 gives true.
                _isRevolutionMissing = value && IsSeapassage && this.SvdPropPitch.HasValue ? this.SvdPropPitch.Value > 0 : false;
                // Editability here ignores the pitch, so the field can be editable while not
                // flagged as missing, unlike the other Set* properties, which copy the missing
                // state.
                _isRevolutionEditable = value && IsSeapassage;
                // The flag getter applies the Revs/1000 check on top of the stored value.
                RaisePropertyChanged(() => IsRevolutionMissing);
                RaisePropertyChanged(() => IsRevolutionEditable);
            }
        }

        public bool IsRevolutionMissing
        {
            // Cleared by any non-zero Revs/1000 value; null counts as zero.
            get => _isRevolutionMissing && (SvdRevPer1000.GetValueOrDefault() == 0);
        }

        private bool _isRevolutionEditable;
        /// <summary>
        /// Can be true while IsRevolutionMissing is false, for example on a sea passage with no
        /// pitch recorded.
        /// </summary>
        public bool IsRevolutionEditable
        {
            get => _isRevolutionEditable;
        }

        private bool _isRunningHourMissing;
        /// <summary>
        /// Anchorage hours are checked against this group's flag, although they are not one of its
        /// four inputs.
        /// </summary>
        public bool SetRunningHourMissing
        {
            set
            {
                _isRunningHourMissing = value && IsSeapassage;
                _isRunningHourEditable = IsRunningHourMissing;
                RaisePropertyChanged(() => IsRunningHourMissing);
                RaisePropertyChanged(() => IsRunningHourEditable);
            }
        }

        public bool IsRunningHourMissing
        {
            // Cleared as soon as any of turbine, shaft, ME or A/E run hours is non-zero; null
            // counts as zero.
            get => _isRunningHourMissing && (
           SvdTurbRunHrs.GetValueOrDefault() == 0 &&
           SvdShftRunHrs.GetValueOrDefault() == 0 &&
           SvdMerunHrs.GetValueOrDefault() == 0 &&
           SvdAerunHrs.GetValueOrDefault() == 0);
        }

        private bool _isRunningHourEditable;
        /// <summary>
        /// Has no setter. It changes only when SetRunningHourMissing runs.
        /// </summary>
        public bool IsRunningHourEditable
        {
            get => _isRunningHourEditable;
        }

        private bool _isVoyDistanceMissing;
        /// <summary>
        /// Only SvdDistPassage decides this flag. Example: with distance 0 at the time of the call,
        /// both the flag and editability read true.
        /// </summary>
        public bool SetVoyDistanceMissing
        {
            set
            {
                _isVoyDistanceMissing = value && IsSeapassage;
                _isVoyDistanceEditable = IsVoyDistanceMissing;
                RaisePropertyChanged(() => IsVoyDistanceMissing);
                RaisePropertyChanged(() => IsVoyDistanceEditable);
            }
        }

        public bool IsVoyDistanceMissing
        {
            // Cleared by any non-zero distance; null counts as zero.
            get => _isVoyDistanceMissing && (SvdDistPassage.GetValueOrDefault() == 0);
        }

        private bool _isVoyDistanceEditable;
        /// <summary>
        /// Has no setter. It changes only when SetVoyDistanceMissing runs.
        /// </summary>
        public bool IsVoyDistanceEditable
        {
            get => _isVoyDistanceEditable;
        }

        private bool _isWindDirMissing;
        /// <summary>
        /// A direction already stored as non-zero at call time leaves both the flag and editability
        /// false.
        /// </summary>
        public bool SetWindDirMissing
        {
            set
            {
                _isWindDirMissing = value && IsSeapassage;
                _isWindDirEditable = IsWindDirMissing;
                RaisePropertyChanged(() => IsWindDirMissing);
                RaisePropertyChanged(() => IsWindDirEditable);
            }
        }

        public bool IsWindDirMissing
        {
            // A direction of exactly 0 is treated the same as blank and keeps the flag set.
            get => _isWindDirMissing && (SvdWindDir.GetValueOrDefault() == 0);
        }

        private bool _isWindDirEditable;
        /// <summary>
        /// Has no setter. It changes only when SetWindDirMissing runs.
        /// </summary>
        public bool IsWindDirEditable
        {
            get => _isWindDirEditable;
        }

        private bool _isWindForceMissing;
        /// <summary>
        /// Follows the same gate and snapshot as wind direction.
        /// </summary>
        public bool SetWindForceMissing
        {
            set
            {
                _isWindForceMissing = value && IsSeapassage;
                _isWindForceEditable = IsWindForceMissing;
                RaisePropertyChanged(() => IsWindForceMissing);
                RaisePropertyChanged(() => IsWindForceEditable);
            }
        }

        public bool IsWindForceMissing
        {
            // A force of 0 keeps the flag set, because GetValueOrDefault maps null to 0 as well.
            get => _isWindForceMissing && (SvdWindForce.GetValueOrDefault() == 0);
        }

        private bool _isWindForceEditable;
        /// <summary>
        /// Has no setter. It changes only when SetWindForceMissing runs.
        /// </summary>
        public bool IsWindForceEditable
        {
            get => _isWindForceEditable;
        }

        /// <summary>
        /// Runs when a per-fuel grid cell changes. It writes the cell's value into the matching
        /// missing-attribute record and recalculates TotalConsumption from every record.
        /// </summary>
        private void OnValuesChanged(BunkeringFuelAdditionalColumn cell)
        {
            // A null cell still returns before RaiseCommandChanges, so command state is not
            // refreshed for it.
            if (cell == null)
                return;

            // Cells without a fuel key are not matched to any record, but command state is still
            // refreshed below.
            if (cell != null && !string.IsNullOrWhiteSpace(cell.PlkId))
            {
                // When the entity has no record list, the edit is dropped and TotalConsumption
                // keeps its old value.
                if (Entity.MissingVoyageAttributeData != null)
                {
                    // A key with no matching record is ignored in the same way. Records are never
                    // added here.
                    if (Entity.MissingVoyageAttributeData.Any(x => x.PlkIdRobType == cell.PlkId))
                    {
                        // Only the first record with this key is updated. Any later duplicates
                        // keep their old values but still count toward the total.
                        var currentRecord = Entity.MissingVoyageAttributeData.Where(x => x.PlkIdRobType == cell.PlkId)
                           .FirstOrDefault();

                        if (currentRecord != null)
                        {
                            // Dirty is marked for every edit that finds a record, even when the
                            // new value equals the stored one.
                            AddConditionalIsDirty();
                            // Convert.ToDecimal turns a null cell value into 0, so clearing a cell
                            // adds zero to the total.
                            currentRecord.SvaValue = Convert.ToDecimal(cell.CellValue);
                            // The total counts records with no value as 0. Example: values 1.5,
                            // null and 2 give 3.5. Assigning through the property marks the entity
                            // dirty and notifies the view when the sum changes.
                            TotalConsumption = Entity.MissingVoyageAttributeData.Sum(a => a.SvaValue.GetValueOrDefault());
                            // Raised here explicitly because the TotalConsumption setter does not
                            // refresh the missing flag.
                            RaisePropertyChanged(() => IsFuelConsumptionMissing);
                        }
                    }
                }
            }
            // Runs for every non-null cell, whether or not a record was updated.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Gives this row its own cells, one per fuel column of the grid, each reporting its changes
        /// to <see cref="OnValuesChanged"/>. The row's earlier cells are replaced.
        /// </summary>
        public void SetColumns(SpecialisedObservableCollection<BunkeringFuelAdditionalColumn> columns)
        {
            // A new collection is built each time, so earlier cells and their callbacks are
            // dropped when Columns is replaced.
            var cells = new SpecialisedObservableCollection<BunkeringFuelAdditionalColumn>(NavigationContext);
            // A null argument yields an empty collection rather than a null Columns.
            if (columns != null)
            {
                foreach (BunkeringFuelAdditionalColumn column in columns)
                {
                    // Only the column description is copied, not CellValue, so the new cells hold
                    // no figures until SetValuesForColumns runs.
                    var cell = new BunkeringFuelAdditionalColumn(NavigationContext)
                    {
                        Identifier = column.Identifier,
                        Header = column.Header,
                        HeaderToolTip = column.HeaderToolTip,
                        CellStyle = column.CellStyle,
                        VesselId = column.VesselId,
                        PlkId = column.PlkId,
                        PlkName = column.PlkName,
                        PlkDescription = column.PlkDescription,
                        IsReadOnly = column.IsReadOnly,
                        FooterStyle = column.FooterStyle,
                        PrimaryKey = column.PrimaryKey
                    };
                    // Each cell calls back into this row, which is how grid edits reach
                    // TotalConsumption and the entity's records.
                    cell.OnValuesChanged = OnValuesChanged;
                    cells.Add(cell);
                }
            }

            // Assigned after the loop, so the view gets one Columns notification for the whole
            // set.
            Columns = cells;
        }

        /// <summary>
        /// Loads the grid cells from the stored missing-attribute records. It does nothing if there
        /// are no columns, no entity, or no records.
        /// </summary>
        public void SetValuesForColumns()
        {
            // SetColumns must have run first. Otherwise there are no cells to fill and the call
            // does nothing.
            if (Columns != null)
            {
                if (Entity != null)
                {
                    if (Entity.MissingVoyageAttributeData != null)
                    {
                        // When the list exists but is empty, the cells are not reset and keep
                        // whatever values they already held.
                        if (Entity.MissingVoyageAttributeData.Any())
                        {
                            // Example: records with keys A=3 and B=0 and cells A, B and C set A to
                            // 3, and set B and C to 0.
                            foreach (BunkeringFuelAdditionalColumn column in Columns)
                            {
                                // Only records with a value above zero are copied. Cells with no
                                // key, no matching record, or a zero or negative value are reset
                                // to 0.
                                if (!string.IsNullOrWhiteSpace(column.PlkId) && Entity.MissingVoyageAttributeData.Any(x => x.PlkIdRobType == column.PlkId && x.SvaValue > 0))
                                {
                                    // The first matching record is used, which matches the record
                                    // that OnValuesChanged writes to.
                                    decimal? value = Entity.MissingVoyageAttributeData.Where(x => x.PlkIdRobType == column.PlkId)
                                        .Select(x => x.SvaValue)
                                        .FirstOrDefault();

                                    // The cell is given the record's value, which may be the
                                    // nullable result of the first match.
                                    column.CellValue = value;
                                }
                                else
                                {
                                    // Cells are reset to zero rather than null, so a later edit
                                    // starts from 0.
                                    column.CellValue = 0.0M;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Registers the per-field rules. Each rule reports an error only while its group's missing
        /// flag is set. Since those flags clear once any field in the group is non-zero, filling
        /// one field removes the errors for its siblings as well.
        /// </summary>
        private void AddPropertyValidations()
        {
            // Anchorage hours are checked against the running-hours flag, not a flag of their own.
            AddPropertyValidation(() => SvdAncHrs,
                () =>
                {
                    // The blank check comes first, so a null value gets the "blank" message rather
                    // than the "zero" one.
                    if (IsRunningHourMissing && !SvdAncHrs.HasValue)
                    {
                        return "Total anchorage hours cannot be blank";
                    }
                    else if (IsRunningHourMissing && SvdAncHrs.HasValue && SvdAncHrs.Value == 0)
                    {
                        return "Total anchorage hours cannot be zero";
                    }

                    return null;
                });
            // Example: flag set, cargo null and ballast null gives "Cargo carried cannot be
            // blank". Setting ballast to 12 clears the flag, so this rule then returns null even
            // though cargo is still empty.
            AddPropertyValidation(() => SvdCargo,
                () =>
                {
                    if (IsCargoBallastMissing && !SvdCargo.HasValue)
                    {
                        return "Cargo carried cannot be blank";
                    }
                    else if (IsCargoBallastMissing && SvdCargo.HasValue && SvdCargo.Value == 0)
                    {
                        return "Cargo carried cannot be zero";
                    }

                    return null;
                });
            // Mirrors the cargo rule. A non-zero cargo clears this error too.
            AddPropertyValidation(() => SvdBall,
                () =>
                {
                    if (IsCargoBallastMissing && !SvdBall.HasValue)
                    {
                        return "Ballast cannot be blank";
                    }
                    else if (IsCargoBallastMissing && SvdBall.HasValue && SvdBall.Value == 0)
                    {
                        return "Ballast cannot be zero";
                    }

                    return null;
                });
            // Only the distance field clears its own group, so this error stays until a non-zero
            // distance is entered.
            AddPropertyValidation(() => SvdDistPassage,
                () =>
                {
                    if (IsVoyDistanceMissing && !SvdDistPassage.HasValue)
                    {
                        return "Voyage distance cannot be blank";
                    }
                    else if (IsVoyDistanceMissing && SvdDistPassage.HasValue && SvdDistPassage.Value == 0)
                    {
                        return "Voyage distance cannot be zero";
                    }
                    return null;
                });
            // Reports nothing when pitch was not positive at flag time, because
            // IsRevolutionMissing is then false.
            AddPropertyValidation(() => SvdRevPer1000,
                () =>
                {
                    if (IsRevolutionMissing && !SvdRevPer1000.HasValue)
                    {
                        return "Total Revs/1000 cannot be blank";
                    }
                    else if (IsRevolutionMissing && SvdRevPer1000.HasValue && SvdRevPer1000.Value == 0)
                    {
                        return "Total Revs/1000 cannot be zero";
                    }

                    return null;
                });
            // Any non-zero turbine, shaft or auxiliary engine run hours also clear this error,
            // since they clear the shared flag.
            AddPropertyValidation(() => SvdMerunHrs,
                () =>
                {
                    if (IsRunningHourMissing && !SvdMerunHrs.HasValue)
                    {
                        return "ME run hours cannot be blank";
                    }
                    else if (IsRunningHourMissing && SvdMerunHrs.HasValue && SvdMerunHrs.Value == 0)
                    {
                        return "ME run hours cannot be zero";
                    }

                    return null;
                });
            // A non-zero auxiliary engine or boiler consumption clears this error as well.
            AddPropertyValidation(() => SvdMeFuelCon,
                () =>
                {
                    if (IsEngineConsumptionMissing && !SvdMeFuelCon.HasValue)
                    {
                        return "Period fuel consumption cannot be blank";
                    }
                    else if (IsEngineConsumptionMissing && SvdMeFuelCon.HasValue && SvdMeFuelCon.Value == 0)
                    {
                        return "Period fuel consumption cannot be zero";
                    }

                    return null;
                });
            // Shares the running-hours flag with main engine hours and anchorage hours.
            AddPropertyValidation(() => SvdAerunHrs,
                () =>
                {
                    if (IsRunningHourMissing && !SvdAerunHrs.HasValue)
                    {
                        return "A/E total run hours cannot be blank";
                    }
                    else if (IsRunningHourMissing && SvdAerunHrs.HasValue && SvdAerunHrs.Value == 0)
                    {
                        return "A/E total run hours cannot be zero";
                    }

                    return null;
                });
            // Cleared together with the main engine and boiler rules once any one of the three is
            // non-zero.
            AddPropertyValidation(() => SvdAeFuelCon,
                () =>
                {
                    if (IsEngineConsumptionMissing && !SvdAeFuelCon.HasValue)
                    {
                        return "Total A/E fuel consumption cannot be blank";
                    }
                    else if (IsEngineConsumptionMissing && SvdAeFuelCon.HasValue && SvdAeFuelCon.Value == 0)
                    {
                        return "Total A/E fuel consumption cannot be zero";
                    }

                    return null;
                });
            // Last rule of the engine consumption group, and it follows the same blank-then-zero
            // order.
            AddPropertyValidation(() => SvdBoilFuelCons,
                () =>
                {
                    if (IsEngineConsumptionMissing && !SvdBoilFuelCons.HasValue)
                    {
                        return "Oil boiler consumption cannot be blank";
                    }
                    else if (IsEngineConsumptionMissing && SvdBoilFuelCons.HasValue && SvdBoilFuelCons.Value == 0)
                    {
                        return "Oil boiler consumption cannot be zero";
                    }

                    return null;
                });
            // A value of 0 yields the zero message because IsWindDirMissing stays true at 0.
            AddPropertyValidation(() => SvdWindDir,
                () =>
                {
                    if (IsWindDirMissing && !SvdWindDir.HasValue)
                    {
                        return "Average wind direction cannot be blank";
                    }
                    else if (IsWindDirMissing && SvdWindDir.HasValue && SvdWindDir.Value == 0)
                    {
                        return "Average wind direction cannot be zero";
                    }
                    return null;
                });
            // Only the blank case is checked here. Zero does not produce a message from this rule.
            AddPropertyValidation(() => SvdWindForce,
                () =>
                {
                    if (IsWindForceMissing && !SvdWindForce.HasValue)
                    {
                        return "Average wind force cannot be blank";
                    }
                    return null;
                });
        }

        /// <summary>
        /// Assigned by SetColumns. The setter has no equality check, so it notifies on every
        /// assignment.
        /// </summary>
        public SpecialisedObservableCollection<BunkeringFuelAdditionalColumn> Columns
        {
            get { return _columns; }
            set
            {
                _columns = value;
                RaisePropertyChanged(() => Columns);
            }
        }

        /// <summary>
        /// Public setter with no checks. OnInitialised sets it once, and it can be overwritten
        /// afterwards.
        /// </summary>
        public string CharterId
        {
            get { return _charterId; }
            set
            {
                _charterId = value;
                RaisePropertyChanged(() => CharterId);
            }
        }

        public SEEMPVoyageDetailViewModel(SEEMPVoyageDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            // The base constructor has already received the entity, which OnInitialised reads
            // through Poslist and PoslistChtId.
            OnInitialised();
        }
    }
}
