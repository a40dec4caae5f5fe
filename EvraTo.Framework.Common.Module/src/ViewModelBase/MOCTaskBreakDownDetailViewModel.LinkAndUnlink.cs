/*
 * Links and unlinks job safety analyses, permits, e-permits, defects, requisitions and work orders
 * for one task breakdown detail, and keeps the per-list counts current. Link picks the list whose
 * visibility flag is set and opens a navigation dialog, passing the ids that are already linked.
 * OnJSALinked takes a chosen JSA, adds it to the JSA list and copies its permits into either the
 * task permits or the task e-permits, depending on IsVesselConfigEPermitChecked. Unlink asks for
 * confirmation, and the dialog's close callback either flags the selected item IsDeleted or cleans
 * it up and removes it. Each change then recounts the non-deleted items and raises dirty and
 * change notifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModel.VesselEPermit;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MOCTaskBreakDownDetailViewModel : BaseEntityWrapper<MOCTaskBreakDownDetail>
    {

        #region Fields
        #endregion Fields
        #region properties

        #endregion Properties
        #region Private methods

        #region Link

        /// <summary>
        /// Handles a JSA chosen for linking. It wraps the JSA's fields in a new linked entry and
        /// appends it to the JSA list, then copies the JSA's permits. The null check reads the
        /// _jsaList field while the add goes through the JSAList property, so the JSA list must
        /// have been created first, for example by InitialiseJSAList. If the list, the JSA or its
        /// entity is null, nothing is added, but the visibility refresh at the end still runs.
        /// </summary>
        private void OnJSALinked(JsaJobDetailResponseViewModel jsa)
        {
            if (this._jsaList != null && jsa != null && jsa.Entity != null)
            {
                this.JSAList.Add(new LinkedJsaDetailViewModel(new Contracts.Custom.Common.LinkedJsaDetail
                {
                    JsaId = jsa.Entity.JobId,
                    JobName = jsa.Entity.JobName,
                    ReferenceNumber = jsa.Entity.RefNumber.ToString(),
                    Status = jsa.Entity.Status,
                    SystemArea = jsa.Entity.JobType,
                    JobDetail = jsa.Entity.JobDetail,
                    EstimatedEndDate = jsa.Entity.EstimatedEndDate,
                    ProposedStartDate = jsa.Entity.EstimatedStartDate,
                    Responsibility = jsa.FullName,
                    StatusId = jsa.StatusId,
                    UpdatedSite = jsa.UpdatedSite,
                    JsaPermitList = jsa.Entity.JsaPermitList != null ? jsa.Entity.JsaPermitList.ToList() : null,
                    LinkedEPermits = jsa.Entity.LinkedEPermits != null ? jsa.Entity.LinkedEPermits.ToList() : null
                }, NavigationContext)
                {
                    // The new entry takes its vessel name and id from this task, not from the JSA.
                    VesselName = _vesselName,
                    VesselId = _vesselId
                });
                // Only one permit set is copied. Plain permits are copied when the e-permit
                // configuration flag is off, and e-permits when it is on. JSA permits are ignored
                // when the flag is on, and JSA e-permits when it is off. Each copied permit is
                // marked IsFromJSA, so CanUnlink and CanEditPermit refuse it as a single
                // selection, and it keeps the JSA's JjdId, which the JSA unlink later matches
                // against the JSA's JsaId.
                if(!IsVesselConfigEPermitChecked && jsa.Entity.JsaPermitList != null && jsa.Entity.JsaPermitList.Any() && this._taskPermits != null)
                {
                    _taskPermits.AddRange(jsa.Entity.JsaPermitList.Select(p => new MOCTaskPermitViewModel()
                    {
                        IsFromJSA = true,
                        JjpId = p.JjpId,
                        JjdId = p.JjdId,
                        PermitId = p.PermitId,
                        PermitFormName = p.PermitName,
                        ExpiryDuration = p.ExpiryDuration
                    }));
                    // Recount so the permit tab count includes the rows just added.
                    UpdatePermitListCount();
                }
                else if(IsVesselConfigEPermitChecked && jsa.Entity.LinkedEPermits != null && jsa.Entity.LinkedEPermits.Any() && this._taskEPermits != null)
                {
                    // The copied e-permit keeps the JSA's JjdId and the permit's own EphId and
                    // VmaId.
                    _taskEPermits.AddRange(jsa.Entity.LinkedEPermits.Select(e => new LinkedEPermitDetailResponseViewModel()
                    {
                        JjdId = e.JjdId,
                        EphId = e.EphId,
                        EpmId = e.EpmId,
                        EpmName = e.EpmName,
                        ExpiryDuration = e.ExpiryDuration,
                        VmaId = e.VmaId
                    }));
                    UpdateEPermitListCount();
                }
                // These run only when an entry was actually added: mark the task dirty, notify
                // dependants, then refresh the JSA count.
                AddIsDirty();
                RaiseExternalChanges();
                UpdateJsaListCount();
            }
            // Runs on every call, including when the JSA was null and nothing changed.
            UpdateLinkedVisibilities();
        } 
        #endregion Link

        #region Tasks VM
        /// <summary>
        /// To initialise job safety analysis in for the task breakdown detail
        /// </summary>
        private void InitialiseJSAList()
        {
            // Creates the collection only when none exists, so repeated calls keep the items
            // already linked. The assignment goes through the property setter, not the field.
            if (_jsaList == null)
            {
                JSAList = new SpecialisedObservableCollection<LinkedJsaDetailViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// To initialise defect List in for the task breakdown detail
        /// </summary>
        private void InitialiseDefectList()
        {
            // Same create-once rule as the JSA list. The collection is bound to this task's
            // NavigationContext.
            if (_defectList == null)
            {
                DefectList = new SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// To initialise requision list in for the task breakdown detail
        /// </summary>
        private void InitialiseRequisitionList()
        {
            // Created only if missing. GetRequisitionParameters reads this field and passes null
            // when it is still unset.
            if (_requisitionList == null)
            {
                RequisitionList = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// To initialise work order list in for the task breakdown detail
        /// </summary>
        private void InitialiseWorkOrderList()
        {
            // Created only if missing, so items linked earlier are kept.
            if (_workOrderList == null)
            {
                WorkOrderList = new SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel>(NavigationContext);
            }
        }


        /// <summary>
        /// Checks whether an item is selected in the datagrid
        /// </summary>
        /// <returns>true if there is a selected item</returns>
        private bool CanUnlink()
        {
            // The visibility flags are tested in a fixed order, and the first one that is set
            // decides. When no list is visible, unlinking is not allowed.
            if (IsJSAVisible)
            {
                return _selectedJSA != null;
            }
            else if (IsPermitsVisible)
            {
                // Which selection is checked depends on the e-permit configuration flag. A permit
                // copied from a JSA cannot be unlinked on its own; it is removed only when its JSA
                // is unlinked.
                return IsVesselConfigEPermitChecked? _selectedEPermit != null && !_selectedEPermit.IsFromJSA : _selectedPermit != null && !_selectedPermit.IsFromJSA;
            }
            else if (IsRequisitionVisible)
            {
                return _selectedRequisition != null;
            }
            else if (IsDefectManagerVisible)
            {
                return _selectedDefect != null;
            }
            else if (IsWorkOrderVisible)
            {
                return _selectedWorkOrder != null;
            }
            else return false;
        }

        /// <summary>
        /// Asks before unlinking the selected item of the visible list.
        /// </summary>
        private void Unlink()
        {
            // Only opens the confirmation. The actual unlinking happens in
            // OnUnlinkConfirmationClosed, which the dialog calls when it closes.
            VMService.DialogService.Confirm(GetUnlinkConfirmationDialog());
        }

        /// <summary>
        /// Gets the popup cofirmation details
        /// </summary>
        /// <returns>Dialog Parameters</returns>
        private DialogParameters GetUnlinkConfirmationDialog()
        {
            // The dialog is built fresh on each call, so its message reflects whichever list is
            // visible at that moment.
            return new DialogParameters()
            {
                // Dialog UI texts
                CancelButtonContent = "No",
                Closed = OnUnlinkConfirmationClosed,
                Content = GetConfirmationContent(),
                OkButtonContent = "Yes"
            };
        }

        /// <summary>
        /// Gets the confirmation content
        /// </summary>
        /// <returns>Confirmation Content</returns>
        private string GetConfirmationContent()
        {
            // Picks the message from the visible list, testing the flags in the same order that
            // Link uses.
            if (IsJSAVisible)
            {
                return "Are you sure you want to unlink selected JSA?";
            }
            else if (IsPermitsVisible)
            {
                return "Are you sure you want to unlink selected permit?";
            }
            else if (IsDefectManagerVisible) 
            { 
                return "Are you sure you want to unlink selected defect?";
            }
            else if (IsRequisitionVisible)
            {
                return "Are you sure you want to unlink selected order?";
            }
            else if (IsWorkOrderVisible)
            {
                return "Are you sure you want to unlink selected work order?";
            }

            // Reached only when no list is visible, in which case the dialog shows no message.
            return string.Empty;
        }

        /// <summary>
        /// To perform actions on confimation popup
        /// </summary>
        /// <param name="shouldUnlink">Should Perform unlink</param>
        private void OnUnlinkConfirmationClosed(bool? shouldUnlink)
        {
            // Only an explicit Yes proceeds. A No (false) or a dialog dismissed without an answer
            // (null) leaves everything unchanged.
            if (shouldUnlink == true)
            {
                // Each block below is a separate if, not an else-if, so every block whose
                // visibility flag and selection are both set will run.
                if (IsJSAVisible
                    && _jsaList != null
                    && _selectedJSA != null)
                {
                    // Before the JSA itself goes, the permits that were copied from it are
                    // removed. A permit matches when it is marked IsFromJSA and its JjdId equals
                    // the selected JSA's JsaId.
                    if (!IsVesselConfigEPermitChecked && _selectedJSA.PermitsList != null && this._taskPermits != null && this._taskPermits.Any(p => p.IsFromJSA == true))
                    {
                        // The matches are copied into a list first, so the removal does not change
                        // the collection while it is still being filtered.
                        var tempTaskPermits = _taskPermits.Where(p => p.IsFromJSA == true && _selectedJSA.JsaId == p.JjdId).ToList();
                        if (tempTaskPermits != null && tempTaskPermits.Any())
                        {
                            this._taskPermits.RemoveRange(tempTaskPermits);
                        }
                    }
                    else if (IsVesselConfigEPermitChecked && _selectedJSA.LinkedEPermits != null && this._taskEPermits != null && this._taskEPermits.Any(e => e.IsFromJSA == true))
                    {
                        // E-permit branch. It uses the same JjdId-to-JsaId match, but against the
                        // task e-permits.
                        var tempTaskEPermits = _taskEPermits.Where(e => e.IsFromJSA == true && e.JjdId == _selectedJSA.JsaId).ToList();
                        if (tempTaskEPermits != null && tempTaskEPermits.Any())
                        {
                            this._taskEPermits.RemoveRange(tempTaskEPermits);
                        }
                    }

                    // A JSA whose VmaId is not blank is only flagged IsDeleted and stays in the
                    // list. Flagged entries are left out of every count and id list below. An
                    // entry with a blank VmaId is cleaned up and removed outright.
                    if (!string.IsNullOrWhiteSpace(_selectedJSA.VmaId))
                    {
                        _selectedJSA.IsDeleted = true;
                    }
                    else
                    {
                        // Cleanup runs before Remove, while the entry is still in the list.
                        _selectedJSA.Cleanup();
                        _jsaList.Remove(_selectedJSA);
                    }
                    // All three counts are refreshed, because removing the JSA may also have
                    // removed permits or e-permits.
                    UpdateJsaListCount();
                    UpdatePermitListCount();
                    UpdateEPermitListCount();
                }

                // Unlinks the selected permit or e-permit, following the e-permit configuration
                // flag. A non-blank MtpId (for a permit) or VmaId (for an e-permit) means the item
                // is flagged IsDeleted; otherwise it is cleaned up and removed.
                if (IsPermitsVisible)
                {
                    if (!IsVesselConfigEPermitChecked && this._taskPermits != null && this._taskPermits.Any() && _selectedPermit != null)
                    {
                        // The guard above also requires a non-empty list, so an empty list simply
                        // skips this branch.
                        if (!string.IsNullOrWhiteSpace(_selectedPermit.MtpId))
                        {
                            _selectedPermit.IsDeleted = true;
                        }
                        else
                        {
                            _selectedPermit.Cleanup();
                            _taskPermits.Remove(_selectedPermit);
                        }
                        UpdatePermitListCount();
                    }
                    else if (IsVesselConfigEPermitChecked && this._taskEPermits != null && this._taskEPermits.Any() && _selectedEPermit != null)
                    {
                        if (!string.IsNullOrWhiteSpace(_selectedEPermit.VmaId))
                        {
                            _selectedEPermit.IsDeleted = true;
                        }
                        else
                        {
                            _selectedEPermit.Cleanup();
                            _taskEPermits.Remove(_selectedEPermit);
                        }
                        UpdateEPermitListCount();
                    }

                }

                // Defects follow the same rule: a non-blank VmaId means flag, a blank one means
                // clean up and remove. The count then excludes flagged rows.
                if (IsDefectManagerVisible &&
                    _defectList != null &&
                    _selectedDefect != null)
                {
                    if (!string.IsNullOrWhiteSpace(_selectedDefect.VmaId))
                    {
                        _selectedDefect.IsDeleted = true;
                    }
                    else
                    {
                        _selectedDefect.Cleanup();
                        _defectList.Remove(_selectedDefect);
                    }

                    UpdateDefectListCount();
                }

                // Requisitions use the same flag-or-remove rule, keyed on VmaId.
                if (IsRequisitionVisible &&
                    _requisitionList != null &&
                    _selectedRequisition != null)
                {
                    if (!string.IsNullOrWhiteSpace(_selectedRequisition.VmaId))
                    {
                        _selectedRequisition.IsDeleted = true;
                    }
                    else
                    {
                        _selectedRequisition.Cleanup();
                        _requisitionList.Remove(_selectedRequisition);
                    }

                    UpdateRequisitionListCount();
                }

                // Work orders use the same flag-or-remove rule, keyed on VmaId.
                if (IsWorkOrderVisible &&
                    _workOrderList != null &&
                    _selectedWorkOrder != null)
                {
                    if (!string.IsNullOrWhiteSpace(_selectedWorkOrder.VmaId))
                    {
                        _selectedWorkOrder.IsDeleted = true;
                    }
                    else
                    {
                        _selectedWorkOrder.Cleanup();
                        _workOrderList.Remove(_selectedWorkOrder);
                    }
                    
                    UpdateWorkOrderListCount();
                }

                // These run after any Yes answer, even if no block above matched, so the task is
                // marked dirty whenever the user confirms.
                AddIsDirty();
                RaiseCommandChanges();
                RaiseExternalChanges();
            }
        }

        /// <summary>
        /// Updates the JSA List Count
        /// </summary>
        private void UpdateJsaListCount()
        {
            // Counts only rows not flagged IsDeleted. For example, three rows with one flagged
            // give 2. A null list, an empty list or a list with every row flagged all give 0.
            if (JSAList != null && JSAList.Any(x=>!x.IsDeleted))
            {
                JsaListCount = JSAList.Count(x => !x.IsDeleted);
            }
            else
            {
                JsaListCount = 0;
            }
        }

        /// <summary>
        /// Updates the Defect List Count
        /// </summary>
        private void UpdateDefectListCount()
        {
            // Same counting rule as the JSA count, applied to the defect list.
            if (DefectList != null && DefectList.Any(x => !x.IsDeleted))
            {
                DefectListCount = DefectList.Count(x => !x.IsDeleted);
            }
            else
            {
                DefectListCount = 0;
            }
        }

        /// <summary>
        /// Updates the Work Order List Count
        /// </summary>
        private void UpdateWorkOrderListCount()
        {
            // Same counting rule, applied to the work order list.
            if (WorkOrderList != null && WorkOrderList.Any(x => !x.IsDeleted))
            {
                WorkOrderListCount = WorkOrderList.Count(x => !x.IsDeleted);
            }
            else
            {
                WorkOrderListCount = 0;
            }
        }

        /// <summary>
        /// Updates the Requisition List Count
        /// </summary>
        private void UpdateRequisitionListCount()
        {
            // Same counting rule, applied to the requisition list.
            if (RequisitionList != null && RequisitionList.Any(x => !x.IsDeleted))
            {
                RequisitionListCount = RequisitionList.Count(x => !x.IsDeleted);
            }
            else
            {
                RequisitionListCount = 0;
            }
        }

        /// <summary>
        /// Updates the Permit List Count
        /// </summary>
        private void UpdatePermitListCount()
        {
            // Reads through the TaskPermits property. Rows copied from a JSA are counted too,
            // unless they are flagged deleted.
            if (TaskPermits != null && TaskPermits.Any(x => !x.IsDeleted))
            {
                PermitListCount = TaskPermits.Count(x => !x.IsDeleted);
            }
            else
            {
                PermitListCount = 0;
            }
        }

        /// <summary>
        /// E-permit counterpart of UpdatePermitListCount, counting task e-permits that are not
        /// flagged IsDeleted.
        /// </summary>
        private void UpdateEPermitListCount()
        {
            if (TaskEPermits != null && TaskEPermits.Any(x => !x.IsDeleted))
            {
                EPermitListCount = TaskEPermits.Count(x => !x.IsDeleted);
            }
            else
            {
                EPermitListCount = 0;
            }
        }

        /// <summary>
        /// Opens the Link Entity Navigation View.
        /// </summary>
        private void Link()
        {
            // Chooses the dialog from the visible list. The permits tab opens either the task
            // permit view or the vessel e-permit picker, depending on the e-permit configuration
            // flag. When no list is visible, nothing happens.
            if (IsJSAVisible)
            {
                LinkJSA();
            }
            else if (IsPermitsVisible)
            {
                if(!IsVesselConfigEPermitChecked)
                    LinkPermit();
                else
                    LinkEPermit();
            }
            else if (IsDefectManagerVisible)
            {
                LinkDefect();
            }
            else if (IsWorkOrderVisible)
            {
                LinkWorkOrder();
            }
            else if (IsRequisitionVisible)
            {
                LinkRequisition();
            }
        }
        /// <summary>
        /// Opens the job safety analyses of the vessel to link to the task.
        /// </summary>
        private void LinkJSA()
        {
            // The JSA parameters come from GetJSAParameters. Chosen JSAs are expected back through
            // OnJSALinked.
            VMService.ModuleNavigationService.Common.NavigateLinkJSADialog(NavigationContext, GetJSAParameters());
        }

        /// <summary>
        /// Opens the vessel's defects to link to the task.
        /// </summary>
        private void LinkDefect()
        {
            VMService.ModuleNavigationService.Common.NavigateLinkVesselDefectsDialog(NavigationContext, GetDefectParameters());
        }

        /// <summary>
        /// Opens the vessel's work orders to link to the task.
        /// </summary>
        private void LinkWorkOrder()
        {
            VMService.ModuleNavigationService.Common.NavigateLinkWorkOrdersDialog(NavigationContext, GetWorkOrderParameters());
        }

        /// <summary>
        /// Opens the vessel's requisitions to link to the task.
        /// </summary>
        private void LinkRequisition()
        {
            VMService.ModuleNavigationService.Common.NavigateLinkVesselRequisitionDialog(NavigationContext, GetRequisitionParameters());
        }

        /// <summary>
        /// Opens the vessel e-permit picker for multiple selection, passing the EphIds that are
        /// already linked.
        /// </summary>
        private void LinkEPermit()
        {
            // Stays null when there are no e-permits. It becomes an empty list when every e-permit
            // is flagged deleted.
            List<string> linkedEPermitList = null;
            if (TaskEPermits != null && TaskEPermits.Any())
            {
                linkedEPermitList = TaskEPermits.Where(x => !x.IsDeleted).Select(x => x.EphId).ToList();
            }
            // Uses this task's ID as the parent id, and tells the picker not to check for an
            // existing module association. The listed statuses are passed as the status ids the
            // picker should select by default.
            var parameter = new LinkEPermitNavigationParameter
            {                
                VesselId = this._vesselId,
                LinkedPermitIds = linkedEPermitList,
                IsMultiSelectPermits = true,
                ParentId = ID,
                IsCheckModuleAssociationAlreadyExists = false,
                DefaultStatusIdsToBeSelected = new List<string>
                {
                    EnumsHelper.GetKeyValue<VesEPermitStatus>(VesEPermitStatus.Active),
                    EnumsHelper.GetKeyValue<VesEPermitStatus>(VesEPermitStatus.Extended),
                    EnumsHelper.GetKeyValue<VesEPermitStatus>(VesEPermitStatus.Suspend),
                    EnumsHelper.GetKeyValue<VesEPermitStatus>(VesEPermitStatus.Open),
                    EnumsHelper.GetKeyValue<VesEPermitStatus>(VesEPermitStatus.Requested),
                }
            };
            VMService.ModuleNavigationService.Common.NavigateToLinkVesselEPermitView(NavigationContext, parameter);
        }
        /// <summary>
        /// Opens the complete-task dialog in view-only mode, passing this view model itself along
        /// with the vessel and task breakdown ids.
        /// </summary>
        private void ViewCompletedTask()
        {
            var param = new Dictionary<string, object>
            {
                { "ParentId", ID },
                { "SelectedTask", this},
                { "VesselId", _vesselId },
                { "VesselName", _vesselName },
                { "IsInViewMode", true },
                { "TaskBreakdownId", MtdId }
            };
            VMService.ModuleNavigationService.ManagementOfChange.NavigateCompleteTaskDialog(NavigationContext, param);
        }

        /// <summary>
        /// Checks whether an item is selected in the datagrid
        /// </summary>
        /// <returns>true if there is a selected item</returns>
        private bool CanEditPermit()
        {
            // Only a selected permit that did not come from a JSA can be edited. Permits copied
            // from a JSA are managed through their JSA.
            return _selectedPermit != null && !_selectedPermit.IsFromJSA;
        }

        /// <summary>
        /// Opens the Add/Edit Task Permit View.
        /// </summary>
        private void EditPermit()
        {
            // Opens the same view as LinkPermit. The difference is that this call also passes the
            // selected permit, and the task's start and estimated completion dates go with both
            // calls.
            var param = new Dictionary<string, object>
            {
                { "ParentId", ID },
                { "SelectedPermit", _selectedPermit },
                { "TaskStartDate", StartDateTime },
                { "TaskEndDate", EstCompletionDateTime },
            };
            VMService.ModuleNavigationService.ManagementOfChange.NavigateAddEditTaskPermitView(NavigationContext, param);
        }

        /// <summary>
        /// Opens the task permit view with no permit selected, just the parent id and the task
        /// dates.
        /// </summary>
        private void LinkPermit()
        {
            var param = new Dictionary<string, object>
            {
                { "ParentId", ID },
                { "TaskStartDate", StartDateTime },
                { "TaskEndDate", EstCompletionDateTime },
            };
            VMService.ModuleNavigationService.ManagementOfChange.NavigateAddEditTaskPermitView(NavigationContext, param);
        }

        private Dictionary<string, object> GetDefectParameters()
        {
            // DefectIds holds the ids of defects not flagged deleted. It is null when the list is
            // unset or empty. For example, a list with two defects, one flagged, yields one id,
            // and a list where every defect is flagged yields an empty list rather than null.
            var param = new Dictionary<string, object>
            {
                { "ParentId", ID },
                { "VesselId", _vesselId },
                { "VesselName", _vesselName },
                { "DefectIds", (_defectList!= null && _defectList.Any()) ? _defectList.Where(x=>x.IsDeleted !=true).Select(defect => defect.DefectId).ToList():null }
            };
            return param;
        }

        private Dictionary<string, object> GetRequisitionParameters()
        {
            // LinkedRequisition lists the OrderId of each requisition not flagged deleted. It is
            // null only when the list is unset or empty.
            var param = new Dictionary<string, object>
            {
                { "ParentId", ID },
                { "VesselId", _vesselId },
                { "VesselName", _vesselName },
                { "LinkedRequisition", (_requisitionList!=null && _requisitionList.Any()) ? _requisitionList.Where(x=>x.IsDeleted!=true).Select(order => order.OrderId).ToList():null }
            };
            return param;
        }
        #endregion
        #endregion Private methods
}
}
