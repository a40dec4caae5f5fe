/*
 * Supplies the items for an interviewer lookup control by asking the crewing data service for
 * interviewers that match the search text and wrapping each result as a scroll item. The service
 * returns a plain list, so GetItems packs it into a single page before handing it to the base
 * lookup. On a selection change the stored selection action, if set, runs before the base
 * handling; Cleanup clears that action.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Resources.Languages;
using EvraTo.Framework.Common.Extensions;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class MarlinsInterviewerLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<Lookup>>
    {
        public MarlinsInterviewerLookupControlViewModel(Services.INavigationContext navigationContext, Action<BaseScrollItem<Lookup>> selectionAction = null)
            : base(navigationContext, selectionAction)
        {
        }

        #region Variable

        private Action<BaseScrollItem<Lookup>> _selectionAction;
        #endregion

        protected override async Task<ScrollResult<List<BaseScrollItem<EvraTo.DataServices.Shared.Contracts.Common.Lookup>>>> GetItems(
            EvraTo.DataServices.Shared.Contracts.PagedRequest request, string searchText, System.Threading.CancellationToken token)
        {
            List<Lookup> response = null;

            // A cancelled request leaves response null, which falls through to the empty result
            // instead of throwing; any other exception propagates to the caller.
            try
            {
                response = await VMService.DataService.CrewingDataserviceAPI.GetCrewMarlinsInterviewers(searchText, token);
            }
            catch (OperationCanceledException)
            {
                //Do nothing
            }

            if (response != null)
            {
                // The whole list is reported as one page whose record total is the list's count,
                // for example 7 interviewers give TotalPages 1 and TotalRecords 7.
                var pagedResponse = new PagedResponse<List<Lookup>>();
                pagedResponse.Result = response;
                pagedResponse.TotalPages = 1;
                pagedResponse.TotalRecords = response?.Count() ?? 0;
                pagedResponse.PageSize = 1;

                var baseScrollItemList = pagedResponse.Result.Select(x => new BaseScrollItem<Lookup>(x)).ToList();

                return new ScrollResult<List<BaseScrollItem<Lookup>>>(baseScrollItemList, pagedResponse.TotalPages,
                   pagedResponse.TotalRecords, pagedResponse.PageSize, pagedResponse.PageNumber);
            }

            return ScrollResult<List<BaseScrollItem<Lookup>>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            // The action receives the current SelectedItem before the base handler runs.
            _selectionAction?.Invoke(SelectedItem);
            base.OnSelectedItemChanged();
        }
        public override void Cleanup()
        {
            if (_selectionAction != null)
            {
                _selectionAction = null;
            }

            base.Cleanup();
        }

    }
}
