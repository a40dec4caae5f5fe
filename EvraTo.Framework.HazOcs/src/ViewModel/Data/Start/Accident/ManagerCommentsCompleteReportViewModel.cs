/*
 * Drives a popup for editing the HSEQ manager or fleet manager closure comment on a hazardous
 * occurrence report. RefreshAsync first copies the navigation parameters into fields, then loads
 * the current user, the vessel header and the user's mapped roles concurrently, then the incident,
 * and then the closure questions if the global setting allows them. The loaded incident supplies
 * the ImrId for a fresh closure comment request. SaveCommand is enabled by non-blank comments.
 * Save validates the form and the questions, copies the comment and the user id into whichever
 * manager fields the edit flags select, and sends the request. On success it runs the caller's
 * callback, clears dirty state and closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Contracts.Custom.Security;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.HazOcc;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HazOcs.ViewModel.Data.Start.Accident
{
    /// <summary>
    /// Only one of the two edit flags is set per refresh, and that flag alone decides which
    /// manager's comment and id the save request carries.
    /// </summary>
    public class ManagerCommentsCompleteReportViewModel : BaseNavigationViewModel
    {
        #region Private Members
        private                    string                                       _vesselId;
        private                    List<MappingDetails>                         _mappings;
        private                    string                                       _reportId;
        private                    User                                         _user;
        /// <summary>
        /// Rebuilt on each refresh from the loaded incident, filled by SetSave and sent by
        /// CompleteReportAsync; Save does nothing while it is null.
        /// </summary>
        private                    UpdateClosureCommentRequest                  _updateClosureCommentRequest;
        /// <summary>
        /// Callback taken from the navigation parameters and invoked with the update response after
        /// a successful save.
        /// </summary>
        private                    Action<object>    ExecuteMethod;
        private                    string                                       _parentReportTypeId;
        private                    string                                       _headerValue;
        private                    string                                       _completionComments;
        private                    string                                       _type;
        private                    VesselHeaderDetailViewModel                  _vesselHeaderDetail;
        private                    IncidentViewModel                            _incident;
        private                    SpecialisedObservableCollection<HazoccClosureQuestionDetailViewModel> _closureQuestions;
        private                    bool                                         _showClosureQuestions;
        /// <summary>
        /// Set by ExtractNavigationParameters when HSEQ comments were passed in; it takes
        /// precedence over the fleet manager flag.
        /// </summary>
        private                    bool                                         _isEditHSEQManagerClosureComments;
        private                    bool                                         _isEditFleetManagerClosureComments;
        private                    RelayCommand                                 _saveCommand;
        #endregion

        #region Properties
        public string HeaderValue
        {
            get                                   { return _headerValue; }
            set                                   { Set(() => HeaderValue, ref _headerValue, value); }
        }

        public string CompletionComments
        {
            get                                   { return _completionComments; }
            // Command changes are raised only when Set reports a real change, so SaveCommand
            // re-checks CanSave each time the text actually differs.
            set                                   { if (Set(() => CompletionComments, ref _completionComments, value)) { RaiseCommandChanges(); } }
        }

        public string Type
        {
            get                                   { return _type; }
            set                                   { Set(() => Type, ref _type, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get                                   { return _vesselHeaderDetail; }
            set                                   { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public IncidentViewModel Incident
        {
            get                                   { return _incident; }
            set                                   { Set(() => Incident, ref _incident, value); }
        }

        public SpecialisedObservableCollection<HazoccClosureQuestionDetailViewModel> ClosureQuestions
        {
            get                                   { return _closureQuestions; }
            set                                   { Set(() => ClosureQuestions, ref _closureQuestions, value); }
        }

        /// <summary>
        /// Read-only to the view; GetViewDataAsync sets the backing field and raises the change
        /// itself.
        /// </summary>
        public bool ShowClosureQuestions
        {
            get                                   { return _showClosureQuestions; }
        }

        public bool IsEditHSEQManagerClosureComments
        {
	        get                                   { return _isEditHSEQManagerClosureComments; }
        }

        public bool IsEditFleetManagerClosureComments
        {
            get { return _isEditFleetManagerClosureComments; }
        }

        /// <summary>
        /// Created on first access; the view enables it through CanSave, which looks only at
        /// CompletionComments.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        #endregion

        #region Constructor
        /// <summary>
        /// These fixed titles are the defaults; ExtractNavigationParameters replaces Title with
        /// "Edit " plus the popup title.
        /// </summary>
        public ManagerCommentsCompleteReportViewModel() : base("Edit HSEQ Manager Comments", "Edit HSEQ Manager Comments")
        {
            // Registered here so that base.Validate includes the rule that comments must not be
            // blank.
            CreateValidation();

            if (IsInDesignMode)
            {

            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Parameters must be extracted first, because every load below reads the vessel id, report
        /// id and parent report type id they set.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractNavigationParameters(parameter);
            await GetViewDataAsync();
        }

        public override void RaiseCommandChanges()
        {
            SaveCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Every closure question is validated, even after one fails, since the non-short-circuit
        /// &amp;= still calls item.Validate for each; with three questions where only the second
        /// fails, all three run and the result is false.
        /// </summary>
        public override bool Validate()
        {
            bool isChildValid = true;

            if (ClosureQuestions != null && ClosureQuestions.Any())
            {
                foreach (var item in ClosureQuestions)
                {
                    isChildValid &= item.Validate();
                }
            }

            return base.Validate() && isChildValid;
        }

        /// <summary>
        /// Create the data validation for the form
        /// </summary>
        private void CreateValidation()
        {
            // Returns the error text for null, empty or whitespace-only comments; an empty string
            // means the property is valid.
            AddPropertyValidation(() => CompletionComments, () =>
            {
                if (string.IsNullOrWhiteSpace(CompletionComments))
                {
                    return "Comments cannot be blank.";
                }

                return string.Empty;
            });
        }

        /// <summary>
        /// A parameter of any other type is ignored and the earlier field values stay in place.
        /// </summary>
        private void ExtractNavigationParameters(object parameter)
        {
            if (parameter is HazOcsParameter parameters)
            {
                Title           = "Edit " + parameters.PopupTitle;
                HeaderValue     = parameters.PopupTitle;
                _vesselId       = parameters.VesselId;
                _reportId       = parameters.ReportId;
                ExecuteMethod   = parameters.ExecuteMethod;
                _parentReportTypeId = parameters.ParentReportId;
                Type            = parameters.Type;

                // When both comments are present, HSEQ wins and the fleet comment is never loaded;
                // when neither is present, no edit flag is set and SetSave writes nothing into the
                // request.
                if (!string.IsNullOrWhiteSpace(parameters.HseqManagerClosureComments))
                {
                    CompletionComments = parameters.HseqManagerClosureComments;
                    _isEditHSEQManagerClosureComments = true;
                    RaisePropertyChanged(() => IsEditHSEQManagerClosureComments);
                }
                else if (!string.IsNullOrWhiteSpace(parameters.FleetManagerClosureComments))
                {
                    CompletionComments = parameters.FleetManagerClosureComments;
                    _isEditFleetManagerClosureComments = true;
                    RaisePropertyChanged(() => IsEditFleetManagerClosureComments);
                }
            }
        }

        /// <summary>
        /// Retrieve the details from the services
        /// </summary>
        private async Task GetViewDataAsync()
        {
            // The busy counter is released in finally, so an exception from any load still clears
            // the indicator.
            AddIsBusy();

            try
            {
                // The user, the vessel header and the role mappings load in parallel.
                await Task.WhenAll(
                        GetCurrentUserAsync(),
                        GetVesselHeaderDetail(), 
                        GetMappedRolesForUser()
                    );

                // The incident is loaded after the parallel step and before the closure questions.
                await GetReportDetails();

                // When the global setting is off, closure questions are never requested and the
                // section stays hidden.
                if (VMService.ModuleService.GlobalSettings.VesselHazoccShowClosureQuestion)
                {
	                await GetClosureQuestionAnswers();

	                // Visible only when questions were actually loaded; a null or empty collection
	                // hides them.
	                _showClosureQuestions        = ClosureQuestions != null && ClosureQuestions.Any();
                } else {
	                _showClosureQuestions = false;
                }

                RaisePropertyChanged(() => ShowClosureQuestions);
            }
            finally
            {
                 RemoveIsBusy();
            }
        }

        /// <summary>
        /// An existing header view model is reused across refreshes; only its VesselId is reset
        /// before the reload.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);  // don't need to sign up to their update event.
            }

            VesselHeaderDetail.VesselId = _vesselId;

            // Cancellation is swallowed, but any other exception propagates to GetViewDataAsync.
            try
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
        }

        private async Task GetCurrentUserAsync()
        {
            try
            {
                _user = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
        }

        /// <summary>
        /// Without a user id no call is made and _mappings keeps its previous value.
        /// </summary>
        private async Task GetMappedRolesForUser()
        {
            // A default token, which is never cancelled.
            var token = new CancellationToken();

            try
            {
                if (_user != null && !string.IsNullOrWhiteSpace(_user.UserId))
                {
                    _mappings = await VMService.DataService.SSSharedAPI.GetMappedRolesForUser(_user.UserId, token);
                }
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
        }

        /// <summary>
        /// Gets the incident versionInfo from the service.
        /// </summary>
        /// <returns></returns>
        private async Task GetReportDetails()
        {
            AddIsBusy();

            // get incident
            Incident incidentEntity = null;

            var token = new CancellationToken();

            try
            {
                if (!string.IsNullOrWhiteSpace(_reportId))
                {
                    incidentEntity = await VMService.DataService.VesselHazoccService.GetIncidentById(_reportId, token);
                }
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            finally
            {
                RemoveIsBusy();
            }

            if (incidentEntity != null)
            {
                Incident     = new IncidentViewModel(incidentEntity, NavigationContext);
            }
            else
            {
                Incident = new IncidentViewModel(NavigationContext);
            }

            // A new request replaces any earlier one on each refresh; its ImrId comes from the
            // incident view model that was just created.
            _updateClosureCommentRequest = new UpdateClosureCommentRequest();

            if (_incident != null)
            {
                _updateClosureCommentRequest.ImrId = _incident.ImrId;
            }
        }


        /// <summary>
        /// Handles the PropertyChanged event of the Incident.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventArgs">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void Incident_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Asks the service only for closure-question attributes of this report under its parent
        /// report type.
        /// </summary>
        private async Task GetClosureQuestionAnswers()
        {
            AddIsBusy();

            var request = new HazoccAttributeDetailRequest
            {
	            ImrId               = _reportId,
	            ReportTypeId        = _parentReportTypeId,
	            HazoccLookupAttribute = new List<string>()
	            {
		            EnumsHelper.GetKeyValue(HazOccStatCodes.Closure_Question),
	            }
            };

            List<HazoccAttributeDetail> attributes = null;

            var token = new CancellationToken();

            try
            {
	            attributes = await VMService.DataService.VesselHazoccService.GetHazoccAttributeValues(request, token);
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            finally
            {
                RemoveIsBusy();
            }

            // When nothing comes back, ClosureQuestions keeps whatever value it already had.
            if (attributes != null && attributes.Any())
            {
                // Numbering is 1-based and each question gets its own radio group name; for
                // example, the third question becomes Index 3 in group "HazoccClosureQuestion3",
                // so answer buttons don't interfere across questions.
                var srNo = 0;
	            ClosureQuestions = new SpecialisedObservableCollection<HazoccClosureQuestionDetailViewModel>(NavigationContext, attributes.Select(x =>
	            {
		            var model = new HazoccClosureQuestionDetailViewModel(x, NavigationContext)
		            {
			            Index = ++srNo,
			            RadioButtonGroupName = "HazoccClosureQuestion" + srNo.ToString()
		            };
		            return model;
	            }));

	            if (ClosureQuestions != null && ClosureQuestions.Any())
	            {
		            ClosureQuestions.ToList().ForEach(closureQuestion =>
		            {
			            // Answer changes raise command changes so SaveCommand is re-evaluated.
			            closureQuestion.PropertyChanged += ClosureQuestion_PropertyChanged;
		            });
	            }

            }
        }

        #region Private Event Implementation
        /// <summary>
        /// Handles the PropertyChanged event of the HazoccClosureQuestionDetailViewModel control
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void ClosureQuestion_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }
        #endregion

        /// <summary>
        /// Question validity is not checked here; Save checks it through Validate.
        /// </summary>
        private bool CanSave()
        {
            return !string.IsNullOrWhiteSpace(CompletionComments);
        }

        /// <summary>
        /// Returns silently when the report was never loaded or validation fails.
        /// </summary>
        private void Save()
        {
            // make sure the values are valid
            if (_updateClosureCommentRequest == null || !Validate()) return;

            {
                // The request is filled before the save starts; CompleteReportAsync is not
                // awaited, so Save returns while the update is still running.
                SetSave();
                // Save
                var result = CompleteReportAsync();
            }
        }

        /// <summary>
        /// The two blocks are independent and guarded only by the edit flags; the user id is null
        /// if loading the current user was cancelled.
        /// </summary>
        private void SetSave()
        {
            if (_updateClosureCommentRequest != null)
            {
                if (_isEditFleetManagerClosureComments)
                {
                    _updateClosureCommentRequest.FleetManagerClosureComments = CompletionComments;
                    _updateClosureCommentRequest.FleetManagerId = _user?.UserId;
                }

                if (_isEditHSEQManagerClosureComments)
                {
                    _updateClosureCommentRequest.HseqManagerClosureComments = CompletionComments;
                    _updateClosureCommentRequest.HSEQManagerId = _user?.UserId;
                }
            }
        }

        /// <summary>
        /// The previous save token is released before a new one is created, so a new save replaces
        /// any earlier pending one.
        /// </summary>
        private async Task CompleteReportAsync()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            UpdateResponse<bool> response = null;

            try
            {
	            response = await VMService.DataService.VesselHazoccService.UpdateHazocccReportClosureComments(_updateClosureCommentRequest, token);
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled call leaves response null, which takes the failure branch and keeps the
            // popup open.
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Report comment save successfully");
                ExecuteMethod.Invoke(response);

                // Dirty state is cleared on this view model, the parent context and the current
                // context before closing, so closing does not prompt about unsaved changes.
                ClearIsDirty();

                if (NavigationContext?.ParentNavigationContext != null)
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                }

                NavigationContext?.ClearIsDirty();

                NavigationContext.ClearIsDirty();
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.CriticalError, "Report comment save failed");
            }
        }

        #region Clean-Up

        /// <summary>
        /// Child view models are cleaned up before their references are dropped, and base cleanup
        /// runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_updateClosureCommentRequest != null)
            {
                _updateClosureCommentRequest = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_user != null)
            {
                _user = null;
            }

            if (_mappings != null)
            {
                _mappings.Clear();
                _mappings = null;
            }

            if (_incident != null)
            {
                _incident.Cleanup();
                _incident = null;
            }

            if (_closureQuestions != null)
            {
                _closureQuestions.Cleanup();
                _closureQuestions = null;
            }

            if (_saveCommand != null)
            {
	            _saveCommand = null;
            }

            base.Cleanup();
        }
        #endregion

        #endregion
    }
}
