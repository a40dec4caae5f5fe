/*
 * Registers required-field checks through AddPropertyValidation for the request's ATC code,
 * country, ATC id and description. Each lambda yields an error message when its field is empty.
 */
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    /// <summary>
    /// Wrapper Class for <see cref="AddEditATCMaintainerDetailRequestViewModel"/>
    /// </summary>
    public partial class AddEditATCMaintainerDetailRequestViewModel : BaseEntityWrapper<AddEditATCMaintainerDetailRequest>
    {
        /// <summary>
        /// Using this method the validations rules for <see cref="AddEditATCMaintainerDetailRequestViewModel"/> is added into collection
        /// </summary>
        private void AddValidationsRules()
        {
            // Each check returns null when the field passes. IsNullOrEmpty lets a whitespace-only
            // value such as " " through.
            AddPropertyValidation(() => ATCCode, () =>
            {
                return string.IsNullOrEmpty(ATCCode) ? "ATC Code is missing." : null;
            });

            AddPropertyValidation(() => CountryCode, () =>
            {
                return string.IsNullOrEmpty(CountryCode) ? "Country is missing." : null;
            });

            AddPropertyValidation(() => ATCID, () =>
            {
                // ATCID is checked as a string, and its failure message speaks of the ATC Type.
                return string.IsNullOrEmpty(ATCID) ? "ATC Type is missing." : null;
            });

            AddPropertyValidation(() => Description, () =>
            {
                return string.IsNullOrEmpty(Description) ? "Description is missing." : null;
            });
        }
    }
}
