/*
 * Loads the safety card bookmark entries into a selectable list and tracks whether every card is
 * checked. Refresh fetches the bookmark details of that type, wraps each one in a
 * BookmarkDetailViewModel and selects the first. A bool message sent with the
 * "SafetyCardSelection" token triggers a recount of the checked cards into IsSelectAll. The
 * recount is followed by a property notification and by RaiseCommandChanges, which calls the
 * host's checkboxSelectionChanged callback. Cleanup unregisters that handler and drops both host
 * callbacks.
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
    public class SafetyCardsCollectionViewModel : BaseEntityCollection<BookmarkDetailViewModel>
    {
        #region Private Fields

        private bool _isSelectAll;
        #endregion

        #region Public Properties
        public bool IsSelectAll => _isSelectAll;
        #endregion

        #region Public Constructor
        public SafetyCardsCollectionViewModel(INavigationContext context) : base(context)
        {
            // Cleanup removes this registration using the same token and handler.
            Messenger.Default.Register<bool>(this, "SafetyCardSelection", GridSelectionChanged);
        }
        #endregion

        #region Public Delegates
        /// <summary>
        /// Assigned by the host; invoked before the base handler whenever the selection changes,
        /// and skipped when null.
        /// </summary>
        public Action selectedItemChanged = null;
        public Action checkboxSelectionChanged = null;
        #endregion

        #region Protected Methods
        protected override async Task Refresh(CancellationToken token)
        {
            List<BookmarkDetail> safetyCards = null;
            this.AddIsBusy();

            try
            {
                safetyCards = await this.VMService.DataService.VesselServiceCoreAPI.GetBookmarkDetail(BookmarkType.SafetyCard, token);
            }
            catch (OperationCanceledException) { }
            finally { this.RemoveIsBusy(); }

            // A cancelled, null or empty result adds nothing and leaves the current selection
            // untouched.
            if (safetyCards != null && safetyCards.Any())
            {
                this.AddRange(safetyCards.Select(x => new BookmarkDetailViewModel(x, NavigationContext)).ToList());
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
            // With Items null the old value stays, yet the notification and the command refresh
            // still run.
            if (this.Items != null)
            {
                // The message's bool is not read. All is true for an empty list, so zero cards
                // gives true, while three cards with one unchecked gives false.
                this._isSelectAll = this.Items.All(x => x.IsSafetyCardsChecked);
            }
            RaisePropertyChanged(() => IsSelectAll);
            RaiseCommandChanges();
        }

        private void SelectAllSafetyCards()
        {
            if (this.Items != null && this.Items.Any())
            {
                bool isSelectAll = IsSelectAll;
                // The value is captured once so every card gets the same value, and the loop runs
                // over a copied list.
                this.Items.ToList().ForEach(x => { x.IsSafetyCardsChecked = isSelectAll; });
            }
        }
        #endregion

        #region IDisposable Implementation
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, "SafetyCardSelection", GridSelectionChanged);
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
