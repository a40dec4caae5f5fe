/*
 * Holds the country search text for the travel cost side filter and reports it through
 * ValueChanged. OnSearch copies the base SearchText, OnClearSearch empties it, and
 * RaiseFilterChange sends the current text to subscribers.
 */
using System;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.TravelCostMaintainer
{
	public class TravelCostSideFilterViewModel : BaseFilterViewModel
	{
		private string _countrySearchText = string.Empty;

		public string CountrySearchText
		{
			get { return _countrySearchText; }
			set { Set(() => CountrySearchText, ref _countrySearchText, value); }
		}

		/// <summary>
		/// The empty delegate means ValueChanged can be raised without a null check.
		/// </summary>
		public event EventHandler<EventArgs<string>> ValueChanged = delegate { };

		public TravelCostSideFilterViewModel(INavigationContext context) : base(context) { }

		protected override void RaiseFilterChange()
		{
			ValueChanged(this, new EventArgs<string>(CountrySearchText));
		}

		protected override void OnSearch(string searchText)
		{
			// Copies the base SearchText property rather than the searchText argument.
			CountrySearchText = SearchText;
		}

		protected override void OnClearSearch()
		{
			// Assigns only when the text is not empty, which avoids a redundant change
			// notification.
			if (!string.IsNullOrEmpty(CountrySearchText))
			{
				CountrySearchText = string.Empty;
			}
		}

		public override void Cleanup()
		{
			CountrySearchText = null;
			base.Cleanup();
		}
	}
}
