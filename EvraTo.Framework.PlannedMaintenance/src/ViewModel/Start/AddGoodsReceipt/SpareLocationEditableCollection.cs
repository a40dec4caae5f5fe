/*
 * Edits the list of storage locations that one goods receipt is spread over, and checks each edit
 * against the received quantity. Each item's OnValueChanged is forwarded into the collection's own
 * OnValueChanged, so a single subscriber hears about any change. This wiring is made in the
 * constructor for the given items and in Create for new rows, and Cleanup removes it. ValidateItem
 * rejects duplicate locations and over-allocation. UpdateItem rebuilds the item's condition-based
 * stock from its quantities. Items come only from the constructor, because RefreshItems loads
 * nothing.
 */
#region Using Directives

using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Resource.Properties;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using GalaSoft.MvvmLight.CommandWpf;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddGoodsReceipt
{
    public class SpareLocationEditableCollection : BaseEditableCollection<InventoryLocationViewModel>
    {
        /// <summary>
        /// Stores the limits that later validations and new rows use, and subscribes to every
        /// supplied item before adding it. The item list must not be null.
        /// </summary>
        public SpareLocationEditableCollection(INavigationContext context, List<InventoryLocationViewModel> item, string vesselId, int receivedQuantity, int? damagedQuantity) : base(context)
        {
            _vesselId = vesselId;
            _totalReceivedQuantity = receivedQuantity;
            _damagedQuantity = damagedQuantity;
            item.ForEach(x => { x.OnValueChanged += RaiseValueChanged; });
            AddRange(item);
        }

        /// <summary>
        /// Design-time constructor: four sample rows over two locations and two vessel item ids,
        /// each with a TotalReceivedQuantity of 6.
        /// </summary>
        public SpareLocationEditableCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                AddRange(new List<InventoryLocationViewModel>()
                {
                    new InventoryLocationViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
                    {
                        LocationName = "ER Store - Port Side - Rack A - Box 34",
                        Quantity = 2,
                        ReceivedQuantity = 2,
                        Reconditioned = 2,
                        UsedNoValue = 2,
                        TotalReceivedQuantity = 6,
                        PltId = "SS00002",
                        VivId = "PHOA00000390"
                    },
                    new InventoryLocationViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
                    {
                        LocationName = "ER Store - Port Side - Rack B - Box 31",
                        Quantity = 2,
                        ReceivedQuantity = 2,
                        Reconditioned = 2,
                        UsedNoValue = 2,
                        TotalReceivedQuantity = 6,
                        PltId = "SS00003",
                        VivId = "PHOA00000390"
                    },
                    new InventoryLocationViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
                    {
                        LocationName = "ER Store - Port Side - Rack A - Box 34",
                        Quantity = 2,
                        ReceivedQuantity = 2,
                        Reconditioned = 2,
                        UsedNoValue = 2,
                        TotalReceivedQuantity = 6,
                        PltId = "SS00002",
                        VivId = "PHOA00000391"
                    },
                    new InventoryLocationViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
                    {
                        LocationName = "ER Store - Port Side - Rack B - Box 31",
                        Quantity = 2,
                        ReceivedQuantity = 2,
                        Reconditioned = 2,
                        UsedNoValue = 2,
                        TotalReceivedQuantity = 6,
                        PltId = "SS00003",
                        VivId = "PHOA00000391"
                    }
                });
            }
        }

        /// <summary>
        /// Public field raised whenever any row reports a change or UpdateItem commits a row.
        /// </summary>
        public Action OnValueChanged;
        /// <summary>
        /// Upper bound for the sum of TotalReceivedQuantity over all rows, and passed to each new
        /// row.
        /// </summary>
        private int _totalReceivedQuantity;
        private string _vesselId;
        private int? _damagedQuantity;

        private void RaiseValueChanged()
        {
            if (OnValueChanged != null)
            {
                OnValueChanged();
            }
        }

        /// <summary>
        /// Checks run in order: the row's own Validate, then a unique PltId among the other rows,
        /// then the quantity total. For example, with a received quantity of 6 and rows totalling
        /// 2, 2 and 2, the sum is 6 and passes; if one row becomes 3, the sum is 7 and is rejected
        /// with an alert. If Items is null, the item is rejected.
        /// </summary>
        protected override bool ValidateItem(InventoryLocationViewModel item, IDictionary<string, object> oldValues)
        {
                if (Items != null)
                {
                    if (!item.Validate())
                    {
                        return false;
                    }
                    else if (Items.Any(x => x != item && x.PltId == item.PltId))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Location is already exists.");
                        return false;
                    }
                    else if (Items.Sum(x => x.TotalReceivedQuantity) <= _totalReceivedQuantity)
                    {
                        return true;
                    }
                    else
                    {
                        VMService.DialogService.Alert("Total allocated quantity cannot be greater than received quantity.");
                        return false;
                    }
                }
            return false;
        }  

        /// <summary>
        /// Replaces the entity's condition-based stock with at most two entries, built only from
        /// positive quantities. ReceivedQuantity is recorded under the Used condition and
        /// Reconditioned under the Reconditioned condition. For example, ReceivedQuantity 3 and
        /// Reconditioned 0 give one Used entry with quantity 3. If both are null or 0, the result
        /// is an empty list.
        /// </summary>
        protected override void UpdateItem(InventoryLocationViewModel item)
        {
            var conditionBasedSpareAdded = new List<ConditionBasedStock>();
            if (item.ReceivedQuantity != null && item.ReceivedQuantity > 0)
            {
                conditionBasedSpareAdded.Add(new ConditionBasedStock()
                {
                    ConditionId = EnumsHelper.GetKeyValue(InventoryLocationConditionType.Used),
                    Quantity = item.ReceivedQuantity?? 0
                });
            }
            if (item.Reconditioned != null && item.Reconditioned > 0)
            {
                conditionBasedSpareAdded.Add(new ConditionBasedStock()
                {
                    ConditionId = EnumsHelper.GetKeyValue(InventoryLocationConditionType.Reconditioned),
                    Quantity = item.Reconditioned?? 0
                });
            }
            item.Entity.ConditionBasedStock = conditionBasedSpareAdded;
            RaiseValueChanged();
        }

        /// <summary>
        /// Returns a completed task and loads nothing; the collection holds only the rows it was
        /// given or created.
        /// </summary>
        public override Task RefreshItems(CancellationToken token)
        {
            return Task.FromResult<DummyEntityViewModel>(null);
        }

        /// <summary>
        /// New rows start with ReceivedQuantity 0 and share the collection's vessel, received and
        /// damaged quantities. The fourth argument is true only when the collection has no rows
        /// yet. Each new row is subscribed so its changes reach OnValueChanged.
        /// </summary>
        public override object Create()
        {
            var item = new InventoryLocationViewModel(NavigationContext, _vesselId, _totalReceivedQuantity, Items.Any() ? false : true, _damagedQuantity) { ReceivedQuantity = 0 };
            item.OnValueChanged += RaiseValueChanged;
            return item;
        }

        /// <summary>
        /// Clears outside subscribers, then unsubscribes from every current row before the base
        /// cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (OnValueChanged != null)
            {
                OnValueChanged = null;
            }
            Items.ToList().ForEach(x => x.OnValueChanged -= RaiseValueChanged);
            base.Cleanup();
        }
    }
}
