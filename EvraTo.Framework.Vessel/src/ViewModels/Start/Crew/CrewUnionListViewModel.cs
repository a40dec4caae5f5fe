/*
 * Shows the union agreements of one vessel as rows and handles their add, edit and delete. Refresh
 * fetches the agreements by vessel id, replaces Items with one view model per agreement and
 * selects the first. Add and edit open the agreement dialog with the vessel id, the row's contract
 * (null when adding) and this list's ID. The constructor registers for string messages under that
 * ID, and any such message reloads the list. Delete asks for confirmation, calls the service with
 * the row's VitId and, on success, shows a notice and reloads.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Crew
{
    public class CrewUnionListViewModel : BaseEntityCollection<VesselAgreementUnionAndSubscriptionViewModel>
    {
        #region [Fields]

        /// <summary>
        /// Vessel whose agreements are fetched and which is handed to the dialog.
        /// </summary>
        private string _vesselId;
        #endregion

        #region [CTR]
        public CrewUnionListViewModel(INavigationContext navigationContext, string vesselId) :
            base(navigationContext)
        {
            // Uses ID as the token, so only messages sent with this list's ID reach
            // RefreshUnionList. The message text itself is ignored.
            Messenger.Default.Register<string>(this, ID, RefreshUnionList);
            _vesselId = vesselId;

        }
        #endregion

        #region [Methods]

        protected async override Task Refresh(System.Threading.CancellationToken token)
        {
            List<VesselAgreementUnionAndSubscription> unionList = null;
            AddIsBusy();
            try
            {
                // Cancellation is swallowed and leaves unionList null. Other exceptions propagate
                // after RemoveIsBusy has run.
                unionList = await base.VMService.DataService.VesselServiceCoreAPI.GetVesselAgreements(_vesselId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A failed load returns early, so the rows shown before stay as they were.
            if (unionList != null)
            {
                if (Items.Any())
                {
                    Items.Clear();
                }
                
                AddRange(
                    unionList
                    .Select(x => new VesselAgreementUnionAndSubscriptionViewModel(x, NavigationContext, false))
                    );
                // Picks the first row, if there is one, after a reload.
                SelectedItem = Items.FirstOrDefault();
            }
        }

        protected async override Task ExecuteDelete(VesselAgreementUnionAndSubscriptionViewModel item)
        {
            // The deletion continues only from the dialog callback; Delete receives the user's
            // answer together with the row.
            VMService.DialogService.Confirm("Do you want to delete the selected union?", (res) => Delete(res, item));
        }

        private void Delete(bool? confirmDelete, VesselAgreementUnionAndSubscriptionViewModel item)
        {
            // Equals boxes the nullable answer, so only an explicit true proceeds. False or null
            // (dialog dismissed) does nothing.
            if (Equals(confirmDelete, true))
            {
                _ = DeleteAgreement(item);
            }
        }

        private async Task DeleteAgreement(VesselAgreementUnionAndSubscriptionViewModel item)
        {
            UpdateResponse<bool> response = null;

            ReleaseCurrentCancelationToken();

            AddIsBusy();
            try
            {
                response = await base.VMService.DataService.VesselServiceCoreAPI.DeleteVesselAgreement
                    (item.VitId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled call (null response) or a false Result shows no notice and leaves the
            // rows untouched.
            if( response != null && response.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Union deleted successfully.");
                Refresh();
            }
        }

        protected override void ExecuteEdit(VesselAgreementUnionAndSubscriptionViewModel item)
        {
            // Passes the row's contract and this list's ID; Add passes null for the contract
            // instead.
            VMService.ModuleNavigationService.Vessel.NavigateAddEditCrewUnionDialog(NavigationContext, _vesselId, item.Entity, ID);
        }

        protected override void ExecuteAdd()
        {
            VMService.ModuleNavigationService.Vessel.NavigateAddEditCrewUnionDialog(NavigationContext, _vesselId, null, ID);
        }

        protected override List<MenuItem> InitialiseContextMenu()
        {
            // Both entries reuse the base EditCommand and DeleteCommand, so they act on whatever
            // those commands target.
            return new List<MenuItem>()
            {
                new MenuItem()
                {
                    Label = "Edit Union Agreement",
                    Command = EditCommand,
                    Icon = new ResourceIcon("EditGeometry"),
                    EllipseSize = 15
                },
                new MenuItem()
                {
                    Label = "Delete Union Agreement",
                    Command = DeleteCommand,
                    Icon = new ResourceIcon("DeleteGeometry"),
                    EllipseSize = 16
                }
            };
        }

        /// <summary>
        /// The id argument is unused; every message on this list's token triggers a full reload.
        /// </summary>
        private void RefreshUnionList(string id)
        {
            Refresh();
        }

        #endregion
    }
}
