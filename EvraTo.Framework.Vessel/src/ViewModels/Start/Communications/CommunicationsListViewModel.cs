/*
 * Lists the communications of one vessel and drives adding, editing and deleting them. Refresh
 * loads the communications for the vessel in Parameter and restores the previously selected item
 * by its ComId, falling back to the first item. Add and Edit open the add/edit dialog, passing
 * this list's ID as the parent id, and that dialog's string message on the ID triggers
 * RefreshCommunicationDetail, which flags the vessel as updated and reloads. Selection changes are
 * broadcast as SelectionMessage tagged with the navigation context ID.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using System.Linq;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Communications
{
    public class CommunicationsListViewModel : BaseEntityCollection<VesselCommunicationDetailsViewModel>
    {
        #region Members

        private VesselPreviewViewModel _parameter;
        /// <summary>
        /// Remembers the last selected ComId so that a reload can reselect the same communication.
        /// </summary>
        private string _selectedCommunicationId;

        #endregion

        #region Properties

        public VesselPreviewViewModel Parameter
        {
            get { return _parameter; }
            set { Set(() => Parameter, ref _parameter, value); }
        }

        #endregion

        public CommunicationsListViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
            // Listens for string messages sent with this list's ID as the token, which is how the
            // add/edit dialog reports a successful save.
            Messenger.Default.Register<string>(this, ID, RefreshCommunicationDetail);
        }

        /// <summary>
        /// Used only by the XAML designer, with a design navigation context.
        /// </summary>
        public CommunicationsListViewModel() : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                Refresh();
            }
        }

        protected override async System.Threading.Tasks.Task Refresh(System.Threading.CancellationToken token)
        {
            if (Parameter != null)
            {
                //Communications
                var items = await VMService.DataService.SSMarineAPI.GetVesselCommunications(Parameter.Id, token);
                // New view models are appended through AddRange, and a null or empty result adds
                // nothing.
                if (items != null && items.Any())
                {
                    AddRange(items.Select(x => new VesselCommunicationDetailsViewModel(x, NavigationContext, false, true)).ToList());
                }

                if (Items != null && Items.Any())
                {
                    // Selected Item
                    SelectedItem = Items.Where(x => x.ComId == _selectedCommunicationId).FirstOrDefault();
                    if (SelectedItem == null)
                    {
                        SelectedItem = Items.FirstOrDefault();
                    }
                }
            }
        }

        #region Edit
        protected override bool CanEdit()
        {
            // Edit needs a saved record, so a selected item with no ComId cannot be edited.
            return SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.ComId);
        }

        protected override void ExecuteEdit(VesselCommunicationDetailsViewModel selectedItem)
        {
            if (Parameter != null)
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateAddEditCommunication(NavigationContext, Parameter.Id, ID, selectedItem.ComId);
            }
        }
        #endregion

        #region Add

        protected override void ExecuteAdd()
        {
            if (Parameter != null)
            {
                // A null communication id opens the dialog in add mode.
                VMService.ModuleNavigationService.Vessel.VesselNavigateAddEditCommunication(NavigationContext, Parameter.Id, ID, null);
            }
        }

        #endregion

        #region Delete

        protected override bool CanDelete()
        {
            return SelectedItem != null;
        }

        protected override async System.Threading.Tasks.Task ExecuteDelete(VesselCommunicationDetailsViewModel item)
        {
            if (item != null)
            {
                // A primary contact is refused with a warning and no confirmation is shown.
                if (item.ComPrimaryContact == true)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Primary communication cannot be deleted.");
                }
                else
                {
                    VMService.DialogService.Confirm("Delete selected communication detail?", (confirmDelete) => Delete(confirmDelete, item));
                }
            }
        }

        private void Delete(bool? confirmDelete, VesselCommunicationDetailsViewModel item)
        {
            // Equals treats a null (dismissed) answer like false, so only an explicit yes deletes.
            if (Equals(confirmDelete, true))
            {
                // Deletion runs without being awaited, and DeleteCommunication reloads the list
                // once the item is gone.
                System.Threading.Tasks.Task deleteTask = DeleteCommunication(item);
            }
        }

        private async System.Threading.Tasks.Task DeleteCommunication(VesselCommunicationDetailsViewModel item)
        {
            await item.Delete();
            Refresh();
        }
        #endregion

        protected override void OnSelectedItemChanged()
        {
            if (SelectedItem != null && SelectedItem.Entity != null)
            {
                // Set Selected Communication Id to be preselected on Refresh.
                _selectedCommunicationId = SelectedItem.Entity.ComId;
            }

            //Send a message notifying the selection changed
            if (NavigationContext != null)
            {
                Messenger.Default.Send<SelectionMessage<VesselCommunicationDetailsViewModel>>(new SelectionMessage<VesselCommunicationDetailsViewModel>(SelectedItem, NavigationContext.ID));
            }

            // Update Allowed Command
            RaiseCommandChanges();
        }

        private void RefreshCommunicationDetail(string id)
        {
            if (Parameter != null)
            {
                // Tells listeners that the parent vessel has changed before this list reloads.
                Parameter.RaiseEntityChangeMessage(ChangeTypes.Update);
            }

            Refresh();
        }

        public override void Cleanup()
        {
            // Unregisters from the same token and handler used in the constructor so the messenger
            // no longer calls back into this disposed list.
            Messenger.Default.Unregister<string>(this, ID, RefreshCommunicationDetail);
            base.Cleanup();
        }
    }
}
