/*
 * Supports the add-inspection details tab: it validates the inspection's dates, loads lookup data
 * (cargo types, templates, question lists, vessel header, current user), and keeps visibility
 * flags and the schedule or office-reviewer lists consistent with the chosen mode. The async
 * loaders share one pattern: AddIsBusy before the service call, RemoveIsBusy in finally so the
 * busy counter stays balanced, and a catch for cancellation only. Results land in bindable
 * properties or backing fields. Backing fields are followed by an explicit RaisePropertyChanged so
 * the view updates without running property setters. Changes to crew, questions and clearing
 * actions are reported outward through ExternalChanges.
 */
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Views;
using CommonServiceLocator;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Contracts.Custom.Marine;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Resources;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Inspection.ViewModel.Data;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Results;

namespace EvraTo.Framework.Inspection.ViewModel.Start.AddInspections
{
    public partial class AddInspectionDetailsTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Get inspection port based on the start date and vessel. If no port is found, no port is getting selected.
        /// </summary>
        private async Task GetInspectionPort()
        {
            // Runs only when there is an entity with a start date and no port chosen yet, so a
            // port the user has already picked is never overwritten.
            if(_entity == null || !_entity.FromDate.HasValue || _entity.PortId != null)
                return;

            // A default token can never be signalled, so this request always runs to completion.
            CancellationToken token = new CancellationToken();

            try
            {
                // Requires a vessel to be selected in the vessel lookup; only cancellation is
                // caught below, so any other exception from this line reaches the caller.
                string vesselId = VesselLookupControl.SelectedItem.Entity.VesselId;
                // Asks for one page of up to 1000 positions within seven days either side of the
                // start date, for example a start on the 10th searches the 3rd to the 17th.
                CorePagedRequest<Common.Model.VesselDetails.GetVesPosListRangePagedRequest> request =
                    new CorePagedRequest<Common.Model.VesselDetails.GetVesPosListRangePagedRequest>
                    (new PagedRequest() { TotalRecords = 1000, PageSize = 1000, PageNumber = 1 },
                    new Common.Model.VesselDetails.GetVesPosListRangePagedRequest()
                    {
                        VesselId = vesselId,
                        StartDate = _entity.FromDate.Value.AddDays(-7),
                        EndDate = _entity.FromDate.Value.AddDays(7)
                    });

                // Fetches the vessel's port calls for that window; a null response or an empty
                // result leaves the port unselected.
                PagedResponse<List<VesselPosition>> ports = await VMService.DataService.VesselServiceCoreAPI.GetVesPosListRangePaged(request, token);

                if (ports != null && ports.Result != null && ports.Result.Any())
                {
                    // Picks the first call whose arrival date, with its time dropped, is on or
                    // before the start and whose departure is on or after it. For example, an
                    // arrival on the 9th at 15:00, a start on the 10th at 09:00 and a departure on
                    // the 12th match.
                    var port = ports.Result.Where(x => (x.DateOfArrival != null && x.DateOfArrival.Value.Date <= _entity.FromDate &&
                            x.DateOfDeparture != null && x.DateOfDeparture >= _entity.FromDate)).FirstOrDefault();
                    if (port != null)
                    {
                        // Selects the matching call's FromPortId in the port lookup rather than
                        // setting the entity directly, so the lookup's own selection handling
                        // applies.
                        await PortLookupControl.UpdateSelectionFromId(port.FromPortId);
                    }
                }
            }
            catch(OperationCanceledException)
            {
                //operation cancelled
            }
        }

        private async Task GetInspectionSeaPassage()
        {
            if (_entity == null || !_entity.FromDate.HasValue || _entity.PortId != null)
                return;

            try
            {
            }
            catch (OperationCanceledException)
            {
                //operation cancelled
            }
        }

        /// <summary>
        /// Method to execute when reporting option is selected
        /// </summary>
        private void ReportingSelect()
        {
            // Choosing the reporting option switches the view away from the questions list; the
            // two are mutually exclusive.
            IsQuestionsListSelected = false;
        }

        /// <summary>
        /// Method to execute when reporting option is unselected
        /// </summary>
        private void ReportingUnSelect()
        {
            // Leaving the reporting option shows the questions list again.
            IsQuestionsListSelected = true;
        }

        /// <summary>
        /// Validate From Date range
        /// </summary>
        /// <returns></returns>
        private string ValidateFromDateRange()
        {
            // Checks run in order and only the first failing message is returned; null means the
            // start date is valid.
            if (_fromDate.HasValue && _toDate.HasValue && _toDate.Value.CompareTo(_fromDate.Value) < 0)
            {
                return "Start Date cannot be after End Date.";
            }
            else if (_fromDate.HasValue && _nextDueDate.HasValue && _nextDueDate.Value.CompareTo(_fromDate.Value) < 0)
            {
                // The due-date label comes from the inspection's required date type, so the
                // message reads with that type's own wording.
                return "Start Date cannot be after " + InspectionRequiredDateTypeAttribute.ValidationText + ".";
            }
            else if (_fromDate.HasValue && _fromDate.Value > DateTime.Now)
            {
                // This future-date rule applies whether or not a template list is shown, unlike
                // the matching rule for the end date.
                return "Start Date cannot be in the future.";
            }
            else if (!IsTemplateListVisible && _toDate.HasValue && _fromDate.HasValue && (_toDate.Value - _fromDate.Value > new TimeSpan(60, 0, 0, 0)))
            {
                // Warns only when the range is strictly longer than 60 days and no template list
                // is shown; exactly 60 days passes, while the 1st of one month to the 2nd of the
                // month after two months later is flagged.
                return "Inspection Date Range is unusally long. Please ensure this is correct.";
            }

            return null;
        }

        /// <summary>
        /// Validate To Date range
        /// </summary>
        /// <returns></returns>
        private string ValidateToDateRange()
        {
            // Mirrors the start-date rules from the end date's side so both fields show an error
            // for the same inverted range; null means valid.
            if (_fromDate.HasValue && _toDate.HasValue && _toDate.Value.CompareTo(_fromDate.Value) < 0)
            {
                return "End Date cannot be before Start Date.";
            }
            else if (_toDate.HasValue && _nextDueDate.HasValue && _nextDueDate.Value.CompareTo(_toDate.Value) < 0)
            {
                return "End Date cannot be after " + InspectionRequiredDateTypeAttribute.ValidationText + ".";
            }
            else if (!IsTemplateListVisible && _toDate.HasValue && _toDate.Value > DateTime.Now)
            {
                // A future end date is allowed when a template list is shown.
                return "End Date cannot be in the future.";
            }
            else if (!IsTemplateListVisible && _toDate.HasValue && _fromDate.HasValue && (_toDate.Value - _fromDate.Value > new TimeSpan(60, 0, 0, 0)))
            {
                return "Inspection Date Range is unusally long. Please ensure this is correct.";
            }

            return null;
        }

        /// <summary>
        /// Validate Due Date range
        /// </summary>
        /// <returns></returns>
        private string ValidateNextDueDateRange()
        {
            // Due-date rules apply only when the date is mandatory, editable, and an inspection
            // type and required date type are set; otherwise the field is always valid.
            if (IsNextVisitDateMandatory && InspectionType != null && !IsNextVisitDateReadonly && InspectionRequiredDateTypeAttribute != null)
            {
                // A blank due date counts as an error only once a start or end date has been
                // entered, and not when a template list is shown.
                if ((_fromDate.HasValue || _toDate.HasValue) && !_nextDueDate.HasValue && !IsTemplateListVisible)
                {
                    return string.Format("{0} cannot be blank.", InspectionRequiredDateTypeAttribute.ValidationText);
                }
                else if (_fromDate.HasValue && _nextDueDate.HasValue && _nextDueDate.Value.CompareTo(_fromDate.Value) < 0)
                {
                    return InspectionRequiredDateTypeAttribute.ValidationText + " cannot be before Start Date.";
                }
                else if (_toDate.HasValue && _nextDueDate.HasValue && _nextDueDate.Value.CompareTo(_toDate.Value) < 0)
                {
                    return InspectionRequiredDateTypeAttribute.ValidationText + " cannot be before End Date.";
                }
                else if (InspectionType.DefaultInterval.HasValue && InspectionType.DefaultInterval > 0 &&
                        _nextDueDate.HasValue && _toDate.HasValue && _nextDueDate > _toDate.Value.AddMonths((int)InspectionType.DefaultInterval))
                {
                    // The limit is shown in day, abbreviated month and year form.
                    return InspectionRequiredDateTypeAttribute.ValidationText + " cannot be greater than " +
                        string.Format("{0:dd MMM yyyy}", _toDate.Value.AddMonths((int)InspectionType.DefaultInterval)) + ".";
                }
            }

            return null;

        }

        /// <summary>
        /// Set validation for Report Issue Date
        /// </summary>
        /// <returns></returns>
        private string ValidateReportIssueDate()
        {
            // The report issue date may not precede the start or the end; null means valid or not
            // yet entered.
            if (_fromDate.HasValue && _clientReportIssuedDate.HasValue && _clientReportIssuedDate.Value.CompareTo(_fromDate.Value) < 0)
            {
                return "Report issued Date cannot be before Start Date.";
            }
            else if (_toDate.HasValue && _clientReportIssuedDate.HasValue && _clientReportIssuedDate.Value.CompareTo(_toDate.Value) < 0)
            {
                return "Report issued Date cannot be before End Date.";
            }

            return null;
        }

        /// <summary>
        /// Get list of cargo types
        /// </summary>
        /// <returns></returns>
        private async Task GetCargoTypes()
        {
            // A default token cannot be cancelled, so this load always runs to the end.
            CancellationToken token = new CancellationToken();
            AddIsBusy();

            try
            {
                // Requests only the cargo-type attribute from the maintainer service.
                var maintainerAttribut = new List<InspectionMaintainerAttribute>();
                maintainerAttribut.Add(InspectionMaintainerAttribute.CargoType);
                // Any failure leaves CargoTypes at its previous value, since the catch below
                // swallows every exception.
                CargoTypes = await VMService.DataService.MaintainerService.GetInspectionMaintainerAttribute(maintainerAttribut, token);
            }
            catch (Exception)
            {
            }
            finally
            {
                // Always paired with AddIsBusy above so the busy indicator is released even on
                // failure.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Create Validations for the properties
        /// </summary>
        private void CreateValidation()
        {
            // The cargo-type and status rules are registered only if IsOMVVisible is true when
            // this runs; a later change to that flag does not add or remove them.
            if(IsOMVVisible)
            {
                base.AddPropertyValidation(() => CargoType, () =>
                {
                    if (CargoType == null)
                    {
                        return "Cargo type cannot be blank.";
                    }

                    // An empty string marks the property as valid for these rules.
                    return string.Empty;
                });

                base.AddPropertyValidation(() => InspectionStatus, () =>
                {
                    if (InspectionStatus == null)
                    {
                        return "Inspection status cannot be blank.";
                    }

                    return string.Empty;
                });
            }

            // Template visibility is read each time the rule is evaluated, so a hidden template
            // list never blocks saving.
            base.AddPropertyValidation(() => SelectedTemplate, () =>
            {
                if (IsTemplateListVisible && SelectedTemplate == null)
                {
                    return Messages.TemplateNameBlankMessage;
                }

                return string.Empty;
            });

            // Detention status is required only while days detained is enabled.
            base.AddPropertyValidation(() => SelectedDetentionStatus, () => IsDaysDetainedEnabled && SelectedDetentionStatus == null ? string.Format("{0} cannot be blank.", "Detention status") : string.Empty);
        }

        /// <summary>
        /// create/return schedule list on IsOfficeChecked.
        /// </summary>
        private void OnIsOfficeCheckedChange()
        {
            // Office-led inspections use a schedule list instead of an office reviewer.
            if (IsOfficeChecked)
            {
                IsOfficeReviewerVisible = false;

                // The list is created once and reused while the box stays checked; creating it
                // needs a non-null entity.
                if (ScheduleList == null)
                {
                    ScheduleList = new ScheduleDetailsEditableCollection(NavigationContext, _entity.VesselId, _entity.InspectionId);
                }

                // Dates are pushed before Refresh so the schedule is loaded for the current start
                // and end dates.
                ScheduleList.SetInspectionStartAndEndDates(FromDate, ToDate);

                ScheduleList.Refresh();
            }
            else
            {
                // Unchecking disposes the list and drops it so the next check builds a fresh one.
                ScheduleList?.Cleanup();
                ScheduleList = null;
            }
        }

        /// <summary>
        /// Get template list on change of inspection type.
        /// </summary>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        private async Task GetTemplateListOnInspectionType(CancellationToken cancellationToken)
        {
            // Balanced by RemoveIsBusy in finally, so the indicator is released before the
            // template list is processed.
            AddIsBusy();

            InspectionTemplateInputRequest request = new InspectionTemplateInputRequest()
            {
                InspectionTypeId = InspectionType?.InspectiontypeId,
                VesselId = _entity?.VesselId,
                InspectionId = _entity?.InspectionId,
                VesselMappingEnabled = _vesselMappingEnabled
            };

            try
            {
                // With no inspection type id no call is made, and TemplateList keeps whatever it
                // held before.
                if (request != null && !string.IsNullOrWhiteSpace(request.InspectionTypeId))
                {
                    TemplateList = await VMService.DataService.VesselServiceCoreAPI.GetAvailableInspectionTemplateById(request, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
                // Not important
            }
            finally
            {
                RemoveIsBusy();
            }

            if (TemplateList != null && TemplateList.Any())
            {
                // An existing inspection saved without a template keeps the template list hidden,
                // even when templates exist for its type.
                if (_entity != null && !string.IsNullOrWhiteSpace(_entity.InspectionId) && string.IsNullOrWhiteSpace(_entity.TplId))
                {
                    IsTemplateListVisible = false;
                }
                else
                {
                    IsTemplateListVisible = true;
                    if (_entity != null && !string.IsNullOrWhiteSpace(_entity.TplId))
                    {
                        // Restores the entity's saved template through the backing field and
                        // raises the notification by hand, so SelectedTemplate's setter is not run
                        // during loading.
                        _selectedTemplate = _templateList.FirstOrDefault(template => template.TplId == _entity.TplId);
                        RaisePropertyChanged(() => SelectedTemplate);
                        // Once a saved template is shown, the inspection type is locked so the
                        // template and type cannot drift apart.
                        _isInspectionTypeSelectionEnable = false;
                        RaisePropertyChanged(() => IsInspectionTypeSelectionEnable);

                        // Set offce reviewer visibility on change of template
                        if (!IsVesselView && _selectedTemplate != null && _selectedTemplate.IsOfficeApprovalRequired
                            && (IsVesselChecked || IsThirdPartyChecked))
                        {
                            IsOfficeReviewerVisible = true;
                        }

                    }
                }
            }
            else
            {
                // No templates for this type: hide the list, drop the reviewer, and clear any
                // selected template.
                IsTemplateListVisible = false;
                IsOfficeReviewerVisible = false;
                SelectedTemplate = null;
            }

            // If the type was switched to another one that has templates, the user is alerted, and
            // closing the alert restores the previous type.
            if (!_isOldInspType && TemplateList != null && TemplateList.Any() && _previousInspectiontype != null && InspectionType != null && _previousInspectiontype.InspectiontypeId != InspectionType.InspectiontypeId)
            {
                DialogParameters parameters = new DialogParameters()
                {
                    Content = string.Format(Messages.InspTemplateNotEmpty, InspectionType.InspectionType),                    
                    OkButtonContent = "OK",
                    Closed = value =>
                    {
                        InspectionType = _previousInspectiontype;
                    }
                };
                VMService.DialogService.Alert(parameters);
            }

            // End date stays mandatory only if it already was and no template list is shown; once
            // cleared here it is not set back to true by this method.
            IsEndDateMandatory = !IsTemplateListVisible && IsEndDateMandatory;
        }

        /// <summary>
        /// set IsOfficeReviewerVisible property as false when inspection done by vessel staff or third party.
        /// </summary>
        private void OnShipStaffOrThirdPartyChecked()
        {
            // Re-evaluates reviewer visibility whenever the inspecting party changes, using the
            // same conditions as template loading plus a visible template list.
            if (!IsVesselView && IsTemplateListVisible
                && SelectedTemplate != null && SelectedTemplate.IsOfficeApprovalRequired && (IsVesselChecked || IsThirdPartyChecked))
            {
                IsOfficeReviewerVisible = true;                
            }
            else
            {
                IsOfficeReviewerVisible = false;                
            }
            // An inspection by vessel staff has no external company, so any selected company is
            // cleared.
            if (IsVesselChecked && SelectedCompany != null)
            {
                SelectedCompany = null;
            }
        }

        /// <summary>
        /// get question answer details.
        /// </summary>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private async Task GetQuestionAnswerDetails (CancellationToken cancelToken)
        {
            // Questions are loaded only for types with mapped questions or for an existing
            // inspection; otherwise any current list is disposed and removed.
            if (_entity != null && InspectionType != null && (InspectionType.HasMappedQuestions || !string.IsNullOrWhiteSpace(_entity.InspectionId)))
            {
                List<MarineQuestionAnswerDetailResponse> result = null;

                // VrpId carries the inspection type id and VstId the inspection id in the question
                // request.
                InspectionQuestionAnswerDetailRequest request = new InspectionQuestionAnswerDetailRequest()
                {
                    VesselId = _entity.VesselId,
                    VrpId = InspectionType?.InspectiontypeId,
                    VstId = _entity.InspectionId
                };

                AddIsBusy();

                try
                {
                    // Without a type id no call is made and result stays null, which leads to an
                    // empty list below.
                    if (request != null && !string.IsNullOrWhiteSpace(request.VrpId))
                    {
                        result = await VMService.DataService.VesselServiceCoreAPI.GetInspectionQuestionAnswerDetails(request, cancelToken);
                    }
                }
                catch (OperationCanceledException)
                {
                    // Not important
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (result != null && result.Any())
                {
                    // The counter is captured by the projection, so the first question gets Index
                    // 1, the second 2, and so on.
                    int count = 0;
                    QuestionsList = new SpecialisedObservableCollection<MarineQuestionAnswerDetailResponseViewModel>(NavigationContext, result.Select(question => new MarineQuestionAnswerDetailResponseViewModel(NavigationContext, question, _entity.VesselId, InspectionType?.InspectionType, false)
                    {
                        Index = ++count
                    }));

                    QuestionsList.ToList().ForEach(x =>
                    {
                        // Each question gets its own radio-button group name, and its changes are
                        // forwarded through Question_PropertyChanged.
                        x.SetRadioButtonGroupName();
                        x.PropertyChanged += Question_PropertyChanged;
                    });

                    // Drives whether at least one answer must be given before saving.
                    IsAnyQuestionMandatory = QuestionsList.Any(x => x.IsRequired);
                }
                else
                {
                    // An empty collection rather than null, so the list exists but is reported as
                    // not visible below.
                    QuestionsList = new SpecialisedObservableCollection<MarineQuestionAnswerDetailResponseViewModel>(NavigationContext);
                }
            }
            else
            {
                if (QuestionsList != null)
                {
                    QuestionsList.Cleanup();
                    QuestionsList = null;
                }
            }

            // Visibility is set through the backing field and notified explicitly; both the null
            // and the empty case hide the list.
            _isQuestionListVisible = QuestionsList != null && QuestionsList.Any();
            RaisePropertyChanged(() => IsQuestionListVisible);
        }

        /// <summary>
        /// events to execute when any question changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Question_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any change to any question is reported outward as an unsaved edit.
            ExternalChanges?.Invoke();
        }

        /// <summary>
        /// Get vessel details.
        /// </summary>
        /// <param name="vesselId"></param>
        /// <returns></returns>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            AddIsBusy();
            // Uses the view model's current token, so a cancellation started elsewhere in the view
            // model ends this load quietly.
            CancellationToken token = base.GetCurrentCancellationToken();

            try
            {
                // A blank vessel id skips the call and leaves _vesselDetail at its previous value,
                // which is still checked below.
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    _vesselDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
                // Not important
            }
            finally
            {
                RemoveIsBusy();
            }

            if (_vesselDetail != null)
            {
                // Because && binds tighter than ||, the alert shows when both management dates are
                // missing or when management has already ended.
                if (_vesselDetail.MangagementEnd is null && _vesselDetail.MangagementStart is null || (_vesselDetail.MangagementEnd != null && _vesselDetail.MangagementEnd < DateTime.Now))
                {
                    DialogParameters parameters = new DialogParameters()
                    {
                        Content = "To add Inspection report, vessel management should be full management or technical management, and in active state.",
                        OkButtonContent = "OK",
                        Closed = value =>
                        {
                            // Clears the vessel only when the alert closes with a true result.
                            if (value.HasValue && value.Value)
                            {
                                ClearVesselSelectionAndData();
                            }
                        }
                    };
                    VMService.DialogService.Alert(parameters);
                }
                else
                {
                    // A vessel change rebuilds the schedule list for office inspections or the
                    // reviewer list otherwise, each disposed first and created only when an entity
                    // exists.
                    if (IsOfficeChecked)
                    {
                        if (ScheduleList != null)
                        {
                            ScheduleList.Cleanup();
                            ScheduleList = null;
                        }
                        if (_entity != null)
                        {
                            ScheduleList = new ScheduleDetailsEditableCollection(NavigationContext, vesselId, _entity.InspectionId);
                            // Dates are set before Refresh so the new schedule loads for the
                            // current range.
                            ScheduleList.SetInspectionStartAndEndDates(FromDate, ToDate);
                            ScheduleList.Refresh();
                        }
                    }
                    else
                    {
                        if (OfficeReviewerList != null)
                        {
                            OfficeReviewerList.Cleanup();
                            OfficeReviewerList = null;
                        }
                        if (_entity != null)
                        {
                            OfficeReviewerList = new OfficeReviewerEditableCollectionViewModel(NavigationContext, _entity.InspectionId);
                            OfficeReviewerList.Refresh();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clear vessel control
        /// </summary>
        private void ClearVesselSelectionAndData()
        {
            // The entity is cleared before the selected item so the lookup no longer holds the
            // vessel data.
            if (VesselLookupControl != null && VesselLookupControl.SelectedItem != null && VesselLookupControl.SelectedItem.Entity != null)
            {
                VesselLookupControl.SelectedItem.Entity = null;
                VesselLookupControl.SelectedItem = null;
            }

            // Only the list belonging to the current mode is disposed; the other one is left as it
            // is.
            if (IsOfficeChecked)
            {
                if (ScheduleList != null)
                {
                    ScheduleList.Cleanup();
                    ScheduleList = null;
                }
            }
            else
            {
                if (OfficeReviewerList != null)
                {
                    OfficeReviewerList.Cleanup();
                    OfficeReviewerList = null;
                }
            }
        }

        /// <summary>
        /// Copies the chosen crew member's ids, name and rank into the inspector fields, or clears
        /// them when nothing is selected.
        /// </summary>
        private void SelectedCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrew)
        {
            if (selectedCrew != null && selectedCrew.Entity != null && _entity != null)
            {
                _entity.CrwIdInspector = selectedCrew.Entity.CrewId;
                _entity.CrwIdTpInspector = selectedCrew.Entity.CrewTempId;
                // The department is matched by the crew member's department id; no match sets it
                // to null, while a missing department list keeps the current value.
                Department = DepartmentList != null ? DepartmentList.Where(x => x.Identifier == selectedCrew.Entity.DepId).FirstOrDefault() : Department;

                InspectorSurname = selectedCrew.Entity.LastName;
                InspectorForename = selectedCrew.Entity.FirstName;
                InspectorTitle = selectedCrew.Entity.RankShortCode;
            }
            else
            {
                // A null selection, empty entity or missing entity all go through ClearCrew, which
                // does nothing without an entity.
                ClearCrew();
            }
            // Reported on every call, including after ClearCrew has already reported its own
            // change.
            ExternalChanges?.Invoke();
        }

        /// <summary>
        /// Resets the crew lookup and every inspector field, but only when there is an entity to
        /// clear.
        /// </summary>
        private void ClearCrew()
        {
            if (_entity != null)
            {
                if (CrewLookup != null)
                {
                    CrewLookup.SelectedItem = null;
                }

                _entity.CrwIdInspector = null;
                _entity.CrwIdTpInspector = null;
                InspectorSurname = null;
                InspectorForename = null;
                InspectorTitle = null;
                ExternalChanges?.Invoke();
            }

        }

        /// <summary>
        /// Get current user details for vessel or company
        /// </summary>
        /// <returns></returns>
        private async Task GetUserDetails()
        {
            try
            {
                // Stores the session's current user; only cancellation is caught, so other
                // failures reach the caller.
                _currentUser = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
                // Not important
            }
        }
    }
}
