/*
 * Drives a job's risk assessment tab. It lists mapped risk assessments and additional job hazards
 * as rows, lets them be mapped, added, edited or removed while the job status allows editing, and
 * saves them to the crewing data service. Refresh resets all state, derives the edit flag from the
 * job status, and loads the risk type matrix, answer types and a static hazard lookup in parallel.
 * It then loads the job and turns each non-deleted risk assessment into a row, plus one grouped
 * row for the additional hazards. Dialogs reply through Messenger tokens that match the
 * PopupOrigin they were given. Saving copies the rows back into the loaded job object, and on
 * success clears dirty state and broadcasts the job id.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.OfficeSafetyAnalysis;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewRiskAssessment.ViewModel.Helper;

namespace EvraTo.Framework.CrewRiskAssessment.ViewModel.TorvalixSafetyAnalysisDetails
{
	/// <summary>
	/// Tab view model titled "RISK ASSESSMENT" that is visible and cannot be closed. Its Refresh
	/// parameter is the job detail response that selects the vessel, job, job type and status.
	/// WorkActivityList holds two kinds of top-level row: one per mapped risk assessment, whose
	/// RiskArea is set, and at most one group row whose RiskArea is "Additional Job Hazards". The
	/// group row's children are the additional hazards; each child has a blank RiskArea, ParentId
	/// "Additional Job Hazards" and null ActiveHazards. The context menu and command guards tell
	/// the kinds apart by these values.
	/// </summary>
	public class TorvalixSafetyAnalysisRiskAssessmentTabViewModel : TabItemViewModel<TorvalixJobDetailResponseViewModel>
	{
		#region Fields

		/// <summary>
		/// Set in Refresh only when the parameter carries a vessel identifier, and passed on to the
		/// map risk assessment view.
		/// </summary>
		private string _vesselId;
		/// <summary>
		/// Job to load in GetTorvalixJobDetailsAsync. Like the vessel id, it is only updated when
		/// the parameter has a vessel identifier.
		/// </summary>
		private string _jobId;
		/// <summary>
		/// True only between the start of a Refresh and the end of the following job load. While it
		/// is set, the load picks an initial selected row.
		/// </summary>
		private bool _isInitialLoad;
		/// <summary>
		/// Every risk type returned by the matrix call. It is the source for the likelihood,
		/// severity and risk lists, for OnRiskTypeDetailRequested lookups, and for the crew answer
		/// dialog.
		/// </summary>
		private List<RiskTypeDetailViewModel> _allRiskTypes;
		private DataServices.Shared.Contracts.Common.User _loginUserDetail;
		/// <summary>
		/// Job type id from the Refresh parameter, sent as TypeId when the map risk assessment view
		/// is opened.
		/// </summary>
		private string _systemAreaId;
		/// <summary>
		/// Job as loaded from the server. The rows are copied back into this object by
		/// SetRiskAssessmentSaveData, and then the whole object is sent on save.
		/// </summary>
		private TorvalixJobDetail _torvalixJobDetail;
		/// <summary>
		/// Crew of the loaded job as view models. Refresh recreates it before the job load appends
		/// to it, and it is used to build per-crew hazard answers for newly mapped risk
		/// assessments.
		/// </summary>
		private SpecialisedObservableCollection<TorvalixCrewDetailViewModel> _crewDetailsList;

		#endregion

		#region Public Property

		/// <summary>
		/// Generic hazard answer types. Each hazard's own AnswerTypes is filtered from this list to
		/// the entries that share its RhtType.
		/// </summary>
		private List<GenericHazardAnswerType> _answerTypes;
		public List<GenericHazardAnswerType> AnswerTypes
		{
			get { return _answerTypes; }
			set { Set(() => AnswerTypes, ref _answerTypes, value); }
		}

		private bool isExpanded;
		public bool IsExpanded
		{
			get { return isExpanded; }
			set { Set(() => IsExpanded, ref isExpanded, value); }
		}

		/// <summary>
		/// Top-level rows of the tab: mapped risk assessments first, in load order, then the
		/// additional hazards group row when there is one.
		/// </summary>
		private SpecialisedObservableCollection<TorvalixHazardDetailViewModel> _workActivityList;
		public SpecialisedObservableCollection<TorvalixHazardDetailViewModel> WorkActivityList
		{
			get { return _workActivityList; }
			set { Set(() => WorkActivityList, ref _workActivityList, value); }
		}

		/// <summary>
		/// May hold a top-level row or an additional hazard child row. ShowDetails, the initial
		/// load, RemoveHazard and RiskAssessmentMapped all assign it.
		/// </summary>
		private TorvalixHazardDetailViewModel _selectedWorkActivity;
		public TorvalixHazardDetailViewModel SelectedWorkActivity
		{
			get { return _selectedWorkActivity; }
			set
			{
				// MvvmLight's Set returns true only when the value actually changes, so
				// reselecting the same row does not rebuild the menu.
				if (Set(() => SelectedWorkActivity, ref _selectedWorkActivity, value))
				{
					OnSelectedWorkActivityChanged();
				}
			}
		}

		private TorvalixHazardDetailViewModel _selectedHazard;
		public TorvalixHazardDetailViewModel SelectedHazard
		{
			get { return _selectedHazard; }
			set { Set(() => SelectedHazard, ref _selectedHazard, value); }
		}

		/// <summary>
		/// Total of ActiveHazards.Count over all top-level rows. It includes hazards of mapped risk
		/// assessments as well as additional hazards, and RemoveHazard reads it as a guard.
		/// </summary>
		private int _hazardCount;
		public int HazardCount
		{
			get { return _hazardCount; }
			set { Set(() => HazardCount, ref _hazardCount, value); }
		}

		private SpecialisedObservableCollection<Common.ViewModel.Menu.MenuItem> _masterContextMenu;
		public SpecialisedObservableCollection<Common.ViewModel.Menu.MenuItem> MasterContextMenu
		{
			get { return _masterContextMenu; }
			set { Set(() => MasterContextMenu, ref _masterContextMenu, value); }
		}

		private TorvalixRiskAssessmentDetailViewModel _riskAssessment;
		public TorvalixRiskAssessmentDetailViewModel RiskAssessment
		{
			get { return _riskAssessment; }
			set { Set(() => RiskAssessment, ref _riskAssessment, value); }
		}

		private List<RiskTypeDetailViewModel> _likelihoodTypes;
		public List<RiskTypeDetailViewModel> LikelihoodTypes
		{
			get { return _likelihoodTypes; }
			set { Set(() => LikelihoodTypes, ref _likelihoodTypes, value); }
		}

		private List<RiskTypeDetailViewModel> _severityTypes;
		public List<RiskTypeDetailViewModel> SeverityTypes
		{
			get { return _severityTypes; }
			set { Set(() => SeverityTypes, ref _severityTypes, value); }
		}

		private List<RiskTypeDetailViewModel> _riskTypes;
		public List<RiskTypeDetailViewModel> RiskTypes
		{
			get { return _riskTypes; }
			set { Set(() => RiskTypes, ref _riskTypes, value); }
		}

		/// <summary>
		/// Serves as the tab's edit mode. Refresh sets it from the job status, and every modifying
		/// command and the crew answer dialog's edit mode depend on it.
		/// </summary>
		private bool _isSaveRADetailsButtonVisible;
		public bool IsSaveRADetailsButtonVisible
		{
			get { return _isSaveRADetailsButtonVisible; }
			set
			{
				Set(() => IsSaveRADetailsButtonVisible, ref _isSaveRADetailsButtonVisible, value);
			}
		}


		#endregion

		#region Commands

		private RelayCommand _mapRiskAssessmentCommand;
		public RelayCommand MapRiskAssessmentCommand
		{
			// Commands are created lazily on first access and kept until Cleanup clears their
			// fields.
			get { return _mapRiskAssessmentCommand ?? (_mapRiskAssessmentCommand = new RelayCommand(MapRiskAssessment, CanMapRiskAssessment)); }
		}

		private RelayCommand _removeRiskAssessmentCommand;
		public RelayCommand RemoveRiskAssessmentCommand
		{
			get { return _removeRiskAssessmentCommand ?? (_removeRiskAssessmentCommand = new RelayCommand(RemoveRiskAssessment, CanRemoveRiskAssessment)); }
		}

		private RelayCommand _addHazardCommand;
		public RelayCommand AddHazardCommand
		{
			get { return _addHazardCommand ?? (_addHazardCommand = new RelayCommand(AddHazard, CanAddHazard)); }
		}

		private RelayCommand _editHazardCommand;
		public RelayCommand EditHazardCommand
		{
			get { return _editHazardCommand ?? (_editHazardCommand = new RelayCommand(EditAdditionalHazard, CanEditAdditionalHazard)); }
		}

		private RelayCommand _removeHazardCommand;
		public RelayCommand RemoveHazardCommand
		{
			get { return _removeHazardCommand ?? (_removeHazardCommand = new RelayCommand(RemoveHazard, CanRemovehazard)); }
		}

		private RelayCommand<string> _setSelectedRowCommand;
		public RelayCommand<string> SetSelectedRowCommand
		{
			// Has no can-execute predicate, so selecting a row stays possible while the tab is
			// read-only.
			get { return _setSelectedRowCommand ?? (_setSelectedRowCommand = new RelayCommand<string>(ShowDetails)); }
		}



		private RelayCommand _saveRiskAssessmentDetailsCommand;
		public RelayCommand SaveRiskAssessmentDetailsCommand
		{
			// Save and cancel share one predicate: the tab must be editable and the navigation
			// context dirty.
			get { return _saveRiskAssessmentDetailsCommand ?? (_saveRiskAssessmentDetailsCommand = new RelayCommand(SaveRiskAssessmentDetails, CanSaveRiskAssessmentDetails)); }
		}

		private RelayCommand _cancelCommand;
		public RelayCommand CancelCommand
		{
			get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(CancelRiskAssessmentDetails, CanCancelRiskAssessmentDetails)); }
		}

		#endregion

		#region Constructors
		public TorvalixSafetyAnalysisRiskAssessmentTabViewModel(INavigationContext context) : base(context, "RISK ASSESSMENT", isVisible: true, closeable: false)
		{
			// Each token equals the PopupOrigin handed to the matching dialog, so a dialog's reply
			// reaches the right handler. Cleanup unregisters all three with the same tokens.
			Messenger.Default.Register<TorvalixHazardDetail>(this, "TORVALIX_HazardAddedInAnalysisTab", HazardAdded);
			Messenger.Default.Register<TorvalixHazardDetail>(this, "TORVALIX_HazardEditedInAnalysisTab", HazardEdited);
			Messenger.Default.Register<TorvalixRiskAssessmentDetailViewModel>(this, "TORVALIX_BrowseMapRiskAssessmentView", RiskAssessmentMapped);
		}

		/// <summary>
		/// Design-time constructor. It registers no Messenger handlers, so the dialog replies are
		/// not handled on this instance.
		/// </summary>
		public TorvalixSafetyAnalysisRiskAssessmentTabViewModel()
			: base(Common.Services.Default.NavigationContext.DesignContext(), "RISK ASSESSMENT", isVisible: true, closeable: false)
		{
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Uses the backing fields rather than the properties, so it only raises on save and cancel
		/// commands that already exist and never creates them. RaiseCommandChange, by contrast,
		/// goes through the properties.
		/// </summary>
		private void RaiseCommandChanges()
		{
			if (_saveRiskAssessmentDetailsCommand != null)
				_saveRiskAssessmentDetailsCommand.RaiseCanExecuteChanged();

			if (_cancelCommand != null)
				_cancelCommand.RaiseCanExecuteChanged();
		}

		/// <summary>
		/// Selection changes affect which of the map, edit and remove commands can run, and the
		/// context menu is rebuilt for the selected row: a mapped risk assessment can be unmapped,
		/// an additional hazard edited or deleted.
		/// </summary>
		private void OnSelectedWorkActivityChanged()
		{
			RaiseCommandChange();

			if (MasterContextMenu == null)
			{
				MasterContextMenu = new SpecialisedObservableCollection<Common.ViewModel.Menu.MenuItem>();
			}
			MasterContextMenu.Clear();
			if (SelectedWorkActivity != null)
			{
				// A top-level mapped risk assessment row has no ParentId and is not the additional
				// group row, so it can only be unmapped.
				if (string.IsNullOrWhiteSpace(SelectedWorkActivity.ParentId) && SelectedWorkActivity.RiskArea != "Additional Job Hazards")
				{
					MasterContextMenu.Add(new Common.ViewModel.Menu.MenuItem() { Label = " Unmap RA", Command = RemoveRiskAssessmentCommand, Icon = new ResourceIcon("RemoveGeometry") });
				}
				else if (string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) && SelectedWorkActivity.ParentId == "Additional Job Hazards" && SelectedWorkActivity.ActiveHazards == null)
				{
					// An additional hazard child row (blank RiskArea, ParentId equal to the group
					// label, no ActiveHazards of its own) gets edit and delete entries. The group
					// row itself matches neither branch and gets an empty menu.
					MasterContextMenu.Add(new Common.ViewModel.Menu.MenuItem() { Label = " Edit Additional Hazard", Command = EditHazardCommand, Icon = new ResourceIcon("EditGeometry") });
					MasterContextMenu.Add(new Common.ViewModel.Menu.MenuItem() { Label = " Delete Additional Hazard", Command = RemoveHazardCommand, Icon = new ResourceIcon("RemoveGeometry") });
				}
			}
		}

		private bool CanMapRiskAssessment()
		{
			// Mapping, like adding hazards, is only allowed while the tab is editable.
			return IsSaveRADetailsButtonVisible;
		}

		private void MapRiskAssessment()
		{
			if (CanMapRiskAssessment())
			{
				// SharedObject hands the live WorkActivityList to the map view. PopupOrigin is the
				// token that view replies on, which delivers the chosen assessment to
				// RiskAssessmentMapped.
				TorvalixNavigationParameter navParameter = new TorvalixNavigationParameter()
				{
					VesselId = _vesselId,
					JobId = _jobId,
					SharedObject = WorkActivityList,
					PopupOrigin = "TORVALIX_BrowseMapRiskAssessmentView",
					TypeId = _systemAreaId,
				};
				VMService.ModuleNavigationService.CrewRiskAssessment.NavigateMapRiskAssessmentView(NavigationContext, navParameter);
			}
		}

		private void CancelRiskAssessmentDetails()
		{
			// Discards unsaved edits by reloading everything from the server with the current
			// parameter.
			Refresh(Parameter);
		}

		private bool CanCancelRiskAssessmentDetails()
		{
			return
				IsSaveRADetailsButtonVisible &&
				NavigationContext != null &&
				NavigationContext.IsDirty;
		}

		private bool CanSaveRiskAssessmentDetails()
		{
			return
				IsSaveRADetailsButtonVisible &&
				NavigationContext != null &&
				NavigationContext.IsDirty;
		}

		/// <summary>
		/// The request runs only when save is allowed. If the call is cancelled, result stays null,
		/// so the failure branch runs and the error alert is shown.
		/// </summary>
		private async void SaveRiskAssessmentDetails()
		{
			if (CanSaveRiskAssessmentDetails())
			{
				// Must run before the call, because the rows on screen are only reflected in
				// _torvalixJobDetail after this copy.
				SetRiskAssessmentSaveData();

				if (_torvalixJobDetail != null)
				{
					AddIsBusy();
					ReleaseCurrentCancelationToken();
					var token = GetCurrentCancellationToken();

					DataServices.Shared.Contracts.UpdateResponse<TorvalixJobDetail> result = null;
					try
					{
						result = await VMService.DataService.CrewingDataserviceAPI.SaveTORVALIXRiskAssessmentDetails(_torvalixJobDetail, token);
					}
					catch (OperationCanceledException) { } // Ignore operation cancelled
					finally
					{
						// Runs on success, cancellation and any other exception, so the busy
						// counter taken by AddIsBusy is always given back.
						RemoveIsBusy();
					}

					if (result != null && result.OperationSuccess)
					{
						if (NavigationContext != null)
						{
							// The navigation context and every row are cleared together. Without
							// this, CanSaveRiskAssessmentDetails would still see the tab as dirty
							// and keep save and cancel enabled.
							NavigationContext.ClearIsDirty();
							ClearDirty();
						}

						RaiseCommandChanges();

						VMService.DialogService.AlertOnUI(MessageType.Success, "Success! Risk Assessment details saved successfully");

						// Broadcasts the saved job id, or an empty string when the response has no
						// payload, on the RiskAssessmentTabDetailsSaved token for other listeners.
						Messenger.Default.Send(result.Result != null ? result.Result.JobId : string.Empty, "TORVALIX_RiskAssessmentTabDetailsSaved");
					}
					else
					{
						RaiseCommandChanges();

						VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save Risk Assessment details.");
					}
				}
			}
		}

		/// <summary>
		/// Copies the on-screen rows into _torvalixJobDetail before saving. Mapped assessments are
		/// matched by RagId, their hazards by RghId, and additional hazards by JahId. Rows that are
		/// no longer shown are flagged IsDeleted rather than dropped, so the server can see them as
		/// deleted. Nothing is changed when the list is empty or no job is loaded.
		/// </summary>
		public void SetRiskAssessmentSaveData()
		{
			// The job object is only touched when there are rows and a job is loaded, so an empty
			// tab never flags stored assessments as deleted.
			if (WorkActivityList != null && WorkActivityList.Any() && _torvalixJobDetail != null)
			{
				if (_torvalixJobDetail.RiskAssessments == null)
				{
					_torvalixJobDetail.RiskAssessments = new List<TorvalixRiskAssessmentDetail>();
				}

				if (_torvalixJobDetail.AdditionalHazardList == null)
				{
					_torvalixJobDetail.AdditionalHazardList = new List<TorvalixHazardDetail>();
				}

				foreach (var activity in WorkActivityList)
				{
					// Mapped risk assessment rows are copied here. The additional hazards group
					// row is handled in the block below.
					if (activity.RiskArea != "Additional Job Hazards")
					{
						TorvalixRiskAssessmentDetail ra = null;
						// When no non-deleted stored assessment has this row's RagId, a new entry
						// is appended. The second lookup then either finds the matching stored
						// entry or leaves ra pointing at the appended one.
						if (_torvalixJobDetail.RiskAssessments != null && !_torvalixJobDetail.RiskAssessments.Any(x => x.RagId == activity.RagId && !x.IsDeleted))
						{
							ra = new TorvalixRiskAssessmentDetail();
							_torvalixJobDetail.RiskAssessments.Add(ra);
						}

						if (_torvalixJobDetail.RiskAssessments != null && _torvalixJobDetail.RiskAssessments.Any(x => x.RagId == activity.RagId && !x.IsDeleted))
						{
							ra = _torvalixJobDetail.RiskAssessments.First(x => x.RagId == activity.RagId && !x.IsDeleted);
						}

						if (ra != null)
						{
							// Originator is the first character of RiskArea, which SetWorkActivity
							// builds as risk number, a space, then the description. A RiskArea of
							// "X12 Welding" gives "X". An empty RiskArea would not work here.
							ra.Originator = activity.RiskArea.Substring(0, 1);
							ra.SystemAreaId = activity.SystemAreaId;
							ra.RagId = activity.RagId;
							ra.WorkActivityId = activity.WorkActivityId;
							ra.WorkActivityDescription = activity.WorkActivityDescription;
							ra.RefNumber = activity.RefNum;

							if (ra.HazardList == null)
							{
								ra.HazardList = new List<TorvalixHazardDetail>();
							}

							if (activity.ActiveHazards != null && activity.ActiveHazards.Any())
							{
								foreach (var hazard in activity.ActiveHazards)
								{
									// Stored hazards are matched to on-screen hazards by RghId
									// using static object.Equals, so null ids are compared without
									// throwing. An unmatched hazard is appended as a new entry.
									var activeHazard = ra.HazardList.FirstOrDefault(x => Equals(x.RghId, hazard.RghId));
									if (activeHazard == null)
									{
										activeHazard = new TorvalixHazardDetail();
										ra.HazardList.Add(activeHazard);
									}

									activeHazard.JraId = hazard.JRaId;
									activeHazard.RghId = hazard.RghId;
									activeHazard.RagId = hazard.RagId;
									activeHazard.RhtId = hazard.RhtId;
									// Hazards copied under a mapped assessment are marked as not
									// additional. Additional hazards are kept in
									// AdditionalHazardList instead.
									activeHazard.IsAdditionalHazard = false;
									activeHazard.RghId = hazard.RghId;

									activeHazard.InitialLikelihoodDescription = hazard.InitialLikelihoodDescription;
									activeHazard.InitialLikelihoodId = hazard.InitialLikelihoodId;
									activeHazard.LikelihoodDescription = hazard.LikelihoodDescription;
									activeHazard.LikelihoodId = hazard.LikelihoodId;

									activeHazard.SeverityDescription = hazard.SeverityDescription;
									activeHazard.SeverityId = hazard.SeverityId;
									activeHazard.InitialSeverityDescription = hazard.InitialSeverityDescription;
									activeHazard.InitialSeverityId = hazard.InitialSeverityId;
									activeHazard.RiskFactorDescription = hazard.RiskFactorDescription;
									activeHazard.RiskCount = hazard.RiskCount;
									activeHazard.InitialRiskFactorDescription = hazard.InitialRiskFactorDescription;
									activeHazard.InitialRiskCount = hazard.InitialRiskCount;
									activeHazard.JahLevel = hazard.JahLevel;
									activeHazard.Description = hazard.Description;
									activeHazard.ControlMeasures = hazard.ControlMeasures;
									activeHazard.Consequences = hazard.Consequences;
									activeHazard.IsDeleted = hazard.IsDeleted;
									activeHazard.JahAnswerComment = hazard.JahAnswerComment;

									// Answer details and the active flag are read from the
									// hazard's underlying entity, not from view model properties.
									activeHazard.AdditionalHazardAnswerDetails = hazard.Entity.AdditionalHazardAnswerDetails;
									activeHazard.HazardAnswerDetails = hazard.Entity.HazardAnswerDetails;
									activeHazard.HazardActive = hazard.Entity.HazardActive;
								}
							}
						}
					}

					// From the additional group only hazards without a JahId (not yet stored on the server)
					// that are not yet in the list are appended, so a save repeated after a failed one sends
					// each new hazard once.
					// Existing ones are already in AdditionalHazardList and were updated through their
					// shared Entity.
					if (activity.RiskArea == "Additional Job Hazards" && !activity.IsDeleted)
					{
						foreach (var hazard in activity.ActiveHazards)
						{
							if (hazard.JahId == null && !_torvalixJobDetail.AdditionalHazardList.Contains(hazard.Entity))
								_torvalixJobDetail.AdditionalHazardList.Add(hazard.Entity);
						}
					}
				}

				// A stored assessment whose RagId no longer appears on any non-deleted row is
				// flagged deleted together with all of its hazards. This is how an unmapped risk
				// assessment reaches the server.
				foreach (var risk in _torvalixJobDetail.RiskAssessments)
				{
					if (!WorkActivityList.Any(x => x.RagId == risk.RagId && !x.IsDeleted))
					{
						risk.IsDeleted = true;
						if (risk.HazardList != null && risk.HazardList.Any())
						{
							risk.HazardList.ForEach(x => x.IsDeleted = true);
						}
					}

					if (!WorkActivityList.Any())
					{
						risk.IsDeleted = true;
						if (risk.HazardList != null && risk.HazardList.Any())
						{
							risk.HazardList.ForEach(x => x.IsDeleted = true);
						}
					}

				}

				foreach (var hazard in _torvalixJobDetail.AdditionalHazardList)
				{
					// Finds the current, non-deleted additional hazards group row for each stored
					// additional hazard.
					var additionalHazards = WorkActivityList.FirstOrDefault(x => x.RiskArea == "Additional Job Hazards" && !x.IsDeleted);
					// A stored hazard stays undeleted only if the group row exists and holds an
					// active hazard with the same JahId. For example, a hazard with JahId "A"
					// whose row was removed gets IsDeleted true. Hazards appended above have a
					// null JahId and match each other. When there is no group row, the left
					// operand is already true, so the right operand is never evaluated.
					hazard.IsDeleted = !(additionalHazards != null && additionalHazards.ActiveHazards.Any(x => x.JahId == hazard.JahId)) || !additionalHazards.ActiveHazards.Any();
				}

				// Max Risk
				_torvalixJobDetail.RiskFactorId = WorkActivityList.GetMaxHazardRiskFactorId();
				// An id that does not map to a RiskFactorKeyValue falls back to the Medium
				// description.
				_torvalixJobDetail.RiskFactorDescription = EnumsHelper.TryGetEnumById<RiskFactorKeyValue>(_torvalixJobDetail.RiskFactorId).GetValueOrDefault(RiskFactorKeyValue.Medium).GetDescription();
			}
		}

		/// <summary>
		/// The argument is compared with each row's RiskArea label, not with an id. A blank
		/// argument keeps the current selection, and an argument that matches no row clears it.
		/// </summary>
		private void ShowDetails(string workActivityID)
		{
			// Select the matching work activity
			if (!string.IsNullOrWhiteSpace(workActivityID))
			{
				SelectedWorkActivity = WorkActivityList.FirstOrDefault(x => x.RiskArea == workActivityID);
			}
		}

		private bool CanAddHazard()
		{
			return IsSaveRADetailsButtonVisible;
		}

		/// <summary>
		/// Clears the dirty flags on the rows, the selection, the risk assessment, the context menu
		/// items and this view model. It runs after a successful save.
		/// </summary>
		public void ClearDirty()
		{
			// Clear modifications
			if (WorkActivityList != null)
			{
				WorkActivityList.ToList().ForEach(x => x.ClearIsDirty());
			}

			if (SelectedWorkActivity != null)
				SelectedWorkActivity.ClearIsDirty();

			if (SelectedHazard != null)
				SelectedHazard.ClearIsDirty();

			if (RiskAssessment != null)
				RiskAssessment.ClearIsDirty();

			if (MasterContextMenu != null)
				MasterContextMenu.ToList().ForEach(x => x.ClearIsDirty());

			ClearIsDirty();
		}

		/// <summary>
		/// Only mapped risk assessment rows can be unmapped: the selection's RiskArea must be set
		/// and must not be the group label.
		/// </summary>
		private bool CanRemoveRiskAssessment()
		{
			return
				IsSaveRADetailsButtonVisible &&
				SelectedWorkActivity != null &&
				!string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) &&
				!SelectedWorkActivity.RiskArea.Equals("Additional Job Hazards");
		}

		private void RemoveRiskAssessment()
		{
			// Remove RA selected
			if (WorkActivityList.Any(x => x.RiskArea == "Additional Job Hazards") || WorkActivityList.Where(x => x.RiskArea != "Additional Job Hazards" && x.ActiveHazards != null && x.ActiveHazards.Count > 0).Count() > 1)
			{
				VMService.DialogService.Confirm("Are you sure to unmap the selected risk assessment ?", obj =>
				{
					if (obj.HasValue && obj.Value)
					{
						// The row is only removed from the screen. The stored assessment is
						// flagged deleted when SetRiskAssessmentSaveData runs at save time.
						WorkActivityList.Remove(SelectedWorkActivity);
						AddIsDirty();
						UpdateHazardCount();
						UpdateHazardsVisibility();
						RaiseCommandChanges();
					}
				});
			}
			else
			{
				VMService.DialogService.AlertOnUI(MessageType.Error, "There should be at least one additional hazard or mapped RA");
			}
		}

		/// <summary>
		/// Loads the full risk type list and splits it by RAT_Type into likelihood, severity and
		/// risk lists. If the call is cancelled or returns nothing, the three lists are left as
		/// they were.
		/// </summary>
		private async Task GetMatrixValuesDetails(System.Threading.CancellationToken token)
		{
			List<RiskTypeDetail> response = null;

			AddIsBusy();
			try
			{
				response = await VMService.DataService.CrewingDataserviceAPI.GetTORVALIXRiskTypeDetails(token);
			}
			catch (OperationCanceledException) { } // Ignore operation cancelled
			finally
			{
				RemoveIsBusy();
			}

			if (response != null && response.Any())
			{
				// The codes that select each list, as named here: 3 for likelihood, 4 for severity
				// and 5 for risk.
				int likelihoodTypeCode = 3;
				int severityTypeCode = 4;
				int riskTypeCode = 5;

				_allRiskTypes = response.Select(x => new RiskTypeDetailViewModel(x, NavigationContext)).ToList();

				if (_allRiskTypes != null && _allRiskTypes.Any(x => x.RAT_Type == likelihoodTypeCode))
				{
					// Each list is sorted by RAT_Risk. A type with no entries leaves its property
					// unassigned, which is null after CleanupDetails.
					LikelihoodTypes = _allRiskTypes.Where(x => x.RAT_Type == likelihoodTypeCode).OrderBy(x => x.RAT_Risk).ToList();
				}
				if (_allRiskTypes != null && _allRiskTypes.Any(x => x.RAT_Type == severityTypeCode))
				{
					SeverityTypes = _allRiskTypes.Where(x => x.RAT_Type == severityTypeCode).OrderBy(x => x.RAT_Risk).ToList();
				}
				if (_allRiskTypes != null && _allRiskTypes.Any(x => x.RAT_Type == riskTypeCode))
				{
					RiskTypes = _allRiskTypes.Where(x => x.RAT_Type == riskTypeCode).OrderBy(x => x.RAT_Risk).ToList();
				}
			}
		}

		private async Task FetchAnswerTypesAsync(System.Threading.CancellationToken token)
		{
			// Reset first, so a cancelled fetch leaves AnswerTypes null rather than holding the
			// previous job's values.
			AnswerTypes = null;
			AddIsBusy();
			try
			{
				AnswerTypes = await VMService.DataService.VesselServiceCoreAPI.GetGenericHazardAnswerTypes(false, token);
			}
			catch (OperationCanceledException) { } // Ignore operation cancelled
			finally
			{
				RemoveIsBusy();
			}
		}

		/// <summary>
		/// Handler wired to every hazard's RiskTypeDetailRequested event. It returns the first risk
		/// type with the given RAT_ID, or null when the types are not loaded or the id is unknown.
		/// </summary>
		private RiskTypeDetailViewModel OnRiskTypeDetailRequested(string ratId)
		{
			if (_allRiskTypes != null && _allRiskTypes.Any(x => x.RAT_ID == ratId))
			{
				RiskTypeDetailViewModel result = _allRiskTypes.First(x => x.RAT_ID == ratId);
				return result;
			}
			return null;
		}

		/// <summary>
		/// Loads the job and rebuilds the rows from it. A blank job id does nothing. It needs
		/// AnswerTypes already loaded and _crewDetailsList already created by Refresh.
		/// </summary>
		private async Task GetTorvalixJobDetailsAsync(string jobId, System.Threading.CancellationToken cancelToken)
		{
			if (!string.IsNullOrEmpty(jobId))
			{
				AddIsBusy();
				// If the call is cancelled, the assignment below is skipped and this empty
				// instance stays as the current job.
				_torvalixJobDetail = new TorvalixJobDetail();
				try
				{
					_torvalixJobDetail = await VMService.DataService.CrewingDataserviceAPI.GetTORVALIXJobDetailById(jobId, cancelToken);
				}
				catch (OperationCanceledException) { } // Ignore operation cancelled
				finally
				{
					RemoveIsBusy();
				}

				if (_torvalixJobDetail != null)
				{
					// Crew Details
					if (_torvalixJobDetail.CrewList != null && _torvalixJobDetail.CrewList.Any())
					{
						// Crew view models are appended to the list that Refresh created. They are
						// read later when building per-crew answers for mapped assessments and in
						// the crew answer dialog.
						_crewDetailsList.AddRange(_torvalixJobDetail.CrewList.Select(x => new TorvalixCrewDetailViewModel(x, NavigationContext, false)));
					}

					// Job RA List
					if (_torvalixJobDetail.RiskAssessments != null && _torvalixJobDetail.RiskAssessments.Any())
					{
						// Assessments already flagged deleted on the server are not shown.
						foreach (var risk in _torvalixJobDetail.RiskAssessments.Where(x => !x.IsDeleted))
						{
							var riskAssessment = new TorvalixRiskAssessmentDetailViewModel(risk, NavigationContext, false);

							if (riskAssessment.WorkActivity != null && riskAssessment.WorkActivity.Hazards != null && riskAssessment.WorkActivity.Hazards.Any())
							{
								riskAssessment.WorkActivity.Hazards.ToList().ForEach(hazard =>
								{
									// The hazard's answer type is taken from its entity. With
									// AnswerTypes null, the filtered list is empty instead of
									// throwing.
									var selectedAnswerType = hazard.Entity.GetHazardAnswerType(AnswerTypes);
									hazard.AnswerTypes = (AnswerTypes ?? new List<GenericHazardAnswerType>()).Where(x => x.RhtType == selectedAnswerType).ToList();
									hazard.UpdateIsAnswerTypeValid();

									// These hooks let a hazard ask for risk type details, open the
									// crew answer dialog and re-evaluate the commands when any of
									// its properties changes.
									hazard.RiskTypeDetailRequested += OnRiskTypeDetailRequested;
									hazard.EditAnswerDetailsRequested += OnEditAnswerDetailsRequested;

									hazard.PropertyChanged += OnHazardPropertyChanges;
									hazard.InitSelectedValues();
									hazard.SetStartMarkDirty();
								});
							}

							// Each assessment contributes its work activity view model as one
							// top-level row.
							WorkActivityList.Add(riskAssessment.WorkActivity);
							IsExpanded = false;
						}
					}

					// Additional Hazards
					if (_torvalixJobDetail.AdditionalHazardList != null && _torvalixJobDetail.AdditionalHazardList.Any())
					{
						// The group row has no entity of its own. Its children are tagged with the
						// group label as ParentId, which is what the edit and delete checks rely
						// on.
						var additionalHazard = new TorvalixHazardDetailViewModel(NavigationContext, false);

						var additionalHazardList = new SpecialisedObservableCollection<TorvalixHazardDetailViewModel>();
						foreach (var hazard in _torvalixJobDetail.AdditionalHazardList.Where(x => !x.IsDeleted))
						{
							var additionalHazardDetails = new TorvalixHazardDetailViewModel(hazard, NavigationContext, false)
							{
								ParentId = "Additional Job Hazards"
							};

							var selectedAnswerType = hazard.GetHazardAnswerType(AnswerTypes);
							additionalHazardDetails.AnswerTypes = (AnswerTypes ?? new List<GenericHazardAnswerType>()).Where(x => x.RhtType == selectedAnswerType).ToList();
							additionalHazardDetails.UpdateIsAnswerTypeValid();

							additionalHazardDetails.RiskTypeDetailRequested += OnRiskTypeDetailRequested;
							additionalHazardDetails.EditAnswerDetailsRequested += OnEditAnswerDetailsRequested;

							additionalHazardDetails.PropertyChanged += OnHazardPropertyChanges;
							additionalHazardDetails.InitSelectedValues();
							additionalHazardList.Add(additionalHazardDetails);
						}

						// ActiveHazards and Hazards are set to the same collection instance, so
						// removing a child through one also removes it from the other.
						additionalHazard.ActiveHazards = additionalHazardList;
						additionalHazard.Hazards = additionalHazardList;
						additionalHazard.UpdateAvgCountAndMaxRiskByActiveHazards();
						additionalHazard.RiskArea = "Additional Job Hazards";

						additionalHazard.ActiveHazards.ToList().ForEach(hazards =>
						{
							hazards.SetStartMarkDirty();
						});

						WorkActivityList.Add(additionalHazard);
					}

					// Hazard Count
					UpdateHazardCount();

					// HazardsVisibility
					UpdateHazardsVisibility();

					// Selected RA 
					if (WorkActivityList.Any(x => x.RiskArea != "Additional Job Hazards") && _isInitialLoad)
					{
						// On the first load, the first row is selected when any mapped assessment
						// exists; mapped rows come before the group, so that is a mapped
						// assessment. Otherwise the first additional hazard child is selected.
						SelectedWorkActivity = WorkActivityList.FirstOrDefault();
					}
					else if (WorkActivityList.Any(x => x.RiskArea == "Additional Job Hazards") && _isInitialLoad)
					{
						SelectedWorkActivity = WorkActivityList.First(x => x.RiskArea == "Additional Job Hazards").ActiveHazards.FirstOrDefault();
					}
					// Cleared so that only the load started by Refresh sets the initial selection.
					_isInitialLoad = false;
				}
			}
		}

		/// <summary>
		/// Any property change on a wired hazard re-evaluates every command, so editing a value
		/// enables save and cancel once the context becomes dirty.
		/// </summary>
		private void OnHazardPropertyChanges(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			RaiseCommandChange();
		}

		/// <summary>
		/// Maps a risk count to a colour: 1 or 2 Good, 3 or 4 Average, 5 or 6 Bad, and any other
		/// value, including 0, Good. Callers pass the first character of a risk factor description
		/// parsed as a number, so a description starting with "4" gives Average. The description
		/// must start with a digit.
		/// </summary>
		private KPI GetRiskColor(int riskCount)
		{
			switch (riskCount)
			{
				case 1:
				case 2:
					return KPI.Good;
				case 3:
				case 4:
					return KPI.Average;
				case 5:
				case 6:
					return KPI.Bad;
				default:
					return KPI.Good;
			}
		}

		private bool CanEditAdditionalHazard()
		{
			// Edit can be enabled only for Additional hazards
			return
				IsSaveRADetailsButtonVisible &&
				SelectedWorkActivity != null &&
				string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) &&
				SelectedWorkActivity.ActiveHazards == null && SelectedWorkActivity.ParentId == "Additional Job Hazards";
		}

		/// <summary>
		/// Passes the selected hazard's entity to the add/edit dialog. The dialog replies on the
		/// edit token, which HazardEdited handles against the selection at that time.
		/// </summary>
		private void EditAdditionalHazard()
		{
			if (WorkActivityList != null && WorkActivityList.Any() && SelectedWorkActivity != null && SelectedWorkActivity.Entity != null)
			{
				TorvalixNavigationParameter navParameter = new TorvalixNavigationParameter()
				{
					SharedObject = SelectedWorkActivity.Entity,
					PopupOrigin = "TORVALIX_HazardEditedInAnalysisTab",
				};
				VMService.ModuleNavigationService.CrewRiskAssessment.NavigateToAddEditTORVALIXAdditionalHazardsDialogView(NavigationContext, navParameter);
			}
		}

		/// <summary>
		/// Opens the same dialog without a shared object, so it starts empty. The reply on the add
		/// token goes to HazardAdded.
		/// </summary>
		private void AddHazard()
		{
			TorvalixNavigationParameter navParameter = new TorvalixNavigationParameter()
			{
				PopupOrigin = "TORVALIX_HazardAddedInAnalysisTab",
			};
			VMService.ModuleNavigationService.CrewRiskAssessment.NavigateToAddEditTORVALIXAdditionalHazardsDialogView(NavigationContext, navParameter);
		}

		/// <summary>
		/// Uses the same rule as CanEditAdditionalHazard, so edit and delete are enabled together.
		/// </summary>
		private bool CanRemovehazard()
		{
			return
				IsSaveRADetailsButtonVisible &&
				SelectedWorkActivity != null &&
				string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) &&
				SelectedWorkActivity.ActiveHazards == null && SelectedWorkActivity.ParentId == "Additional Job Hazards";
		}

		private void RemoveHazard()
		{
			// Remove selected additional hazard
			if (WorkActivityList.Any(x => x.RiskArea != "Additional Job Hazards") || HazardCount > 1)
			{
				VMService.DialogService.Confirm("Are you sure to remove the selected additional hazard ?", isConfirmed =>
				{
					if (isConfirmed.GetValueOrDefault())
					{
						// Removes the child from the group row's ActiveHazards, which is the same
						// collection as its Hazards.
						WorkActivityList.FirstOrDefault(x => x.ParentId == null && x.RiskArea == "Additional Job Hazards").ActiveHazards.Remove(SelectedWorkActivity);
						// Selection moves to the group row, which rebuilds the context menu.
						SelectedWorkActivity = WorkActivityList.FirstOrDefault(x => x.ParentId == null && x.RiskArea == "Additional Job Hazards");

						// A group row left with no hazards is removed, so the list never shows an
						// empty group.
						if (!SelectedWorkActivity.ActiveHazards.Any())
						{
							WorkActivityList.Remove(SelectedWorkActivity);
						}

						if (SelectedWorkActivity != null)
							SelectedWorkActivity.UpdateAvgCountAndMaxRiskByActiveHazards();

						UpdateHazardCount();
						UpdateHazardsVisibility();
						AddIsDirty();
						RaiseCommandChanges();
					}
				});
			}
			else
			{
				VMService.DialogService.AlertOnUI(MessageType.Error, "There should be at least one additional hazard or mapped RA");
			}
		}

		/// <summary>
		/// Goes through the command properties, so this call creates any command not yet created
		/// and then raises can-execute on all seven.
		/// </summary>
		private void RaiseCommandChange()
		{
			// Risk
			if (RemoveRiskAssessmentCommand != null)
				RemoveRiskAssessmentCommand.RaiseCanExecuteChanged();

			// Hazard
			if (MapRiskAssessmentCommand != null)
				MapRiskAssessmentCommand.RaiseCanExecuteChanged();

			if (AddHazardCommand != null)
				AddHazardCommand.RaiseCanExecuteChanged();

			if (RemoveHazardCommand != null)
				RemoveHazardCommand.RaiseCanExecuteChanged();

			if (EditHazardCommand != null)
				EditHazardCommand.RaiseCanExecuteChanged();

			if (SaveRiskAssessmentDetailsCommand != null)
				SaveRiskAssessmentDetailsCommand.RaiseCanExecuteChanged();

			if (CancelCommand != null)
				CancelCommand.RaiseCanExecuteChanged();
		}
		public void UpdateHazardCount()
		{
			// Every row must have a non-null ActiveHazards. For example, a mapped row with 3
			// hazards plus a group with 2 gives 5.
			HazardCount = WorkActivityList != null ? WorkActivityList.Sum(risk => risk.ActiveHazards.Count) : 0;
		}

		private void UpdateHazardsVisibility()
		{
			if (WorkActivityList != null && WorkActivityList.Any())
			{
				foreach (var workActivity in WorkActivityList)
				{
					// A row shows its risk only while it has at least one active hazard.
					workActivity.IsRiskVisible = workActivity.ActiveHazards != null && workActivity.ActiveHazards.Any();
				}
			}
		}

		/// <summary>
		/// Reply from the map risk assessment view. The chosen entity is wrapped in a new
		/// assessment view model, turned into a row by SetWorkActivity and appended. Then the first
		/// row is selected and the counts and visibility are recalculated.
		/// </summary>
		private void RiskAssessmentMapped(TorvalixRiskAssessmentDetailViewModel riskAssessmentDetails)
		{
			if (riskAssessmentDetails != null)
			{
				WorkActivityList.Add(SetWorkActivity(new TorvalixRiskAssessmentDetailViewModel(riskAssessmentDetails.Entity, NavigationContext)));

				SelectedWorkActivity = WorkActivityList.FirstOrDefault();
				UpdateHazardCount();
				UpdateHazardsVisibility();
				RaiseCommandChange();
			}
		}

		/// <summary>
		/// Builds a top-level row from a mapped assessment. When the assessment has no hazards, the
		/// row is returned with only its navigation context and none of the fields below.
		/// </summary>
		private TorvalixHazardDetailViewModel SetWorkActivity(TorvalixRiskAssessmentDetailViewModel risk)
		{
			var riskAssessment = new TorvalixHazardDetailViewModel(NavigationContext);

			if (risk.Entity.HazardList != null && risk.Entity.HazardList.Any())
			{
				// This label is what the context menu, ShowDetails and the Originator field on
				// save are derived from.
				riskAssessment.RiskArea = risk.RiskNumber + " " + risk.WorkActivityDescription;
				riskAssessment.ParentriskFactorDescription = risk.MaxRiskFactorDescription;
				// The parent colour comes from the leading digit of the assessment's maximum risk
				// factor description, as explained at GetRiskColor.
				riskAssessment.ParentRiskColor = GetRiskColor(Convert.ToInt32(risk.MaxRiskFactorDescription.Substring(0, 1)));
				riskAssessment.NextAssessment = risk.NextAssessment;
				riskAssessment.SystemAreaDescription = risk.SystemAreaDescription;

				// Work activity and Hazards list
				riskAssessment.Hazards = new SpecialisedObservableCollection<TorvalixHazardDetailViewModel>(risk.Entity.HazardList.Select(x => new TorvalixHazardDetailViewModel(x, NavigationContext)
				{
					ParentId = x.Description
				}));
				// Each hazard is prepared the same way as on load. In addition, its initial values
				// are seeded from its current ones, so a newly mapped hazard starts with equal
				// initial and residual risk.
				if (riskAssessment.Hazards != null && riskAssessment.Hazards.Any())
				{
					foreach (var hazard in riskAssessment.Hazards)
					{
						hazard.HazardActive = true;
						hazard.InitialLikelihoodDescription = hazard.LikelihoodDescription;
						hazard.InitialLikelihoodId = hazard.LikelihoodId;
						hazard.InitialRiskColor = hazard.RiskColor;
						hazard.InitialRiskCount = hazard.RiskCount;
						hazard.InitialRiskFactorDescription = hazard.RiskFactorDescription;
						hazard.InitialSeverityDescription = hazard.SeverityDescription;
						hazard.InitialSeverityId = hazard.SeverityId;

						if (hazard.Entity != null && hazard.Entity.GenericHazardAnswerDetails != null && hazard.Entity.GenericHazardAnswerDetails.Any())
						{
							// The answer type comes from the first generic answer detail's RhtId.
							// AnswerTypes must be loaded and contain that RhtId, because First
							// throws when there is no match.
							var selectedAnswerType = AnswerTypes.First(x => x.RhtId == hazard.Entity.GenericHazardAnswerDetails.First().RhtId).RhtType;
							hazard.AnswerTypes = AnswerTypes.Where(x => x.RhtType == selectedAnswerType).ToList();
						}

						// A crew-applicable hazard has no single likelihood or severity. Both are
						// cleared, and one answer per crew member is built from the job's crew,
						// each set up with the hazard's first allowed answer type.
						if (hazard.IsApplicableForCrew)
						{
							hazard.LikelihoodId = null;
							hazard.SeverityId = null;
							hazard.Entity.HazardAnswerDetails = _crewDetailsList.Select(x =>
							{
								var crewAnswer = new TorvalixHazardAnswerDetail
								{
									SetId = x.SetId,
									JclId = x.JclId
								};

								if (hazard.AnswerTypes != null && hazard.AnswerTypes.Any())
								{
									var selectedAnswer = hazard.AnswerTypes.First().RhtType;
									// Looks up the crew member with the same SetId, passed to
									// UpdateAnswerDetails along with the hazard and answer type.
									var matchingCrew = _crewDetailsList.FirstOrDefault(y => Equals(x.SetId, y.SetId));

									crewAnswer.UpdateAnswerDetails(hazard, matchingCrew, selectedAnswer);
								}
								return crewAnswer;

							}).ToList();
						}
						else if (!hazard.IsApplicableForCrew && hazard.Entity != null && hazard.Entity.GenericHazardAnswerDetails != null)
						{
							// Otherwise, the generic answer flagged as default supplies
							// likelihood, severity, risk and RhtId. A risk id that does not map to
							// a RiskFactorKeyValue becomes Medium.
							var defaultAnswer = hazard.Entity.GenericHazardAnswerDetails.FirstOrDefault(x => x.RhaDefault);
							if (defaultAnswer != null)
							{
								hazard.LikelihoodId = defaultAnswer.RhaLikelihood;
								hazard.SeverityId = defaultAnswer.RhaSeverity;
								hazard.RiskCount = (int)EnumsHelper.TryGetEnumById<RiskFactorKeyValue>(defaultAnswer.RhaRisk).GetValueOrDefault(RiskFactorKeyValue.Medium);
								hazard.RhtId = defaultAnswer.RhtId;
							}
						}

						// The same event and property hooks as on load, so mapped hazards behave
						// like loaded ones.
						hazard.UpdateIsAnswerTypeValid();
						hazard.RiskTypeDetailRequested += OnRiskTypeDetailRequested;
						hazard.EditAnswerDetailsRequested += OnEditAnswerDetailsRequested;

						hazard.PropertyChanged += OnHazardPropertyChanges;
						hazard.InitSelectedValues();
						hazard.SetStartMarkDirty();
					}
					// Updated Risk Counts
					riskAssessment.ActiveHazards = riskAssessment.Hazards;
					// Recomputes the row's average count and maximum risk after the hazards were
					// given their default answers.
					riskAssessment.UpdateAvgCountAndMaxRiskByActiveHazards();
				}

				// Work activity
				riskAssessment.RAGId = risk.RagId;
				// The RagId set here is the key SetRiskAssessmentSaveData uses to match the row to
				// a stored assessment.
				riskAssessment.RagId = risk.RagId;
				riskAssessment.RefNum = risk.RefNumber;
				riskAssessment.WorkActivityDescription = risk.WorkActivityDescription;
				riskAssessment.WorkActivityId = risk.WorkActivityId;
				riskAssessment.SystemAreaId = risk.SystemAreaId;
			}

			return riskAssessment;
		}

		/// <summary>
		/// Opens the crew answer dialog with the hazard, all risk types and the crew list. It opens
		/// in edit mode only while the tab itself is editable.
		/// </summary>
		private void OnEditAnswerDetailsRequested(TorvalixHazardDetailViewModel hazardDetails)
		{
			// Edit Crew Answer
			VMService.ModuleNavigationService.CrewRiskAssessment.NavigateToAddEditCrewAnswerDetailsDialogViewModel(NavigationContext, new TorvalixNavigationParameter()
			{
				SharedObject = hazardDetails,
				SharedObjectTarget = _allRiskTypes,
				SharedObject2 = _crewDetailsList,
				IsInEditMode = IsSaveRADetailsButtonVisible
			});
		}

		/// <summary>
		/// Reply from the add hazard dialog. The hazard is appended to the additional hazards
		/// group, and the group row is created first when none exists.
		/// </summary>
		private void HazardAdded(TorvalixHazardDetail hazardAdded)
		{
			if (WorkActivityList == null)
			{
				WorkActivityList = new SpecialisedObservableCollection<TorvalixHazardDetailViewModel>();
			}

			TorvalixHazardDetailViewModel additionalHazards = null;

			// additionalHazards ends as the existing group row, or as a new row that is added to
			// the list further down.
			if (!WorkActivityList.Any(x => x.RiskArea == "Additional Job Hazards"))
			{
				additionalHazards = new TorvalixHazardDetailViewModel(NavigationContext, false);
			}


			if (WorkActivityList.Any(x => x.RiskArea == "Additional Job Hazards"))
			{
				additionalHazards = WorkActivityList.First(x => x.RiskArea == "Additional Job Hazards");
			}

			// The new child is marked active, not deleted and additional, with ParentId set to the
			// group label so the edit and delete commands recognise it.
			var newTorvalixHazard = new TorvalixHazardDetailViewModel(hazardAdded, NavigationContext, false)
			{
				ReportedDate = hazardAdded.ReportedDate,
				Description = hazardAdded.Description,
				Consequences = hazardAdded.Consequences,
				ControlMeasures = hazardAdded.ControlMeasures,
				HazardActive = true,
				IsDeleted = false,
				LikelihoodDescription = hazardAdded.LikelihoodDescription,
				InitialLikelihoodDescription = hazardAdded.InitialLikelihoodDescription,
				SeverityDescription = hazardAdded.SeverityDescription,
				InitialSeverityDescription = hazardAdded.InitialSeverityDescription,
				LikelihoodId = hazardAdded.LikelihoodId,
				InitialLikelihoodId = hazardAdded.InitialLikelihoodId,
				SeverityId = hazardAdded.SeverityId,
				InitialSeverityId = hazardAdded.InitialSeverityId,
				RiskFactorDescription = hazardAdded.RiskFactorDescription,
				InitialRiskFactorDescription = hazardAdded.InitialRiskFactorDescription,
				RiskCount = hazardAdded.RiskCount,
				InitialRiskCount = hazardAdded.InitialRiskCount,
				IsAdditionalHazard = true,
				ParentId = "Additional Job Hazards",
				IsApplicableForCrew = hazardAdded.IsApplicableForCrew,
				JahLevel = hazardAdded.JahLevel,
				RhtId = hazardAdded.RhtId
			};

			var answerType = newTorvalixHazard.Entity.GetHazardAnswerType(AnswerTypes);
			// AnswerTypes must be loaded here; unlike the load path, there is no fallback to an
			// empty list.
			newTorvalixHazard.AnswerTypes = AnswerTypes.Where(x => x.RhtType == answerType).ToList();

			// JahLevel 1 is answered per crew member. The hazard-level likelihood, severity and
			// risk are cleared, and one answer per crew member of the job is created.
			if (newTorvalixHazard.JahLevel.GetValueOrDefault() == 1)
			{
				newTorvalixHazard.LikelihoodId = null;
				newTorvalixHazard.LikelihoodDescription = null;
				newTorvalixHazard.SeverityId = null;
				newTorvalixHazard.SeverityDescription = null;
				newTorvalixHazard.RiskCount = 0;
				newTorvalixHazard.RiskFactorDescription = null;

				if (_torvalixJobDetail != null && _torvalixJobDetail.CrewList != null && _torvalixJobDetail.CrewList.Any())
				{
					newTorvalixHazard.Entity.HazardAnswerDetails = _torvalixJobDetail.CrewList.Select(x =>
					{
						// New Answer for the crew
						var crewAnswer = new TorvalixHazardAnswerDetail
						{
							SetId = x.SetId,
							JclId = x.JclId
						};

						// Crew answers are only filled in when the dialog supplied additional
						// hazard answer details. Otherwise they carry only the crew identifiers.
						if (newTorvalixHazard.Entity.AdditionalHazardAnswerDetails != null && newTorvalixHazard.Entity.AdditionalHazardAnswerDetails.Any())
						{
							var matchingCrew = _torvalixJobDetail.CrewList.FirstOrDefault(y => Equals(x.SetId, y.SetId));
							crewAnswer.UpdateAnswerDetails(newTorvalixHazard, new TorvalixCrewDetailViewModel(matchingCrew, NavigationContext), answerType);
						}

						return crewAnswer;
					}).ToList();
				}
			}
			else if (newTorvalixHazard.JahLevel.GetValueOrDefault() != 1 && newTorvalixHazard.Entity != null && newTorvalixHazard.Entity.AdditionalHazardAnswerDetails != null)
			{
				// Other levels take likelihood, severity, risk and RhtId from the first answer
				// detail. An unknown risk id falls back to Medium.
				var additionalHazardDetail = newTorvalixHazard.Entity.AdditionalHazardAnswerDetails.FirstOrDefault();
				if (additionalHazardDetail != null)
				{
					newTorvalixHazard.LikelihoodId = additionalHazardDetail.JarLikelihood;
					newTorvalixHazard.SeverityId = additionalHazardDetail.JarSeverity;
					newTorvalixHazard.RiskCount = (int)EnumsHelper.TryGetEnumById<RiskFactorKeyValue>(additionalHazardDetail.JarRisk).GetValueOrDefault(RiskFactorKeyValue.Medium);
					newTorvalixHazard.RhtId = additionalHazardDetail.RhtId;
				}
			}

			newTorvalixHazard.RiskTypeDetailRequested += OnRiskTypeDetailRequested;
			newTorvalixHazard.EditAnswerDetailsRequested += OnEditAnswerDetailsRequested;

			newTorvalixHazard.PropertyChanged += OnHazardPropertyChanges;
			newTorvalixHazard.InitSelectedValues();
			newTorvalixHazard.SetStartMarkDirty();

			// Still true when the group row was created above, so it is given a collection holding
			// the new hazard and is appended to the list. An existing group row just gets the
			// hazard added.
			if (!WorkActivityList.Where(x=>x.RiskArea == "Additional Job Hazards").Any())
			{
				additionalHazards.ActiveHazards = new SpecialisedObservableCollection<TorvalixHazardDetailViewModel>() { newTorvalixHazard };
				additionalHazards.Hazards = additionalHazards.ActiveHazards;

				additionalHazards.RiskArea = "Additional Job Hazards";
				WorkActivityList.Add(additionalHazards);
			}
			else if (additionalHazards != null && additionalHazards.ActiveHazards != null)
			{
				additionalHazards.ActiveHazards.Add(newTorvalixHazard);
			}

			newTorvalixHazard.UpdateIsAnswerTypeValid();
			// Recomputes the group row's aggregates after the hazard joined it.
			additionalHazards.UpdateAvgCountAndMaxRiskByActiveHazards();

			UpdateHazardCount();
			UpdateHazardsVisibility();
			AddIsDirty();
			RaiseCommandChanges();
		}

		/// <summary>
		/// Reply from the edit dialog. The values are applied to the current selection, which must
		/// still be the hazard that Edit was invoked on.
		/// </summary>
		private void HazardEdited(TorvalixHazardDetail hazardEdited)
		{
			// Update values 
			if (hazardEdited != null && SelectedWorkActivity != null)
			{
				SelectedWorkActivity.ReportedDate = hazardEdited.ReportedDate;
				SelectedWorkActivity.Description = hazardEdited.Description;
				SelectedWorkActivity.Consequences = hazardEdited.Consequences;
				SelectedWorkActivity.ControlMeasures = hazardEdited.ControlMeasures;
				SelectedWorkActivity.HazardActive = true;
				SelectedWorkActivity.InitialLikelihoodDescription = hazardEdited.InitialLikelihoodDescription;
				SelectedWorkActivity.InitialSeverityDescription = hazardEdited.InitialSeverityDescription;
				SelectedWorkActivity.InitialLikelihoodId = hazardEdited.InitialLikelihoodId;
				SelectedWorkActivity.InitialSeverityId = hazardEdited.InitialSeverityId;
				SelectedWorkActivity.InitialRiskFactorDescription = hazardEdited.InitialRiskFactorDescription;
				// The initial risk colour is derived from the leading digit of the edited initial
				// risk factor description.
				SelectedWorkActivity.InitialRiskColor = GetRiskColor(Convert.ToInt32(hazardEdited.InitialRiskFactorDescription.Substring(0, 1)));
				SelectedWorkActivity.ParentId = "Additional Job Hazards";
				SelectedWorkActivity.IsApplicableForCrew = hazardEdited.IsApplicableForCrew;
				SelectedWorkActivity.Entity.AdditionalHazardAnswerDetails = hazardEdited.AdditionalHazardAnswerDetails;
				// Must run before JahLevel is assigned on the next line, because it compares the
				// old level on the target with the new one.
				UpdateCrewHazardAnswer(SelectedWorkActivity, hazardEdited);
				SelectedWorkActivity.JahLevel = hazardEdited.JahLevel;
				SelectedWorkActivity.RhtId = hazardEdited.RhtId;
				// The parent's average and maximum risk are recomputed so the group row reflects
				// the edited values.
				if (SelectedWorkActivity.Parent != null)
				{
					SelectedWorkActivity.Parent.UpdateAvgCountAndMaxRiskByActiveHazards();
				}
				SelectedWorkActivity.UpdateIsAnswerTypeValid();
				SelectedWorkActivity.InitSelectedValues();
				UpdateHazardCount();
				UpdateHazardsVisibility();
			}
		}

		/// <summary>
		/// Reconciles per-crew answers when the hazard level changes. Moving away from level 1
		/// drops or flags the crew answers. Moving to level 1 restores them or creates any that are
		/// missing. Nothing happens when the level is unchanged.
		/// </summary>
		private void UpdateCrewHazardAnswer(TorvalixHazardDetailViewModel target, TorvalixHazardDetail updatedValue)
		{
			// Update Child items
			if (target.JahLevel.GetValueOrDefault() != updatedValue.JahLevel.GetValueOrDefault())
			{
				// Reset the hazard answer and the selected likelihood / severity
				target.SelectedAnswer = null;
				target.SelectedLikelihood = null;
				target.SelectedSeverity = null;
				target.SelectedRisk = null;
				// Crew answers are retired whenever the new level is anything other than 1.
				bool isDeleted = updatedValue.JahLevel.GetValueOrDefault() != 1;

				if (target != null && target.Entity != null && target.Entity.HazardAnswerDetails == null)
				{
					target.Entity.HazardAnswerDetails = new List<TorvalixHazardAnswerDetail>();
				}


				if (target != null && target.Entity != null && target.Entity.HazardAnswerDetails != null)
				{
					// Answers without identifier are removed, saved answers are marked as deleted

					if (_torvalixJobDetail != null && _torvalixJobDetail.CrewList != null && _torvalixJobDetail.CrewList.Any())
					{
						foreach (var crew in _torvalixJobDetail.CrewList)
						{
							// A crew member's answer is matched by SetId or by JclId; blank ids on
							// the answer never match.
							var crewAnswer = target.Entity.HazardAnswerDetails.FirstOrDefault(answer => (!string.IsNullOrWhiteSpace(answer.SetId) && Equals(answer.SetId, crew.SetId)) || (!string.IsNullOrWhiteSpace(answer.JclId) && Equals(answer.JclId, crew.JclId)));

							if (isDeleted)
							{
								// Answers never saved, which have no JclId, are removed outright.
								// Saved ones are kept and flagged JchIsDeleted so the server can
								// see the deletion.
								if (crewAnswer != null && string.IsNullOrWhiteSpace(crewAnswer.JclId))
								{
									// Remove
									target.Entity.HazardAnswerDetails.Remove(crewAnswer);
								}
								else if (crewAnswer != null && !string.IsNullOrWhiteSpace(crewAnswer.JclId))
								{
									crewAnswer.JchIsDeleted = true;
								}
							}
							else
							{
								// Returning to level 1 adds a default answer for each crew member
								// who has none, and clears the deleted flag on answers that were
								// retired earlier.
								if (crewAnswer == null)
								{
									// Add default answer
									var newTorvalixHazardAnswer = new TorvalixHazardAnswerDetail { SetId = crew.SetId };
									if (target.AnswerTypes != null && target.AnswerTypes.Any())
									{
										var selectedAnswer = target.AnswerTypes.First().RhtType;
										newTorvalixHazardAnswer.UpdateAnswerDetails(target, new TorvalixCrewDetailViewModel(crew, NavigationContext), selectedAnswer);
									}
									target.Entity.HazardAnswerDetails.Add(newTorvalixHazardAnswer);
								}
								else if (crewAnswer != null)
								{
									// Restore answer
									crewAnswer.JchIsDeleted = false;
								}
							}
						}
					}
				}
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Full reload. It clears old rows and flags, sets edit mode from the job status, loads the
		/// lookups in parallel, then loads the job and re-evaluates the commands.
		/// </summary>
		public override async void Refresh(TorvalixJobDetailResponseViewModel parameter)
		{
			base.Refresh(parameter);
			// Old rows and crew are cleaned up before new, empty collections replace them, so the
			// job load always appends to fresh lists.
			CleanupDetails();

			WorkActivityList = new SpecialisedObservableCollection<TorvalixHazardDetailViewModel>();
			_crewDetailsList = new SpecialisedObservableCollection<TorvalixCrewDetailViewModel>();

			if (parameter != null)
			{
				// The ids are only replaced when the vessel has an identifier; otherwise the
				// values from the previous Refresh remain.
				if (parameter.SelectedVessel != null && !string.IsNullOrWhiteSpace(parameter.SelectedVessel.Identifier))
				{
					_vesselId = parameter.SelectedVessel.Identifier;
					_jobId = parameter.JobId;
					_systemAreaId = parameter.JobTypeId;
				}

				if (!string.IsNullOrWhiteSpace(parameter.StatusId))
				{
					// The tab is editable only for these three job statuses. A blank status makes
					// it read-only.
					IsSaveRADetailsButtonVisible = parameter.StatusId == TorvalixJobStatus.TorvalixPendingOfficeRAApproval.GetKeyValue()
						|| parameter.StatusId == TorvalixJobStatus.TorvalixRAReOpened.GetKeyValue()

						|| parameter.StatusId == TorvalixJobStatus.TorvalixOfficeRAAwaitApproval.GetKeyValue();
				}
				else
				{
					IsSaveRADetailsButtonVisible = false;
				}

				ReleaseCurrentCancelationToken();
				var cancelToken = GetCurrentCancellationToken();

				// Marks this as the first load after a refresh, so GetTorvalixJobDetailsAsync picks an
				// initial row. It clears the flag once done.
				_isInitialLoad = true;
				// The three lookups are independent of each other, so they run concurrently and
				// share one cancellation token.
				await Task.WhenAll(
					GetMatrixValuesDetails(cancelToken),
					FetchAnswerTypesAsync(cancelToken),
					TorvalixHazardDetailViewModel.FetchStaticLookupAsync(VMService, cancelToken)
				);

				// The job details need the answer types for building the crew hazard answer lists
				await GetTorvalixJobDetailsAsync(_jobId, cancelToken);

				// Raised after the load because the edit flag and the rows both feed the
				// can-execute checks.
				RaiseCommandChange();
			}
		}

		/// <summary>
		/// Tears down rows and lookups, drops the cached commands and unregisters the three
		/// Messenger handlers before the base cleanup.
		/// </summary>
		public override void Cleanup()
		{
			CleanupDetails();

			// Nulling the fields means a later access to a command property creates a new command.
			_removeRiskAssessmentCommand = null;
			_mapRiskAssessmentCommand = null;
			_addHazardCommand = null;
			_removeHazardCommand = null;
			_editHazardCommand = null;
			_saveRiskAssessmentDetailsCommand = null;
			_cancelCommand = null;

			if (_allRiskTypes != null)
			{
				_allRiskTypes = null;
			}

			Messenger.Default.Unregister<TorvalixRiskAssessmentDetailViewModel>(this, "TORVALIX_BrowseMapRiskAssessmentView", RiskAssessmentMapped);
			Messenger.Default.Unregister<TorvalixHazardDetail>(this, "TORVALIX_HazardAddedInAnalysisTab", HazardAdded);
			Messenger.Default.Unregister<TorvalixHazardDetail>(this, "TORVALIX_HazardEditedInAnalysisTab", HazardEdited);

			base.Cleanup();
		}

		/// <summary>
		/// Releases the rows, selection, lookups and crew, and clears the dirty flags. Refresh
		/// calls it before every reload, and Cleanup calls it on teardown.
		/// </summary>
		private void CleanupDetails()
		{
			if (WorkActivityList != null)
			{
				WorkActivityList.Cleanup();
				WorkActivityList = null;
			}

			if (SelectedWorkActivity != null)
			{
				SelectedWorkActivity.Cleanup();
				// Setting the selection to null rebuilds the context menu through
				// OnSelectedWorkActivityChanged, leaving it empty.
				SelectedWorkActivity = null;
			}

			if (AnswerTypes != null)
			{
				AnswerTypes = null;
			}

			if (LikelihoodTypes != null)
			{
				LikelihoodTypes.Clear();
				LikelihoodTypes = null;
			}
			if (SeverityTypes != null)
			{
				SeverityTypes.Clear();
				SeverityTypes = null;
			}
			if (RiskTypes != null)
			{
				RiskTypes.Clear();
				RiskTypes = null;
			}

			if (_crewDetailsList != null)
			{
				_crewDetailsList.Cleanup();
				_crewDetailsList = null;
			}

			// Both dirty flags are cleared so a freshly loaded tab does not start with save and
			// cancel enabled.
			ClearIsDirty();
			if (NavigationContext != null)
				NavigationContext.ClearIsDirty();
		}

		#endregion
	}
}
