/*
 * Keeps the crew list of a work plan and lets the user add, remove and acknowledge crew. Rows come
 * from the crew already on the plan or, if there are none, from the non-deleted crew of the job
 * safety analysis. Adding and acknowledging go through dialogs opened with this list's ID as
 * ParentId. Answers come back through Messenger on tokens built from that ID, and Cleanup removes
 * the handlers for them. After each change the list refreshes its own commands, calls a callback
 * from its owner and recounts TotalCrewCount, which leaves out rows flagged IsDeleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.Utility;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
	public partial class CrewListEntityCollectionViewModel : BaseEntityCollection<WorkPlanningCrewListResponseViewModel>
	{
		/// <summary>
		/// Owner's callback, run after crew are added, removed or acknowledged so the owner can
		/// refresh its own commands; set by the constructor and cleared by Cleanup.
		/// </summary>
		private Action _raiseExternalCommandChanges;
		/// <summary>
		/// Set by the owner and invoked with a null check after crew are added.
		/// </summary>
		public Action RaiseToolboxAcknowledgementEnability;
		private string _vesselId;
		/// <summary>
		/// When true, OnSelectionChanged keeps acknowledgement flags as they are; it is also passed
		/// into every row built by InitialiseData.
		/// </summary>
		private bool _toolboxTalkWithPinAndPassword;
		private DateTime? _planDate;
		private DateTime? _estimatedCompletionDate;
		/// <summary>
		/// Rows flagged IsDeleted stay in Items but are left out of this count.
		/// </summary>
		private int _totalCrewCount;

		#region Properties

		public int TotalCrewCount
		{
			get { return (_totalCrewCount); }
		}

		#endregion

		#region Commands

		private RelayCommand _acknowledgeCommand;

		public RelayCommand AcknowledgeCommand
		{
			get
			{
				// Built on first read; Cleanup nulls the field, so a later read would build a new
				// command.
				return _acknowledgeCommand ?? (_acknowledgeCommand = new RelayCommand(Acknowledge, CanAcknowledge));
			}
		}

		#endregion

		#region Initialisation
		/// <summary>
		/// The handlers listen on tokens made from ID, so only dialogs opened with this list's ID
		/// as ParentId reach them.
		/// </summary>
		public CrewListEntityCollectionViewModel(INavigationContext navigationContext, string vesselId, Action raiseExternalChange,
			List<EvraTo.Framework.Common.Model.Marine.WorkPlanning.WorkPlanningCrewListResponse> crewList, List<JSACrewDetail> jsaCrewList,
			bool toolboxTalkWithPinAndPassword, DateTime? planDate, DateTime? estimatedCompletionDate)
			: base(navigationContext)
		{
			// Subscribe to aggregator Event
			Messenger.Default.Register<List<OnboardCrewSearchResponse>>(this,
				ID + "SelectedCrewMembers", AddCrew);
			// This token reopens the add dialog with the crew it receives instead of adding them.
			Messenger.Default.Register<List<OnboardCrewSearchResponse>>(this,
				ID + "AlreadySelectedCrewMembers", NavigateToAlreadyAddedCrew);
			Messenger.Default.Register<AcknowledgeCrewDetailRequest>(this, ID, AcknowledgeCrewDetails);

			this._vesselId = vesselId;
			this._raiseExternalCommandChanges = raiseExternalChange;
			this._toolboxTalkWithPinAndPassword = toolboxTalkWithPinAndPassword;
			this._planDate = planDate;
			this._estimatedCompletionDate = estimatedCompletionDate;
			// The fields must be set first, because InitialiseData builds each row from the
			// pin-and-password flag and both dates.
			InitialiseData(crewList, jsaCrewList);
		}

		public CrewListEntityCollectionViewModel()
			: base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
		{
			if (IsInDesignMode)
			{
			}
		}
		#endregion

		#region Methods

		protected override void ExecuteAdd()
		{
			// The dialog gets the current non-deleted crew, or null when the list is empty.
			var navigationParameter = new CommonViewNavigationParameter()
			{
				VesselId = this._vesselId,
				ParentId = ID,
				IsAlreadyAddedCrewList = false,
				SelectedCrewList = Items != null && Items.Any() ? Items.Where(x => !x.IsDeleted).Select(x => new OnboardCrewSearchResponse() { CrewId = x.CrewId, CrewTempId = x.CrewTempId }).ToList() : null
			};
			VMService.ModuleNavigationService.Common.NavigateCommonAddCrewDialog(NavigationContext, navigationParameter);
		}


		protected override bool CanDelete()
		{
			//If atleast one record is selected enable delete
			return (Items != null && Items.Where(x => !x.IsDeleted).Any(x => x.IsSelected));
		}

		protected override async Task ExecuteDelete(WorkPlanningCrewListResponseViewModel SelectedItem)
		{
			VMService.DialogService.Confirm("Are you sure to remove the selected crew ?", (confirmed) =>
			{
				// The answer is a nullable bool; null and false both cancel.
				if (confirmed.HasValue && confirmed.Value)
				{
					//Get the records which are selected
					if (Items != null && Items.Where(x => !x.IsDeleted).Any(x => x.IsSelected))
					{
						var workPlanningCrews = new List<WorkPlanningCrewListResponseViewModel>();
						// The selection is copied into a list first, because Remove changes Items
						// inside the loop below.
						workPlanningCrews.AddRange(Items.Where(x => !x.IsDeleted && x.IsSelected).ToList());

						if (workPlanningCrews != null && workPlanningCrews.Any())
						{
							foreach (var item in workPlanningCrews)
							{
								// A row with a WpcId is only flagged deleted and deselected, so it
								// stays in Items; a row without one is removed outright.
								if (!string.IsNullOrWhiteSpace(item.WpcId))
								{
									item.IsDeleted = true;
									item.IsSelected = false;
								}
								else
								{
									Remove(item);
								}
								VMService.DialogService.AlertOnUI(MessageType.Information, "Crew deleted successfully.");
							}
						}
						AddIsDirty();
					}
					// Runs on any confirmed answer, even if nothing was selected by then.
					RaiseCommandChanges();

					_raiseExternalCommandChanges?.Invoke();
					UpdateTotalCrewCount();
				}
			});
			// The work happens in the Confirm callback; this returns a task that has already
			// completed.
			await Task.FromResult<object>(null);
		}

		protected override List<MenuItem> InitialiseContextMenu()
		{
			var contextMenu = new List<MenuItem>()
			{
				new MenuItem()
				{
					Label = "Remove Crew",
					Command = DeleteCommand,
					Icon = new ResourceIcon("RemoveGeometry")
				}
			};
			return contextMenu;
		}

		/// <summary>
		/// Whether Acknowledge can run depends on how many rows are selected, so it is refreshed
		/// along with the base commands.
		/// </summary>
		protected override void RaiseCommandChanges()
		{
			_acknowledgeCommand?.RaiseCanExecuteChanged();
			base.RaiseCommandChanges();
		}

		/// <summary>
		/// Hooked up as each initial row's OnSelected. Example: a row not marked as attended with
		/// IsSatisfied true gets both acknowledgement flags reset to false, unless pin-and-password
		/// mode is on.
		/// </summary>
		private void OnSelectionChanged()
		{
			//If the crew has not attended the meeting, clear the acknowledgement
			if (Items != null && Items.Any(x => !x.IsDeleted) && !_toolboxTalkWithPinAndPassword)
			{
				Items.ForEach(x =>
				{
					if (!x.IsDeleted && !x.IsMeetingAttended.GetValueOrDefault() &&
						(x.IsInstructionUnderstood.GetValueOrDefault() || x.IsSatisfied.GetValueOrDefault()))
					{
						x.IsInstructionUnderstood = false;
						x.IsSatisfied = false;
					}
				});
			}

			RaiseCommandChanges();
		}

		#endregion

		#region Private Methods
		/// <summary>
		/// Will be invoked when new Crew are being added
		/// </summary>		
		private void AddCrew(List<OnboardCrewSearchResponse> selectedCrew)
		{
			if (selectedCrew != null && selectedCrew.Any())
			{
				var crewMembers = new List<WorkPlanningCrewListResponseViewModel>();
				selectedCrew.ForEach(cr =>
				{
					var entity = cr.TransformToWorkPlanningCrewViewModel();
					crewMembers.Add(entity);
				});

				// Added crew are only appended; rows that are already in the list are not checked
				// for.
				this.AddRange(crewMembers);
				AddIsDirty();
				RaiseCommandChanges();
				_raiseExternalCommandChanges();
				//Raise Acknowledge Toolbox Talk Event to update is save / acknowledgeable command
				RaiseToolboxAcknowledgementEnability?.Invoke();
				UpdateTotalCrewCount();
			}
		}

		/// <summary>
		/// Shows the crew already on the plan; a plan with none yet starts from the crew of its job
		/// safety analysis. Each row reports its selection back to the list.
		/// </summary>
		private void InitialiseData(List<EvraTo.Framework.Common.Model.Marine.WorkPlanning.WorkPlanningCrewListResponse> crewList, List<JSACrewDetail> jsaCrewList)
		{
			// Plan crew win; the JSA list is used only when crewList is null or empty.
			var crewMembers = new List<EvraTo.Framework.Common.Model.Marine.WorkPlanning.WorkPlanningCrewListResponse>();
			if (crewList != null && crewList.Any())
			{
				crewMembers.AddRange(crewList);
			}
			else if (jsaCrewList != null && jsaCrewList.Any())
			{
				// JSA rows flagged deleted are skipped, and their attendance, understanding and
				// satisfaction flags carry over to the matching plan fields.
				crewMembers.AddRange(jsaCrewList.Where(x => !x.IsDeleted).Select(x => new EvraTo.Framework.Common.Model.Marine.WorkPlanning.WorkPlanningCrewListResponse()
				{
					CrewId = x.CrewId,
					CrewTempId = x.CRW_ID_TP,
					FirstName = x.FirstName,
					LastName = x.LastName,
					RankId = x.RankId,
					RankShortCode = x.RankShortCode,
					Rank = x.Rank,
					DeptId = x.DeptId,
					DepartmentShortCode = x.DepartmentShortCode,
					Department = x.Department,
					Notes = x.Notes,
					IsMeetingAttended = x.HasMeetingAttended,
					IsInstructionUnderstood = x.HasWorkInstructionUnderstood,
					IsSatisfied = x.HasSatisfiedWithPrecaution,
					AcknowledgedOn = x.AcknowledgedOn
				}));
			}

			if (crewMembers.Any())
			{
				this.AddRange(crewMembers.Select(x => new WorkPlanningCrewListResponseViewModel(x, NavigationContext, _toolboxTalkWithPinAndPassword, _planDate, _estimatedCompletionDate)
				{
					OnSelected = OnSelectionChanged
				}));
			}
			// Runs even with no crew, so TotalCrewCount is raised as 0.
			UpdateTotalCrewCount();
		}

		/// <summary>
		/// Opens the same add dialog as ExecuteAdd, but flagged as showing crew already added and
		/// listing the crew it received.
		/// </summary>
		private void NavigateToAlreadyAddedCrew(List<OnboardCrewSearchResponse> selectedCrews)
		{
			var navigationParameter = new CommonViewNavigationParameter()
			{
				VesselId = this._vesselId,
				ParentId = ID,
				IsAlreadyAddedCrewList = true,
				SelectedCrewList = selectedCrews
			};
			VMService.ModuleNavigationService.Common.NavigateCommonAddCrewDialog(NavigationContext, navigationParameter);
		}

		/// <summary>
		/// Exactly one selected, non-deleted row is needed; zero or several disable the command.
		/// </summary>
		private bool CanAcknowledge()
		{
			//if only one record is selected
			return (Items != null && Items.Where(x => !x.IsDeleted).Count(x => x.IsSelected) == 1);
		}

		private void Acknowledge()
		{
			// Takes the selected non-deleted row; the dialog is opened with this list's ID as
			// ParentId, and ID is the token AcknowledgeCrewDetails listens on.
			var selectedCrew = Transform(Items.Where(x => !x.IsDeleted).FirstOrDefault(x => x.IsSelected));
			if (selectedCrew != null)
			{
				var navigationParameter = new PMSNavigationParameter()
				{
					SelectedCrew = selectedCrew,
					ParentId = this.ID,
					VesselId = this._vesselId,
					COWPlanDate = _planDate,
					COWEstCompletionDate = _estimatedCompletionDate
				};

				VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAcknowledgeCrewDetailsViewDialog(NavigationContext, navigationParameter);
			}
		}

		/// <summary>
		/// CrewTempId goes out as CrewIdTp; AcknowledgeCrewDetails uses it to find the row again
		/// when the CrewId is blank.
		/// </summary>
		private AcknowledgeCrewDetailRequest Transform(WorkPlanningCrewListResponseViewModel workPlanningCrewListResponseViewModel)
		{
			return new AcknowledgeCrewDetailRequest()
			{
				CrewId = workPlanningCrewListResponseViewModel.CrewId,
				CrewIdTp = workPlanningCrewListResponseViewModel.CrewTempId,
				CrewFirstName = workPlanningCrewListResponseViewModel.FirstName,
				CrewLastName = workPlanningCrewListResponseViewModel.LastName,
				CrewRankId = workPlanningCrewListResponseViewModel.RankId,
				CrewRank = workPlanningCrewListResponseViewModel.Rank,
				AcknowledgedOn = workPlanningCrewListResponseViewModel.AcknowledgedOn
			};
		}

		private void AcknowledgeCrewDetails(AcknowledgeCrewDetailRequest crew)
		{
			if (crew != null)
			{
				// A row matches on CrewId when both are non-blank and equal, or otherwise on temp
				// id. Example: a row with a blank CrewId and CrewTempId "T1" matches a request
				// whose CrewIdTp is "T1". Blank ids never match.
				var selectedCrew = Items.FirstOrDefault(x => !x.IsDeleted && ((!(string.IsNullOrWhiteSpace(x.CrewId))
					&& x.CrewId == crew.CrewId) || (!(string.IsNullOrWhiteSpace(x.CrewTempId)) && x.CrewTempId == crew.CrewIdTp)));

				if (selectedCrew != null)
				{
					selectedCrew.UpdateAcknowledgeDetails(crew);
				}
				// Commands are refreshed even when no row matched.
				_raiseExternalCommandChanges();
				RaiseCommandChanges();
			}
		}

		private void UpdateTotalCrewCount()
		{
			// Example: 5 rows with 2 flagged IsDeleted gives 3.
			_totalCrewCount = Items != null ? Items.Count(c => !c.IsDeleted) : 0;
			RaisePropertyChanged(() => TotalCrewCount);
		}

		public override void Cleanup()
		{
			// Each unregister uses the same token and handler as its constructor registration, so
			// the handler is removed.
			Messenger.Default.Unregister<List<OnboardCrewSearchResponse>>(this, ID + "SelectedCrewMembers", AddCrew);
			Messenger.Default.Unregister<List<OnboardCrewSearchResponse>>(this, ID + "AlreadySelectedCrewMembers", NavigateToAlreadyAddedCrew);
			Messenger.Default.Unregister<AcknowledgeCrewDetailRequest>(this, ID, AcknowledgeCrewDetails);

			if (_raiseExternalCommandChanges != null)
				_raiseExternalCommandChanges = null;

			if (RaiseToolboxAcknowledgementEnability != null)
				RaiseToolboxAcknowledgementEnability = null;

			_acknowledgeCommand = null;

			base.Cleanup();
		}

		#endregion

        /// <summary>
        /// Dialogs opened later read _vesselId, so a new value changes the vessel they show.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
	}
}
