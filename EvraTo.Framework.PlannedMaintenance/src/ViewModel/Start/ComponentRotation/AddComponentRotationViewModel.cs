/*
 * Runs the form that records one component rotation. The user picks a root system area, then one
 * of its child areas, which loads the active components that can be dismounted. Choosing a
 * dismounting component loads three things at once: received inactive components of the same model
 * to mount, the jobs mapped to it, and its parent's counter readings around the rotation date.
 * Choosing a mounting component flags which of those jobs also map to it. Each loader takes the
 * shared current cancellation token and the busy counter. RefreshAsync must run first, because it
 * creates the ComponentRotation object that the loaders and Save dereference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentRotation
{
	public class AddComponentRotationViewModel : BaseNavigationViewModel
	{
		/// <summary>
		/// Read from the "ParentId" refresh parameter. It is the messenger token for the success
		/// message and the prefix of the landing-basket token.
		/// </summary>
		private string _parentId;
		/// <summary>
		/// Read from the "VesselId" refresh parameter. While it is blank, the active and inactive
		/// component lookups skip the service call.
		/// </summary>
		private string _vesselId;
		/// <summary>
		/// Job ids returned for the selected mounting component, matched against each MappedJobs
		/// entry's PjbId.
		/// </summary>
		private List<string> _mountingComponentMappedJobs;
		/// <summary>
		/// Every system area fetched in one call. Entries with a blank CrsIdParent are roots; the
		/// others are children linked to a root through CrsIdParent equal to its CrsId.
		/// </summary>
		private List<ComponentRotationSystemArea> _crSystemAreaList;
		private List<ComponentRotationSystemArea> _parentSystemAreaList;

		private ComponentRotationSystemArea _selectedParentSystemArea;

		private SpecialisedObservableCollection<ComponentDetailsViewModel> _dismountingComponentList;

		private ComponentDetailsViewModel _selectedDismountingComponent;

		private SpecialisedObservableCollection<ComponentDetailsViewModel> _mountingComponentList;

		private ComponentDetailsViewModel _selectedMountingComponent;

		private SpecialisedObservableCollection<ComponentScheduleTaskViewModel> _mappedJobs;

		private CounterReadingCollectionViewModel _parentComponentCounterReadings;

		private ComponentRotationResponseViewModel _componentRotation;

		private SpecialisedObservableCollection<ComponentRotationSystemArea> _systemAreaList;
		private ComponentRotationSystemArea _selectedSystemArea;
		private bool _addToLandingBasket;
		private string _position;
		/// <summary>
		/// Created on first access of SaveCommand. Until then RaiseCommandChanges does nothing.
		/// </summary>
		private RelayCommand _saveCommand = null;

		public List<ComponentRotationSystemArea> ParentSystemAreaList
		{
			get { return _parentSystemAreaList; }
			set
			{
				Set(() => ParentSystemAreaList, ref _parentSystemAreaList, value);
			}
		}

		public ComponentRotationSystemArea SelectedParentSystemArea
		{
			get { return _selectedParentSystemArea; }
			set
			{
				// A null selection, as set during Cleanup, skips the handler, so the child list is
				// left as it is.
				if (Set(() => SelectedParentSystemArea, ref _selectedParentSystemArea, value))
				{
					if (SelectedParentSystemArea != null)
						OnSelectedParentSystemAreaChanged();
				}
			}
		}

		public SpecialisedObservableCollection<ComponentDetailsViewModel> DismountingComponentList
		{
			get { return _dismountingComponentList; }
			set
			{
				Set(() => DismountingComponentList, ref _dismountingComponentList, value);
			}
		}

		public ComponentDetailsViewModel SelectedDismountingComponent
		{
			get { return _selectedDismountingComponent; }
			set
			{
				// The handler also runs when the value becomes null, as it does in ClearData or
				// when the handler itself rejects a component, so command state is refreshed in
				// those cases too.
				if (Set(() => SelectedDismountingComponent, ref _selectedDismountingComponent, value))
				{
					OnSelectedDismountingComponentChanged();
				}
			}
		}

		public SpecialisedObservableCollection<ComponentDetailsViewModel> MountingComponentList
		{
			get { return _mountingComponentList; }
			set
			{
				Set(() => MountingComponentList, ref _mountingComponentList, value);
			}
		}

		public ComponentDetailsViewModel SelectedMountingComponent
		{
			get { return _selectedMountingComponent; }
			set
			{
				// Also runs on null. With no mounting component the handler only validates (which
				// passes), resets the rotation's counter flags and refreshes the command.
				if (Set(() => SelectedMountingComponent, ref _selectedMountingComponent, value))
				{
					OnSelectedMountingComponentChanged();
				}
			}
		}

		public SpecialisedObservableCollection<ComponentScheduleTaskViewModel> MappedJobs
		{
			get { return _mappedJobs; }
			set
			{
				Set(() => MappedJobs, ref _mappedJobs, value);
			}
		}

		public CounterReadingCollectionViewModel ParentComponentCounterReadings
		{
			get { return _parentComponentCounterReadings; }
			set { Set(() => ParentComponentCounterReadings, ref _parentComponentCounterReadings, value); }
		}

		public ComponentRotationResponseViewModel ComponentRotation
		{
			get { return _componentRotation; }
			set { Set(() => ComponentRotation, ref _componentRotation, value); }
		}

		public SpecialisedObservableCollection<ComponentRotationSystemArea> SystemAreaList
		{
			get { return _systemAreaList; }
			set { Set(() => SystemAreaList, ref _systemAreaList, value); }
		}

		public ComponentRotationSystemArea SelectedSystemArea
		{
			get { return _selectedSystemArea; }
			set
			{
				if (Set(() => SelectedSystemArea, ref _selectedSystemArea, value))
				{
					// Loads dismounting components only for a non-null area, so clearing the
					// selection does not start a fetch.
					if (SelectedSystemArea != null)
						OnSelectedSystemAreaChanged();
				}
			}
		}

		public bool AddToLandingBasket
		{
			get { return _addToLandingBasket; }
			set
			{
				// Toggling the flag marks the form dirty. SaveExecuted reads it later to decide
				// whether to send the landing-basket message.
				if (Set(() => AddToLandingBasket, ref _addToLandingBasket, value))
				{
					OnAddToLandingBasketChanged();
				}
			}
		}

		public string Position
		{
			get { return _position; }
			set
			{
				// The value is also pushed into the selected mounting component, which is where
				// Save reads the position from. With no mounting component selected, only this
				// property changes.
				if (Set(() => Position, ref _position, value))
				{
					if (_selectedMountingComponent != null)
					{
						_selectedMountingComponent.Position = value;
					}
				}
			}
		}

		public RelayCommand SaveCommand { get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); } }

		/// <summary>
		/// Outside the designer the constructor only passes the titles to the base. The lists stay
		/// null until the loaders fill them, so the handlers test them for null before use.
		/// </summary>
		public AddComponentRotationViewModel() : base("Add Component Rotation", "Add Component Rotation", null)
		{
			if (IsInDesignMode)
			{
				var ctx = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

				DismountingComponentList = new SpecialisedObservableCollection<ComponentDetailsViewModel>(ctx, new List<ComponentDetailsViewModel> {
						new ComponentDetailsViewModel(new  ComponentDetails() { ComponentName = "ME Cylinder Cover \"A\"", ParentComponentName="Main Engine", ParentPprId = "CPSS00000074", ParentPtrId = "CPSS00000074", Position = "ME Cyl.1", Type = "6S60MC-C8", TypeId = "MONA00000002",PtrId="CPSS00000153"}, ctx),
						new ComponentDetailsViewModel(new ComponentDetails() { ComponentName = "ME Cylinder Cover \"B\"", ParentComponentName="Main Engine", ParentPprId = "CPSS00000074", ParentPtrId = "CPSS00000074", Position = "ME Cyl.2" ,Type = "6S60MC-C8", TypeId = "MONA00000002", PtrId="CPSS00000162"}, ctx),
					});

				SelectedDismountingComponent = DismountingComponentList.FirstOrDefault();

				MountingComponentList = new SpecialisedObservableCollection<ComponentDetailsViewModel>(ctx, new List<ComponentDetailsViewModel> {
						new ComponentDetailsViewModel(new  ComponentDetails() { ComponentName = "ME Cylinder Cover \"G\"", Type="6S60MC-C8", TypeId="MONA00000002",PtrId="CPSS00000180", ComponentCounterTotalReading = 22999, LastReadingDate= new DateTime(2018,02,01)}, ctx),
					});

				SelectedDismountingComponent = MountingComponentList.FirstOrDefault();

				ParentComponentCounterReadings = new CounterReadingCollectionViewModel();

				MappedJobs = new SpecialisedObservableCollection<ComponentScheduleTaskViewModel>(
						ctx,
						new List<ComponentScheduleTaskViewModel>
							{
								new ComponentScheduleTaskViewModel(ctx) {JobName="ME Performance check", JobTypeShortCode ="CHK", JobIntervalType ="Counter Based", LastCompleteDate = new DateTime(2017,3,25), LastRunningHours=5025, NextDueDate = new DateTime(2017,6,24), RunningHoursFromValue = 600, RevolutionValue= 10000, EventsValue = 5}
							}
					);
			}
		}

		/// <summary>
		/// A parameter that is not a dictionary leaves the previous ids unchanged. A missing key
		/// sets that id to null.
		/// </summary>
		public override async Task RefreshAsync(object parameter)
		{
			var param = parameter as Dictionary<string, object>;
			if(param != null)
			{
				_vesselId = param.ContainsKey("VesselId") ? Convert.ToString(param["VesselId"]) : null;
				_parentId = param.ContainsKey("ParentId") ? Convert.ToString(param["ParentId"]) : null;
			}
		
			// A new rotation object is made on every refresh. Any property change on it re-checks
			// CanSave. A change of rotation date reloads the parent counter readings for that
			// date.
			ComponentRotation = new ComponentRotationResponseViewModel(NavigationContext);
			ComponentRotation.PropertyChanged += (sender, evantArgs) =>
			{
				RaiseCommandChanges();
			};

			ComponentRotation.OnRotationDateChanged = GetComponentReadings;
			
			ComponentRotation.SaveExecuted += ComponentRotation_SaveExecuted;

			// Awaited before the validation rules are registered, so the rules are added only
			// after the area list has loaded.
			await GetParentSystemAreaList();

			AddPropertyValidation(() => SelectedParentSystemArea, () => SelectedParentSystemArea == null ? "Parent System Area cannot be blank." : string.Empty);
			AddPropertyValidation(() => SelectedSystemArea, () => SelectedSystemArea == null ? "System Area cannot be blank." : string.Empty);
			AddPropertyValidation(() => Position, () => string.IsNullOrWhiteSpace(Position) ? "Mounting component position cannot be blank." : string.Empty);
		}

		public override void RaiseCommandChanges()
		{
			if (_saveCommand != null)
			{
				_saveCommand.RaiseCanExecuteChanged();
			}
		}

		/// <summary>
		/// Closing is blocked while any load or save holds the busy counter.
		/// </summary>
		public override bool CanClose()
		{
			return !IsBusy;
		}

		public override bool Validate()
		{
			// Runs before the base check rather than inside the && expression. Otherwise
			// short-circuiting would skip it, and its received-date alert would not appear.
			var valid =  ValidateMountingComponent();
			return base.Validate() && valid;
		}

		private async Task GetParentSystemAreaList()
		{
			AddIsBusy();
			// Replaced with an empty list first, so the view shows nothing while the call is in
			// flight and shows an empty list if the fetch yields nothing.
			ParentSystemAreaList = new List<ComponentRotationSystemArea>();

			// Every loader releases the current token before creating its own, so starting a load
			// does not cancel one still running.
			ReleaseCurrentCancelationToken();

			try
			{
				// If the call is cancelled, _crSystemAreaList keeps whatever an earlier call
				// stored.
				_crSystemAreaList = await VMService.DataService.VesselPMSService.GetComponentRotationSystemAreas(cancellationToken: CreateCurrentCancelationToken());
			}
			catch (OperationCanceledException) { }
			finally
			{
				RemoveIsBusy();
			}

			if (_crSystemAreaList != null && _crSystemAreaList.Any())
			{
				// Only root areas, those with a blank CrsIdParent, are offered as parents, sorted
				// by VesComponentName.
				ParentSystemAreaList = _crSystemAreaList.Where(item => string.IsNullOrWhiteSpace(item.CrsIdParent)).OrderBy(ord=> ord.VesComponentName).ToList();
			}
		}

		private void OnSelectedParentSystemAreaChanged()
		{
			// Any parent change clears the component selections, lists, readings and job data that
			// belonged to the previous area.
			ClearData();
			if (_crSystemAreaList != null && _crSystemAreaList.Any())
			{
				// Children are the areas whose CrsIdParent equals the selected root's CrsId. For
				// example, a root with CrsId X lists every area whose CrsIdParent is X, in name
				// order.
				SystemAreaList = new SpecialisedObservableCollection<ComponentRotationSystemArea>(NavigationContext, _crSystemAreaList.Where(item => !string.IsNullOrWhiteSpace(item.CrsIdParent) && item.CrsIdParent.Equals(SelectedParentSystemArea.CrsId)).OrderBy(ord=> ord.VesComponentName));
			}
			else
			{
				SystemAreaList = new SpecialisedObservableCollection<ComponentRotationSystemArea>(NavigationContext);
			}
		}

		private void OnSelectedSystemAreaChanged()
		{
			ClearData();
			// Started without awaiting. The setter returns at once and the lists are replaced when
			// the call completes.
			var task = GetActiveComponents();
			RaiseCommandChanges();
		}

		private void ClearData()
		{
			// The existing collections are emptied in place, not replaced. Nulling the selections
			// below fires their change handlers.
			if (ParentComponentCounterReadings != null)
			{
				ParentComponentCounterReadings.Clear();
			}

			if (MountingComponentList != null)
			{
				MountingComponentList.Clear();
			}

			if (SelectedMountingComponent != null)
			{
				SelectedMountingComponent = null;
			}

			if (DismountingComponentList != null)
			{
				DismountingComponentList.Clear();
			}

			if (SelectedDismountingComponent != null)
			{
				SelectedDismountingComponent = null;
			}

			if (MappedJobs != null)
			{
				MappedJobs.Clear();
			}

			if (_mountingComponentMappedJobs != null )
			{
				_mountingComponentMappedJobs.Clear();
			}
		}

		private async Task GetActiveComponents()
		{
			AddIsBusy();
			ReleaseCurrentCancelationToken();
			var cancelToken = CreateCurrentCancelationToken();

			List<ComponentDetails> activeComponents = null;

			// IsActive = true asks for the components currently fitted in the chosen child area.
			var request = new ComponentDetailRequest { VesselId = _vesselId, SystemAreaId = SelectedSystemArea != null ? SelectedSystemArea.PgrId : null, IsActive = true };

			try
			{
				// Without both a vessel id and an area id the call is skipped, and the else branch
				// below shows the empty list and its alert.
				if (request != null && !string.IsNullOrWhiteSpace(request.VesselId) && !string.IsNullOrWhiteSpace(request.SystemAreaId))
				{
					activeComponents = await VMService.DataService.VesselServiceCoreAPI.GetComponentsBySystemArea(request, cancelToken);
				}
			}
			catch (OperationCanceledException) { }
			finally
			{
				RemoveIsBusy();
			}

			// A cancelled or skipped call also leaves activeComponents null, so those cases show
			// the same "no dismounting component" alert.
			if (activeComponents != null && activeComponents.Any())
			{
				DismountingComponentList = new SpecialisedObservableCollection<ComponentDetailsViewModel>(NavigationContext, activeComponents.Select(x => new ComponentDetailsViewModel(x, NavigationContext)));
			}
			else
			{
				DismountingComponentList = new SpecialisedObservableCollection<ComponentDetailsViewModel>(NavigationContext);
				VMService.DialogService.AlertOnUI(Common.Model.MessageType.Info, "No dismounting component is available for selected rotating system area.");
			}
		}

		private void OnSelectedDismountingComponentChanged()
		{
			if (SelectedDismountingComponent != null)
			{
				// Mounting candidates are looked up by this component's TypeId. A component
				// without one is rejected, and the setter runs this handler again with null.
				if (string.IsNullOrWhiteSpace(SelectedDismountingComponent.TypeId))
				{
					VMService.DialogService.Alert("Please update Model No. before rotating the component in equipment maintainter.");
					SelectedDismountingComponent = null;
				}
				else
				{
					var res = GetDisMountingComponentDetails();
				}
			}
			RaiseCommandChanges();
		}

		private async Task GetDisMountingComponentDetails()
		{
			AddIsBusy();
			ReleaseCurrentCancelationToken();
			var cancelToken = CreateCurrentCancelationToken();

			try
			{
				// The three loads run concurrently on one token. Each catches cancellation itself,
				// so only other exceptions reach this task, which the caller discards.
				await Task.WhenAll(
										GetInActiveComponents(cancelToken),
										GetMappedJobsForComponent(SelectedDismountingComponent.PtrId, cancelToken),
										GetParentComponentCounterReadings(cancelToken)
									);
			}
			finally
			{
				RemoveIsBusy();
			}
		}

		private async Task GetInActiveComponents(CancellationToken cancelToken)
		{
			List<ComponentDetails> inActiveComponents = null;

			// Asks for inactive, received components in the same area with the same TypeId as the
			// dismounting component. The caller has already checked that this component and its
			// TypeId are present.
			var request = new ComponentDetailRequest { VesselId = _vesselId, SystemAreaId = SelectedSystemArea != null ? SelectedSystemArea.PgrId : null, IsActive = false, TypeId= SelectedDismountingComponent.TypeId, IsReceived = true};

			try
			{
				if (request != null && !string.IsNullOrWhiteSpace(request.VesselId) && !string.IsNullOrWhiteSpace(request.SystemAreaId)
					&& !string.IsNullOrWhiteSpace(request.TypeId))
				{
					inActiveComponents = await VMService.DataService.VesselServiceCoreAPI.GetComponentsBySystemArea(request, cancelToken);
				}
			}
			catch (OperationCanceledException) { }

			if (inActiveComponents != null && inActiveComponents.Any())
			{
				MountingComponentList = new SpecialisedObservableCollection<ComponentDetailsViewModel>(NavigationContext, inActiveComponents.Select(x => new ComponentDetailsViewModel(x, NavigationContext)));
			}
			else
			{
				MountingComponentList = new SpecialisedObservableCollection<ComponentDetailsViewModel>(NavigationContext);
				VMService.DialogService.AlertOnUI(Common.Model.MessageType.Info, "No inactive components of same model is available for component rotation.");
			}
		}

		private async Task GetParentComponentCounterReadings(CancellationToken cancelToken)
		{
			// Cleared first, so a reload for a new rotation date does not keep rows from the
			// previous date.
			if (ParentComponentCounterReadings != null)
			{
				ParentComponentCounterReadings.Clear();
			}
			List<ComponentRunningHoursReadingResponse> result = null;
			// Convert.ToDateTime of an empty nullable yields DateTime.MinValue. That request is
			// never sent, because the call below needs RotatedDate to have a value.
			var request = new ComponentRunningHoursReadingRequest {
				WorkDoneDate = Convert.ToDateTime(ComponentRotation.RotatedDate), ComponentId = SelectedDismountingComponent != null ? SelectedDismountingComponent.ParentPtrId : null
			};

			try
			{
				if (ComponentRotation.RotatedDate.HasValue && SelectedDismountingComponent != null)
				{
					result = await VMService.DataService.VesselServiceCoreAPI.GetComponentRunningHrsReading(request, cancelToken);
				}
			}
			catch (OperationCanceledException) { }

			// Rows are built even when the call was skipped or cancelled, as long as the parent id
			// exists. TransformCounterReadings always returns an editable "Present" row for the
			// user to fill in.
			if (SelectedDismountingComponent != null && !string.IsNullOrWhiteSpace(SelectedDismountingComponent.ParentPtrId))
			{
				List<ComponentReadingViewModel> runningHoursData = TransformCounterReadings(result);
				if ((runningHoursData != null) && runningHoursData.Any())
				{
					// Sorted by SortOrder, the rows read: Most Recent (1), Present (2), Previous
					// (3).
					ParentComponentCounterReadings = new CounterReadingCollectionViewModel(NavigationContext, runningHoursData.OrderBy(x => x.SortOrder).ToList());
					if (ParentComponentCounterReadings != null)
					{
						ComponentReadingViewModel item = null;

						// The meter readings are copied here because TransformCounterReadings
						// links only the reading values and dates into the Present row, not
						// MostRecentMeterReading or PreviousMeterReading.
						if(ParentComponentCounterReadings.Any(x => x.Category.Equals("Present")))
						item = ParentComponentCounterReadings.FirstOrDefault(x => x.Category.Equals("Present"));

						if(item != null)
						{
								if(ParentComponentCounterReadings.Any(x => x.Category.Equals("Most Recent")))
								{
									var mostRecentReading = ParentComponentCounterReadings.FirstOrDefault(x => x.Category.Equals("Most Recent"));
									if(mostRecentReading != null)
									{
										item.MostRecentReading = mostRecentReading.Reading;
										item.MostRecentMeterReading = mostRecentReading.MeterReading;
									}
								}
							
								if (ParentComponentCounterReadings.Any(x => x.Category.Equals("Previous")))
								{
									var previousReading = ParentComponentCounterReadings.FirstOrDefault(x => x.Category.Equals("Previous"));
									if (previousReading != null)
									{
										item.PreviousReading = previousReading.Reading;
										item.PreviousMeterReading = previousReading.MeterReading;
										item.PreviousDate = previousReading.ReadingDate;
									}
								}
						}
					}
				}
			}
		}

		/// <summary>
		/// Sorts readings by RunDate against the rotation date. Example with rotation date 10 Mar:
		/// a counter-based 1 Mar reading becomes "Previous" (order 3). A 10 Mar reading of any
		/// interval type fills the Present row and locks it. A counter-based 20 Mar reading becomes
		/// "Most Recent" (order 1). When RotatedDate is null, every comparison is false, so only
		/// the blank Present row is returned.
		/// </summary>
		private List<ComponentReadingViewModel> TransformCounterReadings(List<ComponentRunningHoursReadingResponse> readings)
		{
			List<ComponentReadingViewModel> result = new List<ComponentReadingViewModel>() { 
				new ComponentReadingViewModel(base.NavigationContext) { 
					Category  = "Present", 
					IntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.CounterBased), 
					ReadingDate = ComponentRotation.RotatedDate, 
					SortOrder=2, 
					IsReadingEditable=true
				} 
			};

			if (readings != null && readings.Any())
			{
				foreach (var item in readings)
				{
					if (item != null)
					{
						if (item.RunDate > ComponentRotation.RotatedDate)
						{
							if (item.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.CounterBased))
							{
								var recentReadingDetail = new ComponentReadingViewModel(NavigationContext)
								{
									Category = "Most Recent",
									IntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.CounterBased),
									ReadingDate = item.RunDate,
									Reading = item.RunningHours,
									SortOrder = 1,
									MeterReading = item.TotalMeterReading
								};
								if(result != null)
								result.Add(recentReadingDetail);
							}
						}
						else
						{
							if (item.RunDate == ComponentRotation.RotatedDate)
							{
								if(result!= null && result.Any(x=> x.Category.Equals("Present")))
								{ 
									var presentReading = result.FirstOrDefault(x => x.Category.Equals("Present"));
									// A reading on the rotation date itself becomes the present
									// value and makes it read-only. Readings of any interval type
									// qualify here.
									presentReading.Reading = item.RunningHours;
									presentReading.MeterReading = item.TotalMeterReading;
									presentReading.IsReadingEditable = false;
								}
							}
							else
							{
								if (item.RunDate < ComponentRotation.RotatedDate)
								{
									if (item.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.CounterBased))
									{
										var previousReading = new ComponentReadingViewModel(NavigationContext)
										{
											Category = "Previous",
											IntervalTypeId= EnumsHelper.GetKeyValue(JobIntervalType.CounterBased),
											ReadingDate = item.RunDate,
											Reading = item.RunningHours,
											MeterReading = item.TotalMeterReading,
											SortOrder = 3
										};
										if(result!= null)
										result.Add(previousReading);
									}
								}
							}
						}
					}
				}
			}

			// When several readings fall on one side of the date, the first one in input order is
			// linked as previous or most recent.
			if(result != null && result.Any())
			{
				var item = result.FirstOrDefault(x => x.Category.Equals("Present"));
				var previous = result.FirstOrDefault(x => x.Category.Equals("Previous"));
				var mostRecent = result.FirstOrDefault(x => x.Category.Equals("Most Recent"));

				if (item != null)
				{
					if (previous != null)
					{
						item.PreviousDate = previous.ReadingDate;
						item.PreviousReading = previous.Reading;
						item.PreviousReadingDetail = previous;
					}

					if (mostRecent != null)
					{
						item.MostRecentReadingDetail = mostRecent;
						item.MostRecentReading = mostRecent.Reading;
						item.MostRecentReadingDetail = mostRecent;
					}
				}
			}
			return result;
		}

		private async Task GetMappedJobsForComponent(string componentId, CancellationToken token)
		{
			List<ComponentScheduleTask> result = null;
			// A blank component id skips the call, which leads to an empty job list.
			try { if (!string.IsNullOrWhiteSpace(componentId)) { result = await VMService.DataService.VesselServiceCoreAPI.GetMappedJobsForComponent(componentId, token); } } catch (OperationCanceledException) { }

			if (result != null && result.Any())
			{
				MappedJobs = new SpecialisedObservableCollection<ComponentScheduleTaskViewModel>(NavigationContext, result.Select(x => new ComponentScheduleTaskViewModel(x, NavigationContext, componentId)));
				// Iterates a copy of the collection so that SetIntervalValues can raise change
				// notifications without disturbing the loop.
				MappedJobs.ToList().ForEach(j => j.SetIntervalValues());
			}
			else
			{
				MappedJobs = new SpecialisedObservableCollection<ComponentScheduleTaskViewModel>(NavigationContext);
			}
		}

		private void OnSelectedMountingComponentChanged()
		{
			// Runs for its received-date alert when the selection changes. The result is not used
			// here.
			var valid = ValidateMountingComponent();
			if (_componentRotation != null)
			{
				// Both counter options are turned off whenever the mounting component changes.
				_componentRotation.RetainLastCounterReading = _componentRotation.ResetCounterToZero = false;
			}

			if (_selectedDismountingComponent != null && _selectedMountingComponent != null)
			{
				// The position defaults to the dismounting component's position and is written
				// into the new mounting component through the Position setter.
				Position = _selectedDismountingComponent.Position;
			}

			if (SelectedMountingComponent != null)
			{
				var res2 = GetMappedJobsForMountingComponent(SelectedMountingComponent.PtrId);
			}

			RaiseCommandChanges();
		}

		/// <summary>
		/// Compares calendar dates only, so a same-day receipt passes. Example: received 5 Mar and
		/// rotated 4 Mar shows the alert and returns false. If any date or object is missing, the
		/// check passes.
		/// </summary>
		private bool ValidateMountingComponent()
		{
			var valid = true;
			if (_selectedMountingComponent != null && _selectedMountingComponent.IsReceived && _selectedMountingComponent.ReceivedDate.HasValue && _componentRotation != null && _componentRotation.RotatedDate.HasValue)
			{
				if (_selectedMountingComponent.ReceivedDate.Value.Date > _componentRotation.RotatedDate.Value.Date)
				{
					VMService.DialogService.AlertOnUI(Common.Model.MessageType.Info, "Rotation date cannot be less than mounting component's received date.");
					valid = false;
				}
			}
			return valid;
		}

		private async Task GetMappedJobsForMountingComponent(string componentId)
		{
			AddIsBusy();
			ReleaseCurrentCancelationToken();
			var cancelToken = CreateCurrentCancelationToken();

			try
			{
				if (!string.IsNullOrWhiteSpace(componentId))
				{
					_mountingComponentMappedJobs  = await VMService.DataService.VesselServiceCoreAPI.GetMappedJobIdForComponent(componentId, cancelToken);
				}
			}
			catch (OperationCanceledException) { }
			finally
			{
				RemoveIsBusy();
			}

			// Only sets flags to true; flags already set are not cleared. MappedJobs is rebuilt
			// when the dismounting component changes, which clears old flags.
			if (_mountingComponentMappedJobs != null && _mountingComponentMappedJobs.Any() && MappedJobs != null && MappedJobs.Any())
			{
				foreach(string id in _mountingComponentMappedJobs)
				{
					var job = MappedJobs.FirstOrDefault(x => x.PjbId == id);
					if(job != null)
					{
						job.IsMappedToMountingComponent = true;
					}
				}
			}
		}

		private bool CanSave()
		{
			// Reduces to: the rotation is dirty, or either area is selected, or both components
			// are selected, or the Present reading has a value. So the button is enabled as soon
			// as a parent area is picked, and the real checks run in Save.
			return (ComponentRotation != null && ComponentRotation.IsDirty) || 
				!(SelectedParentSystemArea==null && SelectedSystemArea==null && 
				(SelectedDismountingComponent==null || SelectedMountingComponent==null)) || 
				(ParentComponentCounterReadings != null && ParentComponentCounterReadings.Any() && ParentComponentCounterReadings.FirstOrDefault(x => x.Category.Equals("Present")).Reading.HasValue);
		}

		private void Save()
		{
			if (Validate())
			{
				if (ComponentRotation != null)
				{
					if (SelectedDismountingComponent != null)
					{
						// The parent ids come from the dismounting component, because the parent
						// assembly keeps its identity across the swap.
						ComponentRotation.ParentComponentId = SelectedDismountingComponent.ParentPtrId;
						ComponentRotation.ParentComponentPprId = SelectedDismountingComponent.ParentPprId;
					}
					if(_selectedMountingComponent != null) { _componentRotation.Position = _selectedMountingComponent.Position; }
					ComponentRotation.VesselId = _vesselId;
					// A missing Present reading becomes 0. The dismounting component's total below
					// is set to this same parent total.
					ComponentRotation.ParentComponentTotalRunningHrs = ParentComponentCounterReadings != null && ParentComponentCounterReadings.Any() ? ParentComponentCounterReadings.FirstOrDefault(x => x.Category.Equals("Present")).Reading : 0;
					ComponentRotation.ParentComponentMeterRunningHrs = ParentComponentCounterReadings != null && ParentComponentCounterReadings.Any() ? ParentComponentCounterReadings.FirstOrDefault(x => x.Category.Equals("Present")).MeterReading : 0;
					ComponentRotation.DismountingComponentTotalRunningHrs = ComponentRotation.ParentComponentTotalRunningHrs;
					ComponentRotation.MountingComponentTotalRunningHrs = SelectedMountingComponent != null ? SelectedMountingComponent.ComponentCounterTotalReading : 0;

					// Evaluated before the combined check, so its alerts appear even if
					// ComponentRotation.Validate fails.
					var valid = ValidateData();

					if (ComponentRotation.Validate() && valid)
					{
						var task = SaveComponentRotationDetail();
					}
				}
			}
		}

		/// <summary>
		/// Every check runs and can raise its own alert, so all problems are reported at once
		/// rather than only the first.
		/// </summary>
		private bool ValidateData()
		{
			var valid = true;

			// The rotation must not be dated before the latest completed job. Example: a job
			// completed 12 Mar blocks a rotation dated 10 Mar.
			if (ComponentRotation != null && MappedJobs != null && MappedJobs.Any() && MappedJobs.Max(x => x.LastCompleteDate) > ComponentRotation.RotatedDate)
			{
				VMService.DialogService.AlertOnUI(Common.Model.MessageType.Info, "Rotation prior to any Job Report Work Done is not Allowed.");
				valid = false;
			}
			if (ParentComponentCounterReadings != null && ParentComponentCounterReadings.Any() && !ParentComponentCounterReadings.FirstOrDefault(x => x.Category.Equals("Present")).Reading.HasValue)
			{
				VMService.DialogService.AlertOnUI(Common.Model.MessageType.Info, "Hours cannot be blank.");
				valid = false;
			}
			if (SelectedDismountingComponent != null && string.IsNullOrWhiteSpace(SelectedDismountingComponent.Type))
			{
				VMService.DialogService.AlertOnUI(Common.Model.MessageType.Info, "Please update Model No. before rotating the component in equipment maintainter.");
				valid = false;
			}

			// Mounting hours come from ComponentCounterTotalReading. A component without that
			// reading cannot be rotated in.
			if (SelectedMountingComponent != null && !SelectedMountingComponent.ComponentCounterTotalReading.HasValue)
			{
				VMService.DialogService.AlertOnUI(Common.Model.MessageType.Info, "Component rotation is not possible as selected mounting component does not have running hours meter.");
				valid = false;
			}

			if (!ValidateMountingComponent())
			{
				valid = false;
			}
			return valid;
		}

		private void ConfirmComponentRotation(bool? confirm)
		{
			// Only an explicit true saves. Null or false does nothing.
			if (confirm != null && confirm.Value == true)
			{
				var task = SaveComponentRotationDetail();
			}
		}

		private async Task SaveComponentRotationDetail()
		{
			AddIsBusy();
			try
			{
				await ComponentRotation.Save();
			}
			catch (OperationCanceledException) { }
			finally
			{
				RemoveIsBusy();
			}

			// Reached after a successful save and also after a cancelled one. Any other exception
			// skips the close.
			base.CloseAfterSave();
		}

		private void ComponentRotation_SaveExecuted(object sender, EventArgs<bool> eventArgs)
		{
			// Acts only when the event reports success.
			if (eventArgs != null && eventArgs.Data)
			{
				if (_addToLandingBasket && _componentRotation != null)
				{
					var navParameter = new PMSNavigationParameter
					{
						ParentId = _parentId,
						ParentComponentId = ComponentRotation.ParentComponentId,
						ComponentId = ComponentRotation.DismountedComponentId,
						VesselId = _vesselId
					};
					// The landing-basket message is keyed by the parent id plus a fixed suffix. It
					// carries the parent component and the dismounted component from the saved
					// rotation.
					Messenger.Default.Send(navParameter, _parentId + "RefreshLandingBasketCountAndMoveToBasketToken");
				}

				// Sends true under the parent id token whether or not the landing-basket message
				// was sent.
				Messenger.Default.Send(true, _parentId);
			}
		}

		/// <summary>
		/// A synchronous adapter for the rotation's date-changed callback. It starts the reload and
		/// returns without waiting.
		/// </summary>
		private void GetComponentReadings()
		{
			var task = GetComponentReadingsAsync();
		}

		private async Task GetComponentReadingsAsync()
		{
			AddIsBusy();
			ReleaseCurrentCancelationToken();
			// A new token is taken for the readings reload, separate from the one used by the
			// dismounting loaders.
			var cancelToken = CreateCurrentCancelationToken();

			try
			{
				await GetParentComponentCounterReadings(cancelToken);
			}
			finally
			{
				RemoveIsBusy();
			}
		}

		private void OnAddToLandingBasketChanged()
		{
			AddIsDirty();
			RaiseCommandChanges();
		}

		public override void Cleanup()
		{
			if (ParentSystemAreaList != null)
			{
				ParentSystemAreaList.Clear();
				ParentSystemAreaList = null;
			}

			// A null parent selection skips its handler, so no area list is rebuilt during
			// teardown.
			SelectedParentSystemArea = null;
			if (SystemAreaList != null)
			{
				SystemAreaList.Cleanup();
				SystemAreaList = null;
			}

			SelectedSystemArea = null;

			if (DismountingComponentList != null)
			{
				DismountingComponentList.Cleanup();
				DismountingComponentList = null;
			}

			if(SelectedDismountingComponent != null)
			{
				SelectedDismountingComponent.Cleanup();
				// Nulling this selection runs its handler with null, which only refreshes the
				// command, and the command still exists at this point.
				SelectedDismountingComponent = null;
			}

			if (MountingComponentList != null)
			{
				MountingComponentList.Cleanup();
				MountingComponentList = null;
			}

			if (SelectedMountingComponent != null)
			{
				SelectedMountingComponent.Cleanup();
				// The mounting handler runs with null and resets the counter flags on
				// _componentRotation. That object is still alive here because it is released last.
				SelectedMountingComponent = null;
			}

			if (MappedJobs != null)
			{
				MappedJobs.Reset();
				MappedJobs.Cleanup();
				MappedJobs = null;
			}

			if (ParentComponentCounterReadings != null)
			{
				ParentComponentCounterReadings.Reset();
				ParentComponentCounterReadings.Cleanup();
				ParentComponentCounterReadings = null;
			}

			if(_saveCommand != null)
			{
				_saveCommand = null;
			}

			if(_mountingComponentMappedJobs != null)
			{
				_mountingComponentMappedJobs.Clear();
				_mountingComponentMappedJobs = null;
			}

			if (_componentRotation != null)
			{
				// The SaveExecuted subscription added in RefreshAsync is removed before the
				// rotation object is cleaned up.
				_componentRotation.SaveExecuted -= ComponentRotation_SaveExecuted;
				_componentRotation.Cleanup();
				_componentRotation = null;
			}

			// Base cleanup runs after every local reference has been released.
			base.Cleanup();
		}
	}
}
