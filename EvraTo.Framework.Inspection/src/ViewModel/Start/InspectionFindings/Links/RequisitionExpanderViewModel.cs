/*
 * Expander section listing the requisitions (vessel orders) linked to a finding, followed by a
 * placeholder "add" row and a command that opens a picking dialog. Messenger drives it: a bool
 * sent on this instance's ID reloads the list from the purchasing service, and a list sent on ID +
 * "LinkRequisition" appends picked orders locally. A string on "UnmapLocalRequisition" removes
 * matching rows. These edits stay in Orders until SaveLinksData posts only the rows that differ
 * from the server as association mappings. The title count adds local rows to the shared
 * LinkedRequisition count, and two callbacks tell the owner about count changes and edits.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DrillCampaignMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using LinkedOrderRequisitionDetail = EvraTo.Framework.Common.Model.Marine.PMSOrders.LinkedOrderRequisitionDetail;
using LinkedOrderRequisitionDetailViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.LinkedOrderRequisitionDetailViewModel;
using VesselOrderSearchResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.VesselOrderSearchResponseViewModel;

namespace EvraTo.Framework.Inspection.ViewModel.Start.InspectionFindings.Links
{
    public class RequisitionExpanderViewModel : InspectionLinkExpanderViewModel
    {
        /// <summary>
        /// Lets Refresh skip OnSaveAction on the first load, so only later refreshes call it.
        /// </summary>
        private bool _isFirstLoad = true;
        private Action _onChanged;
        private Action _onCountUpdated;
        private string _findingId;
        /// <summary>
        /// Passed in by the owner, but Cleanup here also calls its Cleanup and drops it.
        /// </summary>
        private ViewModel.Start.Findings.FindingsDialogParameters _sharedObject;

        /// <summary>
        /// Holds real order rows plus a placeholder row flagged IsAddButton, which InsertAddButton
        /// keeps at the end.
        /// </summary>
        private SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> _orders;
        public SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> Orders
        {
            get { return _orders; }
            set { Set(() => Orders, ref _orders, value); }
        }

        private RelayCommand _linkOrderCommand;
        public RelayCommand LinkOrderCommand
        {
            // Created on first access; CanLinkOrder ties it to a security permission.
            get { return _linkOrderCommand ?? (_linkOrderCommand = new RelayCommand(LinkOrder, CanLinkOrder)); }
        }

        public RequisitionExpanderViewModel(INavigationContext context, ViewModel.Start.Findings.FindingsDialogParameters sharedObject, Action onChanged, Action onCountUpdated) : base(context, "Requisition")
        {
            _sharedObject = sharedObject;
            _onChanged = onChanged;
            _onCountUpdated = onCountUpdated;

            if (_sharedObject != null)
            {
                // Without a shared object the finding id stays null. GetRequisitionList then
                // fetches nothing, and LinkRequisitionAsync returns early.
                _findingId = _sharedObject.DefId;
            }

            SetInfoIconText(null);

            // The unmap message uses a fixed token, so every registered instance receives it. The
            // other two use this instance's ID, which GetRequisitionParameters passes to the
            // picking dialog as ParentId.
            Messenger.Default.Register<string>(this, "UnmapLocalRequisition", UnmapLocalRequisition);
            Messenger.Default.Register<bool>(this, ID, Refresh);
            Messenger.Default.Register<List<VesselOrderSearchResponseViewModel>>(this, ID + "LinkRequisition", OnRequisitionLinked);
        }

        private void OnRequisitionLinked(List<VesselOrderSearchResponseViewModel> requisitions)
        {
            if (_orders != null)
            {
                // A null or empty list changes nothing and fires no callbacks, and picked rows are
                // dropped entirely if Orders has not been loaded yet.
                if (requisitions != null && requisitions.Any())
                {
                    // Each picked order becomes a new row built from the search response.
                    // DepartmentName fills both Department and DepartmentShortCode.
                    this.Orders.AddRange(requisitions.Select(req => new LinkedOrderRequisitionDetailViewModel(new LinkedOrderRequisitionDetail()
                    {
                        CoyId = req.CoyId,
                        Department = req.DepartmentName,
                        DepartmentShortCode = req.DepartmentName,
                        ExpectedDeliveryDate = req.ExpectDeliveryDate,
                        ExpectedPort = req.ExpectedDeliveryPort,
                        OrderDate = req.OrderDate,
                        OrderId = req.OrdId,
                        OrderNumber = req.OrderNumber,
                        OrderTitle = req.OrderName,
                        PgrId = req.SystemAreaId,
                        PtrId = req.ComponentId,
                        RequestedDate = req.RequestedDate,
                        Status = req.PurchaseOrderStatus,
                    }, NavigationContext)
                    {
                        VesselId = req.VesselId
                    }));

                    AddIsDirty();

                    // Re-inserting the placeholder moves it back behind the newly appended rows.
                    InsertAddButton();
                    SetExpanderCount();

                    if (_onCountUpdated != null)
                    {
                        _onCountUpdated();
                    }

                    if (_onChanged != null)
                    {
                        _onChanged();
                    }
                }
            }
        }

        private void UnmapLocalRequisition(string obj)
        {
            // Iterates over a copy, because removing from _orders inside a foreach over it would
            // throw.
            SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> tempOrders = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>(NavigationContext);
            tempOrders.AddRange(_orders);

            if (tempOrders != null && tempOrders.Any())
            {
                foreach (LinkedOrderRequisitionDetailViewModel res in tempOrders)
                {
                    // Every row whose OrderNumberAndCoyId equals the message text is removed,
                    // duplicates included. With no match, only the title and count callback are
                    // refreshed.
                    if (res.OrderNumberAndCoyId == obj)
                    {
                        _orders.Remove(res);
                    }
                }
            }

            InsertAddButton();
            SetExpanderCount();
            if (_onCountUpdated != null)
            {
                _onCountUpdated();
            }
        }

        /// <summary>
        /// Order matters: GetRequisitionList replaces the Orders collection, so the placeholder and
        /// count must be set after it.
        /// </summary>
        private async Task RefreshAsync()
        {
            await GetRequisitionList();
            InsertAddButton();
            OnRefreshComplete();
        }

        private async Task GetRequisitionList()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            var request = new LinkedModuleDetailRequest()
            {
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.FindingRequisition),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VslOrder),
                SourceId = _findingId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.InsFinding),
                VesselId = _sharedObject.VesselId
            };

            List<LinkedOrderRequisitionDetail> result = null;
            try
            {
                // With no finding id, nothing is fetched and the list below comes back empty.
                if (!string.IsNullOrWhiteSpace(_findingId))
                {
                    result = await VMService.DataService.PurchasingDataserviceAPI.GetLinkedOrders(request, token);
                }
            }
            catch (OperationCanceledException)
            {
                // Since this is a readonly operation, we can update the UI here as shell may not have been released yet.
                // ie: This operation has been cancelled by the user.
            }
            finally
            {
                // Busy is cleared whether the call succeeded, was cancelled or threw; exceptions
                // other than cancellation still propagate after this.
                RemoveIsBusy();
            }
            // A cancelled or empty result gives an empty collection, so Orders is non-null after a
            // load that completes.
            if (result != null && result.Any())
            {
                // Replacing the collection discards any locally linked or removed rows that were
                // not yet saved; loaded rows take the shared VesselId.
                Orders = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>(result.Select(wo => new LinkedOrderRequisitionDetailViewModel(wo, NavigationContext) { VesselId = _sharedObject.VesselId }));
            }
            else
            {
                Orders = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>();
            }
        }

        /// <summary>
        /// Also called at the end of RefreshAsync. Unlike the other link expanders, this one always
        /// shows the section, even when the count is zero.
        /// </summary>
        public void OnRefreshComplete()
        {
            InsertAddButton();
            SetExpanderCount();
            ShowExpander();

            if (_onCountUpdated != null)
            {
                _onCountUpdated();
            }
        }

        private void SetExpanderCount()
        {
            // Counts only non-placeholder rows, then adds the shared LinkedRequisition count. For
            // example, two loaded orders plus one shared entry give "Requisition (3)".
            var linkedOrderCount = (Orders != null) ? Orders.Count(x => !x.IsAddButton) : 0;
            if (_sharedObject != null)
            {
                if (_sharedObject.LinkedRequisition != null)
                {
                    linkedOrderCount += _sharedObject.LinkedRequisition.Count;
                }
            }
            SetTitle(linkedOrderCount);
        }
        public void Refresh(bool obj)
        {
            // The refresh is started but not awaited, so the OnSaveAction call below runs before
            // the reload finishes.
            var obs = RefreshAsync();

            if (_sharedObject != null)
            {
                if (_sharedObject.OnSaveAction != null && _isFirstLoad == false)
                {
                    _sharedObject.OnSaveAction();
                }
            }

            _isFirstLoad = false;
        }

        #region ButtonActions

        /// <summary>
        /// Enables the link command only when the current user holds the permission for this
        /// Inspection security key.
        /// </summary>
        private bool CanLinkOrder()
        {
            return VMService.ModuleService.GetSecurityKey("Inspection", "64C3191C-97C4-4D6C-BF8F-7C07A7FBF849").Permission;
        }

        private void LinkOrder()
        {
            // ParentId in the parameters carries this instance's ID, which with "LinkRequisition"
            // appended is the token OnRequisitionLinked listens on.
            VMService.ModuleNavigationService.Common.NavigateLinkVesselRequisitionDialog(NavigationContext, GetRequisitionParameters());
        }

        private Dictionary<string, object> GetRequisitionParameters()
        {
            EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail findingRequisitionDetail = new EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail()
            {
                SourceId = _findingId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.InsFinding),
                RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VslOrder),
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.FindingRequisition),
                VesId = _sharedObject.VesselId
            };

            var parameters = new Dictionary<string, object>
            {
                {"ParentId", ID },
                { "VesselId", _sharedObject.VesselId},
                { "VesselName", _sharedObject.VesselName},
                { "LinkedRequisition", _orders == null || !_orders.Any() ? null : _orders.Select(order => order.OrderId).ToList() },
                { "IsFinalSave", !string.IsNullOrWhiteSpace(_findingId) },
                { "IsSingleSelect", true },
                { "VesModuleAssociation", findingRequisitionDetail }
            };

            return parameters;
        }

        private async Task LinkRequisitionAsync(string findingId)
        {
            // With no id there is nothing to link against, so saving does nothing.
            if (string.IsNullOrWhiteSpace(findingId)) return;
            var linkRequest = GetOrderVesselModuleAssociationRequest(findingId);
            UpdateResponse<bool> response = null;
            AddIsBusy();
            try
            {
                // A null request means no row needs creating or removing, so no service call,
                // alert or OnSaveAction follows.
                if (linkRequest != null)
                {
                    response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(linkRequest, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {
                // Since this is a readonly operation, we can update the UI here as shell may not have been released yet.
                // ie: This operation has been cancelled by the user.
            }
            finally
            {
                RemoveIsBusy();
            }
            // The alert and OnSaveAction follow only when a response came back; cancellation
            // leaves response null.
            if (response != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Requisition linked successfully.");
                if (_sharedObject != null)
                {
                    if (_sharedObject.OnSaveAction != null)
                    {
                        _sharedObject.OnSaveAction();
                    }
                }
            }
        }

        private VesselModuleAssociationRequest GetOrderVesselModuleAssociationRequest(string findingId)
        {
            if (Orders != null && Orders.Any())
            {
                // Selects rows that differ from the server: new rows (no VmaId, not deleted) and
                // stored rows (with VmaId) marked deleted. The placeholder has no VmaId but
                // IsDeleted set, so it is excluded. For example, rows A (no VmaId), B (VmaId,
                // kept) and C (VmaId, deleted) send A and C.
                var VslModuleDetails = Orders.Where(x => (string.IsNullOrWhiteSpace(x.VmaId) && !x.IsDeleted) || (!string.IsNullOrWhiteSpace(x.VmaId) && x.IsDeleted));
                if (VslModuleDetails != null && VslModuleDetails.Any())
                {
                    var request = new VesselModuleAssociationRequest()
                    {
                        SourcePkId = findingId,
                        ModuleAssociations = VslModuleDetails.Select(detail => new EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail
                        {
                            VmaId = detail.VmaId,
                            RelatedId = detail.OrderId,
                            CoyId = detail.CoyId,
                            OrderNo = detail.OrderNumber,
                            VesId = _sharedObject.VesselId,
                            SourceId = findingId,
                            SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.InsFinding),
                            RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VslOrder),
                            AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.FindingRequisition),
                            IsDeleted = detail.IsDeleted
                        }).ToList(),
                    };

                    return request;
                }
            }
            return null;
        }

        private void InsertAddButton()
        {
            if (Orders != null)
            {
                // Removes the first existing placeholder before appending a fresh one, so repeated
                // calls leave a single placeholder at the end.
                Orders.Remove(Orders.FirstOrDefault(x => x.IsAddButton));
                // IsDeleted keeps the placeholder out of save requests, and IsAddButton keeps it
                // out of the count.
                Orders.Add(new LinkedOrderRequisitionDetailViewModel(new LinkedOrderRequisitionDetail(), NavigationContext, false) { IsAddButton = true, IsDeleted = true });
            }
        }

        /// <summary>
        /// The owner calls this to save. The id is taken as an argument rather than from
        /// _findingId, so an id obtained after construction can be used.
        /// </summary>
        public async Task SaveLinksData(string findingId)
        {
            await LinkRequisitionAsync(findingId);

        }
        #endregion

        public override void Cleanup()
        {
            // Cleans up the row collection and also the shared parameters object it was given, not
            // only its own state.
            if (_orders != null)
            {
                _orders.Cleanup();
                _orders = null;
            }

            if (_sharedObject != null)
            {
                _sharedObject.Cleanup();
                _sharedObject = null;
            }

            _linkOrderCommand = null;

            _onChanged = null;
            _onCountUpdated = null;
            base.Cleanup();
        }
    }
}
