/*
 * Edits the stock held at each location for one vessel inventory item, as a collection of
 * InventoryStockDetailsViewModel rows. The constructor stores the vessel id and the supplied
 * location list and calls Refresh, and RefreshItems turns that list into rows. Every refresh,
 * create, update and validation calls RaiseValueChanged, so an owner subscribed through
 * OnValueChanged can recompute whatever depends on the rows. Cleanup drops that subscriber and the
 * stored list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class StockDetailsEditableViewModel : BaseEditableCollection<InventoryStockDetailsViewModel>
    {
        public Action OnValueChanged;
        private string _vesselId;
        private List<InventoryStockDetails> _vesselInventoryLocation;
        public StockDetailsEditableViewModel(INavigationContext context, string vesselId, List<InventoryStockDetails> vesselInventoryLocation) : base(context)
        {
            // Both fields are assigned before Refresh is called because RefreshItems reads them.
            _vesselId = vesselId;
            _vesselInventoryLocation = vesselInventoryLocation;
            Refresh();
        }
        public StockDetailsEditableViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // Design Mode.
            if (IsInDesignMode)
            { 
                Add(new InventoryStockDetailsViewModel(new InventoryStockDetails()
                {
                    LocationName = "Bridge",
                    NewStockQuantity = 2,
                    ReconditionedQuantity = null,
                    UsedStockQuantity = 5
                }, NavigationContext.DesignContext()));

                Add(new InventoryStockDetailsViewModel(new InventoryStockDetails()
                {
                    LocationName = "Accomodation",
                    NewStockQuantity = 4,
                    ReconditionedQuantity = 2,
                    UsedStockQuantity = 1
                }, NavigationContext.DesignContext()));
            }
        }

        protected override void UpdateItem(InventoryStockDetailsViewModel item)
        {
            RaiseValueChanged();
        }
        public override object Create()
        {
            RaiseValueChanged();
            // New rows start from an empty InventoryStockDetails but carry this collection's
            // vessel id.
            return new InventoryStockDetailsViewModel(NavigationContext, new InventoryStockDetails(),_vesselId);
        }
        protected override bool ValidateItem(InventoryStockDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            RaiseValueChanged();

            // The count includes the item itself when it is already in Items, so a value above 1
            // means another row has the same PltId. For example, two rows with PltId "A" give 2,
            // which raises the error alert and rejects the edit.
            int count = Items.Count(x => x.PltId == item.PltId);
            
            // The item's own validation runs first, so a row that fails it is rejected before the
            // duplicate check.
            if (item != null && !item.Validate())
            {
                return false;
            }

            if(count > 1)
            {
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error, "Location with same condition is already added.");
                return false;
            }

            return true;
        }



        public override Task RefreshItems(CancellationToken token)
        
        {
            if (_vesselInventoryLocation != null && _vesselInventoryLocation.Any())
            {
                // A null or empty list adds no rows, but the owner is still notified.
                AddRange(_vesselInventoryLocation.Select(x => new InventoryStockDetailsViewModel(NavigationContext,x, _vesselId)));
            }
            RaiseValueChanged();
            return Task.FromResult<InventoryStockDetailsViewModel>(null);
        }

        private void RaiseValueChanged()
        {
            if (OnValueChanged != null)
            {
                OnValueChanged();
            }
        }

        public override void Cleanup()
        {
            if (OnValueChanged != null)
            {
                OnValueChanged = null;
            }
            if (_vesselInventoryLocation != null)
            {
                // This is the list passed to the constructor, so clearing it empties it for every
                // holder of that reference.
                _vesselInventoryLocation.Clear();
                _vesselInventoryLocation = null;
            }
            base.Cleanup();
        }
    }
}
