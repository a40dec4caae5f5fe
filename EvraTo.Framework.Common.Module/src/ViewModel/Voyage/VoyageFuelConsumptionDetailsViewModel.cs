/*
 * Wraps a fuel consumption details entity so a view can bind to it. Most properties read straight
 * from the entity, giving null when none is attached. Their setters run the changing hook,
 * compare, and only on a real change write the entity, call AddConditionalIsDirty and the changed
 * hook, then raise the change notification. Percentage, SortOrder, SortOrderKPI and
 * HasVoyageOrders live only on the view model. FuelDisplayName and FuelNameNewLine are computed on
 * each read from FuelTypeName. SetSortOrderKPI turns SortOrder into a KPI, so SortOrder must be
 * set before it is called.
 */
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraToDataServicesShared = EvraTo.DataServices.Shared;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
    public partial class VoyageFuelConsumptionDetailsViewModel : BaseEntityWrapper<VoyageFuelConsumptionDetails>
    {
        /// <summary>
        /// Wraps an entity the caller already holds instead of a new empty one, and passes false as
        /// the third base argument where the parameterless-entity constructor passes true; the
        /// other arguments are forwarded the same way.
        /// </summary>
        public VoyageFuelConsumptionDetailsViewModel(VoyageFuelConsumptionDetails entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised here as well, so both constructors give the
            // partial hooks the same order.
            OnCreated();
            OnInitialised();
        }

        #region Constructors
        /// <summary>
        /// Same construction order as the other wrappers: empty entity, then OnCreated, then
        /// OnInitialised.
        /// </summary>
        public VoyageFuelConsumptionDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VoyageFuelConsumptionDetails(), context, true, isStartMarkingDirty, true)
        {
            this.OnCreated();
            OnInitialised();
        }
        #endregion

        #region Properties


        public string VesId
        {
            get
            {
                return Entity == null ? null : Entity.VesId;
            }
            set
            {
                if (Entity != null)
                {
                    // The hook receives the value by reference, so the comparison and the stored
                    // value both use whatever the hook leaves in it.
                    OnVesIdChanging(ref value);
                    // String equality compares text, so assigning an equal string held in a
                    // different instance is not a change and does not mark the wrapper dirty.
                    if (!Object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        // Whether the wrapper really becomes dirty is decided by the base class's
                        // conditional path, which sees the isStartMarkingDirty flag given to the
                        // constructor.
                        AddConditionalIsDirty();
                        OnVesIdChanged();

                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string PlaId
        {
            get
            {
                return Entity == null ? null : Entity.PlaId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPlaIdChanging(ref value);
                    if (!Object.Equals(Entity.PlaId, value))
                    {
                        Entity.PlaId = value;
                        AddConditionalIsDirty();
                        OnPlaIdChanged();

                    }
                    RaisePropertyChanged(() => PlaId);
                }
            }
        }

        public string PsfId
        {
            get
            {
                return Entity == null ? null : Entity.PsfId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPsfIdChanging(ref value);
                    if (!Object.Equals(Entity.PsfId, value))
                    {
                        Entity.PsfId = value;
                        AddConditionalIsDirty();
                        OnPsfIdChanged();

                    }
                    RaisePropertyChanged(() => PsfId);
                }
            }
        }

        public string SpaId
        {
            get
            {
                return Entity == null ? null : Entity.SpaId;
            }
            set
            {
                if (Entity != null)
                {
                    OnSpaIdChanging(ref value);
                    if (!Object.Equals(Entity.SpaId, value))
                    {
                        Entity.SpaId = value;
                        AddConditionalIsDirty();
                        OnSpaIdChanged();

                    }
                    RaisePropertyChanged(() => SpaId);
                }
            }
        }

        public string PosId
        {
            get
            {
                return Entity == null ? null : Entity.PosId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPosIdChanging(ref value);
                    if (!Object.Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                        OnPosIdChanged();

                    }
                    RaisePropertyChanged(() => PosId);
                }
            }
        }

        public string FuelTypeId
        {
            get
            {
                return Entity == null ? null : Entity.FuelTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    OnFuelTypeIdChanging(ref value);
                    if (!Object.Equals(Entity.FuelTypeId, value))
                    {
                        Entity.FuelTypeId = value;
                        AddConditionalIsDirty();
                        OnFuelTypeIdChanged();

                    }
                    RaisePropertyChanged(() => FuelTypeId);
                }
            }
        }

        public string FuelTypeName
        {
            get
            {
                return Entity == null ? null : Entity.FuelTypeName;
            }
            set
            {
                if (Entity != null)
                {
                    // Only FuelTypeName is announced by this setter; FuelDisplayName and
                    // FuelNameNewLine, which are derived from it, get no notification of their own
                    // here.
                    OnFuelTypeNameChanging(ref value);
                    if (!Object.Equals(Entity.FuelTypeName, value))
                    {
                        Entity.FuelTypeName = value;
                        AddConditionalIsDirty();
                        OnFuelTypeNameChanged();

                    }
                    RaisePropertyChanged(() => FuelTypeName);
                }
            }
        }

        public decimal? Consumption
        {
            get
            {
                // All decimal figures read null when no entity is attached, so calculations over
                // them must handle null.
                return Entity == null ? default(decimal?) : Entity.Consumption;
            }
            set
            {
                if (Entity != null)
                {
                    // Decimal changing hooks take a nullable value, so a hook may turn an entered
                    // figure into null, and null is then what gets stored.
                    OnConsumptionChanging(ref value);
                    // Decimal equality ignores scale, so storing 1.00 over an existing 1.0 is not
                    // a change: the entity keeps 1.0 and nothing turns dirty.
                    if (!Object.Equals(Entity.Consumption, value))
                    {
                        Entity.Consumption = value;
                        AddConditionalIsDirty();
                        OnConsumptionChanged();

                    }
                    RaisePropertyChanged(() => Consumption);
                }
            }
        }

        /// <summary>
        /// The factor, the raw Consumption and CalculatedConsumption are stored independently;
        /// these setters do not recompute one from the others.
        /// </summary>
        public decimal? ConsumptionDivisionFactor
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.ConsumptionDivisionFactor;
            }
            set
            {
                if (Entity != null)
                {
                    OnConsumptionDivisionFactorChanging(ref value);
                    if (!Object.Equals(Entity.ConsumptionDivisionFactor, value))
                    {
                        Entity.ConsumptionDivisionFactor = value;
                        AddConditionalIsDirty();
                        OnConsumptionDivisionFactorChanged();

                    }
                    RaisePropertyChanged(() => ConsumptionDivisionFactor);
                }
            }
        }

        public decimal? CalculatedConsumption
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.CalculatedConsumption;
            }
            set
            {
                if (Entity != null)
                {
                    OnCalculatedConsumptionChanging(ref value);
                    if (!Object.Equals(Entity.CalculatedConsumption, value))
                    {
                        Entity.CalculatedConsumption = value;
                        AddConditionalIsDirty();
                        OnCalculatedConsumptionChanged();

                    }
                    RaisePropertyChanged(() => CalculatedConsumption);
                }
            }
        }

        /// <summary>
        /// Percentage is held only in the view model, not in the entity, so it is neither saved nor
        /// marks the wrapper dirty.
        /// </summary>
        private decimal? _percentage;
        /// <summary>
        /// Set notifies only when the value differs, so writing the same percentage twice raises
        /// nothing.
        /// </summary>
        public decimal? Percentage
        {
            get
            {
                return _percentage;
            }
            set
            {
                Set(() => Percentage, ref _percentage, value);
            }
        }

        public decimal? ExpectedConsumption
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.ExpectedConsumption;
            }
            set
            {
                if (Entity != null)
                {
                    OnExpectedConsumptionChanging(ref value);
                    if (!Object.Equals(Entity.ExpectedConsumption, value))
                    {
                        Entity.ExpectedConsumption = value;
                        AddConditionalIsDirty();
                        OnExpectedConsumptionChanged();
                    }
                    RaisePropertyChanged(() => ExpectedConsumption);
                }
            }
        }

        /// <summary>
        /// Fuel remaining on board, the numerator of the ROB percentage computed against
        /// FuelCapacity.
        /// </summary>
        public decimal? FuelROB
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.FuelROB;
            }
            set
            {
                if (Entity != null)
                {
                    OnFuelROBChanging(ref value);
                    if (!Object.Equals(Entity.FuelROB, value))
                    {
                        Entity.FuelROB = value;
                        AddConditionalIsDirty();
                        OnFuelROBChanged();
                       
                    }
                    RaisePropertyChanged(() => FuelROB);
                }
            }
        }

        /// <summary>
        /// The denominator of the ROB percentage; a null or zero capacity means no percentage is
        /// computed.
        /// </summary>
        public decimal? FuelCapacity
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.FuelCapacity;
            }
            set
            {
                if (Entity != null)
                {
                    OnFuelCapacityChanging(ref value);
                    if (!Object.Equals(Entity.FuelCapacity, value))
                    {
                        Entity.FuelCapacity = value;
                        AddConditionalIsDirty();
                        OnFuelCapacityChanged();
                    }
                    RaisePropertyChanged(() => FuelCapacity);
                }
            }
        }

        /// <summary>
        /// Returns the FuelDisplayName of the fuel(Shortened).
        /// For ex; VLSFO (mt) -> VLSFO
        /// </summary>
        public string FuelDisplayName
        {
            get
            {
                // Throws when FuelTypeName is null, including when no entity is attached. Only the
                // exact text "(mt)" is removed and the space before it stays, so "VLSFO (mt)"
                // gives "VLSFO ".
                var fueldisplayname = this.FuelTypeName.Replace("(mt)", "");
                return fueldisplayname;
            }
        }

        /// <summary>
        /// Starts at zero, which SetSortOrderKPI maps to MGO, so an instance whose order was never
        /// set gets MGO.
        /// </summary>
        private int _sortOrder;
        public int SortOrder
        {
            get
            {
                return _sortOrder;
            }
            set
            {
                Set(() => SortOrder, ref _sortOrder, value);
            }
        }

        private KPI _sortOrderKPI;
        /// <summary>
        /// Changing SortOrder does not update this value; SetSortOrderKPI must be called again to
        /// bring the two back in line.
        /// </summary>
        public KPI SortOrderKPI
        {
            get
            {
                return _sortOrderKPI;
            }
            set
            {
                Set(() => SortOrderKPI, ref _sortOrderKPI, value);
            }
        }

        /// <summary>
        /// A plain flag on the view model: it is not written to the entity and does not mark the
        /// wrapper dirty.
        /// </summary>
        private bool _hasVoyageOrders;
        public bool HasVoyageOrders
        {
            get
            {
                return _hasVoyageOrders;
            }
            set
            {
                Set(() => HasVoyageOrders, ref _hasVoyageOrders, value);
            }
        }

        /// <summary>
        /// Several spaces give several breaks: "Very Low (mt)" becomes "Very Low " and then
        /// "Very\nLow\n".
        /// </summary>
        public string FuelNameNewLine
        {
            get
            {
                // Every space becomes a line break for narrow headers; the trailing space left by
                // FuelDisplayName also becomes a line break, so "VLSFO " gives "VLSFO\n".
                var fueldisplaynamenewline = this.FuelDisplayName.Replace(" ", "\n");
                return fueldisplaynamenewline;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// This method calculate the percentage of ROB based on the FuelCapacity
        /// </summary>
        private void CalculateROBPercentage()
        {
            // Turns the ratio into a percentage: 250 on board of a 1000 capacity gives 0.25 * 100
            // = 25.
            var multiply = 100;
            // The fuel oil ROB entry is skipped and keeps its previous Percentage.
            if (this.FuelTypeId != EvraToDataServicesShared.Enumerations.EnumsHelper.GetKeyValue(EvraToDataServicesShared.Enumerations.VoyageReporting.FuelType.FuelOilROB))
            {
                // Remains null unless both the capacity check and the ROB check pass, and
                // Percentage is written only in that case.
                decimal? _calculatedValue = null;
                // A null or zero capacity leaves Percentage unchanged rather than dividing by
                // zero.
                if (this.FuelCapacity != null && this.FuelCapacity != 0)
                {
                    // Decimal division with lifted nullables; no clamping is applied, so 1200 on
                    // board of a 1000 capacity gives 1.2 and later a percentage of 120.
                    var divided = this.FuelROB / this.FuelCapacity;
                    // The quotient is null when FuelROB is null, so a missing ROB also leaves
                    // Percentage unchanged.
                    if (divided != null)
                    {
                        // No rounding is applied, so 1 on board of a 3 capacity gives a long
                        // repeating fraction close to 33.33.
                        _calculatedValue = divided * multiply;
                        // Goes through the Percentage setter so bound views are notified, but only
                        // when the new figure differs from the old one.
                        this.Percentage = _calculatedValue;
                    }
                }
            }
        }

        /// <summary>
        /// SortOrder must be set before this is called. Orders 1 to 3 map to fixed KPIs and any
        /// other value, including zero, falls back to MGO.
        /// </summary>
        public void SetSortOrderKPI()
        {
            // Reads the SortOrder property, so the KPI follows the value present at the moment of
            // the call.
            switch (this.SortOrder)
            {
                case 1:
                    // Order 1 maps to MEHFO.
                    this.SortOrderKPI = KPI.MEHFO;
                    break;
                case 2:
                    // Order 2 maps to MCROs.
                    this.SortOrderKPI = KPI.MCROs;
                    break;
                case 3:
                    // Order 3 maps to AEHFO.
                    this.SortOrderKPI = KPI.AEHFO;
                    break;
                default:
                    // Every other order, including negative numbers, maps to MGO.
                    this.SortOrderKPI = KPI.MGO;
                    break;
            }
        }
        #endregion
        /// <summary>
        /// Each hook is a partial method; where no other part of the class implements it, its calls
        /// do nothing and the ref value reaches the entity as the caller passed it.
        /// </summary>
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnPlaIdChanging(ref string value);
        partial void OnPlaIdChanged();
        partial void OnPsfIdChanging(ref string value);
        partial void OnPsfIdChanged();
        partial void OnSpaIdChanging(ref string value);
        partial void OnSpaIdChanged();
        partial void OnPosIdChanging(ref string value);
        partial void OnPosIdChanged();
        /// <summary>
        /// A FuelTypeId hook could react to a changed fuel type; the fuel oil ROB entry is
        /// recognised by this id in the percentage calculation.
        /// </summary>
        partial void OnFuelTypeIdChanging(ref string value);
        partial void OnFuelTypeIdChanged();
        partial void OnFuelTypeNameChanging(ref string value);
        partial void OnFuelTypeNameChanged();
        partial void OnConsumptionChanging(ref decimal? value);
        partial void OnConsumptionChanged();
        partial void OnConsumptionDivisionFactorChanging(ref decimal? value);
        partial void OnConsumptionDivisionFactorChanged();
        partial void OnCalculatedConsumptionChanging(ref decimal? value);
        partial void OnCalculatedConsumptionChanged();
        partial void OnExpectedConsumptionChanging(ref decimal? value);
        partial void OnExpectedConsumptionChanged();
        /// <summary>
        /// Hooks for FuelROB and FuelCapacity are where a change to either figure could trigger a
        /// new percentage, since the setters do not do so themselves.
        /// </summary>
        partial void OnFuelROBChanging(ref decimal? value);
        partial void OnFuelROBChanged();
        partial void OnFuelCapacityChanging(ref decimal? value);
        partial void OnFuelCapacityChanged();
    }
}
