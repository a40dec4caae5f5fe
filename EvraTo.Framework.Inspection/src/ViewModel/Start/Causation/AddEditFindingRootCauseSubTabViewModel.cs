/*
 * Backs the root-cause tab of a findings dialog. On construction it builds three expander headers
 * and loads lookup rows for three causation codes into a tree of top-level causes with children.
 * It then overlays saved causation detail for the finding's source and vessel. Ticking a cause
 * calls RaiseRootCauseAnswerChanged, which keeps SelectedRootCause in step, enables or clears the
 * matching "other" comment box and notifies the owner through the supplied callback. Comment
 * setters write their text back into the tree, and GetCausationDetailsList gathers save rows from
 * each top-level cause.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.CommandWpf;
using Microsoft.Practices.ObjectBuilder2;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Inspection.ViewModel.Data;
using static EvraTo.Framework.Inspection.ViewModel.Data.Enumerations;
using EvraTo.Framework.Inspection.ViewModel.Start.Findings;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Causation
{
    /// <summary>
    /// Tab item parameterised with FindingsDialogParameters and titled "ROOT CAUSE".
    /// </summary>
    public class AddEditFindingRootCauseSubTabViewModel : TabItemViewModel<FindingsDialogParameters>
	{
		/// <summary>
		/// Owner-supplied callback run by RaiseCommandChanges; Cleanup sets it to null so no later
		/// change reaches the owner.
		/// </summary>
		private System.Action _externalChanges;

		/// <summary>
		/// Stays null when no parameter is given; GetMarineCausationDetail treats null and blank
		/// alike and skips its request.
		/// </summary>
		private string _sourceId;

		private string _vesselId;

		private ExpanderHeaderViewModel _humanFactorsHeader;

		private ExpanderHeaderViewModel _jobFactorsHeader;

		private ExpanderHeaderViewModel _managementFailureHeader;

		/// <summary>
		/// Top-level causes for all three lookup codes, added in the order human factors, job
		/// factors, management failure.
		/// </summary>
		private SpecialisedObservableCollection<FindingRootCauseViewModel> _rootCause;

		/// <summary>
		/// Holds separate view models built from each ticked cause's entity, not the tree
		/// instances, matched back to the tree by IadId.
		/// </summary>
		private SpecialisedObservableCollection<FindingRootCauseViewModel> _selectedRootCause;

		private bool _isViewMode;

		private bool _isOtherHumanFactorEnabled;

		private bool _isOtherJobFactorEnabled;

		private bool _isOtherManagementFailureEnabled;

		/// <summary>
		/// These backing fields are also written directly by UpdateOtherDetailsEnability, which
		/// bypasses the setters and so their write-back into the tree.
		/// </summary>
		private string _humanFactorComment;

		private string _jobFactorComment ;

		private string _managementFailureComment;


		public ExpanderHeaderViewModel HumanFactorsHeader
		{
			get => _humanFactorsHeader;
			set => Set(() => HumanFactorsHeader, ref _humanFactorsHeader, value);
		}

		public ExpanderHeaderViewModel JobFactorsHeader
		{
			get => _jobFactorsHeader;
			set => Set(() => JobFactorsHeader, ref _jobFactorsHeader, value);
		}

		public ExpanderHeaderViewModel ManagementFailureHeader
		{
			get => _managementFailureHeader;
			set => Set(() => ManagementFailureHeader, ref _managementFailureHeader, value);
		}

		public SpecialisedObservableCollection<FindingRootCauseViewModel> RootCause
		{
			get => _rootCause;
			set => Set(() => RootCause, ref _rootCause, value);
		}

		public SpecialisedObservableCollection<FindingRootCauseViewModel> SelectedRootCause
		{
			get => _selectedRootCause;
			set => Set(() => SelectedRootCause, ref _selectedRootCause, value);
		}

		public bool IsViewMode
		{
			get => _isViewMode;
			set => Set(() => IsViewMode, ref _isViewMode, value);
		}

		/// <summary>
		/// When there is no parameter or causes are not mandatory, this returns true without
		/// consulting base.IsValid or touching IsTabValid. Otherwise at least one selected cause
		/// must not be deleted; a selection holding only deleted items gives false. As a side
		/// effect it stores the result in IsTabValid.
		/// </summary>
		public override bool IsValid
		{
			get
			{
				var result = true;
				if (Parameter == null || !Parameter.IsRootAndDirectCauseMandatory) return result;
				result = SelectedRootCause != null && SelectedRootCause.Any(x => !x.IsDeleted);
				IsTabValid = result;
				return base.IsValid && result;
			}
		}

		public bool IsOtherHumanFactorEnabled
		{
			get => _isOtherHumanFactorEnabled;
			set => Set(() => IsOtherHumanFactorEnabled, ref _isOtherHumanFactorEnabled, value);
		}

		public bool IsOtherJobFactorEnabled
		{
			get => _isOtherJobFactorEnabled;
			set => Set(() => IsOtherJobFactorEnabled, ref _isOtherJobFactorEnabled, value);
		}

		public bool IsOtherManagementFailureEnabled
		{
			get => _isOtherManagementFailureEnabled;
			set => Set(() => IsOtherManagementFailureEnabled, ref _isOtherManagementFailureEnabled, value);
		}

		public string HumanFactorComment
		{
			get => _humanFactorComment;
			set
			{
				// Set returns true only when the text actually changes, so assigning the same text
				// neither writes back into the tree nor notifies the owner.
				if (Set(() => HumanFactorComment, ref _humanFactorComment, value))
				{
					SetCommentsSave();
					RaiseCommandChanges();
                }
			}
		}

		public string JobFactorComment
		{
			get => _jobFactorComment;
			set
            {
				if (Set(() => JobFactorComment, ref _jobFactorComment, value))
				{
					SetCommentsSave();
					RaiseCommandChanges();
				}
			}
		}

		public string ManagementFailureComment
		{
			get => _managementFailureComment;
			set
			{
				if (Set(() => ManagementFailureComment, ref _managementFailureComment, value))
				{
					SetCommentsSave();
					RaiseCommandChanges();
				}
			}
		}

		/// <summary>
		/// Both collections are created before loading starts, because the load fills RootCause and
		/// later ticks add to SelectedRootCause.
		/// </summary>
		public AddEditFindingRootCauseSubTabViewModel(INavigationContext context, FindingsDialogParameters parameter, System.Action externalCommandChanges) : base(context,
			"ROOT CAUSE", true, false)
		{
			if (parameter != null)
			{
				Parameter = parameter;
				_sourceId = !string.IsNullOrWhiteSpace(parameter.DefId) ? parameter.DefId  : string.Empty;			
				_vesselId = !string.IsNullOrWhiteSpace(parameter.VesselId) ? parameter.VesselId : string.Empty;
				IsViewMode = parameter.IsInViewMode;
			}
			SelectedRootCause = new SpecialisedObservableCollection<FindingRootCauseViewModel>(NavigationContext);
			RootCause = new SpecialisedObservableCollection<FindingRootCauseViewModel>(NavigationContext);
			_externalChanges = externalCommandChanges;
			// The load task is not awaited, so the constructor returns while lookup rows and saved
			// detail are still being fetched.
			var _ = InitialiseRootCause();
		}

		/// <summary>
		/// Same rule as IsValid, but a failure also shows an information alert. When causes are not
		/// mandatory it returns true without calling base.Validate.
		/// </summary>
		public override bool Validate()
		{
			if (Parameter == null || !Parameter.IsRootAndDirectCauseMandatory) return true;
			bool result = true;
			result = SelectedRootCause != null && SelectedRootCause.Any(x => !x.IsDeleted);
			if (!result)
			{
				VMService.DialogService.AlertOnUI(MessageType.Information, string.Format("At least one {0} is mandatory.", "Root Cause"));
			}
			IsTabValid = result;
			return base.Validate() && result;
		}
		
		/// <summary>
		/// Initialses the root Cause
		/// </summary>
		private async Task InitialiseRootCause()
		{
			// Order matters: lookup rows must already be in RootCause before saved detail is
			// merged, since the detail is only applied to existing causes. Marking runs last so it
			// sees the merged values.
			InitialiseHeaders();

			 await GetRootCauses(GetCurrentCancellationToken());

			 await GetMarineCausationDetail(GetCurrentCancellationToken());

			 SetRootCauseStartMarkDirty();
		}

		/// <summary>
		/// Initialises the header titles
		/// </summary>
		private void InitialiseHeaders()
		{
			// Headers are created only while null, so a repeated call keeps the existing
			// instances.
			if (_humanFactorsHeader == null)
			{
				HumanFactorsHeader = new ExpanderHeaderViewModel(NavigationContext, FindingCausationLookup.RCHF.GetDescription());
			}
			if (_jobFactorsHeader == null)
			{
				JobFactorsHeader = new ExpanderHeaderViewModel(NavigationContext, FindingCausationLookup.RCJF.GetDescription());
			}
			if (_managementFailureHeader == null)
			{
				ManagementFailureHeader = new ExpanderHeaderViewModel(NavigationContext, FindingCausationLookup.RCCMF.GetDescription());
			}
		}

		/// <summary>
		/// Set new Check ofr all root causes
		/// </summary>
		private void SetRootCauseStartMarkDirty()
		{
			// Skipped in view mode.
			if (!_isViewMode) RootCause.ForEach(x => x.SetDefectCauseStartMarkDirty());
		}

		/// <summary>
		/// Gets lookup codes for causation
		/// </summary>
		private List<string> GetLookupCodes()
		{
			return new List<string>
			{
				FindingCausationLookup.RCJF.GetKeyValue(),
				FindingCausationLookup.RCHF.GetKeyValue(),
				FindingCausationLookup.RCCMF.GetKeyValue()
			};
		}

		/// <summary>
		/// Gets marine causation detail 
		/// </summary>
		private async Task GetMarineCausationDetail( CancellationToken cancellationToken)
		{
			// Both ids must be non-blank; otherwise no request is made and no busy state is shown.
			if (!string.IsNullOrWhiteSpace(_sourceId) && !string.IsNullOrWhiteSpace(_vesselId)) 
			{
				// Paired with RemoveIsBusy in the finally block, so the busy state is released on
				// success, cancellation or any other exception.
				AddIsBusy();
				var request = new MarineCausationDetailRequest
				{
					SourceId = _sourceId,
					VesId = _vesselId,
					VlkIdSourceType = CausationSource.Findings.GetKeyValue()
				};
				// Stays null if the request is cancelled, which skips the merge below.
				List<MarineCausationDetail> result = null;
				try
				{
					result = await VMService.DataService.SSMarineAPI.GetMarineCausationDetail(request, cancellationToken);
				}
				catch (System.OperationCanceledException) { }
				finally
				{
					RemoveIsBusy();
				}
				if (result != null && result.Any() && RootCause != null && RootCause.Any())
				{
					// Every detail row is offered to every top-level cause; with 4 rows and 3
					// causes that is 12 calls. Whether a cause takes a given row is decided inside
					// SetMarineCausationDetailEntity.
					result.ForEach(x => {
						RootCause.ForEach(parent => parent.SetMarineCausationDetailEntity(x));
					});
				}
			}
		}

		/// <summary>
		/// Gets Root Cause based on the lookupcodes
		/// </summary>
		private async Task GetRootCauses( CancellationToken token)
		{
			AddIsBusy();
			var request = new HazOccStatDetailRequest
			{
				LookupCodes = GetLookupCodes()
			};
			List<HazOccStatDetailResponse> result = null;
			try
			{ 
				result = await VMService.DataService.SSMarineAPI.GetHazOccStatDetail(request, token);
			}
			catch (System.OperationCanceledException) { }
			finally
			{
				RemoveIsBusy();
			}
			if (result != null && result.Any())
			{
				// Rows are grouped per code in a fixed order (human, job, management), whatever
				// order GetLookupCodes sent them in. Rows whose LookupCode matches none of the
				// three are dropped.
				RootCause.AddRange(InitialiseRootCause(result.Where(x => x.LookupCode.Equals(FindingCausationLookup.RCHF.GetKeyValue())).ToList()));
				RootCause.AddRange(InitialiseRootCause(result.Where(x => x.LookupCode.Equals(FindingCausationLookup.RCJF.GetKeyValue())).ToList()));
				RootCause.AddRange(InitialiseRootCause(result.Where(x => x.LookupCode.Equals(FindingCausationLookup.RCCMF.GetKeyValue())).ToList()));
			}
		}

		/// <summary>
		/// Initialises the root cause
		/// </summary>
		private SpecialisedObservableCollection<FindingRootCauseViewModel> InitialiseRootCause(List<HazOccStatDetailResponse> result)
		{
			// A null or empty list gives an empty collection. Rows with a blank IdaParent become
			// top-level causes wired to RaiseRootCauseAnswerChanged. Every such parent is then
			// handed all child rows of the same code, unselected; AddChildren decides which
			// children belong to it.
			var causes = new SpecialisedObservableCollection<FindingRootCauseViewModel>();
			if (result != null && result.Any())
			{
				causes
					.AddRange(new SpecialisedObservableCollection<FindingRootCauseViewModel>(NavigationContext,
						result.Where(rootCause => string.IsNullOrWhiteSpace(rootCause.IdaParent)).Select(
							rootCause => new FindingRootCauseViewModel(NavigationContext, rootCause)
							{
								ExternalChanges = RaiseRootCauseAnswerChanged
							})));

				if (causes != null && causes.Any())
				{
					causes.ForEach(factor =>
					{
						factor.AddChildren(result.Where(rootCause => !string.IsNullOrWhiteSpace(rootCause.IdaParent)).ToList(), isSelected: false);
					});
				}
			}
			return causes;
		}

		/// <summary>
		/// Monitors changes in checkboxes
		/// </summary>
		private void RaiseRootCauseAnswerChanged(FindingRootCauseViewModel child)
		{
			// The selection is updated first, so the validity recomputed in RaiseCommandChanges
			// counts the cause just ticked or unticked.
			UpdateSelectedCauses(child);
			UpdateOtherDetailsEnability(child);
			RaiseCommandChanges();
		}

		/// <summary>
		/// Updates Observable collection based on selection
		/// </summary>
		private void UpdateSelectedCauses(FindingRootCauseViewModel cause)
		{
			if (cause != null)
            {
				// A cause already in the selection is removed only when it is now unticked; a
				// ticked cause with a match is left as is, so re-ticking never adds a duplicate.
				// A cause not in the selection is added only when it is ticked.
				if (_selectedRootCause != null && _selectedRootCause.Any(rootCause => rootCause.IadId == cause.IadId))
				{
					if (!cause.BitValue.GetValueOrDefault())
					{
						var causeToBeDeleted = _selectedRootCause.FirstOrDefault(rootCause => rootCause.IadId == cause.IadId);
						if (causeToBeDeleted != null)
						{
							_selectedRootCause.Remove(causeToBeDeleted);
						}
					}
				}
				else if (cause.BitValue.GetValueOrDefault())
				{
					// The selection gets a fresh view model built from the cause's entity, with
					// description and lookup code copied, rather than the tree instance itself.
					_selectedRootCause.Add(new FindingRootCauseViewModel(NavigationContext, cause.Entity)
					{
						LongDescription = cause.LongDescription,
						LookupCode = cause.LookupCode
					});
				}
            }
		}

		/// <summary>
		/// Raises command change notification
		/// </summary>
		private void RaiseCommandChanges()
		{
			if (_externalChanges != null)
			{
				_externalChanges();
			}
			// Recomputed after the owner callback. IsValid also sets IsTabValid itself when causes
			// are mandatory.
			IsTabValid = IsValid;
		}

		/// <summary>
		/// Update enablity of controls
		/// </summary>
		private void UpdateOtherDetailsEnability(FindingRootCauseViewModel child)
		{
			// Only a child whose IadId equals one of the three "other" keys drives a comment box.
			// Ticking enables the box (never in view mode) and loads the child's Comments.
			// Unticking clears both the tab's text and the child's comments. Raising
			// PropertyChanged on the backing field refreshes the view without running the setter.
			if (child != null && child.IadId.Equals(FindingsOtherQuestionLookup.OthersHumanFactor.GetKeyValue()))
			{
				IsOtherHumanFactorEnabled = !_isViewMode && child.BitValue.GetValueOrDefault();
				if (child.BitValue.GetValueOrDefault())
					_humanFactorComment = child.Comments;
				else
				{
					_humanFactorComment = null;
					child.Comments = null;
				}
				RaisePropertyChanged(() => HumanFactorComment);
			}
			else if (child != null && child.IadId.Equals(FindingsOtherQuestionLookup.OthersJobFactor.GetKeyValue()))
			{
				IsOtherJobFactorEnabled = !_isViewMode && child.BitValue.GetValueOrDefault();
				if (child.BitValue.GetValueOrDefault())
					_jobFactorComment = child.Comments;
				else
				{
					_jobFactorComment = null;
					child.Comments = null;
				}
				RaisePropertyChanged(() => JobFactorComment);
			}
			else if (child != null && child.IadId.Equals(FindingsOtherQuestionLookup.OthersManagementFailure.GetKeyValue()))
			{
				IsOtherManagementFailureEnabled = !_isViewMode && child.BitValue.GetValueOrDefault();
				if (child.BitValue.GetValueOrDefault())
					_managementFailureComment = child.Comments;
				else
				{
					_managementFailureComment = null;
					child.Comments = null;
				}
				RaisePropertyChanged(() => ManagementFailureComment);
			}
		}

		/// <summary>
		/// Sets Comments to the Save details list
		/// </summary>
		#region Set Other Comments
		private void SetCommentsSave()
		{
			// Only groups whose "other" box is enabled get text written. All three are written on
			// any comment change, so editing the job comment also rewrites the human-factor
			// comment while that box is enabled.
			if (IsOtherHumanFactorEnabled)
				AddCommentsToList(
					RootCause.Where(x => x.LookupCode.Equals(FindingCausationLookup.RCHF.GetKeyValue())).ToList(),
					FindingsOtherQuestionLookup.OthersHumanFactor.GetKeyValue(), _humanFactorComment
				);
			if (IsOtherJobFactorEnabled)
				AddCommentsToList(
					RootCause.Where(x => x.LookupCode.Equals(FindingCausationLookup.RCJF.GetKeyValue())).ToList(),
					FindingsOtherQuestionLookup.OthersJobFactor.GetKeyValue(), _jobFactorComment
				);
			if (IsOtherManagementFailureEnabled)
				AddCommentsToList(
						RootCause.Where(x => x.LookupCode.Equals(FindingCausationLookup.RCCMF.GetKeyValue())).ToList(),
					FindingsOtherQuestionLookup.OthersManagementFailure.GetKeyValue(), _managementFailureComment);
		}

		/// <summary>
		/// Adds Comments to required Save details
		/// </summary>
		private void AddCommentsToList(List<FindingRootCauseViewModel> result, string otherQuestionIadId, string comments)
		{
			// First looks for a top-level cause whose IadId is the "other" key and sets its
			// Comments directly. Failing that, if any cause has children, each cause is asked to
			// place the comment via SetOtherComments. Otherwise nothing is written.
			if (result != null && result.Any(x => !string.IsNullOrWhiteSpace(x.IadId) && otherQuestionIadId.Equals(x.IadId)))
			{
				result.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.IadId) && otherQuestionIadId.Equals(x.IadId)).Comments = comments;
			}
			else if (result != null && result.Any(x => x.Children != null && x.Children.Any()))
			{
				result.ForEach(x => { x.SetOtherComments(otherQuestionIadId, comments); });
			}
		}
		#endregion Set Other Comments

		/// <summary>
		/// Gets causation details list
		/// </summary>
		public List<MarineCausationDetail> GetCausationDetailsList()
		{
			// Concatenates the SetSave rows of each top-level cause in RootCause order. RootCause
			// is null after Cleanup, so this must be called before it.
			var causationDetails = new List<MarineCausationDetail>();
			RootCause.ForEach(x => causationDetails.AddRange(x.SetSave()));
			return causationDetails;
		}

		public override void Cleanup()
		{
			// Cleared first, so nothing done during cleanup can call back into the owner.
			_externalChanges = null;
			if (_humanFactorsHeader != null)
			{
				_humanFactorsHeader.Cleanup();
				_humanFactorsHeader = null;
			}
			if (_jobFactorsHeader != null)
			{
				_jobFactorsHeader.Cleanup();
				_jobFactorsHeader = null;
			}
			if (_managementFailureHeader!= null)
			{
				_managementFailureHeader.Cleanup();
				_managementFailureHeader = null;
			}
			if(_rootCause != null)
			{
				_rootCause.Cleanup();
				_rootCause = null;
            }
			if (_selectedRootCause != null)
			{
				// Released through the property rather than the field, so a change notification is
				// raised for SelectedRootCause, unlike the other members.
				SelectedRootCause.Cleanup();
				SelectedRootCause = null;
			}
			base.Cleanup();
		}
	}
}
