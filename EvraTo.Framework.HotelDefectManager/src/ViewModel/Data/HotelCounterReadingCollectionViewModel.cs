using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    /// <summary>
    /// Counter reading collection class
    /// </summary>
    public class HotelCounterReadingCollectionViewModel : BaseEditableCollection<HotelComponentReadingViewModel>
    {
        /// <summary>
        /// The given items are added as they are; their own change callbacks are not wired here.
        /// </summary>
        public HotelCounterReadingCollectionViewModel(INavigationContext context, List<HotelComponentReadingViewModel> items)
            : base(context)
        {
            this.AddRange(items);
        }

        public HotelCounterReadingCollectionViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                Add(new HotelComponentReadingViewModel());
            }
        }

        /// <summary>
        /// No reload is done for this collection; callers receive null rather than a task.
        /// </summary>
        public override Task RefreshItems(CancellationToken token)
        {
            return null;
        }

        /// <summary>
        /// Notifies that a reading was updated, then updates the item
        /// </summary>
        /// <param name="item"></param>
        protected override void UpdateItem(HotelComponentReadingViewModel item)
        {
            // Listeners are told about the reading before the base update runs.
            ReadingUpdated?.Invoke(item);
            base.UpdateItem(item);
        }

        /// <summary>
        /// Action to be invoked when readings are update
        /// </summary>
        public System.Action<HotelComponentReadingViewModel> ReadingUpdated;

        /// <summary>
        /// Validate updated Item
        /// </summary>
        /// <param name="item">the object</param>   
        /// <param name="oldValues">The old values.</param>
        /// <returns></returns>
        protected override bool ValidateItem(HotelComponentReadingViewModel item, IDictionary<string, object> oldValues)
        {
            // An item counts as valid only if its own property validation passes; old values are
            // not consulted.
            return item.Validate();
        }

        public override void Cleanup()
        {
            if (ReadingUpdated != null)
                ReadingUpdated = null;

            base.Cleanup();
        }
    }
}
