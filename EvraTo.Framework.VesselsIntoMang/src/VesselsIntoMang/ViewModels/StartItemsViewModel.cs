/*
 * Supplies the paged, groupable and sortable side list of vessel previews. Every reload goes
 * through Refresh, which stores a VesselListParameter, pushes its filter into the owned
 * SideListFilterViewModel and then refreshes the base list. GetItems pages previews from the
 * vessel service using that filter model's current filter. Two Messenger messages and the filter's
 * FilterChanged event all lead back into Refresh, while entity-changed messages patch single rows
 * in place. Cleanup undoes each registration made in the constructor and disposes the filter
 * model.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using VesselPreviewViewModel = EvraTo.Framework.Common.Module.ViewModel.Dashboard.VesselPreviewViewModel;

namespace EvraTo.Framework.VesselsIntoMang.ViewModels
{
    public class StartItemsViewModel : SideListViewModel<VesselPreviewViewModel>
    {
        private SideListFilterViewModel _sideListFilter;
        public SideListFilterViewModel SideListFilter { get { return _sideListFilter; } }

        public StartItemsViewModel(INavigationContext navigationContext)
            : base(navigationContext, "Vessels")
        {
            // The filter model is created before the handlers are hooked up, because Refresh and
            // GetItems both read it.
            _sideListFilter = new SideListFilterViewModel(navigationContext);
            Messenger.Default.Register<EntityChangedMessage<VesselPreview>>(this, OnEntityUpdated);
            // Only string messages sent with this same token reach SetSideListFiler, which passes
            // the string as the second argument of a VesselListParameter whose first argument is
            // null.
            Messenger.Default.Register<string>(this, "RefreshVesselDetailstoken", SetSideListFiler);
            Messenger.Default.Register<VesselSummary>(this, "GetUniqueVessel", SearchUniqueVessel);
            _sideListFilter.FilterChanged += SideListFilterOnFilterChanged;

        }


        /// <summary>
        /// Design-time constructor: it uses a design navigation context and loads items only when
        /// the designer is active.
        /// </summary>
        public StartItemsViewModel()
            : this(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                this.Refresh(null);
            }
        }


        /// <summary>
        /// Group and sort keys are property paths on VesselPreviewViewModel; the "Entity." ones
        /// reach into the wrapped preview, so they must match its property names exactly as
        /// spelled.
        /// </summary>
        protected override GroupDefinitionCollection CreateGroups()
        {
            return new GroupDefinitionCollection(
                new GroupDefinition(nameof(VesselPreviewViewModel.ManagementStatus), "Management Status"),
                new GroupDefinition("Entity.Type", "Type")
            );
        }

        protected override SortDefinitionCollection CreateSorts()
        {
            return new SortDefinitionCollection(
                new SortDefinition("Entity.Name", "Name"),
                new SortDefinition("Entity.Type", "Type"),
                new SortDefinition("Entity.Imo", "Imo"),
                new SortDefinition("Entity.MangagementStart", "Mangagement Start"),
                new SortDefinition("Entity.MangagementEnd", "Mangagement End"),
                new SortDefinition(nameof(VesselPreviewViewModel.ManagementStatus), "Management Status")
            );
        }

        private void SetSideListFiler(string imoNumber)
        {
            var op = new VesselListParameter(null, imoNumber);
            this.Refresh(op);
        }

        public override void Refresh(object parameter)
        {
            // Any parameter that is not a VesselListParameter, null included, is replaced by a
            // default one, whose Filter then also resets the filter model.
            var vesselParam = parameter as VesselListParameter ?? new VesselListParameter();
            this.Parameter = vesselParam;
            if (_sideListFilter != null)
            {
                _sideListFilter.UpdateFilter(vesselParam.Filter);
            }
            // Parameter and filter are set before base.Refresh, so any load the base starts sees
            // the new filter.
            base.Refresh();
        }

        protected override async Task<ScrollResult<List<VesselPreviewViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            // Falls back to an empty filter once Cleanup has nulled the filter model or its
            // filter.
            var filter = _sideListFilter != null && _sideListFilter.Filter != null ? _sideListFilter.Filter : new VesselPreviewFilter();
            var corePageRequest = new CorePagedRequest<VesselPreviewFilter>(request, filter);

            var data = await VMService.DataService.VesselServiceCoreAPI.GetVesselPreviewsPaged(corePageRequest, token);


            if (data != null && data.Result != null)
            {
                var items = data.Result.Select(x => new VesselPreviewViewModel(x, this.NavigationContext)).ToList();
                // Picks the first returned row only while nothing is selected, so loading further
                // pages does not move the selection.
                if (this.SelectedItem == null)
                {
                    this.SelectedItem = items.FirstOrDefault();
                }
                return new ScrollResult<List<VesselPreviewViewModel>>(items, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }

            // A null response or null result yields an empty page rather than an exception.
            return ScrollResult<List<VesselPreviewViewModel>>.EmptyResult();
        }

        private void SearchUniqueVessel(VesselSummary vessel)
        {
            var op = new VesselListParameter(vessel.VesselId, vessel.VesselName);
            this.Refresh(op);
        }

        /// <summary>
        /// Reuses the stored parameter, so Refresh hands its Filter to UpdateFilter again before
        /// reloading.
        /// </summary>
        private void SideListFilterOnFilterChanged(object sender, EventArgs<VesselPreviewFilter> eventArgs)
        {
            this.Refresh(this.Parameter);
        }

        /// <summary>
        /// async void message handler: nothing awaits it, so cancellation has to be caught here.
        /// </summary>
        private async void OnEntityUpdated(EntityChangedMessage<VesselPreview> message)
        {
            try
            {
                // Only vessels already in the list are refetched; changes to any other vessel are
                // ignored.
                var wrapper = this.FirstOrDefault(x => Equals(x.Entity, message.Entity));
                if (wrapper != null)
                {
                    var token = GetCurrentCancellationToken();
                    // A null answer drops the row and moves the selection to the first remaining
                    // item.
                    var updateValue = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselPreviewById(message.Entity.Id, token);
                    if (updateValue != null)
                    {
                        var updatedWrapper = new VesselPreviewViewModel(updateValue, this.NavigationContext);
                        if (this.Items != null)
                        {
                            // Replacing by index keeps the row in its position, and the new
                            // wrapper becomes the selection.
                            this[this.Items.IndexOf(wrapper)] = updatedWrapper;
                            this.SelectedItem = updatedWrapper;
                        }

                    }
                    else
                    {
                        this.RemoveAt(this.Items.IndexOf(wrapper));
                        this.SelectedItem = this.Items.FirstOrDefault();
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
        }

        public override void Cleanup()
        {
            // Each call mirrors a registration from the constructor, with the same message type
            // and token, so no further messages reach this instance.
            Messenger.Default.Unregister<EntityChangedMessage<VesselPreview>>(this, OnEntityUpdated);
            Messenger.Default.Unregister<string>(this, "RefreshVesselDetailstoken", SetSideListFiler);
            Messenger.Default.Unregister<VesselSummary>(this, "GetUniqueVessel", SearchUniqueVessel);
            if (_sideListFilter != null)
            {
                // The event is unhooked before Cleanup, so clearing the filter model cannot
                // trigger a reload here.
                _sideListFilter.FilterChanged -= SideListFilterOnFilterChanged;
                _sideListFilter.Cleanup();
                _sideListFilter = null;
            }

            base.Cleanup();
        }
    }
}
