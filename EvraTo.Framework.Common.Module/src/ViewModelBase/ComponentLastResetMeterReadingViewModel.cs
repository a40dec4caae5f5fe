/*
 * Wraps one ComponentLastResetMeterReading entity as a bindable view model that passes each
 * property through to the entity. Every setter writes only when Entity is present, marks the
 * record dirty only on a real change, and raises property changed on each assignment while an
 * entity exists. The constructor that takes an entity then runs OnInitialised, which turns the
 * meter condition key into three boolean flags a view can bind to. Those flags live only in this
 * wrapper's fields and are never written to the entity.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ComponentLastResetMeterReadingViewModel : BaseEntityWrapper<ComponentLastResetMeterReading>
    {
        /// <summary>
        /// This constructor skips OnInitialised, so the three condition flags keep their false
        /// defaults, and every wrapped property reads as null while Entity is null.
        /// </summary>
        public ComponentLastResetMeterReadingViewModel()
        {
        }

        /// <summary>
        /// OnInitialised runs only after the base constructor has finished, so the flags are
        /// computed from whatever Entity the base now holds; with no entity the condition key reads
        /// as null.
        /// </summary>
        public ComponentLastResetMeterReadingViewModel(ComponentLastResetMeterReading entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        #region Declaration
        /// <summary>
        /// These back the condition flags that OnInitialised sets from MlaIdMeterCondition.
        /// </summary>
        private bool _isMeterBroken;
        private bool _isCalibrationResetToZero;
        private bool _isCalibrationRetainLastReading;
        #endregion

        #region Property
        /// <summary>
        /// String Equals is ordinal and case-sensitive, so changing only the letter case of PjiId
        /// counts as a change and marks the record dirty, while assigning the identical text again
        /// only raises property changed.
        /// </summary>
        public string PjiId
        {
            get { return Entity != null ? Entity.PjiId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PjiId, value))
                    {
                        Entity.PjiId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PjiId);
                }
            }
        }
        /// <summary>
        /// With no Entity attached, this and the other nullable readings return null rather than
        /// throwing.
        /// </summary>
        public DateTime? ReadingDate
        {
            get { return Entity != null ? Entity.ReadingDate : null; }
            set
            {
                if (Entity != null)
                {
                    // Equals on a boxed nullable treats two nulls as equal, so clearing a date
                    // that is already empty does not mark the record dirty.
                    if (!Equals(Entity.ReadingDate, value))
                    {
                        Entity.ReadingDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReadingDate);
                }
            }
        }
        /// <summary>
        /// DateTime equality compares the full value, so two dates on the same day with different
        /// times count as a change and mark the record dirty.
        /// </summary>
        public DateTime? MeterBrokenDate
        {
            get { return Entity != null ? Entity.MeterBrokenDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MeterBrokenDate, value))
                    {
                        Entity.MeterBrokenDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MeterBrokenDate);
                }
            }
        }
        /// <summary>
        /// Boxed int? values compare by their underlying int, so setting CurrentPeriod from 3 to 3
        /// leaves the dirty state alone, while 3 to 4 or 3 to null marks it.
        /// </summary>
        public int? CurrentPeriod
        {
            get { return Entity != null ? Entity.CurrentPeriod : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrentPeriod, value))
                    {
                        Entity.CurrentPeriod = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentPeriod);
                }
            }
        }
        /// <summary>
        /// MeterReading and CumulativeReading are stored and compared separately; nothing here
        /// derives one from the other.
        /// </summary>
        public int? MeterReading
        {
            // Null and 0 are different values here, so clearing a reading of 0 to null marks the
            // record dirty.
            get { return Entity != null ? Entity.MeterReading : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MeterReading, value))
                    {
                        Entity.MeterReading = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MeterReading);
                }
            }
        }
        /// <summary>
        /// Any value, including a negative number or null, is stored as given; no range check runs
        /// before the entity is updated.
        /// </summary>
        public int? CumulativeReading
        {
            get { return Entity != null ? Entity.CumulativeReading : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CumulativeReading, value))
                    {
                        Entity.CumulativeReading = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CumulativeReading);
                }
            }
        }
        /// <summary>
        /// An empty string and null are different values, so replacing null Remarks with an empty
        /// string marks the record dirty.
        /// </summary>
        public string Remarks
        {
            get { return Entity != null ? Entity.Remarks : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Remarks);
                }
            }
        }
        /// <summary>
        /// This key, not the MeterCondition text, drives the condition flags.
        /// </summary>
        public string MlaIdMeterCondition
        {
            get { return Entity != null ? Entity.MlaIdMeterCondition : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MlaIdMeterCondition, value))
                    {
                        Entity.MlaIdMeterCondition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIdMeterCondition);
                }
            }
        }
        /// <summary>
        /// Setting this text does not update MlaIdMeterCondition, so after an edit the two can
        /// disagree.
        /// </summary>
        public string MeterCondition
        {
            get { return Entity != null ? Entity.MeterCondition : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MeterCondition, value))
                    {
                        Entity.MeterCondition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MeterCondition);
                }
            }
        }
        public string PprId
        {
            get { return Entity != null ? Entity.PprId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PprId, value))
                    {
                        Entity.PprId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PprId);
                }
            }
        }
        /// <summary>
        /// Together with MeterBrokenCumulativeReading and MeterBrokenDate, this records the meter
        /// at the moment it failed. These values are kept apart from the regular reading fields.
        /// </summary>
        public int? MeterBrokenReading
        {
            get { return Entity != null ? Entity.MeterBrokenReading : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MeterBrokenReading, value))
                    {
                        Entity.MeterBrokenReading = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MeterBrokenReading);
                }
            }
        }
        /// <summary>
        /// This is written independently of IsMeterBroken; a value set while that flag is false is
        /// not rejected.
        /// </summary>
        public int? MeterBrokenCumulativeReading
        {
            get { return Entity != null ? Entity.MeterBrokenCumulativeReading : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MeterBrokenCumulativeReading, value))
                    {
                        Entity.MeterBrokenCumulativeReading = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MeterBrokenCumulativeReading);
                }
            }
        }

        #endregion

        #region Method
        /// <summary>
        /// The flags are computed once from the current condition key and are not refreshed when
        /// MlaIdMeterCondition changes afterwards.
        /// </summary>
        private void OnInitialised()
        {
            // Broken and Removed are treated alike, so both conditions set the single broken flag.
            IsMeterBroken = MlaIdMeterCondition == EnumsHelper.GetKeyValue(ComponentMeterCondition.Broken) ||
                            MlaIdMeterCondition == EnumsHelper.GetKeyValue(ComponentMeterCondition.Removed);

            // Each flag compares against its own distinct key, so at most one of the three
            // conditions is true. A null key, or one that matches none of them, leaves all three
            // false.
            IsCalibrationResetToZero = MlaIdMeterCondition == EnumsHelper.GetKeyValue(ComponentMeterCondition.ResetToZero);
            // Example: with the Removed key, IsMeterBroken becomes true and both calibration flags
            // false; with the ResetToZero key, only IsCalibrationResetToZero is true. Each flag is
            // assigned through its property, so the view receives a change notice for all three
            // flags, even those that stay false.
            IsCalibrationRetainLastReading = MlaIdMeterCondition == EnumsHelper.GetKeyValue(ComponentMeterCondition.RetainLastReading);
        }
        #endregion

        /// <summary>
        /// The flag setters are public and write only the private field, so a view can toggle a
        /// flag without touching MlaIdMeterCondition or marking the record dirty.
        /// </summary>
        public bool IsMeterBroken
        {
            get { return _isMeterBroken; }
            set
            {
                _isMeterBroken = value;
                RaisePropertyChanged(() => IsMeterBroken);
            }
        }

        public bool IsCalibrationResetToZero
        {
            get { return _isCalibrationResetToZero; }
            set
            {
                _isCalibrationResetToZero = value;
                RaisePropertyChanged(() => IsCalibrationResetToZero);
            }
        }

        /// <summary>
        /// This setter has no equality check, so it raises property changed even when the assigned
        /// value equals the current one.
        /// </summary>
        public bool IsCalibrationRetainLastReading
        {
            get { return _isCalibrationRetainLastReading; }
            set
            {
                _isCalibrationRetainLastReading = value;
                RaisePropertyChanged(() => IsCalibrationRetainLastReading);
            }
        }
    }
}
