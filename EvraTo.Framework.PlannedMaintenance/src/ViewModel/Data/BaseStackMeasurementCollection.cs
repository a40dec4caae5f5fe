/*
 * Holds measurement statistics for a stacked display, together with a legend that has one entry
 * per distinct colour. SetData appends fresh copies of the supplied items, flags each one relative
 * to an optional selected item, and then replaces Legends. Cleanup releases the legend before the
 * base collection.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    using System.Collections.Generic;
    using System.Linq;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public class BaseStackMeasurementCollection : SpecialisedObservableCollection<MeasurementStats>
    {
        private SpecialisedObservableCollection<MeasurementStats> _legends;
        public SpecialisedObservableCollection<MeasurementStats> Legends { get { return _legends; } set { Set(()=>Legends,ref _legends, value); } }

        public BaseStackMeasurementCollection(INavigationContext context) : base(context) { }

        /// <summary>
        /// Items are matched to the selection by StatName, and only the first match counts. With a
        /// selection, earlier items get the flag pair (true, false), the match gets (true, true),
        /// and every later item gets (false, true); all items get (false, true) when no selection
        /// is given. Example: A, B, C with B selected give (true, false), (true, true), (false,
        /// true). Existing entries are not cleared.
        /// </summary>
        public void SetData(List<Data.MeasurementStats> items, Data.MeasurementStats selectedItem = null)
        {
            var selectedSet = false;
            if (items != null && items.Any())
            {
                foreach (Data.MeasurementStats item in items)
                {
                    if (selectedItem != null && !selectedSet)
                    {
                        if (item.StatName == selectedItem.StatName)
                        {
                            Add(new Data.MeasurementStats(item.StatName,item.Value,item.DisplayValueName,item.Color,true,true));
                            selectedSet = true;
                        }
                        else
                        {
                            Add(new Data.MeasurementStats(item.StatName, item.Value, item.DisplayValueName, item.Color, true, false));
                        }
                    }
                    else
                    {
                        Add(new Data.MeasurementStats(item.StatName, item.Value, item.DisplayValueName, item.Color, false, true));
                    }
                }            
                if (items.Select(x=>x.Color).Distinct().Any())
                {
                    // GroupBy keeps first-appearance order, so the legend holds the first original
                    // item of each colour: red, blue, red yields the first red and the blue.
                    SetLegend(items.GroupBy(x => x.Color).Select(y => y.First()).ToList()); 
                }
            }
        }

        private void SetLegend(List<MeasurementStats> items)
        {
            Legends = new SpecialisedObservableCollection<MeasurementStats>(NavigationContext, items);
        }

        public override void Cleanup()
        {
            if (Legends != null)
            {
                Legends.Cleanup();
                Legends = null;
            }
            base.Cleanup();
        }
    }
}
