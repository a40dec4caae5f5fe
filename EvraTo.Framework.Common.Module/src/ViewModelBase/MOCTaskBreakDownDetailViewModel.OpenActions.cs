/*
 * Builds navigation parameters for this task's linked work orders, job safety analyses,
 * manage-action view and attachments dialog. It also loads a saved task's linked requisitions,
 * JSAs, defects, work orders and permits into observable collections, and copies permits and
 * checklist items onto Entity before a save. Each Open* entry point calls the service only when
 * the task has an MtdId and no unsaved edits; otherwise most of them show the local list again.
 * The async loaders follow one pattern: add a busy mark, swap in a fresh current cancellation
 * token, call the service, ignore cancellation, remove the busy mark, then assign a populated or
 * empty collection. Because all the loaders go through the same current-token slot, starting one
 * load replaces the token held by any earlier load.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselEPermit;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource;
using LinkedOrderRequisitionDetail = EvraTo.Framework.Common.Model.Marine.PMSOrders.LinkedOrderRequisitionDetail;
using VesselModuleAssociationType = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationType;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MOCTaskBreakDownDetailViewModel : BaseEntityWrapper<MOCTaskBreakDownDetail>
    {
        /// <summary>
        /// Returns the dictionary the work-order navigation reads by key. LinkedWorkOrders is null
        /// when _workOrderList is null or empty. Otherwise it holds the WorkOrderId of each entry
        /// not marked deleted. For example, three orders with one deleted give a list of two ids.
        /// If every order is deleted, the result is an empty list rather than null.
        /// </summary>
        private Dictionary<string, object> GetWorkOrderParameters()
        {
            return new Dictionary<string, object>
            {
                { "ParentId", ID },
                { "VesselId", _vesselId },
                { "VesselName", _vesselName },
                { "LinkedWorkOrders", _workOrderList != null && _workOrderList.Any() ? _workOrderList.Where(x=> x.IsDeleted == false)?.Select(order => order.WorkOrderId)?.ToList() : null },
            };
        }

        /// <summary>
        /// Passes the eight listed JSA statuses as StatusIds, with IsDisableUnSelectedStatus set to
        /// true. It also passes the ids of the JSAs already linked, so the receiving view gets both
        /// the status filter and the current selection.
        /// </summary>
        private JSANavigationParameter GetJSAParameters()
        {
            var statusIds = new List<string>
            {
                EnumsHelper.GetKeyValue(JSAStatus.Generated),
                EnumsHelper.GetKeyValue(JSAStatus.ApprovalPending),
                EnumsHelper.GetKeyValue(JSAStatus.Rejected),
                EnumsHelper.GetKeyValue(JSAStatus.Archived),
                EnumsHelper.GetKeyValue(JSAStatus.Completed),
                EnumsHelper.GetKeyValue(JSAStatus.Closed),
                EnumsHelper.GetKeyValue(JSAStatus.UnderAmendment),
                EnumsHelper.GetKeyValue(JSAStatus.Approved),
            };

            JSANavigationParameter parameter = new JSANavigationParameter()
            {
                vesselId = _vesselId,
                vesselName = _vesselName,
                ParentId = ID,
                LinkedJsaIds = GetLinkdJsaIds(),
                StatusIds = statusIds,
                IsDisableUnSelectedStatus = true
            };
            return parameter;
        }

        /// <summary>
        /// Follows the same null-versus-empty rule as the work-order ids. A null or empty _jsaList
        /// gives null. A list whose entries are all deleted gives an empty list.
        /// </summary>
        private List<string> GetLinkdJsaIds()
        {
            if (_jsaList != null && _jsaList.Any())
            {
                return _jsaList.Where(x => x.IsDeleted == false)?.Select(jsa => jsa.JsaId)?.ToList();
            }
            return null;
        }

        /// <summary>
        /// Opens the manage-action view in view mode. The live Entity is passed as SelectedTask, so
        /// the target gets this task object itself rather than a separate one.
        /// </summary>
        private void ManageAction()
        {
            var manageActionParameter = new Dictionary<string, object>
            {
                { "ParentId", ID },
                { "SelectedTask", Entity },
                { "VesselId", _vesselId },
                { "IsViewMode", true }
            };

            VMService.ModuleNavigationService.ManagementOfChange
                .NavigateManageActionView(NavigationContext, manageActionParameter);
        }

        /// <summary>
        /// Asks each permit view model to raise its HasAttachments notification. The collection is
        /// copied with ToList before it is walked. It does nothing when _taskPermits is null or
        /// empty.
        /// </summary>
        public void RaisePermistHasAttachmentsProperty()
        {
            if (_taskPermits != null && _taskPermits.Any())
            {
                _taskPermits.ToList().ForEach(permit => permit.RaiseHasAttachmentsProperty());
            }
        }

        /// <summary>
        /// Opens the shared attachments dialog without a delete button. When the dialog saves, it
        /// calls RefreshTask, which in turn calls RefreshTab.
        /// </summary>
        private void OpenAttachments()
        {
            var viewAttachmentsParameters = new ViewDocumentsParameters(this.NavigationContext)
            {
                Attachments = _attachments,
                HasDeleteButton = false,
                AttachmentsParameters = GetAttachmentParameters(this.MtdId),
                HasPreloadedAttachments = string.IsNullOrWhiteSpace(this.MtdId) || (_attachments != null && _attachments.Any()),
                ParentId = ID,
                SourceId = MtdId,
                TemplateViewModel = new MOCTaskBreakDownDetailViewModel(new MOCTaskBreakDownDetail()
                {
                    TaskDescription = TaskDescription,
                    StartDateTime = StartDateTime,
                    EstCompletionDateTime = EstCompletionDateTime,
                    TaskSequenceNumber = TaskSequenceNumber
                }, NavigationContext, false),
                OnSaveAction = RefreshTask
            };

            VMService.ModuleNavigationService.Common.NavigateCommonAttachmentsDialog(NavigationContext, viewAttachmentsParameters);
        }

        private void RefreshTask()
        {
            // Uses the null-conditional call, so nothing happens when no RefreshTab action has
            // been assigned.
            this.RefreshTab?.Invoke();
        }

        /// <summary>
        /// Loads permits only for a saved task with no unsaved edits. Unlike the other Open*
        /// methods, it has no else branch, so TaskPermits is left as it is otherwise. The task is
        /// discarded, so only cancellation is handled, inside the loader.
        /// </summary>
        private void OpenPermits()
        {
            if (!string.IsNullOrWhiteSpace(MtdId) && !IsDirty)
            {
                _ = OpenPermitsAsync();
            }
        }

        /// <summary>
        /// A saved task with no pending edits reloads its links from the service. A new or edited
        /// task assigns WorkOrders from the local _workOrderList instead.
        /// </summary>
        private void OpenWorkOrders()
        {
            if (!string.IsNullOrWhiteSpace(MtdId) && !IsDirty)
            {
                _ = OpenWOsAsync();
            }
            else
            {
                WorkOrders = _workOrderList;
            }
        }

        /// <summary>
        /// Follows the same rule as OpenWorkOrders. The local fallback is _jsaList, assigned to
        /// LinkedJobs.
        /// </summary>
        private void OpenJSA()
        {
            if (!string.IsNullOrWhiteSpace(MtdId) && !IsDirty)
            {
                _ = OpenJSAAsync();
            }
            else
            {
                LinkedJobs = _jsaList;
            }
        }

        /// <summary>
        /// Follows the same rule as OpenWorkOrders. The local fallback is _requisitionList,
        /// assigned to Requisitions.
        /// </summary>
        private void OpenRequisition()
        {
            if (!string.IsNullOrWhiteSpace(MtdId) && !IsDirty)
            {
                _ = OpenRequisitionAsync();
            }
            else
            {
                Requisitions = _requisitionList;
            }
        }

        /// <summary>
        /// Follows the same rule as OpenWorkOrders. The local fallback is _defectList, assigned to
        /// LinkedDefects.
        /// </summary>
        private void OpenDefects()
        {
            if (!string.IsNullOrWhiteSpace(MtdId) && !IsDirty)
            {
                _ = OpenDefectsAsync();
            }
            else
            {
                LinkedDefects = _defectList;
            }
        }

        /// <summary>
        /// Loads purchase orders linked to this task through the MOC association. Each order
        /// becomes a view model that can close the requisition callout.
        /// </summary>
        private async Task OpenRequisitionAsync()
        {
            AddIsBusy();
            // The current token is released before a new one is created, so this load takes over
            // the shared slot.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            // The request names this task breakdown as the source, by MtdId and table name, and
            // the purchase-order table as the related side, scoped to _vesselId.
            var request = new LinkedModuleDetailRequest()
            {
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.MOCAssociation),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.PURCHORDER),
                SourceId = MtdId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VESMOC_TaskBreakDown),
                VesselId = _vesselId
            };

            List<LinkedOrderRequisitionDetail> returnValue = null;

            try
            {
                // A blank MtdId skips the service call, which leaves returnValue null and yields
                // an empty collection.
                if (request != null && !string.IsNullOrWhiteSpace(MtdId))
                {
                    returnValue = await VMService.DataService.VesselMOCServiceCoreAPI.GetLinkedOrdersForMOC(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // RemoveIsBusy runs in finally, so it balances AddIsBusy whether the call returns,
                // is cancelled or throws.
                RemoveIsBusy();
            }

            // A cancelled or empty load still replaces Requisitions, with an empty collection.
            // Each item gets _vesselId and the callback that closes the requisition callout.
            if (returnValue != null && returnValue.Any())
            {
                Requisitions = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>(NavigationContext, returnValue.Select(wo => new LinkedOrderRequisitionDetailViewModel(wo, NavigationContext)
                {
                    VesselId = _vesselId,
                    CloseSpecificsPopupAction = CloseRequisitionSpecificsPopup
                }));
            }
            else
            {
                Requisitions = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Loads JSA job details linked to this task. Note that the request uses the
        /// EventAssociation type, not the MOC association used for requisitions and defects.
        /// </summary>
        private async Task OpenJSAAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            LinkedModuleDetailRequest request = new LinkedModuleDetailRequest()
            {
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.EventAssociation),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.JSA_JobDetail),
                SourceId = MtdId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VESMOC_TaskBreakDown),
                VesselId = _vesselId
            };

            List<LinkedJsaDetail> returnValue = null;

            try
            {
                if (request != null && !string.IsNullOrWhiteSpace(MtdId))
                {
                    returnValue = await VMService.DataService.VesselJSAService.GetLinkedJsa(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Each JSA item receives both the vessel id and the vessel name, plus the callback
            // that closes the JSA callout. No match gives an empty LinkedJobs collection.
            if (returnValue != null && returnValue.Any())
            {
                LinkedJobs = new SpecialisedObservableCollection<LinkedJsaDetailViewModel>(NavigationContext, returnValue.Select(wo => new LinkedJsaDetailViewModel(wo, NavigationContext)
                {
                    VesselId = _vesselId,
                    VesselName = _vesselName,
                    CloseSpecificsPopupAction = CloseJsaSpecificsPopup
                }));
            }
            else
            {
                LinkedJobs = new SpecialisedObservableCollection<LinkedJsaDetailViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Loads defect work orders linked through the defects association, using the same busy and
        /// token sequence as the other loaders.
        /// </summary>
        private async Task OpenDefectsAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            LinkedModuleDetailRequest request = new LinkedModuleDetailRequest()
            {
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.DefectsAssociation),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DefectWorkOrder),
                SourceId = MtdId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VESMOC_TaskBreakDown),
                VesselId = _vesselId
            };

            List<LinkedDefectWorkOrderDetail> returnValue = null;

            try
            {
                if (request != null && !string.IsNullOrWhiteSpace(MtdId))
                {
                    returnValue = await VMService.DataService.VesselMOCServiceCoreAPI.GetLinkedDefectWorkOrdersForMOC(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Defect items take their vessel id from VesId, not from _vesselId as the other
            // loaders do.
            if (returnValue != null && returnValue.Any())
            {
                LinkedDefects = new SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel>(NavigationContext, returnValue.Select(wo => new LinkedDefectWorkOrderDetailViewModel(wo, NavigationContext)
                {
                    VesselId = this.VesId,
                    CloseSpecificsPopupAction = CloseDefectSpecificsPopup
                }));
            }
            else
            {
                LinkedDefects = new SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Loads PPM work orders linked to this task through the work-order association.
        /// </summary>
        private async Task OpenWOsAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            LinkedModuleDetailRequest request = new LinkedModuleDetailRequest()
            {
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkOrderAssociation),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.PPMWorkOrder),
                SourceId = MtdId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VESMOC_TaskBreakDown),
                VesselId = _vesselId
            };

            List<LinkedWorkOrderDetail> returnValue = null;

            try
            {
                if (request != null && !string.IsNullOrWhiteSpace(MtdId))
                {
                    returnValue = await VMService.DataService.VesselPMSService.GetLinkedWorkOrders(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Work-order items are built with only the detail and the navigation context; no
            // vessel id or callout callback is set on them.
            if (returnValue != null && returnValue.Any())
            {
                WorkOrders = new SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel>(NavigationContext, returnValue.Select(wo => new LinkedWorkOrderDetailViewModel(wo, NavigationContext)));
            }
            else
            {
                WorkOrders = new SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Unlike the other loaders, this one sends no association request. It asks for the task's
        /// permits directly by MtdId.
        /// </summary>
        private async Task OpenPermitsAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            List<MOCTaskPermit> returnValue = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(MtdId))
                {
                    returnValue = await VMService.DataService.VesselMOCServiceCoreAPI.GetMocTaskPermits(MtdId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Each returned permit is wrapped in a MOCTaskPermitViewModel. A null or empty result
            // leaves TaskPermits as an empty collection.
            if (returnValue != null && returnValue.Any())
            {
                TaskPermits = new SpecialisedObservableCollection<MOCTaskPermitViewModel>(NavigationContext, returnValue.Select(permit => new MOCTaskPermitViewModel(permit, NavigationContext)));
            }
            else
            {
                TaskPermits = new SpecialisedObservableCollection<MOCTaskPermitViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Rebuilds the entity's permit list before saving. Permits with a JjdId or no MtpId are dropped from
        /// the entity first, then saved permits without one are refreshed from the matching view
        /// model, and new permits are appended. If TaskPermits is empty, the entity is left
        /// unchanged.
        /// </summary>
        public void AddPermitsInEntity()
        {
            // Initialisation runs first so the permit collection that matches the vessel's
            // e-permit setting exists before it is checked. Example: the entity holds saved A
            // (MtpId "1"), unsaved B (no MtpId) and C (JjdId set), while TaskPermits holds "1" and
            // a new D. The result is A refreshed from "1", followed by D.
            InitialiseTaskPermits();
            if (Entity != null && TaskPermits != null && TaskPermits.Any())
            {
                if (Entity.TaskPermits == null)
                {
                    Entity.TaskPermits = new List<MOCTaskPermit>();
                }

                if (Entity.TaskPermits.Any())
                {
                    // Permits carrying a JjdId are removed from the entity and never re-added.
                    // Unsaved permits with no MtpId are also removed, and the append below adds
                    // them back. The append skips any permit flagged IsFromJSA, so those permits
                    // do not reach the entity through this method.
                    Entity.TaskPermits.RemoveAll(permit => !string.IsNullOrWhiteSpace(permit.JjdId) || string.IsNullOrWhiteSpace(permit.MtpId));
                    foreach (var savedPermit in Entity.TaskPermits.Where(p => string.IsNullOrWhiteSpace(p.JjdId)))
                    {
                        // The match is looked up in _taskPermits by MtpId. A saved permit with no
                        // matching view model keeps its stored values.
                        var viewModelPermit = _taskPermits.FirstOrDefault(permit => permit.MtpId == savedPermit.MtpId)?.Entity;
                        if (viewModelPermit != null)
                        {
                            savedPermit.IsDeleted = viewModelPermit.IsDeleted;
                            savedPermit.JjdId = viewModelPermit.JjdId;
                            savedPermit.MoaId = viewModelPermit.MoaId;
                            savedPermit.MtdId = viewModelPermit.MtdId;
                            savedPermit.MtpId = viewModelPermit.MtpId;
                            savedPermit.PermitDescription = viewModelPermit.PermitDescription;
                            savedPermit.PermitNumber = viewModelPermit.PermitNumber;
                            savedPermit.PermitType = viewModelPermit.PermitType;
                            savedPermit.RequestDate = viewModelPermit.RequestDate;
                            savedPermit.ValidFromDate = viewModelPermit.ValidFromDate;
                            savedPermit.ValidToDate = viewModelPermit.ValidToDate;
                            savedPermit.VesId = viewModelPermit.VesId;
                        }
                    }
                }

                // Permits without an MtpId are treated as new and appended after the refreshed
                // saved ones.
                Entity.TaskPermits.AddRange(TaskPermits.Where(permit => string.IsNullOrWhiteSpace(permit.MtpId) && !permit.IsFromJSA).Select(permit => permit.Entity).ToList());
            }
        }

        /// <summary>
        /// Rewrites Entity.TaskDocumentChecklist only when at least one checklist item has no
        /// MtcId. In that case, the entity list is emptied and refilled with items that are
        /// unsaved, dirty or deleted. For example, new N, clean saved S and edited saved E give N
        /// and E. If every item is saved, the entity list stays untouched, even when some are
        /// dirty.
        /// </summary>
        public void AddCheckListInEntity()
        {
            InitialiseCheckList();
            if (Entity != null && _checkList != null && _checkList.Any(check=> string.IsNullOrWhiteSpace(check.MtcId)))
            {
                if (Entity.TaskDocumentChecklist == null)
                {
                    Entity.TaskDocumentChecklist = new List<MocTaskDocumentChecklist>();
                }
                else
                {
                    Entity.TaskDocumentChecklist.Clear();
                }
                Entity.TaskDocumentChecklist.AddRange(
                    _checkList.Where(check=> string.IsNullOrWhiteSpace(check.MtcId) || check.IsDirty || check.IsDeleted).Select(check => check.Entity).ToList());
            }
        }

        /// <summary>
        /// Replaces Entity.TaskLinkingDetails with whatever GetTaskLinkingDetails builds. It does
        /// nothing when Entity is null.
        /// </summary>
        private void AddTaskLinkingDetails()
        {
            if (this.Entity != null)
            {
                this.Entity.TaskLinkingDetails = GetTaskLinkingDetails();
            }
        }

        /// <summary>
        /// A linked requisition's specifics were acted on: its callout closes.
        /// </summary>
        private void CloseRequisitionSpecificsPopup()
        {
            IsRequisitionSpecificsVCalloutOpen = false;
        }

        /// <summary>
        /// A linked job safety analysis's specifics were acted on: its callout closes.
        /// </summary>
        private void CloseJsaSpecificsPopup()
        {
            IsJsaSpecificsVCalloutOpen = false;
        }

        /// <summary>
        /// A linked defect's specifics were acted on: its callout closes.
        /// </summary>
        private void CloseDefectSpecificsPopup()
        {
            IsDefectSpecificsVCalloutOpen = false;
        }

        /// <summary>
        /// Creates an empty collection only for the permit kind the vessel configuration uses:
        /// TaskPermits when e-permits are off, TaskEPermits when they are on. It does so only if
        /// the backing field is still null, so existing permits are kept.
        /// </summary>
        private void InitialiseTaskPermits()
        {
            if (!IsVesselConfigEPermitChecked && _taskPermits == null)
            {
                TaskPermits = new SpecialisedObservableCollection<MOCTaskPermitViewModel>(NavigationContext);
            }
            if (IsVesselConfigEPermitChecked && _taskEPermits == null)
            {
                TaskEPermits = new SpecialisedObservableCollection<LinkedEPermitDetailResponseViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// The setter stores the value and raises VesselId change notification on every assignment,
        /// including when the value is unchanged.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}
