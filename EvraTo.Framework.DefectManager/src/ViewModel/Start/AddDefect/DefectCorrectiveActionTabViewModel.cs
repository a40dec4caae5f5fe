/*
 * Manages the corrective actions attached to a defect work order as one tab of a larger edit
 * screen. On construction it loads the existing actions into a collection on the shared
 * DefectWorkOrderViewModel. Its five commands open add, edit, view and closure dialogs. The
 * dialogs report results back through callbacks, which copy them into that shared collection. Each
 * time the tab is unselected, the links of every live action are flattened into the shared
 * object's aggregate link collections. The owner later calls SaveCorrectionActionDetails, which
 * sends new and changed rows, matches the returned ids by RowIdentifier and then uploads each
 * action's attachments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DrillCampaignMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using LinkedOrderRequisitionDetailViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.LinkedOrderRequisitionDetailViewModel;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect
{
    /// <summary>
    /// The tab reads and mutates the DefectWorkOrderViewModel passed in by its owner. The owner
    /// sees every added, edited or soft-deleted action through that shared object, so nothing needs
    /// to be handed back explicitly.
    /// </summary>
    public class DefectCorrectiveActionTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Owner-supplied callback, invoked last in RaiseCommandChange so the owner can re-evaluate
        /// its own commands whenever this tab's enablement may have changed.
        /// </summary>
        private Action _externalRaiseCommandChanges;
        /// <summary>
        /// Owner-supplied callback, invoked at the end of SetSharedObjectLinks once the aggregate
        /// link collections have been rebuilt.
        /// </summary>
        private Action _updateLinksTabCount;
        /// <summary>
        /// Every Can* predicate requires this to be non-blank, so a null or whitespace vessel id
        /// disables all five commands.
        /// </summary>
        private string _vesselId;
        private string _vesselName;
        /// <summary>
        /// Used as SourceId for the initial load and for rows added through the dialog; the save
        /// method takes its own dwoId argument instead.
        /// </summary>
        private string _defectWorkOrderId;
        private string _systemId;
        private string _parentComponetId;
        /// <summary>
        /// Nulled in Cleanup; assigning SharedObject later raises property-changed but does not
        /// reload data.
        /// </summary>
        private DefectWorkOrderViewModel _sharedObject;
        private bool _isViewModel;

        public DefectWorkOrderViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        #region IsViewMode

        /// <summary>
        /// Assigned from the constructor through the property so bound views receive the change
        /// notification.
        /// </summary>
        public bool IsViewMode
        {
            get { return _isViewModel; }
            set { Set(() => IsViewMode, ref _isViewModel, value); }
        }

        #endregion

        #region Add Corrective Action Command

        /// <summary>
        /// Each command is created lazily on first access; RaiseCommandChange and Cleanup both
        /// tolerate commands that were never created.
        /// </summary>
        RelayCommand _addCorrectiveActionCommand;

        /// <summary>
        /// Enabled when a vessel id is present and the shared collection exists; it does not depend
        /// on selection.
        /// </summary>
        public RelayCommand AddCorrectiveActionCommand
        {
            get
            {
                return _addCorrectiveActionCommand
                    ?? (_addCorrectiveActionCommand = new RelayCommand(AddCorrectiveAction, CanAddCorrectiveAction));
            }
        }

        #endregion

        #region Edit Corrective Action Command

        RelayCommand _editCorrectiveActionCommand;

        /// <summary>
        /// Enabled only for a selected action whose status is Open.
        /// </summary>
        public RelayCommand EditCorrectiveActionCommand
        {
            get
            {
                return _editCorrectiveActionCommand
                    ?? (_editCorrectiveActionCommand = new RelayCommand(EditCorrectiveAction, CanEditCorrectiveAction));
            }
        }

        #endregion

        #region Delete Corrective Action Command

        RelayCommand _deleteCorrectiveActionCommand;

        /// <summary>
        /// Enabled only when the security key grants permission and the selected action is Open.
        /// </summary>
        public RelayCommand DeleteCorrectiveActionCommand
        {
            get
            {
                return _deleteCorrectiveActionCommand
                    ?? (_deleteCorrectiveActionCommand = new RelayCommand(DeleteCorrectiveAction, CanDeleteCorrectiveAction));
            }
        }

        #endregion

        #region View Corrective Action Command

        RelayCommand _viewCorrectiveActionCommand;

        /// <summary>
        /// Enabled for any selected action regardless of status, because viewing never changes
        /// data.
        /// </summary>
        public RelayCommand ViewCorrectiveActionCommand
        {
            get
            {
                return _viewCorrectiveActionCommand
                    ?? (_viewCorrectiveActionCommand = new RelayCommand(ViewCorrectiveAction, CanViewCorrectiveAction));
            }
        }

        #endregion

        #region Closure Corrective Action Command

        RelayCommand _closureCorrectiveActionCommand;

        /// <summary>
        /// Enabled when the security key grants permission and an action is selected; closed
        /// actions are allowed and open in view mode.
        /// </summary>
        public RelayCommand ClosureCorrectiveActionCommand
        {
            get
            {
                return _closureCorrectiveActionCommand
                    ?? (_closureCorrectiveActionCommand = new RelayCommand(ClosureCorrectiveAction, CanClosureCorrectiveAction));
            }
        }

        #endregion

        /// <summary>
        /// Design-time constructor: it uses a design navigation context and loads nothing, so
        /// SharedObject stays null.
        /// </summary>
        public DefectCorrectiveActionTabViewModel()
            : base(NavigationContext.DesignContext(), "CORRECTIVE ACTION", true, false)
        {
            if (IsInDesignMode)
            {

            }
        }

        /// <summary>
        /// IsNavigateToCorrectiveActionTab is forwarded to the base tab, alongside the fixed header
        /// text and the flag that precedes it.
        /// </summary>
        public DefectCorrectiveActionTabViewModel(INavigationContext navigationContext
              , DefectWorkOrderViewModel sharedObject
              , string vesselId
            , string defectWorkOrderId
            , Action raiseCommandChanges
            , bool IsNavigateToCorrectiveActionTab
            , string systemId
            , string parentComponentId
            , Action updateLinksTabCount
            , bool isViewMode
            )
            : base(navigationContext,
            "CORRECTIVE ACTION", true, IsNavigateToCorrectiveActionTab)
        {
            // Every field must be assigned before InitialiseData runs, because the load request
            // reads _vesselId and _defectWorkOrderId.
            _sharedObject = sharedObject;
            _vesselId = vesselId;
            _defectWorkOrderId = defectWorkOrderId;
            _externalRaiseCommandChanges = raiseCommandChanges;
            _systemId = systemId;
            _parentComponetId = parentComponentId;
            _updateLinksTabCount = updateLinksTabCount;
            IsViewMode = isViewMode;
            InitialiseData();
        }

        /// <summary>
        /// The links are rebuilt before the base handler runs, so leaving the tab pushes any link
        /// changes made here into the shared object for other tabs to read.
        /// </summary>
        protected override void OnUnSelected()
        {
            SetSharedObjectLinks();
            base.OnUnSelected();
        }

        #region Methods

        /// <summary>
        /// Replaces whatever action collection the shared object held with a fresh one scoped to
        /// this vessel and defect source. SetSharedObjectLinks is passed to that collection's
        /// constructor as a callback. Nothing happens when no shared object was supplied.
        /// </summary>
        private void InitialiseData()
        {
            if (_sharedObject != null)
            {

                _sharedObject.MarineCorrectiveActionDetails = new MarineCorrectiveActionDetailCollection(NavigationContext
                    , new MarineCorrectiveActionDetailRequest()
                    {
                        VesId = _vesselId,
                        VlkIdSourceType = EnumsHelper.GetKeyValue(CorrectiveActionSource.Defect),
                        SourceId = _defectWorkOrderId
                    }, SetSharedObjectLinks);

                // Lets the collection itself trigger command re-evaluation, for example when its
                // selection changes, through the same path the dialog callbacks use.
                _sharedObject.MarineCorrectiveActionDetails.OnRaiseCommandChange = RaiseCommandChange;

                // Starts loading the existing actions for the request built above.
                _sharedObject.MarineCorrectiveActionDetails.Refresh();
            }
        }

        /// <summary>
        /// Refreshes CanExecute for each command that exists, then forwards to the owner. Call it
        /// after any change to the selection, to the status, or to the collection's contents.
        /// </summary>
        private void RaiseCommandChange()
        {
            if (_addCorrectiveActionCommand != null)
            {
                _addCorrectiveActionCommand.RaiseCanExecuteChanged();
            }

            if (_editCorrectiveActionCommand != null)
            {
                _editCorrectiveActionCommand.RaiseCanExecuteChanged();
            }

            if (_deleteCorrectiveActionCommand != null)
            {
                _deleteCorrectiveActionCommand.RaiseCanExecuteChanged();
            }

            if (_viewCorrectiveActionCommand != null)
            {
                _viewCorrectiveActionCommand.RaiseCanExecuteChanged();
            }

            if (_closureCorrectiveActionCommand != null)
            {
                _closureCorrectiveActionCommand.RaiseCanExecuteChanged();
            }

            if (_externalRaiseCommandChanges != null)
            {
                _externalRaiseCommandChanges();
            }            
        }

        #endregion

        #region Add Corrective Action

        /// <summary>
        /// Unlike the other predicates, this one allows an empty collection, so the first action
        /// can be added.
        /// </summary>
        private bool CanAddCorrectiveAction()
        {
            return !string.IsNullOrWhiteSpace(_vesselId)
                && _sharedObject != null
                && _sharedObject.MarineCorrectiveActionDetails != null;
        }

        /// <summary>
        /// Opens the add dialog with both callbacks. Plain save lands in OnSaveChanged.
        /// Save-and-continue lands in OnSaveContinue, which stores the row and reopens this same
        /// dialog for the next entry.
        /// </summary>
        private void AddCorrectiveAction()
        {
            VMService.ModuleNavigationService.DefectManager.NavigateToAddEditDefectCorrectiveActionDialogView(NavigationContext, new DefectManagerStartParameter
            {
                VesselId = _vesselId,
                DwoId = _sharedObject.DwoId,
                VesselName = _vesselName,
                ComponentId = _sharedObject.PtrId,
                CategoryId =_sharedObject.PgrId,
                SystemId = _systemId,
                ParentComponentId = _parentComponetId,
                OnSaveChanged = OnSaveChanged,
                OnSaveContinueChanged = OnSaveContinue
            });
        }

        /// <summary>
        /// Order matters here: the row is stored before the dialog is reopened, so the next dialog
        /// starts empty while the grid already shows the previous entry.
        /// </summary>
        private void OnSaveContinue(object obj)
        {
            AddToGrid(obj);
            AddCorrectiveAction();
            RaiseCommandChange();
        }

        private void OnSaveChanged(object obj)
        {
            AddToGrid(obj);
            RaiseCommandChange();
        }

        /// <summary>
        /// Nothing is stored unless the dialog returns a MarineCorrectiveActionDetailViewModel and
        /// a shared object exists. The grid receives a new view model built on a fresh entity from
        /// GetEntity, with each linked list and the attachments rebuilt by the Get*List helpers.
        /// The new row therefore has no MacId and a new RowIdentifier, which marks it as new when
        /// saving.
        /// </summary>
        private void AddToGrid(object obj)
        {
            if (obj != null && obj is MarineCorrectiveActionDetailViewModel && _sharedObject != null)
            {
                MarineCorrectiveActionDetailViewModel viewModelMarine = (MarineCorrectiveActionDetailViewModel)obj;

                // The fallback collection is built without a request and without
                // OnRaiseCommandChange, so it cannot reload and does not notify the commands on
                // its own.
                if (SharedObject.MarineCorrectiveActionDetails == null)
                {
                    SharedObject.MarineCorrectiveActionDetails = new MarineCorrectiveActionDetailCollection();
                }

                // VesId and SourceId are stamped from this tab's fields, so the row is tied to
                // this vessel and defect whatever the dialog held.
                SharedObject.MarineCorrectiveActionDetails.Add(new MarineCorrectiveActionDetailViewModel(GetEntity(viewModelMarine), NavigationContext, true)
                {
                    LinkedRequisition = viewModelMarine.LinkedRequisition != null ? GetRequitionList(viewModelMarine.LinkedRequisition.ToList()) : null,
                    LinkedFinding = viewModelMarine.LinkedFinding != null ? GetFindingList(viewModelMarine.LinkedFinding.ToList()) : null,
                    LinkedWorkOrder = viewModelMarine.LinkedWorkOrder != null ? GetWorkOrderList(viewModelMarine.LinkedWorkOrder.ToList()) : null,
                    LinkedDrills = viewModelMarine.LinkedDrills != null ? GetDrillsList(viewModelMarine.LinkedDrills.ToList()) : null,
                    LinkedTechnicalCircular = viewModelMarine.LinkedTechnicalCircular != null ? GetTechnicalCircularList(viewModelMarine.LinkedTechnicalCircular.ToList()) : null,
                    VesId = _vesselId,
                    SourceId = _defectWorkOrderId,                    
                    ActionAttachment = viewModelMarine.ActionAttachment !=null ? GetActionAttachmentList(viewModelMarine.ActionAttachment.ToList()) : null
                });

                // Marks the tab dirty so the owner knows there are unsaved changes.
                AddIsDirty();

                // Recomputes the count of non-deleted actions shown in the header.
                SetHeaderCount();
            }
        }

        /// <summary>
        /// Rebuilds action-report attachments as new DocumentDetailViewModels in a new collection;
        /// it returns null for a null or empty input. The collection's SourceId comes from the
        /// first document, while each document keeps its own SourceId. With three documents, all 25
        /// fields of each are copied into three new DocumentDetail entities, each created with the
        /// action-report submodule and category.
        /// </summary>
        private DocumentDetailCollectionViewModel GetActionAttachmentList(List<DocumentDetailViewModel> documentDetailViewModels)
        {
            if (documentDetailViewModels != null && documentDetailViewModels.Any())
            {
                var ActionAttachmentList = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
                {
                    SourceId = documentDetailViewModels.Select(x => x.SourceId).FirstOrDefault(),
                    VesselId = _vesselId,
                    DocumentSubModule = EvraTo.DataServices.Shared.Enumerations.Common.SubModule.DefectWorkOrderActionReportDocument,
                    Category = DocumentCategory.DefectActionReport,
                    EtxId = "GLAS00000228"
                });

                // Each document is copied field by field into a new DocumentDetail, so the stored
                // row does not share entity objects with the dialog's documents.
                documentDetailViewModels.ForEach(x => ActionAttachmentList.Add(new DocumentDetailViewModel(new DocumentDetail()
                {
                    EttId = x.EttId,
                    DatId = x.DatId,
                    VesId = x.VesId,
                    SsmId = x.SsmId,
                    DctId = x.DctId,
                    SourceId = x.SourceId,
                    FilePath = x.FilePath,
                    UniqueIdentifier = x.UniqueIdentifier,
                    CloudDocumentStatus = x.CloudDocumentStatus,
                    Title = x.Title,
                    Description = x.Description,
                    CreatedOn = x.CreatedOn,
                    CategoryName = x.CategoryName,
                    WebAddress = x.WebAddress,
                    DocumentType = x.DocumentType,
                    IsDeleted = x.IsDeleted,
                    RequiredToSync = x.RequiredToSync,
                    CanRequestDocument = x.CanRequestDocument,
                    CloudFileName = x.CloudFileName,
                    DmfId = x.DmfId,
                    EtxId = x.EtxId,
                    IsNewDocument = x.IsNewDocument,
                    Originator = x.Originator,
                    ReplicateToVessel = x.ReplicateToVessel,
                    ThbId = x.ThbId
                },
                NavigationContext,
                new AttachmentParameters
                {
                    SourceId = x.SourceId,
                    VesselId = _vesselId,
                    DocumentSubModule = EvraTo.DataServices.Shared.Enumerations.Common.SubModule.DefectWorkOrderActionReportDocument,
                    Category = DocumentCategory.DefectActionReport,
                    EtxId = "GLAS00000228"
                })));

                if (ActionAttachmentList != null && ActionAttachmentList.Any())
                {
                    return ActionAttachmentList;
                }
            }

            return null;
        }

        /// <summary>
        /// Same rebuild as GetActionAttachmentList, but it uses the corrective-action-report
        /// submodule, category and EtxId. It is applied only to ActionClosureAttachment when an
        /// edit or closure result is written back.
        /// </summary>
        private DocumentDetailCollectionViewModel GetActionAttachmentClosureList(List<DocumentDetailViewModel> documentDetailViewModels)
        {
            if (documentDetailViewModels != null && documentDetailViewModels.Any())
            {
                var ActionAttachmentList = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
                {
                    SourceId = documentDetailViewModels.Select(x => x.SourceId).FirstOrDefault(),
                    VesselId = _vesselId,
                    DocumentSubModule = EvraTo.DataServices.Shared.Enumerations.Common.SubModule.DefectWorkOrderCorrectiveActionReportDocument,
                    Category = DocumentCategory.DefectCorrectiveActionReport,
                    EtxId = "GLAS00000229"
                });

                documentDetailViewModels.ForEach(x => ActionAttachmentList.Add(new DocumentDetailViewModel(new DocumentDetail()
                {
                    EttId = x.EttId,
                    DatId = x.DatId,
                    VesId = x.VesId,
                    SsmId = x.SsmId,
                    DctId = x.DctId,
                    SourceId = x.SourceId,
                    FilePath = x.FilePath,
                    UniqueIdentifier = x.UniqueIdentifier,
                    CloudDocumentStatus = x.CloudDocumentStatus,
                    Title = x.Title,
                    Description = x.Description,
                    CreatedOn = x.CreatedOn,
                    CategoryName = x.CategoryName,
                    WebAddress = x.WebAddress,
                    DocumentType = x.DocumentType,
                    IsDeleted = x.IsDeleted,
                    RequiredToSync = x.RequiredToSync,
                    CanRequestDocument = x.CanRequestDocument,
                    CloudFileName = x.CloudFileName,
                    DmfId = x.DmfId,
                    EtxId = x.EtxId,
                    IsNewDocument = x.IsNewDocument,
                    Originator = x.Originator,
                    ReplicateToVessel = x.ReplicateToVessel,
                    ThbId = x.ThbId
                },
                NavigationContext,
                new AttachmentParameters
                {
                    SourceId = x.SourceId,
                    VesselId = _vesselId,
                    DocumentSubModule = EvraTo.DataServices.Shared.Enumerations.Common.SubModule.DefectWorkOrderCorrectiveActionReportDocument,
                    Category = DocumentCategory.DefectCorrectiveActionReport,
                    EtxId = "GLAS00000229"
                })));

                if (ActionAttachmentList != null && ActionAttachmentList.Any())
                {
                    return ActionAttachmentList;
                }
            }

            return null;
        }

        /// <summary>
        /// Copies linked drills and campaigns into a new collection; a null list would throw, so
        /// every caller checks for null first. An empty list gives an empty collection rather than
        /// null. Unlike the other Get*List helpers, this one passes each source's existing Entity
        /// to the new view model and sets the displayed fields on the view model itself.
        /// </summary>
        private SpecialisedObservableCollection<LinkedDrillCampaignResponseViewModel> GetDrillsList(List<LinkedDrillCampaignResponseViewModel> linkedDrills)
        {
            return new SpecialisedObservableCollection<LinkedDrillCampaignResponseViewModel>(linkedDrills.Select(drill => new LinkedDrillCampaignResponseViewModel(drill.Entity, NavigationContext)
            {
                VmaId = drill.VmaId,
                Category = drill.Category,
                GroupName = drill.GroupName,
                GroupId = drill.GroupId,
                RefNo = drill.RefNo,
                CurrentdueDate = drill.CurrentdueDate,
                RescheduledDate = drill.RescheduledDate,
                ReqRescheduledDate = drill.ReqRescheduledDate,
                ResponsibilityShortCode = drill.ResponsibilityShortCode,
                IsStanding = drill.IsStanding,
                VdcDescription = drill.VdcDescription,
                IsCritical = drill.IsCritical,
                DueDateBeforeResc = drill.DueDateBeforeResc,
                LastDoneDate = drill.LastDoneDate,
                DcdId = drill.DcdId,
                Remark = drill.Remark,
                TypeName = drill.TypeName,
                Reason = drill.Reason,
                ReasonToDelete = drill.ReasonToDelete,
                CategoryDeleted = drill.CategoryDeleted,
                GroupDeleted = drill.GroupDeleted,
                TypeDeleted = drill.TypeDeleted,
                MappingDeleted = drill.MappingDeleted,
                DcdDeleted = drill.DcdDeleted,
                VesselId = _vesselId,
                VesselName = _vesselName
            })
            );
        }

        /// <summary>
        /// Copies linked work orders into new LinkedWorkOrderDetail entities wrapped in new view
        /// models. The same null and empty rules apply as for the other list helpers.
        /// </summary>
        private SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel> GetWorkOrderList(List<LinkedWorkOrderDetailViewModel> linkedWorkOrder)
        {
            return new SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel>(linkedWorkOrder.Select(wo => new LinkedWorkOrderDetailViewModel(new LinkedWorkOrderDetail()
            {
                VmaId = wo.VmaId,
                ComponentName = wo.ComponentName,
                DueDate = wo.DueDate,
                DwoId = wo.DwoId,
                IndicationTypeId = wo.IndicationTypeId,
                IntervalTypeId = wo.IntervalTypeId,
                IntervalTypeShortCode = wo.IntervalTypeShortCode,
                IntervalValue = wo.IntervalValue,
                JobId = wo.JobId,
                JobTypeDescription = wo.JobTypeDescription,
                JobTypeId = wo.JobTypeId,
                ParentPtrId = wo.ParentPtrId,
                PgrId = wo.PgrId,
                PstId = wo.PstId,
                PtrId = wo.PtrId,
                RescheduleCount = wo.RescheduleCount,
                ResponsibilityRankDescription = wo.ResponsibilityRankDescription,
                ResponsibilityRankShortCode = wo.ResponsibilityRankShortCode,
                StatusDescription = wo.StatusDescription,
                StatusId = wo.StatusId,
                WorkOrderId = wo.WorkOrderId,
                JobTypeShortCode = wo.JobTypeShortCode,
                WorkOrderName = wo.WorkOrderName,
                IntervalTypeDescription = wo.IntervalTypeDescription,
                StatusShortCode = wo.StatusShortCode
            }, NavigationContext)
            {
                // These values are set on the view model after construction rather than on the
                // entity. IsDeleted is carried over so that SetSharedObjectLinks keeps hiding
                // links that were soft-deleted in the dialog.
                JsaPermitRequired = wo.JsaPermitRequired,
                MappedJsaId = wo.MappedJsaId,
                JsaRequired = wo.JsaRequired,
                RescheduleType = wo.RescheduleType,
                IsDeleted = wo.IsDeleted,
                VesselId = _vesselId
            })
            );
        }

        /// <summary>
        /// Copies linked inspection findings into new entities. The false argument is passed
        /// through to the view model constructor unchanged.
        /// </summary>
        private SpecialisedObservableCollection<LinkedInspectionFindingsResponseViewModel> GetFindingList(List<LinkedInspectionFindingsResponseViewModel> linkedInspections)
        {
            return new SpecialisedObservableCollection<LinkedInspectionFindingsResponseViewModel>(linkedInspections.Select(x => new LinkedInspectionFindingsResponseViewModel(new LinkedInspectionFindingsResponse()
            {
                VmaId = x.VmaId,
                InspectionId = x.InspectionId,
                FindingId = x.FindingId,
                InspectionReferenceNo = x.InspectionReferenceNo,
                VesselReferenceNo = x.VesselReferenceNo,
                CategoryName = x.CategoryName,
                Description = x.Description,
                AssignedToName = x.AssignedToName,
                DueDate = x.DueDate,
                InspectionTypeName = x.InspectionTypeName,
                ManageActionCount = x.ManageActionCount,
                ClearedActionCount = x.ClearedActionCount,
                VlkIdResponsibility = x.VlkIdResponsibility,
                RankId = x.RankId,
                RankName = x.RankName,
                RoleName = x.RoleName,
                ThirdPartyPosition = x.ThirdPartyPosition
            }, NavigationContext, false)
            {
                IsDeleted = x.IsDeleted,
                VesselId = _vesselId
            })
            );
        }

        /// <summary>
        /// Copies linked order requisitions into new entities and carries IsDeleted and the tab's
        /// vessel id onto each view model.
        /// </summary>
        private SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> GetRequitionList(List<LinkedOrderRequisitionDetailViewModel> linkedOrders)
        {
            return new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>(linkedOrders.Select(x => new LinkedOrderRequisitionDetailViewModel(new LinkedOrderRequisitionDetail()
            {
                VmaId = x.VmaId,
                OrderId = x.OrderId,
                OrderNumber = x.OrderNumber,
                OrderDate = x.OrderDate,
                RequestedDate = x.RequestedDate,
                PurchaseOrderPriority = x.PurchaseOrderPriority,
                Status = x.Status,
                OrderType = x.OrderType,
                OrderTitle = x.OrderTitle,
                CoyId = x.CoyId
            }, NavigationContext)
            {
                IsDeleted = x.IsDeleted,
                VesselId = _vesselId
            })
            );
        }

        /// <summary>
        /// Copies linked technical-circular documents. Here the vessel id goes into the entity,
        /// while only IsDeleted is set on the view model.
        /// </summary>
        private SpecialisedObservableCollection<LinkedDocumentManagerResponseViewModel>
        GetTechnicalCircularList(List<LinkedDocumentManagerResponseViewModel> linkedDocumentManagerResponseViewModels)
        {
            return new SpecialisedObservableCollection<LinkedDocumentManagerResponseViewModel>(linkedDocumentManagerResponseViewModels.Select(x => new LinkedDocumentManagerResponseViewModel(new LinkedDocumentManagerResponse()
            {
                VmaId = x.VmaId,
                VesselId = _vesselId,
                FileName = x.FileName,
                DmfId = x.DmfId,
                UpdatedBy = x.UpdatedBy,
                UpdatedOn = x.UpdatedOn,
            }, NavigationContext)
            {
                IsDeleted = x.IsDeleted
            })
            );
        }

        /// <summary>
        /// Builds the entity for a newly added row, keeping responsibility details only for the
        /// kind the user chose. With IsRankSelected true and IsRoleSelected and IsPositionSelected
        /// false, RankId and RankName are copied, while RoleId, RoleName and ThirdPartyPosition
        /// become null. The new RowIdentifier is the key the save method uses to match
        /// server-issued MacIds back to rows. MacId is not copied, so the row counts as new.
        /// </summary>
        private MarineCorrectiveActionDetail GetEntity(MarineCorrectiveActionDetailViewModel obj)
        {
            return new MarineCorrectiveActionDetail()
            {
                ActionTitle = obj.ActionTitle,
                Description = obj.Description,
                DueDate = obj.DueDate,
                CreatedDate = obj.CreatedDate,
                VlkIdResponsibility = obj.VlkIdResponsibility,
                RankId = obj.IsRankSelected ? obj.RankId : null,
                RankName = obj.IsRankSelected ? obj.RankName : null,
                RoleId = obj.IsRoleSelected ? obj.RoleId : null,
                RoleName = obj.IsRoleSelected ? obj.RoleName : null,
                ThirdPartyPosition = obj.IsPositionSelected ? obj.ThirdPartyPosition : null,
                VlkIdStatus = obj.VlkIdStatus,
                Status = obj.Status,
                LinksCount = obj.LinksCount,
                ModuleAssociations = obj.ModuleAssociations,
                RowIdentifier = Guid.NewGuid()
            };
        }

        #endregion

        #region Edit Corrective Action

        /// <summary>
        /// Restricts editing to Open actions; a closed action can only be viewed or reopened
        /// through the closure dialog.
        /// </summary>
        private bool CanEditCorrectiveAction()
        {
            return !string.IsNullOrWhiteSpace(_vesselId)
                && _sharedObject != null
                && _sharedObject.MarineCorrectiveActionDetails != null
                && _sharedObject.MarineCorrectiveActionDetails.Any()
                && _sharedObject.MarineCorrectiveActionDetails.SelectedItem != null
                && _sharedObject.MarineCorrectiveActionDetails.SelectedItem.VlkIdStatus == EnumsHelper.GetKeyValue(CorrectiveActionStatus.Open);
        }

        /// <summary>
        /// The dialog receives the selected item itself plus only OnEditSaveChanged, so there is no
        /// save-and-continue when editing.
        /// </summary>
        private void EditCorrectiveAction()
        {
            VMService.ModuleNavigationService.DefectManager.NavigateToAddEditDefectCorrectiveActionDialogView(NavigationContext , new DefectManagerStartParameter
            {
                VesselId = _vesselId,
                DwoId = _sharedObject.DwoId,
                ComponentId = _sharedObject.PtrId,
                CategoryId = _sharedObject.PgrId,
                SystemId = _systemId,
                ParentComponentId = _parentComponetId,
                OnSaveChanged = OnEditSaveChanged,
                MarineCorrectiveAction = SharedObject.MarineCorrectiveActionDetails.SelectedItem,
                IsEditMode = true
            });
        }

        /// <summary>
        /// Shared by the edit and closure dialogs: it overwrites the selected row in place instead
        /// of adding a new one. The row keeps its MacId and RowIdentifier, so a later save updates
        /// the existing record. The commands are refreshed even when the guard fails, because the
        /// status may have changed.
        /// </summary>
        private void OnEditSaveChanged(object obj)
        {
            if (obj != null && obj is MarineCorrectiveActionDetailViewModel && _sharedObject != null && SharedObject.MarineCorrectiveActionDetails != null && SharedObject.MarineCorrectiveActionDetails.SelectedItem != null)
            {
                MarineCorrectiveActionDetailViewModel viewModelMarine = obj as MarineCorrectiveActionDetailViewModel;

                SharedObject.MarineCorrectiveActionDetails.SelectedItem.ActionTitle = viewModelMarine.ActionTitle;
                SharedObject.MarineCorrectiveActionDetails.SelectedItem.Description = viewModelMarine.Description;
                SharedObject.MarineCorrectiveActionDetails.SelectedItem.DueDate = viewModelMarine.DueDate;
                SharedObject.MarineCorrectiveActionDetails.SelectedItem.CreatedDate = viewModelMarine.CreatedDate;
                SharedObject.MarineCorrectiveActionDetails.SelectedItem.VlkIdResponsibility = viewModelMarine.VlkIdResponsibility;
                // The same rule as GetEntity applies: any responsibility kind that is not selected
                // is cleared to null, so switching from rank to role erases the rank values.
                SharedObject.MarineCorrectiveActionDetails.SelectedItem.RankId = viewModelMarine.IsRankSelected ? viewModelMarine.RankId : null;
                SharedObject.MarineCorrectiveActionDetails.SelectedItem.RankName = viewModelMarine.IsRankSelected ? viewModelMarine.RankName : null;
                SharedObject.MarineCorrectiveActionDetails.SelectedItem.RoleId = viewModelMarine.IsRoleSelected ? viewModelMarine.RoleId : null;
                SharedObject.MarineCorrectiveActionDetails.SelectedItem.RoleName = viewModelMarine.IsRoleSelected ? viewModelMarine.RoleName : null;
                SharedObject.MarineCorrectiveActionDetails.SelectedItem.ThirdPartyPosition = viewModelMarine.IsPositionSelected ? viewModelMarine.ThirdPartyPosition : null;
                SharedObject.MarineCorrectiveActionDetails.SelectedItem.VlkIdStatus = viewModelMarine.VlkIdStatus;
                SharedObject.MarineCorrectiveActionDetails.SelectedItem.Status = viewModelMarine.Status;
                // The closure fields are copied too, which is how the closure dialog's result
                // reaches the row.
                SharedObject.MarineCorrectiveActionDetails.SelectedItem.ClosureComments = viewModelMarine.ClosureComments;
                SharedObject.MarineCorrectiveActionDetails.SelectedItem.ClosureDate = viewModelMarine.ClosureDate;
                SharedObject.MarineCorrectiveActionDetails.SelectedItem.ClosedBy = viewModelMarine.ClosedBy;
                SharedObject.MarineCorrectiveActionDetails.SelectedItem.LinksCount = viewModelMarine.LinksCount;
                SharedObject.MarineCorrectiveActionDetails.SelectedItem.ModuleAssociations = viewModelMarine.ModuleAssociations;
                // Linked lists are replaced with fresh copies, not merged; a null list from the
                // dialog clears the row's list.
                SharedObject.MarineCorrectiveActionDetails.SelectedItem.LinkedRequisition = viewModelMarine.LinkedRequisition != null ? GetRequitionList(viewModelMarine.LinkedRequisition.ToList()) : null;
                SharedObject.MarineCorrectiveActionDetails.SelectedItem.LinkedFinding = viewModelMarine.LinkedFinding != null ? GetFindingList(viewModelMarine.LinkedFinding.ToList()) : null;
                SharedObject.MarineCorrectiveActionDetails.SelectedItem.LinkedWorkOrder = viewModelMarine.LinkedWorkOrder != null ? GetWorkOrderList(viewModelMarine.LinkedWorkOrder.ToList()) : null;
                SharedObject.MarineCorrectiveActionDetails.SelectedItem.LinkedDrills = viewModelMarine.LinkedDrills != null ? GetDrillsList(viewModelMarine.LinkedDrills.ToList()) : null;
                SharedObject.MarineCorrectiveActionDetails.SelectedItem.LinkedTechnicalCircular = viewModelMarine.LinkedTechnicalCircular != null ? GetTechnicalCircularList(viewModelMarine.LinkedTechnicalCircular.ToList()) : null;
                SharedObject.MarineCorrectiveActionDetails.SelectedItem.ActionAttachment = viewModelMarine.ActionAttachment != null ? GetActionAttachmentList(viewModelMarine.ActionAttachment.ToList()) : null;
                // Closure attachments go through the closure-specific rebuild so they keep the
                // corrective-action-report category.
                SharedObject.MarineCorrectiveActionDetails.SelectedItem.ActionClosureAttachment = viewModelMarine.ActionClosureAttachment != null ? GetActionAttachmentClosureList(viewModelMarine.ActionClosureAttachment.ToList()) : null;
                // Recomputes the row's responsibility display now that rank, role or position may
                // have changed.
                SharedObject.MarineCorrectiveActionDetails.SelectedItem.SetResponsibilityName();
            }

            RaiseCommandChange();
        }

        #endregion

        #region Delete Corrective Action

        /// <summary>
        /// Needs both the security-key permission and an Open selected action; deleting a closed
        /// action is never offered.
        /// </summary>
        private bool CanDeleteCorrectiveAction()
        {
            return VMService.ModuleService.GetSecurityKey("DefectManager", "8CF969C5-7A68-49FD-97A6-8CDA940EA659").Permission
                && !string.IsNullOrWhiteSpace(_vesselId)
                && _sharedObject != null
                && _sharedObject.MarineCorrectiveActionDetails != null
                && _sharedObject.MarineCorrectiveActionDetails.Any()
                && _sharedObject.MarineCorrectiveActionDetails.SelectedItem != null
                && _sharedObject.MarineCorrectiveActionDetails.SelectedItem.VlkIdStatus == EnumsHelper.GetKeyValue(CorrectiveActionStatus.Open);
        }

        /// <summary>
        /// Deletion is soft: after the user confirms, the row stays in the collection flagged
        /// IsDeleted. Counts, link flattening and the closure logic all skip rows flagged this way.
        /// The save filter excludes deleted rows that have no MacId, so an action added and deleted
        /// before any save is never sent.
        /// </summary>
        private void DeleteCorrectiveAction()
        {
            VMService.DialogService.Confirm("Are you sure you want to delete selected item?", (obj) =>
            {
                if (obj.HasValue && obj.Value)
                {
                    SharedObject.MarineCorrectiveActionDetails.SelectedItem.IsDeleted = true;
                    // Clearing the selection disables edit, delete, view and closure until the
                    // user picks another row.
                    _sharedObject.MarineCorrectiveActionDetails.SelectedItem = null;
                    SetHeaderCount();
                    AddIsDirty();
                }
            });

            RaiseCommandChange();
        }

        #endregion

        #region View Corrective Action

        /// <summary>
        /// Only a selection is required, so closed actions can still be opened for reading.
        /// </summary>
        private bool CanViewCorrectiveAction()
        {
            return !string.IsNullOrWhiteSpace(_vesselId)
                && _sharedObject != null
                && _sharedObject.MarineCorrectiveActionDetails != null
                && _sharedObject.MarineCorrectiveActionDetails.Any()
                && _sharedObject.MarineCorrectiveActionDetails.SelectedItem != null;
        }

        /// <summary>
        /// No callbacks are passed, so nothing the view dialog does can change the grid.
        /// </summary>
        private void ViewCorrectiveAction()
        {
            VMService.ModuleNavigationService.DefectManager.NavigateToAddEditDefectCorrectiveActionDialogView(NavigationContext, new DefectManagerStartParameter
            {
                VesselId = _vesselId,
                DwoId = _sharedObject.DwoId,
                ComponentId = _sharedObject.PtrId,
                CategoryId = _sharedObject.PgrId,
                SystemId = _systemId,
                ParentComponentId = _parentComponetId,
                MarineCorrectiveAction = SharedObject.MarineCorrectiveActionDetails.SelectedItem,
                IsViewMode = true
            });
        }
        #endregion

        #region Closure Corrective Action

        /// <summary>
        /// Unlike edit and delete, this does not check the status, so a closed action can be opened
        /// here to read its closure details.
        /// </summary>
        private bool CanClosureCorrectiveAction()
        {
            return VMService.ModuleService.GetSecurityKey("DefectManager", "D0463C15-9EC0-4C01-A853-CAE47C0221B0").Permission
                && !string.IsNullOrWhiteSpace(_vesselId)
                && _sharedObject != null
                && _sharedObject.MarineCorrectiveActionDetails != null
                && _sharedObject.MarineCorrectiveActionDetails.Any()
                && _sharedObject.MarineCorrectiveActionDetails.SelectedItem != null;
        }

        /// <summary>
        /// Opens the closure dialog for the selected action, read-only when that action is already
        /// Closed. Its result goes through OnEditSaveChanged.
        /// </summary>
        private void ClosureCorrectiveAction()
        {
            DefectManagerStartParameter defectManagerStartParameter = new DefectManagerStartParameter
            {
                VesselId = _vesselId,
                DwoId = _sharedObject.DwoId,
                ComponentId = _sharedObject.PtrId,
                CategoryId = _sharedObject.PgrId,
                SystemId = _systemId,
                ParentComponentId = _parentComponetId,
                OnSaveChanged = OnEditSaveChanged,
                MarineCorrectiveAction = SharedObject.MarineCorrectiveActionDetails.SelectedItem,
                IsViewMode = SharedObject.MarineCorrectiveActionDetails.SelectedItem.VlkIdStatus == EnumsHelper.GetKeyValue(CorrectiveActionStatus.Closed)
            };

            // Save-and-continue is offered only when more than one live action is still Open. With
            // three open actions it is enabled; with one it is not, because nothing would remain
            // to continue to.
            if (SharedObject.MarineCorrectiveActionDetails.Count(x => !x.IsDeleted && x.VlkIdStatus == EnumsHelper.GetKeyValue(CorrectiveActionStatus.Open)) > 1)
            {
                defectManagerStartParameter.IsSaveContinue = true;
                defectManagerStartParameter.OnSaveContinueChanged = OnEditSaveContinueChanged;
            }

            VMService.ModuleNavigationService.DefectManager.NavigateToAddEditDefectCorrectiveActionClosureDialogView(NavigationContext, defectManagerStartParameter);
        }

        /// <summary>
        /// Applies the closure result, then moves the selection to the first live Open action and
        /// reopens the closure dialog for it. If A and B are open and A is closed, B is selected
        /// next. When B opens, only one action is open, so its dialog comes without
        /// save-and-continue. When no open action remains, the chain stops.
        /// </summary>
        private void OnEditSaveContinueChanged(object obj)
        {
            OnEditSaveChanged(obj);

            if (_sharedObject != null && SharedObject.MarineCorrectiveActionDetails != null && SharedObject.MarineCorrectiveActionDetails.Any(x => !x.IsDeleted && x.VlkIdStatus == EnumsHelper.GetKeyValue(CorrectiveActionStatus.Open)))
            {
                SharedObject.MarineCorrectiveActionDetails.SelectedItem = SharedObject.MarineCorrectiveActionDetails.FirstOrDefault(x => !x.IsDeleted && x.VlkIdStatus == EnumsHelper.GetKeyValue(CorrectiveActionStatus.Open));

                ClosureCorrectiveAction();
            }
        }

        #endregion

        #region Save Corrective Action Details

        /// <summary>
        /// Sends the new and changed actions for the given defect id and returns true only if the
        /// server reports success. It returns false when there is no shared object, no rows, a
        /// blank dwoId, nothing to send, a cancelled call or a failed response. On success, each
        /// sent row receives its MacId through RowIdentifier matching, and then its attachments are
        /// uploaded under that id.
        /// </summary>
        public async Task<bool> SaveCorrectionActionDetails(string dwoId)
        {
            bool res = false;

            if (_sharedObject != null
                && _sharedObject.MarineCorrectiveActionDetails != null
                && _sharedObject.MarineCorrectiveActionDetails.Any()
                && !string.IsNullOrWhiteSpace(dwoId))
            {
                SaveMarineCorrectiveActionRequest request = new SaveMarineCorrectiveActionRequest();

                request.VesId = _vesselId;
                request.SourceId = dwoId;
                request.VlkIdSourceType = EnumsHelper.GetKeyValue(CorrectiveActionSource.Defect);
                // A row is sent when it has no MacId and is not deleted, which covers new rows, or
                // when it has a MacId and is dirty, which covers edits and deletions. For example,
                // a new live row is sent, a new deleted row is skipped, and an untouched existing
                // row is skipped.
                request.CorrectiveActionDetails = _sharedObject.MarineCorrectiveActionDetails
                   .Where(x => (string.IsNullOrWhiteSpace(x.MacId) && !x.IsDeleted) || (!string.IsNullOrWhiteSpace(x.MacId) && x.IsDirty))
                   .Select(y => y.Entity)
                   .ToList();

                if (request != null && request.CorrectiveActionDetails.Any())
                {
                    UpdateResponse<SaveMarineCorrectiveActionRequest> response = null;

                    // The busy indicator is removed in the finally block, so it is cleared even
                    // when the call throws.
                    AddIsBusy();

                    try
                    {
                        response = await VMService.DataService.SSMarineAPI.SaveCorrectiveActionDetail(request, GetCurrentCancellationToken());
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // Success also requires a vessel id, because the attachment uploads below are
                    // keyed by it.
                    if (response != null && response.OperationSuccess && !string.IsNullOrWhiteSpace(_vesselId))
                    {
                        res = true;

                        foreach (var item in _sharedObject.MarineCorrectiveActionDetails)
                        {
                            // Only rows that appear in the response receive a MacId; rows that
                            // were not sent keep whatever id they had and upload nothing.
                            if (item != null && response.Result.CorrectiveActionDetails.Any(x => x.RowIdentifier.Equals(item.RowIdentifier)))
                            {
                                item.MacId = response.Result.CorrectiveActionDetails.FirstOrDefault(x => x.RowIdentifier.Equals(item.RowIdentifier)).MacId;

                                if (item.ActionAttachment != null && item.ActionAttachment.Any() && !string.IsNullOrWhiteSpace(item.MacId))
                                {
                                    // Attachments that already exist on the server, meaning they
                                    // have a DatId, and are flagged deleted get marked dirty
                                    // before the upload call. Attachments without a DatId are not
                                    // affected by this step.
                                    item.ActionAttachment.Where(x => !string.IsNullOrWhiteSpace(x.DatId) && x.IsDeleted).ForEach(x => x.AddIsDirty());

                                    // Module details are fetched before the upload, and the upload
                                    // uses the freshly assigned MacId as the attachments' source.
                                    await item.ActionAttachment.GetModuleDetailForAttachment();
                                    await item.ActionAttachment.UploadAttachments(_vesselId, item.MacId, DocumentCategory.DefectActionReport);
                                }

                                // Closure attachments follow the same steps as action attachments
                                // but are uploaded under the corrective-action-report category.
                                if (item.ActionClosureAttachment!=null && item.ActionClosureAttachment.Any() && !string.IsNullOrWhiteSpace(item.MacId))
                                {
                                    item.ActionClosureAttachment.Where(x => !string.IsNullOrWhiteSpace(x.DatId) && x.IsDeleted).ForEach(x => x.AddIsDirty());

                                    await item.ActionClosureAttachment.GetModuleDetailForAttachment();
                                    await item.ActionClosureAttachment.UploadAttachments(_vesselId, item.MacId, DocumentCategory.DefectCorrectiveActionReport);
                                }
                            }
                        }
                    }
                }
            }

            return res;
        }

        #endregion

        #region Set Header Count
        /// <summary>
        /// Sets ActionListCount to the number of non-deleted actions; with four rows, one of them
        /// deleted, the count is 3.
        /// </summary>
        private void SetHeaderCount()
        {
            if (_sharedObject != null && _sharedObject.MarineCorrectiveActionDetails != null
            && _sharedObject.MarineCorrectiveActionDetails.Any())
            {
                _sharedObject.MarineCorrectiveActionDetails.ActionListCount = _sharedObject.MarineCorrectiveActionDetails
                  .Count(x => !x.IsDeleted);
            }
            else
            {
                _sharedObject.MarineCorrectiveActionDetails.ActionListCount = 0;
            }
        }
        #endregion

        #region Set and Clear Shared Object Links

        /// <summary>
        /// Rebuilds the shared object's five aggregate link collections from the live actions. It
        /// clears them first so repeated calls never duplicate entries, and creates any that are
        /// missing. The early return for a collection with no live actions skips
        /// _updateLinksTabCount.
        /// </summary>
        private void SetSharedObjectLinks()
        {
            ClearSharedObjectLinks();

            if (SharedObject != null && SharedObject.MarineCorrectiveActionDetails != null)
            {
                if (SharedObject.CorrectiveActionLinkedFinding == null)
                {
                    SharedObject.CorrectiveActionLinkedFinding = new SpecialisedObservableCollection<LinkedInspectionFindingsResponseViewModel>(NavigationContext);
                }

                if (SharedObject.CorrectiveActionLinkedRequisition == null)
                {
                    SharedObject.CorrectiveActionLinkedRequisition = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>(NavigationContext);
                }

                if (SharedObject.CorrectiveActionLinkedWorkOrder == null)
                {
                    SharedObject.CorrectiveActionLinkedWorkOrder = new SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel>(NavigationContext);
                }

                if (SharedObject.CorrectiveActionLinkedDrillsAndCampaigns == null)
                {
                    SharedObject.CorrectiveActionLinkedDrillsAndCampaigns = new SpecialisedObservableCollection<LinkedDrillCampaignResponseViewModel>(NavigationContext);
                }

                if (SharedObject.CorrectiveActionLinkedTechnicalCircular == null)
                {
                    SharedObject.CorrectiveActionLinkedTechnicalCircular = new SpecialisedObservableCollection<LinkedDocumentManagerResponseViewModel>(NavigationContext);
                }

                if (!SharedObject.MarineCorrectiveActionDetails.Any(x => !x.IsDeleted))
                {
                    return;
                }

                // The link objects are added as the same instances held by each action, so the
                // AdditionalDetail tags are written onto the actions' own links as well. Each
                // non-deleted link is tagged with its action's title and RowIdentifier, so other
                // tabs can tell which action it came from.
                SharedObject.MarineCorrectiveActionDetails.Where(x => !x.IsDeleted)
                    .ToList()
                    .ForEach(x =>
                {
                    if (x.LinkedFinding != null && x.LinkedFinding.Any(y => !y.IsDeleted))
                    {
                        x.LinkedFinding.Where(y => !y.IsDeleted).ToList().ForEach(finding =>
                        {
                            finding.AdditionalDetail = x.ActionTitle;
                            finding.AdditionalDetailRowIdentifier = x.RowIdentifier;
                            SharedObject.CorrectiveActionLinkedFinding.Add(finding);
                        });
                    }

                    if (x.LinkedRequisition != null && x.LinkedRequisition.Any(y => !y.IsDeleted))
                    {
                        x.LinkedRequisition.Where(y => !y.IsDeleted).ToList().ForEach(req =>
                        {
                            req.AdditionalDetail = x.ActionTitle;
                            req.AdditionalDetailRowIdentifier = x.RowIdentifier;
                            SharedObject.CorrectiveActionLinkedRequisition.Add(req);
                        });
                    }

                    if (x.LinkedWorkOrder != null && x.LinkedWorkOrder.Any(y => !y.IsDeleted))
                    {
                        x.LinkedWorkOrder.Where(y => !y.IsDeleted).ToList().ForEach(workOrder =>
                        {
                            workOrder.AdditionalDetail = x.ActionTitle;
                            workOrder.AdditionalDetailRowIdentifier = x.RowIdentifier;
                            SharedObject.CorrectiveActionLinkedWorkOrder.Add(workOrder);
                        });
                    }

                    if (x.LinkedDrills != null && x.LinkedDrills.Any(y => !y.IsDeleted))
                    {
                        x.LinkedDrills.Where(y => !y.IsDeleted).ToList().ForEach(drill =>
                        {
                            drill.AdditionalDetail = x.ActionTitle;
                            drill.AdditionalDetailRowIdentifier = x.RowIdentifier;
                            SharedObject.CorrectiveActionLinkedDrillsAndCampaigns.Add(drill);
                        });
                    }

                    if (x.LinkedTechnicalCircular != null && x.LinkedTechnicalCircular.Any(y => !y.IsDeleted))
                    {
                        x.LinkedTechnicalCircular.Where(y => !y.IsDeleted).ToList().ForEach(doc =>
                        {
                            doc.AdditionalDetail = x.ActionTitle;
                            doc.AdditionalDetailRowIdentifier = x.RowIdentifier;
                            SharedObject.CorrectiveActionLinkedTechnicalCircular.Add(doc);
                        });
                    }
                }
                );
            }

            if (_updateLinksTabCount != null)
            {
                _updateLinksTabCount();
            }
        }

        /// <summary>
        /// Only the contents are cleared; the collection instances are kept, so anything bound to
        /// them stays attached.
        /// </summary>
        private void ClearSharedObjectLinks()
        {
            if (SharedObject.CorrectiveActionLinkedFinding != null)
            {
                SharedObject.CorrectiveActionLinkedFinding.Clear();
            }

            if (SharedObject.CorrectiveActionLinkedRequisition != null)
            {
                SharedObject.CorrectiveActionLinkedRequisition.Clear();
            }

            if (SharedObject.CorrectiveActionLinkedWorkOrder != null)
            {
                SharedObject.CorrectiveActionLinkedWorkOrder.Clear();
            }

            if (SharedObject.CorrectiveActionLinkedDrillsAndCampaigns != null)
            {
                SharedObject.CorrectiveActionLinkedDrillsAndCampaigns.Clear();
            }

            if (SharedObject.CorrectiveActionLinkedTechnicalCircular != null)
            {
                SharedObject.CorrectiveActionLinkedTechnicalCircular.Clear();
            }
        }

        #endregion

        /// <summary>
        /// Drops the command references and this tab's reference to the shared object, then lets
        /// the base class finish. The shared object's contents are left unchanged.
        /// </summary>
        public override void Cleanup()
        {
            if (_addCorrectiveActionCommand != null)
            {
                _addCorrectiveActionCommand = null;
            }

            if (_editCorrectiveActionCommand != null)
            {
                _editCorrectiveActionCommand = null;
            }

            if (_viewCorrectiveActionCommand != null)
            {
                _viewCorrectiveActionCommand = null;
            }

            if (_deleteCorrectiveActionCommand != null)
            {
                _deleteCorrectiveActionCommand = null;
            }

            if (_closureCorrectiveActionCommand != null)
            {
                _closureCorrectiveActionCommand = null;
            }

            if (_sharedObject != null)
            {
                _sharedObject = null;
            }

            base.Cleanup();
        }
    }
}
