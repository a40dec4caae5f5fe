/*
 * Keeps a VesselPreviewFilter in step with the search box state of BaseFilterViewModel.
 * UpdateFilter pushes an outside filter into the search fields, while a search or a clear writes
 * the text back and empties VesselId. RaiseFilterChange then publishes the filter through
 * FilterChanged, and only when one is held.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Vessel;

namespace EvraTo.Framework.Vessel.ViewModels.Start
{
	public class SideListFilterViewModel : BaseFilterViewModel
	{
		private VesselPreviewFilter _filter;

		public VesselPreviewFilter Filter => _filter;

		/// <summary>
		/// The empty default delegate lets FilterChanged be invoked without a null check.
		/// </summary>
		public event EventHandler<EventArgs<VesselPreviewFilter>> FilterChanged = delegate
		{
		};

		public SideListFilterViewModel(INavigationContext navigationContext)
			: base(navigationContext)
		{
			_filter = new VesselPreviewFilter();
		}

		public void UpdateFilter(VesselPreviewFilter filter)
		{
			_filter = filter;
			// A null filter is stored as is and resets the search box; with no filter,
			// RaiseFilterChange sends nothing.
			if (filter != null && !string.IsNullOrWhiteSpace(filter.SearchText))
			{
				// The backing fields are set directly, so change notices and the command refresh
				// are raised by hand below.
				_searchText = filter.SearchText;
				_isTextSearch = true;
			}
			else
			{
				_searchText = "";
				_isTextSearch = false;
			}
			RaisePropertyChanged(() => SearchText);
			RaisePropertyChanged(() => IsTextSearch);
			RaiseSearchCommandChanges();
		}

		protected override void OnSearch(string searchText)
		{
			if (_filter != null)
			{
				_filter.SearchText = searchText;
				// A text search drops any vessel id, so the filter carries only the text.
				_filter.VesselId = "";
			}
			base.OnSearch(searchText);
		}

		protected override void OnClearSearch()
		{
			if (_filter != null)
			{
				_filter.SearchText = "";
				_filter.VesselId = "";
			}
			base.OnClearSearch();
		}

		protected override void RaiseFilterChange()
		{
			if (_filter != null)
			{
				FilterChanged(this, new EventArgs<VesselPreviewFilter>(_filter));
			}
		}

		public override void Cleanup()
		{
			_filter = null;
			base.Cleanup();
		}
	}
}
