/*
 * Holds the part-search result rows as an editable collection of PartSearchResponseWrapper items
 * and tells an owner when a row changes. The main constructor loads the given rows at once, while
 * the parameterless one is for the designer and fills sample data only in design mode. Each item
 * update runs the base update, then the base command refresh, then the public RaiseCommandChanged
 * callback. Cleanup drops that callback before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Spares.Purchasing;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class PartSearchResponseCollectionViewModel
        : BaseEditableCollection<PartSearchResponseWrapper>
    {
        /// <summary>
        /// Optional callback an owner sets to hear about row updates. It is invoked after the base
        /// command refresh and cleared in Cleanup.
        /// </summary>
        public Action RaiseCommandChanged;
        public PartSearchResponseCollectionViewModel(INavigationContext context, IEnumerable<PartSearchResponseWrapper> items)
            : base(context)
        {
            AddRange(items);
        }
        public PartSearchResponseCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // Design Mode.
            if (IsInDesignMode)
            {
                var random = new Random();
                var spareparts = new List<PartSearchResponse>();

                // Random.Next's upper bound is exclusive, so between 5 and 9 sample parts are
                // generated.
                int count = random.Next(5, 10);
                for (int i = 0; i < count; i++)
                {
                    spareparts.Add(new PartSearchResponse
                    {
                        Comment = i % 4 == 0 ? $"Notes {random.Next(10, 50)}" : null,
                        DrawingPosition = $"Drawing Position {random.Next(10, 99)}",
                        MakersReference = $"MakerRef{random.Next(2, 10)}",
                        PartId = $"Part {random.Next(2, 100)}",
                        RecommendedQuantity = random.Next(1, 20),
                        UnitOfMeasurement = random.Next(2, 100).ToString(),
                        VesselInventoryId = $"Ves Inventory {random.Next(2, 100)}",
                        PartName = $"Part {random.Next(2, 100)}"
                    });
                }
                // Only the first generated part is wrapped and added, so the designer shows a
                // single row with fixed plate sheet and quantity values.
                Add(new PartSearchResponseWrapper(spareparts[0], new ComponentDetailViewModel(new DataServices.Shared.Contracts.Purchasing.ComponentDetail()
                {
                    ComponentName = "Main Engine",
                }, 
                 NavigationContext), 
                NavigationContext)
                {
                    PlateSheetNumber = "P90103-0008",
                    OrderedQuantity = 12,
                    OutStandingOrders = 6,
                    ReceivedQuantity = 6,
                });
            }
        }
       
        public override Task RefreshItems(CancellationToken token)
        {
            // Nothing is fetched here, since the rows are the ones supplied at construction. An
            // already completed task is returned.
            return Task.FromResult<PartSearchResponseWrapper>(null);
        }
        protected override void UpdateItem(PartSearchResponseWrapper item)
        {
            base.UpdateItem(item);
            RaiseCommandChanges();
            RaiseCommandChanged?.Invoke();
        }

        public override void Cleanup()
        {
            if (RaiseCommandChanged != null)
            {
                RaiseCommandChanged = null;
                
            }
            base.Cleanup();
        }
    }
}
