/*
 * Presents a CounterMeterCalibrateResponse as write-through properties and adds two view-only
 * flags derived from MeterConditionId. The entity constructor runs OnInitialised, which sets each
 * flag by comparing MeterConditionId with the key EnumsHelper returns for one
 * ComponentMeterCondition member. The flags are held in fields, not in the entity, and nothing
 * here recomputes them if MeterConditionId changes later or writes them back.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CounterMeterCalibrateResponseViewModel : BaseEntityWrapper<CounterMeterCalibrateResponse>
    {
        /// <summary>
        /// OnInitialised is not called here, so both flags stay false even if an entity is assigned
        /// later.
        /// </summary>
        public CounterMeterCalibrateResponseViewModel()
        {
        }

        /// <summary>
        /// OnInitialised runs after the base constructor so MeterConditionId can already be read
        /// from the supplied entity.
        /// </summary>
        public CounterMeterCalibrateResponseViewModel(CounterMeterCalibrateResponse entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }


        #region Public Properties

        /// <summary>
        /// Both flags live only in this wrapper, so changing them neither edits the entity nor
        /// calls AddConditionalIsDirty.
        /// </summary>
        private bool _resetCounterToZero = false;
        private bool _retainLastCounterReading = false;
        public DateTime? CalibrationDate
        {
            get
            {
                return Entity != null ? Entity.CalibrationDate : default(DateTime?);
            }

            set
            {
                if (Entity != null)
                {
                    // Object.Equals compares nullable dates by value, and two nulls count as
                    // equal, so only a real change reaches AddConditionalIsDirty.
                    if (!Object.Equals(Entity.CalibrationDate, value))
                    {
                        Entity.CalibrationDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CalibrationDate);
                }
            }
        }
        public Int32? CurrentReading
        {
            get
            {
                return Entity != null ? Entity.CurrentReading : default(Int32?);
            }

            set
            {
                if (Entity != null)
                {
                    // Going from null to a reading, or back to null, counts as a change; the same
                    // number assigned twice does not.
                    if (!Object.Equals(Entity.CurrentReading, value))
                    {
                        Entity.CurrentReading = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentReading);
                }
            }
        }
        public Int32? CumulativeReading
        {
            get
            {
                return Entity != null ? Entity.CumulativeReading : default(Int32?);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CumulativeReading, value))
                    {
                        Entity.CumulativeReading = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CumulativeReading);
                }
            }
        }
        public Int32? TotalMeterReading
        {
            get
            {
                return Entity != null ? Entity.TotalMeterReading : default(Int32?);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TotalMeterReading, value))
                    {
                        Entity.TotalMeterReading = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalMeterReading);
                }
            }
        }
        /// <summary>
        /// The setter updates only the entity; ResetCounterToZero and RetainLastCounterReading keep
        /// the values set during construction.
        /// </summary>
        public String MeterConditionId
        {
            get
            {
                return Entity != null ? Entity.MeterConditionId : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MeterConditionId, value))
                    {
                        Entity.MeterConditionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MeterConditionId);
                }
            }
        }
        public String Remarks
        {
            get
            {
                return Entity != null ? Entity.Remarks : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Remarks);
                }
            }
        }

        #endregion

        #region Private Methods
          
        /// <summary>
        /// A blank or whitespace id skips both comparisons, leaving both flags false. An id equal
        /// to the ResetToZero key sets ResetCounterToZero true and RetainLastCounterReading false.
        /// An id matching neither key sets both false.
        /// </summary>
        private void OnInitialised()
        {
            // Initialise various child properties/collections.
            if (!String.IsNullOrWhiteSpace(MeterConditionId))
            {
                // String equality here is ordinal and case-sensitive, so the id must match the key
                // exactly.
                ResetCounterToZero = MeterConditionId == EnumsHelper.GetKeyValue(ComponentMeterCondition.ResetToZero);
                RetainLastCounterReading = MeterConditionId == EnumsHelper.GetKeyValue(ComponentMeterCondition.RetainLastReading);

            }
       
        }
        
        #endregion

        /// <summary>
        /// Setting one flag does not clear the other, so a caller can leave both true; keeping them
        /// exclusive is up to the view or caller.
        /// </summary>
        public bool ResetCounterToZero
        {
            get { return _resetCounterToZero; }
            set
            {
                _resetCounterToZero = value;
                RaisePropertyChanged(() => ResetCounterToZero);
            }
        }

        /// <summary>
        /// Raises a change notification on every assignment, even when the value is unchanged.
        /// </summary>
        public bool RetainLastCounterReading
        {
            get { return _retainLastCounterReading; }
            set
            {
                _retainLastCounterReading = value;
                RaisePropertyChanged(() => RetainLastCounterReading);
            }
        }
    }
}
