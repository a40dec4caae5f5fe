using System.Linq;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.OfficeSafetyAssessment
{

    /// <summary>
    /// git: CrewHazardAnswerDetailCollectionViewModel:
    /// <cref>EvraTo.Framework.Common.Module.ViewModelBase.OfficeSafetyAssessment</cref>
    /// </summary>
    /// <seealso cref="BaseEditableCollection{TorvalixHazardAnswerDetailViewModel}" />
    public partial class CrewHazardAnswerDetailCollectionViewModel : BaseEditableCollection<TorvalixHazardAnswerDetailViewModel>
    {
        /// <summary>
        /// Determines whether all the hazard answer details are valid.
        /// </summary>
        /// <returns></returns>
        public bool IsAllDetailsValid()
        {
            // An empty collection counts as invalid, so at least one hazard answer is required.
            bool isValid = this.Any();

            if (isValid)
            {
                foreach (TorvalixHazardAnswerDetailViewModel item in this)
                {
                    // Validate runs on every item before the result is combined, so each item
                    // shows its own errors even after an earlier one fails.
                    isValid = item.Validate() && isValid;
                }
            }
            return isValid;
        }
    }
}
