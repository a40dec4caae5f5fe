/*
 * Keeps the editable list of logical drive rows for a PC inventory record and keeps the owner's
 * command state in step with it. Create, delete and cancel set or clear the dirty flag. Every
 * collection change, item update and delete calls the callback passed to the constructor so the
 * owner can re-evaluate its own commands. Cleanup drops that callback, and the paths that check
 * for null then skip it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Collections.Specialized;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
namespace EvraTo.Framework.PCInventory.ViewModel.Data
{
    public class PcInventoryDrivesCollectionViewModel : BaseEditableCollection<PcInventoryDriveDetailsViewModel>
    {
      
        /// <summary>
        /// Callback from the owning view model that is called whenever this list changes;
        /// OnCollectionChanged, UpdateItem and Cleanup allow it to be null.
        /// </summary>
        public System.Action RaiseExternalCommandChanges;
        public PcInventoryDrivesCollectionViewModel(INavigationContext navigationContext,System.Action raiseExternalCommand)
            : base(navigationContext)
        {
           
            this.RaiseExternalCommandChanges = raiseExternalCommand;
        }

        protected override void ExecuteDelete()
        {
           // The selected row is removed first. The dirty flag is then set only when a navigation
           // context exists and is not already dirty, so a context that is already dirty is left
           // untouched.
           base.Remove(SelectedItem);
      
            if (NavigationContext != null && !NavigationContext.IsDirty)
            {
                AddIsDirty();
            }
            RaiseExternalCommandChanges();
            VMService.DialogService.AlertOnUI(MessageType.Info, "Drive deleted successfully.");
        }
        /// <summary>
        /// Nothing is reloaded here; the method only awaits a one-millisecond delay, so callers get
        /// a task that completes asynchronously.
        /// </summary>
        public override async Task RefreshItems(System.Threading.CancellationToken token)
        {
            await System.Threading.Tasks.Task.Delay(1);
        }
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // On every add, remove or reset, the owner's commands and this list's commands are
            // both re-evaluated before the base class handles the change.
            if (RaiseExternalCommandChanges != null) { RaiseExternalCommandChanges(); }
            this.RaiseCommandChanges();
            base.OnCollectionChanged(e);
        }
        protected override void UpdateItem(PcInventoryDriveDetailsViewModel updatedItem)
        {
            if (RaiseExternalCommandChanges != null) { RaiseExternalCommandChanges(); }
            this.RaiseCommandChanges();
            base.UpdateItem(updatedItem);
        }
        protected override void OnSelectedItemChanged()
        {
            // Commands are re-evaluated because ExecuteDelete acts on SelectedItem, so what they
            // can do follows the selection.
            this.RaiseCommandChanges();
            base.OnSelectedItemChanged();
        }

        protected override List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>
            {
               new MenuItem()
               {
                   // Single context-menu entry, bound to the inherited DeleteCommand.
                   Label = "Delete Drive",
                   Command = DeleteCommand,

                   Icon = new ResourceIcon("DeleteGeometry"),
                   IsEnabled = true
               },
            };
        }
        public override object Create()
        {
            // Creating a row marks the collection dirty before the row exists, so a new unsaved
            // drive counts as a pending change until Cancel clears it.
            AddIsDirty();
           var newItem = new PcInventoryDriveDetailsViewModel(NavigationContext);

            return newItem;
        }

        protected override void Cancel(PcInventoryDriveDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            // The flag is cleared and the owner notified only when the collection is dirty; a
            // clean collection is left as is.
            if (IsDirty)
            {
                RemoveIsDirty();
                RaiseExternalCommandChanges();
            }
        }

        protected override bool ValidateItem(PcInventoryDriveDetailsViewModel item, IDictionary<string, object> oldValues)
        {

            // A null item fails validation; otherwise the row's own Validate result decides.
            return item != null && item.Validate();
        }

        public override void Cleanup()
        {
            // Drops this list's reference to the owner's callback before base cleanup, so later
            // collection changes and updates no longer reach the owner.
            if (RaiseExternalCommandChanges != null) { RaiseExternalCommandChanges=null; }
            base.Cleanup();
        }
    }
    /// <summary>
    /// Plain data shape for a drive row: a name, a type, and capacity and free capacity as doubles
    /// with no units set here.
    /// </summary>
    public class DrivesDummyEntity
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public double Capacity { get; set; }
        public double FreeCapacity { get; set; } 
    }
}
