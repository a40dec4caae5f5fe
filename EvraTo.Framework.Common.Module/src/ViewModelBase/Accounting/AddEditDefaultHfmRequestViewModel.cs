/*
 * Supplies the CoyId validation rule that is registered during construction, and the save call
 * that sends the request to the finance data service and turns its boolean result into an
 * UpdateResponse.
 */
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Threading.Tasks;
using System.Threading;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class AddEditDefaultHfmRequestViewModel : BaseEntityWrapper<AddEditDefaultHfmRequest>
    {
        void AddValidationRule()
        {
            // The rule returns an error text when CoyId is null, empty or only whitespace (for
            // example "  "), and null otherwise. It reads CoyId each time the rule is evaluated,
            // not once at registration.
            AddPropertyValidation(() => CoyId, () => { return string.IsNullOrWhiteSpace(CoyId) ? "Entity name is missing." : null; });
        }

        /// <summary>
        /// Returns null when the service reports failure, and the response holds the sent entity,
        /// not a reloaded copy, on success.
        /// </summary>
        protected override async Task<UpdateResponse<AddEditDefaultHfmRequest>> ExecuteSave(AddEditDefaultHfmRequest entity, CancellationToken token)
        {
            UpdateResponse<AddEditDefaultHfmRequest> response = null;
            var result = await VMService.DataService.SSFinanceAPI.SaveDefaultHfmDetails(entity, token);
            if (result)
            {
                response = new UpdateResponse<AddEditDefaultHfmRequest>();
                response.Result = entity;
            }
            return response;
        }
    }
}
