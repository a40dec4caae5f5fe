/*
 * A dialog for replacing the performing authority on one work-planning job. RefreshAsync reads the
 * vessel id, work-planning id and a save callback from the navigation parameter. It then loads the
 * vessel header, the work-planning header and the performing-authority-changed audit logs in
 * parallel, and builds a crew lookup filtered by the header's performing-authority rank, with
 * temporary crew included. The lookup is given SelectedCrewChanged as its selection callback and
 * SetOldPerformingAuthority as its refresh-complete callback; these fill SelectedNewCrew,
 * NewCrewId and OldPerformingAuthority. Save validates NewCrewId, sends the change request,
 * reports the outcome, runs the callback only on success, and then calls CloseAfterSave.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning
{
	public class ChangePerformingAuthorityDialogViewModel : BaseNavigationViewModel
	{
		#region Private fields

		/// <summary>
		/// Taken from the navigation parameter and invoked with the work-planning id only when the
		/// server reports success.
		/// </summary>
		Action<string> _onWorkPlanningJobSaved;

		/// <summary>
		/// Both ids are set by ExtractParameters; the loaders and SaveAsync skip their server calls
		/// when either is blank.
		/// </summary>
		string _vesselId, _workPlanningId;
		VesselHeaderDetailViewModel _vesselHeaderDetail;
		WorkPlanningHeaderDetailResponseViewModel _workPlanningHeaderDetail;
		List<WorkPlanningAuditLogResponse> _auditLogs;
		OnBoardCrewLookupControlViewModel _crewLookup;
		OnboardCrewSearchResponseViewModel _selectedNewCrew;
		/// <summary>
		/// Set only when the current authority is found among the loaded lookup items; while it is
		/// null, validation checks only for a blank value.
		/// </summary>
		OnboardCrewSearchResponseViewModel _oldPerformingAuthority;
		/// <summary>
		/// Holds whichever of the selected crew's CrewId or CrewTempId is set; CanSave and the
		/// validation rule both read it.
		/// </summary>
		string _newCrewId;

		#endregion

		#region Public properties

		public VesselHeaderDetailViewModel VesselHeaderDetail
		{
			get { return _vesselHeaderDetail; }
			set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
		}

		public WorkPlanningHeaderDetailResponseViewModel WorkPlanningHeaderDetail
		{
			get { return _workPlanningHeaderDetail; }
			set { Set(() => WorkPlanningHeaderDetail, ref _workPlanningHeaderDetail, value); }
		}

		public List<WorkPlanningAuditLogResponse> AuditLogs
		{
			get { return _auditLogs; }
			set { Set(() => AuditLogs, ref _auditLogs, value); }
		}

		public OnBoardCrewLookupControlViewModel CrewLookup
		{
			get { return _crewLookup; }
			set { Set(() => CrewLookup, ref _crewLookup, value); }
		}

		public OnboardCrewSearchResponseViewModel SelectedNewCrew
		{
			get { return _selectedNewCrew; }
			set { Set(() => SelectedNewCrew, ref _selectedNewCrew, value); }
		}

		public OnboardCrewSearchResponseViewModel OldPerformingAuthority
		{
			get { return _oldPerformingAuthority; }
			set { Set(() => OldPerformingAuthority, ref _oldPerformingAuthority, value); }
		}

		public string NewCrewId
		{
			get { return _newCrewId; }
			set { Set(() => NewCrewId, ref _newCrewId, value); }
		}

		/// <summary>
		/// Created lazily on first read, so RaiseCommandChanges must null-check it.
		/// </summary>
		RelayCommand _saveCommand;
		public RelayCommand SaveCommand
		{
			get
			{
				if (_saveCommand == null)
					_saveCommand = new RelayCommand(Save, CanSave);

				return _saveCommand;
			}
		}

		#endregion

		public ChangePerformingAuthorityDialogViewModel()
			: base("Change Performing Authority", "Change Performing Authority", null)
		{
			// The validation rule is registered once per instance, before any data is loaded.
			CreateValidations();
		}

		public override async Task RefreshAsync(object parameter)
		{
			// Must run first, because every loader depends on _vesselId and _workPlanningId.
			ExtractParameters(parameter);

			// Awaited before the crew request is built, because the rank filter comes from the
			// loaded header.
			await GetViewDataAsync();

			// The search includes temporary crew, and its rank list holds only the current
			// performing authority's rank; with no header or a blank rank, the list is null.
			OnboardCrewSearchRequest request = new OnboardCrewSearchRequest()
			{
				IsTempCrewRequired = true,
				RankIdList = WorkPlanningHeaderDetail == null || string.IsNullOrWhiteSpace(WorkPlanningHeaderDetail.PerformingAuthorityRnkId) ? null : new List<System.String> { WorkPlanningHeaderDetail.PerformingAuthorityRnkId }
			};

			// As in the request above, a null header leaves the rank id null.
			CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, SelectedCrewChanged, request)
			{
				VesselId = _vesselId,
				RankId = WorkPlanningHeaderDetail == null ? null : WorkPlanningHeaderDetail.PerformingAuthorityRnkId,
				OnRefreshComplete = SetOldPerformingAuthority
			};

			AddIsBusy();
			CrewLookup.Refresh();
			RemoveIsBusy();

			// Re-evaluates CanSave now that the lookup has been rebuilt.
			RaiseCommandChanges();
		}

		public override void RaiseCommandChanges()
		{
			// The command exists only after something has read SaveCommand.
			if (_saveCommand != null)
				_saveCommand.RaiseCanExecuteChanged();


			base.RaiseCommandChanges();
		}

		/// <summary>
		/// Called by the lookup when the selection changes; a null item, or one without an Entity,
		/// clears every field of SelectedNewCrew and NewCrewId.
		/// </summary>
		void SelectedCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrew)
		{
			if (CrewLookup != null)
			{
				CrewLookup.SelectedItem = selectedCrew;
				// A new instance is created on each change rather than the previous one being
				// edited.
				SelectedNewCrew = new OnboardCrewSearchResponseViewModel(NavigationContext);
			}

			if (selectedCrew != null && selectedCrew.Entity != null)
			{
				SelectedNewCrew.CrewId = selectedCrew.Entity.CrewId;
				SelectedNewCrew.CrewFullName = selectedCrew.Entity.FullName;
				SelectedNewCrew.RankId = selectedCrew.Entity.RankId;
				SelectedNewCrew.CrewTempId = selectedCrew.Entity.CrewTempId;
				SelectedNewCrew.Rank = selectedCrew.Entity.RankShortCode;

				// Runs after all fields are copied, because it reads both CrewId and CrewTempId.
				SetNewCrewId();
			}
			else
			{
				SelectedNewCrew.CrewId = null;
				SelectedNewCrew.CrewFullName = null;
				SelectedNewCrew.RankId = null;
				SelectedNewCrew.CrewTempId = null;
				SelectedNewCrew.Rank = null;

				// With NewCrewId null, CanSave returns false and Save is disabled.
				NewCrewId = null;
			}

			RaiseCommandChanges();
		}

		/// <summary>
		/// Exactly one of the two ids must be non-blank. For example, CrewId "C1" with a blank temp
		/// id gives "C1", and a blank CrewId with temp id "T9" gives "T9". When both are set or
		/// both are blank, the result is null, which keeps Save disabled.
		/// </summary>
		public void SetNewCrewId()
		{
			if (string.IsNullOrWhiteSpace(SelectedNewCrew.CrewId)
				&& !string.IsNullOrWhiteSpace(SelectedNewCrew.CrewTempId))
				NewCrewId = SelectedNewCrew.CrewTempId;
			else if (!string.IsNullOrWhiteSpace(SelectedNewCrew.CrewId)
				&& string.IsNullOrWhiteSpace(SelectedNewCrew.CrewTempId))
				NewCrewId = SelectedNewCrew.CrewId;
			else
				NewCrewId = null;
		}

		#region Validations

		void CreateValidations()
		{
			// A blank value fails first. Otherwise the value fails when it equals the old
			// authority's CrewId or CrewTempId, using an ordinal, case-sensitive comparison.
			AddPropertyValidation(() => NewCrewId, () =>
			{
				if (string.IsNullOrWhiteSpace(NewCrewId))
				{
					return "Performing authority cannot be blank.";
				}
				else if (!string.IsNullOrWhiteSpace(NewCrewId) && OldPerformingAuthority != null
					&& (string.Equals(NewCrewId, OldPerformingAuthority.CrewId) || string.Equals(NewCrewId, OldPerformingAuthority.CrewTempId)))
				{
					return "Performing Authority cannot be same as previous.";
				}

				return null;
			});
		}
		#endregion

		#region Get data functions

		/// <summary>
		/// The previous token is released and a new one is created; the work-planning header and
		/// audit log loaders share it, while the vessel header loader takes no token. Cancellation
		/// is swallowed here, and the busy count is lowered in every case.
		/// </summary>
		async Task GetViewDataAsync()
		{
			AddIsBusy();

			ReleaseCurrentCancelationToken();
			CancellationToken cancelToken = CreateCurrentCancelationToken();

			try
			{
				await Task.WhenAll
				(
					GetVesselHeaderDetail(),
					GetWorkPlanningHeaderDetail(cancelToken),
					GetAuditLogs(cancelToken)
				);
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}
		}

		/// <summary>
		/// Matches on CrewId when the header has a performing-authority crew id, otherwise on the
		/// header's temp id. It needs the lookup to have items, and when nothing matches it leaves
		/// OldPerformingAuthority at its previous value.
		/// </summary>
		void SetOldPerformingAuthority()
		{
			if ((WorkPlanningHeaderDetail != null) && (CrewLookup != null) && (CrewLookup.Any()))
			{
				if (!string.IsNullOrWhiteSpace(WorkPlanningHeaderDetail.PerformingAuthorityCrwId))
				{
					BaseScrollItem<OnboardCrewSearchResponseViewModel> crew = CrewLookup
							.FirstOrDefault(x => x.Entity.CrewId == WorkPlanningHeaderDetail.PerformingAuthorityCrwId);

					if (crew != null)
					{
						OldPerformingAuthority = new OnboardCrewSearchResponseViewModel(NavigationContext, false);
						OldPerformingAuthority.CrewId = crew.Entity.CrewId;
						OldPerformingAuthority.CrewFullName = crew.Entity.FullName;
						OldPerformingAuthority.RankId = crew.Entity.RankId;
						OldPerformingAuthority.CrewTempId = crew.Entity.CrewTempId;
						OldPerformingAuthority.Rank = crew.Entity.RankShortCode;
					}
				}
				else
				{
					BaseScrollItem<OnboardCrewSearchResponseViewModel> crew = CrewLookup
							.FirstOrDefault(x => x.Entity.CrewTempId == WorkPlanningHeaderDetail.PerformingAuthorityCrwIdTp);

					if (crew != null)
					{
						OldPerformingAuthority = new OnboardCrewSearchResponseViewModel(NavigationContext, false);
						OldPerformingAuthority.CrewId = crew.Entity.CrewId;
						OldPerformingAuthority.CrewFullName = crew.Entity.FullName;
						OldPerformingAuthority.RankId = crew.Entity.RankId;
						OldPerformingAuthority.CrewTempId = crew.Entity.CrewTempId;
						OldPerformingAuthority.Rank = crew.Entity.RankShortCode;
					}
				}
			}
		}

		/// <summary>
		/// Queries only when both ids are set; after a cancellation or with no response, the
		/// existing WorkPlanningHeaderDetail is kept.
		/// </summary>
		async Task GetWorkPlanningHeaderDetail(CancellationToken cancelToken)
		{
			WorkPlanningHeaderDetailResponse WorkPlanningHeaderDetails = null;

			try
			{
				if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_workPlanningId))
				{
					WorkPlanningHeaderDetails = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningHeaderDetail(_vesselId, _workPlanningId, cancelToken);
				}
			}
			catch (OperationCanceledException)
			{
			}

			if (WorkPlanningHeaderDetails != null)
				WorkPlanningHeaderDetail = new WorkPlanningHeaderDetailResponseViewModel(WorkPlanningHeaderDetails, NavigationContext);
		}

		/// <summary>
		/// Reuses the same header view model across refreshes and only updates its vessel id before
		/// reloading.
		/// </summary>
		async Task GetVesselHeaderDetail()
		{
			if (VesselHeaderDetail == null)
				VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);

			VesselHeaderDetail.VesselId = _vesselId;
			await VesselHeaderDetail.RefreshDetail();
		}

		async Task GetAuditLogs(CancellationToken token)
		{
			try
			{
				if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_workPlanningId))
				{
					// Restricts the log to this work planning's performing-authority-changed
					// events; a cancellation leaves AuditLogs unchanged.
					WorkPlanningAuditLogRequest request = new WorkPlanningAuditLogRequest()
					{
						VesselId = _vesselId,
						SourceId = _workPlanningId,
						WorkPlanningLogSourceTypeID = EnumsHelper.GetKeyValue(WorkPlanningLogSourceType.Work_Planning),
						EventTypeId = EnumsHelper.GetKeyValue(WorkPlanningLogEventType.Performing_Authority_Changed)
					};

					AuditLogs = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningAuditLog(request, token);
				}
			}
			catch (OperationCanceledException)
			{
			}
		}

		#endregion

		#region Commands and Command methods

		void ExtractParameters(object parameter)
		{
			// A null parameter, or one of another type, leaves the ids and callback as they were.
			var navigationParameters = parameter as PMSNavigationParameter;
			if (navigationParameters != null)
			{
				_vesselId = navigationParameters.VesselId;
				_workPlanningId = navigationParameters.WorkPlanningId;
				_onWorkPlanningJobSaved = navigationParameters.OnWorkPlanningDetailsSaved;
			}
		}

		/// <summary>
		/// Does not apply the same-as-previous rule; only Validate in Save checks it.
		/// </summary>
		bool CanSave()
		{
			return SelectedNewCrew != null
				&& !string.IsNullOrWhiteSpace(NewCrewId);
		}

		/// <summary>
		/// Validate runs before the async save starts. The returned task is not awaited; SaveAsync
		/// handles its own errors.
		/// </summary>
		void Save()
		{
			if (Validate())
				SaveAsync();
		}

		async Task SaveAsync()
		{
			// Repeats the input checks so that no request goes out with missing ids or a missing
			// crew.
			if (string.IsNullOrWhiteSpace(NewCrewId) || SelectedNewCrew == null
				|| string.IsNullOrWhiteSpace(_vesselId) || string.IsNullOrWhiteSpace(_workPlanningId))
			{
				return;
			}

			AddIsBusy();
			ReleaseCurrentCancelationToken();
			CancellationToken cancelToken = CreateCurrentCancelationToken();

			// Both ids are sent as they are; when NewCrewId came from SetNewCrewId, only one of
			// them is non-blank.
			ChangePerformingAuthorityRequest request = new ChangePerformingAuthorityRequest()
			{
				VesId = _vesselId,
				PpwId = _workPlanningId,
				PerformingAuthorityCrwId = SelectedNewCrew.CrewId,
				PerformingAuthorityCrwIdTp = SelectedNewCrew.CrewTempId,
				PerformingAuthorityRnkId = SelectedNewCrew.RankId
			};

			UpdateResponse<bool> response = null;

			try
			{
				if (request != null)
				{
					response = await VMService.DataService.SSWorkPlanningAPI.ChangePerformingAuthority(request, cancelToken);
				}
			}
			catch (OperationCanceledException)
			{
			}
			catch (Exception)
			{
			}
			finally
			{
				RemoveIsBusy();
			}

			// A cancelled or failed call leaves the response null and is reported as a failure.
			if (response != null && response.Result)
			{
				VMService.DialogService.AlertOnUI(MessageType.Info, "Performing Authority changed successfully.");

				if (_onWorkPlanningJobSaved != null)
					_onWorkPlanningJobSaved(_workPlanningId);
			}
			else
			{
				VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to change performing authority.");
			}

			// Runs after both the success alert and the failure alert.
			CloseAfterSave();
		}
		#endregion

		#region Dispose methods

		/// <summary>
		/// Cleans up all managed and unmanaged resources.
		/// </summary>
		public override void Cleanup()
		{
			// Each child view model is cleaned up in turn, and its backing field is nulled
			// directly rather than through the property setters; base.Cleanup runs last.
			if (_vesselHeaderDetail != null)
			{
				_vesselHeaderDetail.Cleanup();
				_vesselHeaderDetail = null;
			}

			if (_workPlanningHeaderDetail != null)
			{
				_workPlanningHeaderDetail.Cleanup();
				_workPlanningHeaderDetail = null;
			}

			if (_oldPerformingAuthority != null)
			{
				_oldPerformingAuthority.Cleanup();
				_oldPerformingAuthority = null;
			}

			if (_selectedNewCrew != null)
			{
				_selectedNewCrew.Cleanup();
				_selectedNewCrew = null;
			}

			if (_crewLookup != null)
			{
				_crewLookup.Cleanup();
				_crewLookup = null;
			}

			if (_auditLogs != null)
			{
				_auditLogs.Clear();
				_auditLogs = null;
			}

			_saveCommand = null;

			_onWorkPlanningJobSaved = null;

			base.Cleanup();
		}

		#endregion
	}
}
