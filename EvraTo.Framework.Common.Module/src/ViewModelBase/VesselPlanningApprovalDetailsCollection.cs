/*
 * Keeps a list of approval-row view models and turns a property change on any subscribed row into
 * one ItemsPropertyChanged event that carries no row details. Rows made by Create are hooked
 * through Item_PropertyChanged. Rows already in the list are hooked through
 * OnEntityPropertyChanged each time RefreshItems runs. Deleting marks the selected row cancelled,
 * unhooks it and removes it.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using GalaSoft.MvvmLight;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.Crew;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Module.ViewModelBase.Crew;

    public partial class VesselPlanningApprovalDetailsCollection : BaseEditableCollection<VesselPanningApprovalDetailsViewModel>
    {
        /// <summary>
        /// The approval rows of a planning rule.
        /// </summary>
        public VesselPlanningApprovalDetailsCollection(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        #region Implement
        #region Abstract Methods

        /// <summary>
        /// Detaching before attaching leaves each row with a single OnEntityPropertyChanged
        /// subscription however often this runs; removing a handler that was never added has no
        /// effect.
        /// </summary>
        public override async Task RefreshItems(CancellationToken token)
        {
            this.DetachPropertyChangedOnEachItems();
            this.AttachPropertyChangedOnEachItems();
        }

        protected override void ExecuteDelete()
        {
            // The collection is marked dirty even when no row is selected.
            AddIsDirty();
            if (SelectedItem != null)
            {
                SelectedItem.IsCancelled = true;
                // Only the subscription added in Create is removed here.
                SelectedItem.PropertyChanged -= this.Item_PropertyChanged;
                this.Remove(SelectedItem);
            }
        }

        #endregion
        #endregion

        #region Changed Event

        /// <summary>
        /// Raised with EventArgs.Empty, so a listener learns that some row changed but not which
        /// row or property.
        /// </summary>
        public event EventHandler ItemsPropertyChanged;


        #endregion

        #region Command Methods

        public override object Create()
        {
            var result = new VesselPanningApprovalDetailsViewModel(new VesselPanningApprovalDetails(), this.NavigationContext, true);
            result.PropertyChanged += Item_PropertyChanged;
            return result;
        }

        private void AttachPropertyChangedOnEachItems()
        {
            if (this.Any())
            {
                // ToList takes a snapshot, so the loop walks a copy rather than the collection
                // itself.
                this.ToList().ForEach(entity => entity.PropertyChanged += this.OnEntityPropertyChanged);
            }
        }

        private void DetachPropertyChangedOnEachItems()
        {
            if (this.Any())
            {
                this.ToList().ForEach(entity => entity.PropertyChanged -= this.OnEntityPropertyChanged);
            }
        }

        /// <summary>
        /// A change on a loaded row is passed on to the rule.
        /// </summary>
        private void OnEntityPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseItemsPropertyChanged();
        }

        /// <summary>
        /// A change on a row added here is passed on to the rule.
        /// </summary>
        private void Item_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseItemsPropertyChanged();
        }

        private void RaiseItemsPropertyChanged()
        {
            // With no subscribers the event field is null, hence the check before invoking.
            if (ItemsPropertyChanged != null)
            {
                this.ItemsPropertyChanged(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
