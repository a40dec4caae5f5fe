/*
 * Runs an edit dialog for an existing job safety analysis. Refresh reads a job id and a job detail
 * response from a navigation dictionary and starts an asynchronous load of the stored job. When
 * the load returns, three tabs are built: job details, task breakdown and crew. All three share
 * one JSAJobDetailViewModel and call RaiseCommandChanges so the save command re-checks its state.
 * Save validates, then folds the tab contents back into that shared entity in a fixed order (job,
 * crew, permits, tasks), flagging dropped rows IsDeleted instead of removing them, and sends the
 * entity to the vessel JSA service. Cancel, and an update once sent, both clear dirty flags, clean
 * up the tabs and close the dialog.
 */
using System;
                using System.Collections.Generic;
                using System.Linq;
                using System.Threading;
                using System.Threading.Tasks;
                using GalaSoft.MvvmLight.Command;
                using GalaSoft.MvvmLight.Messaging;
                using Telerik.Windows.Controls;
                using EvraTo.Contracts.Custom.JobSafetyAnalysis;
                using EvraTo.DataServices.Shared.Contracts;
                using EvraTo.DataServices.Shared.Contracts.Common;
                using EvraTo.DataServices.Shared.Contracts.Vessel;
                using EvraTo.DataServices.Shared.Enumerations;
                using EvraTo.DataServices.Shared.Enumerations.Vessel;
                using EvraTo.Framework.Common.Model;
                using EvraTo.Framework.Common.Module.ViewModelBase;
                using EvraTo.Framework.Common.Module.Patterns.Tabs;
                using EvraTo.Framework.Common.Module.ViewModelBase;
                using EvraTo.Framework.Common.ViewModel;
                using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data;
                using EnumsHelper = EvraTo.DataServices.Shared.Enumerations.EnumsHelper;

                namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails
                {
                    /// <summary>
                    /// Dialog for editing the job details, crew and task breakdown of an existing job safety analysis.
                    /// </summary>
                    public class EditSummaryDialogViewModel : BaseNavigationViewModel
                    {
                        #region VARIABLE(S)              
                        /// <summary>
                        /// Identifier of the job being edited; taken from the navigation parameters
                        /// in Refresh and used for the detail lookup.
                        /// </summary>
                        private string _jobId;
                        private string _vesselId;
                        /// <summary>
                        /// Vessel taken from the job detail response's SelectedVessel; handed to
                        /// the task breakdown tab, while only its Identifier goes to the crew tab.
                        /// </summary>
                        private UserMenuItem _vesselDetails;
                        /// <summary>
                        /// Navigation payload passed into the job details tab constructor;
                        /// reloading the job does not replace it.
                        /// </summary>
                        private JsaJobDetailResponseViewModel _jobDetails;
                        private TabCollectionViewModel _items;
                        /// <summary>
                        /// Backing field for the object every tab edits; it is reassigned after
                        /// each successful load and set to null by CleanupDetails.
                        /// </summary>
                        private JSAJobDetailViewModel _sharedObject;
                        private EditJobDetailsTabViewModel _editJob;
                        private EditStaffTabViewModel _editCrew;
                        private EditStaffTaskDetailsTabViewModel _editTask;
                        private RelayCommand _saveCommand;
                        private RelayCommand _cancelCommand;
                        #endregion
                        #region PROPERTY(IES)
                        /// <summary>
                        /// A collection of tab view model instances
                        /// </summary>
                        public TabCollectionViewModel Items
                        {
                            get { return _items; }
                            set { this.Set(() => Items, ref _items, value); }
                        }

                        /// <summary>
                        /// Shared job detail object used by all tabs
                        /// </summary>
                        public JSAJobDetailViewModel SharedObject
                        {
                            get { return _sharedObject; }
                            // GetJobDetails assigns a new instance here just before
                            // InitialiseItems builds the tabs, so every tab receives the loaded
                            // object rather than the empty one made in the constructor.
                            set { this.Set(() => SharedObject, ref _sharedObject, value); }
                        }

                        /// <summary>
                        /// Job Details Tab 
                        /// </summary>
                        public EditJobDetailsTabViewModel EditJob
                        {
                            get { return _editJob; }
                            set { this.Set(() => EditJob, ref _editJob, value); }
                        }
                        /// <summary>
                        /// Crew Tab
                        /// </summary>
                        public EditStaffTabViewModel EditCrew
                        {
                            get { return _editCrew; }
                            set { this.Set(() => EditCrew, ref _editCrew, value); }
                        }

                        /// <summary>
                        /// Task Details Tab
                        /// </summary>
                        public EditStaffTaskDetailsTabViewModel EditTask
                        {
                            get { return _editTask; }
                            set { this.Set(() => EditTask, ref _editTask, value); }
                        }

                        /// <summary>
                        /// Save command, check the for details in <seealso cref="Save" />.
                        /// </summary>
                        public RelayCommand SaveCommand
                        {
                            // Created on first access. RelayCommand asks CanSave again whenever
                            // RaiseCanExecuteChanged is raised, which the tabs trigger through the
                            // callback they are given.
                            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
                        }

                        /// <summary>
                        /// Cancel command, check the for details in <seealso cref="Cancel" />.
                        /// </summary>
                        public RelayCommand CancelCommand
                        {
                            // No CanExecute delegate is supplied, so cancelling is always
                            // possible, even before the job has loaded.
                            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel)); }
                        }
                        #endregion
                        #region CONSTRCUTOR(S)
                        public EditSummaryDialogViewModel() : base("Edit", "Edit", null)
                        {                      
                            // Starts with an empty shared object; GetJobDetails replaces it once
                            // the stored job arrives.
                            SharedObject = new JSAJobDetailViewModel();
                            if (IsInDesignMode)
                            {                  
                                // Tabs are built here only in design mode, using the still unset
                                // job detail, vessel and id fields; at runtime InitialiseItems
                                // builds them after loading, in the same job, task, crew order.
                                Items = new TabCollectionViewModel(NavigationContext, new EditJobDetailsTabViewModel (NavigationContext,  _jobDetails,SharedObject, () => RaiseCommandChanges()),
                                                     new EditStaffTaskDetailsTabViewModel(NavigationContext, _vesselDetails, SharedObject, () => RaiseCommandChanges()),
                                                     new EditStaffTabViewModel(NavigationContext, _vesselId, SharedObject, () => RaiseCommandChanges()));
                            }

                        }

                        #endregion
                        #region OVERRIDE(S)
                        protected override void Refresh(object parameter)
                        {
                            // Only a Dictionary<string, object> parameter triggers a load; any
                            // other parameter goes straight to the base refresh. The dictionary
                            // indexer throws KeyNotFoundException if JobId or VesselDetail is
                            // absent.
                            if (parameter is Dictionary<string, object> navigationParams)
                            {
                                _jobId = navigationParams["JobId"] as string;
                                _jobDetails = navigationParams["VesselDetail"] as JsaJobDetailResponseViewModel;
                                // The vessel comes from the job detail response, so VesselDetail
                                // must hold a JsaJobDetailResponseViewModel with a selected vessel
                                // before its Identifier can be read on the next line.
                                _vesselDetails = _jobDetails.SelectedVessel;                              
                                _vesselId = (_vesselDetails.Identifier);
                                // The current token is released before a fresh one is fetched; if
                                // that cancels an earlier load, GetJobDetails swallows the
                                // OperationCanceledException.
                                ReleaseCurrentCancelationToken();
                                var cancelToken = GetCurrentCancellationToken();
                                // The returned task is not awaited, so Refresh and base.Refresh
                                // complete while the load is still pending and the tabs appear
                                // only when it finishes.
                                var task = GetJobDetails(_jobId, cancelToken);
                            }

                            base.Refresh(parameter);
                        }

                        /// <summary>
                        /// Given to every tab as its change callback, so edits inside a tab make
                        /// the save command re-evaluate CanSave, which depends on
                        /// NavigationContext.IsDirty.
                        /// </summary>
                        public override void RaiseCommandChanges()
                        {
                            if (SaveCommand != null)
                            {
                                SaveCommand.RaiseCanExecuteChanged();
                            }

                            // The save command is notified before the base class handles its own
                            // command updates.
                            base.RaiseCommandChanges();
                        }

                        #endregion

                        #region METHOD(S)
                        /// <summary>
                        /// Cancel changes
                        /// </summary>
                        private void Cancel()
                        {
                            // Discards the edits through the same teardown a completed save uses:
                            // tab flags are cleared, the shared object and tabs are cleaned up and
                            // the dialog closes. Nothing is sent to the service.
                            ClearAllIsDirty();
                        }
                        /// <summary>
                        /// Clears the dirty state of all tabs and closes the dialog.
                        /// </summary>
                        private void ClearAllIsDirty()
                        {
                            // Tabs are still null if the load has not finished or threw, hence the
                            // null-conditional calls.
                            EditTask?.ClearItemIsDirty();
                            EditJob?.ClearItemIsDirty();
                            EditCrew?.ClearItemIsDirty();

                            // CleanupDetails runs before Close, so the shared object and the tab
                            // collection are null once the dialog has closed; a later Refresh
                            // loads and builds them again.
                            CleanupDetails();
                            ClearIsDirty();
                            RemoveIsDirty();
                            Close();
                        }

                        /// <summary>
                        /// Gets the job details async
                        /// </summary>
                        private async Task GetJobDetails(string jobId, CancellationToken cancelToken)
                        {
                            // AddIsBusy is paired with RemoveIsBusy in the finally block, so the
                            // busy indicator is released when the call succeeds, is cancelled or
                            // throws.
                            AddIsBusy();
                            // If the call is cancelled, result keeps this empty JSAJobDetail.
                            // Because it is not null, the tabs are then built from an empty
                            // detail; any other exception propagates after the finally and no tabs
                            // are built.
                            JSAJobDetail result = new JSAJobDetail();
                            try
                            {
                                result = await VMService.DataService.VesselJSAService.GetJSAJobDetailById(jobId, cancelToken);
                            }
                            catch (OperationCanceledException) { }
                            finally
                            {
                                RemoveIsBusy();
                            }

                            // A null from the service leaves the previous shared object and tabs
                            // in place.
                            if (result != null)
                            {
                                SharedObject = new JSAJobDetailViewModel(result, NavigationContext, false);                             
                                // Tabs are created only after the new shared object is assigned,
                                // so each one is wired to the loaded instance.
                                InitialiseItems();
                                // Validation rules are set up on the job tab's shared object once
                                // it exists; Save later calls Validate on that same object.
                                EditJob.SharedObject.CreateValidations();
                            }
                        }

                        /// <summary>
                        /// Check if this can save.
                        /// </summary>
                        private bool CanSave()
                        {
                            // Save stays disabled until something has marked the navigation
                            // context dirty; without a context it is always disabled.
                            return NavigationContext != null && NavigationContext.IsDirty;
                        }

                        /// <summary>
                        /// Save changes.
                        /// </summary>
                        private async void Save()
                        {
                        // Two gates guard the save: the dialog's own Validate and the job tab's
                        // shared-object validation. If either fails, nothing is merged or sent.
                        if (Validate() && EditJob.SharedObject.Validate())
                        {
                            // Job details are merged first because setJobDetails copies the
                            // proposed start and estimated end into StartDateTime and EndDateTime,
                            // which Valid then compares against permit and task dates.
                            setJobDetails();
                            // Crew is merged before the date check. If Valid then fails, the job
                            // and crew changes are already applied to the in-memory entity but
                            // nothing is sent.
                            setCrewDetails();
                            if (Valid())
                            {
                                // Permits and tasks are merged only when every permit and task
                                // date lies inside the job window.
                                setOfficeApprovalDetails();
                                setTaskDetails();
                                if (SharedObject != null && SharedObject.Entity != null)
                                {
                                    var jobDetails = SharedObject;
                                    ReleaseCurrentCancelationToken();
                                    // A fresh token is created for the update after releasing the
                                    // current one, matching the order used for loading.
                                    var cancelToken = CreateCurrentCancelationToken();

                                    // If the update is cancelled, this default-constructed
                                    // response is what the result check below inspects.
                                    UpdateResponse<JSAJobDetail> jobDetailResponse = new UpdateResponse<JSAJobDetail>();
                                    AddIsBusy();
                                    try
                                    {
                                        jobDetailResponse = await VMService.DataService.VesselJSAService.UpdateJSAJobDetail(jobDetails.Entity, true, cancelToken);
                                    }
                                    catch (OperationCanceledException) { }

                                    RemoveIsBusy();
                                    // The dialog is cleaned up and closed before the response is
                                    // examined, on success and failure alike, and the navigation
                                    // context's dirty flag is also cleared.
                                    ClearAllIsDirty();
                                    if (NavigationContext != null) { NavigationContext.ClearIsDirty(); }
                                    // Success requires both a response and a non-null Result;
                                    // anything else takes the failure branch.
                                    if (jobDetailResponse != null && jobDetailResponse.Result != null)
                                    {
                                        string jobId = jobDetailResponse.Result.JobId;
                                        VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("Job details updated successfully.", jobId));
                                        // Listeners on the default Messenger receive the updated
                                        // job id with an Update change type.
                                        Messenger.Default.Send(new JobCreationChangeMessage(jobId, Framework.Common.Messaging.ChangeTypes.Update));
                                        Close();
                                    }
                                    else
                                    {
                                        // On failure the dialog closes first, then the alert is
                                        // shown.
                                        Close();
                                        VMService.DialogService.Alert("Job details not updated.");
                                    }

                                }

                            }
                        }

                        
                        }
                        /// <summary>
                        /// Reconciles the job tab's office approvals with the entity's permit
                        /// attributes. An approval chosen as Constant.OtherID becomes a free-text
                        /// entry with a null JslId. Stored permits absent from the approvals are
                        /// flagged IsDeleted, approvals with no live permit are appended as new
                        /// attributes, and approvals with a live permit overwrite it in place.
                        /// </summary>
                        private void setOfficeApprovalDetails()
                        {
                            if (EditJob.OfficeApprovalCollection != null)
                            {
                                // Only the first approval carrying Constant.OtherID has its JslId
                                // cleared; the PermitTypeList lookups below are then skipped for
                                // it.
                                if (EditJob.OfficeApprovalCollection.Any(x => x.JslId == Constant.OtherID))
                                    EditJob.OfficeApprovalCollection.Where(x => x.JslId == Constant.OtherID).FirstOrDefault().JslId = null;
                                // Attribute types are compared by the enum description string, so
                                // Permit and Precaution rows share one AttributeList and are told
                                // apart only by this text.
                                if (SharedObject.Entity.AttributeList.Any(x => x.AttributeType == EnumsHelper.GetDescription(JSAAttributeLookupType.Permit) ))
                                {
                                    foreach (var attribute in SharedObject.Entity.AttributeList.Where(x => x.AttributeType == EnumsHelper.GetDescription(JSAAttributeLookupType.Permit) ))

                                    {
                                        // Matching uses JslId alone. A single remaining Other
                                        // approval with a null JslId therefore keeps every stored
                                        // null-id permit from being flagged.
                                        if (!EditJob.OfficeApprovalCollection.Any(x => x.JslId == attribute.JslId))                                            
                                            attribute.IsDeleted = true;
                                    }
                                }
                                foreach (var officeApproval in EditJob.OfficeApprovalCollection)
                                {
                                    // A new attribute is added when no permit with this JslId
                                    // exists that is not flagged deleted. For example, if the
                                    // stored permit with JslId 5 was flagged IsDeleted on an
                                    // earlier save and approval 5 is present, a second row for 5
                                    // is appended and the flagged one is kept.
                                    if (!SharedObject.Entity.AttributeList.Where(x => x.JslId == officeApproval.JslId && x.IsDeleted == false && x.AttributeType == EnumsHelper.GetDescription(JSAAttributeLookupType.Permit) ).Any())
                                    {
                                        JSAAttributeDetail item = new JSAAttributeDetail();
                                        if (officeApproval.JslId != null)
                                        {
                                            // The display name comes from PermitTypeList by
                                            // identifier, so every non-null approval id is
                                            // expected to be present in that list.
                                            var permitResult = EditJob.PermitTypeList.Where(x => x.Identifier == officeApproval.JslId).FirstOrDefault();
                                            item.AttributeName = permitResult.Description;
                                        }
                                        else
                                        {
                                            item.Other = officeApproval.Other;
                                            item.AttributeName = "Other";
                                        }
                                        item.AttributeType = EnumsHelper.GetDescription(JSAAttributeLookupType.Permit);
                                        item.JslId = officeApproval.JslId;
                                        item.PermitNumber = officeApproval.PermitNumber;
                                        item.PermitRequestDateTime = officeApproval.PermitRequestDateTime;
                                        item.ValidityFromDateTime = officeApproval.ValidityFromDateTime;
                                        item.ValidityToDateTime = officeApproval.ValidityToDateTime;
                                        SharedObject.Entity.AttributeList.Add(item);
                                    }
                                    else if(SharedObject.Entity.AttributeList.Where(x => x.JslId == officeApproval.JslId && x.AttributeType == EnumsHelper.GetDescription(JSAAttributeLookupType.Permit) ).Any())
                                    {
                                        // The row to update is found by JslId and the approval's
                                        // own AttributeType, not by the Permit description; the
                                        // first match wins and its IsDeleted flag is left as it
                                        // is.
                                        var item = SharedObject.Entity.AttributeList.Where(x => x.JslId == officeApproval.JslId && x.AttributeType == officeApproval.AttributeType).FirstOrDefault();
                                        if (officeApproval.JslId != null)
                                        {
                                            var permitResult = EditJob.PermitTypeList.Where(x => x.Identifier == officeApproval.JslId).FirstOrDefault();
                                            item.AttributeName = permitResult.Description;
                                        }
                                        else
                                        {                                     
                                            item.AttributeName = "Other";
                                            item.Other = officeApproval.Other;
                                        }
                                        item.AttributeType = EnumsHelper.GetDescription(JSAAttributeLookupType.Permit);
                                        item.JslId = officeApproval.JslId;
                                        item.PermitNumber = officeApproval.PermitNumber;
                                        item.PermitRequestDateTime = officeApproval.PermitRequestDateTime;
                                        item.ValidityFromDateTime = officeApproval.ValidityFromDateTime;
                                        item.ValidityToDateTime = officeApproval.ValidityToDateTime;
                                    }
                                }
                            }
                        }

                        /// <summary>
                        /// Checks every office approval against the job window set by
                        /// setJobDetails, then every task, and shows one error for the first group
                        /// that fails. A permit request must be no later than the end; validity
                        /// from and to must be strictly after the start and no later than the end.
                        /// With a start of 08:00 and an end of 18:00, validity 08:00 to 12:00 fails
                        /// because from equals the start, while 08:01 to 18:00 passes.
                        /// </summary>
                        private bool Valid()
                        {
                            bool isValid = true; 
                            // Every date is read through Value, so each approval's request and
                            // validity dates and both ends of the job window must be set.
                            foreach (var item in EditJob.OfficeApprovalCollection)
                            {
                                bool add = DateTime.Compare(item.PermitRequestDateTime.Value, SharedObject.EndDateTime.Value) <= 0 &&
                                           DateTime.Compare(item.ValidityFromDateTime.Value, SharedObject.StartDateTime.Value) > 0 &&
                                           DateTime.Compare(item.ValidityToDateTime.Value, SharedObject.StartDateTime.Value) > 0 &&
                                           DateTime.Compare(item.ValidityFromDateTime.Value, SharedObject.EndDateTime.Value) <= 0 &&
                                           DateTime.Compare(item.ValidityToDateTime.Value, SharedObject.EndDateTime.Value) <= 0;
                                // The loop does not stop at the first failure; isValid only
                                // records whether all approvals passed.
                                isValid = isValid && add;
                            
                        }  
                        if(isValid)
                            {
                                // Tasks are checked only when every permit passed. Here both ends
                                // are inclusive, so a task due exactly at the start or the end is
                                // accepted.
                                if (EditTask.TaskBreakdownItems != null && EditTask.TaskBreakdownItems.Any())
                                {
                                    foreach (var task in EditTask.TaskBreakdownItems)
                                    {
                                        bool add = DateTime.Compare(task.EstCompletionDateTime.Value, SharedObject.EndDateTime.Value) <= 0 &&
                                                   DateTime.Compare(task.EstCompletionDateTime.Value, SharedObject.StartDateTime.Value) >= 0;
                                        isValid = isValid && add;
                                    }

                                }
                            // At this point isValid can only be false because of a task date, so
                            // the task message is shown.
                            if (!isValid)
                                {
                                    this.VMService.DialogService.AlertOnUI(MessageType.Error, "Estimated end date time of each task should be in between proposed start date and estimated end date of job");
                                }
                            }
                        else

                            {
                                // This branch is reached only when a permit failed, so task dates
                                // were not examined.
                                this.VMService.DialogService.AlertOnUI(MessageType.Error, "All permit dates should be in between proposed start date and estimated end date of job");
                              }     
                        // Callers see a single result; the user sees at most one error message per
                        // call.
                        return isValid;
                        }
                        /// <summary>
                        /// Merges task breakdown rows. Rows without a JtdId are new and their
                        /// entity is appended. Rows with a JtdId overwrite the matching stored row
                        /// field by field, including the assigned crew and rank. Stored rows whose
                        /// JtdId no longer appears in the tab are flagged IsDeleted.
                        /// </summary>
                        private void setTaskDetails()
                        {                  
                            // With no task rows in the tab, the whole method is skipped, so stored
                            // tasks are neither updated nor flagged.
                            if (EditTask.TaskBreakdownItems != null && EditTask.TaskBreakdownItems.Any())
                            {
                                foreach (var task in EditTask.TaskBreakdownItems)
                                {
                                    if (task.JtdId == null)
                                    {
                                        SharedObject.Entity.TaskBreakdownList.Add(task.Entity);
                                    }
                                    else
                                    {
                                        // A JtdId that is not in the stored list is ignored, not
                                        // added.
                                        if (SharedObject.Entity.TaskBreakdownList.Where(x => x.JtdId == task.JtdId).Any())
                                        {
                                            JSATaskBreakdownDetail taskItem = new JSATaskBreakdownDetail();
                                            taskItem = SharedObject.Entity.TaskBreakdownList.Where(x => x.JtdId == task.JtdId).FirstOrDefault();
                                            taskItem.StepDescription = task.StepDescription;
                                            taskItem.TaskDescription = task.TaskDescription;
                                            taskItem.EstCompletionDateTime = task.EstCompletionDateTime;
                                            taskItem.CrewId = task.CrewId;
                                            taskItem.CrewIdTp = task.CrewIdTp;
                                            taskItem.CrewForeName = task.CrewForeName;
                                            taskItem.CrewLastName = task.CrewLastName;
                                            taskItem.RankId = task.RankId;
                                            taskItem.Rank = task.Rank;
                                        }
                                    }

                                }

                                // This pass runs after the appends above, so newly added entities
                                // are also checked against the tab rows' JtdId values.
                                if (SharedObject.Entity.TaskBreakdownList.Any())
                                {
                                    foreach (var task in SharedObject.Entity.TaskBreakdownList)
                                    {
                                        if (!EditTask.TaskBreakdownItems.Any(x => x.JtdId == task.JtdId))
                                        {
                                            task.IsDeleted = true;
                                        }
                                    }
                                }
                            }
                        }
                        /// <summary>
                        /// Crew rows are keyed by CrewId. Unknown ids are appended; known ones get
                        /// the notes and three acknowledgement flags copied and are marked not
                        /// deleted. Stored crew missing from the tab are flagged IsDeleted. With an
                        /// empty crew tab, nothing is flagged.
                        /// </summary>
                        private void setCrewDetails()
                        {                        
                            if (EditCrew.CrewItems != null && EditCrew.CrewItems.Any())
                            {
                                foreach (var crew in EditCrew.CrewItems)
                                {
                                    if (!SharedObject.Entity.CrewList.Where(x => x.CrewId == crew.CrewId).Any())
                                    {
                                        SharedObject.Entity.CrewList.Add(crew.Entity);
                                    }
                                    else if(SharedObject.Entity.CrewList.Where(x => x.CrewId == crew.CrewId).Any())
                                    {
                                        JSACrewDetail crewItem = new JSACrewDetail();
                                        crewItem = SharedObject.Entity.CrewList.Where(x => x.CrewId == crew.CrewId).FirstOrDefault();
                                        crewItem.Notes = crew.Notes;
                                        crewItem.HasMeetingAttended = crew.HasMeetingAttended;
                                        crewItem.HasSatisfiedWithPrecaution = crew.HasSatisfiedWithPrecaution;
                                        crewItem.HasWorkInstructionUnderstood = crew.HasWorkInstructionUnderstood;
                                        // Re-adding a crew member who was flagged on an earlier
                                        // save revives the stored row instead of appending a
                                        // duplicate.
                                        crewItem.IsDeleted = false;
                                    }
                                }

                                if (SharedObject.Entity.CrewList.Any())
                                {
                                    foreach (var crew in SharedObject.Entity.CrewList)
                                    {
                                        if (!EditCrew.CrewItems.Any(x => x.CrewId == crew.CrewId))
                                        {
                                            crew.IsDeleted = true;
                                        }
                                    }
                                }
                            }
                        }
                        /// <summary>
                        /// Merges the job tab into the shared entity: the job window, the trimmed
                        /// job name, components keyed by PtrId and the precaution attributes,
                        /// including the free-text Other precaution.
                        /// </summary>
                        private void setJobDetails()
                        {
                            // These window fields are what Valid compares permit and task dates
                            // against later in Save.
                            SharedObject.EndDateTime = SharedObject.EstimatedEndDate;
                            SharedObject.StartDateTime = SharedObject.ProposedStartDate;
                            // Ensures an attribute list on the entity held at this point.
                            if (SharedObject.Entity.AttributeList == null)
                            {
                                SharedObject.Entity.AttributeList = new List<JSAAttributeDetail>();
                            }


                        if (EditJob.SharedObject != null)
                            {
                                // From here on, the shared object's entity is the job tab's
                                // entity, so every later merge in Save writes into it.
                                SharedObject.Entity = EditJob.SharedObject.Entity;
                                if (SharedObject.Entity.JobName != null)
                                {
                                    SharedObject.Entity.JobName = SharedObject.Entity.JobName.Trim();
                                }
                            }                    
                         
                            // Unlike tasks and crew, an empty but non-null ComponentList still
                            // runs the removal pass and flags every stored component IsDeleted;
                            // only null skips this block.
                            if (EditJob.ComponentList != null)
                            {
                                if (SharedObject.Entity.ComponentList == null)
                                {
                                    SharedObject.Entity.ComponentList = new List<JSAComponentDetail>();
                                }
                                foreach (var component in EditJob.ComponentList)
                                {
                                    // A component is appended only when no stored component has
                                    // its ComponentId as PtrId, whether or not that stored one is
                                    // flagged deleted.
                                    if (!SharedObject.Entity.ComponentList.Where(x => x.PtrId == component.ComponentId).Any())
                                    {                                        
                                        JSAComponentDetail item = new JSAComponentDetail();
                                        item.PtrId = component.ComponentId;
                                        item.ComponentName = component.ComponentName;
                                        item.ClassCode = component.ClassId;
                                        item.Position= component.Position;
                                        item.Model = component.ComponentType;
                                        item.Maker = component.Maker;
                                        SharedObject.Entity.ComponentList.Add(item);

                                    }
                                }
                                foreach(var comp in SharedObject.Entity.ComponentList)
                                {
                                    if (!EditJob.ComponentList.Where(x => x.ComponentId == comp.PtrId).Any())
                                    {
                                        comp.IsDeleted = true;
                                    }
                                }
                            }

                            // The free-text precaution is stored as a live attribute with a null
                            // JslId and a null PermitNumber. Text with no such row adds one. No
                            // text with such a row blanks it and flags it deleted. Text with such
                            // a row updates its text. The first and third cases can both run, so a
                            // freshly added row is then rewritten with the same text.
                            if (!string.IsNullOrWhiteSpace(EditJob.OtherSafetyPrecaution) && !SharedObject.Entity.AttributeList.Where(x => x.JslId == null && x.IsDeleted == false && x.PermitNumber == null).Any())
                            {
                                SharedObject.Entity.AttributeList.Add(new JSAAttributeDetail()
                                {
                                    AttributeName = "Other",
                                    Other = EditJob.OtherSafetyPrecaution,
                                    JslId = null,
                                    AttributeType = EnumsHelper.GetDescription(JSAAttributeLookupType.Precaution)
                                });
                                
                                
                            }

                        if (string.IsNullOrWhiteSpace(EditJob.OtherSafetyPrecaution) && SharedObject.Entity.AttributeList.Where(x => x.JslId == null && x.IsDeleted == false && x.PermitNumber == null).Any())
                        {
                            // Each statement re-runs the query. The third flags the row deleted,
                            // so it must stay last; once flagged, the IsDeleted filter would no
                            // longer find the row.
                            SharedObject.Entity.AttributeList.Where(x => x.JslId == null && x.IsDeleted == false && x.PermitNumber == null).FirstOrDefault().AttributeType = EnumsHelper.GetDescription(JSAAttributeLookupType.Precaution);
                            SharedObject.Entity.AttributeList.Where(x => x.JslId == null && x.IsDeleted == false && x.PermitNumber == null).FirstOrDefault().Other = string.Empty;
                            SharedObject.Entity.AttributeList.Where(x => x.JslId == null && x.IsDeleted == false && x.PermitNumber == null).FirstOrDefault().IsDeleted = true;
                        }
                        if (!string.IsNullOrWhiteSpace(EditJob.OtherSafetyPrecaution) && SharedObject.Entity.AttributeList.Where(x => x.JslId == null && x.IsDeleted == false && x.PermitNumber == null).Any())
                        {
                            SharedObject.Entity.AttributeList.Where(x => x.JslId == null && x.IsDeleted == false && x.PermitNumber == null).FirstOrDefault().AttributeType = EnumsHelper.GetDescription(JSAAttributeLookupType.Precaution);
                            SharedObject.Entity.AttributeList.Where(x => x.JslId == null && x.IsDeleted == false && x.PermitNumber == null).FirstOrDefault().Other = EditJob.OtherSafetyPrecaution;
                        }

                        // Selected precautions are added when no attribute with their identifier
                        // exists; deselected ones flag the first attribute with that identifier as
                        // deleted. A selection value that is neither true nor false changes
                        // nothing.
                        if (EditJob.PrecautionList != null && EditJob.PrecautionList.Any())
                            {
                                foreach (var precaution in EditJob.PrecautionList)
                                {
                                    if (precaution.IsPrecautionSelected == true)
                                    {
                                        if(!SharedObject.Entity.AttributeList.Where(x=>x.JslId== precaution.Identifier).Any())
                                         SharedObject.Entity.AttributeList.Add(new Contracts.Custom.JobSafetyAnalysis.JSAAttributeDetail() { AttributeName = precaution.Description, JslId=precaution.Identifier, AttributeType = EnumsHelper.GetDescription(JSAAttributeLookupType.Precaution) });
                                    }
                                    else if (precaution.IsPrecautionSelected == false)
                                    {
                                        if(SharedObject.Entity.AttributeList.Where(x=>x.JslId == precaution.Identifier).Any())
                                            SharedObject.Entity.AttributeList.Where(x => x.JslId == precaution.Identifier).FirstOrDefault().IsDeleted = true;
                                    }
                                }
                            }
                        }
                        /// <summary>
                        /// Builds the three tabs around the current shared object with
                        /// RaiseCommandChanges as their change callback, then wraps them in a tab
                        /// collection in the order job, task, crew.
                        /// </summary>
                        private void InitialiseItems()
                        {
                            EditJob = new EditJobDetailsTabViewModel(NavigationContext, _jobDetails, SharedObject, () => RaiseCommandChanges());
                            EditCrew = new EditStaffTabViewModel(NavigationContext, _vesselId, SharedObject, () => RaiseCommandChanges());
                            EditTask = new EditStaffTaskDetailsTabViewModel(NavigationContext, _vesselDetails, SharedObject, () => RaiseCommandChanges());
                            Items = new TabCollectionViewModel(NavigationContext, EditJob, EditTask, EditCrew);
                        }
                        /// <summary>
                        /// Tears down the shared object and tabs, drops the save command so the
                        /// next access to SaveCommand creates a new one, then runs the base
                        /// cleanup.
                        /// </summary>
                        public override void Cleanup()
                        {
                            CleanupDetails();
                            if (_saveCommand != null)
                            {
                                _saveCommand = null;
                            }

                            base.Cleanup();
                        }

                        /// <summary>
                        /// Called from both Cleanup and ClearAllIsDirty; the null checks make a
                        /// second call do nothing.
                        /// </summary>
                        private void CleanupDetails()
                        {
                            if (SharedObject != null)
                            {
                                // The shared object is cleaned up before its property is set to
                                // null, so bindings see null only after its own cleanup has run.
                                SharedObject.Cleanup();
                                SharedObject = null;
                            }

                            if (Items != null)
                            {
                                Items.Cleanup();
                                Items = null;
                            }
                        }
                    }

                    #endregion
                }
