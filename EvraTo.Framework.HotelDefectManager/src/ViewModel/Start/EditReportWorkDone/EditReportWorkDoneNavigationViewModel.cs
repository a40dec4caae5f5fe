/*
 * Drives a dialog for editing or viewing the work-done report of a hotel defect work order.
 * Refresh reads its settings from a parameter dictionary, loads the vessel header, the work-order
 * header and the component breadcrumb at the same time, then loads the work order into
 * SharedObject and only then builds the tabs, three of which are handed that same object. Saving
 * validates every tab, copies spare usage into the entity and calls SharedObject.Save. When
 * SharedObject reports a successful save through SaveExecuted, links are saved, attachments
 * uploaded, messages sent and the dialog closed. Tabs and SharedObject call RaiseCommandChanges so
 * that Save is enabled again after each edit.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.EditReportWorkDone
{
    public class EditReportWorkDoneNavigationViewModel : BaseNavigationViewModel
    {
        private string _vesselId;
        private string _hdwoId;
        private string _componentId;
        private string _parentId;
        private EditReportWorkDoneDetailsTabViewModel _detailsTab;
        private EditReportWorkDoneAttachmentsTabViewModel _attachmentTab;
        private ReportedDefectLogDetailViewModel _logTab;
        private EditReportWorkDoneLinksTabViewModel _linksTab;
        private HDMWorkOrderHeaderDetailViewModel _headerDetails;
        private HotelDefectReportWorkOrderViewModel _sharedObject;
        private TabCollectionViewModel _items;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private string _componentHierarchy;
        /// <summary>
        /// Set only through IsInViewMode in ExtractParameters, then passed by value to each tab
        /// when InitialiseTabs runs.
        /// </summary>
        private bool _isInViewMode;
        private RelayCommand _saveCommand;
        private RelayCommand _navigateComponentDetailsCommand;

        public HDMWorkOrderHeaderDetailViewModel HeaderDetails
        {
            get { return _headerDetails; }
            set { Set(() => HeaderDetails, ref _headerDetails, value); }
        }

        public HotelDefectReportWorkOrderViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        public TabCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public string ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            set { Set(() => IsInViewMode, ref _isInViewMode, value); }
        }

        public RelayCommand SaveCommand
        {
            // Built lazily; CanSave is only re-evaluated when RaiseCommandChanges calls
            // RaiseCanExecuteChanged. Cleanup nulls the field, so a later get builds a new
            // command.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        public RelayCommand NavigateComponentDetailsCommand
        {
            get { return _navigateComponentDetailsCommand ?? (_navigateComponentDetailsCommand = new RelayCommand(NavigateComponentDetails)); }
        }

        public EditReportWorkDoneNavigationViewModel()
            : base("Edit Report Work Done", "Edit Report Work Done", (BaseIconViewModel)null)
        {
            if (IsInDesignMode)
            {
                var navigationContext = Common.Services.Default.NavigationContext.DesignContext();
            }
        }

        /// <summary>
        /// The order matters. Parameters are read before the title because the title depends on
        /// IsInViewMode. The work order is loaded after the header so InitialiseShareObject can
        /// copy ComponentName. Tabs come last because they need SharedObject. The vessel header
        /// load takes no token and cannot be cancelled.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            ExtractParameters(parameter);
            SetDialogueTitle();

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            await Task.WhenAll(GetVesselHeaderDetail(), GetHeaderDetails(token), GetComponentHierarchyAsync(token));
            await GetWorkOrderDetails(GetCurrentCancellationToken());
            InitialiseTabs();
        }

        /// <summary>
        /// Each tab's Validate runs before isValid is tested, so every tab gets validated. If the
        /// first tab fails, the later tabs still run and can show their own errors, and the result
        /// stays false.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;
            if (Items != null && Items.Any())
                Items.ToList().ForEach(item => { isValid = item.Validate() && isValid; });

            return base.Validate() && isValid;
        }

        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null) SaveCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        private void InitialiseTabs()
        {
            // ExternalChanges points each tab back at RaiseCommandChanges so edits inside a tab
            // re-enable Save. _sharedObject is never null here because InitialiseShareObject
            // always assigns one.
            _detailsTab = new EditReportWorkDoneDetailsTabViewModel(NavigationContext, _sharedObject, _isInViewMode, _vesselHeaderDetail?.VesselDetail?.Name)
            { ExternalChanges = RaiseCommandChanges };

            _attachmentTab = new EditReportWorkDoneAttachmentsTabViewModel(NavigationContext, _sharedObject, _vesselId, _isInViewMode)
            { ExternalChanges = RaiseCommandChanges };

            // The log tab receives only the work-order id, not the shared object.
            _logTab = new ReportedDefectLogDetailViewModel(NavigationContext, _sharedObject.HdwId);

            _linksTab = new EditReportWorkDoneLinksTabViewModel(NavigationContext, _sharedObject, _vesselHeaderDetail?.VesselDetail?.Name)
            { ExternalChange = RaiseCommandChanges, IsViewMode = _isInViewMode };

            Items = new TabCollectionViewModel(NavigationContext, true, _detailsTab, _attachmentTab, _logTab, _linksTab);
        }

        private void ExtractParameters(object parameter)
        {
            // If the parameter is not a dictionary, the previous field values are kept. A missing
            // key gives null for the ids and false for IsInViewMode. A present key holding null
            // becomes an empty string or false through Convert.
            var dict = parameter as Dictionary<string, object>;
            if (dict != null)
            {
                _vesselId = dict.ContainsKey("VesselId") ? Convert.ToString(dict["VesselId"]) : null;
                _hdwoId = dict.ContainsKey("WorkOrderId") ? Convert.ToString(dict["WorkOrderId"]) : null;
                _componentId = dict.ContainsKey("ComponentId") ? Convert.ToString(dict["ComponentId"]) : null;
                _parentId = dict.ContainsKey("ParentId") ? Convert.ToString(dict["ParentId"]) : null;
                IsInViewMode = dict.ContainsKey("IsInViewMode") ? Convert.ToBoolean(dict["IsInViewMode"]) : false;
            }
        }

        private void SetDialogueTitle()
        {
            // View mode gets the view-details title; otherwise the edit title is used.
            this.Title = _isInViewMode ? Constant.ViewWODetailsTitle : Constant.EditRWDTitle;
        }

        /// <summary>
        /// If the request is cancelled, response stays null and an empty work order view model is
        /// built. The finally block keeps AddIsBusy and RemoveIsBusy paired. Any other exception
        /// still passes through RemoveIsBusy and then reaches Refresh.
        /// </summary>
        private async Task GetWorkOrderDetails(CancellationToken cancellationToken)
        {
            AddIsBusy();
            Contracts.Custom.HotelDefectManager.HotelDefectReportWorkOrder response = null;
            try
            {
                response = await VMService.DataService.VesselHDMService.GetHotelDefectRWDForEdit(new Common.Model.VesselHDM.GetHotelDefectRWDForEditRequest() { VesselId = _vesselId, HdwId = _hdwoId }, cancellationToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            InitialiseShareObject(response);
        }

        private void InitialiseShareObject(Contracts.Custom.HotelDefectManager.HotelDefectReportWorkOrder workOrderDetails)
        {
            if (workOrderDetails != null)
                SharedObject = new HotelDefectReportWorkOrderViewModel(workOrderDetails, NavigationContext);
            else
                SharedObject = new HotelDefectReportWorkOrderViewModel(NavigationContext);


            // SaveExecuted starts the post-save chain (links, attachments, close). Save itself
            // only starts the save.
            SharedObject.ExternalChanges += this.RaiseCommandChanges;
            SharedObject.SaveExecuted += Save_Executed;
            if (HeaderDetails != null)
            {
                // This depends on GetHeaderDetails having finished, which Refresh ensures by
                // awaiting it first.
                SharedObject.ComponentName = HeaderDetails.ComponentName;

            }
        }

        private void Save_Executed(object sender, Common.Events.EventArgs<bool> response)
        {
            // Runs only when the save reports true. The follow-up task is not awaited.
            if (response != null && response.Data)
                _ = SaveModuleAssociationLinksAsync();
        }

        private async Task SaveModuleAssociationLinksAsync()
        {
            // Links need the HdwId of a saved work order and are skipped without one. Attachments
            // are handled either way.
            if (_linksTab != null && SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.HdwId))
            {
                await _linksTab.SaveModuleAssociationLinks();
            }
            await UploadAttachments();
        }

        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                // The existing header view model is reused on later refreshes; only its VesselId
                // changes.
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, this.ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private async Task GetHeaderDetails(CancellationToken token)
        {
            AddIsBusy();
            Contracts.Custom.HotelDefectManager.HDMWorkOrderHeaderDetail headerDetails = null;
            try
            {
                headerDetails = await VMService.DataService.VesselHDMService.GetHotelDefectWOHeaderDetail(new Common.Model.VesselHDM.GetHotelDefectWOHeaderDetailRequest() { VesselId = _vesselId, ComponentId = _componentId }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Falls back to an empty view model, so HeaderDetails is never null after this method.
            if (headerDetails != null)
                HeaderDetails = new HDMWorkOrderHeaderDetailViewModel(headerDetails, NavigationContext);
            else
                HeaderDetails = new HDMWorkOrderHeaderDetailViewModel(NavigationContext);
        }

        private async Task GetComponentHierarchyAsync(CancellationToken token)
        {
            // If either id is blank, the request is skipped and ComponentHierarchy keeps its old
            // value.
            if (!string.IsNullOrWhiteSpace(_componentId) && !string.IsNullOrWhiteSpace(_vesselId))
            {
                List<Contracts.Custom.PlannedMaintenance.ComponentHierarchyResponse> areaPathList = new List<Contracts.Custom.PlannedMaintenance.ComponentHierarchyResponse>();
                AddIsBusy();
                try
                {
                    var treeRequest = new Contracts.Custom.PlannedMaintenance.ComponentCategoryTreeRequest
                    {
                        ComponentId = _componentId,
                        VesselId = _vesselId,
                        FunctionalArea = SystemAreaFunctionalType.HDM
                    };

                    // On cancellation areaPathList stays as the empty list created above, so the
                    // hierarchy is not overwritten.
                    areaPathList = await VMService.DataService.VesselServiceCoreAPI.GetComponentBreadcrumb(treeRequest, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (areaPathList != null && areaPathList.Any())
                {
                    var systemAreaPathAppending = "";
                    if (areaPathList != null && areaPathList.Any())
                    {
                        // Sorted from highest Index down. For example, Index 0 "Cabin", 1 "Deck 3"
                        // and 2 "Hotel" give "Hotel > Deck 3 > Cabin".
                        systemAreaPathAppending = string.Join(" > ", areaPathList.OrderByDescending(x => x.Index).Select(y => y.Name).ToList());
                    }
                    ComponentHierarchy = systemAreaPathAppending;
                }
            }
        }

        private void NavigateComponentDetails()
        {
            // Opens the component add/edit screen for _componentId, passing the current vessel as
            // the menu context.
            VMService.ModuleNavigationService.HotelDefectManager.NavigateAddOrEditComponent(NavigationContext, ID,null, _componentId,null,
                new UserMenuItem()
                {
                    DisplayText = VesselHeaderDetail?.VesselDetail?.Name,
                    Identifier = VesselHeaderDetail?.VesselDetail?.Id,
                    UserMenuItemType = UserMenuItemType.VShipHotelDefectManager
                },null,true);
        }

        private bool CanSave()
        {
            // Enabled when any of these is dirty: the work order, a tab, a new or changed
            // attachment, or the requisition orders in the links tab.
            return SharedObject?.IsDirty == true ||
                (Items!=null && Items.Any(item => item.IsDirty)) ||
                (_attachmentTab != null && _attachmentTab.Items != null && _attachmentTab.Items.Any(x => x.IsNew || x.IsDirty)) ||
                (_linksTab != null && _linksTab.RequisitionExpander != null && _linksTab.RequisitionExpander.Orders != null && _linksTab.RequisitionExpander.Orders.IsDirty);
        }

        private void Save()
        {
            if (Validate())
            {
                // Spares must be copied into the entity before SaveAsync sends it.
                SetListForSharedObject();
                // Not awaited; completion is signalled through SaveExecuted rather than here.
                _ = SaveAsync();
            }
        }

        private async Task SaveAsync()
        {
            AddIsBusy();
            try
            {
                await _sharedObject.Save();
            }
            catch( OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        private async Task UploadAttachments()
        {
            // An upload is needed when any attachment has no EttId yet or has been edited. If
            // HdwId is blank in this branch, nothing is sent and the dialog stays open.
            if (_attachmentTab != null && _attachmentTab.Items != null && _attachmentTab.Items.Any() && _attachmentTab.Items.Any(x => string.IsNullOrWhiteSpace(x.EttId) || x.IsDirty))
            {
                if (!string.IsNullOrWhiteSpace(SharedObject.HdwId))
                {
                    bool response = false;
                    AddIsBusy();
                    try
                    {
                        response = await _attachmentTab.Items.UploadAttachments(_vesselId, SharedObject.HdwId, DocumentCategory.VPDWorkOrder);
                    }
                    catch (OperationCanceledException) { }
                    finally { RemoveIsBusy(); }

                    // ClearIsBusy clears all busy state, including any still held by the
                    // concurrent save chain. After that, subscribers listening on the attachment
                    // token are notified with a null payload, and the parent registered under
                    // _parentId receives the work-order id.
                    ClearIsBusy();
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>(null, "HdmReportAttachmentUploaded");
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(SharedObject?.HdwId, _parentId);

                    CloseAfterSave();
                }
            }
            else
            {
                // Nothing to upload: the parent is still told the id and the dialog closes.
                ClearIsBusy();
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(SharedObject?.HdwId, _parentId);
                CloseAfterSave();
            }
        }

        private void SetListForSharedObject()
        {
            if (_sharedObject != null && _sharedObject.Entity != null)
            {
                if (_detailsTab != null)
                {
                    // Replaces RequiredSpares completely, and with null when no spare qualifies.
                    _sharedObject.Entity.RequiredSpares = GetUpdatedSpares();
                }
            }
        }

        private List<Contracts.Custom.HotelDefectManager.HotelDefectComponentSpares> GetUpdatedSpares()
        {
            List<Contracts.Custom.HotelDefectManager.HotelDefectComponentSpares> updatedSpares = null;
            // A spare qualifies if some quantity was used or it is marked for order. For example,
            // spares with (0, unmarked), (2, unmarked) and (0, marked) yield the last two
            // entities, each stamped with the current vessel id.
            if (_detailsTab != null && _detailsTab.SpareUsage != null && _detailsTab.SpareUsage.Any(spare => (spare.QuantityUsed > 0 || spare.IsMarkForOrder)))
            {
                updatedSpares = new List<Contracts.Custom.HotelDefectManager.HotelDefectComponentSpares>();
                _detailsTab.SpareUsage.Where(spare => spare.QuantityUsed > 0 || spare.IsMarkForOrder).ToList().ForEach(spare =>
                {
                    spare.Entity.VesId = _vesselId;
                    updatedSpares.Add(spare.Entity);
                });
            }
            return updatedSpares;
        }

        public override void Cleanup()
        {
            _saveCommand = null;
            _navigateComponentDetailsCommand = null;
            // Tab cleanup happens through the collection; the tab fields themselves are not reset.
            if (Items != null) { Items.Cleanup(); Items = null; }
            // VesselHeaderDetail and _vesselHeaderDetail share one backing field, so once the
            // property is nulled here the later field check finds null and does nothing.
            if (VesselHeaderDetail != null) { VesselHeaderDetail.Cleanup(); VesselHeaderDetail = null; }
            if (_headerDetails != null) { _headerDetails.Cleanup(); _headerDetails = null; }
            if (_vesselHeaderDetail != null) { _vesselHeaderDetail.Cleanup(); _vesselHeaderDetail = null; }
            if (_sharedObject != null) { _sharedObject.Cleanup(); _sharedObject = null; }
            base.Cleanup();
        }
    }
}
