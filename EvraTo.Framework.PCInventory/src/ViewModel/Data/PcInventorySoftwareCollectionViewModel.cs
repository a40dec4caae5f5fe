/*
 * Keeps the editable list of installed software rows for a PC inventory record and reports each
 * change to its owner through a callback. Creating a row marks the list dirty, and cancelling
 * clears the flag and notifies the owner. Deleting removes the selected row, marks the context
 * dirty if needed and shows an info alert. Cleanup releases the callback, and the null-checked
 * handlers skip it from then on.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Collections.Specialized;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.PCInventory.ViewModel.Data
{
    public class PcInventorySoftwareCollectionViewModel : BaseEditableCollection<PcInventorySoftwareDetailsViewModel>
    {
      
        /// <summary>
        /// Owner-supplied callback used to refresh commands outside this list; some handlers check
        /// it for null and others call it directly.
        /// </summary>
        public System.Action RaiseExternalCommandChanges;
        public PcInventorySoftwareCollectionViewModel(INavigationContext navigationContext,System.Action raiseExternalCommand)
            : base(navigationContext)
        {
            
            this.RaiseExternalCommandChanges = raiseExternalCommand;
        }

        protected override void ExecuteDelete()
        {
           // Removal happens before the dirty check, and the flag is added only when a navigation
           // context exists and is still clean.
           base.Remove(SelectedItem);
      
            if (NavigationContext != null && !NavigationContext.IsDirty)
            {
                AddIsDirty();
            }
            RaiseExternalCommandChanges();
            VMService.DialogService.AlertOnUI(MessageType.Info, "Software deleted successfully.");
        }
        /// <summary>
        /// Selection drives the delete command's target, so commands are re-evaluated before the
        /// base selection handling.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
         
            this.RaiseCommandChanges();
            base.OnSelectedItemChanged();
        }
       
        /// <summary>
        /// Items are not reloaded; the override awaits a one-millisecond delay and returns.
        /// </summary>
        public override async Task RefreshItems(System.Threading.CancellationToken token)
        {
            await System.Threading.Tasks.Task.Delay(1);
        }
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // The owner's callback and this list's commands are refreshed on every collection
            // change, ahead of the base handling.
            if (RaiseExternalCommandChanges != null) { RaiseExternalCommandChanges(); }
            this.RaiseCommandChanges();
            base.OnCollectionChanged(e);
        }
        protected override void UpdateItem(PcInventorySoftwareDetailsViewModel updatedItem)
        {
            // Only the owner's callback runs before the base update; this list's own commands are
            // not re-evaluated here.
            if (RaiseExternalCommandChanges != null) { RaiseExternalCommandChanges(); }
            base.UpdateItem(updatedItem);
        }

        protected override List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>
            {
               new MenuItem()
               {
                   // One context-menu entry tied to the inherited DeleteCommand with the shared
                   // delete icon resource.
                   Label = "Delete Drive",
                   Command = DeleteCommand,

                   Icon = new ResourceIcon("DeleteGeometry"),
                   IsEnabled = true
               },
            };
        }
        public override object Create()
        {
            // The dirty flag is set as soon as a new row is requested, so an unsaved addition is
            // treated as a pending change.
            AddIsDirty();
             var newItem = new PcInventorySoftwareDetailsViewModel(this.NavigationContext);
           
            return newItem;
           
        }

        protected override void Cancel(PcInventorySoftwareDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            // The flag is cleared and the owner notified only when the list is dirty; otherwise
            // nothing happens.
            if (IsDirty)
            {
                RemoveIsDirty();
                RaiseExternalCommandChanges();
               
            }
        }

        protected override bool ValidateItem(PcInventorySoftwareDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            // Null rows are rejected; any other row passes or fails according to its own Validate.
            return item != null && item.Validate();
        }

        public override void Cleanup()
        {
            // Clearing the callback means later changes and updates no longer call back into the
            // owner.
            if (RaiseExternalCommandChanges != null) { RaiseExternalCommandChanges=null; }
            base.Cleanup();
        }
    }
}
