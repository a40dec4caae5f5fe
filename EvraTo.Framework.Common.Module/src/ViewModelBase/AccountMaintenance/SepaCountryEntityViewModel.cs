/*
 * Registers a validation rule that reports "Country is missing." when CntId is null, empty or
 * whitespace, and returns an empty string otherwise.
 */
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;


namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    public partial class SepaCountryEntityViewModel : SepaCountryResponseViewModel
    {
        bool _isCommitted;

      
        void AddValidation()
        {
            AddPropertyValidation(() => CntId, () => string.IsNullOrWhiteSpace(CntId) ? "Country is missing." : string.Empty);
        }

    }  
}
