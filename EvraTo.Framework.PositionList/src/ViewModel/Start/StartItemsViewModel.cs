/*
 * Shows a paged side list of vessel previews driven by a side filter panel. Refresh turns the
 * navigation parameter into a filter, then the base reload calls GetItems, which reads that
 * filter, broadcasts it through the messenger and wraps each fetched preview in a row view model.
 * Vessel-preview change messages re-fetch the matching row and either replace it or remove it. The
 * filter and the messenger registration live until Cleanup, which releases both before the base
 * cleanup.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PositionList.ViewModel.Start.Wrappers;

namespace EvraTo.Framework.PositionList.ViewModel.Start
{
    public class StartItemsViewModel : SideListViewModel<VesselPreviewViewModel>
    {
        private SideListFilterViewModel _sideListFilter;

        public SideListFilterViewModel SideListFilter => _sideListFilter;

        /// <summary>
        /// Outside design mode no filter is created here, so _sideListFilter stays null; the null
        /// checks in Refresh, GetItems and Cleanup cover that case.
        /// </summary>
        public StartItemsViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Position List")
        {
            if (IsInDesignMode)
            {
                _sideListFilter = new SideListFilterViewModel();
            }
        }

        /// <summary>
        /// The side filter reloads the list whenever it is applied; vessel changes published elsewhere
        /// refresh the matching row.
        /// </summary>
        public StartItemsViewModel(INavigationContext navigationContext)
            : base(navigationContext, "Position List")
        {
            _sideListFilter = new SideListFilterViewModel(navigationContext, Refresh);
            if (_sideListFilter.Vessels != null)
            {
                // Subscribed only when Vessels exists at construction time, which matches the same
                // check in Cleanup when unsubscribing.
                _sideListFilter.Vessels.Initialised += Vessels_Initialised;
            }
            // This registration is undone in Cleanup; until then every published vessel-preview
            // change reaches OnEntityUpdated.
            Messenger.Default.Register<EntityChangedMessage<VesselPreview>>(this, OnEntityUpdated);
        }

        public override void Refresh(object parameter)
        {
            // Null or any other parameter type becomes a fresh default PositionListParameter.
            Parameter = parameter is Common.ModuleNavigation.PositionList.PositionListParameter vesselListParameter
                ? vesselListParameter
                : new Common.ModuleNavigation.PositionList.PositionListParameter();

            if (_sideListFilter != null)
            {
                var positionParameter = parameter as Common.ModuleNavigation.PositionList.PositionListParameter;
                // The filter is replaced on every refresh, so a parameter without a Filter resets
                // the panel to an empty VesselPreviewFilter.
                _sideListFilter.Filter = positionParameter?.Filter != null
                    ? positionParameter.Filter
                    : new VesselPreviewFilter();
            }

            // Runs after the filter is assigned, so the reload that leads to GetItems reads the
            // new filter.
            base.Refresh();
        }

        /// <summary>
        /// The first argument is a property path on the row view model, either on the row itself or
        /// through Entity; the second is the display label.
        /// </summary>
        protected override GroupDefinitionCollection CreateGroups()
        {
            return new GroupDefinitionCollection
            {
                new GroupDefinition("ManagementStatus", "Management Status"),
                new GroupDefinition("Entity.Type", "Type")
            };
        }

        protected override SortDefinitionCollection CreateSorts()
        {
            return new SortDefinitionCollection
            {
                new SortDefinition("Entity.Name", "Name"),
                new SortDefinition("Entity.Type", "Type"),
                new SortDefinition("Entity.Imo", "Imo"),
                new SortDefinition("Entity.MangagementStart", "Mangagement Start"),
                new SortDefinition("Entity.MangagementEnd", "Mangagement End"),
                new SortDefinition("ManagementStatus", "Management Status")
            };
        }

        protected override async Task<ScrollResult<List<VesselPreviewViewModel>>> GetItems(
            PagedRequest request,
            object parameter,
            CancellationToken token)
        {
            // Falls back to an empty filter when no panel exists, as in design mode or after
            // Cleanup.
            VesselPreviewFilter filter = _sideListFilter != null && _sideListFilter.Filter != null
                ? _sideListFilter.Filter
                : new VesselPreviewFilter();

            // Send to component filter
            Messenger.Default.Send(new EntityChangedMessage<VesselPreviewFilter>(filter, ChangeTypes.UpdatedList, ""));

            var corePageRequest = new Common.Model.Common.CorePagedRequest<VesselPreviewFilter>(request, filter);

            var data = await VMService.DataService.VesselServiceCoreAPI.GetVesselPreviewsPaged(corePageRequest, token);

            if (data != null && data.Result != null)
            {
                // Selection is set only when none exists, so loading page two of a list keeps the
                // row chosen from page one.
                var items = data.Result.Select(x => new VesselPreviewViewModel(x)).ToList();
                if (SelectedItem == null)
                {
                    SelectedItem = items.FirstOrDefault();
                }
                // Paging counts come straight from the service response.
                return new ScrollResult<List<VesselPreviewViewModel>>(
                    items,
                    data.TotalPages,
                    data.TotalRecords,
                    data.PageSize,
                    data.PageNumber);
            }

            // A null response or null Result gives an empty page instead of throwing.
            return ScrollResult<List<VesselPreviewViewModel>>.EmptyResult();
        }

        private void SideListFilterOnFilterChanged(object sender, Common.Events.EventArgs<VesselPreviewFilter> e)
        {
            Refresh(Parameter);
        }


        /// <summary>
        /// Returns null when the filter or its vessel tree is absent.
        /// </summary>
        public FilterItemTree<UserMenuItem> GetSelectedNode()
        {
            return
                SideListFilter?.Vessels?.SelectedItem;
        }

        private void Vessels_Initialised(object sender, EventArgs eventArgs)
        {
            // Once the vessel tree loads with entries but no selection, its first entry is
            // selected; an empty tree is left alone.
            if (_sideListFilter.Vessels.Any() && _sideListFilter.Vessels.SelectedItem == null)
            {
                _sideListFilter.Vessels.FirstOrDefault().IsSelected = true;
            }
        }

        private async void OnEntityUpdated(EntityChangedMessage<VesselPreview> message)
        {
            try
            {
                // Rows are matched by Equals on the entity, so only a row already in the list is
                // updated.
                var wrapper = this.FirstOrDefault(x => object.Equals(x.Entity, message.Entity));
                if (wrapper != null)
                {
                    var token = GetCurrentCancellationToken();
                    // A fresh copy is fetched because the message entity may not carry every
                    // preview field.
                    var updateValue =
                        await VMService.DataService.VesselServiceCoreAPI.GetVesselPreviewById(message.Entity.Id, token);
                    if (updateValue != null)
                    {
                        var updatedWrapper = new VesselPreviewViewModel(updateValue);
                        if (Items != null)
                        {
                            // Replacing at the same index keeps the row's position in the list.
                            Items[Items.IndexOf(wrapper)] = updatedWrapper;
                            SelectedItem = updatedWrapper;
                        }
                    }
                    else
                    {
                        // A null lookup means the vessel is no longer returned, so its row is
                        // dropped and the first remaining row is selected.
                        this.RemoveAt(Items.IndexOf(wrapper));
                        SelectedItem = Items.FirstOrDefault();
                    }
                }
            }
            catch (OperationCanceledException)
            {
                //Do nothing we don't need to update the UI for this call
            }
        }

        public override void Cleanup()
        {
            // Unregistering first stops change messages from arriving while the filter is being
            // torn down.
            Messenger.Default.Unregister<EntityChangedMessage<VesselPreview>>(this, OnEntityUpdated);
            if (_sideListFilter != null)
            {
                if (_sideListFilter.Vessels != null)
                {
                    _sideListFilter.Vessels.Initialised -= Vessels_Initialised;
                }
                _sideListFilter.Cleanup();
                _sideListFilter = null;
            }

            base.Cleanup();
        }
    }
}
