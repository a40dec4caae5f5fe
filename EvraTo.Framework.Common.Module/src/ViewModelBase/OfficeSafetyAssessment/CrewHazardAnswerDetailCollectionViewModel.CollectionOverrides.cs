/*
 * Supplies the collection's load and per-item validation hooks. Refreshing finishes at once with
 * nothing fetched, so whatever fills the collection must add the items. An item passes only when
 * it is non-null and its own Validate returns true.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.OfficeSafetyAssessment
{
    public partial class CrewHazardAnswerDetailCollectionViewModel : BaseEditableCollection<TorvalixHazardAnswerDetailViewModel>
    {
        public CrewHazardAnswerDetailCollectionViewModel(INavigationContext context) : base(context)
        {
            if (IsInDesignMode)
            {

            }
        }

        public override Task RefreshItems(CancellationToken token)
        {
            // Completes at once without loading anything; the items come from whoever fills the
            // collection.
            return Task.FromResult<object>(null);
        }

        /// <summary>
        /// The oldValues dictionary is not consulted, so the result depends only on the item's
        /// current state.
        /// </summary>
        protected override bool ValidateItem(TorvalixHazardAnswerDetailViewModel item, IDictionary<string, object> oldValues)
        {
            return item != null && item.Validate();
        }
    }
}
