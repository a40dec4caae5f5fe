/*
 * Presents a VoyageSetupDetails entity to a view. Each bindable property reads from the wrapped
 * Entity and writes back to it, then requests a dirty mark and raises a change notification.
 * Change handlers round several decimal and float fields to two places right after the write, and
 * the new daily fuel figure also rewrites service consumption. OnInitialised reads edit
 * permission, snapshots the loaded equipment counts, and only then registers the per-property
 * rules that read that snapshot. Validate combines the base result with two optional outside
 * hooks, ExecuteSave hands the entity to the vessel service, and Cleanup detaches the hooks.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region "VoyageSetupDetailsViewModel"
    public partial class VoyageSetupDetailsViewModel : BaseEntityWrapper<VoyageSetupDetails>
    {
        #region "Events & Delegates"

        /// <summary>
        /// Reusable & generic method(s) to validate the collections.
        /// </summary>
        public Func<bool> ValidateCollections;

        /// <summary>
        /// REusable & generic method(s) to validate the parameters.
        /// </summary>
        public Func<bool, bool> ValidateParameters;

        #endregion

        #region "Fields"

        /// <summary>
        /// Loaded equipment counts, kept as the lower bound for each count's validation. A null
        /// here means the count had no saved value, so that count may be left blank and has no
        /// floor.
        /// </summary>
        private int? _originalME;
        /// <summary>
        /// Each snapshot is filled in OnInitialised from the count property it is assigned from,
        /// and is read by that property's validation rule as its floor. The null meaning described
        /// for _originalME applies to all of them.
        /// </summary>
        private int? _originalDG;
        private int? _originalSG;
        private int? _originalTG;
        private int? _originalFWG;
        private int? _originalBoiler;
        private int? _originalIncineration;
        private int? _originalIGS;
        /// <summary>
        /// Backing flag for edit permission. It is also the first term of every Is* property, so
        /// without permission all of those report true.
        /// </summary>
        private bool _canEditVoyageSetup;
        #endregion

        #region "Properties" 

        /// <summary>
        /// Every entity-backed property below follows the same steps: read through Entity, compare,
        /// write, request a dirty mark, notify. They differ only in the change handler some of them
        /// call after the write.
        /// </summary>
        public int? NumberOfMainEngine
        {
            // With no entity loaded the getter returns null, and several validation rules report a
            // null as blank.
            get { return Entity?.NumberOfMainEngine; }
            set
            {
                // With no entity loaded, the assignment is dropped silently and nothing is raised.
                if (Entity != null)
                {
                    // The static Equals compares the boxed nullable values. Null against null
                    // counts as equal, so clearing an already empty field, or typing the number
                    // already stored, skips both the write and the dirty request.
                    if (!Equals(Entity.NumberOfMainEngine, value))
                    {
                        Entity.NumberOfMainEngine = value;
                        // The dirty request is made only after the entity holds the new value,
                        // never before it.
                        AddConditionalIsDirty();
                    }

                    // The notification is raised even when the value is unchanged, which lets a
                    // bound control reset its text to the stored value.
                    RaisePropertyChanged(() => NumberOfMainEngine);
                }
            }
        }

        /// <summary>
        /// Diesel generator count. Its rule uses _originalDG as the floor and 5 as the cap, as the
        /// main engine count does.
        /// </summary>
        public int? NumberOfDieselGenerator
        {
            get { return Entity?.NumberOfDieselGenerator; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NumberOfDieselGenerator, value))
                    {
                        Entity.NumberOfDieselGenerator = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NumberOfDieselGenerator);
                }
            }
        }

        public int? NumberOfShaftGenerator
        {
            get { return Entity?.NumberOfShaftGenerator; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NumberOfShaftGenerator, value))
                    {
                        Entity.NumberOfShaftGenerator = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NumberOfShaftGenerator);
                }
            }
        }

        public int? NumberOfTurboGenerator
        {
            get { return Entity?.NumberOfTurboGenerator; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NumberOfTurboGenerator, value))
                    {
                        Entity.NumberOfTurboGenerator = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NumberOfTurboGenerator);
                }
            }
        }

        public int? NumberOfFreshWaterGenerator
        {
            get { return Entity?.NumberOfFreshWaterGenerator; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NumberOfFreshWaterGenerator, value))
                    {
                        Entity.NumberOfFreshWaterGenerator = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NumberOfFreshWaterGenerator);
                }
            }
        }

        public int? NumberOfBoilerGenerator
        {
            get { return Entity?.NumberOfBoilerGenerator; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NumberOfBoilerGenerator, value))
                    {
                        Entity.NumberOfBoilerGenerator = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NumberOfBoilerGenerator);
                }
            }
        }

        public int? NumberOfIncinerationGenerator
        {
            get { return Entity?.NumberOfIncinerationGenerator; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NumberOfIncinerationGenerator, value))
                    {
                        Entity.NumberOfIncinerationGenerator = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NumberOfIncinerationGenerator);
                }
            }
        }

        /// <summary>
        /// The int Mcr, McrRpm, Ncr, NcrRpm and ElectricalLoad properties have no rounding handler.
        /// CreateValidations registers no rule for them; it validates the decimal New* counterparts
        /// instead.
        /// </summary>
        public int? Mcr
        {
            get { return Entity?.Mcr; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Mcr, value))
                    {
                        Entity.Mcr = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Mcr);
                }
            }
        }
        public int? Ncr
        {
            get { return Entity?.Ncr; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Ncr, value))
                    {
                        Entity.Ncr = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Ncr);
                }
            }
        }

        public int? McrRpm
        {
            get { return Entity?.McrRpm; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.McrRpm, value))
                    {
                        Entity.McrRpm = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => McrRpm);
                }
            }
        }

        public int? NcrRpm
        {
            get { return Entity?.NcrRpm; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NcrRpm, value))
                    {
                        Entity.NcrRpm = value;
                        AddConditionalIsDirty();

                    }

                    RaisePropertyChanged(() => NcrRpm);
                }
            }
        }

        /// <summary>
        /// Design consumption has no change handler, so any fraction the view passes is kept as
        /// typed. Its rule rejects blank, zero and negative values and anything above 999.
        /// </summary>
        public float? DesignConsumption
        {
            get { return Entity?.DesignConsumption; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DesignConsumption, value))
                    {
                        Entity.DesignConsumption = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DesignConsumption);
                }
            }
        }

        public float? DesignconsumptionSpeed
        {
            get { return Entity?.DesignconsumptionSpeed; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DesignconsumptionSpeed, value))
                    {
                        Entity.DesignconsumptionSpeed = value;
                        AddConditionalIsDirty();
                        // Rounding runs after the dirty mark and before the notification below, so
                        // the view is told about the rounded value, not the typed one.
                        OnDesignconsumptionSpeedChanged();
                    }

                    RaisePropertyChanged(() => DesignconsumptionSpeed);
                }
            }
        }

        /// <summary>
        /// Direct edits come through here, but NewDailyFuelConsump's handler also writes this field
        /// straight on the entity. The getter can therefore return a value this setter never
        /// received.
        /// </summary>
        public int? ServiceConsumption
        {
            get { return Entity?.ServiceConsumption; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ServiceConsumption, value))
                    {
                        Entity.ServiceConsumption = value;
                        AddConditionalIsDirty();
                        OnServiceConsumptionChanged();
                    }

                    RaisePropertyChanged(() => ServiceConsumption);
                }
            }
        }

        /// <summary>
        /// This int speed has no rule in CreateValidations. The speed rule and
        /// IsServiceConsumptionSpeed both work on NewServiceConsumptionSpeed instead.
        /// </summary>
        public int? ServiceConsumptionSpeed
        {
            get { return Entity?.ServiceConsumptionSpeed; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ServiceConsumptionSpeed, value))
                    {
                        Entity.ServiceConsumptionSpeed = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ServiceConsumptionSpeed);
                }
            }
        }

        /// <summary>
        /// Whether mean pitch may be blank depends on PitchType, which its rule reads from the
        /// entity each time the rule runs.
        /// </summary>
        public float? MeanPitch
        {
            get { return Entity?.MeanPitch; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MeanPitch, value))
                    {
                        Entity.MeanPitch = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MeanPitch);
                }
            }
        }

        public int? ElectricalLoad
        {
            get { return Entity?.ElectricalLoad; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ElectricalLoad, value))
                    {
                        Entity.ElectricalLoad = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ElectricalLoad);
                }
            }
        }

        /// <summary>
        /// Both drafts are doubles with no change handler. Their rules reject blank, zero and
        /// values above 99.
        /// </summary>
        public double? SummerDraft
        {
            get { return Entity?.SummerDraft; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SummerDraft, value))
                    {
                        Entity.SummerDraft = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SummerDraft);
                }
            }
        }

        public double? TropicalDraft
        {
            get { return Entity?.TropicalDraft; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TropicalDraft, value))
                    {
                        Entity.TropicalDraft = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TropicalDraft);
                }
            }
        }

        public decimal? NewServiceConsumptionSpeed
        {
            get { return Entity?.NewServiceConsumptionSpeed; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NewServiceConsumptionSpeed, value))
                    {
                        Entity.NewServiceConsumptionSpeed = value;
                        AddConditionalIsDirty();
                        // The stored value is replaced by its rounded form inside the change
                        // handler. The setter is not re-entered, so the rounding cannot loop.
                        OnNewServiceConsumptionSpeedChanged();
                    }

                    RaisePropertyChanged(() => NewServiceConsumptionSpeed);
                }
            }
        }

        /// <summary>
        /// NewMcr through NewElectricalLoad share one shape: write, dirty request, round to two
        /// decimals, then notify. For example, 1234.567 is stored as 1234.57, and the view is told
        /// only after the rounding.
        /// </summary>
        public decimal? NewMcr
        {
            get { return Entity?.NewMcr; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NewMcr, value))
                    {
                        Entity.NewMcr = value;
                        AddConditionalIsDirty();
                        OnNewMcrChanged();
                    }

                    RaisePropertyChanged(() => NewMcr);
                }
            }
        }

        public decimal? NewMcrRpm
        {
            get { return Entity?.NewMcrRpm; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NewMcrRpm, value))
                    {
                        Entity.NewMcrRpm = value;
                        AddConditionalIsDirty();
                        OnNewMcrRpmChanged();
                    }

                    RaisePropertyChanged(() => NewMcrRpm);
                }
            }
        }

        public decimal? NewNcr
        {
            get { return Entity?.NewNcr; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NewNcr, value))
                    {
                        Entity.NewNcr = value;
                        AddConditionalIsDirty();
                        OnNewNcrChanged();
                    }

                    RaisePropertyChanged(() => NewNcr);
                }
            }
        }

        public decimal? NewNcrRpm
        {
            get { return Entity?.NewNcrRpm; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NewNcrRpm, value))
                    {
                        Entity.NewNcrRpm = value;
                        AddConditionalIsDirty();
                        OnNewNcrRpmChanged();
                    }

                    RaisePropertyChanged(() => NewNcrRpm);
                }
            }
        }

        public decimal? NewElectricalLoad
        {
            get { return Entity?.NewElectricalLoad; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NewElectricalLoad, value))
                    {
                        Entity.NewElectricalLoad = value;
                        AddConditionalIsDirty();
                        OnNewElectricalLoadChanged();
                    }

                    RaisePropertyChanged(() => NewElectricalLoad);
                }
            }
        }

        public decimal? NewDailyFuelConsump
        {
            get { return Entity?.NewDailyFuelConsump; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NewDailyFuelConsump, value))
                    {
                        Entity.NewDailyFuelConsump = value;
                        AddConditionalIsDirty();
                        // Besides rounding, this also overwrites ServiceConsumption. Assigning
                        // this property therefore changes two stored fields.
                        OnNewDailyFuelConsumpChanged();
                    }

                    // Only NewDailyFuelConsump is announced here. This setter raises nothing for
                    // ServiceConsumption or IsServiceConsumption, even though the handler above
                    // may have changed the stored service consumption.
                    RaisePropertyChanged(() => NewDailyFuelConsump);

                }
            }
        }

        /// <summary>
        /// This nullable flag has no validation rule. Null, false and true are three distinct
        /// stored states, and moving between any two of them passes the equality check and requests
        /// a dirty mark.
        /// </summary>
        public bool? IsProjectCargoRequired
        {
            get { return Entity?.IsProjectCargoRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsProjectCargoRequired, value))
                    {
                        Entity.IsProjectCargoRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsProjectCargoRequired);
                }
            }
        }


        /// <summary>
        /// The minimum draft is stored as given. It has no change handler, and CreateValidations
        /// registers no rule for it.
        /// </summary>
        public double? VesMinDrft
        {
            get { return Entity?.VesMinDrft; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesMinDrft, value))
                    {
                        Entity.VesMinDrft = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesMinDrft);
                }
            }
        }


        /// <summary>
        /// The inert gas plant count is snapshotted into _originalIGS together with the engine and
        /// generator counts, and gets the same floor and cap of 5 in its rule.
        /// </summary>
        public int? VesNumOfIgs
        {
            get { return Entity?.VesNumOfIgs; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesNumOfIgs, value))
                    {
                        Entity.VesNumOfIgs = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesNumOfIgs);
                }
            }
        }
        #endregion

        #region "Methods"

        /// <summary>
        /// The setup steps run in a fixed order: permission first, then the count snapshot, then
        /// rule registration. If Entity is still null at this point, every snapshot is null, so no
        /// count gets a floor or a blank check.
        /// </summary>
        private void OnInitialised()
        {
            // Edit permission is read once, when the wrapper is initialised. The Is* flags below
            // depend on it, so a change in permission after that is not picked up until a new
            // instance is created.
            CanEditVoyageSetup = VMService.ModuleService.GetSecurityKey("VoyageReporting", "212A2CF1-4AD0-4076-943E-92520712C7D5").Permission;
            // Snapshot of the equipment counts as loaded. The count validations use these as a
            // floor: a count may grow but never drop below what was saved. Because they are taken
            // once, saving does not move the floor until the object is initialised again.
            _originalME = NumberOfMainEngine;
            // The counts are read through the properties rather than the entity, so a missing
            // Entity yields null snapshots instead of an exception.
            _originalDG = NumberOfDieselGenerator;
            _originalSG = NumberOfShaftGenerator;
            _originalTG = NumberOfTurboGenerator;
            _originalFWG = NumberOfFreshWaterGenerator;
            _originalBoiler = NumberOfBoilerGenerator;
            _originalIncineration = NumberOfIncinerationGenerator;
            _originalIGS = VesNumOfIgs;

            // Validations are registered only after the snapshot above, because their rules read
            // the _original* fields.
            CreateValidations();
        }

        /// <summary>
        /// For example, with 12.35 stored, typing 12.345 passes the setter's equality check. The
        /// float 12.345 widens to about 12.3450003 and rounds to 12.35, so the stored value ends
        /// where it began, but the dirty request has already been made.
        /// </summary>
        private void OnDesignconsumptionSpeedChanged()
        {
            if (Entity.DesignconsumptionSpeed != null)
            {
                // Rounding goes through double and back to float, so the stored value is the
                // nearest float to the two-decimal result, not an exact two-decimal number.
                Entity.DesignconsumptionSpeed = (float)Math.Round((double)Entity.DesignconsumptionSpeed, 2);
            }
        }

        private void OnServiceConsumptionChanged()
        {
            if (Entity.ServiceConsumption != null)
            {
                Entity.ServiceConsumption = (int)Entity.ServiceConsumption;
            }
        }

        private void OnNewServiceConsumptionSpeedChanged()
        {
            if (Entity.NewServiceConsumptionSpeed != null)
            {
                // Rounded to two decimals with banker's rounding, for example 14.125 becomes
                // 14.12. This runs after the setter's equality check, so the entered value decides
                // whether the entity is marked dirty.
                Entity.NewServiceConsumptionSpeed = Math.Round((decimal)Entity.NewServiceConsumptionSpeed, 2);
            }
        }

        /// <summary>
        /// This handler is called from the NewMcr setter after that setter has checked Entity for
        /// null, which is why Entity is dereferenced here without its own check. A null NewMcr is
        /// left as null.
        /// </summary>
        private void OnNewMcrChanged()
        {
            if (Entity.NewMcr != null)
            {
                // Math.Round keeps the decimal type and can carry over. For example, 99999.999
                // becomes 100000.00, which then fails the MCR maximum of 99999 in validation.
                Entity.NewMcr = Math.Round((decimal)Entity.NewMcr, 2);
            }
        }

        /// <summary>
        /// Midpoints go to the even digit. For example, 85.005 gives 85.00 while 85.006 gives
        /// 85.01.
        /// </summary>
        private void OnNewMcrRpmChanged()
        {
            if (Entity.NewMcrRpm != null)
            {
                Entity.NewMcrRpm = Math.Round((decimal)Entity.NewMcrRpm, 2);
            }
        }

        /// <summary>
        /// Rounding can push a typed value below the validation floor. For example, 0.004 becomes
        /// 0.00, which the NCR rule then rejects as under 0.01.
        /// </summary>
        private void OnNewNcrChanged()
        {
            if (Entity.NewNcr != null)
            {
                Entity.NewNcr = Math.Round((decimal)Entity.NewNcr, 2);
            }
        }

        private void OnNewNcrRpmChanged()
        {
            if (Entity.NewNcrRpm != null)
            {
                Entity.NewNcrRpm = Math.Round((decimal)Entity.NewNcrRpm, 2);
            }
        }

        /// <summary>
        /// Values near the cap can round past it. For example, 9999.996 becomes 10000.00, which is
        /// above the electrical load maximum of 9999.
        /// </summary>
        private void OnNewElectricalLoadChanged()
        {
            if (Entity.NewElectricalLoad != null)
            {
                Entity.NewElectricalLoad = Math.Round((decimal)Entity.NewElectricalLoad, 2);
            }
        }

        /// <summary>
        /// The order inside matters: rounding happens before the copy, so ServiceConsumption is
        /// taken from the rounded figure. For example, 12.996 rounds to 13.00 and gives 13, whereas
        /// truncating the unrounded value would give 12.
        /// </summary>
        private void OnNewDailyFuelConsumpChanged()
        {
            if (Entity.NewDailyFuelConsump != null)
            {
                // Math.Round on decimal uses banker's rounding by default, so midpoints go to the
                // even digit: 2.345 becomes 2.34 and 2.355 becomes 2.36.
                Entity.NewDailyFuelConsump = Math.Round((decimal)Entity.NewDailyFuelConsump, 2);
            }
            // Service consumption follows the new daily figure and is truncated toward zero by the
            // int cast, for example 12.75 becomes 12 and -0.5 becomes 0. A null daily figure
            // clears it. It is written straight to the entity, so the ServiceConsumption setter's
            // dirty marking and change notification do not run for it here.
            Entity.ServiceConsumption = (int?)Entity.NewDailyFuelConsump;
        }

        public bool IsNumberOfMainEngine
        {
            get
            {
                // True when the user cannot edit, or when a count is already stored. Null and zero
                // both count as not stored, because GetValueOrDefault turns null into 0.
                return !CanEditVoyageSetup || (Entity != null && Entity.NumberOfMainEngine.GetValueOrDefault() != 0);
            }
        }

        /// <summary>
        /// When edit permission is held, a null Entity makes this flag false, because the
        /// &amp;&amp; stops before the count is read. The same holds for every Is* flag below.
        /// </summary>
        public bool IsNumberOfDieselGenerator
        {
            get
            {
                return !CanEditVoyageSetup || (Entity != null && Entity.NumberOfDieselGenerator.GetValueOrDefault() != 0);
            }
        }

        public bool IsNumberOfShaftGenerator
        {
            get
            {
                return !CanEditVoyageSetup || (Entity != null && Entity.NumberOfShaftGenerator.GetValueOrDefault() != 0);
            }
        }

        public bool IsNumberOfTurboGenerator
        {
            get
            {
                return !CanEditVoyageSetup || (Entity != null && Entity.NumberOfTurboGenerator.GetValueOrDefault() != 0);
            }
        }

        public bool IsNumberOfFreshWaterGenerator
        {
            get
            {
                return !CanEditVoyageSetup || (Entity != null && Entity.NumberOfFreshWaterGenerator.GetValueOrDefault() != 0);
            }
        }

        public bool IsNumberOfBoilerGenerator
        {
            get
            {
                return !CanEditVoyageSetup || (Entity != null && Entity.NumberOfBoilerGenerator.GetValueOrDefault() != 0);
            }
        }

        public bool IsDesignConsumption
        {
            get
            {
                // Same rule for a float value: any non-zero value, including a negative one,
                // reports true.
                return !CanEditVoyageSetup || (Entity != null && Entity.DesignConsumption.GetValueOrDefault() != 0);
            }
        }

        /// <summary>
        /// This flag reflects the value after rounding. For example, a typed 0.004 is stored as 0,
        /// so with permission the flag reports false even though something was entered.
        /// </summary>
        public bool IsDesignconsumptionSpeed
        {
            get
            {
                return !CanEditVoyageSetup || (Entity != null && Entity.DesignconsumptionSpeed.GetValueOrDefault() != 0);
            }
        }

        public bool IsServiceConsumption
        {
            get
            {
                // ServiceConsumption is also set as a side effect of NewDailyFuelConsump, so this
                // flag can change without ServiceConsumption being edited directly.
                return !CanEditVoyageSetup || (Entity != null && Entity.ServiceConsumption.GetValueOrDefault() != 0);
            }
        }
        /// <summary>
        /// Decimal zero compares equal to 0 whatever its scale. A daily figure that rounds to 0.00
        /// therefore reports false here, the same as a blank one.
        /// </summary>
        public bool IsNewDailyFuelConsump
        {
            get
            {
                return !CanEditVoyageSetup || (Entity != null && Entity.NewDailyFuelConsump.GetValueOrDefault() != 0);
            }
        }

        public bool IsServiceConsumptionSpeed
        {
            get
            {
                // This flag reads NewServiceConsumptionSpeed, not ServiceConsumptionSpeed.
                return !CanEditVoyageSetup || (Entity != null && Entity.NewServiceConsumptionSpeed.GetValueOrDefault() != 0);
            }
        }

        public bool IsMcr
        {
            get
            {
                // This flag and the ones below read the New* decimal fields, not the int Mcr,
                // McrRpm, Ncr, NcrRpm and ElectricalLoad fields.
                return !CanEditVoyageSetup || (Entity != null && Entity.NewMcr.GetValueOrDefault() != 0);
            }
        }

        /// <summary>
        /// Only zero and null report false. A negative NewMcrRpm such as -5 reports true, although
        /// the MCR rpm rule rejects it.
        /// </summary>
        public bool IsMcrRpm
        {
            get
            {
                return !CanEditVoyageSetup || (Entity != null && Entity.NewMcrRpm.GetValueOrDefault() != 0);
            }
        }

        public bool IsNcr
        {
            get
            {
                return !CanEditVoyageSetup || (Entity != null && Entity.NewNcr.GetValueOrDefault() != 0);
            }
        }

        public bool IsNcrRpm
        {
            get
            {
                return !CanEditVoyageSetup || (Entity != null && Entity.NewNcrRpm.GetValueOrDefault() != 0);
            }
        }

        public bool IsElectricalLoad
        {
            get
            {
                return !CanEditVoyageSetup || (Entity != null && Entity.NewElectricalLoad.GetValueOrDefault() != 0);
            }
        }

        /// <summary>
        /// The entity passed in as the argument is saved; the Entity property is not read here. Any
        /// failure or cancellation surfaces through the returned task.
        /// </summary>
        protected override Task<UpdateResponse<VoyageSetupDetails>> ExecuteSave(VoyageSetupDetails entity, CancellationToken token)
        {
            // Saving is delegated to the vessel service with the caller's cancellation token. The
            // task is returned as it is, without being awaited here.
            return VMService.DataService.VesselServiceCoreAPI.SaveVoyageSetupDetails(entity, false, token);
        }
        /// <summary>
        /// The result is true only when the base check, the parameter hook and the collections hook
        /// all succeed. The parameter hook receives the base result and may replace it.
        /// </summary>
        public override bool Validate()
        {
            // Base validation runs first, and its result is passed to the parameter hook.
            var isValid = base.Validate();

            // Validating the Parameters i.e. Validations on Property(s).
            isValid = IsValidParameters(isValid) & IsValidCollections;
            // The single & in the line above evaluates IsValidCollections even when the parameter
            // checks have already failed, so the collections hook always runs.
            return isValid;
        }

        /// <summary>
        /// Each call to AddPropertyValidation pairs a property with a rule that returns an error
        /// message, or null when the value passes. The branches in a rule are tried in order, so
        /// the first failing check decides which message is returned.
        /// </summary>
        private void CreateValidations()
        {
            // Example with _originalME of 2: null gives the blank message, 1 gives the reduction
            // message naming 2, 6 gives the cap message, and 2 to 5 pass. With _originalME null,
            // only the cap of 5 applies.
            AddPropertyValidation(() => NumberOfMainEngine, () =>
           {
               // Blank is rejected only when a count was saved before. An equipment type that
               // never had a count may stay empty.
               if (_originalME != null && NumberOfMainEngine == null)
               {
                   return $" {"Number of main engine"} equipment count cannot be blank.";
               }
               else if (NumberOfMainEngine < _originalME)
               {
                   return $"Equipment count cannot be reduced to value less than {_originalME}.";
               }
               else if (NumberOfMainEngine > 5)
               {
                   return $"{"Number of main engine"} cannot be greater than 5.";
               }
               else
                   return null;
           });

            // A lifted comparison with a null operand is false. That is why the reduction and cap
            // checks can follow the blank check without their own null tests: a null count that
            // got past the blank check passes them.
            AddPropertyValidation(() => NumberOfDieselGenerator, () =>
           {
               if (_originalDG != null && NumberOfDieselGenerator == null)
               {
                   return $" {"Number of diesel generator"} equipment count cannot be blank.";
               }
               else if (NumberOfDieselGenerator < _originalDG)
               {
                   return $"Equipment count cannot be reduced to value less than {_originalDG}.";
               }
               else if (NumberOfDieselGenerator > 5)
               {
                   return $"{"Number of diesel generator"} cannot be greater than 5.";
               }
               else
                   return null;
           });

            // The fresh water generator count uses _originalFWG as its floor. It gets the same
            // blank, reduction and cap messages, with its own name in them.
            AddPropertyValidation(() => NumberOfFreshWaterGenerator, () =>
           {
               if (_originalFWG != null && NumberOfFreshWaterGenerator == null)
               {
                   return $" {"Number of fresh water generator"} equipment count cannot be blank.";
               }
               else if (NumberOfFreshWaterGenerator < _originalFWG)
               {
                   return $"Equipment count cannot be reduced to value less than {_originalFWG}.";
               }
               else if (NumberOfFreshWaterGenerator > 5)
               {
                   return $"{"Number of fresh water generator"} cannot be greater than 5.";
               }
               else
                   return null;
           });

            AddPropertyValidation(() => NumberOfTurboGenerator, () =>
           {
               if (_originalTG != null && NumberOfTurboGenerator == null)
               {
                   return $" {"Number of turbo generator"} equipment count cannot be blank.";
               }
               else if (NumberOfTurboGenerator < _originalTG)
               {
                   return $"Equipment count cannot be reduced to value less than {_originalTG}.";
               }
               else if (NumberOfTurboGenerator > 5)
               {
                   return $"{"Number of turbo generator"} cannot be greater than 5.";
               }
               else
                   return null;
           });

            AddPropertyValidation(() => NumberOfShaftGenerator, () =>
           {
               if (_originalSG != null && NumberOfShaftGenerator == null)
               {
                   return $" {"Number of shaft generator"} equipment count cannot be blank.";
               }
               else if (NumberOfShaftGenerator < _originalSG)
               {
                   return $"Equipment count cannot be reduced to value less than {_originalSG}.";
               }
               else if (NumberOfShaftGenerator > 5)
               {
                   return $"{"Number of shaft generator"} cannot be greater than 5.";
               }
               else
                   return null;
           });

            // Boiler count, with _originalBoiler as the floor. As with every count, a value above
            // the floor passes as long as it stays at or below 5.
            AddPropertyValidation(() => NumberOfBoilerGenerator, () =>
           {
               if (_originalBoiler != null && NumberOfBoilerGenerator == null)
               {
                   return $" {"Number of boiler generator"} equipment count cannot be blank.";
               }
               else if (NumberOfBoilerGenerator < _originalBoiler)
               {
                   return $"Equipment count cannot be reduced to value less than {_originalBoiler}.";
               }
               else if (NumberOfBoilerGenerator > 5)
               {
                   return $"{"Number of boiler generator"} cannot be greater than 5.";
               }
               else
                   return null;
           });

            AddPropertyValidation(() => NumberOfIncinerationGenerator, () =>
           {
               if (_originalIncineration != null && NumberOfIncinerationGenerator == null)
               {
                   return $" {"Number of incineration generator"} equipment count cannot be blank.";
               }
               else if (NumberOfIncinerationGenerator < _originalIncineration)
               {
                   return $"Equipment count cannot be reduced to value less than {_originalIncineration}.";
               }
               else if (NumberOfIncinerationGenerator > 5)
               {
                   return $"{"Number of incineration generator"} cannot be greater than 5.";
               }
               else
                   return null;
           });

            // Example: 0 and -1 fail the range check, 999 passes, and 999.5 fails.
            AddPropertyValidation(() => DesignConsumption, () =>
            {
                if (DesignConsumption == null)
                {
                    return $"{"Design consumption"} cannot be blank.";
                }
                else if (DesignConsumption <= 0f || DesignConsumption > 999)
                {
                    return $"{"Design consumption"} should be between {0.01} to {999}.00.";
                }
                else
                    return null;
            });

            // The float is compared with 0.01f and 99. A value that rounding turned into 0, such
            // as a typed 0.004, fails the lower bound.
            AddPropertyValidation(() => DesignconsumptionSpeed, () =>
            {
                if (DesignconsumptionSpeed == null)
                {
                    return $"{"Design consumption speed"} cannot be blank.";
                }
                else if (DesignconsumptionSpeed < 0.01f || DesignconsumptionSpeed > 99)
                {
                    return $"{"Design consumption speed"} should be between {0.01} to {99}.00.";
                }
                else
                    return null;
            });

            AddPropertyValidation(() => NewDailyFuelConsump, () =>
            {
                // Upper bound 999. The message prints it as "999.00".
                var maximum = 999;
                if (NewDailyFuelConsump == null)
                {
                    // The message speaks of service consumption because this value feeds
                    // ServiceConsumption.
                    return $"{"Service consumption"} cannot be blank.";
                }
                else if (NewDailyFuelConsump < 0.01M || NewDailyFuelConsump > maximum)
                {
                    return $"{"Service consumption"} should be between {0.01} to {maximum}.00.";
                }
                else
                    return null;
            });

            // The check sees the rounded value. For example, 99.004 and 99.005 both round to 99.00
            // in the setter and pass, while 99.006 rounds to 99.01 and fails.
            AddPropertyValidation(() => NewServiceConsumptionSpeed, () =>
            {
                var maxSpeed = 99;
                if (NewServiceConsumptionSpeed == null)
                {
                    return $"{"Service consumption speed"} cannot be blank.";
                }
                else if (NewServiceConsumptionSpeed < 0.01M || NewServiceConsumptionSpeed > maxSpeed)
                {
                    return $"{"Service consumption speed"} should be between {0.01} to {maxSpeed}.00.";
                }
                else
                    return null;
            });

            AddPropertyValidation(() => NewMcr, () =>
            {
                // MCR and NCR allow up to 99999. The rpm fields allow up to 999, and electrical
                // load up to 9999.
                var maximum = 99999;
                if (NewMcr == null)
                {
                    return $"{"MCR"} cannot be blank.";
                }
                else if (NewMcr < 0.01M || NewMcr > maximum)
                {
                    return $"{"MCR"} should be between {0.01} to {maximum}.00.";
                }
                else
                    return null;
            });

            AddPropertyValidation(() => NewMcrRpm, () =>
            {
                var maximum = 999;
                if (NewMcrRpm == null)
                {
                    return $"{"MCR rpm"} cannot be blank.";
                }
                else if (NewMcrRpm < 0.01M || NewMcrRpm > maximum)
                {
                    return $"{"MCR rpm"} should be between {0.01} to {maximum}.00.";
                }
                else
                    return null;
            });

            // NCR uses the same 99999 ceiling as MCR, and the message prints it with a ".00"
            // suffix.
            AddPropertyValidation(() => NewNcr, () =>
            {
                var maximum = 99999;
                if (NewNcr == null)
                {
                    return $"{"NCR"} cannot be blank.";
                }
                else if (NewNcr < 0.01M || NewNcr > maximum)
                {
                    return $"{"NCR"} should be between {0.01} to {maximum}.00.";
                }
                else
                    return null;
            });

            AddPropertyValidation(() => NewNcrRpm, () =>
            {
                var maximum = 999;
                if (NewNcrRpm == null)
                {
                    return $"{"NCR rpm"} cannot be blank.";
                }
                else if (NewNcrRpm < 0.01M || NewNcrRpm > maximum)
                {
                    return $"{"NCR rpm"} should be between {0.01} to {maximum}.00.";
                }
                else
                    return null;
            });

            AddPropertyValidation(() => NewElectricalLoad, () =>
            {
                var maximum = 9999;
                if (NewElectricalLoad == null)
                {
                    return $"{"Electrical load"} cannot be blank.";
                }
                else if (NewElectricalLoad < 0.01M || NewElectricalLoad > maximum)
                {
                    return $"{"Electrical load"} should be between {0.01} to {maximum}.00.";
                }
                else
                    return null;
            });

            AddPropertyValidation(() => MeanPitch, () =>
            {
                // A blank mean pitch is an error only when the pitch type is fixed pitch. For any
                // other or empty pitch type a null value passes, because the null comparisons
                // below are false.
                if (MeanPitch == null && !string.IsNullOrWhiteSpace(PitchType) && PitchType.Equals(EnumsHelper.GetKeyValue(VesselPropellerPitchType.FixedPitch)))
                {
                    return $"{"Mean pitch"} cannot be blank.";
                }
                else if (MeanPitch == 0)
                {
                    return $"{"Mean pitch"} cannot be zero.";
                }
                else if (MeanPitch < 0.1 || MeanPitch > 9.999)
                {
                    // The float is widened to double before being compared with 0.1 and 9.999. The
                    // nearest floats to those limits widen to about 0.1000000015 and 9.9989996,
                    // which lie inside the range, so typing exactly 0.1 or 9.999 passes.
                    return $"Mean pitch should be between 0.100 to 9.999.";
                }
                else
                    return null;
            });

            AddPropertyValidation(() => SummerDraft, () =>
            {
                var maximumDraft = 99;
                // The drafts reject blank, zero and values above 99. No lower bound other than
                // zero is checked.
                if (SummerDraft == null)
                {
                    return $"{"Summer draft"} cannot be blank.";
                }
                else if (SummerDraft == 0)
                {
                    return $"{"Summer draft"} cannot be zero.";
                }
                else if (SummerDraft > maximumDraft)
                {
                    return $"{"Summer draft"} cannot be greater than {maximumDraft}.";
                }
                else
                    return null;
            });

            // Tropical draft gets the same three checks as summer draft. For example, 99 passes
            // and 99.01 fails the upper bound.
            AddPropertyValidation(() => TropicalDraft, () =>
            {
                var maximumDraft = 99;
                if (TropicalDraft == null)
                {
                    return $"{"Tropical draft"} cannot be blank.";
                }
                else if (TropicalDraft == 0)
                {
                    return $"{"Tropical draft"} cannot be zero.";
                }
                else if (TropicalDraft > maximumDraft)
                {
                    return $"{"Tropical draft"} cannot be greater than {maximumDraft}.";
                }
                else
                    return null;
            });

            AddPropertyValidation(() => VesNumOfIgs, () =>
            {
                // The inert gas plant count follows the same floor-and-cap rule as the other
                // equipment counts, using the snapshot taken at initialisation.
                if (_originalIGS != null && VesNumOfIgs == null)
                {
                    return $" {"Number of inert gas plant"} equipment count cannot be blank.";
                }
                else if (VesNumOfIgs < _originalIGS)
                {
                    return $"Equipment count cannot be reduced to value less than {_originalIGS}.";
                }
                else if (VesNumOfIgs > 5)
                {
                    return $"{"Number of inert gas plant"} cannot be greater than 5.";
                }
                else
                    return null;
            });
        }

        /// <summary>
        /// With no subscriber the collections pass; otherwise the subscriber validates the setup's lists.
        /// </summary>
        private bool IsValidCollections
        {
            get { return ValidateCollections == null || ValidateCollections(); }
        }

        /// <summary>
        /// A subscriber receives the base result, and its return value replaces that result. It can
        /// turn a failed base check into success, or the reverse.
        /// </summary>
        private bool IsValidParameters(bool isValid)
        {
            // With no subscriber the base result stands. With several subscribers, a multicast
            // Func returns only the last subscriber's result.
            return ValidateParameters == null ? isValid : ValidateParameters(isValid);
        }

        public override void Cleanup()
        {
            // Each delegate is removed from the invocation list and the field is then nulled, so
            // outside subscribers no longer hold a route into this object.
            if (ValidateCollections != null)
            {
                foreach (var child in ValidateCollections.GetInvocationList())
                {
                    // GetInvocationList returns an array, so removing delegates from the field
                    // inside the loop does not disturb the iteration.
                    ValidateCollections -= (Func<bool>)child;
                }

                ValidateCollections = null;
            }

            if (ValidateParameters != null)
            {
                foreach (var child in ValidateParameters.GetInvocationList())
                {
                    ValidateParameters -= (Func<bool, bool>)child;
                }

                ValidateParameters = null;
            }
            // Base cleanup runs last, after the hooks are detached.
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// The notification is raised on every assignment, even of the same value. The setter does
        /// not check for an entity, so it works before one is loaded.
        /// </summary>
        public bool CanEditVoyageSetup
        {
            get { return _canEditVoyageSetup; }
            set
            {
                _canEditVoyageSetup = value;
                RaisePropertyChanged(() => CanEditVoyageSetup);
            }
        }

        /// <summary>
        /// The MeanPitch rule compares this value with the FixedPitch key using string Equals,
        /// which is ordinal and case-sensitive. A pitch type that differs only in case does not
        /// make mean pitch required.
        /// </summary>
        public string PitchType
        {
            get { return Entity != null ? Entity.PitchType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PitchType, value))
                    {
                        Entity.PitchType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PitchType);
                }
            }
        }
    }
    #endregion
}
