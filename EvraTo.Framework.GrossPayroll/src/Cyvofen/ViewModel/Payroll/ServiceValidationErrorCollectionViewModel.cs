/*
 * Loads validation errors for `ValidationRequest` page by page and wraps each one in a row view
 * model. It also tracks the server's total error count and the number of distinct crew seen in the
 * pages loaded since the last first-page load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data.EntityWrapper;
using EvraTo.Contracts.Custom.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Payroll;

public class ServiceValidationErrorCollectionViewModel : BaseScrollCollection<ServiceValidationResponseViewModel>
{
    private ServiceValidationRequest _validationRequest;
    private int _totalResultCount;
    private int _totalCrewCount;
    /// <summary>
    /// Collects crew ids across pages so that `TotalCrewCount` counts each crew member once,
    /// however many errors they have.
    /// </summary>
    private readonly HashSet<string> _crewIds = new HashSet<string>();

    /// <summary>
    /// Holds the validation request
    /// </summary>
    public ServiceValidationRequest ValidationRequest { get => _validationRequest; set => Set(() => ValidationRequest, ref _validationRequest, value); }
	public int TotalResultCount { get => _totalResultCount; set => Set(() => TotalResultCount, ref _totalResultCount, value); }
	public int TotalCrewCount { get => _totalCrewCount; set => Set(() => TotalCrewCount, ref _totalCrewCount, value); }

	public ServiceValidationErrorCollectionViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext): base(navigationContext, false)
	{
		// Turns on automatic paging, so further pages are requested through `GetItems` as the list
		// scrolls.
		this.AutoPage = true;
	}

	/// <summary>
	/// Fetches the service validation errors.
	/// </summary>
	/// <param name="request">The request.</param>
	/// <returns>Returns a page of validation errors.</returns>
	protected async override Task<EvraTo.Framework.Common.ViewModel.ScrollResult<List<ServiceValidationResponseViewModel>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
	{
		// Overrides any page size the caller set, so every request asks for 500 rows.
		request.PageSize = 500;
		// Each refresh starts again from the first page, so the crew counted so far are dropped.
		if (request.PageNumber <= 1)
		{
			_crewIds.Clear();
		}
		EvraTo.DataServices.Shared.PagedResponse<List<EvraTo.Contracts.Custom.GrossPayroll.ServiceValidationResponse>> result = null;

		// With no validation request, no server call is made and an empty result is returned.
		if (ValidationRequest != null)
		{
			AddIsBusy();
			try
			{
				result = await base.VMService.DataService.GrossPayrollServiceCoreAPI.GetServiceValidationErrors(ValidationRequest, request, GetCurrentCancellationToken());
			}
			catch (OperationCanceledException) { }
			finally
			{
				RemoveIsBusy();
			}
		}

		if (result != null && result.Result != null)
		{
			List<ServiceValidationResponseViewModel> validationErrorsList = new List<ServiceValidationResponseViewModel>();
			// TotalCrewCount counts distinct crew across all pages loaded since the last refresh.
			TotalCrewCount = _crewIds.Count;

			if (result.Result.Any())
			{
				validationErrorsList.AddRange(result.Result.Select(item => new ServiceValidationResponseViewModel(item
				, this.NavigationContext)));

				// For example, page 1 with crew A, B, A gives 2; page 2 with B, C raises it to 3.
				_crewIds.UnionWith(result.Result.Select(x => x.CrewId));
				TotalCrewCount = _crewIds.Count;
			}

			// Taken from the server's total across all pages, not from the rows loaded so far.
			TotalResultCount = result.TotalRecords;

			return new EvraTo.Framework.Common.ViewModel.ScrollResult<List<ServiceValidationResponseViewModel>>(validationErrorsList,
                result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
		}

		// Reached when there is no request, the call was cancelled, or the server returned no
		// result list.
		return EvraTo.Framework.Common.ViewModel.ScrollResult<List<ServiceValidationResponseViewModel>>.EmptyResult();
	}

    #region Cleanup

    public override void Cleanup()
    {
        // Clearing the request raises a change notification before the base collection is torn
        // down.
        if (ValidationRequest != null)
        {
            ValidationRequest = null;
        }
       
        base.Cleanup();
    }

    #endregion
}
