/*
 * Keeps an editable grid of receive items that the user enters by hand for one vessel. The grid
 * loads nothing and grows only through Create. Each new item is stamped with the vessel id and the
 * Manual source. Its property changes and committed grid updates both fire
 * ReceiveItemAddedOrUpdated.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Data
{
    public class NewReceiveItemEditableCollection : BaseEditableCollection<ReceiveItemDetailViewModel>
    {
        public Action ReceiveItemAddedOrUpdated;
        private string _vesselId;

        public NewReceiveItemEditableCollection(INavigationContext navigationContext, string vesselId) : base(navigationContext)
        {
            _vesselId = vesselId;
        }

        public NewReceiveItemEditableCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {

            }
        }

        public override Task RefreshItems(CancellationToken token)
        {
            // Nothing is loaded here: the completed task carries a throwaway view model that is
            // never added to the grid.
            return Task.FromResult(new ReceiveItemDetailViewModel());
        }

        protected override void UpdateItem(ReceiveItemDetailViewModel item)
        {
            RaiseLandingItemAddedOrUpdatedAction();
            base.UpdateItem(item);
        }

        public override object Create()
        {
            var newItem = new ReceiveItemDetailViewModel(NavigationContext, false)
            {
                VesId = _vesselId,
                MlaIdSource = EnumsHelper.GetKeyValue(LandingItemSource.Manual),
                SourceDescription = EnumsHelper.GetDescription(LandingItemSource.Manual)
            };
            // Every property change on the new item notifies the owner, not only the commits that
            // go through UpdateItem.
            newItem.PropertyChanged += (sender, eventArgs) =>
            {
                RaiseLandingItemAddedOrUpdatedAction();
            };
            // The dirty-tracking starting point is taken after the vessel and source values are
            // stamped.
            newItem.SetStartMarkDirty();
            // The owner is notified once at creation, before the grid receives the item.
            RaiseLandingItemAddedOrUpdatedAction();
            return newItem;
        }

        protected override bool ValidateItem(ReceiveItemDetailViewModel item, IDictionary<string, object> oldValues)
        {
            if (item != null)
            {
                // A non-null item decides by its own Validate, and oldValues is not consulted for
                // it.
                return item.Validate();
            }
            return base.ValidateItem(item, oldValues);
        }

        private void RaiseLandingItemAddedOrUpdatedAction()
        {
            if (ReceiveItemAddedOrUpdated != null)
            {
                ReceiveItemAddedOrUpdated();
            }
        }

        public override void Cleanup()
        {
            ReceiveItemAddedOrUpdated = null;
            base.Cleanup();
        }
    }
}
