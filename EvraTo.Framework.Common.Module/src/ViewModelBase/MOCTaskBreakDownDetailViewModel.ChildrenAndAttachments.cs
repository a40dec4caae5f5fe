/*
 * Manages a tree of task breakdown steps for a management-of-change task, where each step view
 * model holds its sub-steps, its permits and its attachment collection. Steps enter the tree in
 * three ways: by wrapping entities (AddChildren), by appending (AddChild) or by deep-copying
 * another tree (CopyEditItems, CopyChildren), and the wrapped and copied children forward their
 * selection and change notifications to their parent. Before a save, SetChildForSave writes the
 * view-model tree back into the entity graph. After the save, SetChildAttachmentParameters walks
 * the returned rows and gives unsaved steps and permits their new ids, so their attachments point
 * at the saved records. Attachment changes keep Entity.AttachmentCount current and raise
 * ExternalChanges up the tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MOCTaskBreakDownDetailViewModel : BaseEntityWrapper<MOCTaskBreakDownDetail>
    {
        /// <summary>
        /// Matches saved rows back to their view models and hands each new one the id the save
        /// assigned, then recurses into the saved sub-steps of every matched step. Only view models
        /// whose MtdId is still blank are updated, so steps that already had an id keep their
        /// attachment source untouched.
        /// </summary>
        public void SetChildAttachmentParameters(List<MOCTaskBreakDownDetail> childDetail)
        {
            if (childDetail != null && childDetail.Any() && _childDetail != null)
            {
                foreach (var task in childDetail)
                {
                    // A step that was new before this save (blank MtdId) is matched by
                    // RowIdentifier, a saved one by MtdId; a row with no match is skipped without
                    // error.
                    var detail = _childDetail.FirstOrDefault(item => string.IsNullOrWhiteSpace(item.MtdId) ? item.Entity.RowIdentifier == task.RowIdentifier : item.MtdId == task.MtdId);
                    if(detail != null)
                    {
                        if (string.IsNullOrWhiteSpace(detail.MtdId))
                        {
                            // The parent passes down its own _vesselId, so every updated sub-step
                            // takes the parent's vessel. This call also sets MtdId, which is why
                            // the blank check has to come before it.
                            detail.SetAttachmentsParameters(_vesselId, task.MtdId);
                            // The step's permits are matched by RowIdentifier against the saved
                            // permit rows that came back with this step.
                            detail.SetPermitAttachmentsParameter(task.TaskPermits);
                        }
                        if (task.ChildDetail != null &&
                        task.ChildDetail.Any())
                        {
                            // The recursion also runs for steps that already had an id, because
                            // new sub-steps can sit under a step that was saved earlier.
                            detail.SetChildAttachmentParameters(task.ChildDetail);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives each permit view model that is still unsaved (blank MtpId) the id from the saved
        /// permit row with the same RowIdentifier. It uses this step's vessel id. Permits that
        /// already have an id, and rows with no matching view model, are left alone.
        /// </summary>
        public void SetPermitAttachmentsParameter(List<MOCTaskPermit> taskPermits)
        {
            if (taskPermits != null && taskPermits.Any() && _taskPermits != null)
            {
                foreach (var permit in taskPermits)
                {
                    // Only a permit whose MtpId is blank passes this guard. The lookup that
                    // follows matches on RowIdentifier alone.
                    if (_taskPermits.Any(item => string.IsNullOrWhiteSpace(item.MtpId) && item.Entity.RowIdentifier == permit.RowIdentifier))
                    {
                        var taskPermit = _taskPermits.FirstOrDefault(item => item.Entity.RowIdentifier == permit.RowIdentifier);
                        if (taskPermit != null)
                        {
                            taskPermit.SetAttachmentsParameters(_vesselId, permit.MtpId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores the saved step id and the vessel, then points the attachment collection at the
        /// step. Example: after a save returns a new id for this step, SourceId becomes that id, so
        /// documents uploaded from then on are filed against the saved row.
        /// </summary>
        public void SetAttachmentsParameters(string vesselId, string mtdId)
        {
            MtdId = mtdId;
            _vesselId = vesselId;
            if (_attachments != null && _attachments.Parameters != null)
            {
                // The source id is read back from MtdId after MtdId has been assigned above, so it
                // reflects the value just passed in.
                _attachments.Parameters.SourceId = MtdId;
            }
        }

        /// <summary>
        /// Walks the whole subtree and hooks each step's attachment collection to
        /// OnAttachmentsCollectionChanged. This is an assignment, not a subscription, so any
        /// handler set earlier on that callback is replaced.
        /// </summary>
        public void RegisterExteranalChanges()
        {
            if (_attachments != null)
            {
                _attachments.OnDocumentCollectionChanged = OnAttachmentsCollectionChanged;
            }

            if (_childDetail != null && _childDetail.Any())
            {
                foreach (var childDetail in _childDetail)
                {
                    childDetail.RegisterExteranalChanges();
                }
            }
        }

        /// <summary>
        /// Creates the attachment collection only when none exists, using the same sub-module,
        /// category and source id as GetAttachmentParameters. It then refreshes the collection and
        /// subscribes to it. The property-change hook is added only once a refresh completes.
        /// </summary>
        private void InitialiseAttachments()
        {
            if (Attachments == null)
            {
                Attachments = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters { IsFinalSave = false, DocumentSubModule = SubModule.ManagementOfChange, Category = DocumentCategory.UploadByUser, SourceId = MtdId, EtxId = "GLAS00000141" });
            }

            Attachments.Refresh();
            // The subscription comes after Refresh is called, so this handler is attached only if
            // OnRefreshComplete has not already fired during Refresh.
            Attachments.OnRefreshComplete += OnRefreshComplete;
            Attachments.OnDocumentCollectionChanged += OnAttachmentsCollectionChanged;
        }
        /// <summary>
        /// Runs after the attachment list has loaded. From then on, edits to any document's values
        /// bubble up as ExternalChanges.
        /// </summary>
        private void OnRefreshComplete()
        {
            if (_attachments != null)
            {
                _attachments.OnPropertyValuesChanged += RaiseExternalChanges;
            }
        }
        /// <summary>
        /// Recounts the attachments that are not deleted, so the saved entity carries the visible
        /// count. Example: with three documents, one of them marked IsDeleted, AttachmentCount
        /// becomes 2. ExternalChanges is raised even when there is no collection.
        /// </summary>
        private void OnAttachmentsCollectionChanged()
        {
            if (_attachments != null)
            {
                Entity.AttachmentCount = Attachments.Count(attachment => attachment.IsDeleted == false);
            }
            RaiseExternalChanges();
        }
        /// <summary>
        /// Nothing happens when no listener is attached. For children created by AddChildren or
        /// CopyEditItems, the listener is the parent's RaiseExternalChanges, so a change climbs to
        /// the root.
        /// </summary>
        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        /// <summary>
        /// Only steps that are not yet saved (blank MtdId) get a fresh RowIdentifier. That
        /// identifier is what SetChildAttachmentParameters uses to find the step again once the
        /// save returns its id.
        /// </summary>
        private void InitialiseRowGuid()
        {
            if (Entity != null && string.IsNullOrWhiteSpace(MtdId))
            {
                Entity.RowIdentifier = Guid.NewGuid();
            }
        }

        /// <summary>
        /// Forwards a selection change to whoever listens. Children created by AddChildren,
        /// CopyEditItems and CopyChildren point this at their parent, so the event reaches the
        /// root.
        /// </summary>
        private void RaiseOnSelectionChanged()
        {
            if (OnSelectionChanged != null)
            {
                OnSelectionChanged();
            }
        }

        /// <summary>
        /// Searches depth-first through all descendants, not only direct children. It returns false
        /// when there are no children.
        /// </summary>
        public bool IsAnyChildSelected()
        {
            return (_childDetail != null && _childDetail.Any(child => child.IsSelected || child.IsAnyChildSelected()));
        }

        private void AddPropertyValidation()
        {
            // Each rule returns an error message, or null when the property is valid.
            AddPropertyValidation(() => StepDescription, () =>
            {
                if (string.IsNullOrWhiteSpace(StepDescription))
                {
                    return "Step cannot be blank.";
                }

                return null;
            });

            AddPropertyValidation(() => TaskDescription, () =>
            {
                if (string.IsNullOrWhiteSpace(TaskDescription))
                {
                    return "Task description cannot be blank.";
                }

                return null;
            });
            // Completion time and completion date are validated as separate properties, so each
            // can fail on its own.
            AddPropertyValidation(() => EstCompletionTime, () =>
            {
                if (EstCompletionTime == null)
                {
                    return "Estimation completion time cannot be blank";
                }

                return null;
            });
            // The checks run in order and the first failure wins. A missing date reports blank.
            // Otherwise the proposed-start check runs before the end-date check, and each range
            // check is skipped when its delegate is not set. Only the calendar date is compared,
            // never the time of day.
            AddPropertyValidation(() => EstCompletionDate, () =>
            {
                if (EstCompletionDate == null)
                {
                    return "Estimation completion date cannot be blank";
                }
                if (ValidateEstimationDateWithProposedDate != null && !ValidateEstimationDateWithProposedDate(EstCompletionDate.Value.Date))
                {
                    return "Estimation completion date cannot be less than proposed start date";
                } 
                if(ValidateEstimationDateWithEndDate != null && !ValidateEstimationDateWithEndDate(EstCompletionDate.Value.Date))
                {
                    return "Estimation completion date cannot be more than estimated end date";
                }

                return null;
            });
            AddPropertyValidation(() => CrewId, () =>
            {
                if (string.IsNullOrWhiteSpace(CrewId))
                {
                    return "Responsibility cannot be blank.";
                }

                return null;
            });
        }

        /// <summary>
        /// Wraps the given entities as child view models. Each child shares this step's selection
        /// action, sends its selection and change notifications to this step, and takes this step's
        /// vessel id and name. A null or empty list only makes sure the child collection exists.
        /// </summary>
        public void AddChildren(List<MOCTaskBreakDownDetail> childDetail)
        {
            InitialiseChildDetail();
            if (childDetail != null && childDetail.Any() && _childDetail != null)
            {
                ChildDetail.AddRange(childDetail.Select(child => new MOCTaskBreakDownDetailViewModel(NavigationContext, _selectionChangedAction, child, true) { _selectionChangedAction = _selectionChangedAction, OnSelectionChanged = RaiseOnSelectionChanged, ExternalChanges = RaiseExternalChanges,VesId = _vesselId, VesselName = _vesselName}));
            }
        }

        /// <summary>
        /// Rebuilds the given steps and their whole subtrees as new view models under this step.
        /// The entity fields, attachments, permits (with their documents) and linked JSA, defect,
        /// work order, requisition and checklist lists are all copied. The copied step keeps the
        /// source MtdId, and its change notifications go to this step.
        /// </summary>
        public void CopyEditItems(List<MOCTaskBreakDownDetailViewModel> childDetail)
        {
            InitialiseChildDetail();
            if (childDetail != null && childDetail.Any() && _childDetail != null)
            {
                foreach (var child in childDetail)
                {
                    // A new entity is built field by field, so edits to the copy do not reach the
                    // source step's entity through these fields.
                    var task = new MOCTaskBreakDownDetailViewModel(new MOCTaskBreakDownDetail
                    {
                        TaskSequenceNumber = child.TaskSequenceNumber,
                        TaskDescription = child.TaskDescription,
                        StartDateTime = child.StartDateTime,
                        CrewForeName = child.CrewForeName,
                        EstCompletionDateTime = child.EstCompletionDateTime,
                        StaffType = child.StaffType,
                        StaffTypeId = child.StaffTypeId,
                        Rank = child.Rank,
                        ModId = child.ModId,
                        Comment = child.Comment,
                        CrewLastName = child.CrewLastName,
                        CrewId = child.CrewId,
                        CompanyName = child.CompanyName,
                        Forename = child.Forename,
                        MtdId = child.MtdId,
                        MtdIdParent = child.MtdIdParent,
                        RankId = child.RankId,
                        Surname = child.Surname,
                        TaskOrderSequence = child.TaskOrderSequence,
                        TempCrewId = child.TempCrewId,
                        ThirdPartyRankDescription = child.ThirdPartyRankDescription,
                        VrtDescription = child.VrtDescription,
                        VrtId = child.VrtId,
                        AttachmentCount = child.AttachmentCount
                    }, NavigationContext){
                        OnSelectionChanged = RaiseOnSelectionChanged,
                        Attachments = CopyAttachments(child.Attachments, child.MtdId),
                        TaskPermits = CopyTaskPermits(child.TaskPermits),
                        JSAList = CopyTaskDetailsUtility.CopyJSAList(child.JSAList, NavigationContext),
                        DefectList = CopyTaskDetailsUtility.CopyDefectList(child.DefectList, NavigationContext),
                        WorkOrderList = CopyTaskDetailsUtility.CopyWorkOrderList(child.WorkOrderList, NavigationContext),
                        RequisitionList = CopyTaskDetailsUtility.CopyRequisitionList(child.RequisitionList, NavigationContext),
                        CheckList = CopyTaskDetailsUtility.CopyCheckList(child.CheckList, NavigationContext, child.CheckList?.ExternalChanges),
                        ExternalChanges = RaiseExternalChanges
                    };
                    // Sub-steps are copied into the new task before it is added here, so the
                    // subtree is complete when it joins the collection.
                    if (child.ChildDetail != null &&
                       child.ChildDetail.Any())
                    {
                        task.CopyEditItems(child.ChildDetail.ToList());
                    }
                    ChildDetail.Add(task);
                }
            }
        }

        /// <summary>
        /// Copies each permit into a new entity and view model, including its attachments. Null or
        /// empty input returns null, not an empty collection.
        /// </summary>
        private SpecialisedObservableCollection<MOCTaskPermitViewModel> CopyTaskPermits(SpecialisedObservableCollection<MOCTaskPermitViewModel> taskPermits)
        {
            if (taskPermits != null && taskPermits.Any())
            {
                var taskPermitsCollection = new SpecialisedObservableCollection<MOCTaskPermitViewModel>(NavigationContext);
                foreach (var taskPermit in taskPermits)
                {
                    var taskPermitEntity = new MOCTaskPermit
                    {
                        AttachmentCount = taskPermit.AttachmentCount,
                        IsDeleted = taskPermit.IsDeleted,
                        MoaId = taskPermit.MoaId,
                        MtdId = taskPermit.MtdId,
                        MtpId = taskPermit.MtpId,
                        PermitDescription = taskPermit.PermitDescription,
                        PermitNumber = taskPermit.PermitNumber,
                        PermitType = taskPermit.PermitType,
                        RequestDate = taskPermit.RequestDate,
                        RowIdentifier = taskPermit.RowIdentifier,
                        ValidFromDate = taskPermit.ValidFromDate,
                        ValidToDate = taskPermit.ValidToDate,
                        VesId = taskPermit.VesId
                    };

                    var taskPermitViewModel = new MOCTaskPermitViewModel(taskPermitEntity, NavigationContext)
                    {
                        DocumentItems = CopyPermitAttachments(taskPermit.DocumentItems, taskPermit.MtpId)
                    };
                    taskPermitsCollection.Add(taskPermitViewModel);
                }
                return taskPermitsCollection;
            }
            return null;
        }

        /// <summary>
        /// Builds a permit attachment collection whose source id is the given permit id. It uses
        /// the permit sub-module, the permit category and a fixed document category type. If there
        /// are no source documents, it still returns an empty collection with those parameters, so
        /// a copied permit can take new uploads.
        /// </summary>
        private DocumentDetailCollectionViewModel CopyPermitAttachments(DocumentDetailCollectionViewModel attachments, string permitId)
        {
            var attachmentParameters = new AttachmentParameters { IsFinalSave = false, DocumentSubModule = SubModule.ManagementOfChangePermits, Category = DocumentCategory.ManagementOfChangePermit, DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.HSEQInternalAudits), SourceId = permitId, EtxId = "GLAS00000142" };
            if (attachments != null && attachments.Any())
            {
                var documentCollection = new DocumentDetailCollectionViewModel(NavigationContext, attachmentParameters);

                foreach (var attachment in attachments)
                {
                    var docEntity = new EvraTo.Contracts.Custom.Document.DocumentDetail
                    {
                        CanRequestDocument = attachment.CanRequestDocument,
                        CategoryName = attachment.CategoryName,
                        CloudDocumentStatus = attachment.CloudDocumentStatus,
                        CloudFileName = attachment.CloudFileName,
                        CreatedOn = attachment.CreatedOn,
                        DatId = attachment.DatId,
                        DctId = attachment.DctId,
                        Description = attachment.Description,
                        DocumentType = attachment.DocumentType,
                        EttId = attachment.EttId,
                        FilePath = attachment.FilePath,
                        IsDeleted = attachment.IsDeleted,
                        IsNewDocument = attachment.IsNewDocument,
                        Originator = attachment.Originator,
                        ReplicateToVessel = attachment.ReplicateToVessel,
                        RequiredToSync = attachment.RequiredToSync,
                        SourceId = attachment.SourceId,
                        SsmId = attachment.SsmId,
                        ThbId = attachment.ThbId,
                        Title = attachment.Title,
                        UniqueIdentifier = attachment.UniqueIdentifier,
                        VesId = attachment.VesId,
                        WebAddress = attachment.WebAddress
                    };
                    // Each document view model is built with the source collection's Parameters
                    // and the source file path. The new collection itself gets the freshly built
                    // permit parameters.
                    var documentViewModel = new DocumentDetailViewModel(NavigationContext, attachments.Parameters, attachment.FilePath, ID, false)
                    {
                        Entity = docEntity,
                        Group = attachment.Group,
                        Index = attachment.Index,
                        IsCategoryMandatory = attachment.IsCategoryMandatory,
                        IsDocumentUploaded = attachment.IsDocumentUploaded,
                        IsOpen = attachment.IsOpen,
                        IsReplicateToVesssel = attachment.IsReplicateToVesssel,
                        SelectedCategory = attachment.SelectedCategory,
                        UploadState = attachment.UploadState
                    };
                    documentCollection.Add(documentViewModel);
                }
                return documentCollection;
            }

            return new DocumentDetailCollectionViewModel(NavigationContext, attachmentParameters);
        }

        /// <summary>
        /// Works like CopyEditItems, with these differences. The permit and checklist entities are
        /// carried over as new lists of the source entity's items rather than as rebuilt view
        /// models. The vessel id is copied. No ExternalChanges handler is attached to the new
        /// children.
        /// </summary>
        public void CopyChildren(List<MOCTaskBreakDownDetailViewModel> childDetail)
        {
            InitialiseChildDetail();
            if (childDetail != null && childDetail.Any() && _childDetail != null)
            {
                foreach (var child in childDetail)
                {
                    var childeE = new MOCTaskBreakDownDetail
                    {
                        TaskSequenceNumber = child.TaskSequenceNumber,
                        TaskDescription = child.TaskDescription,
                        StartDateTime = child.StartDateTime,
                        CrewForeName = child.CrewForeName,
                        EstCompletionDateTime = child.EstCompletionDateTime,
                        StaffType = child.StaffType,
                        StaffTypeId = child.StaffTypeId,
                        Rank = child.Rank,
                        ModId = child.ModId,
                        Comment = child.Comment,
                        CrewLastName = child.CrewLastName,
                        CrewId = child.CrewId,
                        CompanyName = child.CompanyName,
                        Forename = child.Forename,
                        MtdId = child.MtdId,
                        MtdIdParent = child.MtdIdParent,
                        RankId = child.RankId,
                        Surname = child.Surname,
                        TaskOrderSequence = child.TaskOrderSequence,
                        TempCrewId = child.TempCrewId,
                        ThirdPartyRankDescription = child.ThirdPartyRankDescription,
                        VrtDescription = child.VrtDescription,
                        VrtId = child.VrtId,
                        AttachmentCount = child.AttachmentCount
                    };
                    // A null or empty source list, or a missing source entity, leaves the copy
                    // with null rather than an empty list.
                    childeE.TaskPermits = child.Entity != null && child.Entity.TaskPermits != null && child.Entity.TaskPermits.Any() ? child.Entity.TaskPermits.ToList() : null;
                    childeE.TaskDocumentChecklist = child.Entity != null && child.Entity.TaskDocumentChecklist != null && child.Entity.TaskDocumentChecklist.Any() ? child.Entity.TaskDocumentChecklist.ToList() : null;
                    var task = new MOCTaskBreakDownDetailViewModel(childeE,NavigationContext)
                    {
                        OnSelectionChanged = RaiseOnSelectionChanged,
                        Attachments = CopyAttachments(child.Attachments, child.MtdId),
                        JSAList = CopyTaskDetailsUtility.CopyJSAList(child.JSAList, NavigationContext),
                        DefectList = CopyTaskDetailsUtility.CopyDefectList(child.DefectList, NavigationContext),
                        WorkOrderList = CopyTaskDetailsUtility.CopyWorkOrderList(child.WorkOrderList, NavigationContext),
                        RequisitionList = CopyTaskDetailsUtility.CopyRequisitionList(child.RequisitionList, NavigationContext),
                        CheckList = CopyTaskDetailsUtility.CopyCheckList(child.CheckList, NavigationContext, child.CheckList?.ExternalChanges),
                        VesId = child.VesId
                    };
                    if (child.ChildDetail != null &&
                       child.ChildDetail.Any())
                    {
                        task.CopyChildren(child.ChildDetail.ToList());
                    }
                    ChildDetail.Add(task);
                }
            }
        }

        /// <summary>
        /// Copies a step's documents into a new collection whose source id is the given step id,
        /// and carries over AttachmentCount. Null or empty input returns an empty collection with
        /// the step's attachment parameters, so the result is never null.
        /// </summary>
        private DocumentDetailCollectionViewModel CopyAttachments(DocumentDetailCollectionViewModel attachments, string mtdId)
        {
            if (attachments != null && attachments.Any())
            {
                var documentCollection = new DocumentDetailCollectionViewModel(NavigationContext, GetAttachmentParameters(mtdId))
                {
                    AttachmentCount = attachments.AttachmentCount
                };

                foreach (var attachment in attachments)
                {
                    var docEntity = new EvraTo.Contracts.Custom.Document.DocumentDetail
                    {
                        CanRequestDocument = attachment.CanRequestDocument,
                        CategoryName = attachment.CategoryName,
                        CloudDocumentStatus = attachment.CloudDocumentStatus,
                        CloudFileName = attachment.CloudFileName,
                        CreatedOn = attachment.CreatedOn,
                        DatId = attachment.DatId,
                        DctId = attachment.DctId,
                        Description = attachment.Description,
                        DocumentType = attachment.DocumentType,
                        EttId = attachment.EttId,
                        FilePath = attachment.FilePath,
                        IsDeleted = attachment.IsDeleted,
                        IsNewDocument = attachment.IsNewDocument,
                        Originator = attachment.Originator,
                        ReplicateToVessel = attachment.ReplicateToVessel,
                        RequiredToSync = attachment.RequiredToSync,
                        SourceId = attachment.SourceId,
                        SsmId = attachment.SsmId,
                        ThbId = attachment.ThbId,
                        Title = attachment.Title,
                        UniqueIdentifier = attachment.UniqueIdentifier,
                        VesId = attachment.VesId,
                        WebAddress = attachment.WebAddress
                    };
                    var documentViewModel = new DocumentDetailViewModel(NavigationContext, attachments.Parameters, attachment.FilePath, ID, false)
                    {
                        Entity = docEntity,
                        Group = attachment.Group,
                        Index = attachment.Index,
                        IsCategoryMandatory = attachment.IsCategoryMandatory,
                        IsDocumentUploaded = attachment.IsDocumentUploaded,
                        IsOpen = attachment.IsOpen,
                        IsReplicateToVesssel = attachment.IsReplicateToVesssel,
                        SelectedCategory = attachment.SelectedCategory,
                        UploadState = attachment.UploadState
                    };
                    documentCollection.Add(documentViewModel);
                }
                return documentCollection;
            }

            return new DocumentDetailCollectionViewModel(NavigationContext, GetAttachmentParameters(mtdId));
        }

        /// <summary>
        /// These are the same values InitialiseAttachments uses, so copied and original steps file
        /// their documents the same way.
        /// </summary>
        private AttachmentParameters GetAttachmentParameters(string mtdId)
        {
            return new AttachmentParameters { IsFinalSave = false, DocumentSubModule = SubModule.ManagementOfChange, Category = DocumentCategory.UploadByUser, SourceId = mtdId, EtxId = "GLAS00000141" };
        }

        /// <summary>
        /// Appends the child as given. Unlike AddChildren, it sets no selection, change or vessel
        /// wiring on it.
        /// </summary>
        public void AddChild(MOCTaskBreakDownDetailViewModel child)
        {
            InitialiseChildDetail();
            if (_childDetail != null)
            {
                ChildDetail.Add(child);
            }
        }

        /// <summary>
        /// Creates the child collection on first use. Every method that adds children calls this
        /// first, so adding never fails on a missing collection.
        /// </summary>
        private void InitialiseChildDetail()
        {
            if (_childDetail == null)
            {
                ChildDetail = new SpecialisedObservableCollection<MOCTaskBreakDownDetailViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Prepares this step and, recursively, every descendant for a save. Each step writes its
        /// permits, checklist and links into its entity and then rebuilds Entity.ChildDetail from
        /// its child view models. The list is replaced with a new one on each call, so repeated
        /// saves do not duplicate children. A step with no children leaves Entity.ChildDetail as it
        /// was.
        /// </summary>
        public void SetChildForSave()
        {
            AddPermitsInEntity();
            AddCheckListInEntity();
            AddTaskLinkingDetails();
            if (_childDetail != null && _childDetail.Any() && Entity != null)
            {
                Entity.ChildDetail = new List<MOCTaskBreakDownDetail>();
                foreach (var child in _childDetail)
                {
                    Entity.ChildDetail.Add(child.Entity);
                    // Every child, with or without sub-steps of its own, gathers its permits,
                    // checklist and links here.
                    child.SetChildForSave();
                }
            }
        }

        /// <summary>
        /// Shows the link panel that matches the given type and hides the other four. For any other
        /// value, all five are hidden. Command states are then refreshed, since they can depend on
        /// which panel is open.
        /// </summary>
        private void ToggleLinks(TaskLinkType linkType)
        {
            IsJSAVisible = linkType == TaskLinkType.JSA;
            IsDefectManagerVisible = linkType == TaskLinkType.DefectManager;
            IsPermitsVisible = linkType == TaskLinkType.Permits;
            IsRequisitionVisible = linkType == TaskLinkType.Requisition;
            IsWorkOrderVisible = linkType == TaskLinkType.WorkOrder;
            RaiseCommandChanges();
        }
    }
}
