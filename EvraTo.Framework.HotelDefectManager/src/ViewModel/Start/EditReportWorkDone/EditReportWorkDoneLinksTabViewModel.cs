/*
 * Backs the links tab of the report-work-done screen, which ties the hotel defect work order to
 * purchase orders. Construction builds a requisition expander from the shared work order and
 * refreshes it. The expander's callback raises ExternalChange unless IsViewMode is set.
 * SaveModuleAssociationLinks gathers only the pending link changes into one association request,
 * sends it, and shows a success alert when a response comes back.
 */
using System;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddHotelDefect.Links;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.EditReportWorkDone
{
    public class EditReportWorkDoneLinksTabViewModel : TabItemViewModel
    {
        #region Constructors
        public EditReportWorkDoneLinksTabViewModel(INavigationContext context, HotelDefectReportWorkOrderViewModel sharedObject, string vesselName)
            : base(context, "LINKS", true, false)
        {
            _sharedObject = sharedObject;
            _vesselName = vesselName;

            InitialiseTab();
        }
        #endregion

        #region Variables
        private string _vesselName;
        private HotelDefectReportWorkOrderViewModel _sharedObject = null;
        private HDMRequisitionExpanderViewModel _requisitionExpander = null;
        private bool _isViewMode;
        #endregion

        #region Properties
        public HDMRequisitionExpanderViewModel RequisitionExpander
        {
            get => _requisitionExpander;
            set => Set(() => RequisitionExpander, ref _requisitionExpander, value);
        }
        public bool IsViewMode
        {
            get => _isViewMode;
            set => Set(() => IsViewMode, ref _isViewMode, value);
        }
        #endregion

        #region Actions/Events
        public Action ExternalChange;
        #endregion

        #region Methods
        /// <summary>
        /// The expander must exist before it can be refreshed, so the order matters.
        /// InitialiseExpanders does nothing if one is already present.
        /// </summary>
        private void InitialiseTab()
        {
            InitialiseExpanders();
            RefreshExpanders();
        }

        private void InitialiseExpanders()
        {
            if (_requisitionExpander == null)
            {
                Dictionary<string, object> param = null;
                // Without a shared object, param stays null and the expander is built with no
                // vessel, work order or change callback.
                if (_sharedObject != null)
                {
                    // The expander gets RaiseExternalChanges as its ActionToBePerformed, so link
                    // edits made inside it reach this tab's owner.
                    Action action = RaiseExternalChanges;
                    var woVM = new HotelDefectWorkOrderViewModel(
                        new HotelDefectWorkOrder
                        {
                            VesId = _sharedObject.VesselId,
                            PtrId = _sharedObject.PtrId,
                            HdwId = _sharedObject.HdwId,
                            PgrId = _sharedObject.PgrId
                        }, NavigationContext, false);
                    param = new Dictionary<string, object>
                        {
                            {"VesselId", _sharedObject.VesselId},
                            {"VesselName", _vesselName},
                            {"SharedObject", woVM },
                            {"ActionToBePerformed", action }
                        };
                }
                RequisitionExpander = new HDMRequisitionExpanderViewModel(NavigationContext, param);
            }
        }

        private void RefreshExpanders()
        {
            if (_requisitionExpander != null)
            {
                RequisitionExpander.Refresh();
            }
        }

        /// <summary>
        /// No request means no server call and no alert. A cancelled call leaves response null, so
        /// the success alert is skipped too. The save uses the current token and does not create a
        /// fresh one.
        /// </summary>
        public async Task SaveModuleAssociationLinks()
        {
            var linkRequest = GetVesselModuleAssociationRequest();
            DataServices.Shared.Contracts.UpdateResponse<bool> response = null;

            AddIsBusy();
            try
            {
                if (linkRequest != null && linkRequest.ModuleAssociations != null && linkRequest.ModuleAssociations.Any())
                {
                    response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(linkRequest, GetCurrentCancellationToken());

                }
            }
            catch (System.OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Success, "Links Updated successfully");
            }
        }

        /// <summary>
        /// A row is sent only if it is not the add-button placeholder and is either new (blank
        /// VmaId, not deleted) or an existing link marked deleted. For example, with rows {VmaId
        /// blank, not deleted}, {VmaId set, deleted}, {VmaId set, not deleted} and {VmaId blank,
        /// deleted}, only the first two are sent. The third is unchanged, and the fourth was never
        /// saved.
        /// </summary>
        private VesselModuleAssociationRequest GetVesselModuleAssociationRequest()
        {
            if (_requisitionExpander == null || _requisitionExpander.Orders == null || !_requisitionExpander.Orders.Any(x => !x.IsAddButton && ((string.IsNullOrWhiteSpace(x.VmaId) && !x.IsDeleted) || (!string.IsNullOrWhiteSpace(x.VmaId) && x.IsDeleted))))
            {
                return null;
            }

            var modulesRequest = new VesselModuleAssociationRequest
            {
                ModuleAssociations = new List<VesModuleAssociationDetail>(),
            };

            // The same predicate as the guard above is applied, so this list is non-empty whenever
            // execution gets here.
            var moduleAssociationList = _requisitionExpander.Orders.Where(x => !x.IsAddButton && ((string.IsNullOrWhiteSpace(x.VmaId) && !x.IsDeleted) || (!string.IsNullOrWhiteSpace(x.VmaId) && x.IsDeleted))).ToList();
            if (moduleAssociationList != null && moduleAssociationList.Any())
            {
                foreach (var association in moduleAssociationList)
                {
                    // Each detail links a hotel defect work order (source HDwoId) to a purchase
                    // order (related OrderId). IsDeleted tells the server whether to add or remove
                    // the link. VesId is null when there is no shared object.
                    modulesRequest.ModuleAssociations.Add(new VesModuleAssociationDetail
                    {
                        VmaId = association.VmaId,
                        CoyId = association.CoyId,
                        VesId = _sharedObject?.VesselId,
                        OrderNo = association.OrderNumber,
                        RelatedId = association.OrderId,
                        SourceId = association.HDwoId,
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.HotelDefectWorkOrder),
                        RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.POPurchaseOrder),
                        AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.HotelDefectWorkOrderToPurchaseOrder),
                        IsDeleted = association.IsDeleted

                    });
                }
            }
            return modulesRequest;
        }

        /// <summary>
        /// Change notifications are suppressed while IsViewMode is true and when nobody has
        /// subscribed.
        /// </summary>
        private void RaiseExternalChanges()
        {
            if (ExternalChange != null && !IsViewMode)
            {
                ExternalChange();
            }
        }
        #endregion

        #region ICleanup
        /// <summary>
        /// The callback is cleared before the expander is cleaned up, and the shared object is
        /// cleaned up last, just before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (ExternalChange != null)
            {
                ExternalChange = null;
            }
            if (_requisitionExpander != null)
            {
                _requisitionExpander.Cleanup();
                _requisitionExpander = null;
            }

            if (_sharedObject != null)
            {
                _sharedObject.Cleanup();
                _sharedObject = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
