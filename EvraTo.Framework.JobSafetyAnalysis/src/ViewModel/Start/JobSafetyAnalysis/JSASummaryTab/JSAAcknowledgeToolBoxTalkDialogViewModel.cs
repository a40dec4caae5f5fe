/*
 * Drives a dialog in which the responsible crew member acknowledges a job's toolbox talk and
 * records each attendee's acknowledgement. RefreshAsync reads the navigation parameter, registers
 * the date rule, loads the vessel header, creates the two attendee listings and then fills them
 * from the job's crew details. Ticking the responsibility box marks every loaded attendee as
 * having attended, understood and been satisfied, and enables Save. Changing AcknowledgedOnDate
 * copies that date to every attendee. Saving validates this model and each attendee, sends changed
 * or new rows with the responsibility acknowledgement, closes the dialog, alerts the result, and
 * on success broadcasts a "RefreshJob" message.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Contracts.DTO.Request;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JSASummaryTab
{
    public class JSAAcknowledgeToolBoxTalkDialogViewModel : BaseNavigationViewModel
    {
        #region Properties

        public string HeaderText
        {
            get { return _headerText; }
            set
            {
                Set(() => HeaderText, ref _headerText, value);
            }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        public SpecialisedObservableCollection<JSACrewDetailViewModel> CrewItems
        {
            get { return _crewItems; }
            set
            {
                Set(() => CrewItems, ref _crewItems, value);
            }
        }

        public SpecialisedObservableCollection<JSACrewDetailViewModel> OtherAttendees
        {
            get { return _otherAttendees; }
            set
            {
                Set(() => OtherAttendees, ref _otherAttendees, value);
            }
        }

        /// <summary>
        /// Side effects run only when Set reports a real change. Unticking does not clear the
        /// attendees' flags, because AcknowledgeAllAttendees acts only when the value is true.
        /// </summary>
        public bool HasResponsibilityUserAcknowledged
        {
            get { return _hasResponsibilityUserAcknowledged; }
            set
            {
                if (Set(() => HasResponsibilityUserAcknowledged, ref _hasResponsibilityUserAcknowledged, value))
                {
                    AcknowledgeAllAttendees();
                    RaiseCommandChanges();
                }
            }
        }

        public AcknowledgeCrewDetailRequest SelectedCrew
        {
            get { return _selectedCrew; }
            set
            {
                Set(() => SelectedCrew, ref _selectedCrew, value);
            }
        }

        /// <summary>
        /// On a change the new value, including null, is written to every attendee. Any date set on
        /// a single attendee is overwritten.
        /// </summary>
        public DateTime? AcknowledgedOnDate
        {
            get { return _acknowledgedOnDate; }
            set
            {
                if (Set(() => AcknowledgedOnDate, ref _acknowledgedOnDate, value))
                {
                    SetAllAttendeesAcknowledgedOnDate(value);
                }
            }
        }

        /// <summary>
        /// Upper bound offered for date selection. ExtractParamters sets it to the earlier of now
        /// and the selected crew's estimated end date.
        /// </summary>
        public DateTime? SelectableEndDate
        {
            get { return _selectableEndDate; }
            set
            {
                Set(() => SelectableEndDate, ref _selectableEndDate, value);
            }
        }

        #region Commands
        /// <summary>
        /// Created on first access. Its can-execute state follows
        /// HasResponsibilityUserAcknowledged, so RaiseCommandChanges must be called when that flag
        /// changes. Cleanup drops the field, so a later access builds a new command.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion
        #endregion

        #region private Fields

        /// <summary>
        /// Filled by ExtractParamters. _jobId comes from the selected crew; when it is blank, no
        /// crew are loaded and GetCrewListForSave returns null.
        /// </summary>
        private string _parentId;
        private string _vesselId;
        private string _jobId;

        private string _headerText;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        private SpecialisedObservableCollection<JSACrewDetailViewModel> _crewItems;
        private SpecialisedObservableCollection<JSACrewDetailViewModel> _otherAttendees;

        private bool _hasResponsibilityUserAcknowledged;

        private AcknowledgeCrewDetailRequest _selectedCrew;

        private DateTime? _acknowledgedOnDate;
        private DateTime? _selectableEndDate;

        private RelayCommand _saveCommand;
        #endregion

        #region Constructor

        public JSAAcknowledgeToolBoxTalkDialogViewModel() : base("Acknowledge Toolbox Talk", "Acknowledge Toolbox Talk", null)
        {
        }

        #endregion

        /// <summary>
        /// The order matters. Parameters come first because the date rule and the crew load use
        /// SelectedCrew and _jobId. InitialiseListings must run before GetCrewDetails, which adds
        /// to both collections without a null check.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            ExtractParamters(parameter);

            CreateValidations();
            await GetVesselHeaderDetail();

            InitialiseListings();
            await GetCrewDetails();

        }


        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Each step runs only while the result is still valid, and All stops at the first attendee
        /// that fails. Later attendees are then not validated. Empty or null collections are
        /// skipped.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = base.Validate();

            if (isValid && CrewItems != null && CrewItems.Any())
            {
                isValid = CrewItems.All(x => x.Validate()) && isValid;
            }

            if (isValid && OtherAttendees != null && OtherAttendees.Any())
            {
                isValid = OtherAttendees.All(x => x.Validate()) && isValid;
            }

            return isValid;
        }

        #region Private Methods

        private void ExtractParamters(object parameter)
        {
            var param = parameter as JSANavigationParameter;
            if (param != null)
            {
                _parentId = param.ParentId;
                _vesselId = param.vesselId;

                SelectedCrew = param.SelectedCrew as AcknowledgeCrewDetailRequest;

                if (SelectedCrew != null)
                {
                    // The end is capped at the current time, so no future date can be chosen. If
                    // the estimated end is tomorrow, the bound is now; if it was last week, the
                    // bound is that date.
                    SelectableEndDate = SelectedCrew.EstimatedEndDate > DateTime.Now ? DateTime.Now : SelectedCrew.EstimatedEndDate;
                    _jobId = SelectedCrew.JobId;

                    SetHeaderText();
                }
            }
        }


        private void SetHeaderText()
        {
            if (SelectedCrew != null)
            {
                // Missing parts are dropped along with their separator, except that a missing last
                // name leaves a leading comma. Last "L", first "F" and rank "R" give "L, F, R".
                // Only first "F" gives ", F".
                string name = (!string.IsNullOrWhiteSpace(SelectedCrew.CrewLastName) ? SelectedCrew.CrewLastName : string.Empty)
                               + (!string.IsNullOrWhiteSpace(SelectedCrew.CrewFirstName) ? ", " + SelectedCrew.CrewFirstName : string.Empty);

                string rank = !string.IsNullOrWhiteSpace(SelectedCrew.CrewRank) ? ", " + SelectedCrew.CrewRank : string.Empty;

                HeaderText = name + rank;
            }
        }


        private void CreateValidations()
        {
            // The rule is evaluated through the base validation. A null date is an error. A date
            // is also rejected when strictly before ProposedStartDate or strictly after
            // EstimatedEndDate, so both bounds themselves are accepted.
            AddPropertyValidation(() => AcknowledgedOnDate,
                    () =>
                    {
                        if (AcknowledgedOnDate == null)
                        {
                            return "Acknowledged date cannot be empty.";
                        }

                        else if (AcknowledgedOnDate < SelectedCrew.ProposedStartDate)
                        {
                            return $"Acknowledged date cannot lesser than {SelectedCrew.ProposedStartDate}.";
                        }

                        else if (AcknowledgedOnDate > SelectedCrew.EstimatedEndDate)
                        {
                            return $"Acknowledged date cannot greater than {SelectedCrew.EstimatedEndDate}.";
                        }
                        return null;
                    });
        }


        private void InitialiseListings()
        {
            if (CrewItems == null)
            {
                // Any selection change in either list re-evaluates SaveCommand's can-execute
                // state. The lists are created only once and then reused on later refreshes.
                CrewItems = new SpecialisedObservableCollection<JSACrewDetailViewModel>(NavigationContext)
                {
                    OnSelectedItemChanged = RaiseCommandChanges
                };
            }

            if (OtherAttendees == null)
            {
                OtherAttendees = new SpecialisedObservableCollection<JSACrewDetailViewModel>(NavigationContext)
                {
                    OnSelectedItemChanged = RaiseCommandChanges
                };
            }
        }

        /// <summary>
        /// This only ever sets the three flags to true and only for attendees already loaded. Crew
        /// added afterwards are not touched.
        /// </summary>
        private void AcknowledgeAllAttendees()
        {
            if (HasResponsibilityUserAcknowledged)
            {
                if (CrewItems != null && CrewItems.Any())
                {
                    CrewItems.ForEach(x =>
                    {
                        x.HasMeetingAttended = true;
                        x.HasSatisfiedWithPrecaution = true;
                        x.HasWorkInstructionUnderstood = true;
                    });
                }

                if (OtherAttendees != null && OtherAttendees.Any())
                {
                    OtherAttendees.ForEach(x =>
                    {
                        x.HasMeetingAttended = true;
                        x.HasSatisfiedWithPrecaution = true;
                        x.HasWorkInstructionUnderstood = true;
                    });
                }
            }
        }
        #endregion


        #region Refresh

        /// <summary>
        /// The header view model is reused across refreshes. Its vessel id is updated before each
        /// reload so it shows the vessel from the current parameter.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;


            await VesselHeaderDetail.RefreshDetail();
        }

        /// <summary>
        /// Nothing is loaded when no job id is known. A cancelled request is swallowed and leaves
        /// crewList null, so nothing is added. The busy counter is decremented in finally, so it
        /// stays balanced on any outcome.
        /// </summary>
        private async Task GetCrewDetails()
        {
            if (!string.IsNullOrWhiteSpace(_jobId))
            {
                AddIsBusy();
                var cancelToken = GetCurrentCancellationToken();

                List<JSACrewDetail> crewList = null;
                try
                {
                    crewList = await VMService.DataService.VesselJSAService.GetJSACrewDetail(_jobId, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (crewList != null && crewList.Any())
                {
                    // Deleted rows are skipped. A row with either crew id goes to CrewItems; a row
                    // with neither is treated as another attendee.
                    foreach (var crew in crewList.Where(x => !x.IsDeleted))
                    {
                        // The callback clears an attendee's other answers when their attendance
                        // tick is removed.
                        var crewVM = new JSACrewDetailViewModel(crew, NavigationContext)
                        {
                            OnHasMeetingAttendedChecked = HasMeetingAttendedUnchecked
                        };

                        // Registers the attendee's own date rule, which the parent's Validate
                        // later checks through x.Validate().
                        crewVM.CreateValidationsAcknowledgementDate();

                        if (!string.IsNullOrWhiteSpace(crew.CrewId) || !string.IsNullOrWhiteSpace(crew.CRW_ID_TP))
                        {
                            CrewItems.Add(crewVM);
                        }
                        else
                        {
                            OtherAttendees.Add(crewVM);
                        }
                    }
                }
            }
        }

        #endregion

        #region Private Properties
        /// <summary>
        /// The argument is ignored. Unlike the public overload, this only refreshes SaveCommand and
        /// does not call the base implementation.
        /// </summary>
        private void RaiseCommandChanges(JSACrewDetailViewModel model)
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        #region Save

        private bool CanSave()
        {
            return HasResponsibilityUserAcknowledged;
        }

        /// <summary>
        /// RelayCommand takes a synchronous action, so the save is started without awaiting it.
        /// </summary>
        private void Save()
        {
            Task task = SaveAsync();
        }


        /// <summary>
        /// When validation fails nothing is sent and the dialog stays open. Once a request is
        /// attempted, the dialog closes whether it succeeds or fails.
        /// </summary>
        private async Task SaveAsync()
        {
            if (Validate())
            {
                UpdateResponse<List<JSACrewDetail>> response = null;
                var request = GetSaveCrewRequest();

                var token = GetCurrentCancellationToken();

                AddIsBusy();
                try
                {
                    // The request is sent even with an empty change list so the responsibility
                    // acknowledgement is still saved; without a job id response stays null and the
                    // error path below runs.
                    if (request != null && request.CrewDetails != null)
                    {
                        // A cancelled call is caught below and leaves response null, which leads
                        // to the failure alert.
                        response = await VMService.DataService.VesselJSAService.SaveJsaCrewDetail(request, token);
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }


                // Success requires both a response and OperationSuccess. Listeners registered
                // under the "RefreshJob" token receive true so they can reload the job.
                if (response != null && response.OperationSuccess)
                {
                    CloseAfterSave();
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Toolbox talk acknowledgement saved successfully.");
                    Messenger.Default.Send<bool>(true, "RefreshJob");
                }
                else
                {
                    CloseAfterSave();
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Toolbox talk acknowledgement save failed.");
                }
            }
        }

        #endregion


        #region Private methods

        /// <summary>
        /// The responsible user is identified by the selected crew's CrewId, or null without a
        /// selection. The acknowledgement date goes with the request even when no attendee rows
        /// changed.
        /// </summary>
        private SaveJsaCrewDetailRequest GetSaveCrewRequest()
        {
            var request = new SaveJsaCrewDetailRequest
            {
                CrewDetails = GetCrewListForSave(),
                ResponsibilityUserCrwId = _selectedCrew != null ? _selectedCrew.CrewId : null,
                RefetchAfterSave = false,
                JobId = _jobId,
                ResponsibilityUserAcknowledgedOn = AcknowledgedOnDate
            };

            return request;
        }

        /// <summary>
        /// To fetch updated and created crew details
        /// </summary>
        /// <returns></returns>
        private List<JSACrewDetail> GetCrewListForSave()
        {
            // A row is included when it is dirty or has no JclId, which marks rows not yet stored.
            // For example, with one dirty row, one row lacking JclId and one unchanged stored row,
            // two entities are sent. Each included entity is stamped with the current job id.
            if (!string.IsNullOrWhiteSpace(_jobId))
            {
                List<JSACrewDetail> crewList = new List<JSACrewDetail>();

                if (CrewItems != null && CrewItems.Any(x => x.IsDirty || string.IsNullOrWhiteSpace(x.JclId)))
                {
                    crewList.AddRange(CrewItems.Where(x => x.IsDirty || string.IsNullOrWhiteSpace(x.JclId)).Select(x => x.Entity));
                }

                if (OtherAttendees != null && OtherAttendees.Any(x => x.IsDirty || string.IsNullOrWhiteSpace(x.JclId)))
                {
                    crewList.AddRange(OtherAttendees.Where(x => x.IsDirty || string.IsNullOrWhiteSpace(x.JclId)).Select(x => x.Entity));
                }

                if (crewList != null && crewList.Any())
                {
                    crewList.ForEach(x => x.JobId = _jobId);
                }

                return crewList;
            }
            else
                return null;
        }

        /// <summary>
        /// Any value other than true, whether false or null, clears the dependent answers and the
        /// attendee's acknowledgement date. This keeps a non-attendee from carrying an
        /// acknowledgement.
        /// </summary>
        private void HasMeetingAttendedUnchecked(JSACrewDetailViewModel editedAttendee)
        {
            if (editedAttendee != null && editedAttendee.HasMeetingAttended != true)
            {
                editedAttendee.HasWorkInstructionUnderstood = null;
                editedAttendee.HasSatisfiedWithPrecaution = null;
                editedAttendee.AcknowledgedOn = null;
            }
        }

        private void SetAllAttendeesAcknowledgedOnDate(DateTime? date)
        {
            if (CrewItems != null && CrewItems.Any())
            {
                CrewItems.ForEach(x =>
                {
                    x.AcknowledgedOn = date;
                });
            }
            if (OtherAttendees != null && OtherAttendees.Any())
            {
                OtherAttendees.ForEach(x =>
                {
                    x.AcknowledgedOn = date;
                });
            }
        }


        #endregion

        #region Cleanup
        /// <summary>
        /// Child view models are cleaned before their references are dropped. SelectedCrew is
        /// cleared through its property, so change notification is raised.
        /// </summary>
        public override void Cleanup()
        {

            _saveCommand = null;

            if (_otherAttendees != null)
            {
                _otherAttendees.Cleanup();
                _otherAttendees = null;
            }

            if (_crewItems != null)
            {
                _crewItems.Cleanup();
                _crewItems = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (SelectedCrew != null)
            {
                SelectedCrew = null;
            }

        }
        #endregion
    }
}
