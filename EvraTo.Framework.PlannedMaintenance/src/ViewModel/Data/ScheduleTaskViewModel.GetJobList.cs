/*
 * Loads the schedule task's condition-based-monitoring image, attachment list and jobs-to-trigger
 * list from data services, and builds the property validators for the task's interval and CBM
 * settings. Each load is guarded by its own flag (_isInitialImageLoad, _isLoaded,
 * _isJobListLoaded), so it runs once per instance, and the flag is set even after a cancelled or
 * empty fetch. Every service call is wrapped in AddIsBusy and RemoveIsBusy, with the removal in a
 * finally block so the busy count stays balanced. Messenger handlers registered under the PtrId
 * token swap the component image and its file path. CreateValidations reads _isAnOilJob, which is
 * set in CheckScheduleTaskType, so that call must come first for the fluid analysis validators to
 * be added.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using JobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public partial class ScheduleTaskViewModel : BaseEntityWrapper<ScheduleTask>
    {
        /// <summary>
        /// Method to get CBM image.
        /// </summary>
        /// <returns></returns>
        public async Task GetCbmImage()
        {
            // Only the first call queries and downloads. Later calls skip straight to the property
            // and command notifications, so the view re-reads whatever image is now held,
            // including one set through the messenger.
            if (_isInitialImageLoad)
            {
                // With no PstId there is no source to look up. The flag is still cleared below, so
                // a later call will not try again once PstId is set.
                if (!string.IsNullOrWhiteSpace(PstId))
                {
                    // The same token is used for both the document lookup and the image download
                    // below.
                    CancellationToken cancelToken = GetCurrentCancellationToken();

                    // The matching RemoveIsBusy sits in the finally block. A cancellation is
                    // swallowed, while any other exception still propagates after the busy count
                    // is restored.
                    AddIsBusy();

                    try
                    {
                        // Looks up the documents attached to this schedule task (PstId) under the
                        // planned maintenance schedule sub-module.
                        var documents = await VMService.DataService.SSMarineDocumentAPI.GetDocumentDetails(new DocumentDetailRequest()
                        {
                            SourceId = PstId,
                            SsmId = EnumsHelper.GetKeyValue(SubModule.PlannedMaintenanceSchedule)
                        }, cancelToken);

                        // Only the first returned document is treated as the component image. If
                        // nothing comes back or the call is cancelled, PreviousComponentImage
                        // keeps whatever value it already had.
                        if (documents != null && documents.Any())
                            PreviousComponentImage = documents.FirstOrDefault();
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    if (PreviousComponentImage != null)
                    {
                        //Getting image file
                        PreviousImageId = PreviousComponentImage.DatId;
                        // EttId is also the identifier for the cloud download request built below.
                        PreviousImageEttId = PreviousComponentImage.EttId;
                        _componentImageName = PreviousComponentImage.Title;

                        var request = new CloudDocumentDownloadRequest();
                        request.Identifier = PreviousComponentImage.EttId;
                        request.DocumentCategory = DocumentCategory.MaintenanceChecklist;
                        // Picks the file type whose key value equals the extension of
                        // CloudFileName. Path.GetExtension returns the extension with its leading
                        // period, for example ".png". If no type matches, FirstOrDefault yields
                        // the enum's default value.
                        request.DocumentFileType = EnumsHelper.GetValues<DocumentFileType>().Where(x => EnumsHelper.GetKeyValue(x) == Path.GetExtension(PreviousComponentImage.CloudFileName)).FirstOrDefault();

                        AddIsBusy();

                        try
                        {
                            // Assigns the backing field, so no change notification fires here. The
                            // single notification comes after the flag is cleared.
                            _componentImageSource = await VMService.DataService.DocumentService.GetCloudImageEntityDocument(request, cancelToken);
                        }
                        catch (OperationCanceledException) { }
                        finally
                        {
                            RemoveIsBusy();
                        }
                    }
                }

                // Cleared even when the lookup failed, was cancelled or found nothing, so a failed
                // first load is not retried.
                _isInitialImageLoad = false;
            }

            RaisePropertyChanged(() => ComponentImageSource);

            // Command states can depend on whether an image is present, so they are re-evaluated
            // after every call.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Creates the conditional job list on first use and copies the entity's CBM conditional
        /// trigger jobs into it only while the list is still empty.
        /// </summary>
        public void SetConditionalTriggers(SpecialisedObservableCollection<CBMTaskConditionViewModel> cBMStandardList)
        {
            if (ConditionJobList == null)
                ConditionJobList = new ConditionalJobAddEditViewModel(NavigationContext);

            // The handler is attached only while the delegate is null. Repeated calls therefore do
            // not stack subscriptions, but it is also skipped if another handler is already
            // attached.
            if (ConditionJobList.ConditionalValuesChanged == null)
                ConditionJobList.ConditionalValuesChanged += MakeScheduletaskDirty;

            // The entity's triggers are copied only into an empty list, so repeated calls never
            // reload over the user's edits. JobList is passed as GetJobList has left it at this
            // point.
            if (Entity != null && Entity.CBMConditionalTriggerJob!=null && 
                Entity.CBMConditionalTriggerJob.Any() && !ConditionJobList.Any())
            {
                ConditionJobList.SetData(Entity.CBMConditionalTriggerJob,JobList, cBMStandardList);
            }
        }

        /// <summary>
        /// Refersh call out to get document details.
        /// </summary>
        public void Refresh()
        {
            // Configures the attachment collection for the task's CBM type and refreshes it once
            // per instance. Vibration analysis tasks also get their standard details set.
            if (!_isLoaded)
            {
                // The collection and its completion handler are created together, so the handler
                // is subscribed once, at creation time.
                if (Items == null)
                {
                    Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters());   
                    Items.OnRefreshComplete += RaiseRefreshComplete;
                }

                if (Items != null && Items.Parameters != null)
                {
                    Items.Parameters.VesselId = _vesselId;
                    Items.Parameters.SourceId = PstId;

                    // Parameter analysis tasks accept up to 3 image uploads (jpg, jpeg, png, gif)
                    // as maintenance checklist documents of the planned maintenance schedule.
                    if (_cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.ParameterAnalysis))
                    {

                        Items.Parameters.FileFilter = "All supported graphics|*.jpg;*.jpeg;*.png;*.gif|JPEG (*.jpg;*.jpeg)|*.jpg;*.jpeg|Portable Network Graphic (*.png)|*.png";
                        Items.Parameters.MaxUploadFileCount = 3;
                        Items.Parameters.DocumentSubModule = SubModule.PlannedMaintenanceSchedule;
                        Items.Parameters.Category = DocumentCategory.MaintenanceChecklist;
                        Items.Parameters.EtxId = "GLAS00000085";
                    }
                    else if (_cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.VibrationAnalysis))
                    {
                        // Vibration analysis allows no upload: no file filter and a maximum count
                        // of zero, with report documents read under the component manager. Any
                        // other CBM type keeps the parameters' existing values.
                        Items.Parameters.FileFilter = null;
                        Items.Parameters.MaxUploadFileCount = 0;
                        Items.Parameters.DocumentSubModule = SubModule.ComponentManager;
                        Items.Parameters.Category = DocumentCategory.JobParameterAnalysisReport;
                        Items.Parameters.EtxId = "GLAS00000093";
                    }
                }

                // Runs after the parameters are filled in, so the refresh uses the vessel, source
                // and category set above.
                Items.Refresh();

                _isLoaded = true;

                // Runs after the attachment refresh has been started, and only for vibration
                // analysis.
                if (_cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.VibrationAnalysis))
                {
                    SetVibrationDetails();
                }
            }
        }

        /// <summary>
        /// Method to set the details of vibration analysis.
        /// </summary>
        void SetVibrationDetails()
        {
            SetVibrationAnalysisData();

            // A saved task (PstId present) with no PttId shows "User Defined" as its standard.
            // Otherwise PttId is used as is, so a new task without PstId and PttId gets null,
            // which the standard validator reports as blank.
            _selectedStandardId = PttId == null && !string.IsNullOrWhiteSpace(PstId) ? "User Defined" : PttId;

            // The backing field was written directly, so the change notification and the dependent
            // event are raised by hand.
            RaisePropertyChanged(() => SelectedStandardId);

            RaiseSelectedStandardIdChanged();
        }

        /// <summary>
        /// Method to raise refresh complete event.
        /// </summary>
        void RaiseRefreshComplete()
        {            
           // Handles the collection's refresh completion. The null checks keep repeated
           // completions from attaching the same handlers more than once.
           if (Items != null)
            {
                if (Items.OnDocumentCollectionChanged == null)
                    Items.OnDocumentCollectionChanged += RaiseCommandChanges;

                if (Items.OnPropertyValuesChanged == null)
                    Items.OnPropertyValuesChanged += RaiseValuesChanged;
            } 
        }

        /// <summary>
        /// Method to get job list.
        /// </summary>
        /// <returns></returns>
        public async Task GetJobList()
        {
            // Loads the jobs that this task can trigger on the same component, once per instance.
            // JobList is created on first use so bindings always have a collection.
            if (!_isJobListLoaded)
            {
                if (JobList == null)
                    JobList = new SpecialisedObservableCollection<JobsToTriggerViewModel>();

                List<JobsToTrigger> result = null;

                // Without a component id (PtrId) nothing is fetched and the list is left
                // untouched, but the loaded flag is still set below.
                if (!string.IsNullOrWhiteSpace(PtrId))
                {
                    AddIsBusy();

                    try
                    {
                        // The request is keyed by the component (PtrId) and the current job
                        // (PstId).
                        result = await VMService.DataService.VesselServiceCoreAPI.GetScheduleTaskByComponent(new GetScheduleTaskByComponentRequest()
                        {
                            ComponentId = PtrId,
                            JobId = PstId
                        }, GetCurrentCancellationToken());
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // The list is cleared even when the call was cancelled. A cancelled load
                    // therefore leaves an empty list, and the flag below prevents a reload.
                    JobList.Cleanup();

                    if (result != null)
                    {
                        // Each returned JobsToTrigger is wrapped in its own view model sharing
                        // this navigation context.
                        JobList.AddRange(result.Select(x => new JobsToTriggerViewModel(x, NavigationContext)));
                    }
                }

                _isJobListLoaded = true;
            }
        }

        /// <summary>
        /// method to show third party list.
        /// </summary>
        void ShowThirdPartyList()
        {
            // The staff and third-party lists are mutually exclusive: showing one always hides the
            // other.
            IsStaffListVisible = false;
            IsThirdPartyListVisible = true;
        }

        /// <summary>
        /// Method to show staff list.
        /// </summary>
        void ShowStaffList()
        {
            IsStaffListVisible = true;
            IsThirdPartyListVisible = false;
        }

        /// <summary>
        /// Method to add third party details.
        /// </summary>
        void AddThirdPartyDetails()
        {
            // This task's ID is passed as the parent of the third party record to be added.
            var navigationParameter = new PMSNavigationParameter
            {
                ParentId = ID
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddThirdParty(NavigationContext, navigationParameter);
        }

        #region Register messenger

        /// <summary>
        /// Method to register the messenger.
        /// </summary>
        void RegisterMessengers()
        {
            // All three registrations use PtrId as the messenger token, so only messages sent with
            // that same token reach this instance. PtrId must be set before this call, and a later
            // change to it does not re-register.
            Messenger.Default.Register<string>(this, PtrId, SetImageLocation);
            Messenger.Default.Register<ImageSource>(this, PtrId, SetImage);
            Messenger.Default.Register<SpecialisedObservableCollection<CBMTaskConditionViewModel>>(this, PtrId, SetEditedStandards);
        }

        /// <summary>
        /// Method to set image location.
        /// </summary>
        /// <param name="filePath"></param>
        void SetImageLocation(string filePath)
        {
            // When a path is already held, the displayed image is cleared and the old file at that
            // path is deleted if it still exists. The incoming filePath itself is not checked, so
            // a blank value simply replaces the path.
            if (!string.IsNullOrWhiteSpace(ImagePath))
            {
                ComponentImageSource = null;

                if (File.Exists(ImagePath))
                    File.Delete(ImagePath);
            }    

            ImagePath = filePath;
        }

        /// <summary>
        /// Method to set the image.
        /// </summary>
        /// <param name="image"></param>
        void SetImage(ImageSource image)
        {
            // Goes through the property, so the view is notified. Commands are re-evaluated
            // because their states can depend on the image being present.
            ComponentImageSource = image;

            RaiseCommandChanges();
        }

        /// <summary>
        /// Method to set the schedule task to dirty
        /// </summary>
        void MakeScheduletaskDirty()
        {
            // Marks the task dirty, then notifies the ValuesChanged listeners, the same path the
            // document collection's value changes use.
            AddIsDirty();

            RaiseValuesChanged();
        }

        /// <summary>
        /// Method to raise values changed action.
        /// </summary>
        void RaiseValuesChanged()
        {
            // The delegate is null when nobody has subscribed, so it is invoked only when set.
            if (ValuesChanged != null)
                ValuesChanged();
        }

        #endregion Register messenger

        /// <summary>
        /// Method to check the task type assigned to a schedule.
        /// </summary>
        void CheckScheduleTaskType()
        {
            // Any non-blank CBM id counts as a CBM task. Only the lube oil and fuel oil fluid analysis
            // ids count as oil jobs.
            _isCbmTask = !string.IsNullOrWhiteSpace(_cbmTaskId);

            //Condition to determine that the schedule is a CBM task for oil analysis
            _isAnOilJob = _cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisLubeOil) || _cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisFuelOil);
        }

        /// <summary>
        /// Registers one validator per property. Each returns an empty string when the value is
        /// valid, otherwise the message to show. The lambdas read flags such as IsCalendarBased at
        /// validation time, but which CBM and fluid validators exist is decided once here from
        /// _cbmTaskId and _isAnOilJob.
        /// </summary>
        void CreateValidations()
        {
            AddPropertyValidation(() => ResponsibleDepartmentId, () =>
            {
                if (string.IsNullOrWhiteSpace(ResponsibleDepartmentId))
                {
                    return "Responsible department cannot be blank.";
                }

                return string.Empty;
            });

            AddPropertyValidation(() => ResponsibleRank, () =>
            {
                if (string.IsNullOrWhiteSpace(ResponsibleRank))
                {
                    return "Responsibility cannot be blank.";
                }

                return string.Empty;
            });

            AddPropertyValidation(() => LastCompletedDate,() => {

                // Triggered jobs may have no completion date; every other job needs one.
                if (!IsTriggeredJob && !LastCompletedDate.HasValue)
                {
                    return "Completion date cannot be blank.";
                }

                return string.Empty;

            });

            AddPropertyValidation(() => ApproverRankId, () =>
            {
                if (IsApproverRequired && string.IsNullOrWhiteSpace(ApproverRankId))
                {
                    return "Approver cannot be blank.";
                }

                return string.Empty;
            });

            #region Overriding condition based monitoring standard validations to the base

            // The task-type test is made both at registration and inside the lambda, so the
            // standard is required only for vibration analysis tasks.
            if (_cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.VibrationAnalysis))
            {
                AddPropertyValidation(() => SelectedStandardId, () =>
                {
                    if (_cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.VibrationAnalysis) && string.IsNullOrWhiteSpace(SelectedStandardId))
                    {
                        return "Standard cannot be blank.";
                    }

                    return string.Empty;
                });
            }

            #endregion Overriding condition based monitoring standard validations to the base

            //validations for smart analysis
            if (_cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.SmartAnalysisReport))
            {
                // Smart analysis report tasks get the parameter analysis validators in addition to
                // the common ones.
                CreateParameterAnalysisValidations();
            }

            //validations for fluid analysis
            if (_isAnOilJob)
            {
                CreateFluidAnalysisValidations();
            }

            // Events, revolutions and running hours are checked only while their field is visible.
            // Zero is accepted here; only negative values are rejected.
            AddPropertyValidation(() => LastEvent, () =>
            {
                if (IsEventsVisible)
                {
                    if (!LastEvent.HasValue)
                    {
                        return "Events cannot be blank.";
                    }

                    if (LastEvent < 0)
                    {
                        return "Event cannot be less than zero.";
                    }
                }

                return string.Empty;
            });

            AddPropertyValidation(() => LastRevolution, () =>
            {
                if (IsRevolutionVisible)
                {
                    if (!LastRevolution.HasValue)
                    {
                        return "Revolutions cannot be blank.";
                    }

                    if (LastRevolution < 0)
                    {
                        return "Revolutions cannot be less than zero.";
                    }
                }

                return string.Empty;
            });

            AddPropertyValidation(() => LastRunningHours, () =>
            {
                if (IsRunningHoursVisible)
                {
                    if (!LastRunningHours.HasValue)
                    {
                        return "Hours cannot be blank.";
                    }

                    if (LastRunningHours < 0)
                    {
                        return "Running hours cannot be less than zero.";
                    }
                }

                return string.Empty;
            });

            AddPropertyValidation(() => Calendar, () =>
            {
                // Calendar applies to calendar-based and calendar-versus-single-counter jobs. For
                // example, Calendar 0 fails the zero check, while 300 with months selected passes
                // it and then fails the 240 month maximum.
                if (IsCalendarBased|| IsCalendarVsSingleCounter)
                {
                    if (!Calendar.HasValue)
                    {
                        return "Calendar cannot be blank.";
                    }

                    // Zero and negative values are rejected before the maximum check.
                    if (Calendar<=0)
                    {
                        return "Calendar value should be greater than zero.";
                    }

                    return GetMaxValidationForCalendar();
                }

                return string.Empty;
            });

            AddPropertyValidation(() => Counter, () =>
            {
                // Counter follows the same order as Calendar: required, then above zero, then a
                // maximum that depends on the selected counter type.
                if (IsCounterBased||IsCalendarVsSingleCounter)
                {
                    if (!Counter.HasValue)
                    {
                        return "Counters cannot be blank.";
                    }

                    if (Counter<=0)
                    {
                        return "Counter value should be greater than zero.";
                    }

                    return GetMaxEventsValidation();
                }

                return string.Empty;
            });

            AddPropertyValidation(() => SelectedCalendar, () =>
            {
                // Calendar range jobs also need a calendar type, because the range maxima depend
                // on it.
                if ((IsCalendarBased || IsCalendarVsSingleCounter ||IsCalendarRange) && SelectedCalendar == null)
                {
                    return "Calendar type cannot be blank.";
                }

                return string.Empty;
            });

            AddPropertyValidation(() => SelectedCounter, () =>
            {
                if ((IsCounterBased || IsCalendarVsSingleCounter) && SelectedCounter == null)
                {
                    return "Counter type cannot be blank.";
                }

                return string.Empty;
            });

            AddPropertyValidation(() => RunningHoursValue, () =>
            {
                // The individual counter values of a multiple-counter job are optional: each is
                // checked only once a value has been entered.
                if (IsMultipleCounter && RunningHoursValue.HasValue)
                {
                    return RunningHoursValueValidation();
                }

                return string.Empty;
            });

            AddPropertyValidation(() => RevolutionValue, () =>
            {
                if (IsMultipleCounter && RevolutionValue.HasValue)
                {
                    return RevolutionValueValidation();
                }

                return string.Empty;
            });

            AddPropertyValidation(() => EventsValue, () =>
            {
                if (IsMultipleCounter && EventsValue.HasValue)
                {
                    return EventsValueValidation();
                }

                return string.Empty;
            });

            AddPropertyValidation(() => DescriptionOfEvent, () =>
            {
                if (IsDecriptionOfEventVisible && string.IsNullOrWhiteSpace(DescriptionOfEvent))
                {
                    return "Description of event cannot be blank.";
                }

                return string.Empty;
            });

            // The running-hours range is validated only for running-hours range jobs. The helpers
            // assume that mode and do not check it themselves.
            AddPropertyValidation(() => RunningHoursFromValue, () =>
            {
                if (IsRunningHoursRange)
                {
                    return RunningHoursFromValidation();
                }

                return string.Empty;
            });

            AddPropertyValidation(() => RunningHoursToValue, () =>
            {
                if (IsRunningHoursRange)
                {
                    return RunningHoursToValidaton();
                }

                return string.Empty;
            });

            // Unlike the running-hours range, these helpers check IsCalendarRange themselves, so
            // the lambdas need no condition.
            AddPropertyValidation(() => CalendarFromValue, () =>
            {
                return CalendarFromValidation();
            });

            AddPropertyValidation(()=> CalendarToValue, () => {
                return CalendarToValidaton();
            });
        }

        /// <summary>
        /// Checks, in order: the value is present, above zero, greater than the from value, and
        /// within the maximum for the selected calendar type. For example, from 5 and to 3 give
        /// errors on both fields, since the from check uses the same comparison.
        /// </summary>
        private string CalendarToValidaton()
        {
            if (IsCalendarRange)
            {
                if (!CalendarToValue.HasValue)
                {
                    return "Calendar to cannot be blank.";
                }

                if (CalendarToValue <= 0)
                {
                    return "Calendar to value should be greater than zero.";
                }

                // If either value is null, the lifted comparison is already false, so the order
                // check only applies when both values are set.
                if (CalendarFromValue >= CalendarToValue && CalendarFromValue.HasValue && CalendarToValue.HasValue)
                {
                    return "Calendar to value should be greater than Calendar from value.";
                }

                // Only months (at most 240) and weeks (at most 6) have an upper limit here. Other
                // calendar types are bounded only by the from and to order.
                if (SelectedCalendar != null)
                {
                    if (SelectedCalendar.Identifier == EnumsHelper.GetKeyValue(JobIntervalType.Months) && CalendarToValue > 240)
                    {
                        return string.Format("Months should be between 1 to {0}.", 240);
                    }

                    if (SelectedCalendar.Identifier == EnumsHelper.GetKeyValue(JobIntervalType.Weeks) && CalendarToValue > 6)
                    {
                        return "Weeks should be between 1 to 6.";
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Mirrors the to-value checks for the from value, with the order message phrased from this
        /// side.
        /// </summary>
        private string CalendarFromValidation()
        {
            if (IsCalendarRange)
            {
                if (!CalendarFromValue.HasValue)
                {
                    return "Calendar from cannot be blank.";
                }

                if (CalendarFromValue <= 0)
                {
                    return "Calendar from value should be greater than zero.";
                }

                if(CalendarFromValue>= CalendarToValue && CalendarFromValue.HasValue && CalendarToValue.HasValue)
                {
                    return "Calendar from value should be less than Calendar to value.";
                }

                if (SelectedCalendar!=null)
                {
                    if (SelectedCalendar.Identifier==EnumsHelper.GetKeyValue(JobIntervalType.Months) &&CalendarFromValue>240)
                    {
                        return string.Format("Months should be between 1 to {0}.",240);
                    }

                    if (SelectedCalendar.Identifier==EnumsHelper.GetKeyValue(JobIntervalType.Weeks) && CalendarFromValue > 6)
                    {
                        return "Weeks should be between 1 to 6.";
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Accepts 1 to 99,999 hours. A null value passes, though the caller only invokes this when
        /// a value exists.
        /// </summary>
        string RunningHoursValueValidation()
        {
            if (RunningHoursValue!= null && RunningHoursValue.Value<=0)
            {
                return "Hours should be greater than zero.";
            }

            if (RunningHoursValue!=null && RunningHoursValue.Value>99999)
            {
                return "Hours should be between 1 to 99,999.";
            }

            return string.Empty;
        }

        /// <summary>
        /// Accepts 1 to 999,999,999 revolutions.
        /// </summary>
        string RevolutionValueValidation()
        {
            if (RevolutionValue != null && RevolutionValue.Value <= 0)
            {
                return "Revolution should be greater than zero.";
            }

            if (RevolutionValue != null && RevolutionValue.Value > 999999999)
            {
                return "Revolution should be between 1 to 999,999,999.";
            }

            return string.Empty;
        }

        /// <summary>
        /// Accepts 1 to 9,999 events.
        /// </summary>
        string EventsValueValidation()
        {
            if (EventsValue != null && EventsValue.Value <= 0)
            {
                return "Event should be greater than zero.";
            }

            if (EventsValue != null && EventsValue.Value > 9999)
            {
                return "Events should be between 1 to 9,999.";
            }

            return string.Empty;
        }

        /// <summary>
        /// Applies only the maximum for the selected counter type; the lower bound has already been
        /// checked by the Counter validator. With no counter type selected, nothing is reported.
        /// </summary>
        string GetMaxEventsValidation()
        {
            if (SelectedCounter != null)
            {
                if (SelectedCounter.Identifier == EnumsHelper.GetKeyValue(JobIntervalType.NOOfRunningHours) && Counter > 99999)
                {
                    return "Hours should be between 1 to 99,999.";
                }

                if (SelectedCounter.Identifier == EnumsHelper.GetKeyValue(JobIntervalType.NOOfRevolutions) && Counter > 999999999)
                {
                    return "Revolution should be between 1 to 999,999,999.";
                }

                if (SelectedCounter.Identifier == EnumsHelper.GetKeyValue(JobIntervalType.NOOfEvents) && Counter > 9999)
                {
                    return "Events should be between 1 to 9,999.";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Upper limit for a single calendar interval: 240 months or 6 weeks. Other calendar types
        /// have no maximum here.
        /// </summary>
        string GetMaxValidationForCalendar()
        {
            if (SelectedCalendar != null)
            {
                if (SelectedCalendar.Identifier == EnumsHelper.GetKeyValue(JobIntervalType.Months) && Calendar > 240)
                {
                    return string.Format("Months should be between 1 to {0}.", 240);
                }

                if (SelectedCalendar.Identifier == EnumsHelper.GetKeyValue(JobIntervalType.Weeks) && Calendar > 6)
                {
                    return "Weeks should be between 1 to 6.";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// The to value must be at least 2, which leaves room for a from value of at least 1 below
        /// it.
        /// </summary>
        string RunningHoursToValidaton()
        {
            if (!RunningHoursToValue.HasValue)
            {
                return "Running hours to cannot be blank.";
            }

            if (RunningHoursToValue <= 1)
            {
                return "Running hours to should be greater than 1.";
            }

            if (RunningHoursToValue > 99999)
            {
                return "Running hours to should be between 2 to 99,999";
            }

            return string.Empty;
        }

        string RunningHoursFromValidation()
        {
            if (!RunningHoursFromValue.HasValue)
            {
                return "Running hours from cannot be blank.";
            }

            if (RunningHoursFromValue <= 0)
            {
                return "Running hours from should be greater than zero.";
            }

            // The from value must stay below a positive to value. For example, to 10 with from 10
            // gives "between 1 and 9". When the to value is null or not positive, this check is
            // skipped and the to field's own validator reports the problem.
            if (RunningHoursToValue > 0 && RunningHoursFromValue >= RunningHoursToValue)
            {
                return string.Format("Running hours from should be between 1 and {0}.", RunningHoursToValue - 1);
            }

            return string.Empty;
        }
    }
}
