/*
 * Serves as a rank lookup control: it pages crew ranks from the crewing data service for an inline
 * search box, and opens a full rank lookup view on demand. GetItems builds a rank filter from the
 * search text, the optional department and the supernumeraries flag, and wraps each returned rank
 * in a scroll item. SetDependentPropertyForReports lets a report parameter set the supernumeraries
 * flag before a search. SelectedItemChanged is handed to the lookup view, so the rank chosen there
 * comes back as SelectedItem.
 */
using GalaSoft.MvvmLight.Command;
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
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
    public class MarineRankLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<SearchCrewRankResponse>>
    {
        private string _departmentId;
        /// <summary>
        /// Null is sent as-is in IsRequiredSupernumeraries. The first constructor leaves it null;
        /// the second uses whatever value it is given.
        /// </summary>
        private bool? _superNumerariesRequired;
        public string DepartmentId
        {
            get => _departmentId;
            set => _departmentId = value;
        }
        public bool? SuperNumerariesRequired
        {
            get => _superNumerariesRequired;
            set => _superNumerariesRequired = value;
        }

        public MarineRankLookupControlViewModel(INavigationContext context, Action<BaseScrollItem<SearchCrewRankResponse>> selectionAction) : base(context, selectionAction)

        {
            AllowLookup = true;
            SuperNumerariesRequired = null;
        }
        public MarineRankLookupControlViewModel(INavigationContext context, Action<BaseScrollItem<SearchCrewRankResponse>> selectionAction, bool? isRequiredSupernumararies) : base(context, selectionAction)
        {
            AllowLookup = true;
            SuperNumerariesRequired = isRequiredSupernumararies;
        }

        /// <summary>
        /// The request's paging is copied into the core paged request. The service call is
        /// cancelled through the token from CreateCurrentCancelationToken, not through the
        /// cancellationToken argument.
        /// </summary>
        protected override async Task<ScrollResult<List<BaseScrollItem<SearchCrewRankResponse>>>> GetItems(PagedRequest request, string searchText, CancellationToken cancellationToken)
        {
            SearchCrewRankRequest rankFilter = new SearchCrewRankRequest()
            {
                RankSearchText = searchText,
                IsRequiredSupernumeraries = SuperNumerariesRequired
            };
            // A blank or whitespace department id is left off the filter, so the search is not
            // narrowed by department.
            if (!string.IsNullOrWhiteSpace(DepartmentId))
            {
                rankFilter.DepartmentId = DepartmentId;
            }
            var cancelToken = CreateCurrentCancelationToken();

            PagedResponse<List<SearchCrewRankResponse>> data = null;
            // A cancelled search is swallowed. That leaves data null, so the method returns an
            // empty result instead of throwing.
            try
            {
                data = await VMService.DataService.CrewingDataserviceAPI.SearchCrewRankPaged(new CorePagedRequest<SearchCrewRankRequest>(request, rankFilter), cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (data != null && data.Result != null)
            {
                // Each rank is wrapped in a scroll item, and the response's page counts and page
                // number are passed through unchanged.
                var vms = data.Result.Select(x => new BaseScrollItem<SearchCrewRankResponse>(x)).ToList();
                return new ScrollResult<List<BaseScrollItem<SearchCrewRankResponse>>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }

            return ScrollResult<List<BaseScrollItem<SearchCrewRankResponse>>>.EmptyResult();
        }

        protected override void Lookup()
        {
            // The lookup view gets the current text as its starting search and SelectedItemChanged
            // as the callback for the chosen rank. base.Lookup runs whether or not navigation
            // happened.
            if(CanLookup())
                VMService.ModuleNavigationService.Common.NavigateMarineRankLookupView(NavigationContext, CurrentTextSearch, SelectedItemChanged);

            base.Lookup();
        }
        public override void SetDependentPropertyForReports(object parameter)
        {
            DependentParameterValue reportParameter = (DependentParameterValue)parameter;
            // The flag changes only when the value is non-empty, its first element is a bool, and
            // the parameter is named 'SuperNumeraries Required' in any letter case. All other
            // parameters are ignored.
            if (reportParameter.Value != null && reportParameter.Value.Any() && reportParameter.Value.FirstOrDefault() is bool)
            {
                if (reportParameter.ParameterName.Equals("SuperNumeraries Required", StringComparison.OrdinalIgnoreCase))
                {
                    SuperNumerariesRequired = Convert.ToBoolean(reportParameter.Value.First());
                }
            }
        }

        private void SelectedItemChanged(object selectedRank)
        {
            // A null selection leaves SelectedItem unchanged.
            var _selectedRank = (BaseScrollItem<SearchCrewRankResponse>)selectedRank;
            if (_selectedRank != null)
                SelectedItem = _selectedRank;
        }
    }
}
