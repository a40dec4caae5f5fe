/*
 * Lists the dry dock and IWS survey-and-service records of one vessel, loading them from the
 * vessel service and wrapping each in a row view model. Add and edit open the shared add/edit
 * dialog with the vessel id, the current record entities and RefreshListing as the save callback,
 * so a save in the dialog reloads this list. Delete asks for confirmation, sends the record as a
 * deleted save, shows a success or error alert and then calls Refresh again. Add, edit and delete
 * each check their own security key permission, and OnSelected lets a parent react to selection
 * changes until Cleanup clears it.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.CommonAddSurveyAndServices
{
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Contracts.Custom.Vessel;
    using Contracts.DtoClasses;
    using Framework.Common;
    using System.Collections.Generic;
    using Framework.Common.DataServiceContracts.Custom.Vessel;
    using Framework.Common.DataServiceContracts.Custom.Document;
    using Framework.Common.Model;
    using Framework.Common.Model.Icons;
    using Framework.Common.ModuleNavigation.Vessel;
    using Framework.Common.Module.ViewModelBase;
    using Framework.Common.Services;
    using Framework.Common.ViewModel;
    using Framework.Common.ViewModel.Menu;
    using EvraTo.DataServices.Shared.Contracts;

    public partial class SurveyAndServicesEntityCollectionViewModel :
        BaseEntityCollection<VesselDrydockIwsResponseViewModel>
    {
        /// <summary>         
        /// The on selected.         
        /// </summary>         
        public Action OnSelected;

        /// <summary>
        /// The vessel the records belong to; it goes into the load request, onto every loaded row
        /// and into the add, edit and delete requests.
        /// </summary>
        private string _vesselId;

        private bool _requiredAllSurveyAndServices;

        /// <summary>
        /// requiredAllSurveyAndServices is passed on to the service request to choose which surveys
        /// and services are returned.
        /// </summary>
        public SurveyAndServicesEntityCollectionViewModel(INavigationContext navigationContext, string vesselId, bool requiredAllSurveyAndServices = false)
            : base(navigationContext)
        {
            _vesselId = vesselId;
            _requiredAllSurveyAndServices = requiredAllSurveyAndServices;
        }

        /// <summary>
        /// The token argument is not used here; the service call gets a fresh token from
        /// CreateCurrentCancelationToken after the old one is released.
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {
            List<VesselDrydockIwsResponse> data = null;
            // Any earlier refresh token is released before a new request is made, so an older load
            // can be cancelled when a newer one starts.
            ReleaseCurrentCancelationToken();
            AddIsBusy();

            // The request is built from the fields at call time, so a VesselId or
            // RequiredAllSurveyAndServices set after construction takes effect on the next
            // refresh.
            SurveyAndServiceDetailRequest request = new SurveyAndServiceDetailRequest
            {
                VesselId = _vesselId,
                RequiredAllSurveyAndServices = _requiredAllSurveyAndServices
            };

                try
                {
                    // Without a vessel id no request is made and the list stays as it is.
                    if (request != null
                        && !string.IsNullOrWhiteSpace(request.VesselId))
                    {
                        // Cancellation leaves data null, so nothing is added; other exceptions are
                        // not caught here.
                        data = await VMService.DataService.VesselServiceCoreAPI
                            .GetNextDryDockIWSDetail(request, CreateCurrentCancelationToken());

                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

            // Each row is given this list's vessel id, so rows carry it without needing it from
            // the response.
            if (data != null && data.Any())
            {
                // Rows are appended, not replaced; Refresh adds what the service returns on top of
                // the current items.
                AddRange(data.Select(x => new VesselDrydockIwsResponseViewModel(x, NavigationContext, false)
                {
                    VesselId = _vesselId
                }));


            }
        }

        protected override bool CanDelete()
        {
            // Each action needs a selected row (except add) plus the matching security key
            // permission.
            return SelectedItem != null &&
                    VMService.ModuleService.GetSecurityKey(null, "6EEDE010-4F67-49B3-99ED-539F4CAB21CA").Permission;
        }

        /// <summary>
        /// The method returns as soon as the dialog is shown; the actual delete runs later from the
        /// confirm callback.
        /// </summary>
        protected override async Task ExecuteDelete(VesselDrydockIwsResponseViewModel item)
        {
            // The delete only starts after the user confirms; any result other than true does
            // nothing.
            VMService.DialogService.Confirm(
                            "Do you want to delete the selected survey and service?", res => Delete(res, item));
        }

        protected override bool CanEdit()
        {
            return SelectedItem != null &&
                   VMService.ModuleService.GetSecurityKey(null, "D682C513-61C7-4CAC-846E-0297A2923281")
                       .Permission;
        }

        protected override void ExecuteEdit(VesselDrydockIwsResponseViewModel item)
        {            
            // A null item opens nothing.
            if (item != null)
            {
                // VdiId picks the record to edit, and IsEditMode marks the dialog as editing.
                // SurveyServicesList passes every current record entity, or null when the list is
                // empty.
                VesselListParameter vlp = new VesselListParameter
                {
                    VdiId = item.VdiId,
                    VesselId = _vesselId,
                    OnSaveRefresh = RefreshListing,
                    IsEditMode = true,
                    SurveyServicesList = Items != null && Items.Any()
                         ? Items.Select(s=>s.Entity).ToList()
                         : null
                };

                VMService.ModuleNavigationService.Common.NavigateToAddEditSurveyServicesDialog(
                    NavigationContext, vlp);
            }
        }

        /// <summary>
        /// Unlike edit and delete, adding needs no selected row, only the permission.
        /// </summary>
        protected override bool CanAdd()
        {
            return VMService.ModuleService.GetSecurityKey(null, "49696F01-A9BF-48A3-B09D-6EC0E52839A6").
                             Permission;
        }

        protected override void ExecuteAdd()
        {
            // Same parameter as edit but without VdiId or IsEditMode, so those stay at their
            // defaults and the dialog opens for a new record.
            VesselListParameter vlp = new VesselListParameter()
            {
                VesselId = _vesselId,
                OnSaveRefresh = RefreshListing,
                SurveyServicesList = Items != null && Items.Any()
               ? Items.Select(s => s.Entity).ToList() : null
            };

            VMService.ModuleNavigationService.Common.NavigateToAddEditSurveyServicesDialog(
                NavigationContext, vlp);
        }

        /// <summary>
        /// The context menu offers only edit and delete; their commands still use CanEdit and
        /// CanDelete to decide whether they can run.
        /// </summary>
        protected override List<MenuItem> InitialiseContextMenu()
        {
            return
                new List<MenuItem>()
                {
                    new MenuItem()  { Command  = EditCommand,   Icon  = new ResourceIcon("EditGeometry") , EllipseSize = 15 },
                    new MenuItem()  { Command  = DeleteCommand, Icon  = new ResourceIcon("DeleteGeometry"), EllipseSize = 16 }
                };
        }

        protected override void OnSelectedItemChanged()
        {
            if (OnSelected != null)
            {
                // The callback fires before the base selection handling runs.
                OnSelected();
            }
            base.OnSelectedItemChanged();
        }

        private void Delete(bool? confirmDelete, VesselDrydockIwsResponseViewModel item)
        {
            // The confirm result is a nullable bool: true starts the delete, while false or null
            // (for example, a dismissed dialog) do nothing.
            if (Equals(confirmDelete, true))
            {
                var task = DeleteSurveyAndServicesAsync(item);
            }
        }

        private async Task DeleteSurveyAndServicesAsync(VesselDrydockIwsResponseViewModel item)
        {
            AddIsBusy();
            // The delete takes over the current token slot, as Refresh does, replacing whatever
            // token the last load created.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<List<VesselDryDockIwsdetail>> response = null;
            List<VesselDryDockIwsdetail> deletedRecords = new List<VesselDryDockIwsdetail>();
            // A delete is sent as a save of one record holding only its id and the deleted flag.
            var entity = new VesselDryDockIwsdetail
            {
                VdiId = item?.VdiId,
                VdiDeleted = true
            };
            // The request always holds exactly one record, so the dto check below only ever fails
            // when the vessel id is blank.
            deletedRecords.Add(entity);
            VesselDryDockIwsdetailRequest request = new VesselDryDockIwsdetailRequest()
            {
                dto = deletedRecords,
                VesselId = _vesselId,
                refetchAfterSave = true
            };
            try
            {
                // With a blank vessel id no call is made, the response stays null and the failure
                // alert is shown.
                if (request != null
                   && !string.IsNullOrWhiteSpace(request.VesselId)
                     && request.dto != null && request.dto.Any()
                    )
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.SaveVesselDryDockIwsdetail(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
                // Any other error is turned into a null response, so it is reported through the
                // same failure alert instead of propagating.
                response = null;
            }
            finally
            {
                RemoveIsBusy();
            }
            // A null response covers both cancellation and a skipped request, and both report as
            // failed.
            if (response != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "IWS/Dry Dock deleted successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "IWS/Dry Dock delete failed.");
            }
            // The list is reloaded whether or not the delete succeeded.
            Refresh();
        }

        /// <summary>
        /// Dropping the callback means a selection change after cleanup no longer reaches the
        /// parent that set it.
        /// </summary>
        public override void Cleanup()
        {
            if (OnSelected != null)
            {
                OnSelected = null;
            }

            base.Cleanup();
        }

        /// <summary>
        /// Changing this does not reload by itself; the new id is used by the next Refresh and by
        /// later add, edit or delete requests.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// Like VesselId, a change here only affects the next load request.
        /// </summary>
        public bool RequiredAllSurveyAndServices
        {
            get { return _requiredAllSurveyAndServices; }
            set
            {
                _requiredAllSurveyAndServices = value;
                RaisePropertyChanged(() => RequiredAllSurveyAndServices);
            }
        }

        /// <summary>
        /// Reloads the list once a survey, service or yard has been saved.
        /// </summary>
        private void RefreshListing()
        {
            Refresh();
        }
    }
}
