/*
 * Holds the validation rules, first-load setup and background loaders for the schedule-task editor
 * that wraps a ScheduleTask entity. The approver loader and the job-list loader each raise the
 * shared _loadItemsCount once they finish, and RaiseLoadComplete fires OnDataLoadComplete once
 * that count reaches four. SetPreviousState runs the one-time setup guarded by _isInitialLoad. It
 * takes a condition-based path that also configures attachments, the job list and the component
 * image, and a plain path that only sets the date and approvers. SetCBMTaskId and SetConditionList
 * only store values that AddValidations and SetPreviousState read later, so they have to be called
 * first for the CBM-specific rule and the standard reload to take effect.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Media;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GalaSoft.MvvmLight.CommandWpf;
using Microsoft.Win32;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Replication;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Common;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using System.Windows.Controls;
using EvraTo.Contracts.Custom.General;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using System.Runtime.CompilerServices;
using System.Threading;
using EnumsHelper = EvraTo.DataServices.Shared.Enumerations.EnumsHelper;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    public partial class ScheduleTaskViewModel : BaseEntityWrapper<ScheduleTask>
    {
        /// <summary>
        /// Lets the user pick an image, rejects it on extension, empty size or a file name over 30
        /// characters, and otherwise opens the image editor for the component PtrId.
        /// </summary>
        private void AddImage()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Select an image.";
            openFileDialog.Filter = @"JPEG (*.jpg;*.jpeg)|*.jpg;*.jpeg|Portable Network Graphic (*.png)|*.png|All supported graphics (*.jpg;*.jpeg;*.png;*.gif)|*.jpg;*.jpeg;*.png;*.gif";
            bool? result = openFileDialog.ShowDialog();
            // ShowDialog returns a nullable bool, and only an explicit true continues, so
            // cancelling or closing the dialog ends here with no message.
            if (result == true)
            {
                if (openFileDialog.FileName != null)
                {
                    // The extension is lowercased and prefixed with "*" before matching, so
                    // "Engine.PNG" becomes "*.png" and is accepted. A file with no extension
                    // becomes just "*" and gets the invalid-file warning.
                    string[] supportedFiles = { "*.jpg", "*.jpeg", "*.png", "*.gif", "*.bmp" };
                    string fileExtension = Path.GetExtension(openFileDialog.FileName);

                    if (supportedFiles.Any(s => s.Equals(("*" + fileExtension.ToLower()))))
                    {
                        var fi = new FileInfo(openFileDialog.FileName);
                        var fileLength = fi.Length;

                        // An empty file is rejected before the name-length check, so only the size
                        // warning is shown for it.
                        if (fileLength == 0)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, "Logo file size has to be greater than zero byte");
                        }
                        else if (Path.GetFileName(openFileDialog.FileName).Length > 30)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, "Maximum logo file name length (with file extension) allowed is 30 characters.");
                        }
                        else
                        {
                            // The bitmap is built from the file path as a Uri, and the resulting
                            // source is what the image editor receives.
                            ImageSource imageSource = new BitmapImage(new Uri(openFileDialog.FileName));

                            VMService.ModuleNavigationService.PlannedMaintenance.NavigateImageEditorView(NavigationContext, imageSource, PtrId, string.Empty, false);
                        }
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Invalid file selected");
                    }
                }
            }
        }

        /// <summary>
        /// Wires change handlers onto the staff and spare rows. ExternalChanges is assigned, so it
        /// replaces any earlier delegate on a staff row. SelectionChanged uses +=, so each call
        /// adds the spare handler again.
        /// </summary>
        public void ImportDataRaiseAction(bool isAssignActions)
        {
            if (StaffList != null && StaffList.Any())
            {
                foreach (var item in StaffList)
                {
                    item.ExternalChanges = OnManHoursAndCostValueChanged;
                }
            }

            if (RequiredSpareList != null && RequiredSpareList.Any())
            {
                foreach (var item in RequiredSpareList)
                {
                    item.SelectionChanged += OnSpareSelectedChanged;
                }
            }
        }

        /// <summary>
        /// Loads the crew ranks for the responsible department into ApproversList, then counts as
        /// one finished load whether or not a department was set.
        /// </summary>
        private async Task GetApproverList()
        {
            if (!string.IsNullOrWhiteSpace(ResponsibleDepartmentId))
            {
                List<Lookup> approvers = null;
                var cancelToken = GetCurrentCancellationToken();

                // Busy state is added before the call and removed in finally, so it is balanced
                // even when the request is cancelled.
                AddIsBusy();
                try
                {
                    approvers = await VMService.DataService.VesselServiceCoreAPI.GetCrewRanks(this.ResponsibleDepartmentId, cancelToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // The collection is created on first use so that Clear and AddRange always have a
                // target.
                if (this.ApproversList == null)
                {
                    this.ApproversList = new SpecialisedObservableCollection<Lookup>();
                }

                // Clearing before adding makes a reload for a new department replace the earlier
                // ranks rather than append to them.
                this.ApproversList.Clear();

                if (approvers != null && approvers.Any())
                {
                    this.ApproversList.AddRange(approvers);
                }
            }

            // The count rises even for a blank department or a cancelled call, so the four-load
            // completion check is not held back by this loader.
            this._loadItemsCount++;
            this.RaiseLoadComplete();
        }

        private void RaiseSelectionChanged()
        {
        }

        /// <summary>
        /// Registers a rule for each editable property, where an empty string means valid and any
        /// other text is the message shown. Most conditional rules test their visibility flags when
        /// they are evaluated, so hidden fields report nothing. The Standard rule instead depends
        /// on _isCbmTask and _cbmTaskId at the moment of registration.
        /// </summary>
        private void AddValidations()
        {
            this.AddPropertyValidation<string>(() => ResponsibleDepartmentId, () => (string.IsNullOrWhiteSpace(ResponsibleDepartmentId) ? "Responsible department cannot be blank." : string.Empty));
            this.AddPropertyValidation<string>(() => ResponsibleRankId, () => (string.IsNullOrWhiteSpace(ResponsibleRankId) ? "Responsibility cannot be blank." : string.Empty));

            this.AddPropertyValidation<DateTime?>(() => LastCompletedDate, () => (!LastCompletedDate.HasValue ? "Completion date cannot be blank." : string.Empty));

            // An approver is only demanded while IsApproverRequired is true, so an empty
            // ApproverRankId is valid otherwise.
            this.AddPropertyValidation<string>(() => ApproverRankId, () => IsApproverRequired && string.IsNullOrWhiteSpace(ApproverRankId) ? "Approver cannot be blank." : string.Empty);

            if (_isCbmTask)
            {
                if (_cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.Diffusion))
                {
                    this.AddPropertyValidation<string>(() => SelectedStandardId, () => _cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.Diffusion) && string.IsNullOrWhiteSpace(SelectedStandardId) ? "Standard cannot be blank." : string.Empty);
                }
            }

            // The checks run in order: hidden, then blank, then not positive. With IsEventsVisible
            // true and LastEvent 0, the result is "Event should be greater than zero."
            this.AddPropertyValidation<int?>(() => LastEvent, () => (!IsEventsVisible ? string.Empty : !LastEvent.HasValue ? "Events cannot be blank." : LastEvent <= 0 ? "Event should be greater than zero." : string.Empty));
            this.AddPropertyValidation<int?>(() => LastRevolution, () => (!IsRevolutionVisible ? string.Empty : !LastRevolution.HasValue ? "Revolutions cannot be blank." : LastRevolution <= 0 ? "Revolution should be greater than zero." : string.Empty));
            this.AddPropertyValidation<int?>(() => LastRunningHours, () => (!IsRunningHoursVisible ? string.Empty : !LastRunningHours.HasValue ? "Hours cannot be blank." : LastRunningHours <= 0 ? "Hours should be greater than zero." : string.Empty));

            // This rule applies to calendar-based and calendar-versus-single-counter tasks. A
            // missing or zero value fails first, and only a non-zero value reaches the upper-limit
            // check for the selected calendar unit.
            this.AddPropertyValidation<int?>(() => Calendar, () => (!IsCalendarBased && !IsCalendarVsSingleCounter) ? string.Empty : !Calendar.HasValue ? "Calendar cannot be blank." : Calendar == 0 ? "Calendar value should be greater than zero." : GetMaxValidationForCalendar());
            // The counter rule mirrors the calendar one, but its upper limit depends on the
            // selected counter type through GetMaxEventsValidation.
            this.AddPropertyValidation<int?>(() => Counter, () => ((!IsCounterBased) && (!IsCalendarVsSingleCounter)) ? string.Empty : !Counter.HasValue ? "Counters cannot be blank." : Counter == 0 ? "Counter value should be greater than zero." : GetMaxEventsValidation());
            // The hours, revolution and events values are only checked for multiple-counter tasks,
            // and each must be present and non-zero.
            this.AddPropertyValidation<int?>(() => RunningHoursValue, () => !IsMultipleCounter ? string.Empty : !RunningHoursValue.HasValue ? "Hours cannot be blank." : RunningHoursValue == 0 ? "Hours should be greater than zero." : string.Empty);
            this.AddPropertyValidation<int?>(() => RevolutionValue, () => !IsMultipleCounter ? string.Empty : !RevolutionValue.HasValue ? "Revolutions cannot be blank." : RevolutionValue == 0 ? "Revolution should be greater than zero." : string.Empty);
            this.AddPropertyValidation<int?>(() => EventsValue, () => !IsMultipleCounter ? string.Empty : !EventsValue.HasValue ? "Events cannot be blank." : EventsValue == 0 ? "Event should be greater than zero." : string.Empty);

            // The range rules apply only while IsRunningHoursRange is set and delegate the bounds
            // checks to the two helpers below.
            this.AddPropertyValidation<int?>(() => RunningHoursFromValue, () => IsRunningHoursRange ? RunningHoursFromValidation() : string.Empty);
            this.AddPropertyValidation<int?>(() => RunningHoursToValue, () => IsRunningHoursRange ? RunningHoursToValidaton() : string.Empty);
        }

        /// <summary>
        /// Accepts a "to" value from 2 to 99,999. For example, 1 gives the greater-than-1 message
        /// and 100000 gives the range message.
        /// </summary>
        private string RunningHoursToValidaton()
        {
            if (!RunningHoursToValue.HasValue)
            {
                return "Running hours to cannot be blank.";
            }
            else if (RunningHoursToValue <= 1)
            {
                return "Running hours to should be greater than 1.";
            }
            else if (RunningHoursToValue > 99999)
            {
                return "Running hours to should be between 2 to 99,999";
            }
            else
            {
                return string.Empty;
            }
        }


        /// <summary>
        /// Requires a positive "from" value, and when a positive "to" exists, requires "from" to be
        /// strictly lower. From 500 with To 500 fails, while From 500 with To blank passes this
        /// check.
        /// </summary>
        private string RunningHoursFromValidation()
        {
            if (!RunningHoursFromValue.HasValue)
            {
                return "Running hours from cannot be blank.";
            }
            else if (RunningHoursFromValue <= 0)
            {
                return "Running hours from should be greater than zero.";
            }
            else if (RunningHoursToValue.HasValue && RunningHoursToValue > 0 && RunningHoursFromValue >= RunningHoursToValue)
            {
                return "Running hours from should be between 1 and {0}.";
            }
            else
            {
                return string.Empty;
            }
        }


        /// <summary>
        /// Copies the contractor choice into the entity's extra info, creating the extra info first
        /// if it is absent.
        /// </summary>
        void SetExtraInfoValue()
        {
            if (Entity.ExtraInfo == null)
            {
                Entity.ExtraInfo = new ScheduleTaskExtraInfo();
            }

            // NotRequired is tested first, so it wins if both flags are true. If neither flag is
            // set, any existing value is left as it was.
            if (ExternalContractorNotRequired)
            {
                Entity.ExtraInfo.ExternalContractorRequired = false;
            }
            else if (ExternalContractorRequired)
            {
                Entity.ExtraInfo.ExternalContractorRequired = true;
            }
            
        }


        /// <summary>
        /// Applies only the upper bound for the selected counter type, because the caller has
        /// already rejected blank and zero values. For example, with the Events type a Counter of
        /// 10000 returns the events message. A null selection or any other type returns empty.
        /// </summary>
        private string GetMaxEventsValidation()
        {
            if (SelectedCounter != null)
            {
                if (SelectedCounter.Identifier == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours) && Counter > 99999)
                {
                    return "Hours should be between 1 to 99,999.";
                }

                if (SelectedCounter.Identifier == EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution) && Counter > 999999999)
                {
                    return "Revolution should be between 1 to 999,999,999.";
                }

                if (SelectedCounter.Identifier == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events) && Counter > 9999)
                {
                    return "Events should be between 1 to 9,999.";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Caps months at 240 and weeks at 6. Any other calendar unit, or no selection, has no
        /// upper limit here.
        /// </summary>
        public string GetMaxValidationForCalendar()
        {
            if (SelectedCalendar != null)
            {
                if (SelectedCalendar.Identifier == EnumsHelper.GetKeyValue(CalendarIntervalTypes.Month) && Calendar > 240)
                {
                    return string.Format("Months should be between 1 to {0}.", 240);
                }

                if (SelectedCalendar.Identifier == EnumsHelper.GetKeyValue(CalendarIntervalTypes.Week) && Calendar > 6)
                {
                    return "Weeks should be between 1 to 6.";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Stores the condition-monitoring task id. AddValidations and SetPreviousState compare it
        /// with the Diffusion and hull-inspection keys.
        /// </summary>
        public void SetCBMTaskId(string cbmTaskId)
        {
            _cbmTaskId = cbmTaskId;
        }

        /// <summary>
        /// Marks the wrapper dirty through the base class before notifying listeners, so
        /// subscribers see a state that already counts as changed. It is hooked to the attachment
        /// items and the conditional job list.
        /// </summary>
        private void RaiseValuesChanged()
        {
            base.AddConditionalIsDirty();

            if (this.ValuesChanged != null)
            {
                this.ValuesChanged();
            }
        }

        /// <summary>
        /// Fires on any call once at least four loads have been counted. Calls made before that
        /// threshold are silently ignored.
        /// </summary>
        private void RaiseLoadComplete()
        {
            if (_loadItemsCount >= 4 && this.OnDataLoadComplete != null)
            {
                this.OnDataLoadComplete();
            }
        }

        /// <summary>
        /// Performs the one-time setup when the view becomes active. _isInitialLoad is cleared at
        /// the start of that setup, so later calls skip it. On the condition-based path, later
        /// calls still re-raise the approver properties and the load check.
        /// </summary>
        public void SetPreviousState()
        {
            if (_isCbmTask)
            {
                // Standard values are reloaded only during the initial load and only when the job
                // class differs from the last one recorded. The class is then recorded so the
                // reload does not repeat.
                if ((_previousJobClassId != _jobClassId) && _isInitialLoad)
                {
                    GetSelectedStandardValues();
                    _previousJobClassId = _jobClassId;
                }

                if (_isInitialLoad)
                {
                    _isInitialLoad = false;

                    // The completion date falls back to the current time when LastCompleteDate
                    // holds default(DateTime), meaning no date was ever set.
                    if (!this.LastCompleteDate.Equals(default(DateTime)))
                    {
                        _lastCompletedDate = this.LastCompleteDate;
                    }
                    else
                    {
                        _lastCompletedDate = DateTime.Now;
                    }

                    RaisePropertyChanged(() => LastCompletedDate);

                    // The loaders are started without being awaited, so this method continues
                    // while they run. They report completion through the load counter instead.
                    if (!string.IsNullOrWhiteSpace(PstId))
                    {
                        var approverRank = GetApproverList();

                        if (_cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.Diffusion))
                        {
                            var componentImageResult = GetCbmImage();
                        }
                    }

                    // Items is created once and subscribed to RaiseRefreshComplete so that its
                    // change handlers can be attached after the first refresh.
                    if (this.Items == null)
                    {
                        this.Items = new DocumentDetailCollectionViewModel(this.NavigationContext, new AttachmentParameters());
                        this.Items.OnRefreshComplete += RaiseRefreshComplete;
                    }

                    if (this.Items != null && this.Items.Parameters != null)
                    {
                        this.Items.Parameters.VesselId = _vesselId;
                        this.Items.Parameters.SourceId = PstId;

                        // Hull-inspection tasks allow up to three image uploads under the FMA
                        // submodule. Diffusion tasks set no file filter and a maximum upload count
                        // of zero, and use component photos instead.
                        if (_cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.HullAndUpWaterHullInspection))
                        {
                            this.Items.Parameters.FileFilter = "All supported graphics|*.jpg;*.jpeg;*.png;*.gif|JPEG (*.jpg;*.jpeg)|*.jpg;*.jpeg|Portable Network Graphic (*.png)|*.png";
                            this.Items.Parameters.MaxUploadFileCount = 3;
                            this.Items.Parameters.DocumentSubModule = SubModule.FMA;
                            this.Items.Parameters.Category = EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.HullAndUnderWaterHullInspection;
                            this.Items.Parameters.EtxId = "GLAS00000085";
                        }
                        else if (_cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.Diffusion))
                        {
                            this.Items.Parameters.FileFilter = null;
                            this.Items.Parameters.MaxUploadFileCount = 0;
                            this.Items.Parameters.DocumentSubModule = SubModule.LSA_FFA;
                            this.Items.Parameters.Category = EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.ComponentPhotos;
                            this.Items.Parameters.EtxId = "GLAS00000093";
                        }
                    }

                    // The refresh runs after the vessel and source ids are set, so it loads the
                    // documents of this task.
                    Items.Refresh();

                    if (this.JobList == null)
                    {
                        this.JobList = new SpecialisedObservableCollection<JobsToTriggerViewModel>();
                    }

                    // The job list is only fetched when it is empty, so a list that is already
                    // filled is kept.
                    if (!JobList.Any())
                    {
                        var jobListResult = GetJobList();
                    }
                }

                // These notifications make the view re-read the approver and department bindings
                // after setup. Then IsLoaded is set and completion is checked again.
                this.RaisePropertyChanged(() => ApproversList);
                this.RaisePropertyChanged(() => ApproverRankId);
                this.RaisePropertyChanged(() => ResponsibleDepartmentId);

                IsLoaded = true;
                this.RaiseLoadComplete();
            }
            else
            {
                // The plain path sets the completion date and starts the approver load. It
                // configures no attachments, job list or image, and does not itself call
                // RaiseLoadComplete.
                if (_isInitialLoad)
                {
                    _isInitialLoad = false;

                    if (!this.LastCompleteDate.Equals(default(DateTime)))
                    {
                        _lastCompletedDate = this.LastCompleteDate;
                    }
                    else
                    {
                        _lastCompletedDate = DateTime.Now;
                    }

                    RaisePropertyChanged(() => LastCompletedDate);

                    if (!string.IsNullOrWhiteSpace(PstId))
                    {
                        var approverRank = GetApproverList();
                    }
                }
            }
        }

        /// <summary>
        /// Attaches the document handlers only while the events are null, so repeated refreshes do
        /// not stack a second subscription.
        /// </summary>
        private void RaiseRefreshComplete()
        {
            if (this.Items != null)
            {
                if (this.Items.OnDocumentCollectionChanged == null)
                {
                    this.Items.OnDocumentCollectionChanged += this.RaiseCommandChanges;
                }

                if (this.Items.OnPropertyValuesChanged == null)
                {
                    this.Items.OnPropertyValuesChanged += RaiseValuesChanged;
                }
            }
        }

        /// <summary>
        /// Queries the transfer-to-office status only in vessel view. It returns null outside
        /// vessel view or when the request is cancelled.
        /// </summary>
        private async Task<int?> GetVesselAttachmentProfile(CancellationToken token)
        {
            int? status = null;
            if (base.IsVesselView)
            {
                AddIsBusy();
                try
                {
                    status = await VMService.DataService.ReplicationCoreAPI.GetTransferToOfficeStatus(token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            return status;
        }

        /// <summary>
        /// Fetches the jobs of component PtrId for this task, wraps each one in a view model, and
        /// then rebuilds the conditional trigger list from the entity, that job list and
        /// CBMStandardList.
        /// </summary>
        private async Task GetJobList()
        {
            List<JobsToTrigger> result = null;

            if (!string.IsNullOrWhiteSpace(PtrId))
            {
                AddIsBusy();

                try
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetScheduleTaskByComponent(new Common.Model.VesselDetails.GetScheduleTaskByComponentRequest()
                    {
                        ComponentId = this.PtrId,
                        JobId = this.PstId
                    }, GetCurrentCancellationToken());

                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // The old rows are cleaned up before the new ones are added, so a cancelled or
                // empty result leaves an empty list.
                this.JobList.Cleanup();

                if (result != null)
                {
                    this.JobList.AddRange(result.Select(x => new EvraTo.Framework.Common.Module.ViewModelBase.JobsToTriggerViewModel(x, NavigationContext)));
                }
            }

            // The conditional list is rebuilt even when PtrId is blank, in which case it uses
            // whatever JobList already holds.
            if (Entity != null)
            {
                this.ConditionJobList.Clear();
                // Changes to the conditional values are forwarded to RaiseValuesChanged, so they
                // mark the task dirty.
                this.ConditionJobList.ConditionalValuesChanged += RaiseValuesChanged;
                this.ConditionJobList.SetData(this.Entity.CBMConditionalTriggerJob, this.JobList, CBMStandardList);
            }

            // One load is counted whether or not the fetch ran or succeeded.
            _loadItemsCount++;
            this.RaiseLoadComplete();
        }

        /// <summary>
        /// Loads the previous component image once. It takes the first document recorded for PstId,
        /// then downloads its cloud image by EttId.
        /// </summary>
        private async Task GetCbmImage()
        {
            if (_isInitialImageLoad)
            {
                var cancelToken = GetCurrentCancellationToken();

                AddIsBusy();
                try
                {
                    var documents = await VMService.DataService.SSMarineDocumentAPI.GetDocumentDetails(new Contracts.Custom.Document.DocumentDetailRequest()
                    {
                        SourceId = PstId,
                        SsmId = EnumsHelper.GetKeyValue(SubModule.FMA)

                    }, cancelToken);

                    // Only the first document is used when several are returned.
                    if (documents != null && documents.Any())
                    {
                        PreviousComponentImage = documents.FirstOrDefault();
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (PreviousComponentImage != null)
                {
                    PreviousImageId = PreviousComponentImage.DatId;
                    PreviousImageEttId = PreviousComponentImage.EttId;
                    var request = new CloudDocumentDownloadRequest();
                    request.Identifier = PreviousComponentImage.EttId;
                    request.DocumentCategory = EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.HullAndUnderWaterHullInspection;
                    // The file type is the enum value whose key equals the extension of
                    // CloudFileName, including the dot that GetExtension returns. It falls back to
                    // the enum default when nothing matches.
                    request.DocumentFileType = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetValues<DocumentFileType>().Where(x => EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(x) == Path.GetExtension(PreviousComponentImage.CloudFileName)).FirstOrDefault();

                    AddIsBusy();
                    try
                    {
                        this._componentImageSource = await VMService.DataService.DocumentService.GetCloudImageEntityDocument(request, cancelToken);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // The flag is cleared only when a previous image was found, so a later call
                    // queries again if none existed.
                    _isInitialImageLoad = false;
                }
            }

            // The property change is raised even when nothing loaded, so the view always re-reads
            // the current image source.
            this.RaisePropertyChanged(() => ComponentImageSource);
        }

        /// <summary>
        /// Stores the job class that SetPreviousState compares against the previously recorded
        /// class to decide whether to reload standard values.
        /// </summary>
        public void SetConditionList(string jobClassId)
        {
            _jobClassId = jobClassId;
        }
    }
}
