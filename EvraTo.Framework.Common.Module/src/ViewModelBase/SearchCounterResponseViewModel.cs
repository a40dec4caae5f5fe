/*
 * Wraps a counter record for editing and keeps its derived readings in step: setting RunningHours
 * recomputes TotalRunningHours and MeterTotalReading from the last run time and last reading, and
 * setting MeterTotalReading works RunningHours back from it. A counter with fuel modes holds one
 * child view model per mode, built in OnInitialised. Each child reports changed readings through
 * UpdateParentReadings. The parent then copies them onto its entity's fuel mode list, pushes its
 * own running hours and total reading down as limits, and revalidates every child. Validations
 * check totals against last readings and running hours against the parent and a maximum, and
 * commands navigate to detail views or load fuel type reading history.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class SearchCounterResponseViewModel : BaseEntityWrapper<SearchCounterResponse>
	{
		#region Private Declarations

		/// <summary>
		/// Set only by the fuel mode constructor, so it stays false for counters built any other
		/// way. OnInitialised hands it to each child it builds, and CheckValidRunningHours reads it
		/// to allow engine hours above MaxRunningHours.
		/// </summary>
		private bool _isCounterReadingUpdateAccess = false;
		private bool _isEnable;
		/// <summary>
		/// Backs MaxRunningHours and starts at 0, so until a caller sets it, any positive
		/// RunningHours goes on to CheckValidRunningHours.
		/// </summary>
		private int _maxRunningHours;
		/// <summary>
		/// Kept in the view model, not the entity. Children built in OnInitialised get the value it
		/// holds at that moment, so setting IntervalTypeId later does not reach fuel modes already
		/// built.
		/// </summary>
		private string _intervalTypeId;
		private bool _isMeterBroken;
		private bool _isMeterCalibrated;
		/// <summary>
		/// Not stored on the entity; the broken and calibration detail commands send it as the
		/// vessel of the navigation parameter, so it has to be set before they run.
		/// </summary>
		private string _vesselId;

		/// <summary>
		/// Fixed once in OnInitialised from the two run time ids; the IsParentMeter setter can
		/// override it without touching either id.
		/// </summary>
		private bool _isParentMeter;
		/// <summary>
		/// Holds one child per item of the entity's ComponentFuelModes, in list order, and stays
		/// null when the entity lists none.
		/// </summary>
		private SpecialisedObservableCollection<SearchCounterResponseViewModel> _componentFuelModes;
		/// <summary>
		/// Null until the fuel type reading history is first loaded.
		/// </summary>
		private List<ComponentFuelTypeReadingHistoryDetail> _fuelTypeReadingHistory;

		/// <summary>
		/// Public fields, not properties, so writing them raises no change notice;
		/// UpdateMeterReadings calls Validate right after writing them so the new limits take
		/// effect.
		/// </summary>
		public int? ParentRunningHours = null;
		public int? ParentMeterTotalReading = null;
		/// <summary>
		/// Public field read only by the MeterTotalReading validation, so a change counts from the
		/// next validation run.
		/// </summary>
		public bool IsMeterReadingMandatory = false;
		private bool _isCounterReadingUpdated;
		/// <summary>
		/// Assigned by the parent in an object initializer after the child's constructor has
		/// finished, so it is still null during the child's own OnInitialised; it points at the
		/// parent's UpdateMeterReadings.
		/// </summary>
		public Action<SearchCounterResponse> UpdateParentReadings;
		#endregion

		#region Constructors

		/// <summary>
		/// Both entity constructors leave the interval type id and update access at their defaults,
		/// so any fuel mode children built in OnInitialised get a null interval type id and no
		/// update access.
		/// </summary>
		public SearchCounterResponseViewModel(SearchCounterResponse entity, INavigationContext context)
			: base(entity, context)
		{
			OnInitialised();
		}

		/// <summary>
		/// Passes isStartMarkingDirty through to the base class with the other base flags fixed;
		/// initialisation is otherwise the same as the first constructor.
		/// </summary>
		public SearchCounterResponseViewModel(SearchCounterResponse entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		/// <summary>
		/// Wraps a new, empty counter.
		/// </summary>
		public SearchCounterResponseViewModel(INavigationContext context)
			: base(new SearchCounterResponse(), context, true, true, true)
		{
			// OnInitialised runs after the base class has taken the new entity, so fuel mode
			// children are built only if that entity already lists fuel modes.
			OnInitialised();
		}

		/// <summary>
		/// A fuel mode of a dual fuel meter: it takes its parent's interval type and update access,
		/// and its number among the parent's fuel modes.
		/// </summary>
		public SearchCounterResponseViewModel(SearchCounterResponse entity, INavigationContext context, string intervalTypeId, bool isCounterReadingUpdateAccess, int fuelModeNumber)
			: base(entity, context)
		{
			// These fields are written before OnInitialised because it passes them on to any fuel
			// modes this child itself holds.
			_intervalTypeId = intervalTypeId;
			_isCounterReadingUpdateAccess = isCounterReadingUpdateAccess;
			// FuelModeNumber is get-only, so this constructor is the only place it gets a value;
			// every other constructor leaves it 0.
			FuelModeNumber = fuelModeNumber;
			OnInitialised();
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// The number of this fuel mode among its parent meter's fuel modes, from 1.
		/// </summary>
		public int FuelModeNumber { get; }

		#region SearchCounterResponse Properties

		public DateTime StartDate
		{
			// Every entity-backed property follows one pattern: a null Entity reads as the type's
			// default and ignores writes, dirty is marked only on a real change, and the change
			// notice is raised on every write while Entity exists.
			get { return Entity == null ? default(DateTime) : Entity.StartDate; }
			set
			{
				if (Entity != null)
				{
					if (!(Equals(Entity.StartDate, value)))
					{
						Entity.StartDate = value;
						base.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => StartDate);
				}
			}
		}
		public DateTime? LastRunTimeDate
		{
			get { return Entity == null ? default(DateTime?) : Entity.LastRunTimeDate; }
			set
			{
				if (Entity != null)
				{
					if (!(Equals(Entity.LastRunTimeDate, value)))
					{
						Entity.LastRunTimeDate = value;
						base.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => LastRunTimeDate);
				}
			}
		}
		public int? ActualAverage
		{
			get { return Entity == null ? default(int?) : Entity.ActualAverage; }
			set
			{
				if (Entity != null)
				{
					if (!(Equals(Entity.ActualAverage, value)))
					{
						Entity.ActualAverage = value;
						base.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ActualAverage);
				}
			}
		}
		public int? RunningHours
		{
			get { return Entity == null ? default(int?) : Entity.RunningHours; }
			set
			{
				if (Entity != null)
				{
					if (!(Equals(Entity.RunningHours, value)))
					{
						Entity.RunningHours = value;
						// Example with LastRunTime 3000 and LastMeterReading 1200: setting 40
						// makes TotalRunningHours 3040 and MeterTotalReading 1240. That total
						// works RunningHours back to 1240 - 1200 = 40, equal to the stored value,
						// so the chain ends. The parent callback then runs twice, once from each
						// handler.
						base.AddConditionalIsDirty();

						// Running hours feed both totals, so a change here recalculates
						// TotalRunningHours and MeterTotalReading, then pushes this fuel mode's
						// values up to the parent meter.
						this.OnRunningHoursChanged();
					}
					// Raised after OnRunningHoursChanged, so the recalculated totals have already
					// sent their notices before RunningHours does.
					RaisePropertyChanged(() => RunningHours);
				}
			}
		}
		public int? TotalRunningHours
		{
			get { return Entity == null ? default(int?) : Entity.TotalRunningHours; }
			set
			{
				if (Entity != null)
				{
					if (!(Equals(Entity.TotalRunningHours, value)))
					{
						// Setting the total directly changes nothing else; RunningHours is not
						// worked back from it.
						Entity.TotalRunningHours = value;
						base.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => TotalRunningHours);
				}
			}
		}
		public DateTime UpdatedOn
		{
			get { return Entity == null ? default(DateTime) : Entity.UpdatedOn; }
			set
			{
				if (Entity != null)
				{
					if (!(Equals(Entity.UpdatedOn, value)))
					{
						Entity.UpdatedOn = value;
						base.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UpdatedOn);
				}
			}
		}
		public int? MeterTotalReading
		{
			get { return Entity == null ? default(int?) : Entity.MeterTotalReading; }
			set
			{
				if (Entity != null)
				{
					// Example: with LastMeterReading 1200, entering 1250 sets RunningHours to 50.
					// That sets TotalRunningHours to LastRunTime + 50 and this total again to
					// 1250, which is unchanged.
					if (!(Equals(Entity.MeterTotalReading, value)))
					{
						Entity.MeterTotalReading = value;
						base.AddConditionalIsDirty();

						// Setting MeterTotalReading recalculates RunningHours, which in turn
						// recalculates MeterTotalReading; the second set matches the stored value,
						// so the equality check stops the loop.
						this.OnMeterTotalReadingChanged();
					}
					RaisePropertyChanged(() => MeterTotalReading);
				}
			}
		}
		public int? LastMeterReading
		{
			get { return Entity == null ? default(int?) : Entity.LastMeterReading; }
			set
			{
				if (Entity != null)
				{
					if (!(Equals(Entity.LastMeterReading, value)))
					{
						Entity.LastMeterReading = value;
						base.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => LastMeterReading);
				}
			}
		}
		public DateTime? NewMeterReplacementDate
		{
			get { return Entity == null ? default(DateTime?) : Entity.NewMeterReplacementDate; }
			set
			{
				if (Entity != null)
				{
					if (!(Equals(Entity.NewMeterReplacementDate, value)))
					{
						Entity.NewMeterReplacementDate = value;
						base.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => NewMeterReplacementDate);
				}
			}
		}
		public int? NewMeterReading
		{
			get { return Entity == null ? default(int?) : Entity.NewMeterReading; }
			set
			{
				if (Entity != null)
				{
					if (!(Equals(Entity.NewMeterReading, value)))
					{
						Entity.NewMeterReading = value;
						base.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => NewMeterReading);
				}
			}
		}
		/// <summary>
		/// Only stored; whether fuel mode children are built depends on the entity's
		/// ComponentFuelModes list alone.
		/// </summary>
		public bool? IsDuelFuelApplicable
		{
			get { return Entity == null ? default(bool?) : Entity.IsDuelFuelApplicable; }
			set
			{
				if (Entity != null)
				{
					if (!(Equals(Entity.IsDuelFuelApplicable, value)))
					{
						Entity.IsDuelFuelApplicable = value;
						base.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsDuelFuelApplicable);
				}
			}
		}

		#endregion

		#endregion

		#region Private Methods

		private void OnInitialised()
		{
			if (!(string.IsNullOrWhiteSpace(MeterConditionId)))
			{
				// Broken and calibrated flags are set only when a condition id exists; otherwise
				// both keep their previous values.
				this._isMeterBroken = MeterConditionId == EnumsHelper.GetKeyValue(ComponentMeterCondition.MaintenanceRequiredMeterBroken) || MeterConditionId == EnumsHelper.GetKeyValue(ComponentMeterCondition.ReplacementRequired);
				RaisePropertyChanged(() => IsMeterBroken);

				_isMeterCalibrated = MeterConditionId == EnumsHelper.GetKeyValue(ComponentMeterCondition.CalibrationStopServiceRequired) || MeterConditionId == EnumsHelper.GetKeyValue(ComponentMeterCondition.CalibrationFurtherUsePermitted);
				RaisePropertyChanged(() => IsMeterCalibrated);
			}
			// A counter is its own parent meter when both run time ids match.
			_isParentMeter = ComponentRunTimeId == ParentComponentRunTimeId;
			// Two null ids compare equal, so a counter with neither id also counts as a parent
			// meter.
			RaisePropertyChanged(() => IsParentMeter);

			// Children are built only for a non-empty list; otherwise ComponentFuelModes keeps its
			// current value, which is null for a new instance.
			if (Entity != null && Entity.ComponentFuelModes != null && Entity.ComponentFuelModes.Any())
			{
				// The counter is pre-incremented, so child fuel modes are numbered from 1.
				int counter = 0;
				// Each child gets this instance's interval type id and update access as they are
				// now. Its callback is this instance's UpdateMeterReadings, so a child's reading
				// change is handled by the parent that built it.
				ComponentFuelModes = new SpecialisedObservableCollection<SearchCounterResponseViewModel>(
				  base.NavigationContext, Entity.ComponentFuelModes
						.Select(x => new SearchCounterResponseViewModel(x, base.NavigationContext, _intervalTypeId, _isCounterReadingUpdateAccess, ++counter)
						{
							UpdateParentReadings = this.UpdateMeterReadings
						}));
			}
			// Registered last, once flags and children exist; each rule reads current values
			// whenever it runs, not values captured here.
			CreateValidations();
		}

		/// <summary>
		/// Order matters: TotalRunningHours is set first, then MeterTotalReading. That setter
		/// reaches CalculateRunningHours and the parent callback before this method reports upward
		/// itself.
		/// </summary>
		private void OnRunningHoursChanged()
		{
			this.CalculateTotalRunningHours();
			this.CalculateTotalMeterReading();

			// Only fuel mode rows, which have a meter mode id, report upward; a parent meter with
			// no callback stops here.
			if (!(string.IsNullOrWhiteSpace(MlaIdMeterMode))
				&& this.UpdateParentReadings != null
				&& Entity != null)
			{
				this.UpdateParentReadings(Entity);
			}
		}
		/// <summary>
		/// Only works RunningHours back from the new total; the RunningHours setter then refreshes
		/// TotalRunningHours and sets this total again to the same number.
		/// </summary>
		private void OnMeterTotalReadingChanged()
		{
			this.CalculateRunningHours();

			// A fuel mode reports here even when the RunningHours it produced was unchanged.
			if (!(string.IsNullOrWhiteSpace(MlaIdMeterMode))
				&& this.UpdateParentReadings != null
				&& Entity != null)
			{
				this.UpdateParentReadings(Entity);
			}
		}

		#endregion

		#region Commands

		private RelayCommand _viewCounterMeterBrokenDetailCommand;

		/// <summary>
		/// Created on first read and reused after that, so every binding shares one command
		/// instance.
		/// </summary>
		public RelayCommand ViewCounterMeterBrokenDetailCommand
		{
			get { return _viewCounterMeterBrokenDetailCommand ?? (_viewCounterMeterBrokenDetailCommand = new RelayCommand(this.ViewCounterMeterBrokenDetail)); }
		}

		private RelayCommand _viewCounterMeterCalibrationDetailCommand;

		public RelayCommand ViewCounterMeterCalibrationDetailCommand
		{
			get { return _viewCounterMeterCalibrationDetailCommand ?? (_viewCounterMeterCalibrationDetailCommand = new RelayCommand(this.ViewCounterMeterCalibrationDetail)); }
		}

		#endregion

		#region Private Methods

		private void CalculateTotalRunningHours()
		{
			// LastRunTime reads as 0 when Entity is null.
			int lastRunTime = this.LastRunTime;

			// Example: LastRunTime 3000 plus 40 running hours gives a total of 3040; null running
			// hours clear the total instead of leaving a stale figure.
			TotalRunningHours = RunningHours == null ? default(int?) : lastRunTime + RunningHours.GetValueOrDefault();
		}

		/// <summary>
		/// The result goes negative when the total is below the last reading, for example 1150 -
		/// 1200 = -50, and the RunningHours validation then reports it.
		/// </summary>
		private void CalculateRunningHours()
		{
			// A missing last reading counts as zero. Example: total 1250 with last reading 1200
			// gives 50 running hours; a null total clears RunningHours.
			RunningHours = MeterTotalReading == null ? default(int?) : MeterTotalReading.GetValueOrDefault() - LastMeterReading.GetValueOrDefault();
		}

		/// <summary>
		/// Each rule returns an empty string to pass or a message to fail. Every check returns at
		/// once, so only the first failing check of a rule is reported.
		/// </summary>
		private void CreateValidations()
		{
			base.AddPropertyValidation(() => TotalRunningHours, () =>
			{
				// A null total passes. Example: with LastRunTime 3000, 2990 is rejected and 3000
				// accepted.
				if (TotalRunningHours != null && TotalRunningHours < LastRunTime)
				{					
					return $"Total Running Hours should be greater than equal to {this.LastRunTime}";
				}

				return string.Empty;
			});

			base.AddPropertyValidation(() => RunningHours, () =>
			{
				// Zero passes; only negatives fail here, with IntervalType naming the unit in the
				// message.
				if (RunningHours != null && RunningHours < 0)
				{
					return $"{IntervalType} should be greater than zero.";
				}

				// A fuel mode may not run longer than its parent meter; the check is skipped until
				// the parent value has been pushed down.
				if (!(string.IsNullOrWhiteSpace(MlaIdMeterMode)) &&
					ParentRunningHours != null && RunningHours != null && RunningHours.GetValueOrDefault() > ParentRunningHours.GetValueOrDefault())
				{
					return $"Value cannot be greater than {ParentRunningHours}.";
				}

				// Going over MaxRunningHours gives a message only for the interval types handled
				// by CheckValidRunningHours; any other type returns empty and passes.
				if (RunningHours != null && RunningHours > MaxRunningHours)
				{
					return CheckValidRunningHours();
				}

				return string.Empty;
			});

			base.AddPropertyValidation(() => MeterTotalReading, () =>
			{
				// A blank reading is accepted unless the caller sets IsMeterReadingMandatory.
				if (IsMeterReadingMandatory && MeterTotalReading == null)
				{
					return "Meter reading cannot be blank.";
				}

				// A null LastMeterReading makes this comparison false, so any total is then
				// accepted.
				if (MeterTotalReading != null && MeterTotalReading < LastMeterReading)
				{					
					return $"Total Meter Reading should be greater than equal to {this.LastMeterReading}";
				}

				// A fuel mode row may not exceed its parent's total reading; for example, a parent
				// total of 5000 rejects a child total of 5001.
				if (!(string.IsNullOrWhiteSpace(MlaIdMeterMode)) &&
					ParentMeterTotalReading != null && MeterTotalReading != null && MeterTotalReading.GetValueOrDefault() > ParentMeterTotalReading.GetValueOrDefault())
				{
					return $"Value cannot be greater than {ParentMeterTotalReading}.";
				}

				return string.Empty;
			});
		}

		/// <summary>
		/// Reached only when RunningHours exceeds MaxRunningHours. It picks a message from
		/// IntervalTypeId, and an empty result lets the excess through.
		/// </summary>
		private string CheckValidRunningHours()
		{
			// Users with counter reading update access may go over the engine hours limit;
			// revolutions and events are still rejected.
			if (!this._isCounterReadingUpdateAccess && IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Engine))
			{
				return "Running Hours is invalid.";
			}
			if (IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Revolutions))
			{
				return "Revolutions are invalid.";
			}
			if (IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Events))
			{
				return "Events are invalid.";
			}
			return string.Empty;
		}

		private void CalculateTotalMeterReading()
		{
			int lastMeterReading = this.LastMeterReading.GetValueOrDefault();

			// Mirrors the total running hours rule on the meter side: last reading 1200 plus 40
			// gives 1240, and a missing last reading counts as zero.
			MeterTotalReading = RunningHours == null ? default(int?) : lastMeterReading + RunningHours.GetValueOrDefault();
		}

		/// <summary>
		/// As an async void command handler, it returns to the command at the first await, and
		/// FuelTypeReadingHistory is set later when the load completes.
		/// </summary>
		private async void ViewFuelTypeReadingHistoryDetail()
		{
			// Loads the fuel mode readings behind this history entry for the view to show.
			await GetFuelTypeReadingHistoryAsync();
		}

		private void ViewCounterMeterBrokenDetail()
		{
			// Built from the current vessel, component, history and interval type values; none of
			// them is checked for null here.
			PMSNavigationParameter parameter = new PMSNavigationParameter
			{
				VesselId = VesselId,
				ComponentId = ComponentId,
				ComponentRuntimeHistoryId = RunTimeHistoryId,
				IntervalTypeId = IntervalTypeId
			};
			base.VMService.ModuleNavigationService.PlannedMaintenance.NavigateToViewCounterMeterBrokenDetail(base.NavigationContext, parameter);
		}
		private void ViewCounterMeterCalibrationDetail()
		{
			// Same parameter as the broken detail view, sent to the calibration detail view
			// instead.
			PMSNavigationParameter parameter = new PMSNavigationParameter
			{
				VesselId = VesselId,
				ComponentId = ComponentId,
				ComponentRuntimeHistoryId = RunTimeHistoryId,
				IntervalTypeId = IntervalTypeId
			};
			base.VMService.ModuleNavigationService.PlannedMaintenance.NavigateToViewCounterMeterCalibrationDetail(base.NavigationContext, parameter);
		}

		/// <summary>
		/// Runs on the parent meter, reached through a child's UpdateParentReadings with that
		/// child's entity. The first step works on the entity list and the second on the view model
		/// list, and either is skipped when ComponentFuelModes is null or empty.
		/// </summary>
		private void UpdateMeterReadings(SearchCounterResponse fuel)
		{
			// The fuel mode is found by meter mode id, and only its first match in the entity list
			// gets the copied readings.
			if (fuel != null && Entity != null && Entity.ComponentFuelModes != null && ComponentFuelModes != null && ComponentFuelModes.Any())
			{
				var update = Entity.ComponentFuelModes.FirstOrDefault(x => x.MlaIdMeterMode == fuel.MlaIdMeterMode);
				if (update != null)
				{
					// Only these three readings are written; other values on the list item keep
					// their values.
					update.MeterTotalReading = fuel.MeterTotalReading;
					update.RunningHours = fuel.RunningHours;
					update.TotalRunningHours = fuel.TotalRunningHours;
				}
			}
			// Every child, not only the one that changed, gets the parent totals again and is
			// revalidated, because the parent limits apply to all of them.
			if (ComponentFuelModes != null && ComponentFuelModes.Any())
			{
				// ToList takes a snapshot, so the loop works on a fixed list.
				ComponentFuelModes.ToList().ForEach(x =>
				{
					// The limits are the parent's own RunningHours and total, not a sum over fuel
					// modes. With parent running hours of 100, a child set to 120 fails its
					// RunningHours validation.
					x.ParentRunningHours = this.RunningHours;
					x.ParentMeterTotalReading = this.MeterTotalReading;
					x.Validate();
				});
			}
		}

		private async System.Threading.Tasks.Task GetFuelTypeReadingHistoryAsync()
		{
			// Busy is removed in finally, so the busy count goes back down whether the data call
			// returns, is cancelled or throws.
			base.AddIsBusy();
			// Releases the previous token before a new load, so an older request can no longer set
			// the history.
			base.ReleaseCurrentCancelationToken();
			var cancelToken = base.CreateCurrentCancelationToken();
			List<ComponentFuelTypeReadingHistoryDetail> history = null;
			try
			{
				if (!(string.IsNullOrWhiteSpace(RunTimeHistoryId)))
				{
					// A cancellation surfaces as OperationCanceledException and is caught below,
					// leaving history null.
					history = await base.VMService.DataService.VesselPMSService.GetComponentFuelTypeReadingHistoryDetail(this.RunTimeHistoryId, cancelToken);
				}
			}
			catch (OperationCanceledException) { }
			finally
			{
				base.RemoveIsBusy();
			}
			// The history is never left null: an empty or failed load, or a missing history id,
			// gives an empty list.
			if (history != null && history.Any())
			{
				FuelTypeReadingHistory = history;
			}
			else
			{
				FuelTypeReadingHistory = new List<ComponentFuelTypeReadingHistoryDetail>();
			}
		}

		#endregion

		#region Cleanup

		private RelayCommand _viewFuelTypeReadingHistoryDetailCommand;

		public RelayCommand ViewFuelTypeReadingHistoryDetailCommand
		{
			get { return _viewFuelTypeReadingHistoryDetailCommand ?? (_viewFuelTypeReadingHistoryDetailCommand = new RelayCommand(this.ViewFuelTypeReadingHistoryDetail)); }
		}

		public override void Cleanup()
		{
			// Clearing these fields drops the delegates that point at this instance; reading a
			// command property after Cleanup would build a new command.
			this._viewCounterMeterBrokenDetailCommand = null;
			this._viewCounterMeterCalibrationDetailCommand = null;
			_viewFuelTypeReadingHistoryDetailCommand = null;
			// Fuel mode children are cleaned up before the base class so their own commands and
			// collections are released too.
			if (_componentFuelModes != null)
			{
				_componentFuelModes.Cleanup();
				_componentFuelModes = null;
			}
			if (_fuelTypeReadingHistory != null)
			{
				// The list is cleared before being dropped, so anything else holding the same list
				// sees it empty.
				_fuelTypeReadingHistory.Clear();
				_fuelTypeReadingHistory = null;
			}
			base.Cleanup();
		}
		#endregion

        /// <summary>
        /// MaxRunningHours through FuelTypeReadingHistory live only in the view model. They never
        /// mark the record dirty and raise a change notice on every set, even with the same value.
        /// </summary>
        public int MaxRunningHours
        {
            get { return _maxRunningHours; }
            set
            {
                _maxRunningHours = value;
                RaisePropertyChanged(() => MaxRunningHours);
            }
        }

        /// <summary>
        /// Read by CheckValidRunningHours and the navigation parameters; changing it does not rerun
        /// validation or reach fuel mode children.
        /// </summary>
        public string IntervalTypeId
        {
            get { return _intervalTypeId; }
            set
            {
                _intervalTypeId = value;
                RaisePropertyChanged(() => IntervalTypeId);
            }
        }

        /// <summary>
        /// The setter does not change MeterConditionId, and OnInitialised writes only the backing
        /// field.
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

        public bool IsMeterCalibrated
        {
            get { return _isMeterCalibrated; }
            set
            {
                _isMeterCalibrated = value;
                RaisePropertyChanged(() => IsMeterCalibrated);
            }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public bool IsParentMeter
        {
            get { return _isParentMeter; }
            set
            {
                _isParentMeter = value;
                RaisePropertyChanged(() => IsParentMeter);
            }
        }

        /// <summary>
        /// UpdateMeterReadings reads this on the parent; a null or empty collection makes that
        /// method skip both of its steps.
        /// </summary>
        public SpecialisedObservableCollection<SearchCounterResponseViewModel> ComponentFuelModes
        {
            get { return _componentFuelModes; }
            set
            {
                _componentFuelModes = value;
                RaisePropertyChanged(() => ComponentFuelModes);
            }
        }

        /// <summary>
        /// Only a new list reference raises a notice, as when GetFuelTypeReadingHistoryAsync
        /// assigns one; changes inside the list do not.
        /// </summary>
        public List<ComponentFuelTypeReadingHistoryDetail> FuelTypeReadingHistory
        {
            get { return _fuelTypeReadingHistory; }
            set
            {
                _fuelTypeReadingHistory = value;
                RaisePropertyChanged(() => FuelTypeReadingHistory);
            }
        }

        public string ComponentId
        {
            // Follows the same null and dirty rules as the entity-backed properties above.
            get { return Entity != null ? Entity.ComponentId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ComponentId);
                }
            }
        }

        public string ComponentRunTimeId
        {
            // Compared with ParentComponentRunTimeId only in OnInitialised, so changing either
            // later leaves IsParentMeter as it was.
            get { return Entity != null ? Entity.ComponentRunTimeId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentRunTimeId, value))
                    {
                        Entity.ComponentRunTimeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ComponentRunTimeId);
                }
            }
        }

        public string ParentComponentRunTimeId
        {
            get { return Entity != null ? Entity.ParentComponentRunTimeId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentComponentRunTimeId, value))
                    {
                        Entity.ParentComponentRunTimeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ParentComponentRunTimeId);
                }
            }
        }

        /// <summary>
        /// A non-blank value marks this row as a fuel mode. It turns on the upward report and the
        /// parent limit checks, and UpdateMeterReadings matches list items by it.
        /// </summary>
        public string MlaIdMeterMode
        {
            get { return Entity != null ? Entity.MlaIdMeterMode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MlaIdMeterMode, value))
                    {
                        Entity.MlaIdMeterMode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MlaIdMeterMode);
                }
            }
        }

        /// <summary>
        /// Non-nullable, so a missing Entity reads as 0. It is the floor for TotalRunningHours and
        /// the base of CalculateTotalRunningHours, and changing it does not recalculate the total.
        /// </summary>
        public int LastRunTime
        {
            get { return Entity != null ? Entity.LastRunTime : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastRunTime, value))
                    {
                        Entity.LastRunTime = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LastRunTime);
                }
            }
        }

        /// <summary>
        /// Sent as the history id when navigating and used to load fuel type reading history; a
        /// blank id loads nothing.
        /// </summary>
        public string RunTimeHistoryId
        {
            get { return Entity != null ? Entity.RunTimeHistoryId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RunTimeHistoryId, value))
                    {
                        Entity.RunTimeHistoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RunTimeHistoryId);
                }
            }
        }

        /// <summary>
        /// Read only in OnInitialised, so setting it later does not update IsMeterBroken or
        /// IsMeterCalibrated.
        /// </summary>
        public string MeterConditionId
        {
            get { return Entity != null ? Entity.MeterConditionId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MeterConditionId, value))
                    {
                        Entity.MeterConditionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MeterConditionId);
                }
            }
        }

		/// <summary>
		/// Used as the unit name in the negative RunningHours message; the interval type checks
		/// themselves use IntervalTypeId.
		/// </summary>
		public string IntervalType
		{
			get { return Entity == null ? default(string) : Entity.IntervalType; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.IntervalType, value))
					{
						Entity.IntervalType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IntervalType);
				}
			}
		}

	    public string ComponentName
	    {
	        get { return Entity != null ? Entity.ComponentName : default(string); }
	        set
	        {
	            if (Entity != null)
	            {
	                if (!object.Equals(Entity.ComponentName, value))
	                {
	                    Entity.ComponentName = value;
	                    AddConditionalIsDirty();
	                }
	                RaisePropertyChanged(() => this.ComponentName);
	            }
	        }
	    }

	    private string _componentPosition;

	    public string ComponentPosition
	    {
	        get { return _componentPosition; }
	        // Set raises a change notice only when the value differs, unlike the hand-written
	        // setters above.
	        set { Set(() => ComponentPosition, ref _componentPosition, value); }
	    }

	    public int ForecastedRunTime
	    {
	        get { return Entity != null ? Entity.ForecastedRunTime : default(int); }
	        set
	        {
	            if (Entity != null)
	            {
	                if (!object.Equals(Entity.ForecastedRunTime, value))
	                {
	                    Entity.ForecastedRunTime = value;
	                    AddConditionalIsDirty();
	                }
	                RaisePropertyChanged(() => this.ForecastedRunTime);
	            }
	        }
	    }

	    private bool _isCounterReadingUpdatedValue;

	    public bool IsCounterReadingUpdated
	    {
	        get { return _isCounterReadingUpdatedValue; }
	        set { Set(() => IsCounterReadingUpdated, ref _isCounterReadingUpdatedValue, value); }
	    }

	    private bool _isEnableValue;

	    public bool IsEnable
	    {
	        get { return _isEnableValue; }
	        set { Set(() => IsEnable, ref _isEnableValue, value); }
	    }

	    private bool _isReadOnly;

	    public bool IsReadOnly
	    {
	        get { return _isReadOnly; }
	        set { Set(() => IsReadOnly, ref _isReadOnly, value); }
	    }

	    private int _startRunTime;

	    public int StartRunTime
	    {
	        get { return _startRunTime; }
	        set { Set(() => StartRunTime, ref _startRunTime, value); }
	    }
	}
}
