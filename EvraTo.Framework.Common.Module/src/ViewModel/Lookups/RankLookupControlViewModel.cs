/*
 * Backs a rank lookup control that can be narrowed by department and by whether supernumeraries
 * are required. GetItems builds the rank filter from the search text and both settings, then pages
 * the crew rank search. Lookup opens the rank lookup view with the current text and a callback
 * that sets SelectedItem. Report screens can change the supernumerary setting through
 * SetDependentPropertyForReports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase.Reports.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class RankLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<SearchCrewRankResponse>>
    {
        private string _departmentId = null;
        /// <summary>
        /// Only a value that is not null or whitespace is copied into the filter. Otherwise the
        /// search is not limited to a department.
        /// </summary>
        public string DepartmentId
        {
            get { return _departmentId; }
            set { _departmentId = value; }
        }

        private bool? _superNumerariesRequired;
        public bool? SuperNumerariesRequired
        {
            get { return _superNumerariesRequired; }
            // Set only by the constructors and by a matching report parameter.
            private set { _superNumerariesRequired = value; }
        }

        /// <summary>
        /// Null for SuperNumerariesRequired leaves the supernumerary filter unset in the rank
        /// request.
        /// </summary>
        /// <summary>
        /// A rank lookup whose owner reads the selection from the lookup itself.
        /// </summary>
        public RankLookupControlViewModel(INavigationContext context) : this(context, null)
        {
        }

        public RankLookupControlViewModel(INavigationContext context, Action<BaseScrollItem<SearchCrewRankResponse>> selectionAction) : base(context, selectionAction, false)
        {
            AllowLookup = true;
            SuperNumerariesRequired = null;
        }
        /// <summary>
        /// Lets the caller fix the supernumerary filter when the control is created. True or false
        /// is sent as given.
        /// </summary>
        public RankLookupControlViewModel(INavigationContext context, Action<BaseScrollItem<SearchCrewRankResponse>> selectionAction, bool? isRequiredSupernumararies) : base(context, selectionAction, false)
        {
            AllowLookup = true;
            SuperNumerariesRequired = isRequiredSupernumararies;
        }

        /// <summary>
        /// Gets the items for the current filters.
        /// </summary>
        /// <returns></returns>
        protected async override Task<ScrollResult<List<BaseScrollItem<SearchCrewRankResponse>>>> GetItems(PagedRequest request, string searchText, CancellationToken cancellationToken)
        {
            SearchCrewRankRequest rankFilter = new SearchCrewRankRequest();
            rankFilter.RankSearchText = searchText;
            rankFilter.IsRequiredSupernumeraries = _superNumerariesRequired;
            if (!string.IsNullOrWhiteSpace(DepartmentId))
            {
                rankFilter.DepartmentId = _departmentId;
            }

            // The search uses the token from CreateCurrentCancelationToken, not the
            // cancellationToken argument. No catch surrounds the call, so any exception from it
            // leaves GetItems.
            var cancelToken = CreateCurrentCancelationToken();
            var data = await VMService.DataService.CrewingDataserviceAPI.SearchCrewRankPaged(new CorePagedRequest<SearchCrewRankRequest>(request, rankFilter), cancelToken);

            // A non-null but empty Result still returns a ScrollResult, with an empty list and the
            // response's paging figures.
            if (data != null && data.Result != null)
            {
                var vms = data.Result.Select(x => new BaseScrollItem<SearchCrewRankResponse>(x)).ToList();
                return new ScrollResult<List<BaseScrollItem<SearchCrewRankResponse>>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }
            else
            {
                return ScrollResult<List<BaseScrollItem<SearchCrewRankResponse>>>.EmptyResult();
            }
        }
        protected override void Lookup()
        {
            if (CanLookup())
            {
                VMService.ModuleNavigationService.Common.NavigateRankLookupView(NavigationContext, CurrentTextSearch, SelectedItemChanged);
            }
            // The base Lookup runs after the navigation step whether or not CanLookup allowed it.
            base.Lookup();
        }

        public override void SetDependentPropertyForReports(object parameter)
        {
            // The parameter must be a DependentParameterValue; any other type throws on this cast.
            DependentParameterValue dependentParameterValue = (DependentParameterValue)parameter;
            // Only a value list whose first entry is a bool is used. Anything else leaves the
            // setting unchanged.
            if (dependentParameterValue.Value != null && dependentParameterValue.Value.Any() && dependentParameterValue.Value.FirstOrDefault() is bool)
            {
                // Case-insensitive, so "supernumeraries required" also matches.
                if (dependentParameterValue.ParameterName.Equals("SuperNumeraries Required", StringComparison.OrdinalIgnoreCase))
                {
                    SuperNumerariesRequired = Convert.ToBoolean(dependentParameterValue.Value.First());
                }
            }
        }

        /// <summary>
        /// The callback's argument must be a scroll item of a rank response, or the cast throws. A
        /// null argument keeps the current selection.
        /// </summary>
        private void SelectedItemChanged(object selectedRank)
        {
            BaseScrollItem<SearchCrewRankResponse> selectedBaseItem = (BaseScrollItem<SearchCrewRankResponse>)selectedRank;
            if (selectedBaseItem != null)
            {
                SelectedItem = selectedBaseItem;
            }
        }
    }
}
