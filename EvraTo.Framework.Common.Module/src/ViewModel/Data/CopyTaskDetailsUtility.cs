/*
 * Builds copies of a task's linked-item lists: requisitions, work orders, defects, JSAs, the two
 * checklist kinds and attachments. Each method walks the source collection in order and builds a
 * fresh entity from the item's current view-model property values. It wraps that entity in a new
 * view model bound to the given navigation context and adds it to a new collection bound to the
 * same context. The returned view models and entities are newly created, not the source instances.
 * The methods share no state and can be called in any order. The four linked-list copies return
 * null for a null or empty source, while the checklist and attachment copies always return a
 * collection, empty when there is nothing to copy.
 */
using System.Linq;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.ManagementOfChange;
using EvraTo.Framework.Common.Module.ViewModelBase.OfficeManagementOfChange;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using LinkedOrderRequisitionDetail = EvraTo.Framework.Common.Model.Marine.PMSOrders.LinkedOrderRequisitionDetail;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public static class CopyTaskDetailsUtility
    {
        #region CopyRequisitionList

        /// <summary>
        /// Returns null, not an empty collection, when requisitionList is null or has no items. For
        /// example, three requisitions give a new collection of three new view models in the same
        /// order, each wrapping its own new LinkedOrderRequisitionDetail.
        /// </summary>
        public static SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> CopyRequisitionList(SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> requisitionList, INavigationContext context)
        {
            // Any() is only reached after the null check has passed, so a null list never throws
            // here.
            if (requisitionList != null && requisitionList.Any())
            {
                SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> copies = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>(context);

                foreach (LinkedOrderRequisitionDetailViewModel item in requisitionList)
                {
                    // Only the sixteen properties listed are carried into the new entity; any
                    // other field is left at whatever a new LinkedOrderRequisitionDetail starts
                    // with. Values are read through the view-model properties, so the copy
                    // reflects what the source view model exposes at the time of the call.
                    copies.Add(new LinkedOrderRequisitionDetailViewModel(new LinkedOrderRequisitionDetail
                    {
                        CoyId = item.CoyId,
                        Department = item.Department,
                        DepartmentShortCode = item.DepartmentShortCode,
                        ExpectedDeliveryDate = item.ExpectedDeliveryDate,
                        ExpectedPort = item.ExpectedPort,
                        OrderDate = item.OrderDate,
                        OrderId = item.OrderId,
                        OrderNumber = item.OrderNumber,
                        OrderTitle = item.OrderTitle,
                        OrderType = item.OrderType,
                        PgrId = item.PgrId,
                        PtrId = item.PtrId,
                        PurchaseOrderPriority = item.PurchaseOrderPriority,
                        RequestedDate = item.RequestedDate,
                        Status = item.Status,
                        VmaId = item.VmaId
                    }, context));
                }
                return copies;
            }

            // Default for this collection class is null, so callers must check the result before
            // adding to or binding it.
            return default;
        }

        #endregion CopyRequisitionList

        #region CopyWorkOrderList

        /// <summary>
        /// Same contract as CopyRequisitionList: null for a null or empty workOrderList, otherwise
        /// one new view model per source item in source order.
        /// </summary>
        public static SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel> CopyWorkOrderList(SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel> workOrderList, INavigationContext context)
        {
            if (workOrderList != null && workOrderList.Any())
            {
                SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel> copies = new SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel>(context);

                foreach (LinkedWorkOrderDetailViewModel item in workOrderList)
                {
                    // Ids are copied together with their matching descriptions and short codes
                    // (interval type, job type, responsibility rank, status), so the labels in the
                    // copy stay consistent with its ids.
                    copies.Add(new LinkedWorkOrderDetailViewModel(new LinkedWorkOrderDetail
                    {
                        ComponentName = item.ComponentName,
                        DueDate = item.DueDate,
                        DwoId = item.DwoId,
                        IndicationTypeId = item.IndicationTypeId,
                        IntervalToValue = item.IntervalToValue,
                        IntervalTypeDescription = item.IntervalTypeDescription,
                        IntervalTypeId = item.IntervalTypeId,
                        IntervalTypeShortCode = item.IntervalTypeShortCode,
                        IntervalValue = item.IntervalValue,
                        JobId = item.JobId,
                        JobTypeDescription = item.JobTypeDescription,
                        JobTypeId = item.JobTypeId,
                        JobTypeShortCode = item.JobTypeShortCode,
                        ParentPtrId = item.ParentPtrId,
                        PgrId = item.PgrId,
                        PstId = item.PstId,
                        PtrId = item.PtrId,
                        RescheduleCount = item.RescheduleCount,
                        ResponsibilityRankDescription = item.ResponsibilityRankDescription,
                        ResponsibilityRankShortCode = item.ResponsibilityRankShortCode,
                        StatusDescription = item.StatusDescription,
                        StatusId = item.StatusId,
                        StatusShortCode = item.StatusShortCode,
                        VmaId = item.VmaId,
                        WorkOrderId = item.WorkOrderId,
                        WorkOrderName = item.WorkOrderName
                    }, context));
                }
                return copies;
            }

            // Null rather than an empty collection, matching the other linked-list copies.
            return default;
        }

        #endregion CopyWorkOrderList

        #region CopyDefectList

        /// <summary>
        /// Same contract as the other linked-list copies: null for a null or empty defectList,
        /// otherwise a new view model per defect in source order.
        /// </summary>
        public static SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel> CopyDefectList(SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel> defectList, INavigationContext context)
        {
            if (defectList != null && defectList.Any())
            {
                SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel> copies = new SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel>(context);

                foreach (LinkedDefectWorkOrderDetailViewModel defect in defectList)
                {
                    // LinkedRequisitionCount is copied as a stored number and is not recalculated
                    // from any requisition list.
                    copies.Add(new LinkedDefectWorkOrderDetailViewModel(new LinkedDefectWorkOrderDetail
                    {
                        CurrentDueDate = defect.CurrentDueDate,
                        DateCompleted = defect.DateCompleted,
                        DefectId = defect.DefectId,
                        DefectNo = defect.DefectNo,
                        DefectStatus = defect.DefectStatus,
                        DefectTitle = defect.DefectTitle,
                        LinkedRequisitionCount = defect.LinkedRequisitionCount,
                        PlannedFor = defect.PlannedFor,
                        VmaId = defect.VmaId
                    }, context));
                }
                return copies;
            }

            return default;
        }

        #endregion CopyDefectList

        #region CopyJSAList

        /// <summary>
        /// Same contract as the other linked-list copies: null for a null or empty jSAList,
        /// otherwise one new view model per JSA in source order.
        /// </summary>
        public static SpecialisedObservableCollection<LinkedJsaDetailViewModel> CopyJSAList(SpecialisedObservableCollection<LinkedJsaDetailViewModel> jSAList, INavigationContext context)
        {
            if (jSAList != null && jSAList.Any())
            {
                SpecialisedObservableCollection<LinkedJsaDetailViewModel> copies = new SpecialisedObservableCollection<LinkedJsaDetailViewModel>(context);

                foreach (LinkedJsaDetailViewModel jsa in jSAList)
                {
                    // Every field but the permit list is read from a view-model property.
                    // JsaPermitList is taken from the source's Entity and assigned as it stands
                    // rather than rebuilt item by item.
                    copies.Add(new LinkedJsaDetailViewModel(new LinkedJsaDetail
                    {
                        EstimatedEndDate = jsa.EstimatedEndDate,
                        JobDetail = jsa.JobDetail,
                        JobName = jsa.JobName,
                        JsaId = jsa.JsaId,
                        JsaPermitList = jsa.Entity.JsaPermitList,
                        ProposedStartDate = jsa.ProposedStartDate,
                        ReferenceNumber = jsa.ReferenceNumber,
                        Responsibility = jsa.Responsibility,
                        Status = jsa.Status,
                        StatusId = jsa.StatusId,
                        SystemArea = jsa.SystemArea,
                        UpdatedSite = jsa.UpdatedSite,
                        VmaId = jsa.VmaId
                    }, context));
                }
                return copies;
            }

            return default;
        }

        #endregion CopyJSAList

        #region CopyCheckList

        /// <summary>
        /// Unlike the linked-list copies, this never returns null: a null or empty checkList gives
        /// an empty collection. The optional ExternalChanges callback is attached to whichever
        /// collection is returned, so passing none leaves it null on the result.
        /// </summary>
        public static CommonMOCCheckListEditableCollection CopyCheckList(CommonMOCCheckListEditableCollection checkList, INavigationContext context, System.Action ExternalChanges = null)
        {
            if (checkList != null && checkList.Any())
            {
                CommonMOCCheckListEditableCollection copies = new CommonMOCCheckListEditableCollection(context) { ExternalChanges = ExternalChanges };

                foreach (MocTaskDocumentChecklistViewModel checkItem in checkList)
                {
                    // IsDeleted is copied along with the other fields and nothing is filtered.
                    // Items flagged as deleted in the source therefore stay in the copy with the
                    // flag still set.
                    copies.Add(new MocTaskDocumentChecklistViewModel(new MocTaskDocumentChecklist
                    {
                        ChecklistDescription = checkItem.ChecklistDescription,
                        ChecklistStatusId = checkItem.ChecklistStatusId,
                        Description = checkItem.Description,
                        IsDeleted = checkItem.IsDeleted,
                        IsRequired = checkItem.IsRequired,
                        MoaIdChecklist = checkItem.MoaIdChecklist,
                        MtcId = checkItem.MtcId,
                        MtdId = checkItem.MtdId,
                        VesId = checkItem.VesId
                    }, context));
                }
                return copies;
            }
            else
            {
                // The empty result gets the same context and ExternalChanges as a filled copy, so
                // both branches return a collection configured the same way.
                return new CommonMOCCheckListEditableCollection(context) { ExternalChanges = ExternalChanges };
            }
        }

        #endregion CopyCheckList

        #region CopyOfficeCheckList

        /// <summary>
        /// Same contract as CopyCheckList for the office checklist types: the same nine fields, an
        /// empty collection rather than null, and ExternalChanges attached in both branches.
        /// </summary>
        public static CommonOfficeMOCCheckListEditableCollection CopyOfficeCheckList(CommonOfficeMOCCheckListEditableCollection checkList, INavigationContext context, System.Action ExternalChanges = null)
        {
            if (checkList != null && checkList.Any())
            {
                CommonOfficeMOCCheckListEditableCollection copies = new CommonOfficeMOCCheckListEditableCollection(context) { ExternalChanges = ExternalChanges };

                foreach (OfficeMocTaskDocumentChecklistViewModel checkItem in checkList)
                {
                    copies.Add(new OfficeMocTaskDocumentChecklistViewModel(new OfficeMocTaskDocumentChecklist
                    {
                        ChecklistDescription = checkItem.ChecklistDescription,
                        ChecklistStatusId = checkItem.ChecklistStatusId,
                        Description = checkItem.Description,
                        IsDeleted = checkItem.IsDeleted,
                        IsRequired = checkItem.IsRequired,
                        MoaIdChecklist = checkItem.MoaIdChecklist,
                        MtcId = checkItem.MtcId,
                        MtdId = checkItem.MtdId,
                        VesId = checkItem.VesId
                    }, context));
                }
                return copies;
            }
            else
            {
                return new CommonOfficeMOCCheckListEditableCollection(context) { ExternalChanges = ExternalChanges };
            }
        }

        #endregion CopyOfficeCheckList

        #region CopyAttachments

        /// <summary>
        /// Returns an empty collection built with parameters when attachments is null or empty.
        /// Otherwise each attachment gets a new DocumentDetail entity plus a new view model
        /// carrying the source view model's own state, such as Group, Index, SelectedCategory and
        /// UploadState.
        /// </summary>
        public static DocumentDetailCollectionViewModel CopyAttachments(DocumentDetailCollectionViewModel attachments, AttachmentParameters parameters, INavigationContext context, string parentId)
        {
            if (attachments != null && attachments.Any())
            {
                // The new collection is built from the parameters argument, while each item below
                // is built with the source collection's Parameters.
                DocumentDetailCollectionViewModel copied = new DocumentDetailCollectionViewModel(context, parameters);

                foreach (DocumentDetailViewModel attachment in attachments)
                {
                    // IsDeleted, IsNewDocument, RequiredToSync and the cloud and replication
                    // fields are copied unchanged. Deleted rows are kept, and the copy's upload
                    // and sync state matches the source.
                    DocumentDetail document = new DocumentDetail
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

                    // The view model is built from the source file path and the caller's parentId.
                    // Its initializer then sets Entity to the new DocumentDetail after the
                    // constructor has run.
                    DocumentDetailViewModel doc = new DocumentDetailViewModel(context, attachments.Parameters, attachment.FilePath, parentId)
                    {
                        Entity = document,
                        Group = attachment.Group,
                        Index = attachment.Index,
                        IsCategoryMandatory = attachment.IsCategoryMandatory,
                        IsDocumentUploaded = attachment.IsDocumentUploaded,
                        IsOpen = attachment.IsOpen,
                        IsReplicateToVesssel = attachment.IsReplicateToVesssel,
                        SelectedCategory = attachment.SelectedCategory,
                        UploadState = attachment.UploadState,
                    };

                    copied.Add(doc);
                }

                return copied;
            }
            else
            {
                return new DocumentDetailCollectionViewModel(context, parameters);
            }
        }

        #endregion CopyAttachments
    }
}
