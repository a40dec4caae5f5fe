/*
 * Registers one required check on the service-type description of the wrapped request.
 */
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    public partial class AddEditCrewServiceTypeRequestViewModel : BaseEntityWrapper<AddEditCrewServiceTypeRequest>
    {
        private void AddValidationRules()
        {
            // Whitespace-only text fails this check, and a valid value yields string.Empty rather
            // than null.
            AddPropertyValidation(() => FcsDescription,
                      () => string.IsNullOrWhiteSpace(FcsDescription) ? "Service type is missing" : string.Empty);
        }
    }
}
