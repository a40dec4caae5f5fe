/*
 * Presents a CounterMeterBrokenResponse to the view as nullable date, reading and remark
 * properties that write through to the wrapped Entity. Each setter updates the entity and calls
 * AddConditionalIsDirty only when the value differs, and raises a change notification whenever an
 * entity is present. With a null Entity the getters return null and the setters do nothing.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CounterMeterBrokenResponseViewModel : BaseEntityWrapper<CounterMeterBrokenResponse>
    {
        /// <summary>
        /// Calls the parameterless base constructor; if that leaves Entity null, every property
        /// reads null and writes are ignored.
        /// </summary>
        public CounterMeterBrokenResponseViewModel()
        {
        }

        /// <summary>
        /// Wraps a supplied response; the properties below read and write whatever the base exposes
        /// as Entity.
        /// </summary>
        public CounterMeterBrokenResponseViewModel(CounterMeterBrokenResponse entity, INavigationContext context)
            : base(entity, context)
        {
        }

        #region Public Properties

        public DateTime? MeterBrokenDate
        {
            get
            {
                return Entity != null ? Entity.MeterBrokenDate : default(DateTime?);
            }

            set
            {
                if (Entity != null)
                {
                    // Object.Equals treats two nulls as equal and compares set dates by value, so
                    // reassigning the same date does not count as an edit.
                    if (!Object.Equals(Entity.MeterBrokenDate, value))
                    {
                        Entity.MeterBrokenDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MeterBrokenDate);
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
                    // Clearing to null and setting from null both count as changes; for example,
                    // null to 0 calls AddConditionalIsDirty, while 0 to 0 does not.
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
        /// An empty string and null are different values to Object.Equals, so switching between
        /// them marks the wrapper through AddConditionalIsDirty.
        /// </summary>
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
    }
}
