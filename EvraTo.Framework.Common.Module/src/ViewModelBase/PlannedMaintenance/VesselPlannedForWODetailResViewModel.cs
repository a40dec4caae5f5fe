/*
 * Wraps a VesselPlannedForWODetailRes entity with nullable date, frequency and sort-index
 * properties that write through to the entity. It builds an interval label when initialised and
 * offers a command that opens the reschedule history. Each setter runs its Changing hook, updates
 * the entity and dirty state only on a real change, and then raises a notification. OnInitialised
 * forms Interval from Frequency and the frequency type short code. The reschedule command passes
 * PwoId to navigation and allows deletion only for the running, date and running-hours interval
 * types.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;

namespace EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance
{
    public partial class VesselPlannedForWODetailResViewModel : BaseEntityWrapper<VesselPlannedForWODetailRes>
    {

        #region Public Properties

        /// <summary>
        /// Gets or Sets RequestedOn
        /// </summary>
        public Nullable<DateTime> RequestedOn
        {
            get
            {
				// The getter returns null, rather than throwing, when no entity is wrapped.
				return Entity == null ? null : Entity.RequestedOn;
			}
            set
            {
                if (Entity != null)
                {
                    // The hook can replace the incoming value by ref before it is compared.
                    OnRequestedOnChanging(ref value);
                    // Two nulls compare equal, so clearing an already empty date does nothing but
                    // notify.
                    if (!Object.Equals(Entity.RequestedOn, value))
                    {
                        Entity.RequestedOn = value;
                        AddConditionalIsDirty();
                        OnRequestedOnChanged();
                    }
                    RaisePropertyChanged(() => RequestedOn);
                }
            }
        }

        /// <summary>
        /// Gets or Sets RescheduleRequestSortIndex
        /// </summary>
        public Nullable<decimal> RescheduleRequestSortIndex
        {
            get
            {
				return Entity == null ? null : Entity.RescheduleRequestSortIndex;
			}
            set
            {
                if (Entity != null)
                {
                    OnRescheduleRequestSortIndexChanging(ref value);
                    // Boxed decimals compare by value, so 1.0 and 1.00 count as equal and do not
                    // mark the wrapper dirty.
                    if (!Object.Equals(Entity.RescheduleRequestSortIndex, value))
                    {
                        Entity.RescheduleRequestSortIndex = value;
                        // The dirty mark is reached only inside the change branch, so setting the
                        // same value again leaves the dirty state alone.
                        AddConditionalIsDirty();
                        OnRescheduleRequestSortIndexChanged();
                    }
                    RaisePropertyChanged(() => RescheduleRequestSortIndex);
                }
            }
        }

        /// <summary>
        /// Gets or Sets DueDate
        /// </summary>
        public Nullable<DateTime> DueDate
        {
            get
            {
				return Entity == null ? null : Entity.DueDate;
			}
            set
            {
                if (Entity != null)
                {
                    OnDueDateChanging(ref value);
                    // DateTime equality compares ticks and ignores Kind, so a local value and a
                    // UTC value with the same ticks count as unchanged.
                    if (!Object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                        OnDueDateChanged();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        /// <summary>
        /// Gets or Sets Frequency
        /// </summary>
        public Nullable<int> Frequency
        {
            get
            {
				return Entity == null ? null : Entity.Frequency;
			}
            set
            {
                if (Entity != null)
                {
                    OnFrequencyChanging(ref value);
                    // Frequency feeds the Interval label in OnInitialised; this setter does not
                    // rebuild that label.
                    if (!Object.Equals(Entity.Frequency, value))
                    {
                        Entity.Frequency = value;
                        AddConditionalIsDirty();
                        OnFrequencyChanged();
                    }
                    // The notification fires even when nothing changed, as long as an entity
                    // exists.
                    RaisePropertyChanged(() => Frequency);
                }
            }
        }

        /// <summary>
        /// Gets or Sets RescheduledDueDate
        /// </summary>
        public Nullable<DateTime> RescheduledDueDate
        {
            get
            {
				return Entity == null ? null : Entity.RescheduledDueDate;
			}
            set
            {
                if (Entity != null)
                {
                    OnRescheduledDueDateChanging(ref value);
                    // The same tick comparison applies here, so only a different instant, not a
                    // different Kind, marks a reschedule change.
                    if (!Object.Equals(Entity.RescheduledDueDate, value))
                    {
                        Entity.RescheduledDueDate = value;
                        AddConditionalIsDirty();
                        OnRescheduledDueDateChanged();
                    }
                    RaisePropertyChanged(() => RescheduledDueDate);
                }
            }
        }

        /// <summary>
        /// Gets or Sets UpdatedOn
        /// </summary>
        public Nullable<DateTime> UpdatedOn
        {
            get
            {
				return Entity == null ? null : Entity.UpdatedOn;
			}
            set
            {
                if (Entity != null)
                {
                    OnUpdatedOnChanging(ref value);
                    if (!Object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                        OnUpdatedOnChanged();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }

        /// <summary>
        /// Gets or Sets OriginalDueDate
        /// </summary>
        public Nullable<DateTime> OriginalDueDate
        {
            get
            {
				return Entity == null ? null : Entity.OriginalDueDate;
			}
            set
            {
                if (Entity != null)
                {
                    OnOriginalDueDateChanging(ref value);
                    // OriginalDueDate follows the same order as the other setters: hook, compare,
                    // write, dirty, then notify.
                    if (!Object.Equals(Entity.OriginalDueDate, value))
                    {
                        Entity.OriginalDueDate = value;
                        AddConditionalIsDirty();
                        OnOriginalDueDateChanged();
                    }
                    RaisePropertyChanged(() => OriginalDueDate);
                }
            }
        }

		private RelayCommand _navigateRescheduleHistoryCommand;

        public RelayCommand NavigateRescheduleHistoryCommand
        {
            get
            {
                // The command is created on first read and the same instance is returned
                // afterwards.
                return _navigateRescheduleHistoryCommand ?? (_navigateRescheduleHistoryCommand = new RelayCommand(NavigateRescheduleHistory));
            }
        }

        private string _interval;



        #endregion




        #region Event Methods

        private void OnInitialised()
        {
            // When Frequency is null no label is built, and Interval keeps whatever value it had.
            if (Frequency.HasValue)
            {
                // For example, Frequency 500 with the short code "Hrs" gives "500 Hrs".
                Interval = Frequency.ToString() + " " + FrequencyTypeShortCode;
            }
        }

        #endregion

        #region Methods

        private void NavigateRescheduleHistory()
        {

            // FrequencyTypeId is compared against the keys of three JobIntervalType members; any
            // other value gives false.
            var isDeleteAllowed = FrequencyTypeId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType.Running) ||
                FrequencyTypeId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType.Date) ||
                FrequencyTypeId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType.RunningHours);

            // PwoId identifies the record whose reschedule history opens, and isDeleteAllowed is
            // passed through as the last argument.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToRescheduleDetail(NavigationContext, PwoId, null, true, isDeleteAllowed);

        }

        #endregion
    }

}
