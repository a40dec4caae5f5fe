/*
 * Wraps an OfficeJobsOnSystemAreaResponse entity with nullable IsCritical and MappedComponentCount
 * properties that write through to the entity, and derives display values once when it is
 * initialised. Every setter follows the same order. A Changing hook may alter the value, the
 * entity and dirty state change only when the value differs, and a notification is raised whenever
 * an entity exists. OnInitialised flags mapped components when more than one is mapped and builds
 * calendar text from the counter, its range end and its type.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.PMSBuilder;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;

namespace EvraTo.Framework.Common.Module.ViewModelBase.MarineMaintenance
{
    public partial class OfficeJobsOnSystemAreaResponseViewModel : BaseEntityWrapper<OfficeJobsOnSystemAreaResponse>
    {

        #region Public Properties

        /// <summary>
        /// Gets or Sets IsCritical
        /// </summary>
        public Nullable<bool> IsCritical
        {
            get
            {
				return Entity == null ? null : Entity.IsCritical;
			}
            set
            {
                if (Entity != null)
                {
                    // The hook receives the value by ref, so it can replace it before the
                    // comparison.
                    OnIsCriticalChanging(ref value);
                    // Object.Equals treats two nulls as equal, so setting null over null marks
                    // nothing dirty.
                    if (!Object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                        OnIsCriticalChanged();
                    }
                    // This is raised whether or not the value changed, as long as an entity
                    // exists.
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        /// <summary>
        /// Gets or Sets MappedComponentCount
        /// </summary>
        public Nullable<int> MappedComponentCount
        {
            get
            {
                return Entity == null ? null : Entity.MappedComponentCount;
            }
            set
            {
                if (Entity != null)
                {
                    OnMappedComponentCountChanging(ref value);
                    if (!Object.Equals(Entity.MappedComponentCount, value))
                    {
                        Entity.MappedComponentCount = value;
                        AddConditionalIsDirty();
                        OnMappedComponentCountChanged();
                    }
                    RaisePropertyChanged(() => MappedComponentCount);
                }
            }
        }

        private bool _isMappedComponents;

        #endregion




        #region Validation Methods
        #endregion

        #region Event Methods

        string _calendarCounterValue;
        bool _isCalendarRange;
        private void OnInitialised()
        {         
            // Only counts above one set the flag; a count of 1, 0 or null leaves
            // IsMappedComponents unchanged.
            if (MappedComponentCount.HasValue && MappedComponentCount > 1)
            {
                IsMappedComponents = true;
            }

            // This is built before the range check, so it keeps the plain counter: for example,
            // counter "6" and type "Months" give "6 Months".
            CalendarCounterValue = CalendarBasedCounter + " " + CalenderType;

            // A job is treated as a range only when its interval type key equals the CalendarRange
            // key.
            _isCalendarRange = JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarRange);
            if (_isCalendarRange)
            {
                // For a range the counter itself is rewritten: for example, "6" with range end
                // "12" and type "Months" becomes "6-12 Months".
                CalendarBasedCounter = CalendarBasedCounter + "-" + CalendarToRangeValue + " " + CalenderType;
            }
        }

        #endregion

        #region Methods
        #endregion

        #region Navigation Methods
        #endregion
    }

}
