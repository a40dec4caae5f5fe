/*
 * Checks an AUX code for uniqueness through the accounts service and defines required-field rules
 * for a management company detail. The duplicate check stores its result in
 * IsVccShortCodeDuplicate, and the AuxiliaryCode rule reads it.
 */
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselManagementCompanyDetailViewModel : BaseEntityWrapper<VesselManagementCompanyDetail>
    {
        private bool _isVccShortCodeDuplicate;
        #region --FUNCTIONS--
        /// <summary>
        /// Starting a new check releases the previous cancellation token, so only the latest call
        /// can finish. A cancelled call is swallowed and keeps the old duplicate flag. Any other
        /// exception still removes the busy state in finally and then propagates. The form is
        /// validated again only if it has already been validated.
        /// </summary>
        private async Task CheckShortCodeExist()
        {
            if (string.IsNullOrEmpty(AuxiliaryCode))
            {
                return;
            }

            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            try
            {
                //Short code duplication check
                IsVccShortCodeDuplicate = await VMService.DataService.AccountsServiceCoreAPI.CheckVesselShortNameExist(AuxiliaryCode, token);
            }
            catch (System.OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            if (IsVccShortCodeDuplicate)
            {
                VMService.DialogService.Alert("AUX code already exists.");
            }

            if (IsValidated)
                Validate();
        }
        public void CreateValidations()
        {
            AddPropertyValidation(() => CompanyName, () => string.IsNullOrWhiteSpace(CompanyName) ? "Company name cannot be blank" : string.Empty);
            AddPropertyValidation(() => CountryID, () => string.IsNullOrWhiteSpace(CountryID) ? "Country cannot be blank." : string.Empty);
            // Checks run in order: blank, then duplicate, then length, so "AB" gives the
            // 3-character message unless it is also a duplicate, in which case "already exists" is
            // shown.
            AddPropertyValidation(() => AuxiliaryCode, () => string.IsNullOrWhiteSpace(AuxiliaryCode) ? "AUX code cannot be blank." : IsVccShortCodeDuplicate ? "AUX code already exists." : AuxiliaryCode == null || AuxiliaryCode.Length < 3 ? "AUX code should be of minimum 3 characters." : string.Empty);
            AddPropertyValidation(() => CurrencyId, () => string.IsNullOrWhiteSpace(CurrencyId) ? "Currency cannot be blank." : string.Empty);
        }
        #endregion

    }
}
