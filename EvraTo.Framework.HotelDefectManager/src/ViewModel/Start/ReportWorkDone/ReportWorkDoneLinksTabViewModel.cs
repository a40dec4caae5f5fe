/*
 * The LINKS tab of a report-work-done screen lets purchase orders be linked to a hotel defect work
 * order, and it saves only the links that changed. The constructor builds a requisition expander
 * from the shared work order and refreshes it. The expander is given a vessel id and name, a fresh
 * work-order view model and a callback. SaveModuleAssociationLinks later reads the expander's
 * orders back and turns new and removed links into one association request. The callback forwards
 * changes to ExternalChange unless the tab is in view mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddHotelDefect.Links;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ReportWorkDone
{
    public class ReportWorkDoneLinksTabViewModel : TabItemViewModel
    {
        #region Event

        /// <summary>
        /// Public delegate field that RaiseExternalChanges invokes. Whoever owns the tab assigns it
        /// to hear about link changes, and Cleanup clears it.
        /// </summary>
        public Action ExternalChange;

        #endregion

        #region Fields

        private string _vesselName;
        private HotelDefectReportWorkOrderViewModel _sharedObject;
        private HDMRequisitionExpanderViewModel _requisitionExpander;
        private bool _isViewMode;

        #endregion

        #region Properties

        public HDMRequisitionExpanderViewModel RequisitionExpander
        {
            get { return _requisitionExpander; }
            set { Set(() => RequisitionExpander, ref _requisitionExpander, value); }
        }
        public bool IsViewMode
        {
            get => _isViewMode;
            set => Set(() => IsViewMode, ref _isViewMode, value);
        }

        #endregion

        #region Constructor

        public ReportWorkDoneLinksTabViewModel(INavigationContext context, HotelDefectReportWorkOrderViewModel sharedObject, string vesselName)
            :base(context, "LINKS", true, false)
        {
            _sharedObject = sharedObject;
            _vesselName = vesselName;
            // The expander is created and refreshed during construction, so RequisitionExpander is
            // non-null by the time any binding reads it.
            InitialiseTab();
        }

        #endregion

        #region Initialise Method

        private void InitialiseTab()
        {
            InitialiseExpanders();
            RefreshExpanders();
        }
        private void InitialiseExpanders()
        {
            // The null guard makes the method idempotent, so a repeated call keeps the existing
            // expander instead of replacing it.
            if (_requisitionExpander == null)
            {
                // Without a shared object, navParam stays null and the expander is constructed
                // with no navigation parameters.
                Dictionary<string, object> navParam = null;
                if(_sharedObject != null)
                {
                    Action action = new Action(RaiseExternalChanges);
                    // Only the vessel, PtrId, HdwId and PgrId values are copied into a new
                    // work-order model, so the expander works on its own object rather than on
                    // _sharedObject.
                    var req = new HotelDefectWorkOrderViewModel(new Contracts.Custom.HotelDefectManager.HotelDefectWorkOrder
                    {
                        VesId = _sharedObject.VesselId,
                        PtrId = _sharedObject.PtrId,
                        HdwId = _sharedObject.HdwId,
                        PgrId = _sharedObject.PgrId
                    }, NavigationContext,false);
                   
                    // The callback travels under "ActionToBePerformed", which is how the expander
                    // can reach RaiseExternalChanges.
                    navParam = new Dictionary<string, object>
                    {
                        { "VesselId", _sharedObject.VesselId },
                        { "VesselName", _vesselName },
                        { "SharedObject", req },
                        { "ActionToBePerformed", action}
                    };
                }
                RequisitionExpander = new HDMRequisitionExpanderViewModel(NavigationContext, navParam);
            }
        }
        private void RefreshExpanders()
        {
            if(_requisitionExpander != null)
            {
                RequisitionExpander.Refresh();
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// The service is called only when the request holds at least one changed link. AddIsBusy
        /// and RemoveIsBusy stay paired through the finally block, and a cancelled call is
        /// swallowed without any alert.
        /// </summary>
        public async System.Threading.Tasks.Task SaveModuleAssociationLinks()
        {
            VesselModuleAssociationRequest linkRequest = GetVesselModuleAssociationRequest();
            UpdateResponse<bool> response = null;
            AddIsBusy();
            try
            {
                if (linkRequest != null && linkRequest.ModuleAssociations != null && linkRequest.ModuleAssociations.Any())
                {
                    response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(linkRequest, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // response stays null when nothing changed or the call was cancelled. Any non-null
            // response shows the success alert.
            if (response != null)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Links Updated successfully");
            }
        }


        private VesselModuleAssociationRequest GetVesselModuleAssociationRequest()
        {
            // A row is pending when it is not the add button and is either new or removed. New
            // means an empty VmaId and not deleted; removed means a VmaId that is deleted. For
            // example, ("", false) is an add and ("12", true) is a removal. ("12", false) is
            // unchanged and ("", true) was added then dropped, so both are skipped. Null means
            // nothing to save.
            if (_requisitionExpander == null || _requisitionExpander.Orders == null || !_requisitionExpander.Orders.Any(x => !x.IsAddButton && ((string.IsNullOrWhiteSpace(x.VmaId) && !x.IsDeleted) || (!string.IsNullOrWhiteSpace(x.VmaId) && x.IsDeleted))))
            {
                return null;
            }
            VesselModuleAssociationRequest request = new VesselModuleAssociationRequest { ModuleAssociations = new List<VesModuleAssociationDetail>() };
            // This filter repeats the predicate above; the two must stay identical or an empty
            // request could be returned.
            var linkedOrders = _requisitionExpander.Orders.Where(x => (!x.IsAddButton && ((string.IsNullOrWhiteSpace(x.VmaId) && !x.IsDeleted) || (!string.IsNullOrWhiteSpace(x.VmaId) && x.IsDeleted)))).ToList();

            if (linkedOrders != null && linkedOrders.Any())
            {
                foreach (var linkOrd in linkedOrders)
                {
                    // New links carry an empty VmaId and removals carry their existing VmaId with
                    // IsDeleted true. The order's HDwoId becomes SourceId and its OrderId becomes
                    // RelatedId. VesId is null if no shared object was given.
                    request.ModuleAssociations.Add(
                        new VesModuleAssociationDetail
                        {
                            VmaId = linkOrd.VmaId,
                            CoyId = linkOrd.CoyId,
                            VesId = _sharedObject?.VesselId,
                            OrderNo = linkOrd.OrderNumber,
                            RelatedId = linkOrd.OrderId,
                            SourceId = linkOrd.HDwoId,
                            SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.HotelDefectWorkOrder),
                            RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.CLM_PURCHASE_ORDER),
                            AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.REPAIR_DETAILS),
                            IsDeleted = linkOrd.IsDeleted
                        });
                }
            }
            return request;
        }
        /// <summary>
        /// Changes are not reported in view mode, so read-only viewing never flags the owner as
        /// modified.
        /// </summary>
        private void RaiseExternalChanges()
        {
            if (ExternalChange != null && !IsViewMode)
            {
                ExternalChange();
            }
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// The event is cleared first, so no callback can reach the owner while the expander tears
        /// down. Cleanup also runs on the shared object passed to the constructor, before base
        /// cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if(ExternalChange != null)
            {
                ExternalChange = null;
            }
            if(_requisitionExpander != null)
            {
                _requisitionExpander.Cleanup();
                _requisitionExpander = null;
            }
            if(_sharedObject != null)
            {
                _sharedObject.Cleanup();
                _sharedObject = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
