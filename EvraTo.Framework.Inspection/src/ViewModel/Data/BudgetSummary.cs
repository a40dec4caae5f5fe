/*
 * Builds a budget summary holding two generated items, one for USD with en-US and one for GBP with
 * en-GB, and selects the first. Both items are drawn from the same Random instance, so they come
 * from one seeded sequence.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using EvraTo.Framework.Inspection.Model.Randomisers;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Inspection.ViewModel.Data
{
    public class BudgetSummary : ObservableObject
    {
        #region Observable Properties

        private readonly ObservableCollection<BudgetSummaryItem> _items;
        private BudgetSummaryItem _selectedItem;

        #endregion

        #region Properties

        public ObservableCollection<BudgetSummaryItem> Items
        {
            get { return _items; }
        }
        public BudgetSummaryItem SelectedItem
        {
            get { return _selectedItem; }
            set { Set(() => SelectedItem, ref _selectedItem, value); }
        }

        #endregion

        #region Constructor

        public BudgetSummary()
        {
            // The seed is only the current millisecond, 0 to 999, so instances created at the same
            // millisecond value get the same random sequence.
            var r = new Random(DateTime.Now.Millisecond);
            _items = new ObservableCollection<BudgetSummaryItem>
            {
                Randomiser.GetBudgetSummaryItem(r,"USD","en-US"),
                Randomiser.GetBudgetSummaryItem(r,"GBP","en-GB")
            };
            // Selects the USD item, because it is the first one added.
            SelectedItem = Items.FirstOrDefault();
        }

        #endregion
    }
}
