/*
 * Drives a screen for creating or editing an office fleet: a name, an active flag, an office, a
 * department, and the vessels mapped to it. RefreshAsync reads the caller's dictionary, loads
 * offices and, when editing, the fleet and its mapped vessels; Initialise builds the two vessel
 * lists and the fixed department list. Changing the office or department cancels the current token
 * and reloads the unmapped vessels, skipping any already in the mapped list. The add and remove
 * commands move vessels between the available and mapped lists. Save validates, checks the fleet
 * against the vessel service, saves, refreshes the parent and closes.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Threading;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Framework.Common.Model.VLink;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Security.ViewModel.Fleet.ClientAddEdit;
using EvraTo.Contracts.Custom.Security;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.DtoClasses.FleetTypes;

namespace EvraTo.Framework.Security.ViewModel.Fleet.OfficeFleetAddEdit
{
	/// <summary>
	/// Most async work shares one current cancellation token from the base class, so starting a new
	/// load or save cancels the previous one, and each await swallows OperationCanceledException.
	/// </summary>
	public class AddEditOfficeFleetViewModel : BaseNavigationViewModel
	{
		#region Fields
		/// <summary>
		/// Callback passed in under the "Action" key of the refresh parameter and invoked after a
		/// successful save.
		/// </summary>
		Action _refreshParent;
		/// <summary>
		/// Snapshot of the VesselId values mapped when the fleet was loaded; it stays null if none
		/// were mapped. It is merged with the current mapping when observer groups are created, so
		/// vessels removed during the edit are still included.
		/// </summary>
		List<string> _mappedVessels;
		private string _fleetName;
		private bool _isActive;
		/// <summary>
		/// DTO sent to the existence check. The name, office and department setters copy their
		/// values into it, so the check always sees the current screen values.
		/// </summary>
		private Contracts.DtoClasses.Fleet _existingFleet;
		/// <summary>
		/// Empty or whitespace in add mode; in edit mode it is also sent as FleetId when asking for
		/// unmapped vessels.
		/// </summary>
		private string _selectedFleetId;
		private ManagementVesselDetailCollectionViewModel _availableVesselList;
		private ManagementVesselDetailCollectionViewModel _mappedVesselList;
		bool _isEditMode;
		List<LookupViewModel> _officeList;
		LookupViewModel _selectedoffice;
		List<LookupViewModel> _departmentList;
		LookupViewModel _selectedDepartment;

		private RelayCommand<IEnumerable> _addMappingVesselCommand;
		private RelayCommand<IEnumerable> _removeMappingVesselCommand;
		private RelayCommand _saveCommand;

		FleetType? _fleetTypeDet;
		#endregion

		#region Properties
		public string FleetName
		{
			get
			{
				return _fleetName;
			}
			set
			{
				// Set returns false when the value is unchanged, so the DTO update, the check and
				// the dirty flag run only on a real change.
				if (Set(() => FleetName, ref _fleetName, value))
				{
					if (_existingFleet != null)
						_existingFleet.FltDesc = FleetName;

					CancellationToken cancellationToken = CreateCurrentCancelationToken();
					// The check is started but not awaited and its result is discarded here;
					// SaveFleet repeats it before saving.
					Task<bool> task = CheckFleetDoesNotExists(cancellationToken);

					// IsDataLoaded keeps the values assigned during RefreshAsync from marking the
					// screen dirty.
					if (IsDataLoaded)
						AddIsDirty();
				}
			}
		}
		public bool IsActive
		{
			get
			{
				return _isActive;
			}
			set
			{
				Set(() => IsActive, ref _isActive, value);
				if (IsDataLoaded)
					AddIsDirty();
			}
		}
		public ManagementVesselDetailCollectionViewModel AvailableVesselList
		{
			get
			{
				return _availableVesselList;
			}
			set
			{
				Set(() => AvailableVesselList, ref _availableVesselList, value);
			}
		}
		public ManagementVesselDetailCollectionViewModel MappedVesselList
		{
			get
			{
				return _mappedVesselList;
			}
			set
			{
				Set(() => MappedVesselList, ref _mappedVesselList, value);
			}
		}
		public bool IsEditMode
		{
			get
			{
				return _isEditMode;
			}
			set
			{
				Set(() => IsEditMode, ref _isEditMode, value);
			}
		}
		public List<LookupViewModel> OfficeList
		{
			get
			{
				return _officeList;
			}
			set
			{
				Set(() => OfficeList, ref _officeList, value);
			}
		}
		public LookupViewModel SelectedOffice
		{
			get
			{
				return _selectedoffice;
			}
			set
			{
				// The confirmation is asked only when vessels are mapped and an office was already
				// chosen, so the first assignment during RefreshAsync (current value null) sets
				// the office directly even though the mapped list is already filled.
				if (MappedVesselList != null && MappedVesselList.Any() && SelectedOffice != null)
				{
					DialogParameters dialogParameters = new DialogParameters()
					{
						Content = "Are you sure you want to change office? \nAll Mapped vessels will be removed",
						Closed = (valueParameter) =>
						{
							// The dialog returns true only for "Yes"; any other value leaves the
							// old office in place.
							if (Equals(valueParameter, true))
							{
								Set(() => SelectedOffice, ref _selectedoffice, value);

								if (_existingFleet != null)
								{
									_existingFleet.SitId = SelectedOffice != null ? SelectedOffice.Identifier : null;
								}

								// Mapped vessels belong to the old office, so they are cleared
								// before the available list is reloaded.
								if (MappedVesselList != null)
									MappedVesselList.ResetItems();

								// call to get new list of available vessels by department and by office
								var task = OnOfficeOrDepartmentChange();
							}

							// Raised on both answers so a bound selector that already shows the
							// new item goes back to the stored value when the user declines.
							RaisePropertyChanged(() => SelectedOffice);

							RaiseCommandChanges();
						},
						OkButtonContent = "Yes",
						CancelButtonContent = "No",
					};
					VMService.DialogService.Confirm(dialogParameters);
				}
				else
				{
					Set(() => SelectedOffice, ref _selectedoffice, value);

					if (_existingFleet != null)
					{
						_existingFleet.SitId = SelectedOffice != null ? SelectedOffice.Identifier : null;
					}

					// call to get new list of available vessels by department and by office
					var task = OnOfficeOrDepartmentChange();

					RaiseCommandChanges();
				}

				// Runs as soon as the setter ends on both branches, so the screen is marked dirty
				// even while the confirmation is still open or after it is declined.
				if (IsDataLoaded)
					AddIsDirty();
			}
		}
		public List<LookupViewModel> DepartmentList
		{
			get
			{
				return _departmentList;
			}
			set
			{
				Set(() => DepartmentList, ref _departmentList, value);
			}
		}
		public LookupViewModel SelectedDepartment
		{
			get
			{
				return _selectedDepartment;
			}
			set
			{
				// Same rule as SelectedOffice: confirmation only when vessels are mapped and a
				// department is already selected.
				if (MappedVesselList != null && MappedVesselList.Any() && SelectedDepartment != null)
				{
					DialogParameters dialogParameters = new DialogParameters()
					{
						Content = "Are you sure you want to change department? \nAll Mapped vessels will be removed",
						Closed = (valueParameter) =>
						{
							if (Equals(valueParameter, true))
							{
								Set(() => SelectedDepartment, ref _selectedDepartment, value);

								if (_existingFleet != null)
								{
									// DepId holds the department key string; SaveFleet compares it
									// against department keys to decide whether observer groups
									// are created.
									_existingFleet.DepId = SelectedDepartment != null ? SelectedDepartment.Identifier : null;
								}

								if (MappedVesselList != null)
									MappedVesselList.ResetItems();

								// call to get new list of available vessels by department and by office
								var task = OnOfficeOrDepartmentChange();
							}
							RaisePropertyChanged(() => SelectedDepartment);

							RaiseCommandChanges();
						},
						OkButtonContent = "Yes",
						CancelButtonContent = "No",
					};
					VMService.DialogService.Confirm(dialogParameters);
				}
				else
				{
					Set(() => SelectedDepartment, ref _selectedDepartment, value);

					if (_existingFleet != null)
					{
						_existingFleet.DepId = SelectedDepartment != null ? SelectedDepartment.Identifier : null;
					}

					// call to get new list of available vessels by department and by office
					var task = OnOfficeOrDepartmentChange();

					RaiseCommandChanges();
				}

				if (IsDataLoaded)
					AddIsDirty();
			}
		}
		public FleetType? FleetTypeDet
		{
			get
			{
				return _fleetTypeDet;
			}
			set
			{
				Set(() => FleetTypeDet, ref _fleetTypeDet, value);
			}
		}
		#endregion Properties


		#region Commands
		/// <summary>
		/// Gets the AddMappingVesselCommand.
		/// Command to Add Mapping of Vessel
		/// </summary>
		public RelayCommand<IEnumerable> AddMappingVesselCommand
		{
			get
			{
				// Commands are created lazily on first read; RaiseCommandChanges checks the
				// backing fields so it never creates a command just to notify it.
				return _addMappingVesselCommand ??
						(_addMappingVesselCommand = new RelayCommand<IEnumerable>(AddMappingVessel, CanAddMappingVessel));
			}
		}
		/// <summary>
		/// Gets the RemoveMappingVesselCommand.
		/// Command to Remove Mapping of Vessel
		/// </summary>
		public RelayCommand<IEnumerable> RemoveMappingVesselCommand
		{
			get
			{
				return _removeMappingVesselCommand ??
						(_removeMappingVesselCommand = new RelayCommand<IEnumerable>(RemoveMappingVessel, CanRemoveMappingVessel));
			}
		}
		/// <summary>
		/// Gets the SaveCommand.
		/// Command to Save Add or Edit Fleet details
		/// </summary>
		public RelayCommand SaveCommand
		{
			get
			{
				return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
			}
		}
		#endregion Commands

		#region Constructor
		/// <summary>
		/// The base receives an empty title and description; RefreshAsync sets both once it knows
		/// whether this is an add or an edit.
		/// </summary>
		public AddEditOfficeFleetViewModel() : base(string.Empty, string.Empty, null)
		{
			AddValidationRules();
		}
		#endregion

		#region Private methods

		/// <summary>
		/// These rules are checked by base.Validate; each returns null when the value is acceptable
		/// and a message otherwise.
		/// </summary>
		private void AddValidationRules()
		{
			this.ValidationRules.Add(() => SelectedOffice, () =>
			{
				return SelectedOffice == null ? "Office is mandatory." : null;
			});
			this.ValidationRules.Add(() => SelectedDepartment, () =>
			{
				return SelectedDepartment == null ? "Department is mandatory." : null;
			});

			this.ValidationRules.Add(() => FleetName, () =>
			{
				// A name made only of spaces fails, since IsNullOrWhiteSpace is used rather than
				// IsNullOrEmpty.
				return string.IsNullOrWhiteSpace(FleetName) ? "Name is mandatory." : null;
			});

		}

		private bool CanSearch()
		{
			return SelectedOffice != null && SelectedDepartment != null;
		}

		/// <summary>
		/// Releasing the token first cancels any earlier reload still running, so after rapid
		/// changes only the latest office and department pair fills the available list; the
		/// cancellation is swallowed so RemoveIsBusy still balances AddIsBusy.
		/// </summary>
		private async Task OnOfficeOrDepartmentChange()
		{
			AddIsBusy();

			// Cancel current task
			ReleaseCurrentCancelationToken();

			// Create new cancellation token
			CancellationToken cancellationToken = CreateCurrentCancelationToken();

			try
			{
				await GetAvailableVesselList(cancellationToken);
			}
			catch (OperationCanceledException)
			{ }

			RemoveIsBusy();
		}

		/// <summary>
		/// Same reload as OnOfficeOrDepartmentChange, but only when both an office and a department
		/// are selected.
		/// </summary>
		private async Task Search()
		{
			if (CanSearch())
			{
				AddIsBusy();

				// Cancel current task
				ReleaseCurrentCancelationToken();

				// Create new cancellation token
				CancellationToken cancellationToken = CreateCurrentCancelationToken();

				try
				{
					await GetAvailableVesselList(cancellationToken);
				}
				catch (OperationCanceledException)
				{ }

				RemoveIsBusy();
			}
		}

		/// <summary>
		/// The parameter is ignored; the decision comes from the list's own SelectedItems, which
		/// must hold at least one vessel view model while the list is not busy.
		/// </summary>
		private bool CanAddMappingVessel(IEnumerable selectedVessels)
		{
			return AvailableVesselList != null
				&& !AvailableVesselList.IsBusy
				&& AvailableVesselList.SelectedItems != null && AvailableVesselList.SelectedItems.OfType<ManagementVesselDetailViewModel>().Any();
		}
		/// <summary>
		/// MapItems adds the passed items to the mapped list; RefreshAsync hooks each list's
		/// TransferItemsAction to the other list's UnMapselectedItems.
		/// </summary>
		private void AddMappingVessel(IEnumerable selectedVessels)
		{
			if (MappedVesselList != null)
			{
				MappedVesselList.MapItems(selectedVessels);

				AddIsDirty();
			}
		}

		private bool CanRemoveMappingVessel(IEnumerable selectedVessels)
		{
			return MappedVesselList != null
				&& !MappedVesselList.IsBusy
				&& MappedVesselList.SelectedItems != null && MappedVesselList.SelectedItems.OfType<ManagementVesselDetailViewModel>().Any();
		}
		/// <summary>
		/// Removal is the mirror of AddMappingVessel: the items are mapped back into the available
		/// list.
		/// </summary>
		private void RemoveMappingVessel(IEnumerable selectedVessels)
		{
			if (AvailableVesselList != null)
			{
				AvailableVesselList.MapItems(selectedVessels);

				AddIsDirty();
			}
		}

		/// <summary>
		/// Save is enabled when the screen or either vessel list reports changes; OnIsDirtyChanged
		/// re-raises this test.
		/// </summary>
		private bool CanSave()
		{
			return IsDirty ||
				(AvailableVesselList != null && AvailableVesselList.IsDirty) ||
				(MappedVesselList != null && MappedVesselList.IsDirty);
		}
		/// <summary>
		/// FleetIdentifier is taken from the loaded or newly created DTO, and the fleet type is
		/// always the single type this screen handles.
		/// </summary>
		private void Save()
		{
			if (Validate())
			{
				FleetDetail request = new FleetDetail
				{
					FleetIdentifier = _existingFleet.FltId,
					FleetName = FleetName,
					OfficeId = SelectedOffice.Identifier,
					DepartmentId = SelectedDepartment.Identifier,
					IsActive = IsActive,
					FleetType = FleetType.QuadenixMaintainerFleet
				};

				// Not awaited; SaveFleet manages the busy state and messages itself.
				Task task = SaveFleet(request);
			}
		}

		/// <summary>
		/// Returns false without calling the service unless data is loaded, a DTO exists, and
		/// either both office and department are chosen or the name is non-empty. Because
		/// &amp;&amp; binds tighter than ||, a loaded fleet named "North" with no office still
		/// reaches the service.
		/// </summary>
		private async Task<bool> CheckFleetDoesNotExists(CancellationToken token)
		{
			bool canSaveFleet = false;

			if (IsDataLoaded && _existingFleet != null && (SelectedDepartment != null && SelectedOffice != null || (!string.IsNullOrEmpty(FleetName))))
			{
				try
				{
					canSaveFleet = await VMService.DataService.VesselServiceCoreAPI.CheckFleetDoesNotExists(_existingFleet, token).ConfigureAwait(true);
				}
				catch (OperationCanceledException)
				{ }
			}

			return canSaveFleet;
		}

		/// <summary>
		/// Order matters: the check runs on the fresh token, then the save, then messages, parent
		/// refresh and observer groups, and only then is the screen marked clean and closed.
		/// </summary>
		private async Task SaveFleet(FleetDetail request)
		{
			AddIsBusy();

			// Cancel current task
			ReleaseCurrentCancelationToken();

			// Create new cancellation token
			CancellationToken cancellationToken = CreateCurrentCancelationToken();

			bool canSaveFleet = await CheckFleetDoesNotExists(cancellationToken).ConfigureAwait(true);

			bool result = false;

			// When the check returns false nothing is saved and no message is shown; the method
			// only removes the busy state.
			if (canSaveFleet)
			{
				List<string> requestList = new List<string>();
				// The request carries VesselManagementId values, while observer groups later use
				// VesselId values.
				requestList.AddRange(MappedVesselList.Select(x => x.VesselManagementId).ToList());

				try
				{
					result = await VMService.DataService.VesselServiceCoreAPI.SaveOfficeFleet(new SaveOfficeFleetRequest
					{
						FleetRequest = request,
						VesselManagementIds = requestList
					}, cancellationToken).ConfigureAwait(true);
				}
				catch (OperationCanceledException)
				{ }

				// If result is true, show save successful message to user.
				if (result)
				{
					VMService.DialogService.AlertOnUI(MessageType.Information, "Fleet saved successfully.");
				}

				// A save that returned false keeps the screen open with its edits.
				if (!result)
				{
					VMService.DialogService.AlertOnUI(MessageType.Warning, "Fleet could not be saved.");
					RemoveIsBusy();
					return;
				}

				if (_refreshParent != null)
				{
					_refreshParent();
				}

				// Observer groups are created only for the Operations, Technical and Nautical
				// department keys; a fleet whose DepId is the Personnel key skips this step.
				if (_existingFleet != null && ((_existingFleet.DepId == EnumsHelper.GetKeyValue<Department>(Department.Operations) || _existingFleet.DepId == EnumsHelper.GetKeyValue<Department>(Department.Technical))
					|| _existingFleet.DepId == EnumsHelper.GetKeyValue<Department>(Department.Nautical)))
				{
					// Started without awaiting, so the screen closes while the request runs.
					var task = CreateObserverGroupByVessels();
				}

				ClearIsDirty();
				CloseAfterSave();
			}

			RemoveIsBusy();
		}

		/// <summary>
		/// Sends the fleet id and the union of old and new vessel ids; an empty list is sent as
		/// null, and nothing is sent when both lists are empty. The call itself is not awaited.
		/// </summary>
		private async Task CreateObserverGroupByVessels()
		{
			List<string> updatedFleets = new List<string>();
			List<string> updatedVessels = GetUpdatedVesselIds();

			if (!string.IsNullOrWhiteSpace(_existingFleet.FltId))
			{
				updatedFleets.Add(_existingFleet.FltId);
			}
			try
			{
				if ((updatedFleets != null && updatedFleets.Any()) || (updatedVessels != null && updatedVessels.Any()))
				{
					VMService.DataService.VLinkServiceAPI.CreateObserverGroupByVessels(new CreateObserverGroupByVesselsRequest
					{
						fleetIds = updatedFleets != null && updatedFleets.Any() ? updatedFleets : null,
						vesselIds = updatedVessels != null && updatedVessels.Any() ? updatedVessels : null
					}, GetCurrentCancellationToken());
				}
			}
			catch (OperationCanceledException)
			{ }
		}

		/// <summary>
		/// Merges the load-time snapshot with the current mapping, keeping first-seen order without
		/// duplicates. Example: loaded {V1, V2}, now mapped {V2, V3} gives {V1, V2, V3}.
		/// </summary>
		private List<string> GetUpdatedVesselIds()
		{
			List<string> vesselIds = new List<string>();
			if (_mappedVessels != null && _mappedVessels.Any())
			{
				foreach (string vesselId in _mappedVessels)
				{
					if (!vesselIds.Any(id => id == vesselId))
					{
						vesselIds.Add(vesselId);
					}
				}
			}

			if (_mappedVesselList != null && _mappedVesselList.Any())
			{
				foreach (string vesselId in _mappedVesselList.Select(v => v.VesselId))
				{
					if (!vesselIds.Any(id => id == vesselId))
					{
						vesselIds.Add(vesselId);
					}
				}
			}
			return vesselIds;
		}

		/// <summary>
		/// The available list is cleared first, so it stays empty when the check fails, either
		/// selection is missing or the call is cancelled. Before data is loaded the check is
		/// skipped and the load goes ahead.
		/// </summary>
		private async Task GetAvailableVesselList(CancellationToken token)
		{
			if (AvailableVesselList != null)
				AvailableVesselList.ResetItems();

			bool result = IsDataLoaded ? await CheckFleetDoesNotExists(token) : true;

			if (result)
			{
				List<ManagementVesselDetail> availableVesselList = null;

				if (SelectedDepartment != null && SelectedOffice != null)
				{
					// The selected department's key string is turned back into a Departments
					// value, because the request takes the enum rather than the key.
					Departments depId = (Departments)Enum.Parse(typeof(Departments), EnumsHelper.GetEnumItemFromKeyValue(typeof(Departments), SelectedDepartment.Identifier));

					try
					{
						availableVesselList = await VMService.DataService.VesselServiceCoreAPI.GetUnMappedVesselsForOfficeFlt(new GetUnMappedVesselsForOfficeFltRequest
						{
							FleetId = _selectedFleetId,
							DepId = depId,
							OfficeId = SelectedOffice.Identifier
						}, token).ConfigureAwait(true);
					}
					catch (OperationCanceledException)
					{ }
				}

				if (availableVesselList != null)
				{
					// Vessels already mapped on screen are dropped from the result. The Contains
					// test only gates RemoveAll, which removes exact matches, so a mapped id "V1"
					// does not remove an available "V12".
					foreach (ManagementVesselDetailViewModel mappedVessel in MappedVesselList)
					{
						if (availableVesselList.Any(x => x.VesselManagementId.Contains(mappedVessel.VesselManagementId)))
						{
							availableVesselList.RemoveAll(x => x.VesselManagementId == mappedVessel.VesselManagementId);
						}
					}

					AvailableVesselList.AddRange(availableVesselList.Select(x => new ManagementVesselDetailViewModel(x, NavigationContext)).ToList());
				}
			}
		}

		/// <summary>
		/// Called once in RefreshAsync after the mapped vessels are loaded, so the snapshot
		/// reflects the fleet as stored.
		/// </summary>
		private void StoreMappedVessels()
		{
			if (_mappedVesselList != null && _mappedVesselList.Any())
			{
				_mappedVessels = new List<string>();
				_mappedVessels.AddRange(_mappedVesselList.Select(v => v.VesselId));
			}
		}
		#endregion
		#region Overrides
		/// <summary>
		/// base.Validate runs first so its rule messages are produced; the vessel check then shows
		/// its own alert and returns false when office and department are set but nothing is
		/// mapped.
		/// </summary>
		public override bool Validate()
		{
			bool input = base.Validate();

			bool isVesselToBeSelected = true;
			// check for mapped vessels
			if ((SelectedOffice != null && SelectedDepartment != null) && (MappedVesselList == null || (MappedVesselList != null && !MappedVesselList.Any())))
			{
				VMService.DialogService.AlertOnUI(MessageType.Warning, "At least one vessel should be mapped.");
				return false;
			}

			return input && isVesselToBeSelected;
		}

		/// <summary>
		/// The parameter must be a Dictionary&lt;string, object&gt; holding "SelectedId" and
		/// "Action"; a blank id means add mode, any other id means edit mode. Nothing happens when
		/// the parameter is null.
		/// </summary>
		public override async Task RefreshAsync(object parameter)
		{
			Dictionary<string, object> data;

			if (parameter != null)
			{
				data = parameter as Dictionary<string, object>;
				_selectedFleetId = data["SelectedId"].ToString();

				_refreshParent = (Action)data["Action"];

				if (!string.IsNullOrWhiteSpace(_selectedFleetId))
				{
					Title = "Edit Fleet";
					Description = "Edit Fleet";

					IsEditMode = true;
				}
				else
				{
					Title = "Add Fleet";
					Description = "Add Fleet";

					// In add mode a new DTO is created here so the setters and the existence check
					// have something to write to.
					_existingFleet = new Contracts.DtoClasses.Fleet();

					// Onload fleet should be set to active
					IsActive = true;
					_existingFleet.FltType = EnumsHelper.GetKeyValue<FleetType>(FleetType.QuadenixMaintainerFleet);
				}

				FleetTypeDet = FleetType.QuadenixMaintainerFleet;

				AddIsBusy();

				ReleaseCurrentCancelationToken();
				CancellationToken token = CreateCurrentCancelationToken();

				List<Lookup> result = null;
				try
				{
					// Offices are fetched for two company types; a cancelled call leaves
					// OfficeList unset.
					result = await VMService.DataService.ShipsureMaintainerService.GetOfficeListByType(new List<CompanyTypeEnum>
				{
					CompanyTypeEnum.VShipbudgetMaintainer,
					CompanyTypeEnum.ShipManagement
				}, token).ConfigureAwait(true);
				}
				catch (OperationCanceledException)
				{ }

				if (result != null)
				{
					OfficeList = result.Select(x => new LookupViewModel(x, NavigationContext)).ToList();
				}

				// Retrieve Selected Fleet
				if (!string.IsNullOrWhiteSpace(_selectedFleetId))
				{
					try
					{
						_existingFleet = await VMService.DataService.VesselServiceCoreAPI.GetFleetById(_selectedFleetId, token).ConfigureAwait(true);
					}
					catch (OperationCanceledException)
					{ }
					if (_existingFleet != null)
					{
						List<ManagementVesselDetail> _existingMappedVesselList = null;
						try
						{
							_existingMappedVesselList = await VMService.DataService.VesselServiceCoreAPI.GetMappedVesselsByFleetId(_selectedFleetId, token).ConfigureAwait(true);
						}
						catch (OperationCanceledException)
						{ }
						if (_existingMappedVesselList != null && _existingMappedVesselList.Any())
						{
							// Mapped vessels are filled before the selections are assigned, so the
							// reloads those setters start exclude them from the available list.
							MappedVesselList.AddRange(_existingMappedVesselList.Select(x => new ManagementVesselDetailViewModel(x, NavigationContext)).ToList());
						}
						StoreMappedVessels();

						// Department is assigned before office; the first reload then finds no
						// office and skips the service, and the second, started by the office,
						// cancels it and loads the vessels.
						SelectedDepartment = DepartmentList != null ? DepartmentList.FirstOrDefault(x => x.Identifier == _existingFleet.DepId) : null;
						SelectedOffice = OfficeList != null ? OfficeList.FirstOrDefault(x => x.Identifier == _existingFleet.SitId) : null;
						FleetName = _existingFleet.FltDesc;
						IsActive = _existingFleet.FltActive;

						_existingMappedVesselList = null;
					}
				}

				if (AvailableVesselList != null && MappedVesselList != null)
				{
					// Each list's transfer action unmaps items from the other list; Cleanup
					// removes these same handlers.
					AvailableVesselList.TransferItemsAction += MappedVesselList.UnMapselectedItems;
					MappedVesselList.TransferItemsAction += AvailableVesselList.UnMapselectedItems;

					// Selection changes in either list re-evaluate the add and remove commands.
					AvailableVesselList.OnSelectedItemsChanged += RaiseCommandChanges;
					MappedVesselList.OnSelectedItemsChanged += RaiseCommandChanges;
				}

				RemoveIsBusy();
			}

			data = null;
		}

		/// <summary>
		/// The department list is fixed to four departments, each keyed and described through
		/// EnumsHelper.
		/// </summary>
		protected override void Initialise()
		{
			AvailableVesselList = new ManagementVesselDetailCollectionViewModel(NavigationContext);
			MappedVesselList = new ManagementVesselDetailCollectionViewModel(NavigationContext);

			DepartmentList = new List<LookupViewModel>
			{
				new LookupViewModel(new Lookup
				{
					Identifier = EnumsHelper.GetKeyValue<Departments>(Departments.Operations),
					Description = EnumsHelper.GetDescription<Departments>(Departments.Operations)
				}, NavigationContext),
				new LookupViewModel(new Lookup
				{
					Identifier = EnumsHelper.GetKeyValue<Departments>(Departments.Technical),
					Description = EnumsHelper.GetDescription<Departments>(Departments.Technical)
				}, NavigationContext),
				new LookupViewModel(new Lookup
				{
					Identifier = EnumsHelper.GetKeyValue<Departments>(Departments.Personnel),
					Description = EnumsHelper.GetDescription<Departments>(Departments.Personnel)
				}, NavigationContext),
				new LookupViewModel(new Lookup
				{
					Identifier = EnumsHelper.GetKeyValue<Departments>(Departments.Nautical),
					Description = EnumsHelper.GetDescription<Departments>(Departments.Nautical)
				}, NavigationContext)
			};
		}

		/// <summary>
		/// Dirty changes re-raise CanExecute so Save enables or disables at once.
		/// </summary>
		protected override void OnIsDirtyChanged()
		{
			base.OnIsDirtyChanged();

			RaiseCommandChanges();
		}

		public override void RaiseCommandChanges()
		{
			if (_saveCommand != null)
				SaveCommand.RaiseCanExecuteChanged();

			if (_addMappingVesselCommand != null)
				AddMappingVesselCommand.RaiseCanExecuteChanged();
			if (_removeMappingVesselCommand != null)
				RemoveMappingVesselCommand.RaiseCanExecuteChanged();

			base.RaiseCommandChanges();
		}

		/// <summary>
		/// Handlers are detached before the lists are nulled at the end, since each unsubscription
		/// reads the other list.
		/// </summary>
		public override void Cleanup()
		{
			// Cleanup from Models
			#region Cleanup Models
			if (_existingFleet != null)
			{
				if (_existingFleet.FleetVessels != null)
				{
					_existingFleet.FleetVessels.Clear();
				}
				if (_existingFleet.UserFleets != null)
				{
					_existingFleet.UserFleets.Clear();
				}
				_existingFleet.UserFleets = null;
				_existingFleet.FleetVessels = null;
				_existingFleet = null;
			}
			#endregion
			#region Cleanup AvailableVesselList / MappedVesselList
			if (AvailableVesselList != null)
			{
				AvailableVesselList.Cleanup();

				AvailableVesselList.TransferItemsAction -= MappedVesselList.UnMapselectedItems;

				AvailableVesselList.OnSelectedItemsChanged -= RaiseCommandChanges;
			}
			if (MappedVesselList != null)
			{
				MappedVesselList.Cleanup();

				MappedVesselList.TransferItemsAction -= AvailableVesselList.UnMapselectedItems;

				MappedVesselList.OnSelectedItemsChanged -= RaiseCommandChanges;
			}
			#endregion
			#region Cleanup EditView related
			if (OfficeList != null)
			{
				OfficeList.ForEach(x => x.Cleanup());
				OfficeList.Clear();
				OfficeList = null;
			}
			// Selections are cleared through their setters, so the setter logic runs during
			// cleanup.
			if (SelectedOffice != null)
			{
				SelectedOffice.Cleanup();
				SelectedOffice = null;
			}
			if (DepartmentList != null)
			{
				DepartmentList.ForEach(x => x.Cleanup());
				DepartmentList.Clear();
				DepartmentList = null;
			}
			if (SelectedDepartment != null)
			{
				SelectedDepartment.Cleanup();
				SelectedDepartment = null;
			}
			#endregion

			if (_mappedVessels != null)
			{
				_mappedVessels.Clear();
				_mappedVessels = null;
			}

			_refreshParent = null;

			MappedVesselList = null;
			AvailableVesselList = null;
			_saveCommand = null;

			_addMappingVesselCommand = null;
			_removeMappingVesselCommand = null;

			// The base cleanup runs last, after every list, handler and command owned here is
			// released.
			base.Cleanup();
		}
		#endregion
	}
}
