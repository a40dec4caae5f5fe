/*
 * View model for a dialog that loads the roles able to approve a job on a vessel, lets the user
 * tick approvers and submits that choice. RefreshAsync reads the navigation parameter, sets edit
 * mode and title, then fetches the approver details. Each detail is wrapped in an item view model,
 * and the item's events keep the selected count and the save command's state current. Save sends
 * the ticked items, plus earlier saved ones now unticked and marked cancelled. Both a successful
 * save and Close report back through the parameter's SaveExecuted callback, with true and false
 * respectively.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.OfficeSafetyAnalysis;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CrewRiskAssessment
{
	public partial class AddEditTorvalixJobApproversViewModel : BaseNavigationViewModel
	{
		#region Fields & Properites
		private List<TorvalixJobApproverDetailsViewModel> _applicableRoles;
		private int _selectedApproversCount;
		/// <summary>
		/// Set on each refresh; supplies the vessel and job ids and the SaveExecuted callback, and
		/// is cleared in Cleanup.
		/// </summary>
		private TorvalixNavigationParameter _torvalixNavigationParameter = null;

		private bool _isEditMode = false;

		private RelayCommand _saveCommand;
		/// <summary>
		/// Created lazily; RaiseCommandChanges re-evaluates CanSave whenever an item or the
		/// selection changes.
		/// </summary>
		public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
		#endregion
		public AddEditTorvalixJobApproversViewModel()
			: base(string.Empty, string.Empty, new ResourceIcon(string.Empty))
		{
		}

		#region Command Implementations
		/// <summary>
		/// Refreshes the specified parameter.
		/// </summary>
		/// <param name="parameter">The parameter.</param>
		public override async Task RefreshAsync(object parameter)
		{
			// Drops the token of any earlier request before a fresh one is created for this fetch.
			ReleaseCurrentCancelationToken();
			_torvalixNavigationParameter = parameter as TorvalixNavigationParameter;
			IsEditMode = _torvalixNavigationParameter != null && _torvalixNavigationParameter.IsInEditMode;
			Title = IsEditMode ? "Edit TORVALIX Approvers" : "Submit for Approval";
			// The fetch runs only when both ids are present; otherwise ApplicableRoles keeps its
			// previous value, which is null on first use.
			if (_torvalixNavigationParameter != null && !string.IsNullOrWhiteSpace(_torvalixNavigationParameter.JobId) && !string.IsNullOrWhiteSpace(_torvalixNavigationParameter.VesselId))
			{
				await FetchTorvalixApplicableApproversDetailsAsync(_torvalixNavigationParameter.VesselId, _torvalixNavigationParameter.JobId, CreateCurrentCancelationToken());
			}
		}

		public override void Close()
		{
			if (_torvalixNavigationParameter != null && _torvalixNavigationParameter.SaveExecuted != null)
			{
				// Dirty flags on every item and on this view model are cleared before the caller
				// is told that nothing was saved.
				ClearAllIsDirty();
				_torvalixNavigationParameter.SaveExecuted.Invoke(false);
			}
			base.Close();
		}

		public override void RaiseCommandChanges()
		{
			_saveCommand?.RaiseCanExecuteChanged();
			base.RaiseCommandChanges();

		}
		#endregion

		private async Task FetchTorvalixApplicableApproversDetailsAsync(string vesselId, string torvalixJobId, CancellationToken token)
		{
			// Stays null when the request is cancelled, so the block after finally leaves the list
			// untouched.
			List<TorvalixJobApproverDetails> response = null;
			AddIsBusy();
			try
			{
				// Call Api
				response = await VMService.DataService.CrewingDataserviceAPI.GetTorvalixApplicableApproversDetails(vesselId, torvalixJobId, token);
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}
			// An empty response is treated like no response: the current list, count and command
			// state are kept.
			if (response != null && response.Any())
			{
				ApplicableRoles = response.Select(x => new TorvalixJobApproverDetailsViewModel(x, NavigationContext, IsEditMode)).ToList();
				ApplicableRoles.ForEach(x =>
				{
					if (!IsEditMode)
					{
						// When submitting, a role is preselected exactly when it has a VjrId; in
						// edit mode the item's own selection is kept.
						x.IsSelected = !string.IsNullOrWhiteSpace(x.VjrId);
					}
					// Any item property change can alter the dirty state, so the save command is
					// re-evaluated; selection changes also recount.
					x.PropertyChanged += OnItemPropertyChanged;
					x.IsSelectedChanged += OnItemIsSelectedChanged;
				});
				UpdateSelectedApproversCount();
				RaiseCommandChanges();
			}
		}

		private void OnItemPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			RaiseCommandChanges();
		}

		private void OnItemIsSelectedChanged(object sender, EventArgs e)
		{
			UpdateSelectedApproversCount();
			RaiseCommandChanges();
		}

		private void UpdateSelectedApproversCount()
		{
			// Expects ApplicableRoles to be set; it is only reached after the list has been
			// assigned.
			SelectedApproversCount = ApplicableRoles.Count(x => x.IsSelected);
		}

		private bool CanSave()
		{
			// Edit mode enables saving once the navigation context is dirty, even with nothing
			// ticked; submit mode needs at least one ticked role.
			return IsEditMode ? NavigationContext != null && NavigationContext.IsDirty : ApplicableRoles != null && ApplicableRoles.Any(x => x.IsSelected);
		}
		private void Save()
		{
			// Repeated here because the edit-mode CanSave rule does not require a selection.
			if (!ApplicableRoles.Any(x => x.IsSelected))
			{
				VMService.DialogService.AlertOnUI(MessageType.Warning, "Atleast one approver required.");
				return;
			}
			// Example: A ticked, B unticked with a JjpId, C unticked without one gives [A, B]; A
			// is sent active, B cancelled, and C is not sent.
			var torvalixJobApproverDetails = ApplicableRoles.Where(x => x.IsSelected || !string.IsNullOrWhiteSpace(x.JjpId)).ToList();
			torvalixJobApproverDetails.ForEach(x => x.IsCancelled = !x.IsSelected);
			ReleaseCurrentCancelationToken();
			// Started without awaiting; the submit method shows its own success or error alert.
			_ = SubmitTorvalixJobDetailsForApprovalAsync(torvalixJobApproverDetails.Select(x => x.Entity).ToList(), _torvalixNavigationParameter.JobId, CreateCurrentCancelationToken());
		}

		private async Task SubmitTorvalixJobDetailsForApprovalAsync(List<TorvalixJobApproverDetails> torvalixJobApproverDetails, string torvalixJobId, CancellationToken token)
		{
			bool isSuccessful = false;
			// Asked before the busy indicator is shown, so the confirmation dialog is answered
			// first.
			var canMarkTorvalixApprove = await CanMarkTorvalixAsApproveAsync(torvalixJobApproverDetails);
			AddIsBusy();
			try
			{
				// Call Api
				isSuccessful = await VMService.DataService.CrewingDataserviceAPI.SubmitTorvalixJobDetailsForApproval(new SubmitTorvalixJobDetailsForApprovalRequest()
				{
					ApproverDetails = torvalixJobApproverDetails,
					TorvalixJobId = torvalixJobId,
					CanApproveTorvalix = canMarkTorvalixApprove
				}, token);
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}
			if (isSuccessful)
			{
				VMService.DialogService.AlertOnUI(MessageType.Success, IsEditMode ? "Success! TORVALIX approver updated successfully" : "Success! TORVALIX details submit for approval successfully");
				if (_torvalixNavigationParameter != null && _torvalixNavigationParameter.SaveExecuted != null)
				{
					ClearAllIsDirty();
					_torvalixNavigationParameter.SaveExecuted.Invoke(true);
				}
				// Runs only after success; on failure the dialog stays open with the user's
				// choices intact.
				CloseAfterSave();
			}
			else
			{
				VMService.DialogService.AlertOnUI(MessageType.Error, IsEditMode ? "Error occured while updating approvers details." : "Error occured while Submiting for approval.");
			}
		}

		/// <summary>
		/// Checks the selected approvers are approver or confirm that can mark torvalix as approve.
		/// </summary>
		/// <param name="torvalixJobApproverDetails">The torvalix job approver details.</param>
		/// <returns></returns>
		private async Task<bool> CanMarkTorvalixAsApproveAsync(List<TorvalixJobApproverDetails> torvalixJobApproverDetails)
		{
			// Null means that the dialog has not answered yet; it remains null when no dialog is
			// shown.
			bool? canMarkTorvalixAsApprove = null;
			// The dialog appears only when every approver sent is either cancelled or already has
			// an TORVALIX job status; a null or empty list skips it.
			if (torvalixJobApproverDetails != null && torvalixJobApproverDetails.All(x => x.IsCancelled || !string.IsNullOrWhiteSpace(x.TorvalixJobStatusId)))
			{
				VMService.DialogService.Confirm(new DialogParameters()
				{
					Content = "The TORVALIX has been already approved by the selected approvers. Do you wish to change the TORVALIX status to approved?.",
					OkButtonContent = "Yes",
					CancelButtonContent = "No",
					Closed = isConfirmed => { canMarkTorvalixAsApprove = isConfirmed.GetValueOrDefault(); }
				});

				// Polls every 300 ms until the Closed callback stores the answer; closing without
				// a choice yields false.
				while (canMarkTorvalixAsApprove == null)
				{
					await Task.Delay(300);
				}
			}
			// Without a dialog the default is true; with one, the user's Yes or No decides.
			return canMarkTorvalixAsApprove.GetValueOrDefault(true);
		}

		private void ClearAllIsDirty()
		{
			if (ApplicableRoles != null)
			{
				ApplicableRoles.ForEach(x => x.ClearIsDirty());
			}
			ClearIsDirty();
		}

		/// <summary>
		/// Detaches the property handler and cleans each item before the list is dropped, then runs
		/// the base cleanup.
		/// </summary>
		public override void Cleanup()
		{
			_saveCommand = null;
			_torvalixNavigationParameter = null;
			if (ApplicableRoles != null)
			{
				ApplicableRoles.ForEach(x =>
				{
					x.PropertyChanged -= OnItemPropertyChanged;
					x.Cleanup();
				});
				ApplicableRoles = null;
			}
			base.Cleanup();
		}


        /// <summary>
        /// Setters always raise a change notification, even when the value is unchanged.
        /// </summary>
        public List<TorvalixJobApproverDetailsViewModel> ApplicableRoles
        {
            get { return _applicableRoles; }
            set
            {
                _applicableRoles = value;
                RaisePropertyChanged(() => ApplicableRoles);
            }
        }

        public int SelectedApproversCount
        {
            get { return _selectedApproversCount; }
            set
            {
                _selectedApproversCount = value;
                RaisePropertyChanged(() => SelectedApproversCount);
            }
        }

        public bool IsEditMode
        {
            get { return _isEditMode; }
            set
            {
                _isEditMode = value;
                RaisePropertyChanged(() => IsEditMode);
            }
        }
	}
}
