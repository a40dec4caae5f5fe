using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.OfficeSafetyAssessment
{
    public class CrewHazardAnswerDetailCollectionViewModel : BaseEditableCollection<TorvalixHazardAnswerDetailViewModel>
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

        protected override bool ValidateItem(TorvalixHazardAnswerDetailViewModel item, IDictionary<string, object> oldValues)
        {
            return item != null && item.Validate();
        }

        /// <summary>
        /// Returns false for an empty collection.
        /// </summary>
        public bool IsAllDetailsValid()
        {
            var result = this.Any();
            if (result)
            {
                foreach (var item in this)
                {
                    // Validate runs first, so every item is validated and shows its errors even
                    // after an earlier one has failed.
                    result = item.Validate() && result;
                }
            }

            return result;
        }
    }
}
