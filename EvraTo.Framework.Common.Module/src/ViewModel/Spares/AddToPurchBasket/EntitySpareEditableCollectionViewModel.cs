/*
 * Editable collection of spare-part rows for the purchase-basket dialog. It does not load anything
 * itself, since RefreshItems is empty; the dialog fills it with AddRange. Each row is validated
 * through its own Validate method. The parameterless constructor uses the design navigation
 * context and, in design mode only, seeds three sample parts.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Spares.AddToPurchBasket
{
    public class EntitySpareEditableCollectionViewModel : BaseEditableCollection<SearchEntitySparePartResponseViewModel>
    {
        /// <summary>
        /// An empty spare list in the given context.
        /// </summary>
        public EntitySpareEditableCollectionViewModel(EvraTo.Framework.Common.Services.INavigationContext context) : base(context)
        {
        }

        /// <summary>
        /// Design-time constructor: the base gets the design context, and in design mode three
        /// sample rows with different units and on-board counts are added so the view shows a
        /// filled list.
        /// </summary>
        public EntitySpareEditableCollectionViewModel() : base(Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                var navContext = NavigationContext.DesignContext();
                Items.Add(new SearchEntitySparePartResponseViewModel(new Contracts.Custom.EntityPurchasing.SearchEntitySparePartResponse()
                {
                    ComponentName = "ABC Component",
                    MakerReferenceNumber = "1254 314",
                    MeasurementUnit = "units",
                    EntityInventoryName = "Part No. 1",
                    RemainingOnBoard = 10
                }, navContext));
                Items.Add(new SearchEntitySparePartResponseViewModel(new Contracts.Custom.EntityPurchasing.SearchEntitySparePartResponse()
                {
                    ComponentName = "PQR Component",
                    MakerReferenceNumber = "1254 e14",
                    MeasurementUnit = "each",
                    EntityInventoryName = "Part No. 2",
                    RemainingOnBoard = 15
                }, navContext));
                Items.Add(new SearchEntitySparePartResponseViewModel(new Contracts.Custom.EntityPurchasing.SearchEntitySparePartResponse()
                {
                    ComponentName = "XYZ Component",
                    MakerReferenceNumber = "A254 314",
                    MeasurementUnit = "units",
                    EntityInventoryName = "Part No. 3",
                    RemainingOnBoard = 18
                }, navContext));
            }
        }

        /// <summary>
        /// Intentionally empty: the rows come from the dialog, so this method loads nothing.
        /// </summary>
        public override async Task RefreshItems(CancellationToken token)
        {

        }

        protected override bool ValidateItem(SearchEntitySparePartResponseViewModel item, IDictionary<string, object> oldValues)
        {
            // Valid when the row's own Validate returns true; oldValues is not used.
            return item.Validate();
        }
    }
}
