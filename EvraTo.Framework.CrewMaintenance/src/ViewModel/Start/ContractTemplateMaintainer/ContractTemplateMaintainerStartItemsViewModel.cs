/*
 * Lists contract templates in a side list: it fetches them from the crewing data service by the
 * selected status and narrows them on the client by a description-prefix text filter. The
 * constructor builds the filter view model, subscribes to its FilterChanged event, fills the
 * status choices with All preselected, and registers for template-changed messages. A status
 * change after the initial load, or a matching changed message, calls Refresh, which reloads
 * through GetItems. After the initial load, each later collection change reapplies the text
 * filter, and Cleanup undoes the subscriptions and releases the owned objects.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ContractTemplateMaintainer
{
    public class ContractTemplateMaintainerStartItemsViewModel : SideListViewModel<ContractTemplateWrapper>
    {
        #region Properties

        /// <summary>
        /// Created in the constructor and released in Cleanup; its SearchText drives all
        /// client-side filtering.
        /// </summary>
        private ContractTemplateSideListFilterViewModel _sideListFilter;
        public ContractTemplateSideListFilterViewModel SideListFilter
        {
            get { return _sideListFilter; }
        }

        /// <summary>
        /// Holds every StatusFilter value; GetContractTemplateType rebuilds it.
        /// </summary>
        private List<StatusFilter> _contractTemplateTypeList;
        public List<StatusFilter> ContractTemplateTypetList
        {
            get { return _contractTemplateTypeList; }
            set { Set(() => ContractTemplateTypetList, ref _contractTemplateTypeList, value); }
        }

        private StatusFilter _selectedContractTemplateType;
        public StatusFilter SelectedContractTemplateType
        {
            get { return _selectedContractTemplateType; }
            set
            {
                Set(() => SelectedContractTemplateType, ref _selectedContractTemplateType, value);
                // During the initial load no reload is triggered. Afterwards a new status
                // refetches, because GetItems sends it as the request's StatusFilter.
                if (!IsInitialLoad)
                    Refresh();
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The filter is created and hooked up before the status list is built, so
        /// ExecuteFilterChange and GetItems find it non-null.
        /// </summary>
        public ContractTemplateMaintainerStartItemsViewModel(INavigationContext navigationContext) : base(navigationContext, "Contract Template Maintainer")
        {
            _sideListFilter = new ContractTemplateSideListFilterViewModel(navigationContext);
            _sideListFilter.FilterChanged += SideListFilter_FilterChanged;
            ContractTemplateTypetList = new List<StatusFilter>();
            GetContractTemplateType();
            Messenger.Default.Register<EntityChangedMessage<CrewContractTemplateMainViewModel>>(this, TemplateDetailsUpdated);
        }

        // Default (used by Cider designer)
        public ContractTemplateMaintainerStartItemsViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "") { }

        #endregion

        private void SideListFilter_FilterChanged(object sender, EventArgs<string> e)
        {
            ExecuteFilterChange();
        }

        /// <summary>
        /// Blank or whitespace text shows all Items and selects the first. Otherwise it keeps items
        /// whose Description starts with the text, ignoring case: "de" keeps "Deck Officer" but not
        /// "Senior Deck". It then selects the first match, or null when nothing matches.
        /// </summary>
        private void ExecuteFilterChange()
        {
            if (_sideListFilter != null)
            {
                if (string.IsNullOrWhiteSpace(_sideListFilter.SearchText))
                {
                    Filtered(Items.ToList());
                    SelectedItem = Items.FirstOrDefault();
                }
                else
                {
                    Filtered(Items.Where(item => item.Entity.Description.StartsWith(_sideListFilter.SearchText, StringComparison.InvariantCultureIgnoreCase)).ToList());
                    SelectedItem = FilteredList.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Refresh runs only when the message's ContextId equals this navigation context's ID, so
        /// changes from other contexts are ignored.
        /// </summary>
        private void TemplateDetailsUpdated(EntityChangedMessage<CrewContractTemplateMainViewModel> message)
        {
            if (message != null && NavigationContext != null && string.Equals(message.ContextId, NavigationContext.ID))
            {
               Refresh();
            }
        }
        private void GetContractTemplateType()
        {
            ContractTemplateTypetList = new List<StatusFilter>();
            foreach (StatusFilter applicabilityFilter in EnumsHelper.GetValues<StatusFilter>())
            {
                ContractTemplateTypetList.Add(applicabilityFilter);
            }
            // Writing the backing field rather than the property raises no change notification and
            // calls no Refresh while the constructor runs.
            _selectedContractTemplateType = ContractTemplateTypetList.FirstOrDefault(x => x == StatusFilter.All);
        }

        /// <summary>
        /// Loads every template in one call and reports it as a single page. A cancelled call is
        /// swallowed, which leaves templates as an empty list and takes the empty path below.
        /// </summary>
        protected override async Task<ScrollResult<List<ContractTemplateWrapper>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
           
            PagedResponse<List<ContractTemplateWrapper>> response = new PagedResponse<List<ContractTemplateWrapper>> { TotalPages = 1, PageSize = 1 };
            List<Lookup> templates = new List<Lookup>();
            try
            {
                // Text and contract type are left open, so the server filters by status only; text
                // narrowing happens locally.
                templates = await VMService.DataService.CrewingDataserviceAPI.GetCrewContractTemplates(new GetCrewContractTemplatesRequest
                {
                    SearchText = "",
                    ContractTypeId = null,
                    StatusFilter = SelectedContractTemplateType
                }, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
            }

            List<ContractTemplateWrapper> resultSet = new List<ContractTemplateWrapper>();
            if (templates != null && templates.Any())
            {
                // Each Lookup is wrapped, and the first wrapper becomes the selection. For 5
                // templates the result carries 5 items and a count of 5.
                resultSet = templates.Select(x => new ContractTemplateWrapper(x)).ToList();
                response.Result = resultSet;
                response.TotalRecords = resultSet.Count;
                SelectedItem = resultSet.FirstOrDefault();

                return new ScrollResult<List<ContractTemplateWrapper>>(resultSet, response.TotalPages, resultSet.Count,
                                                          response.PageSize, response.PageNumber);
            }

            // With no templates, the selection is cleared and the text filter is applied to the
            // empty set before an empty result is returned.
            SelectedItem = null;
            if (_sideListFilter == null)
                return ScrollResult<List<ContractTemplateWrapper>>.EmptyResult();
            if (string.IsNullOrWhiteSpace(_sideListFilter.SearchText))
            {
                Filtered(resultSet.ToList());
                SelectedItem = resultSet.FirstOrDefault();
            }
            else
            {
                Filtered(resultSet.Where(item => item.Entity.Description.StartsWith(_sideListFilter.SearchText, StringComparison.InvariantCultureIgnoreCase)).ToList());
                SelectedItem = resultSet.FirstOrDefault();
            }

            return ScrollResult<List<ContractTemplateWrapper>>.EmptyResult();
        }

        /// <summary>
        /// The text filter is reapplied before the base class handles the change, so newly loaded
        /// items respect the current search text.
        /// </summary>
        protected override void OnCollectionRangeChanged(NotifyCollectionChangedAction action, List<ContractTemplateWrapper> items)
        {
            if (!IsInitialLoad)
            {
                ExecuteFilterChange();
            }

            base.OnCollectionRangeChanged(action, items);
        }

        /// <summary>
        /// Unregistering stops the Messenger from calling this instance after disposal. The owned
        /// filter is cleaned up and dropped, and the status list is cleared, before the base class
        /// cleans up.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<EntityChangedMessage<CrewContractTemplateMainViewModel>>(this, TemplateDetailsUpdated);

            if (_sideListFilter != null)
            {
                _sideListFilter.Cleanup();
                _sideListFilter = null;
            }

            if (_contractTemplateTypeList != null)
            {
                _contractTemplateTypeList.Clear();
                _contractTemplateTypeList = null;
            }

            base.Cleanup();
        }
    }
}
