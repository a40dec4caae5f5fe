/*
 * Runs a two-step wizard dialog that links, views or unlinks purchase order lines on a lube oil
 * supply record. RefreshAsync reads the navigation parameter and sets the title. It then loads
 * vessel header details and any order lines already linked to the supply record's LorId. Finally
 * it copies this state into SharedData, the one object that CreateItems hands to both step view
 * models. RefreshAsync fills SharedData only if it already exists, so the steps see these values
 * only when CreateItems has run first. On Finish, an unsaved supply entity is saved first to get a
 * LorId and the order line mappings are then saved against it; the caller's callbacks get the
 * results and the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Marine;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;


namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption
{
    public class LubeOilSupplyOrderLineLinkingDialogViewModel : WizardViewModel<LubeOilSupplyOrderLineLinkingData>
    {
        /// <summary>
        /// Receives the count of linked order lines after a successful mapping save.
        /// </summary>
        private Action<int?> OnSaveAction;
        /// <summary>
        /// Invoked with true after the new-supply save path finishes, whether or not the mapping
        /// then succeeded.
        /// </summary>
        private Action<bool> OnSupplyEntitySaved;
        /// <summary>
        /// Receives the LorId the server assigns when a new supply entity is saved.
        /// </summary>
        private Action<string> UpdateLordIdOnSave;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        /// <summary>
        /// Order lines already linked to the supply record; stays null when there is no LorId or
        /// the service returns nothing.
        /// </summary>
        private List<LinkedOrderDetailResponse> _supplyLinkedOrderLines;
        /// <summary>
        /// Set only when the parameter's SupplyEntity is a LubeOilGradeConsumptionRobDetail, and
        /// used only when the LorId is blank.
        /// </summary>
        private LubeOilGradeConsumptionRobDetail _supplyEntity;
        private string _vesselId;
        /// <summary>
        /// A blank LorId means the supply record has no server id yet, which decides the save path
        /// in Finish.
        /// </summary>
        private string _lorId;
        private bool _viewOrderLines;
        private bool _unlinkOrderLines;

        /// <summary>
        /// The title given here is the default; SetTitle replaces it on every refresh according to
        /// the mode.
        /// </summary>
        public LubeOilSupplyOrderLineLinkingDialogViewModel() : base("Link Order Line", "Link Order Line", new ResourceIcon("PlannedMaintenance"))
        {
        }

        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            SetTitle();
            await GetVesselHeaderDetail();
            await GetSupplyLinkedOrderLineDetails();

            if (SharedData != null)
            {
                SharedData.VesselHeaderDetail = _vesselHeaderDetail;
                SharedData.VesselId = _vesselId;
                SharedData.LorId = _lorId;
                SharedData.CoyId = _vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.CoyId : null;
                SharedData.ViewOrderLines = _viewOrderLines;
                SharedData.UnlinkOrderLines = _unlinkOrderLines;

                // Existing links become association entries only when there are linked lines;
                // otherwise Finish does nothing unless a step adds entries.
                if (_supplyLinkedOrderLines != null && _supplyLinkedOrderLines.Any())
                {
                    SharedData.SupplyOrderLinesModuleAssociationRequest = SetOrderLineModuleAssociation();
                }
            }

            if (Steps != null)
            {
                // View and unlink modes jump straight to the order line step and prefill one
                // request per linked line from its order number and company. If there are no
                // linked lines, CurrentStep is left as it was.
                if (_viewOrderLines || _unlinkOrderLines)
                {
                    if (_supplyLinkedOrderLines != null && _supplyLinkedOrderLines.Any())
                    {
                        SharedData.OrderLineRequest = new List<VesselOrderLineDetailRequest>(
                        _supplyLinkedOrderLines
                        .Select(x => new VesselOrderLineDetailRequest 
                        {
                            OrderNo = x.OrderNumber,
                            CoyId = x.CoyId
                        }));
                        CurrentStep = Steps.FirstOrDefault(x => x is LubeOilSupplyOrderLineWizardStepViewModel);
                    }
                }
                else
                {
                    // A new link starts on the first step, where orders are chosen before their
                    // lines.
                    CurrentStep = Steps.FirstOrDefault();
                }

                CurrentStep.IsSelected = true;
            }
        }

        protected override IEnumerable<WizardStepViewModel<LubeOilSupplyOrderLineLinkingData>> CreateItems(INavigationContext navigationContext)
        {
            // A fresh SharedData is created on each call, and the same instance goes to both steps
            // so their edits are visible to Finish.
            SharedData = new LubeOilSupplyOrderLineLinkingData();
            var stepViewModelList = new List<WizardStepViewModel<LubeOilSupplyOrderLineLinkingData>>()
            {
                new LubeOilSupplyOrdersWizardStepViewModel(navigationContext, RaiseCommandChanges, SharedData),
                new LubeOilSupplyOrderLineWizardStepViewModel(navigationContext, RaiseCommandChanges, SharedData)
            };

            return stepViewModelList;
        }

        protected override async Task Finish()
        {
            // With no association entries, Finish returns without saving and without closing the
            // dialog.
            if (SharedData != null && SharedData.SupplyOrderLinesModuleAssociationRequest != null && SharedData.SupplyOrderLinesModuleAssociationRequest.Any())
            {
                var cancelToken = GetCurrentCancellationToken();

                // A blank LorId means the supply record is not stored yet, so it must be saved
                // first to obtain an id that the mappings can reference.
                if (string.IsNullOrWhiteSpace(_lorId))
                {
                    await SaveSupplyEntityAsync(cancelToken);
                }
                else
                {
                    await SaveSupplyOrderLineMapping(cancelToken, _lorId);
                }
            }
        }

        private void ExtractParameters(object parameter)
        {
            // A direct cast, so a parameter of any other type throws InvalidCastException; a null
            // parameter gets past the cast and fails on the next line instead.
            var navigationParameter = (LubeOilNavigationParameter)parameter;

            _vesselId = navigationParameter.VesselId;
            _lorId = navigationParameter.LorId;
            _viewOrderLines = navigationParameter.ViewOrderLines;
            _unlinkOrderLines = navigationParameter.UnlinkOrderLines;
            OnSaveAction = navigationParameter.UpdateValueOnSave;
            OnSupplyEntitySaved = navigationParameter.OnSave;
            UpdateLordIdOnSave = navigationParameter.UpdateLordIdOnSave;
            if (navigationParameter.SupplyEntity != null && navigationParameter.SupplyEntity is LubeOilGradeConsumptionRobDetail)
            {
                _supplyEntity = navigationParameter.SupplyEntity as LubeOilGradeConsumptionRobDetail;
            }
        }

        private async Task GetVesselHeaderDetail()
        {
            // The header view model is created once and reused across refreshes; only its VesselId
            // is updated each time.
            if (_vesselHeaderDetail == null)
            {
                _vesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            _vesselHeaderDetail.VesselId = _vesselId;

            // Busy calls are paired so the busy indicator counts this load only while it runs.
            AddIsBusy();
            await _vesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private void SetTitle()
        {
            if (_viewOrderLines)
            {
                Title = "View Order Line";
            }
            else if (_unlinkOrderLines)
            {
                Title = "Unlink Order Line";
            }
            else
            {
                Title = "Link Order Line";
            }
        }

        private async Task GetSupplyLinkedOrderLineDetails()
        {
            // Nothing is queried for an unsaved supply record, because it cannot have links yet.
            if (!string.IsNullOrWhiteSpace(_lorId))
            {
                AddIsBusy();
                var response = new List<LinkedOrderDetailResponse>();
                var token = GetCurrentCancellationToken();
                // Identifies the links by the supply LorId, with LubeOilSupply as the source
                // table, OrderLines as the related table, and the lube-oil-supply-to-order-lines
                // association type.
                var request = new LinkedModuleDetailRequest
                {
                    VesselId = _vesselId,
                    IsSource = false,
                    SourceId = _lorId,
                    RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.OrderLines),
                    SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.LubeOilSupply),
                    AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.LubeOilSupplyOrderLines)
                };

                try
                {
                    response = await VMService.DataService.PurchasingDataserviceAPI.GetLinkedOrderLinesDetail(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // An empty result does not clear the field, so a value from an earlier refresh of
                // the same instance survives.
                if (response != null && response.Any())
                {
                    _supplyLinkedOrderLines = response;
                }
            }
        }

        /// <summary>
        /// Builds one association entry per linked line and keeps its VmaId and source and related
        /// keys, so the save refers to the existing association rows.
        /// </summary>
        private List<VesModuleAssociationDetail> SetOrderLineModuleAssociation()
        {
            var moduleAssociation = new List<VesModuleAssociationDetail>();
            _supplyLinkedOrderLines.ForEach(x =>
            {
                moduleAssociation.Add(
                    new VesModuleAssociationDetail
                    {
                        VmaId = x.VmaId,
                        VesId = _vesselId,
                        RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.OrderLines),
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.LubeOilSupply),
                        AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.LubeOilSupplyOrderLines),
                        SourceId = x.VmaSourcePkId,
                        RelatedId = x.VmaRelatedPkId,
                        OrderNo = x.OrderNumber
                    });
            });
            return moduleAssociation;
        }

        private async Task SaveSupplyEntityAsync(System.Threading.CancellationToken cancelToken)
        {
            // With no supply entity, nothing is saved and the dialog stays open.
            if (_supplyEntity != null)
            {
                UpdateResponse<SaveLubeOilRobAndConsumptionRequest> response = null;
                AddIsBusy();

                // The single supply entity is sent as the only GradeRobData item, together with
                // its own LosId, reading date and source type.
                var request = new SaveLubeOilRobAndConsumptionRequest
                {
                    VesselId = _vesselId,
                    LosId = _supplyEntity.LosId,
                    ReadingDate = _supplyEntity.ReadingDate,
                    MlaIdSourceType = _supplyEntity.MlaIdSourceType,
                    GradeRobData = new List<LubeOilGradeConsumptionRobDetail> { _supplyEntity }
                };

                try
                {
                    response = await VMService.DataService.VesselPMSService.SaveLubeOilRobAndConsumption(request, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled call also leaves the response null and lands in the failure branch,
                // which alerts and closes without mapping.
                if (response != null && response.Result != null && response.OperationSuccess)
                {
                    // The saved row is matched back by source type, attribute and grade id because
                    // it carries the LorId the server assigned. If no row matches, nothing more
                    // happens and the dialog stays open.
                    var savedSupplyEntity = response.Result.GradeRobData != null ? response.Result.GradeRobData.FirstOrDefault(x => x.MlaIdSourceType == _supplyEntity.MlaIdSourceType &&
                    x.MlaIdAttribute == _supplyEntity.MlaIdAttribute &&
                    x.GrdId == _supplyEntity.GrdId) : null;

                    if (savedSupplyEntity != null)
                    {
                        if (UpdateLordIdOnSave != null)
                        {
                            UpdateLordIdOnSave(savedSupplyEntity.LorId);
                        }

                        // Passes true so the caller is also told that the supply entity itself was
                        // saved.
                        await SaveSupplyOrderLineMapping(cancelToken, savedSupplyEntity.LorId, true);
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.APIResponse, "Supply attribute is not saved, cannot map orderline");
                    CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// Saves the association entries against lorId, reports the result to the user and the
        /// caller, and always closes the dialog.
        /// </summary>
        private async Task SaveSupplyOrderLineMapping(System.Threading.CancellationToken cancelToken, string lorId, bool refreshSupplySave = false)
        {
            int? linkedOrderLines = null;
            UpdateResponse<bool> response = null;

            if (!string.IsNullOrWhiteSpace(lorId))
            {
                AddIsBusy();
                var request = new VesselModuleAssociationRequest
                {
                    SourcePkId = lorId,
                    ModuleAssociations = new List<VesModuleAssociationDetail>(SharedData.SupplyOrderLinesModuleAssociationRequest)
                };
                try
                {
                    if (request != null && request.ModuleAssociations != null && request.ModuleAssociations.Any())
                    {
                        // The count excludes entries marked deleted and adds the lines already
                        // saved and left unedited. For example, three entries with one deleted and
                        // SavedUneditedOrderLines of 2 give 2 + 2 = 4.
                        linkedOrderLines = request.ModuleAssociations.Count(x => !x.IsDeleted) + SharedData.SavedUneditedOrderLines;
                        response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(request, cancelToken);
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // A blank lorId, an empty entry list or a cancelled call all leave the response null
            // and report failure.
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Order Line linked successfully");
                if (OnSaveAction != null)
                {
                    OnSaveAction(linkedOrderLines);
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.APIResponse, "Order Line linking failed");
            }

            // Fires even when the mapping failed, because the supply entity was saved in either
            // case.
            if (refreshSupplySave && OnSupplyEntitySaved != null)
            {
                OnSupplyEntitySaved(true);
            }

            // Closes on both success and failure, so the user is not left with an open dialog
            // after a save attempt.
            CloseAfterSave();
        }

        /// <summary>
        /// Cleans up the header view model and drops the caller's callbacks, so the dialog stops
        /// referencing the caller's objects.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_supplyLinkedOrderLines != null)
            {
                _supplyLinkedOrderLines = null;
            }

            OnSaveAction = null;
            OnSupplyEntitySaved = null;
            UpdateLordIdOnSave = null;
            OnSaveAction = null;
            base.Cleanup();
        }
    }
}
