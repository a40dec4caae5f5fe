/*
 * Edits the job safety analysis attendees whose records carry neither a crew id nor a CRW_ID_TP.
 * Refresh takes the job id, vessel id, save callback and selected crew from a navigation
 * parameter, builds a new attendee collection and starts loading crew details without waiting.
 * Save validates every attendee and sends only changed or new rows, each stamped with the job id.
 * It then discards the attendee state, closes and reports the outcome, and calls the save callback
 * only when the save succeeds.
 */
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Contracts.DTO.Request;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails
{
    public class EditCrewViewModel : BaseNavigationViewModel
    {
        private Action _onSaveAction;
        private string _jobId;
        private string _vesselId;
        private JSANavigationParameter _refreshParameter;

        private bool _isOtherAttendeesVisible;
        public bool IsOtherAttendeesVisible
        {
            get => _isOtherAttendeesVisible;
            set => Set(() => IsOtherAttendeesVisible, ref _isOtherAttendeesVisible, value);
        }

        private JsaCrewCollectionViewModel _otherAttendees;
        public JsaCrewCollectionViewModel OtherAttendees
        {
            get => _otherAttendees;
            set => Set(() => OtherAttendees, ref _otherAttendees, value);
        }

        private AcknowledgeCrewDetailRequest _selectedCrew;
        public AcknowledgeCrewDetailRequest SelectedCrew
        {
            get => _selectedCrew;
            set => Set(() => SelectedCrew, ref _selectedCrew, value);
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _saveCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand SaveCommand
        {
            // Built on first access; Cleanup nulls the field, so the next access creates a new
            // command.
            get => _saveCommand ?? (_saveCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Save, CanSave));
        }

        public EditCrewViewModel() : base("Edit Crew", "Edit Crew", new ResourceIcon("JobSafetyAnalysisGeometry"))
        {

        }

        protected override void Refresh(object parameter)
        {
            // For any other parameter type the job id, callback and attendees keep their earlier
            // values and no load starts.
            _refreshParameter = parameter != null && parameter is JSANavigationParameter ?
                                    parameter as JSANavigationParameter : null;

            if (_refreshParameter != null)
            {
                _jobId = _refreshParameter.JobId;
                _vesselId = _refreshParameter.vesselId;
                _onSaveAction = _refreshParameter.OnSaveAction;
                SelectedCrew = (AcknowledgeCrewDetailRequest)_refreshParameter.SelectedCrew;
                // ExternalChanges makes edits inside the collection re-evaluate CanSave.
                // OnItemCreated gives each newly added row its acknowledgement date validation.
                OtherAttendees = new JsaCrewCollectionViewModel(NavigationContext)
                {
                    ExternalChanges = RaiseCommandChanges,
                    OnItemCreated = NewAttendeeAdded
                };
                // The task is not awaited, so Refresh returns and the base refresh runs before the
                // crew list arrives.
                _ = GetCrewDetails(_jobId);
            }

            base.Refresh(parameter);
        }

        public override void RaiseCommandChanges()
        {
            if(SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        private bool CanSave()
        {
            // Save stays disabled until the navigation context reports unsaved changes.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private async void Save()
        {
            // If any attendee fails validation, the method returns with no message. An empty
            // collection passes All, so it saves an empty list.
            if(OtherAttendees != null && OtherAttendees.All(x => x.Validate()))
            {
                UpdateResponse<List<JSACrewDetail>> response = null;
                var request = GetSaveCrewRequest();

                // Releases the token of any earlier pending request before a new token is created
                // for this save.
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();
                AddIsBusy();

                try
                {
                    // On cancellation the response stays null, so the error branch below runs.
                    response = await VMService.DataService.VesselJSAService.SaveJsaCrewDetail(request, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                // Attendee state is discarded whatever the outcome, before the view closes.
                CleanupDetails();

                if (response != null && response.OperationSuccess)
                {
                    CloseAfterSave();
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Crew list updated successfully.");
                    _onSaveAction?.Invoke();
                }
                else
                {
                    CloseAfterSave();
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Job details not updated.");
                }
            }
        }

        private SaveJsaCrewDetailRequest GetSaveCrewRequest()
        {
            return new SaveJsaCrewDetailRequest()
            {
                CrewDetails = SetCrewDetails(),
                RefetchAfterSave = false
            };
        }

        private List<JSACrewDetail> SetCrewDetails()
        {
            // With no job id the request carries null crew details.
            if (!string.IsNullOrWhiteSpace(_jobId))
            {
                List<JSACrewDetail> result = new List<JSACrewDetail>();

                // Selects rows that are edited or have no JclId yet. For example, with one edited
                // row, one new row and one untouched row, two entities are sent.
                if(OtherAttendees != null && OtherAttendees.Any(x => x.IsDirty || string.IsNullOrWhiteSpace(x.JclId)))
                {
                    result.AddRange(OtherAttendees.Where(x => x.IsDirty || string.IsNullOrWhiteSpace(x.JclId)).Select(x => x.Entity));
                }

                if (result != null && result.Any())
                    result.ForEach(x => x.JobId = _jobId);

                return result;
            }
            return null;
        }

        private void NewAttendeeAdded(object newAttendee)
        {
            // Other item types are ignored.
            if(newAttendee != null && newAttendee is JSACrewDetailViewModel)
            {
                ((JSACrewDetailViewModel)newAttendee).CreateValidationsAcknowledgementDate();
            }

        }

        /// <summary>
        /// The parameter shares its name with the field, so the body reads the argument passed in,
        /// not the field.
        /// </summary>
        private async Task GetCrewDetails(string _jobId)
        {
            if (!string.IsNullOrWhiteSpace(_jobId))
            {
                // The busy marker is added before the try and removed in finally, so it is
                // balanced even when the call throws.
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = GetCurrentCancellationToken();
                List<JSACrewDetail> crewList = null;

                try
                {
                    crewList = await VMService.DataService.VesselJSAService.GetJSACrewDetail(_jobId, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                // Keeps only undeleted entries with empty CrewId and CRW_ID_TP. A cancelled load
                // leaves crewList null, and then nothing is added.
                if (OtherAttendees != null && crewList != null && crewList.Any(crew => !crew.IsDeleted && string.IsNullOrWhiteSpace(crew.CrewId)
                                                                                    && string.IsNullOrWhiteSpace(crew.CRW_ID_TP)))
                {
                    OtherAttendees.AddAttendees(crewList.Where(crew => !crew.IsDeleted && string.IsNullOrWhiteSpace(crew.CrewId)
                                                                    && string.IsNullOrWhiteSpace(crew.CRW_ID_TP)).ToList());
                    // Runs on every attendee in the collection, not only on the rows just added.
                    OtherAttendees.ForEach(x => x.CreateValidationsAcknowledgementDate());
                }
            }
        }

        public override void Cleanup()
        {
            // Clears the attendee and crew state before the callback and command references are
            // dropped.
            CleanupDetails();

            if (_refreshParameter != null)
            {
                _refreshParameter = null;
            }

            _onSaveAction = null;
            _saveCommand = null;

            base.Cleanup();
        }

        /// <summary>
        /// Sets the backing fields directly, so no property change notifications are raised for
        /// OtherAttendees or SelectedCrew.
        /// </summary>
        private void CleanupDetails()
        {
            if (_otherAttendees != null)
            {
                _otherAttendees.Cleanup();
                _otherAttendees = null;
            }

            if(_selectedCrew != null)
            {
                _selectedCrew = null;
            }
        }
    }
}
