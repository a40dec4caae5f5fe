/*
 * Loads the related equipment and spares screen for one defect work order. RefreshAsync reads the
 * vessel and defect ids from a start parameter and loads the vessel header and the defect header
 * in parallel. Only after both loads finish does it build the equipment/spares list, which
 * receives both ids and the current defect header. The list therefore depends on the header step
 * running first. Cleanup releases the headers and the list before the base cleanup runs.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.DefectManager;
using System.Security.Claims;
using System.Collections.ObjectModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;

namespace EvraTo.Framework.DefectManager.ViewModel
{
    public class DefectManagerRelatedEquipmentSpareViewModel : BaseNavigationViewModel
    {
        #region Field
        /// <summary>
        /// Both ids are overwritten on every accepted refresh and then handed to the list, so the
        /// list always reflects the most recent start parameter.
        /// </summary>
        string? _vesselId;
        string? _dwoId = null;
        VesselHeaderDetailViewModel? _vesselHeaderDetail;
        DefectWorkOrderViewModel? _defectHeaderDetail;
        DefectRelatedEquipmentSparesCollectionViewModel? _equipmentSpareList;

        #endregion

        #region Properties
        public VesselHeaderDetailViewModel? VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }
        public DefectWorkOrderViewModel? DefectHeaderDetail
        {
            get => _defectHeaderDetail;
            set => Set(() => DefectHeaderDetail, ref _defectHeaderDetail, value);
        }
        public DefectRelatedEquipmentSparesCollectionViewModel? EquipmentSpareList
        {
            get => _equipmentSpareList;
            set => Set(() => EquipmentSpareList, ref _equipmentSpareList, value);
        }
        #endregion

        #region Constructor
        public DefectManagerRelatedEquipmentSpareViewModel() : base("Related Equipment / Spares", "Related Equipment / Spares", null)
        {
        }
        #endregion

        #region Method
        /// <summary>
        /// Only a DefectManagerStartParameter triggers a load; any other parameter leaves the
        /// screen unchanged.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter is DefectManagerStartParameter parameters)
            {
                //Assign VesselId and DWO Id
                _vesselId = parameters.VesselId;
                _dwoId = parameters.DwoId;

                // Cancels a previous refresh so a slow earlier request cannot overwrite this one's
                // headers.
                ReleaseCurrentCancelationToken();
                // Only the defect request receives this token; the vessel header load runs without
                // one and is not cancelled by a newer refresh.
                var token = GetCurrentCancellationToken();

                //Loading Dataset for Vessel Header, DWO Header
                await Task.WhenAll(new Task[] {
                    GetVesselHeaderDetail(_vesselId),
                    GetDefectWorkOrderDetail(token)}).ConfigureAwait(continueOnCapturedContext: true);

                //Load the Collection List
                InitializationEquipmentSpareList();
            }
        }
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // Set the VesselHeader Detail
            if (VesselHeaderDetail == null)
            {
                // Created once and reused on later refreshes; only its VesselId changes between
                // loads.
                VesselHeaderDetail = new VesselHeaderDetailViewModel(base.NavigationContext, base.ID);
            }
            // Assigned before RefreshDetail so the detail loads for the current vessel.
            VesselHeaderDetail.VesselId = vesselId;

            // The busy counter is raised for the duration of the detail load and lowered after it
            // completes.
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }     
        private async Task GetDefectWorkOrderDetail(CancellationToken token)
        {
            // A blank defect id skips the request, leaving DefectHeaderDetail as it was, possibly
            // null when passed to the list.
            if (!string.IsNullOrWhiteSpace(_dwoId))
            {
                DefectWorkOrder? response = null;
                AddIsBusy();
                try
                {
                    // If the token is cancelled, the exception is swallowed, response stays null,
                    // and the finally block still lowers the busy counter.
                    response = await base.VMService.DataService.VesselServiceCoreAPI.GetDefectWorkOrderDetail(_dwoId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled or empty response keeps the previous header rather than clearing it.
                if (response != null)
                {
                    DefectHeaderDetail = new DefectWorkOrderViewModel(response, base.NavigationContext, false);
                }
            }
        }
        private void InitializationEquipmentSpareList()
        {
            // Any list from a previous refresh is cleaned up before it is replaced, so only one
            // list is active at a time.
            if (EquipmentSpareList != null)
            {
                EquipmentSpareList.Cleanup();
            }
            // Built only after both header tasks have completed, so it receives whichever
            // DefectHeaderDetail is current after this refresh.
            EquipmentSpareList = new DefectRelatedEquipmentSparesCollectionViewModel(base.NavigationContext, _dwoId!, _vesselId!, null, DefectHeaderDetail!);
            EquipmentSpareList.Refresh();
        }

        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            // Child view models are cleaned up before base.Cleanup runs; the two headers are also
            // dropped, so a later refresh would rebuild them.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_defectHeaderDetail != null)
            {
                _defectHeaderDetail.Cleanup();
                _defectHeaderDetail = null;
            }
            if (_equipmentSpareList != null)
            {
                _equipmentSpareList.Cleanup();
            }
            
            base.Cleanup();
        }

        #endregion

    }
}
