/*
 * Loads the operation-manual bookmark entries into a selectable list and tracks whether every
 * entry is checked. Refresh fetches the bookmark details of that type, wraps each one in a
 * BookmarkDetailViewModel and selects the first. A bool message sent with the
 * "OperationManualSelection" token triggers a recount of the checked items into IsSelectAll. The
 * recount is followed by a property notification and by RaiseCommandChanges, which calls the
 * host's checkboxSelectionChanged callback. The host assigns the two public callbacks, and Cleanup
 * unregisters the message handler and drops both callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.MasterData;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Common.Module.ViewModel.Vessel
{
    public class OperationalManualsCollectionViewModel : BaseEntityCollection<BookmarkDetailViewModel>
    {
        #region Private Fields

        private bool _isSelectAll;
        #endregion

        #region Public Properties
        public bool IsSelectAll => _isSelectAll;
        #endregion

        #region Public Constructor
        public OperationalManualsCollectionViewModel(INavigationContext context) : base(context)
        {
            // Cleanup removes this registration using the same token and handler.
            Messenger.Default.Register<bool>(this, "OperationManualSelection", GridSelectionChanged);
        }
        #endregion

        #region Public Delegates
        /// <summary>
        /// Invoked before the base handler each time the selected item changes; when it is null,
        /// nothing is called.
        /// </summary>
        public Action selectedItemChanged = null;
        public Action checkboxSelectionChanged = null;
        #endregion

        #region Protected Methods
        protected override async Task Refresh(CancellationToken token)
        {
            List<BookmarkDetail> operationalManual = null;
            this.AddIsBusy();

            try
            {
                operationalManual = await this.VMService.DataService.VesselServiceCoreAPI.GetBookmarkDetail(BookmarkType.OperationManuals, token);
            }
            catch (OperationCanceledException) { }
            finally { this.RemoveIsBusy(); }

            // A cancelled, null or empty result adds nothing and leaves the current selection as
            // it was.
            if (operationalManual != null && operationalManual.Any())
            {
                this.AddRange(operationalManual.Select(x => new BookmarkDetailViewModel(x, NavigationContext)).ToList());
                this.SelectedItem = this.Items.FirstOrDefault();
            }
        }

        protected override void OnSelectedItemChanged()
        {
            selectedItemChanged?.Invoke();
            base.OnSelectedItemChanged();
        }

        protected override void RaiseCommandChanges()
        {
            checkboxSelectionChanged?.Invoke();
            base.RaiseCommandChanges();
        }

        private void GridSelectionChanged(bool selectionValue)
        {
            // When Items is null the previous value is kept, but the notification and the command
            // refresh still run.
            if (this.Items != null)
            {
                // The bool carried by the message is not read; the state comes from the items
                // themselves. It is true only for a non-empty list with no unchecked item: three
                // items with two checked gives false, and zero items also gives false.
                this._isSelectAll = this.Items.Any() && !this.Items.Where(x => !x.IsOperationalManualChecked).Any();
            }
            RaisePropertyChanged(() => IsSelectAll);
            RaiseCommandChanges();
        }

        private void SelectAllOperationalManuals()
        {
            if (this.Items != null && this.Items.Any())
            {
                bool isSelectAll = IsSelectAll;
                // The value is captured once so every item receives the same value; ToList
                // iterates over a copy of the items.
                this.Items.ToList().ForEach(x => { x.IsOperationalManualChecked = isSelectAll; });
            }
        }
        #endregion

        #region IDisposable Implementation
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, "OperationManualSelection", GridSelectionChanged);
            if (this.selectedItemChanged != null)
            {
                this.selectedItemChanged = null;
            }
            if (this.checkboxSelectionChanged != null)
            {
                this.checkboxSelectionChanged = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
