/*
 * A selectable list of vessel sync profiles. Refresh fetches every profile from ReplicationCoreAPI
 * and wraps each one in a VesselProfilerDetailViewModel. Its context menu has a single Edit entry,
 * which opens AddEditVesselProfileDialogView for the selected profile. The dialog is given the
 * profile id and this collection's Refresh as its callback, so a successful save there reloads the
 * list.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.DatabaseReplication.Data;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Setup.VesselProfile
{
    public class VesselProfileCollectionViewModel : BaseEntityCollection<VesselProfilerDetailViewModel>
    {
        public VesselProfileCollectionViewModel(INavigationContext context) : base(context)
        {
        }

        protected override async Task Refresh(CancellationToken token)
        {
            // The cancellation token is passed through to the API; a null or empty result adds
            // nothing to the list.
            var initialProfileList = await VMService.DataService.ReplicationCoreAPI.GetVesselProfilerDetail(token: token);

            if (initialProfileList != null && initialProfileList.Any())
            {
                // All items are built first and then added in one AddRange call.
                AddRange(initialProfileList.Select(x => new VesselProfilerDetailViewModel(x, NavigationContext)).ToList());
            }

        }

        protected override bool CanEdit()
        {
            // Edit is enabled only while an item is selected.
            if (SelectedItem is null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Opens the profile editor for the profile; a save there reloads this list.
        /// </summary>
        protected override void ExecuteEdit(VesselProfilerDetailViewModel item)
        {
            // The dictionary keys must match the ones
            // AddEditVesselProfileDialogViewModel.RefreshAsync reads. A non-null VesselProfileId
            // opens the dialog in Edit mode, and null would open it in Add mode.
            VMService.DialogService.ShowInContext("DatabaseReplication", "AddEditVesselProfileDialogView", new Dictionary<string, object>
            {
                { "ProfilerId", item.VesselProfileId },
                { "Action", new Action(Refresh) }
            }, NavigationContext);
        }

        protected override List<MenuItem> InitialiseContextMenu()
        {
            // The single Edit entry uses EditCommand, so it follows CanEdit and does nothing
            // without a selection.
            var result = new List<MenuItem>
            {
                new MenuItem()
                {
                    Label = "Edit",
                    Command = EditCommand,
                    Icon = new ResourceIcon("EditGeometry"),
                    EllipseSize = 15
                }
            };
            return result;

        }
    }
}
