/*
 * Lets the user add or edit the office comments of one JSA job and save them through the vessel
 * JSA data service. Refresh takes the job from the navigation parameter's shared object, seeds
 * Remarks with the job's current comments and picks the title based on whether comments already
 * exist. Each edit to Remarks re-evaluates SaveCommand, which is enabled only for non-blank text.
 * A successful save clears the dirty state, closes the view, shows a confirmation and broadcasts a
 * "RefreshJob" message so listeners can reload the job.
 */
using System;
using System.ComponentModel.DataAnnotations;

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselJSA;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails
{
    public class EditJSAOfficeCommentsViewModel : BaseNavigationViewModel
    {
        private JSANavigationParameter _param;
        /// <summary>
        /// True only while ExtractParameters seeds Remarks from the job, so a programmatic
        /// assignment can be told apart from a user edit.
        /// </summary>
        private bool _isInitialLoad;

        #region Attributes
        private Common.Module.ViewModelBase.JSAJobDetailViewModel _selectedJob;
        private string _remarks;
        private RelayCommand _saveCommand;
        #endregion

        #region Properties
        public Common.Module.ViewModelBase.JSAJobDetailViewModel SelectedJob
        {
            get { return _selectedJob; }
            set { Set(() => SelectedJob, ref _selectedJob, value); }
        }
        public string Remarks
		{
			get { return _remarks; }
			set
			{
				// Set returns false when the value is unchanged, so re-entering the same text
				// raises nothing; during the initial seed the command refresh is skipped as well.
				if (Set(() => Remarks, ref _remarks, value))
				{
                    if (!_isInitialLoad)
                    {
                        RaiseCommandChange();
                    }
				}
			}
		}

        /// <summary>
        /// Created on first access and kept until Cleanup; CanSave is its CanExecute predicate,
        /// re-queried through RaiseCommandChange.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand
                       ?? (_saveCommand = new RelayCommand(Save, CanSave));
        #endregion

        #region Constructors
        public EditJSAOfficeCommentsViewModel() : base("Office Comments", "", new ResourceIcon("JobSafetyAnalysisGeometry")) { }
        #endregion

        #region Common functions

        protected override void Refresh(object parameter)
		{
			// Extract Parameters
			ExtractParameters(parameter);

            // A null job or blank comments (null, empty or whitespace only) gives the "Add" title;
            // any other text gives "Edit".
            Title = SelectedJob == null || string.IsNullOrWhiteSpace(SelectedJob.OfficeComments) ? "Add Office Comments" : "Edit Office Comments";
		}


		#endregion

		#region Commands

        private bool CanSave()
        {
            // Whitespace-only text such as "  " disables saving, so existing comments cannot be
            // blanked from this view.
            return string.IsNullOrWhiteSpace(Remarks) == false;
        }
		private async void Save()
        {
            UpdateResponse<bool> response = null;

            // Any earlier token is released before a fresh one is taken, so each save runs with
            // its own cancellation token.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            AddIsBusy();

            try
            {
                response = await VMService.DataService.VesselJSAService.ChangeJSAOfficeComments(new SaveJSAOfficeCommentsRequest()
                                                                                                {
                                                                                                    JobId = _param.JobId,
                                                                                                    OfficeComments = Remarks
                                                                                                }, token);
            }
            catch (OperationCanceledException)
            {
                // ignored as it was a manual cancel
            }
            finally
            {
                // The finally block runs on success, failure and cancellation alike, so the busy
                // state added above is removed on every outcome.
                RemoveIsBusy();
            }

            // A cancelled call leaves response null and a failed one reports OperationSuccess
            // false; both skip this block and leave the view open.
            if (response?.OperationSuccess == true)
            {
                ClearIsDirty();
                NavigationContext?.ClearIsDirty();
                CloseAfterSave();
                VMService.DialogService.AlertOnUI(MessageType.Message, "Office comments saved successfully");

                // Sends the boolean true to recipients registered for the "RefreshJob" token on
                // the default messenger.
                Messenger.Default.Send(true, "RefreshJob");
            }
        }

		#endregion

		#region Common methods

		private void ExtractParameters(object parameter)
		{
			if (parameter != null)
			{
                _param = parameter as JSANavigationParameter;
                SelectedJob = _param.sharedObject as Common.Module.ViewModelBase.JSAJobDetailViewModel;

                // The flag brackets the Remarks assignment so seeding the text does not raise the
                // save command's can-execute change.
                _isInitialLoad = true;

				Remarks = SelectedJob.OfficeComments;

                _isInitialLoad = false;
			}
		}
        private void RaiseCommandChange()
        {
            _saveCommand?.RaiseCanExecuteChanged();
        }
        /// <summary>
        /// Drops the command and the parameter before the base cleanup; reading SaveCommand
        /// afterwards would lazily create a new command.
        /// </summary>
        public override void Cleanup()
		{
			_saveCommand = null;
			if (_param != null)
			{
				_param = null;
			}
			base.Cleanup();
		}

		#endregion
	}
}
