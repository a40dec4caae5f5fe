/*
 * Drives one wizard step of a requisition: free-text notes, supporting documents, and links to
 * defects, work orders and certificates, all kept on the shared wizard object. The constructor
 * registers messenger handlers under tokens built from ID. The link commands open dialogs with ID
 * as ParentId, so the dialogs' replies reach OnDefectLinked, OnWorkOrderLinked or
 * OnCertficatesLinked, which merge them into the shared lists and recount AdditionalDetailsCount.
 * For service orders, OnSelected rebuilds the generated system text, GoNext stores it ahead of the
 * user's notes with a ¶¶¶¶ separator, and the constructor splits that apart again. Cleanup
 * unregisters the same tokens.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.CommonLinkCertificate;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

using EvraTo.Contracts.Custom.Common;
using DefectManagerDataContract = EvraTo.Contracts.Custom.DefectManager;
using PlannedMaintenanceDataContract = EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    /// <summary>
    /// Link lists, the combined notes and the final attachments list are written to SharedData.
    /// This class keeps only the editable note texts, the documents list, the link menu and the
    /// cached commands.
    /// </summary>
    public class RequisitionNotesAttachmentsWizardStepViewModel : WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>
    {
        #region Variables
        private string _notes;
        private List<string> _mappedComponentList;
        private List<String> _accessoryWorkList;
        /// <summary>
        /// Vessel id given to the constructor and set on every SupportingDocumentsListViewModel
        /// this step creates, both in the constructor and in DocumentAdded.
        /// </summary>
        private string _vesselId;
        private List<MenuItem> _linkMenu;
        private string _orderNotes;
        private SupportingDocumentsListViewModel _items;
        private bool _isService;
        private string _systemNotes;
        private RelayCommand _linkDefectCommand;
        private RelayCommand _linkWorkOrderCommand;
        private RelayCommand _linkCertificatesCommand;
        public RelayCommand _navigateComponentDetailCommand;

        #endregion

        #region Properties
        /// <summary>
        /// Menu of link targets built once by InitialiseLinkMenuItem; its entries depend on
        /// IsService at the time that method runs.
        /// </summary>
        public List<MenuItem> LinkMenu
        {
            get
            {
                return _linkMenu;
            }

            set
            {
                Set(() => LinkMenu, ref _linkMenu, value);
            }
        }

        /// <summary>
        /// User-editable part of the notes. For service orders it is the text after the last ¶¶¶¶
        /// separator, and GoNext writes it back into SharedData.OrderNotes.
        /// </summary>
        public string OrderNotes
        {
            get
            {
                return _orderNotes;
            }

            set
            {
                Set(() => OrderNotes, ref _orderNotes, value);
            }
        }
        /// <summary>
        /// Supporting documents list. DocumentAdded recreates it if it is null, GoNext hands the
        /// same instance to SharedData.AttachmentsList, and Cleanup tears it down.
        /// </summary>
        public SupportingDocumentsListViewModel Items
        {
            get
            {
                return _items;
            }

            set
            {
                Set(() => Items, ref _items, value);
            }
        }

        public bool IsService
        {
            get
            {
                return _isService;
            }

            set
            {
                Set(() => IsService, ref _isService, value);
            }
        }
        /// <summary>
        /// Generated service text kept apart from OrderNotes; OnSelected rebuilds it from service
        /// details, mapped components and accessory work, and caps it at 3000 characters.
        /// </summary>
        public string SystemNotes
        {
            get
            {
                return _systemNotes;
            }

            set
            {
                Set(() => SystemNotes, ref _systemNotes, value);
            }
        }

        /// <summary>
        /// Each command is created on first access and cached in its field; Cleanup nulls the
        /// fields, so any later access builds a new instance.
        /// </summary>
        public RelayCommand LinkDefectCommand
        {
            get
            {
                // CanLinkDefect returns true, so this command is always enabled.
                return _linkDefectCommand ?? (_linkDefectCommand = new RelayCommand(LinkDefect, CanLinkDefect));
            }
        }

        public RelayCommand LinkWorkOrderCommand
        {
            get
            {
                return _linkWorkOrderCommand ?? (_linkWorkOrderCommand = new RelayCommand(LinkedWorkOrder));
            }
        }

        public RelayCommand LinkCertificatesCommand
        {
            get
            {
                return _linkCertificatesCommand ?? (_linkCertificatesCommand = new RelayCommand(LinkCertificates));
            }
        }

        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Subscribes before any dialog can be opened, because the link commands pass ID as
        /// ParentId and the replies arrive on ID-based tokens. The suffixes keep the document,
        /// defect and work-order messages apart; the certificate reply uses ID alone.
        /// </summary>
        public RequisitionNotesAttachmentsWizardStepViewModel(INavigationContext context, Action raiseCommandChangesAction, CreateRequisitionRequestViewModelWrapper sharedObject, int index, string vesselId) : base(context, "Attachment & Links", raiseCommandChangesAction, sharedObject, index)
        {
            _vesselId = vesselId;
            Messenger.Default.Register<EntityChangedMessage<SupportingDocumentViewModel>>(this, ID + "AddDocument", DocumentAdded);
            Messenger.Default.Register<EntityChangedMessage<SupportingDocumentViewModel>>(this, ID + "UpdateDocument", UpdateDocument);
            Messenger.Default.Register<List<DefectWorkBasketResponseViewModel>>(this, ID + "LinkDefect", OnDefectLinked);
            Messenger.Default.Register<List<PlannedMaintenanceDataContract.WorkBasketDetailResponse>>(this, ID + "LinkWorkOrders", OnWorkOrderLinked);
            Messenger.Default.Register<List<CertificatePreview>>(this, ID, OnCertficatesLinked);

            // The order number is passed only in edit mode, copies included, so a brand-new
            // requisition gets a list with no order number.
            Items = new SupportingDocumentsListViewModel(NavigationContext, SharedData.AccountingCompanyId, SharedData.IsEditMode ? SharedData.OrderNumber : null, true, SubModule.REQUISITION, null, ID) { VesselId = _vesselId };

            // An edited order that is not a copy refreshes its list. New orders and copies start
            // GetDataAsync without awaiting it, so the constructor returns before that data
            // arrives.
            if (SharedData.IsEditMode && !SharedData.IsCopyOrder)
            {
                Items.Refresh();
            }
            else
            {
                var getDataTask = Items.GetDataAsync();
            }
            if (SharedData != null)
            {                
                // Existing links are fetched only for a saved order that is not a copy; the task
                // is not awaited, so the link lists fill in after construction.
                if (!SharedData.IsCopyOrder && !string.IsNullOrWhiteSpace(SharedData.OrderId))
                {
                    var getlinkItemsTask = GetLinks();
                }
            }
            IsService = SharedData.OrderType == PurchaseOrderType.Service;
            // Stored service notes may hold generated text and user text joined by ¶¶¶¶. ¶ is not
            // a regex metacharacter, so Regex.Split treats the pattern literally.
            if (SharedData.OrderType == PurchaseOrderType.Service && !string.IsNullOrWhiteSpace(SharedData.OrderNotes))
            {
                if (SharedData.OrderNotes.Contains("¶¶¶¶"))
                {
                    // Contains guarantees at least two parts. Example: "A¶¶¶¶B" splits into
                    // ["A","B"], giving SystemNotes "A" and OrderNotes "B".
                    if (Regex.Split(SharedData.OrderNotes, "¶¶¶¶").Count()==2)
                    {
                        SystemNotes = Regex.Split(SharedData.OrderNotes, "¶¶¶¶")[0];
                        OrderNotes = Regex.Split(SharedData.OrderNotes, "¶¶¶¶")[1];
                    }
                    else
                    {
                        // Three or more parts arise when GoNext appends a second separator to a
                        // CompleteNote that already ends with one. Example: "S¶¶¶¶¶¶¶¶N" splits
                        // into ["S","","N"], so SystemNotes is "S" + "" = "S" and OrderNotes is
                        // "N". With component text, the middle part is that text, and joining
                        // parts 0 and 1 rebuilds SystemNotes without the separator.
                        SystemNotes = Regex.Split(SharedData.OrderNotes, "¶¶¶¶")[0] + Regex.Split(SharedData.OrderNotes, "¶¶¶¶")[1];
                        OrderNotes = (Regex.Split(SharedData.OrderNotes, "¶¶¶¶").Count() > 2) ? Regex.Split(SharedData.OrderNotes, "¶¶¶¶")[2] : null;
                    }                    
                }
                else
                {
                    OrderNotes = SharedData.OrderNotes;
                }
            }
            else
            {
                // Non-service orders, and service orders with blank notes, show the whole stored
                // text as user notes.
                OrderNotes = SharedData.OrderNotes;
            }
            // Runs after IsService is set, because the Certificates menu entry depends on it.
            InitialiseLinkMenuItem();
        }

        /// <summary>
        /// Only for design purposes
        /// </summary>
        public RequisitionNotesAttachmentsWizardStepViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Notes & Attachments", null, null, 3)
        {
            // The designer gets a non-service step with placeholder data; at runtime this
            // constructor sets nothing.
            if (IsInDesignMode)
            {
                IsService = false;
                LoadDummyData();
            }
        }
        #endregion


        #region Methods
        /// <summary>
        /// Loads all three kinds of existing link for the order, then sets the total count once all
        /// three loads have finished.
        /// </summary>
        private async Task GetLinks()
        {
            if (SharedData != null)
            {
                var token = GetCurrentCancellationToken();
                // The three requests run concurrently and share one cancellation token. Each one
                // only appends to its own SharedData list.
                await Task.WhenAll(GetLinkedDefects(token),GetLinkedWorkOrders(token), GetLinkedCertificates(token));
                // Null IsDeleted on a certificate counts as not deleted. Example: 2 work orders
                // with 1 deleted, 3 live defects and a null certificate list give 1 + 3 + 0 = 4.
                SharedData.AdditionalDetailsCount = (SharedData.WorkOrderList != null ? SharedData.WorkOrderList.Count(x => !x.IsDeleted) : 0) + (SharedData.LinkedDefects != null ? SharedData.LinkedDefects.Count(x => !x.IsDeleted) : 0) + (SharedData.CertificateList != null? SharedData.CertificateList.Count(x=> !(x.IsDeleted ?? false)):0);
            }
            
        }
        private async Task GetLinkedWorkOrders(CancellationToken token)
        {
            if (SharedData != null)
            {
                List<LinkedWorkOrderDetail> response = null;
                LinkedModuleDetailRequest request = new LinkedModuleDetailRequest()
                {
                    AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.PMS),
                    RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.WorkOrder),
                    SourceId = SharedData.OrderId,
                    SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Requisition),
                    VesselId = SharedData.VesselId,
                };
                try
                {
                    // Cancellation is swallowed here and leaves response null, so nothing is
                    // added.
                    response = await VMService.DataService.VesselPMSService.GetLinkedWorkOrders(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled or empty result leaves the list untouched. Otherwise entries are
                // appended, and the list is created only if it was null.
                if (response != null && response.Any())
                {
                    InitialiseWorkOrderList();
                    // UpdateAdditionalDetailsCount is each entry's OnDeletedChanged callback.
                    // Defects and certificates get the same callback, so all three lists feed one
                    // count.
                    SharedData.WorkOrderList.AddRange(response.Select(x => new LinkedWorkOrderDetailViewModel(x, NavigationContext) { VesselId = SharedData.VesselId , OnDeletedChanged = UpdateAdditionalDetailsCount}));                    
                }
            }
        }

        private async Task GetLinkedDefects(CancellationToken token)
        {
            List<DefectManagerDataContract.LinkedDefect> response = null;
            if (SharedData != null)
            {
                GetMappedDefectDetailRequest request = new GetMappedDefectDetailRequest()
                {
                    VesselId = SharedData.VesselId,
                    OrderId = SharedData.OrderId,
                };
                // There is no try block here, so an exception from this call, cancellation
                // included, propagates through Task.WhenAll in GetLinks.
                response = await VMService.DataService.VesselServiceCoreAPI.GetMappedDefectDetail(request, token);
            }

            if (response != null && response.Any())
            {
                InitialiseDefectList();
                SharedData.LinkedDefects.AddRange(response.Select(x => new LinkedDefectViewModel(x,NavigationContext) { VesselId = SharedData.VesselId, OnDeletedChanged = UpdateAdditionalDetailsCount }));
            }
        }

        private async Task GetLinkedCertificates(CancellationToken token)
        {
            List<LinkedOrdersCertificateResponse> response = null;
            LinkedOrdersModuleDetailRequest request = new LinkedOrdersModuleDetailRequest()
            {
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.CERTIFICATE),
                CoyId = SharedData.AccountingCompanyId,
                OrderNumber = SharedData.OrderNumber,
                VesselId = SharedData.VesselId,
            };
            // The busy indicator is added before the call, and the finally block removes it
            // whether the call succeeds, is cancelled or throws.
            AddIsBusy();
            try
            {
                response = await VMService.DataService.SSMarineAPI.GetLinkedOrdersCertificates(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                InitialiseCertificateList();
                // Each response row is copied into a new CertificatePreview with matching field
                // names. It is wrapped in the same view model type that OnCertficatesLinked uses,
                // so both paths can be compared by VesselCertificateId.
                SharedData.CertificateList.AddRange(response.Select(wo => new CommonVesselCertificatePreviewViewModel(NavigationContext, new CertificatePreview()
                {
                    VmaId = wo.VmaId,
                    CertificateId = wo.CertificateId,
                    CertificateImpact = wo.CertificateImpact,
                    CertificateNumber = wo.CertificateNumber,
                    CertificateType = wo.CertificateType,
                    DateFrom = wo.DateFrom,
                    DateTo = wo.DateTo,
                    Name = wo.Name,
                    VesselCertificateId = wo.VesselCertificateId,
                    VesselCertificateLogId = wo.VesselCertificateLogId,
                    VesselId = wo.VesselId,
                    WindowAfterExpiry = wo.WindowAfterExpiry,
                    WindowBeforeExpiry = wo.WindowBeforeExpiry
                }, false)
                { OnDeletedChanged = UpdateAdditionalDetailsCount }));
            }
        }

        private void InitialiseLinkMenuItem()
        {
            LinkMenu = new List<MenuItem>();
            // Certificates can be linked only on service orders, and that entry comes first in the
            // menu; Defect and Work Order are always added.
            if (IsService)
            {
                LinkMenu.Add(new MenuItem()
                {
                    Command = LinkCertificatesCommand,
                    Label = "Certificates",
                    ToolTip = "Certificates",
                    Icon = null
                });
            }
            LinkMenu.Add(new MenuItem()
            {
                Command = LinkDefectCommand,
                Label = "Defect",
                ToolTip = "Defect",
                Icon = null
            });
            LinkMenu.Add(new MenuItem()
            {
                Command = LinkWorkOrderCommand,
                Label = "Work Order",
                ToolTip = "Work Order",
                Icon = null
            });
        }
        /// <summary>
        /// Only VesselId and ParentId are sent. The dialog's reply comes back on the plain ID token
        /// to OnCertficatesLinked.
        /// </summary>
        private void LinkCertificates()
        {
            if (SharedData != null)
            {
                CommonViewNavigationParameter parameters = new CommonViewNavigationParameter
                {
                    VesselId = SharedData.VesselId,
                    ParentId = ID,
                };                
                VMService.ModuleNavigationService.Common.NavigateCommonLinkCertificateDialogView(NavigationContext, parameters);
            }
        }
        private bool CanLinkDefect()
        {
            return true;
        }
        private void LinkDefect()
        {
            if (SharedData != null)
            {
                // SourceId carries the order id. DefectIds lists the DwoId values of non-deleted
                // links, or is null when the list is null or empty.
                Dictionary<string, object> parameters = new Dictionary<string, object>()
            {
                { "ParentId", ID },
                { "VesselId", SharedData.VesselId },
                { "VesselName", SharedData.VesselName },
                { "SourceId", SharedData.OrderId },
                { "DefectIds",  (SharedData.LinkedDefects != null && SharedData.LinkedDefects.Any()) ? SharedData.LinkedDefects.Where(x=> !x.IsDeleted).Select(defect => defect.DwoId).ToList() : null }
            };
                VMService.ModuleNavigationService.Common.NavigateLinkVesselDefectsDialog(NavigationContext, parameters);
            }       
        }
        /// <summary>
        /// Unlike LinkDefect, no SourceId is sent. LinkedWorkOrders holds the WorkOrderId values of
        /// non-deleted entries, or null when the list is null or empty.
        /// </summary>
        private Dictionary<string, object> GetWorkOrderParameters()
        {
            return new Dictionary<string, object>()
            {
                { "ParentId", ID },
                { "VesselId", SharedData.VesselId },
                { "VesselName", SharedData.VesselName },
                { "LinkedWorkOrders",  (SharedData.WorkOrderList != null && SharedData.WorkOrderList.Any()) ? SharedData.WorkOrderList.Where(x=> !x.IsDeleted).Select(order => order.WorkOrderId).ToList() : null }
            };
        }
        private void LinkedWorkOrder()
        {
            if (SharedData != null)
            {
                Dictionary<string, object> parameters = GetWorkOrderParameters();
                VMService.ModuleNavigationService.Common.NavigateLinkWorkOrdersDialog(NavigationContext, parameters);
            }            
        }
        /// <summary>
        /// Merges certificates chosen in the dialog, matching on VesselCertificateId. A null
        /// argument changes nothing, and the count is not refreshed.
        /// </summary>
        private void OnCertficatesLinked(List<CertificatePreview> certificates)
        {
            if (SharedData != null && SharedData.CertificateList == null)
            {
                InitialiseCertificateList();
            }
            if (certificates != null && SharedData != null && SharedData.CertificateList != null)
            {
                certificates.ForEach(x =>
                {
                    // A certificate not yet in the list is added with the recount callback
                    // attached.
                    if (!SharedData.CertificateList.Any(y => y.VesselCertificateId == x.VesselCertificateId))
                    {
                        SharedData.CertificateList.Add(new CommonVesselCertificatePreviewViewModel(NavigationContext, x, false) { OnDeletedChanged = UpdateAdditionalDetailsCount });
                    }
                    else if (SharedData.CertificateList.Any(y => y.VesselCertificateId == x.VesselCertificateId && y.IsDeleted == true))
                    {
                        // A certificate already present but marked deleted is restored instead of
                        // being added twice; one already present and live is left as is.
                        SharedData.CertificateList.FirstOrDefault(y => y.VesselCertificateId == x.VesselCertificateId).IsDeleted = false;
                    }
                });
                UpdateAdditionalDetailsCount();
                // Refreshes the wizard's command states after the link set has changed.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Creates the list only when it is null, so repeated calls never discard existing links;
        /// the work-order and certificate helpers follow the same rule.
        /// </summary>
        private void InitialiseDefectList()
        {
            if (SharedData != null && SharedData.LinkedDefects == null)
            {
                SharedData.LinkedDefects = new SpecialisedObservableCollection<LinkedDefectViewModel>(NavigationContext);
            }
        }
        private void InitialiseWorkOrderList()
        {
            if (SharedData != null && SharedData.WorkOrderList == null)
            {
                SharedData.WorkOrderList = new SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel>(NavigationContext);
            }
        }
        /// <summary>
        /// Merges defects chosen in the dialog, matching on DwoId, in two passes: first add unknown
        /// ones, then restore known ones that were marked deleted.
        /// </summary>
        private void OnDefectLinked(List<DefectWorkBasketResponseViewModel> defects)
        {
            if (SharedData != null && SharedData.LinkedDefects == null)
            {
                InitialiseDefectList();
            }
            if (SharedData != null && SharedData.LinkedDefects != null)
            {
                //Add new defects
                SharedData.LinkedDefects.AddRange
                  (defects.Where(newItem => !SharedData.LinkedDefects.Any(oldItem => oldItem.DwoId.Equals(newItem.DwoId))).Select(defect => new LinkedDefectViewModel(new DefectManagerDataContract.LinkedDefect()
                  {
                      DueDate = defect.Entity.EstimatedCompleteDate,
                      DateCompleted = defect.Entity.ActualCompleteDate,
                      DwoId = defect.Entity.DwoId,
                      DefectNumber = defect.Entity.DefectNumber,
                      StatusShortCode = defect.Status,
                      StatusDescription = defect.StatusDescription,
                      DefectName = defect.Entity.DefectName,
                      DalIdCocStatus = defect.StatusId,
                      ComponentName = defect.ComponentName,
                      Responsibility = defect.Responsibility
                  }, NavigationContext) { VesselId = SharedData.VesselId, OnDeletedChanged = UpdateAdditionalDetailsCount }));
                //Update deleted defect
                SharedData.LinkedDefects.Where(oldItem => defects.Any(newItem => oldItem.DwoId.Equals(newItem.DwoId) && oldItem.IsDeleted)).ForEach(oldItem => oldItem.IsDeleted = false);                
            }
            // The recount runs even when SharedData.LinkedDefects could not be created.
            UpdateAdditionalDetailsCount();
        }
        /// <summary>
        /// Appends every work order the dialog returns as a new entry, maps the dialog's field
        /// names onto LinkedWorkOrderDetail, then marks the step dirty.
        /// </summary>
        private void OnWorkOrderLinked(List<PlannedMaintenanceDataContract.WorkBasketDetailResponse> workOrders)
        {
            if (SharedData != null)
            {
                if (SharedData.WorkOrderList == null)
                {
                    InitialiseWorkOrderList();
                }
                if (SharedData.WorkOrderList != null)
                {
                    // Names differ between the two contracts: SystemAreaId becomes PgrId,
                    // ComponentId becomes PtrId, ScheduleTaskId becomes PstId, Frequency becomes
                    // IntervalValue, and JobName becomes WorkOrderName.
                    SharedData.WorkOrderList.AddRange(workOrders.Select(wo => new LinkedWorkOrderDetailViewModel(new LinkedWorkOrderDetail()
                    {
                        ComponentName = wo.ComponentName,
                        DueDate = wo.DueDate,
                        DwoId = wo.DwoId,
                        IndicationTypeId = wo.WorkOrderIndicationTypeId,
                        IntervalTypeId = wo.JobIntervalTypeId,
                        IntervalTypeShortCode = wo.FrequencyTypeShortCode,
                        IntervalValue = wo.Frequency,
                        JobId = wo.JobId,
                        JobTypeDescription = wo.JobTypeDescription,
                        JobTypeId = wo.JobTypeId,
                        ParentPtrId = wo.ParentPtrId,
                        PgrId = wo.SystemAreaId,
                        PstId = wo.ScheduleTaskId,
                        PtrId = wo.ComponentId,
                        RescheduleCount = wo.RescheduleCount,
                        ResponsibilityRankDescription = wo.ResponsibleRankDescription,
                        ResponsibilityRankShortCode = wo.ResponsibleRankShortCode,
                        StatusDescription = wo.WorkOrderStatusDescription,
                        StatusId = wo.WorkOrderStatusId,
                        WorkOrderId = wo.WorkOrderId,
                        JobTypeShortCode = wo.Type,
                        WorkOrderName = wo.JobName,
                        IntervalTypeDescription = wo.FrequencyType,
                        StatusShortCode = wo.Status
                    }, NavigationContext)
                    {                        
                        // JSA and reschedule fields are set on the wrapper view model, not on the
                        // contract object.
                        JsaPermitRequired = wo.JsaPermitRequired,
                        MappedJsaId = wo.MappedJsaId,
                        JsaRequired = wo.JsaRequired,
                        RescheduleType = wo.RescheduleType,
                        OnDeletedChanged = UpdateAdditionalDetailsCount,
                        VesselId = SharedData.VesselId,                      
                    }).ToList());
                    // SetDetails is called on every entry, including ones added earlier. ToList
                    // iterates over a snapshot of the collection.
                    SharedData.WorkOrderList.ToList().ForEach(wo => wo.SetDetails());
                    AddIsDirty();
                    RaiseCommandChanges();
                }
                UpdateAdditionalDetailsCount();
            }            
        }
        private void InitialiseCertificateList()
        {
            if (SharedData != null && SharedData.CertificateList == null)
            {
                SharedData.CertificateList = new SpecialisedObservableCollection<CommonVesselCertificatePreviewViewModel>(NavigationContext);                
            }
        }
        /// <summary>
        /// Counts the live entries across all three link lists, using the same formula as GetLinks,
        /// and also marks the step dirty. Every link entry calls it when its deleted flag changes.
        /// </summary>
        private void UpdateAdditionalDetailsCount()
        {
            SharedData.AdditionalDetailsCount = (SharedData.WorkOrderList != null ? SharedData.WorkOrderList.Count(x => !x.IsDeleted) : 0) + (SharedData.LinkedDefects != null ? SharedData.LinkedDefects.Count(x => !x.IsDeleted) : 0) + (SharedData.CertificateList != null ? SharedData.CertificateList.Count(x => !(x.IsDeleted ?? false)) : 0);
            AddIsDirty();
        }
        /// <summary>
        /// Opens the mapped component in view mode. It does nothing unless SharedData holds
        /// component details with a non-blank ComponentId.
        /// </summary>
        private void NavigateComponentDetail()
        {
            if (SharedData != null && SharedData.ComponentDetails != null && !string.IsNullOrWhiteSpace(SharedData.ComponentDetails.ComponentId))
            {
                var vesselItem = new UserMenuItem();
                vesselItem.Identifier = SharedData.VesselId;
                // The vessel is passed as a UserMenuItem whose Identifier is the vessel id; the
                // system area and component ids come from ComponentDetails.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, SharedData.ComponentDetails.SystemAreaId, SharedData.ComponentDetails.ComponentId, null, vesselItem, null, isViewMode: true);
            }
        }
        /// <summary>
        /// Copies edited metadata onto the currently selected document; it does nothing without a
        /// list, a selection or a message. A null DatRequiredToSync becomes false.
        /// </summary>
        private void UpdateDocument(EntityChangedMessage<SupportingDocumentViewModel> selectedDocument)
        {
            if (Items != null && Items.SelectedItem != null && selectedDocument != null)
            {
                Items.SelectedItem.Entity.Title = selectedDocument.Entity.DocumentTitle;
                Items.SelectedItem.DocumentTitle = selectedDocument.Entity.DocumentTitle;
                Items.SelectedItem.Comment = selectedDocument.Entity.Comment;
                Items.SelectedItem.DatRequiredToSync = selectedDocument.Entity.DatRequiredToSync ?? false;
                Items.SelectedItem.DctId = selectedDocument.Entity.DctId;
                Items.SelectedItem.CategoryName = selectedDocument.Entity.CategoryName;
            }
        }
        /// <summary>
        /// Handles a document sent on the AddDocument token, recreating the list first if Cleanup
        /// or anything else left it null.
        /// </summary>
        private void DocumentAdded(EntityChangedMessage<SupportingDocumentViewModel> selectedDocument)
        {
            if (Items == null)
            {
                Items = new SupportingDocumentsListViewModel(NavigationContext, SharedData.AccountingCompanyId, SharedData.IsEditMode ? SharedData.OrderNumber : null, true, SubModule.REQUISITION, null, ID) { VesselId = _vesselId };
            }
            if (selectedDocument != null)
            {
                // A document whose NewDocId is not in the list yet is added. A known NewDocId
                // updates the selected item instead, so the same document is never added twice.
                if (!Items.Any(x => x.NewDocId == selectedDocument.Entity.NewDocId))
                {
                    Items.Add(selectedDocument.Entity);
                }
                else if (Items.SelectedItem != null)
                {
                    Items.SelectedItem.Entity.Title = selectedDocument.Entity.DocumentTitle;
                    Items.SelectedItem.DocumentTitle = selectedDocument.Entity.DocumentTitle;
                    Items.SelectedItem.Comment = selectedDocument.Entity.Comment;
                    Items.SelectedItem.DatRequiredToSync = selectedDocument.Entity.DatRequiredToSync ?? false;
                    Items.SelectedItem.DctId = selectedDocument.Entity.DctId;
                    Items.SelectedItem.CategoryName = selectedDocument.Entity.CategoryName;
                }               
            }
        }
        /// <summary>
        /// Design-time only: an empty wrapper, an empty documents list and placeholder notes.
        /// </summary>
        private void LoadDummyData()
        {
            SharedData = new CreateRequisitionRequestViewModelWrapper();
            Items = new SupportingDocumentsListViewModel();
            OrderNotes = "Test";
        }
        #endregion

        #region Command Methods     
        /// <summary>
        /// Only records that the wizard moved backwards; notes and attachments are not written back
        /// on this path.
        /// </summary>
        public override void GoBack()
        {
            SharedData.IsWizardStepBack = true;
        }

        /// <summary>
        /// Writes this step's notes and attachments into SharedData when moving forward.
        /// </summary>
        public override void GoNext()
        {
            if (SharedData.OrderType == PurchaseOrderType.Service && !string.IsNullOrWhiteSpace(SharedData.CompleteNote))
            {
                // CompleteNote from OnSelected already ends with ¶¶¶¶ when the service description
                // is non-blank. Example: "S¶¶¶¶" plus notes "N" gives "S¶¶¶¶¶¶¶¶N", which the
                // constructor splits back into "S" and "N".
                SharedData.OrderNotes = SharedData.CompleteNote + "¶¶¶¶" + OrderNotes ;
            }
            else
            {
                // Blank user notes are stored as null, not as whitespace.
                SharedData.OrderNotes = string.IsNullOrWhiteSpace(OrderNotes) ? null : OrderNotes;
            }

            // Stores a reference to this step's list, so later changes to Items show through
            // SharedData.AttachmentsList.
            SharedData.AttachmentsList = Items;
            SharedData.IsWizardStepBack = false;
        }
        #endregion    

        /// <summary>
        /// Rebuilds the generated text each time the step is selected, so it follows changes made
        /// in earlier steps. For service orders, SystemNotes and CompleteNote receive the same
        /// text, but only CompleteNote gets the separator after the description.
        /// </summary>
        protected override void OnSelected()
        {
            if (SharedData.OrderType == PurchaseOrderType.Service && SharedData.ServiceDetails != null)
            {
                SystemNotes = SharedData.ServiceDetails.ServiceDescription;
                // Reset first so text from an earlier selection is not appended to again.
                SharedData.CompleteNote = null;
                if (!string.IsNullOrWhiteSpace(SystemNotes))
                {
                    // With a blank description, CompleteNote stays null and the appends below
                    // start from null, so no separator comes first.
                    SharedData.CompleteNote = SharedData.ServiceDetails.ServiceDescription + "¶¶¶¶";
                }
                if (SharedData.MappedComponentList != null && SharedData.MappedComponentList.Any())
                {
                    // Example: ServiceName "Overhaul" appends "\n\n Overhaul to be performed
                    // on-\n", followed by one block per non-deleted component.
                    SystemNotes += string.Format("\n\n {0}" + " to be performed on-\n", SharedData.ServiceDetails.ServiceName);
                    SharedData.CompleteNote += string.Format("\n\n {0}" + " to be performed on-\n", SharedData.ServiceDetails.ServiceName);
                    foreach (var item in SharedData.MappedComponentList.Where(x => !x.IsDeleted))
                    {
                        // Each component adds its name, then indented Position, Class Code, Model
                        // (taken from ComponentType) and Maker lines.
                        SystemNotes += string.Format("{0}" + "\n" + " -Position - {1}" + "\n" + " -Class Code - {2}" + "\n" + " -Model - {3}" + "\n" + " -Maker -{4}" + "\n\n ", item.ComponentName, item.Position, item.ClassId, item.ComponentType, item.Maker);
                        SharedData.CompleteNote += string.Format("{0}" + "\n" + " -Position - {1}" + "\n" + " -Class Code - {2}" + "\n" + " -Model - {3}" + "\n" + " -Maker -{4}" + "\n\n ", item.ComponentName, item.Position, item.ClassId, item.ComponentType, item.Maker);
                    }
                }
                // The accessory-work section appears only when at least one item is selected, and
                // it lists only the selected items, one "- name" line each.
                if (SharedData.AccessoryWorkList != null && SharedData.AccessoryWorkList.Any(x => x.IsAccessoryWorkSelected))
                {
                    SystemNotes += string.Format("\n\n" + "Accessory Work for {0}" + "\n", SharedData.ServiceDetails.ServiceName);
                    SharedData.CompleteNote += string.Format("\n\n" + "Accessory Work for {0}" + "\n", SharedData.ServiceDetails.ServiceName);

                    foreach (var item in SharedData.AccessoryWorkList.Where(x => x.IsAccessoryWorkSelected))
                    {
                        SystemNotes += string.Format("- {0}" + "\n", item.AttributeName);                        
                        SharedData.CompleteNote += string.Format("- {0}" + "\n", item.AttributeName);
                    }

                   
                }
            }
           
            
            else
            {    
                // Non-service orders, and service orders without service details, carry the
                // current stored notes forward unchanged.
                SharedData.CompleteNote = SharedData.OrderNotes;
            }
            // Both texts are cut to their first 3000 characters; null, blank or shorter text is
            // kept as is.
            SystemNotes = (!string.IsNullOrWhiteSpace(SystemNotes) && SystemNotes.Length > 3000) ? SystemNotes.Substring(0, 3000) : SystemNotes;
            SharedData.CompleteNote = (!string.IsNullOrWhiteSpace(SharedData.CompleteNote) && SharedData.CompleteNote.Length > 3000) ? SharedData.CompleteNote.Substring(0, 3000) : SharedData.CompleteNote;
            // Raised so the view rereads OrderNotes after selection.
            RaisePropertyChanged(() => OrderNotes);
            
        }

        #region IDisposable Support
        /// <summary>
        /// Unregisters each handler with the same message type, token and method used in the
        /// constructor, then drops the cached commands and clears the owned lists.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<List<DefectWorkBasketResponseViewModel>>(this, ID + "LinkDefect", OnDefectLinked);
            Messenger.Default.Unregister<List<PlannedMaintenanceDataContract.WorkBasketDetailResponse>>(this, ID + "LinkWorkOrders", OnWorkOrderLinked);
            Messenger.Default.Unregister<EntityChangedMessage<SupportingDocumentViewModel>>(this, ID + "AddDocument", DocumentAdded);
            Messenger.Default.Unregister<EntityChangedMessage<SupportingDocumentViewModel>>(this, ID + "UpdateDocument", UpdateDocument);
            Messenger.Default.Unregister<List<CertificatePreview>>(this, ID, OnCertficatesLinked);
            _linkWorkOrderCommand = null;
            _linkDefectCommand = null;
            _linkCertificatesCommand = null;
            // The documents list gets its item cleanup, is emptied and is cleaned up itself before
            // the field is nulled.
            if (_items != null)
            {
                _items.CleanupItems();
                _items.Clear();
                _items.Cleanup();
                _items = null;
            }
            if (_linkMenu != null)
            {
                _linkMenu.Clear();
                _linkMenu = null;
            }
            if (_mappedComponentList != null)
            {
                _mappedComponentList.Clear();
                _mappedComponentList = null;
            }
            if (_accessoryWorkList != null)
            {
                _accessoryWorkList.Clear();
                _accessoryWorkList = null;
            }
            _navigateComponentDetailCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
