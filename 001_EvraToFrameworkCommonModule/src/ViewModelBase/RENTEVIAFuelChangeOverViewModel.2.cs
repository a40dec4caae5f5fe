using System;
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This wraps one RENTEVIAFuelChangeOver for binding. Entity-backed properties read and write
    /// through to Entity and mark the record dirty only on a real change. Field-backed properties
    /// at the top only notify the screen.
    /// </summary>
    public class RENTEVIAFuelChangeOverViewModel : BaseEntityWrapper<RENTEVIAFuelChangeOver>
    {

        #region Properties

        /// <summary>
        /// The six step-visibility flags start false, so every step of the switch-over is hidden
        /// until something sets them. They live only on this view model. MVVM Light's Set raises
        /// PropertyChanged only when the value differs, and never touches Entity or the dirty
        /// state.
        /// </summary>
        private bool _isStartChangeOverVisible = false;
        public bool IsStartChangeOverVisible
        {
            get { return _isStartChangeOverVisible; }
            set { Set(() => IsStartChangeOverVisible, ref  _isStartChangeOverVisible, value); }
        }

        private bool _isCompleteFuelChangeOverVisible = false;
        public bool IsCompleteFuelChangeOverVisible
        {
            get { return _isCompleteFuelChangeOverVisible; }
            set { Set(() => IsCompleteFuelChangeOverVisible, ref  _isCompleteFuelChangeOverVisible, value); }
        }

        private bool _isRENTEVIAEntryVisible = false;
        public bool IsRENTEVIAEntryVisible
        {
            get { return _isRENTEVIAEntryVisible; }
            set { Set(() => IsRENTEVIAEntryVisible, ref  _isRENTEVIAEntryVisible, value); }
        }

        private bool _isRENTEVIAExitVisible = false;
        public bool IsRENTEVIAExitVisible
        {
            get { return _isRENTEVIAExitVisible; }
            set { Set(() => IsRENTEVIAExitVisible, ref  _isRENTEVIAExitVisible, value); }
        }

        private bool _isExitChangeOverVisible = false;
        public bool IsExitChangeOverVisible
        {
            get { return _isExitChangeOverVisible; }
            set { Set(() => IsExitChangeOverVisible, ref  _isExitChangeOverVisible, value); }
        }

        private bool _isCompleteChangeOverVisible = false;
        public bool IsCompleteChangeOverVisible
        {
            get { return _isCompleteChangeOverVisible; }
            set { Set(() => IsCompleteChangeOverVisible, ref  _isCompleteChangeOverVisible, value); }
        }

        /// <summary>
        /// These tank percentages are view-only fields that this class never copies to Entity, and
        /// editing them does not mark the record dirty. Null means nothing entered, and no range is
        /// enforced here.
        /// </summary>
        private decimal? _tankHSFOPercent;
        public decimal? TankHSFOPercent
        {
            get { return _tankHSFOPercent; }
            set { Set(() => TankHSFOPercent, ref  _tankHSFOPercent, value); }
        }

        private decimal? _tankLSFOPercent;
        public decimal? TankLSFOPercent
        {
            get { return _tankLSFOPercent; }
            set { Set(() => TankLSFOPercent, ref  _tankLSFOPercent, value); }
        }

        /// <summary>
        /// Generator and boiler start dates and positions are held only on the view model, apart
        /// from the single latitude/longitude set stored on the entity. Like the other field-backed
        /// properties, they notify the view but do not mark the record dirty.
        /// </summary>
        private DateTime? _generatorStartDate;
        public DateTime? GeneratorStartDate
        {
            get { return _generatorStartDate; }
            set { Set(() => GeneratorStartDate, ref  _generatorStartDate, value); }
        }

        private decimal? _generatorLongitudeDegree;
        public decimal? GeneratorLongitudeDegree
        {
            get { return _generatorLongitudeDegree; }
            set { Set(() => GeneratorLongitudeDegree, ref  _generatorLongitudeDegree, value); }
        }

        private decimal? _generatorLongitudeMinute;
        public decimal? GeneratorLongitudeMinute
        {
            get { return _generatorLongitudeMinute; }
            set { Set(() => GeneratorLongitudeMinute, ref  _generatorLongitudeMinute, value); }
        }

        /// <summary>
        /// Indicator strings are stored as given, with no check on their content.
        /// </summary>
        private string _generatorLongitudeIndicator;
        public string GeneratorLongitudeIndicator
        {
            get { return _generatorLongitudeIndicator; }
            set { Set(() => GeneratorLongitudeIndicator, ref  _generatorLongitudeIndicator, value); }
        }

        private DateTime? _boilerStartDate;
        public DateTime? BoilerStartDate
        {
            get { return _boilerStartDate; }
            set { Set(() => BoilerStartDate, ref  _boilerStartDate, value); }
        }

        private decimal? _boilerLongitudeDegree;
        public decimal? BoilerLongitudeDegree
        {
            get { return _boilerLongitudeDegree; }
            set { Set(() => BoilerLongitudeDegree, ref  _boilerLongitudeDegree, value); }
        }

        private decimal? _boilerLongitudeMinute;
        public decimal? BoilerLongitudeMinute
        {
            get { return _boilerLongitudeMinute; }
            set { Set(() => BoilerLongitudeMinute, ref  _boilerLongitudeMinute, value); }
        }

        private string _boilerLongitudeIndicator;
        public string BoilerLongitudeIndicator
        {
            get { return _boilerLongitudeIndicator; }
            set { Set(() => BoilerLongitudeIndicator, ref  _boilerLongitudeIndicator, value); }
        }

        private decimal? _generatorLatitudeDegree;
        public decimal? GeneratorLatitudeDegree
        {
            get { return _generatorLatitudeDegree; }
            set { Set(() => GeneratorLatitudeDegree, ref  _generatorLatitudeDegree, value); }
        }

        private decimal? _generatorLatitudeMinute;
        public decimal? GeneratorLatitudeMinute
        {
            get { return _generatorLatitudeMinute; }
            set { Set(() => GeneratorLatitudeMinute, ref  _generatorLatitudeMinute, value); }
        }

        private string _generatorLatitudeIndicator;
        public string GeneratorLatitudeIndicator
        {
            get { return _generatorLatitudeIndicator; }
            set { Set(() => GeneratorLatitudeIndicator, ref  _generatorLatitudeIndicator, value); }
        }

        private decimal? _boilerLatitudeDegree;
        public decimal? BoilerLatitudeDegree
        {
            get { return _boilerLatitudeDegree; }
            set { Set(() => BoilerLatitudeDegree, ref  _boilerLatitudeDegree, value); }
        }

        private decimal? _boilerLatitudeMinute;
        public decimal? BoilerLatitudeMinute
        {
            get { return _boilerLatitudeMinute; }
            set { Set(() => BoilerLatitudeMinute, ref  _boilerLatitudeMinute, value); }
        }

        private string _boilerLatitudeIndicator;
        public string BoilerLatitudeIndicator
        {
            get { return _boilerLatitudeIndicator; }
            set { Set(() => BoilerLatitudeIndicator, ref  _boilerLatitudeIndicator, value); }
        }

        /// <summary>
        /// Every entity-backed property below follows this pattern. With no Entity, the getter
        /// returns null, zero or a default, and the setter does nothing and raises no notification,
        /// so a value bound before an entity is present is lost.
        /// </summary>
        public string RENTEVIADetailId
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.RENTEVIADetailId;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    // Object.Equals stops an unchanged write, such as a binding pushing back the
                    // same value, from marking the record dirty. For strings the comparison is
                    // ordinal and case-sensitive, and null and an empty string count as different
                    // values.
                    if (!Object.Equals(Entity.RENTEVIADetailId, value))
                    {
                        Entity.RENTEVIADetailId = value;
                        AddConditionalIsDirty();
                    }

                    // This notification is raised even when the value did not change. Only the
                    // dirty mark depends on the comparison above.
                    RaisePropertyChanged(() => RENTEVIADetailId);
                }
            }
        }

        public string GrdIdFromTank
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.GrdIdFromTank;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GrdIdFromTank, value))
                    {
                        Entity.GrdIdFromTank = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GrdIdFromTank);
                }
            }
        }

        public string GrdIdToTank
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.GrdIdToTank;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GrdIdToTank, value))
                    {
                        Entity.GrdIdToTank = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GrdIdToTank);
                }
            }
        }

        public string TankDetailId
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.TankDetailId;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TankDetailId, value))
                    {
                        Entity.TankDetailId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TankDetailId);
                }
            }
        }

        public string TankStageId
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.TankStageId;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TankStageId, value))
                    {
                        Entity.TankStageId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TankStageId);
                }
            }
        }

        /// <summary>
        /// This returns zero with no Entity, the same as a real zero quantity. Negative values are
        /// not rejected here.
        /// </summary>
        public decimal FromQuantity
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.FromQuantity;
                }

                return decimal.Zero;
            }

            set
            {
                if (Entity != null)
                {
                    // Boxed decimals compare by numeric value. Entering 1.50 over a stored 1.5 is
                    // treated as unchanged, so nothing is written, the record stays clean, and the
                    // entity keeps 1.5.
                    if (!Object.Equals(Entity.FromQuantity, value))
                    {
                        Entity.FromQuantity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FromQuantity);
                }
            }
        }

        /// <summary>
        /// The same zero default and the same numeric comparison apply as for FromQuantity.
        /// </summary>
        public decimal ToQuantity
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.ToQuantity;
                }

                return decimal.Zero;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ToQuantity, value))
                    {
                        Entity.ToQuantity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ToQuantity);
                }
            }
        }

        public string LatitudeLongitudeId
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.LatitudeLongitudeId;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LatitudeLongitudeId, value))
                    {
                        Entity.LatitudeLongitudeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LatitudeLongitudeId);
                }
            }
        }

        public string LatLongStageId
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.LatLongStageId;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LatLongStageId, value))
                    {
                        Entity.LatLongStageId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LatLongStageId);
                }
            }
        }

        public string EquipmentTypeId
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.EquipmentTypeId;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EquipmentTypeId, value))
                    {
                        Entity.EquipmentTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EquipmentTypeId);
                }
            }
        }

        /// <summary>
        /// Without an Entity this reads as default(DateTime), the first day of year 1, rather than
        /// null, because the property is not nullable.
        /// </summary>
        public DateTime StartDate
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.StartDate;
                }

                return default(DateTime);
            }

            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only. A value that differs only in Kind,
                    // local versus UTC, counts as unchanged, is not written, and leaves the stored
                    // Kind as it was.
                    if (!Object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        /// <summary>
        /// The same default as StartDate applies when there is no Entity. The two dates are set
        /// independently of each other.
        /// </summary>
        public DateTime EndDate
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.EndDate;
                }

                return default(DateTime);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        /// <summary>
        /// Zero comes back both when there is no Entity and for a real value of zero, so this value
        /// alone cannot tell the two apart.
        /// </summary>
        public decimal LatitudeDegree
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.LatitudeDegree;
                }

                return decimal.Zero;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LatitudeDegree, value))
                    {
                        Entity.LatitudeDegree = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LatitudeDegree);
                }
            }
        }

        public decimal LatitudeMinute
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.LatitudeMinute;
                }

                return decimal.Zero;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LatitudeMinute, value))
                    {
                        Entity.LatitudeMinute = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LatitudeMinute);
                }
            }
        }

        public string LatitudeIndicator
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.LatitudeIndicator;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LatitudeIndicator, value))
                    {
                        Entity.LatitudeIndicator = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LatitudeIndicator);
                }
            }
        }

        /// <summary>
        /// As with LatitudeDegree, a zero here may mean no Entity rather than a recorded position.
        /// </summary>
        public decimal LongitudeDegree
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.LongitudeDegree;
                }

                return decimal.Zero;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LongitudeDegree, value))
                    {
                        Entity.LongitudeDegree = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LongitudeDegree);
                }
            }
        }

        public decimal LongitudeMinute
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.LongitudeMinute;
                }

                return decimal.Zero;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LongitudeMinute, value))
                    {
                        Entity.LongitudeMinute = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LongitudeMinute);
                }
            }
        }

        /// <summary>
        /// This is the indicator paired with LongitudeDegree and LongitudeMinute, named as the
        /// entity names it.
        /// </summary>
        public string LogitudeIndicator
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.LogitudeIndicator;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LogitudeIndicator, value))
                    {
                        Entity.LogitudeIndicator = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LogitudeIndicator);
                }
            }
        }

        public string EquipmentDetailId
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.EquipmentDetailId;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EquipmentDetailId, value))
                    {
                        Entity.EquipmentDetailId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EquipmentDetailId);
                }
            }
        }

        /// <summary>
        /// This reads false with no Entity, the same as an explicit "not required".
        /// </summary>
        public Boolean AnotherChangeOverRequired
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.AnotherChangeOverRequired;
                }

                return false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AnotherChangeOverRequired, value))
                    {
                        Entity.AnotherChangeOverRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AnotherChangeOverRequired);
                }
            }
        }

        /// <summary>
        /// The remark is kept whatever AnotherChangeOverRequired holds. Nothing here clears it when
        /// the flag turns false.
        /// </summary>
        public string AnotherChangeOverRemark
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.AnotherChangeOverRemark;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AnotherChangeOverRemark, value))
                    {
                        Entity.AnotherChangeOverRemark = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AnotherChangeOverRemark);
                }
            }
        }

        public string GrdFromCategory
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.GrdFromCategory;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GrdFromCategory, value))
                    {
                        Entity.GrdFromCategory = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GrdFromCategory);
                }
            }
        }

        public string GrdToCategory
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.GrdToCategory;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GrdToCategory, value))
                    {
                        Entity.GrdToCategory = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GrdToCategory);
                }
            }
        }

        /// <summary>
        /// This property has three states. Null also comes back when there is no Entity, so null
        /// alone does not show that the value was left unset.
        /// </summary>
        public Boolean? IsFromChangeOverHour
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.IsFromChangeOverHour;
                }

                return default(Boolean?);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsFromChangeOverHour, value))
                    {
                        Entity.IsFromChangeOverHour = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsFromChangeOverHour);
                }
            }
        }

        public string RenteviaRegionId
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.RenteviaRegionId;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RenteviaRegionId, value))
                    {
                        Entity.RenteviaRegionId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RenteviaRegionId);
                }
            }
        }

        /// <summary>
        /// Null means no sulphur content recorded. Object.Equals treats two nulls as equal, so
        /// clearing an already empty field does not mark the record dirty.
        /// </summary>
        public decimal? HSFOSulphurContent
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.HSFOSulphurContent;
                }

                return default(Decimal?);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HSFOSulphurContent, value))
                    {
                        Entity.HSFOSulphurContent = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HSFOSulphurContent);
                }
            }
        }

        /// <summary>
        /// The same null handling applies as for HSFOSulphurContent. No relation between the two
        /// contents is enforced here.
        /// </summary>
        public decimal? LSFOSulphurContent
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.LSFOSulphurContent;
                }

                return default(Decimal?);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LSFOSulphurContent, value))
                    {
                        Entity.LSFOSulphurContent = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LSFOSulphurContent);
                }
            }
        }

        public string GrdFromType
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.GrdFromType;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GrdFromType, value))
                    {
                        Entity.GrdFromType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GrdFromType);
                }
            }
        }

        public string GrdToType
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.GrdToType;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GrdToType, value))
                    {
                        Entity.GrdToType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GrdToType);
                }
            }
        }

        public String GrdToSpecification
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.GrdToSpecification;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GrdToSpecification, value))
                    {
                        Entity.GrdToSpecification = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GrdToSpecification);
                }
            }
        }

        public string GrdFromSpecification
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.GrdFromSpecification;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GrdFromSpecification, value))
                    {
                        Entity.GrdFromSpecification = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GrdFromSpecification);
                }
            }
        }

        public string EdlVoyageNo
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.EdlVoyageNo;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EdlVoyageNo, value))
                    {
                        Entity.EdlVoyageNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EdlVoyageNo);
                }
            }
        }

        #endregion

        /// <summary>
        /// This wraps an existing entity and passes true for isStartMarkingDirty. Use the
        /// three-argument overload to pass false.
        /// </summary>
        public RENTEVIAFuelChangeOverViewModel(RENTEVIAFuelChangeOver entity, INavigationContext context) : 
            this(entity, context, true)
        {
        }

        /// <summary>
        /// This is the existing-entity path. It passes false as the third base argument, where the
        /// new-entity path passes true, and passes the caller's isStartMarkingDirty through.
        /// </summary>
        public RENTEVIAFuelChangeOverViewModel(RENTEVIAFuelChangeOver entity, INavigationContext context, Boolean isStartMarkingDirty) : 
            base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// For a new record this defaults isStartMarkingDirty to true.
        /// </summary>
        public RENTEVIAFuelChangeOverViewModel(INavigationContext context) : 
            this(context, true)
        {
        }

        /// <summary>
        /// This supplies a new RENTEVIAFuelChangeOver instead of taking one from the caller, and passes
        /// true as the third base argument.
        /// </summary>
        public RENTEVIAFuelChangeOverViewModel(INavigationContext context, Boolean isStartMarkingDirty) : 
            base(new RENTEVIAFuelChangeOver(), context, true, isStartMarkingDirty, true)
        {
        }  

        /// <summary>
        /// This calls the parameterless base constructor with no entity or context. While Entity is
        /// null, every entity-backed property reads its default and ignores writes.
        /// </summary>
        public RENTEVIAFuelChangeOverViewModel() : base()
        {
        }
    }
}
