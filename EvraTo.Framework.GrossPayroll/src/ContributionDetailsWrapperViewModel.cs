/*
 * Offers a fixed list of four contribution types to choose from, along with the currently selected
 * contribution and nationality. Only the constructor that takes a navigation context builds the
 * list. The selected values are plain properties, and no code here ties them to the list.
 */
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll
{
	public class ContributionDetailsWrapperViewModel : BaseViewModel
	{
		public ContributionDetailsWrapperViewModel(INavigationContext navigationContext)
		{
			InitialiseContributionType();
		}

		/// <summary>
		/// This constructor skips InitialiseContributionType, so ContributionType stays null until
		/// something assigns it.
		/// </summary>
		public ContributionDetailsWrapperViewModel()
		{
		}

		private List<Lookup> _contributionType;
		public List<Lookup> ContributionType
		{
			get { return _contributionType; }
			set { Set(() => ContributionType, ref _contributionType, value); }
		}

		private Lookup _selectedContribution;
		public Lookup SelectedContribution
		{
			get { return _selectedContribution; }
			set { Set(() => SelectedContribution, ref _selectedContribution, value); }
		}

		private Lookup _selectedNationality;
		public Lookup SelectedNationality
		{
			get { return _selectedNationality; }
			set { Set(() => SelectedNationality, ref _selectedNationality, value); }
		}

		/// <summary>
		/// Builds a new list and assigns it in one step, so the property changes only once.
		/// Identifiers are the strings "1" to "4", in the order they are added.
		/// </summary>
		private void InitialiseContributionType()
		{
			var contributionTypes = new List<Lookup>();
			contributionTypes.Add(new Lookup { Description = "Italian Insuarance", Identifier = "1" });
			contributionTypes.Add(new Lookup { Description = "Owner Tax", Identifier = "2" });
			contributionTypes.Add(new Lookup { Description = "Union Fees", Identifier = "3" });
			contributionTypes.Add(new Lookup { Description = "Seafarer Social Tax ", Identifier = "4" });
			ContributionType = contributionTypes;
		}
	}
}
