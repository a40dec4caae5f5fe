/*
 * Wraps a PosFuelCorrectionAttributeDetail entity so a view can bind to it and edit it. Most
 * properties pass reads and writes straight through to Entity. A write runs a Changing hook, then
 * stores the value, marks the wrapper dirty and runs a Changed hook only when the value really
 * differs, and always raises a change notification. ContainerCountChecked switches the record
 * between container-count mode and meter-reading mode. Switching clears the other mode's fields on
 * the entity and rebuilds the validation rules. Changes to readings and container counts call the
 * CalculationAction callback, and changes to readings also recompute the consumption amount for
 * kWh-meter units. Two rule sets are available, from CreateContainerValidations and
 * CreateTankerValidations, and each one clears the rules already registered before adding its own.
 */
using System;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using static EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting.Enumeration;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using ConsumptionTypeEnum = EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting.Enumeration.ConsumptionType;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
    public partial class PosFuelCorrectionAttributeDetailViewModel : BaseEntityWrapper<PosFuelCorrectionAttributeDetail>
    {
        /// <summary>
        /// Callback supplied by the owner and invoked after readings, container counts, the
        /// container mode or the reefer checkbox change. When it is null, recalculation is skipped
        /// without error.
        /// </summary>
        public Action CalculationAction;

        #region Private variable
        /// <summary>
        /// Remembered by CreateContainerValidations so that OnContainerCountCheckedChanged can
        /// rebuild the rules in the same sea-passage mode. It is also exposed through
        /// IsFromSeaPassage.
        /// </summary>
        private bool _isFromSeaPassage;
        private bool _isReeferContainerChecked;
        private bool _isReadingsChecked;
        /// <summary>
        /// Reset to 0 by OnInitialised. Otherwise it is plain view state that is not stored on the
        /// entity.
        /// </summary>
        private int _serialNumber;
        /// <summary>
        /// Document collection bound by the view. It is kept beside the entity and not written into
        /// it.
        /// </summary>
        private DocumentDetailCollectionViewModel _items;
        #endregion

        #region Public Properties
        /// <summary>
        /// Multiplier used by GetConsumptionValue to turn kWh-meter readings into a consumption
        /// amount. It is a public mutable field, so callers may replace the default of 200 before
        /// readings change.
        /// </summary>
        public decimal SFOCValue = 200;
        public bool IsReeferContainerChecked
        {
            // Plain view state, not stored on the entity. Only the setter has side effects.
            get => _isReeferContainerChecked;
            set
            {
                // Call Set<T> with a lambda for the property name.
                if (Set(() => IsReeferContainerChecked, ref _isReeferContainerChecked, value))
                {
                    // Runs only when Set reports a real change. Copying the value into
                    // ContainerCountChecked can run the full mode switch: clearing fields,
                    // callback and rules rebuild. In that case CalculationAction is invoked twice
                    // for one click, once inside OnContainerCountCheckedChanged and once on the
                    // next line.
                    ContainerCountChecked = value;
                    this.CalculationAction?.Invoke();
                }
            }
        }

        public bool IsReadingsChecked
        {
            // Plain view state. Unlike the reefer checkbox, changing it starts no mode switch or
            // recalculation.
            get => _isReadingsChecked;
            set => Set(() => IsReadingsChecked, ref _isReadingsChecked, value);
        }

        /// <summary>
        /// Sets and gets the AttachmentCount which is mapped to database column AttachmentCount.
        /// </summary>
        public new int AttachmentCount
        {
            // Returns 0 when no entity is wrapped, so bindings never see null.
            get => this.Entity?.AttachmentCount ?? 0;
            set
            {
                // With no Entity, the write is dropped silently and no notification is raised.
                // Every entity-backed property below follows this rule.
                if (this.Entity != null)
                {
                    // The Changing hook receives the incoming value by ref and may replace it
                    // before the comparison.
                    this.OnAttachmentCountChanging(ref value);
                    // Equals(object, object) compares boxed values by value. Writing the same
                    // number again therefore neither dirties the wrapper nor runs the Changed
                    // hook.
                    if (!Equals(this.Entity.AttachmentCount, value))
                    {
                        this.Entity.AttachmentCount = value;
                        // Only a real change marks the wrapper dirty, so setting a value it
                        // already holds leaves the dirty state alone.
                        this.AddConditionalIsDirty();
                        this.OnAttachmentCountChanged();
                    }

                    // Raised even when the value was unchanged, so a binding refreshes to whatever
                    // the Changing hook left in place.
                    this.RaisePropertyChanged(() => this.AttachmentCount);
                }
            }
        }

        public int SerialNumber
        {
            get => _serialNumber;
            set => Set(() => SerialNumber, ref _serialNumber, value);
        }

        public DocumentDetailCollectionViewModel Items
        {
            // The view is notified through Set only when a different collection instance is
            // assigned.
            get => _items;
            set => Set(() => Items, ref _items, value);
        }

        private bool _isConsumptionReadOnly;
        /// <summary>
        /// Set by GetConsumptionValue: true while the unit is a kWh meter and NumericValue is
        /// derived, false otherwise.
        /// </summary>
        public bool IsConsumptionReadOnly
        {
            get => _isConsumptionReadOnly;
            set => Set(() => IsConsumptionReadOnly, ref _isConsumptionReadOnly, value);
        }

        private string _consumptionType;
        /// <summary>
        /// Local string compared against the container consumption key in
        /// OnPlkIdContainerConsumptionTypeChanged. It must already hold the right key before
        /// PlkIdContainerConsumptionType changes, or the mode is derived from a stale value.
        /// </summary>
        public string ConsumptionType
        {
            get => _consumptionType;
            set => Set(() => ConsumptionType, ref _consumptionType, value);
        }

        private VoyageListParameter _parameter;
        /// <summary>
        /// Supplies the date bounds and ice-event window used by the StartDate and EndDate rules in
        /// CreateTankerValidations. When it is null, only the blank and ordering checks apply.
        /// </summary>
        public VoyageListParameter Parameter
        {
            get => _parameter;
            set => Set(() => Parameter, ref _parameter, value);
        }


        /// <summary>
        /// Sets and gets the FcaId which is mapped to database column FcaId.
        /// </summary>
        public new string FcaId
        {
            // Null when no entity is wrapped. The string-valued pass-throughs below behave the
            // same way.
            get => this.Entity?.FcaId;
            set
            {
                if (this.Entity != null)
                {
                    this.OnFcaIdChanging(ref value);
                    if (!Equals(this.Entity.FcaId, value))
                    {
                        this.Entity.FcaId = value;
                        this.AddConditionalIsDirty();
                        this.OnFcaIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.FcaId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FcdId which is mapped to database column FcdId.
        /// </summary>
        public new string FcdId
        {
            get => this.Entity?.FcdId;
            set
            {
                if (this.Entity != null)
                {
                    this.OnFcdIdChanging(ref value);
                    if (!Equals(this.Entity.FcdId, value))
                    {
                        this.Entity.FcdId = value;
                        this.AddConditionalIsDirty();
                        this.OnFcdIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.FcdId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the PlkIdFuelCorrectionTypeAttribute which is mapped to database column PlkIdFuelCorrectionTypeAttribute.
        /// </summary>
        public new string PlkIdFuelCorrectionTypeAttribute
        {
            get => this.Entity?.PlkIdFuelCorrectionTypeAttribute;
            set
            {
                if (this.Entity != null)
                {
                    this.OnPlkIdFuelCorrectionTypeAttributeChanging(ref value);
                    if (!Equals(this.Entity.PlkIdFuelCorrectionTypeAttribute, value))
                    {
                        this.Entity.PlkIdFuelCorrectionTypeAttribute = value;
                        this.AddConditionalIsDirty();
                        this.OnPlkIdFuelCorrectionTypeAttributeChanged();
                    }

                    this.RaisePropertyChanged(() => this.PlkIdFuelCorrectionTypeAttribute);
                }
            }
        }

        /// <summary>
        /// Sets and gets the TextValue which is mapped to database column TextValue.
        /// </summary>
        public new string TextValue
        {
            get => this.Entity?.TextValue;
            set
            {
                if (this.Entity != null)
                {
                    this.OnTextValueChanging(ref value);
                    if (!Equals(this.Entity.TextValue, value))
                    {
                        this.Entity.TextValue = value;
                        this.AddConditionalIsDirty();
                        this.OnTextValueChanged();
                    }

                    this.RaisePropertyChanged(() => this.TextValue);
                }
            }
        }

        /// <summary>
        /// Sets and gets the NumericValue which is mapped to database column NumericValue.
        /// </summary>
        public new decimal? NumericValue
        {
            // Written by GetConsumptionValue for kWh meters. Also checked for blank and negative
            // values by both rule sets.
            get => this.Entity?.NumericValue;
            set
            {
                if (this.Entity != null)
                {
                    this.OnNumericValueChanging(ref value);
                    if (!Equals(this.Entity.NumericValue, value))
                    {
                        this.Entity.NumericValue = value;
                        this.AddConditionalIsDirty();
                        this.OnNumericValueChanged();
                    }

                    this.RaisePropertyChanged(() => this.NumericValue);
                }
            }
        }

        /// <summary>
        /// Sets and gets the BooleanValue which is mapped to database column BooleanValue.
        /// </summary>
        public new bool? BooleanValue
        {
            // Nullable, so it distinguishes unset (null) from an explicit false.
            get => this.Entity?.BooleanValue;
            set
            {
                if (this.Entity != null)
                {
                    this.OnBooleanValueChanging(ref value);
                    if (!Equals(this.Entity.BooleanValue, value))
                    {
                        this.Entity.BooleanValue = value;
                        this.AddConditionalIsDirty();
                        this.OnBooleanValueChanged();
                    }

                    this.RaisePropertyChanged(() => this.BooleanValue);
                }
            }
        }

        /// <summary>
        /// Sets and gets the DateValue which is mapped to database column DateValue.
        /// </summary>
        public new DateTime? DateValue
        {
            get => this.Entity?.DateValue;
            set
            {
                if (this.Entity != null)
                {
                    this.OnDateValueChanging(ref value);
                    if (!Equals(this.Entity.DateValue, value))
                    {
                        this.Entity.DateValue = value;
                        this.AddConditionalIsDirty();
                        this.OnDateValueChanged();
                    }

                    this.RaisePropertyChanged(() => this.DateValue);
                }
            }
        }

        /// <summary>
        /// Sets and gets the IsDeleted which is mapped to database column IsDeleted.
        /// </summary>
        public new bool IsDeleted
        {
            // Reads as false when no entity is wrapped.
            get => this.Entity?.IsDeleted ?? false;
            set
            {
                if (this.Entity != null)
                {
                    this.OnIsDeletedChanging(ref value);
                    if (!Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                        this.OnIsDeletedChanged();
                    }

                    this.RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        /// <summary>
        /// Sets and gets the PlkIdFuelType which is mapped to database column PlkIdFuelType.
        /// </summary>
        public new string PlkIdFuelType
        {
            get => this.Entity?.PlkIdFuelType;
            set
            {
                if (this.Entity != null)
                {
                    this.OnPlkIdFuelTypeChanging(ref value);
                    if (!Equals(this.Entity.PlkIdFuelType, value))
                    {
                        this.Entity.PlkIdFuelType = value;
                        this.AddConditionalIsDirty();
                        this.OnPlkIdFuelTypeChanged();
                    }

                    this.RaisePropertyChanged(() => this.PlkIdFuelType);
                }
            }
        }

        /// <summary>
        /// Sets and gets the TankCapacity which is mapped to database column TankCapacity.
        /// </summary>
        public new decimal? TankCapacity
        {
            get => this.Entity?.TankCapacity;
            set
            {
                if (this.Entity != null)
                {
                    this.OnTankCapacityChanging(ref value);
                    if (!Equals(this.Entity.TankCapacity, value))
                    {
                        this.Entity.TankCapacity = value;
                        this.AddConditionalIsDirty();
                        this.OnTankCapacityChanged();
                    }

                    this.RaisePropertyChanged(() => this.TankCapacity);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FuelType which is mapped to database column FuelType.
        /// </summary>
        public new string FuelType
        {
            get => this.Entity?.FuelType;
            set
            {
                if (this.Entity != null)
                {
                    this.OnFuelTypeChanging(ref value);
                    if (!Equals(this.Entity.FuelType, value))
                    {
                        this.Entity.FuelType = value;
                        this.AddConditionalIsDirty();
                        this.OnFuelTypeChanged();
                    }

                    this.RaisePropertyChanged(() => this.FuelType);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FcaStartReading which is mapped to database column FcaStartReading.
        /// </summary>
        public new decimal? FcaStartReading
        {
            // Null means no reading entered yet. In that state GetConsumptionValue yields a null
            // consumption.
            get => this.Entity?.FcaStartReading;
            set
            {
                if (this.Entity != null)
                {
                    this.OnFcaStartReadingChanging(ref value);
                    if (!Equals(this.Entity.FcaStartReading, value))
                    {
                        this.Entity.FcaStartReading = value;
                        this.AddConditionalIsDirty();
                        // After storing, OnFcaStartReadingChanged fires the callback and
                        // recomputes the consumption amount.
                        this.OnFcaStartReadingChanged();
                    }

                    this.RaisePropertyChanged(() => this.FcaStartReading);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FcaEndReading which is mapped to database column FcaEndReading.
        /// </summary>
        public new decimal? FcaEndReading
        {
            get => this.Entity?.FcaEndReading;
            set
            {
                if (this.Entity != null)
                {
                    this.OnFcaEndReadingChanging(ref value);
                    if (!Equals(this.Entity.FcaEndReading, value))
                    {
                        this.Entity.FcaEndReading = value;
                        this.AddConditionalIsDirty();
                        // The end reading drives the same callback and recomputation as the start
                        // reading.
                        this.OnFcaEndReadingChanged();
                    }

                    this.RaisePropertyChanged(() => this.FcaEndReading);
                }
            }
        }

        /// <summary>
        /// Sets and gets the UniqueIdenifier which is mapped to database column UniqueIdenifier.
        /// </summary>
        public new Guid UniqueIdenifier
        {
            // Reads as Guid.Empty when no entity is wrapped.
            get => this.Entity?.UniqueIdenifier ?? default(Guid);
            set
            {
                if (this.Entity != null)
                {
                    this.OnUniqueIdenifierChanging(ref value);
                    if (!Equals(this.Entity.UniqueIdenifier, value))
                    {
                        this.Entity.UniqueIdenifier = value;
                        this.AddConditionalIsDirty();
                        this.OnUniqueIdenifierChanged();
                    }

                    this.RaisePropertyChanged(() => this.UniqueIdenifier);
                }
            }
        }

        /// <summary>
        /// Sets and gets the TankId which is mapped to database column TankId.
        /// </summary>
        public new string TankId
        {
            get => this.Entity?.TankId;
            set
            {
                if (this.Entity != null)
                {
                    this.OnTankIdChanging(ref value);
                    if (!Equals(this.Entity.TankId, value))
                    {
                        this.Entity.TankId = value;
                        this.AddConditionalIsDirty();
                        this.OnTankIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.TankId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the GradeId which is mapped to database column GradeId.
        /// </summary>
        public new string GradeId
        {
            get => this.Entity?.GradeId;
            set
            {
                if (this.Entity != null)
                {
                    this.OnGradeIdChanging(ref value);
                    if (!Equals(this.Entity.GradeId, value))
                    {
                        this.Entity.GradeId = value;
                        this.AddConditionalIsDirty();
                        this.OnGradeIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.GradeId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the TankName which is mapped to database column TankName.
        /// </summary>
        public new string TankName
        {
            get => this.Entity?.TankName;
            set
            {
                if (this.Entity != null)
                {
                    this.OnTankNameChanging(ref value);
                    if (!Equals(this.Entity.TankName, value))
                    {
                        this.Entity.TankName = value;
                        this.AddConditionalIsDirty();
                        this.OnTankNameChanged();
                    }

                    this.RaisePropertyChanged(() => this.TankName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the GradeName which is mapped to database column GradeName.
        /// </summary>
        public new string GradeName
        {
            get => this.Entity?.GradeName;
            set
            {
                if (this.Entity != null)
                {
                    this.OnGradeNameChanging(ref value);
                    if (!Equals(this.Entity.GradeName, value))
                    {
                        this.Entity.GradeName = value;
                        this.AddConditionalIsDirty();
                        this.OnGradeNameChanged();
                    }

                    this.RaisePropertyChanged(() => this.GradeName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ArrivalContainerCount which is mapped to database column ArrivalContainerCount.
        /// </summary>
        public new int? ArrivalContainerCount
        {
            get => this.Entity?.ArrivalContainerCount;
            set
            {
                if (this.Entity != null)
                {
                    this.OnArrivalContainerCountChanging(ref value);
                    if (!Equals(this.Entity.ArrivalContainerCount, value))
                    {
                        this.Entity.ArrivalContainerCount = value;
                        this.AddConditionalIsDirty();
                        // Notifies the owner through CalculationAction only. Validation rules are
                        // evaluated by the base class and are not rebuilt here.
                        this.OnArrivalContainerCountChanged();
                    }

                    this.RaisePropertyChanged(() => this.ArrivalContainerCount);
                }
            }
        }

        /// <summary>
        /// Sets and gets the DepartureContainerCount which is mapped to database column DepartureContainerCount.
        /// </summary>
        public new int? DepartureContainerCount
        {
            get => this.Entity?.DepartureContainerCount;
            set
            {
                if (this.Entity != null)
                {
                    this.OnDepartureContainerCountChanging(ref value);
                    if (!Equals(this.Entity.DepartureContainerCount, value))
                    {
                        this.Entity.DepartureContainerCount = value;
                        this.AddConditionalIsDirty();
                        // Same as the arrival count: the callback only, no rule rebuild.
                        this.OnDepartureContainerCountChanged();
                    }

                    this.RaisePropertyChanged(() => this.DepartureContainerCount);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ContainerCountChecked which is mapped to database column ContainerCountChecked.
        /// </summary>
        public new bool? ContainerCountChecked
        {
            // Null until OnInitialised or a caller chooses a mode. True means container-count
            // mode, false means meter-reading mode.
            get => this.Entity?.ContainerCountChecked;
            set
            {
                if (this.Entity != null)
                {
                    this.OnContainerCountCheckedChanging(ref value);
                    if (!Equals(this.Entity.ContainerCountChecked, value))
                    {
                        this.Entity.ContainerCountChecked = value;
                        this.AddConditionalIsDirty();
                        // Runs the mode switch only on a real change, so assigning the current
                        // mode again keeps the entered readings or counts.
                        this.OnContainerCountCheckedChanged();
                    }

                    // OnContainerCountCheckedChanged also raises this notification, so a real
                    // change produces two notifications for this property.
                    this.RaisePropertyChanged(() => this.ContainerCountChecked);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ContainerConsumptionTypeName which is mapped to database column ContainerConsumptionTypeName.
        /// </summary>
        public new string ContainerConsumptionTypeName
        {
            get => this.Entity?.ContainerConsumptionTypeName;
            set
            {
                if (this.Entity != null)
                {
                    // This setter has no Changing or Changed hook, only the dirty marking and the
                    // notification.
                    if (!Equals(this.Entity.ContainerConsumptionTypeName, value))
                    {
                        this.Entity.ContainerConsumptionTypeName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ContainerConsumptionTypeName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the PlkIdContainerConsumptionType which is mapped to database column PlkIdContainerConsumptionType.
        /// </summary>
        public new string PlkIdContainerConsumptionType
        {
            get => this.Entity?.PlkIdContainerConsumptionType;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.PlkIdContainerConsumptionType, value))
                    {
                        this.Entity.PlkIdContainerConsumptionType = value;
                        this.AddConditionalIsDirty();
                        // A change here re-derives ContainerCountChecked from the local
                        // ConsumptionType string, not from the value just stored.
                        this.OnPlkIdContainerConsumptionTypeChanged();
                    }

                    this.RaisePropertyChanged(() => this.PlkIdContainerConsumptionType);
                }
            }
        }

        /// <summary>
        /// Sets and gets the StartDate which is mapped to database column StartDate.
        /// </summary>
        public new DateTime? StartDate
        {
            get => this.Entity?.StartDate;
            set
            {
                if (this.Entity != null)
                {
                    this.OnStartDateChanging(ref value);
                    if (!Equals(this.Entity.StartDate, value))
                    {
                        // Stored as given. The ordering and ice-window rules for it are in
                        // CreateTankerValidations and run only when the base validation evaluates
                        // them.
                        this.Entity.StartDate = value;
                        this.AddConditionalIsDirty();
                        this.OnStartDateChanged();
                    }

                    this.RaisePropertyChanged(() => this.StartDate);
                }
            }
        }

        /// <summary>
        /// Sets and gets the EndDate which is mapped to database column EndDate.
        /// </summary>
        public new DateTime? EndDate
        {
            get => this.Entity?.EndDate;
            set
            {
                if (this.Entity != null)
                {
                    this.OnEndDateChanging(ref value);
                    if (!Equals(this.Entity.EndDate, value))
                    {
                        // The EndDate rule also reads StartDate, so either date can decide whether
                        // this one is valid.
                        this.Entity.EndDate = value;
                        this.AddConditionalIsDirty();
                        this.OnEndDateChanged();
                    }

                    this.RaisePropertyChanged(() => this.EndDate);
                }
            }
        }

        /// <summary>
        /// Sets and gets the Remarks which is mapped to database column Remarks.
        /// </summary>
        public new string Remarks
        {
            get => this.Entity?.Remarks;
            set
            {
                if (this.Entity != null)
                {
                    this.OnRemarksChanging(ref value);
                    if (!Equals(this.Entity.Remarks, value))
                    {
                        // Required only by the tanker rule set, where a whitespace-only value
                        // counts as blank.
                        this.Entity.Remarks = value;
                        this.AddConditionalIsDirty();
                        this.OnRemarksChanged();
                    }

                    this.RaisePropertyChanged(() => this.Remarks);
                }
            }
        }

        /// <summary>
        /// Sets and gets the CdaId which is mapped to database column CdaId.
        /// </summary>
        public new string CdaId
        {
            get => this.Entity?.CdaId;
            set
            {
                if (this.Entity != null)
                {
                    this.OnCdaIdChanging(ref value);
                    if (!Equals(this.Entity.CdaId, value))
                    {
                        this.Entity.CdaId = value;
                        this.AddConditionalIsDirty();
                        this.OnCdaIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.CdaId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the PlkCategoryId which is mapped to database column PlkCategoryId.
        /// </summary>
        public new string PlkCategoryId
        {
            get => this.Entity?.PlkCategoryId;
            set
            {
                if (this.Entity != null)
                {
                    this.OnPlkCategoryIdChanging(ref value);
                    if (!Equals(this.Entity.PlkCategoryId, value))
                    {
                        this.Entity.PlkCategoryId = value;
                        this.AddConditionalIsDirty();
                        this.OnPlkCategoryIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.PlkCategoryId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the PlkTypeId which is mapped to database column PlkTypeId.
        /// </summary>
        public new string PlkTypeId
        {
            get => this.Entity?.PlkTypeId;
            set
            {
                if (this.Entity != null)
                {
                    this.OnPlkTypeIdChanging(ref value);
                    if (!Equals(this.Entity.PlkTypeId, value))
                    {
                        this.Entity.PlkTypeId = value;
                        this.AddConditionalIsDirty();
                        this.OnPlkTypeIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.PlkTypeId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the PlkUnitId which is mapped to database column PlkUnitId.
        /// </summary>
        public new string PlkUnitId
        {
            get => this.Entity?.PlkUnitId;
            set
            {
                if (this.Entity != null)
                {
                    this.OnPlkUnitIdChanging(ref value);
                    if (!Equals(this.Entity.PlkUnitId, value))
                    {
                        this.Entity.PlkUnitId = value;
                        this.AddConditionalIsDirty();
                        this.OnPlkUnitIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.PlkUnitId);
                }
            }
        }



        /// <summary>
        /// Sets and gets the EquipmentName which is mapped to database column EquipmentName.
        /// </summary>
        public new string EquipmentName
        {
            get => this.Entity?.EquipmentName;
            set
            {
                if (this.Entity != null)
                {
                    // Like the other name properties below, this one has no hooks. It only stores
                    // the value, marks the wrapper dirty and notifies.
                    if (!Equals(this.Entity.EquipmentName, value))
                    {
                        this.Entity.EquipmentName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.EquipmentName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the CategoryName which is mapped to database column CategoryName.
        /// </summary>
        public new string CategoryName
        {
            get => this.Entity?.CategoryName;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CategoryName, value))
                    {
                        this.Entity.CategoryName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CategoryName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the TypeName which is mapped to database column TypeName.
        /// </summary>
        public new string TypeName
        {
            get => this.Entity?.TypeName;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.TypeName, value))
                    {
                        this.Entity.TypeName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.TypeName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the UnitName which is mapped to database column UnitName.
        /// </summary>
        public new string UnitName
        {
            get => this.Entity?.UnitName;
            set
            {
                if (this.Entity != null)
                {
                    // GetConsumptionValue matches this against the kWh meter unit description.
                    // Changing it does not trigger a recomputation; only a later reading change
                    // does.
                    if (!Equals(this.Entity.UnitName, value))
                    {
                        this.Entity.UnitName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UnitName);
                }
            }
        }

        /// <summary>
        /// Upper bound for container counts in CreateContainerValidations. When it is null, the
        /// capacity check is skipped and only the blank and negative checks apply.
        /// </summary>
        private int? _reeferCountCapacity;
        public int? ReeferCountCapacity
        {
            get => _reeferCountCapacity;
            set => Set(() => ReeferCountCapacity, ref _reeferCountCapacity, value);
        }

        /// <summary>
        /// View-state capacity value kept beside the entity, not stored on it.
        /// </summary>
        private int? _nonReeferCapacity;
        public int? NonReeferCapacity
        {
            get => _nonReeferCapacity;
            set => Set(() => NonReeferCapacity, ref _nonReeferCapacity, value);
        }
        #endregion
        #region Constructor

        /// <summary>
        /// Wraps an existing entity, then derives the initial container mode from the values it
        /// already holds.
        /// </summary>
        public PosFuelCorrectionAttributeDetailViewModel(PosFuelCorrectionAttributeDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Wraps a fresh, empty entity. Because that entity has no readings or counts,
        /// OnInitialised defaults the record to container mode.
        /// </summary>
        public PosFuelCorrectionAttributeDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PosFuelCorrectionAttributeDetail(), context, true, isStartMarkingDirty, true)
        {
            this.OnCreated();
            this.OnInitialised();
        }
        /// <summary>
        /// Skips OnInitialised, so ContainerCountChecked is not seeded and SerialNumber keeps its
        /// default.
        /// </summary>
        public PosFuelCorrectionAttributeDetailViewModel()
        {

        }
        #endregion

        #region Method
        /// <summary>
        /// Picks the initial mode from stored data. Because &amp;&amp; binds tighter than ||, the
        /// first branch runs when both readings exist or when an arrival count exists. Example:
        /// start 100, end 150, arrival null sets meter mode (false), while arrival 5 sets container
        /// mode (true). If readings and an arrival count are both present, the result is true. The
        /// resulting mode switch then clears the readings on the entity.
        /// </summary>
        public void OnInitialised()
        {
            if (this.FcaEndReading.HasValue && this.FcaStartReading.HasValue || this.ArrivalContainerCount.HasValue)
            {
                this.ContainerCountChecked = this.ArrivalContainerCount.HasValue;
            }
            else
            {
                // With no readings and no arrival count, an existing choice is kept. Otherwise
                // container mode (true) becomes the default.
                this.ContainerCountChecked = this.ContainerCountChecked.HasValue ? this.ContainerCountChecked : true;
            }
            this.SerialNumber = 0;
        }

        public void OnFcaStartReadingChanged()
        {
            // The callback runs before GetConsumptionValue, so it sees the new reading but the
            // previous NumericValue.
            this.CalculationAction?.Invoke();

            // Recomputes the consumption amount when the unit is a kWh meter. For any other unit
            // it only clears the read-only flag.
            this.GetConsumptionValue();
        }

        public void OnFcaEndReadingChanged()
        {
            this.CalculationAction?.Invoke();
            this.GetConsumptionValue();
        }

        public void OnArrivalContainerCountChanged()
        {
            // Container counts do not feed GetConsumptionValue, so only the owner's calculation is
            // refreshed.
            this.CalculationAction?.Invoke();
        }

        public void OnDepartureContainerCountChanged()
        {
            this.CalculationAction?.Invoke();
        }

        /// <summary>
        /// Called only after a real change. ContainerCountChecked must be non-null at this point,
        /// because .Value is read on the line after the callback.
        /// </summary>
        public void OnContainerCountCheckedChanged()
        {
            this.CalculationAction?.Invoke();
            if (this.ContainerCountChecked.Value)
            {
                // The entity is written directly, which skips the setters. Nothing is marked
                // dirty, no Changed hook or recalculation runs, and the cleared fields raise no
                // notifications. Example: switching to container mode with readings 100 and 150
                // leaves both null on the entity.
                this.Entity.FcaStartReading = default(decimal?);
                this.Entity.FcaEndReading = default(decimal?);
            }
            else
            {
                // Meter mode discards the container counts in the same direct way.
                this.Entity.ArrivalContainerCount = default(int?);
                this.Entity.DepartureContainerCount = default(int?);
            }
            // Rebuilds the rules for the new mode, reusing the sea-passage flag remembered by the
            // last CreateContainerValidations call.
            this.CreateContainerValidations(_isFromSeaPassage);
            this.RaisePropertyChanged(() => this.ContainerCountChecked);

        }

        private void OnPlkIdContainerConsumptionTypeChanged()
        {
            // ContainerCountChecked becomes true only when ConsumptionType equals the container
            // key. Any other value, including null, selects meter mode.
            this.ContainerCountChecked = this.ConsumptionType == ConsumptionTypeEnum.Container.GetKeyValue();
            this.CalculationAction?.Invoke();
        }

        /// <summary>
        /// Does nothing, and does not update the remembered flag, when Entity or ValidationRules is
        /// null. Otherwise it replaces every registered rule. In each mode the consumption amount,
        /// fuel id and fuel type rules are added as well.
        /// </summary>
        public void CreateContainerValidations(bool IsFromSeaPassage)
        {
            if (this.Entity != null && this.ValidationRules != null)
            {
                _isFromSeaPassage = IsFromSeaPassage;
                this.ValidationRules.Clear();
                // A sea passage in container mode validates only the arrival count, labelled
                // "Container Count". The departure count has no rule in this mode.
                if (IsFromSeaPassage && ContainerCountChecked.HasValue && ContainerCountChecked.Value)
                {
                    // The checks are applied in order: blank, then negative, then over capacity.
                    // Example: ReeferCountCapacity 50 and count 60 gives the capacity message
                    // naming 50, while count 45 returns null, meaning valid.
                    base.AddPropertyValidation(() => ArrivalContainerCount, () => !ArrivalContainerCount.HasValue ? $"{"Container Count"} cannot be blank." : ArrivalContainerCount.Value < 0 ? $"{"Container Count"} cannot be negative." : ArrivalContainerCount.HasValue && ReeferCountCapacity.HasValue && ArrivalContainerCount.Value > ReeferCountCapacity.Value ? $"Reefer count exceeds vessel capacity of {ReeferCountCapacity.Value} reefers." : null);
                }
                else if (ContainerCountChecked.HasValue && ContainerCountChecked.Value)
                {
                    // Outside a sea passage, container mode requires both arrival and departure
                    // counts, with the same blank, negative and capacity checks.
                    base.AddPropertyValidation(() => ArrivalContainerCount, () => !ArrivalContainerCount.HasValue ? $"{"Arrival Container Count"} cannot be blank." : ArrivalContainerCount.Value < 0 ? $"{"Arrival Container Count"} cannot be negative." : ArrivalContainerCount.HasValue && ReeferCountCapacity.HasValue && ArrivalContainerCount.Value > ReeferCountCapacity.Value ? $"Reefer count exceeds vessel capacity of {ReeferCountCapacity.Value} reefers." : null);
                    base.AddPropertyValidation(() => DepartureContainerCount, () => !DepartureContainerCount.HasValue ? $"{"Departure Container Count"} cannot be blank." : DepartureContainerCount.Value < 0 ? $"{"Departure Container Count"} cannot be negative." : DepartureContainerCount.HasValue && ReeferCountCapacity.HasValue && DepartureContainerCount.Value > ReeferCountCapacity.Value ? $"Reefer count exceeds vessel capacity of {ReeferCountCapacity.Value} reefers." : null);
                }
                else
                {
                    // Meter mode checks each reading only for blank and negative values. Unlike
                    // the tanker set, it has no rule that the end must exceed the start.
                    base.AddPropertyValidation(() => FcaStartReading, () => {
                        return FcaStartReading == null ? $"{"Start Reading"} cannot be blank." : FcaStartReading.Value < 0 ? $"{"Start Reading"} cannot be negative." : null;
                    });
                    base.AddPropertyValidation(() => FcaEndReading, () => {
                        return FcaEndReading == null ? $"{"End Reading"} cannot be blank." : FcaEndReading.Value < 0 ? $"{"End Reading"} cannot be negative." : null;
                    });
                }
                // Shared by all three modes.
                base.AddPropertyValidation(() => NumericValue, () => NumericValue == null ? $"{"Consumption Amount"} cannot be blank." : NumericValue.Value < 0 ? $"{"Consumption Amount"} cannot be negative." : null);
                // These two rules return string.Empty rather than null when the value is present.
                base.AddPropertyValidation(() => PlkIdFuelType, () => this.PlkIdFuelType == null ? $"{"Fuel Id"} cannot be blank." : string.Empty);
                base.AddPropertyValidation(() => FuelType, () => this.FuelType == null ? $"{"Fuel Type"} cannot be blank." : string.Empty);
            }
        }

        /// <summary>
        /// Unlike CreateContainerValidations, this does not require an entity. It clears rules only
        /// when some exist, then registers the tanker rule set.
        /// </summary>
        public void CreateTankerValidations()
        {
            if (this.ValidationRules != null && this.ValidationRules.Any())
            {
                this.ValidationRules.Clear();
            }
            // IsNullOrWhiteSpace treats whitespace-only input as blank, not only null.
            base.AddPropertyValidation(() => UnitName, () => string.IsNullOrWhiteSpace(this.UnitName) ? $"{"Measuring Device"} cannot be blank." : string.Empty);
            base.AddPropertyValidation(() => Remarks, () => string.IsNullOrWhiteSpace(this.Remarks) ? $"{"Remark"} cannot be blank." : string.Empty);
            base.AddPropertyValidation(() => FcaStartReading, () => {
                return FcaStartReading == null ? $"{"Start Reading"} cannot be blank." : FcaStartReading.Value < 0 ? $"{"Start Reading"} cannot be negative." : null;
            });
            base.AddPropertyValidation(() => FcaEndReading, () => {
                // The comparison with FcaStartReading is lifted over nullable. If the start
                // reading is null the check is false and no ordering error appears. Example: start
                // 100 and end 100 gives the less-than-or-equal message, while end 101 passes.
                return FcaEndReading == null ? $"{"End Reading"} cannot be blank." : FcaEndReading.Value < 0 ? $"{"End Reading"} cannot be negative." : FcaEndReading.Value <= FcaStartReading ? $"{"End Reading"} cannot be less than equal to {"Start Reading"}." : null;
            });
            base.AddPropertyValidation(() => NumericValue, () => NumericValue == null ? $"{"Consumption Amount"} cannot be blank." : NumericValue.Value < 0 ? $"{"Consumption Amount"} cannot be negative." : null);
            // The first branch that matches returns its message, so the order of the checks
            // decides which message is shown. Lifted DateTime? comparisons against a null bound
            // are false, so a missing bound never produces an error.
            base.AddPropertyValidation(() => StartDate, () =>
            {
                if (this.StartDate == null)
                {
                    return $"{"Start Date"} cannot be blank.";
                }
                else if (this.Parameter != null && this.StartDate < Parameter.EospDate && !this.Parameter.IsFromSeaPassage && !this.Parameter.IsEventInIceCondition)
                {
                    return $"Start Date Cannot Be Less Than Eosp Date {this.Parameter.EospDate}.";
                }
                else if (this.Parameter != null && this.StartDate < Parameter.LastEventDate && this.Parameter.IsFromSeaPassage && !this.Parameter.IsEventInIceCondition)
                {
                    return $"Start Date Cannot Be Less Than Previous Report Date {this.Parameter.LastEventDate}.";
                }
                else if (this.Parameter != null && this.Parameter.IsEventInIceCondition && this.StartDate < this.Parameter.LastEventDateFromIceConditionEntry)
                {
                    return $"Start Date Cannot Be Less Than Previous Report Date {this.Parameter.LastEventDateFromIceConditionEntry}.";
                }
                else if (this.Parameter != null && this.Parameter.IsEventInIceCondition && this.StartDate > this.Parameter.EventEntryDate && this.Parameter.EventExitDate != null && this.StartDate < this.Parameter.EventExitDate)
                {
                    return $"CII correction cannot be added during ice operation {this.Parameter.EventEntryDate} and {this.Parameter.EventExitDate}";
                }
                else if (this.Parameter != null && !this.Parameter.IsEventInIceCondition)
                {
                    if (this.StartDate > this.Parameter.EventEntryDate && this.StartDate < this.Parameter.EventExitDate)
                    {
                        return $"CII correction cannot be added during ice operation {this.Parameter.EventEntryDate} and {this.Parameter.EventExitDate}";
                    }
                }

                return null;
            });
            // The end-date checks follow the same first-match order, then fall through to a final
            // ordering check against StartDate.
            base.AddPropertyValidation(() => EndDate, () =>
           {
               if (this.EndDate == null)
               {
                   return $"{"End Date"} cannot be blank.";
               }
               else if (this.Parameter != null && this.EndDate > Parameter.FaopDate && !this.Parameter.IsFromSeaPassage && !this.Parameter.IsEventInIceCondition)
               {
                   return $"End Date Cannot Be More Than Faop Date {this.Parameter.FaopDate}.";
               }
               else if (this.Parameter != null && this.EndDate > Parameter.CurrentNoonDate && this.Parameter.IsFromSeaPassage && !this.Parameter.IsEventInIceCondition)
               {
                   return $"End Date Cannot Be More Than Current Report Date {this.Parameter.CurrentNoonDate}.";
               }
               else if (this.Parameter != null && this.Parameter.IsEventInIceCondition && this.EndDate > this.Parameter.EventEntryDate && this.Parameter.EventExitDate == null)
               {
                   return $"CII correction cannot be added after ice condition entry {this.Parameter.EventEntryDate}.";
               }
               else if (this.Parameter != null && this.Parameter.IsEventInIceCondition && this.EndDate >= this.Parameter.EventEntryDate && this.EndDate <= this.Parameter.EventExitDate)
               {
                   return $"CII correction cannot be added during ice operation {this.Parameter.EventEntryDate} and {this.Parameter.EventExitDate}";
               }
               else if (this.Parameter != null && this.Parameter.IsEventInIceCondition && this.StartDate <= this.Parameter.EventEntryDate && this.EndDate >= this.Parameter.EventEntryDate && this.EndDate <= this.Parameter.EventExitDate)
               {
                   return $"CII correction cannot be added during ice operation {this.Parameter.EventEntryDate} and {this.Parameter.EventExitDate}";
               }
               else if (this.Parameter != null && this.Parameter.IsEventInIceCondition && this.StartDate < this.Parameter.EventEntryDate && this.EndDate > this.Parameter.EventExitDate)
               {
                   return $"CII correction cannot be added during ice operation {this.Parameter.EventEntryDate} and {this.Parameter.EventExitDate}";
               }
               else if (this.Parameter != null && !this.Parameter.IsEventInIceCondition)
               {
                   if (this.EndDate > this.Parameter.EventEntryDate && this.EndDate < this.Parameter.EventExitDate)
                   {
                       return $"CII correction cannot be added during ice operation {this.Parameter.EventEntryDate} and {this.Parameter.EventExitDate}";
                   }
                   else if (this.StartDate < this.Parameter.EventEntryDate && this.EndDate > this.Parameter.EventExitDate)
                   {
                       return $"CII correction cannot be added during ice operation {this.Parameter.EventEntryDate} and {this.Parameter.EventExitDate}";
                   }
               }

               // Reached only when no earlier branch returned, and it applies even when Parameter
               // is null. Example: start 10:00 and end 09:00, or equal times, gives this message.
               // If StartDate is null the comparison is false and no message is returned.
               if (this.EndDate <= this.StartDate)
               {
                   return $"End date cannot be less than or equal to start date.";
               }
               return null;
           });
        }

        /// <summary>
        /// Derives the consumption amount only when UnitName equals the kWh meter description. In
        /// that case the amount is locked against manual entry. For any other unit the field is
        /// unlocked and NumericValue is left untouched.
        /// </summary>
        public void GetConsumptionValue()
        {
            int Million = 1000000;
            if (this.UnitName == FuelCorrectionUnit.KWHmeter.GetDescription())
            {
                IsConsumptionReadOnly = true;
                // Consumption = (end − start) × SFOCValue / 1,000,000. Example: start 1,000 and
                // end 6,000 give 5,000 × 200 = 1,000,000, divided by 1,000,000 = 1.0. If either
                // reading is null the result is null, and that null is written, clearing the
                // amount.
                decimal? NumerValue = ((this.FcaEndReading - this.FcaStartReading) * SFOCValue) / Million;
                // Writing through the property, not the entity, means a changed amount marks the
                // wrapper dirty and notifies the view.
                this.NumericValue = NumerValue;
            }
            else
            {
                IsConsumptionReadOnly = false;
            }
        }

        #endregion


        /// <summary>
        /// Hooks called by the entity-backed setters. A Changing hook receives the incoming value
        /// by ref and may rewrite it before the comparison.
        /// </summary>
        partial void OnAttachmentCountChanging(ref int value);
        partial void OnAttachmentCountChanged();
        partial void OnFcaIdChanging(ref string value);
        partial void OnFcaIdChanged();
        partial void OnFcdIdChanging(ref string value);
        partial void OnFcdIdChanged();
        partial void OnPlkIdFuelCorrectionTypeAttributeChanging(ref string value);
        partial void OnPlkIdFuelCorrectionTypeAttributeChanged();
        partial void OnTextValueChanging(ref string value);
        partial void OnTextValueChanged();
        partial void OnNumericValueChanging(ref decimal? value);
        partial void OnNumericValueChanged();
        partial void OnBooleanValueChanging(ref bool? value);
        partial void OnBooleanValueChanged();
        partial void OnDateValueChanging(ref DateTime? value);
        partial void OnDateValueChanged();
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
        partial void OnPlkIdFuelTypeChanging(ref string value);
        partial void OnPlkIdFuelTypeChanged();
        partial void OnTankCapacityChanging(ref decimal? value);
        partial void OnTankCapacityChanged();
        partial void OnFuelTypeChanging(ref string value);
        partial void OnFuelTypeChanged();
        /// <summary>
        /// FcaStartReading, FcaEndReading, ArrivalContainerCount, DepartureContainerCount and
        /// ContainerCountChecked have only Changing hooks declared here. Their Changed methods are
        /// the ordinary methods defined earlier in this class.
        /// </summary>
        partial void OnFcaStartReadingChanging(ref decimal? value);
        partial void OnFcaEndReadingChanging(ref decimal? value);
        partial void OnUniqueIdenifierChanging(ref Guid value);
        partial void OnUniqueIdenifierChanged();
        partial void OnTankIdChanging(ref string value);
        partial void OnTankIdChanged();
        partial void OnGradeIdChanging(ref string value);
        partial void OnGradeIdChanged();
        partial void OnTankNameChanging(ref string value);
        partial void OnTankNameChanged();
        partial void OnGradeNameChanging(ref string value);
        partial void OnGradeNameChanged();
        partial void OnArrivalContainerCountChanging(ref int? value);
        partial void OnDepartureContainerCountChanging(ref int? value);
        partial void OnContainerCountCheckedChanging(ref bool? value);
        partial void OnStartDateChanging(ref DateTime? value);
        partial void OnStartDateChanged();
        partial void OnEndDateChanging(ref DateTime? value);
        partial void OnEndDateChanged();
        partial void OnRemarksChanging(ref string value);
        partial void OnRemarksChanged();
        partial void OnCdaIdChanging(ref string value);
        partial void OnCdaIdChanged();
        partial void OnPlkCategoryIdChanging(ref string value);
        partial void OnPlkCategoryIdChanged();
        partial void OnPlkTypeIdChanging(ref string value);
        partial void OnPlkTypeIdChanged();
        partial void OnPlkUnitIdChanging(ref string value);
        partial void OnPlkUnitIdChanged();

        /// <summary>
        /// The setter stores the flag and notifies but does not rebuild the validation rules.
        /// CreateContainerValidations also overwrites the field without raising this notification,
        /// so the rules change only when that method is called.
        /// </summary>
        public bool IsFromSeaPassage
        {
            get { return _isFromSeaPassage; }
            set
            {
                _isFromSeaPassage = value;
                RaisePropertyChanged(() => IsFromSeaPassage);
            }
        }
    }
}
