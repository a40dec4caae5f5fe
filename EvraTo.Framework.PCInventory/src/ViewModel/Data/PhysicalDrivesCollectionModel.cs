/*
 * Keeps the editable list of physical drive rows for a PC inventory record and forwards changes to
 * the owning view model through a callback. New rows mark the list dirty, and cancelling clears
 * that flag and notifies the owner. Deleting removes the selected row, marks the context dirty if
 * it is still clean and shows an info alert. Cleanup releases the callback, and the null-checked
 * handlers ignore it from then on.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Collections.Specialized;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModelBase.PCInventory;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.PCInventory.ViewModel.Data
{
    public class PhysicalDrivesCollectionModel: BaseEditableCollection<PhysicalDriveDetailsViewModel>
    {
      
        /// <summary>
        /// Callback into the owning view model; OnCollectionChanged, UpdateItem and Cleanup
        /// tolerate null, while ExecuteDelete and Cancel call it directly.
        /// </summary>
        public System.Action RaiseExternalCommandChanges;
        public PhysicalDrivesCollectionModel(INavigationContext navigationContext,System.Action raiseExternalCommand)
            : base(navigationContext)
        {
            
            this.RaiseExternalCommandChanges = raiseExternalCommand;
        }

        protected override void ExecuteDelete()
        {
           // The row is removed before the dirty check, so the flag reflects the removal; it is
           // set only if a context exists and is not dirty yet.
           base.Remove(SelectedItem);
      
            if (NavigationContext != null && !NavigationContext.IsDirty)
            {
                AddIsDirty();
            }
            RaiseExternalCommandChanges();
            VMService.DialogService.AlertOnUI(MessageType.Info, "Physical drive deleted successfully.");
        }
        protected override void OnSelectedItemChanged()
        {
         
            // Commands are refreshed whenever selection moves, because deletion targets
            // SelectedItem.
            this.RaiseCommandChanges();
            base.OnSelectedItemChanged();
        }
        public override async Task RefreshItems(System.Threading.CancellationToken token)
        {
            // No items are fetched; the method simply awaits one millisecond and completes.
            await System.Threading.Tasks.Task.Delay(1);
        }
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Each collection change refreshes both the owner's commands and this list's commands
            // before the base class processes it.
            if (RaiseExternalCommandChanges != null) { RaiseExternalCommandChanges(); }
            this.RaiseCommandChanges();
            base.OnCollectionChanged(e);
        }
        protected override void UpdateItem(PhysicalDriveDetailsViewModel updatedItem)
        {
            // Only the owner is notified before the base update runs.
            if (RaiseExternalCommandChanges != null) { RaiseExternalCommandChanges(); }
            base.UpdateItem(updatedItem);
        }

        protected override List<MenuItem> InitialiseContextMenu()
        {
            // Single menu entry wired to the inherited DeleteCommand.
            return new List<MenuItem>(){new MenuItem() {Label = "Delete Drive", Command = DeleteCommand, Icon =new ResourceIcon("DeleteGeometry"),IsEnabled = true},};
        }
        public override object Create()
        {
            // A new row marks the list dirty right away, so an added but unsaved physical drive
            // counts as a pending change.
            AddIsDirty();
             var newItem = new PhysicalDriveDetailsViewModel(this.NavigationContext);
           
            return newItem;
           
        }

        protected override void Cancel(PhysicalDriveDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            // The flag is cleared and the owner told only when the list is currently dirty.
            if (IsDirty)
            {
                RemoveIsDirty();
                RaiseExternalCommandChanges();
               
            }
        }

        protected override bool ValidateItem(PhysicalDriveDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            // A null row is invalid; otherwise the row's Validate result is returned.
            return item != null && item.Validate();
        }

        public override void Cleanup()
        {
            // After this, change and update notifications stop reaching the owner.
            if (RaiseExternalCommandChanges != null) { RaiseExternalCommandChanges=null; }
            base.Cleanup();
        }
    }
}
