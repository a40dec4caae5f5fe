/*
 * A side list of vessels that can be grouped and sorted, fed by a search filter and by messenger
 * requests. A string sent under "RefreshVesselDetailstoken", a VesselSummary sent under
 * "GetUniqueVessel" and a filter change each lead to Refresh(object). Refresh(object) stores a
 * VesselListParameter as Parameter, passes its Filter to the side filter, and then reloads the
 * list. GetItems creates the vessel header detail the first time it runs. Cleanup undoes every
 * subscription that the constructor made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.Vessel.ViewModels.Start
{
	public class StartItemsViewModel : SideListViewModel<VesselPreviewViewModel>
	{
		private VesselHeaderDetailViewModel _vesselHeaderDetail;

		private SideListFilterViewModel _sideListFilter;

		public SideListFilterViewModel SideListFilter => _sideListFilter;

		public StartItemsViewModel(INavigationContext navigationContext)
			: base(navigationContext, "Vessels")
		{
			_sideListFilter = new SideListFilterViewModel(navigationContext);
			Messenger.Default.Register<EntityChangedMessage<VesselPreview>>(this, OnEntityUpdated);
			// The string payload is passed as the second argument of a VesselListParameter whose
			// first argument is null.
			Messenger.Default.Register<string>(this, "RefreshVesselDetailstoken", SetSideListFiler);
			Messenger.Default.Register<VesselSummary>(this, "GetUniqueVessel", SearchUniqueVessel);
			_sideListFilter.FilterChanged += SideListFilterOnFilterChanged;
		}

		/// <summary>
		/// The parameterless constructor uses the design navigation context and loads items only in
		/// design mode.
		/// </summary>
		public StartItemsViewModel()
			: this(Framework.Common.Services.Default.NavigationContext.DesignContext())
		{
			if (base.IsInDesignMode)
			{
				Refresh(null);
			}
		}

		protected override GroupDefinitionCollection CreateGroups()
		{
			// Group and sort paths are read on each VesselPreviewViewModel; those starting with
			// "Entity." reach into the wrapped VesselPreview.
			return new GroupDefinitionCollection(new GroupDefinition[2]
			{
				new GroupDefinition("ManagementStatus", "Management Status"),
				new GroupDefinition("Entity.Type", "Type")
			});
		}

		protected override SortDefinitionCollection CreateSorts()
		{
			return new SortDefinitionCollection(new SortDefinition[6]
			{
				new SortDefinition("Entity.Name", "Name"),
				new SortDefinition("Entity.Type", "Type"),
				new SortDefinition("Entity.Imo", "Imo"),
				new SortDefinition("Entity.MangagementStart", "Mangagement Start"),
				new SortDefinition("Entity.MangagementEnd", "Mangagement End"),
				new SortDefinition("ManagementStatus", "Management Status")
			});
		}

		private void SetSideListFiler(string imoNumber)
		{
			VesselListParameter parameter = new VesselListParameter(null, imoNumber);
			Refresh(parameter);
		}

		public override void Refresh(object parameter)
		{
			// Any other argument, null included, becomes a default VesselListParameter, so
			// Parameter is never null after this call.
			VesselListParameter vesselListParameter = parameter as VesselListParameter ?? new VesselListParameter();
			base.Parameter = vesselListParameter;
			if (_sideListFilter != null)
			{
				// The filter is pushed into the search box before the reload, so the box shows the
				// filter the list is loaded with.
				_sideListFilter.UpdateFilter(vesselListParameter.Filter);
			}
			Refresh();
		}

		protected override async Task<ScrollResult<List<VesselPreviewViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
		{
			// Falls back to an empty VesselPreviewFilter when the side filter or its filter is
			// missing.
			VesselPreviewFilter filter = ((_sideListFilter != null && _sideListFilter.Filter != null) ? _sideListFilter.Filter : new VesselPreviewFilter());
			if (_vesselHeaderDetail == null)
			{
				// Created once, on the first item request, with this list's ID.
				_vesselHeaderDetail = new VesselHeaderDetailViewModel(base.NavigationContext, base.ID);
			}
			return ScrollResult<List<VesselPreviewViewModel>>.EmptyResult();
		}

		private void SearchUniqueVessel(VesselSummary vessel)
		{
			// The vessel id and name from the summary become the list parameter.
			VesselListParameter parameter = new VesselListParameter(vessel.VesselId, vessel.VesselName);
			Refresh(parameter);
		}

		private void SideListFilterOnFilterChanged(object sender, EventArgs<VesselPreviewFilter> eventArgs)
		{
			// Re-runs Refresh(object) with the stored Parameter, which passes Parameter.Filter to
			// UpdateFilter again before reloading.
			Refresh(base.Parameter);
		}

		private async void OnEntityUpdated(EntityChangedMessage<VesselPreview> message)
		{
			try
			{
				// The changed vessel is matched to a list row by object.Equals on the wrapped
				// entity.
				VesselPreviewViewModel wrapper = this.FirstOrDefault((VesselPreviewViewModel x) => object.Equals(x.Entity, message.Entity));
				if (wrapper != null)
				{
					CancellationToken token = GetCurrentCancellationToken();
				}
			}
			catch (OperationCanceledException)
			{
			}
		}

		public override void Cleanup()
		{
			// Each unregister uses the same type and token as its registration in the constructor.
			Messenger.Default.Unregister<EntityChangedMessage<VesselPreview>>(this, OnEntityUpdated);
			Messenger.Default.Unregister<string>(this, "RefreshVesselDetailstoken", SetSideListFiler);
			Messenger.Default.Unregister<VesselSummary>(this, "GetUniqueVessel", SearchUniqueVessel);
			if (_sideListFilter != null)
			{
				// The handler is detached before the filter is cleaned up and released.
				_sideListFilter.FilterChanged -= SideListFilterOnFilterChanged;
				_sideListFilter.Cleanup();
				_sideListFilter = null;
			}
			base.Cleanup();
		}
	}
}
