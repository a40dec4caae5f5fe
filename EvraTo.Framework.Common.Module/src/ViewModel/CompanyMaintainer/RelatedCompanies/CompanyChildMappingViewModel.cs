using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.RelatedCompanies
{
	/// <summary>
	/// ViewModel that lets you search for a company. Containing a list of <see cref="CompanyLookupWrapper"/>
	/// </summary>
	public partial class CompanyChildMappingViewModel : BaseNavigationViewModel
	{
		#region private fields



		RelayCommand _searchCommand;
		RelayCommand _addCompanyToCommand;
		RelayCommand _saveCommand;
		RelayCommand _deleteCompanyCommand;

		/// <summary>
		/// The current search text diplayed in the text box.
		/// </summary>
		string _searchText;
		/// <summary>
		/// Flag for filling up the full text search
		/// </summary>
		bool _isFullTextSearch;

		bool _canSearchAllText;

		/// <summary>
		/// Currently selected company type
		/// </summary>
		string _selectedCompanyType;

		RelatedCompanyLookupPreviewModel _companyList;

		CompanyMappingViewModel _mappedCompanyList;

		/// <summary>
		/// List of countries for the dropdown lookup
		/// </summary>
		List<Lookup> _countries;

		string _countryId;

		Action OnRelationChanged;

		#endregion
		#region Public fields

		/// <summary>
		/// Search Company Command for the datacontrol OnSearchCommand parameter
		/// </summary>
		public RelayCommand SearchCommand
		{
			get
			{
				return _searchCommand
					?? (_searchCommand = new RelayCommand(Search, CanSearch));
			}
		}

		/// <summary>
		/// Command that maps the selected companies to the linked list
		/// </summary>
		public RelayCommand AddCompanyCommand
		{
			get
			{
				return _addCompanyToCommand
					?? (_addCompanyToCommand = new RelayCommand(AddCompany, CanAdd));
			}
		}

		/// <summary>
		/// Command that saves the linked companies
		/// </summary>
		public RelayCommand SaveCommand
		{
			get
			{
				return _saveCommand
					?? (_saveCommand = new RelayCommand(Save, CanSave));
			}
		}

		/// <summary>
		/// Command that puts the selected mapped companies back
		/// </summary>
		public RelayCommand DeleteCompanyCommand
		{
			get
			{
				return _deleteCompanyCommand
					?? (_deleteCompanyCommand = new RelayCommand(DeleteCompany, CanDelete));
			}
		}
		#endregion
		#region Constructors

		///<summary>
		/// Default constructor that initialises the basic view
		///</summary>
		public CompanyChildMappingViewModel() : base("Link Child", "Link Child", null)
		{
			// A sample search text is set for the designer only.
			if (IsInDesignMode)
			{
				SearchText = "c";
			}
		}

		#endregion
		#region Private/Protected Methods

		/// <summary>
		/// Check whether on each search there is at least search field contains some criteria.
		/// </summary>
		/// <returns></returns>
		private bool CanSearch()
		{
			// A search is allowed when at least one criterion is set: text, company type or
			// country. An empty-string company type still counts as set, because only null is
			// checked.
			if (string.IsNullOrEmpty(SearchText) && SelectedCompanyType == null && string.IsNullOrEmpty(CountryId))
				return false;

			return true;
		}

		/// <summary>
		/// Passes the current search criteria to the company list
		/// </summary>
		private void OnSelectedCompanyTypeChanged()
		{
			// add additional search criteria for search for specific company type
			CompanyList.SelectedCompanyType = SelectedCompanyType;

			// set the current search string.
			CompanyList.SearchText = SearchText;

			// set the country selection
			// Use null or empty directly. It safe to set empty string to here.
			CompanyList.CountryId = CountryId;

			RaisePropertyChanged();
		}

		/// <summary>
		/// search executed through the lookup collection
		/// Combined all possible search into one.
		/// </summary>
		protected void Search()
		{
			// This busy marker is released in OnCompanyListBusyChanged once the lookup list
			// reports it is no longer busy, not at the end of this method.
			AddIsBusy();
			// apply the search type first
			if (CompanyList != null)
			{
				CompanyList.SelectedCompanyType = SelectedCompanyType;

				// set the country selection
				// Use null or empty directly. It safe to set empty string to here.
				CompanyList.CountryId = CountryId;

				CompanyList.SearchText = SearchText;

				// Full text search
				CompanyList.IsFullTextSearch = IsFullTextSearch;
				// run the actual search.
				CompanyList.Refresh();
			}
			// Command availability depends on the search criteria and selections, so CanExecute is
			// re-queried after every search.
			RaisePropertyChanged();
		}

		private void RaisePropertyChanged()
		{
			// The command properties create their commands lazily, so reading them here
			// instantiates them. Save is read through the field, so it is not created here.
			if (SearchCommand != null) { SearchCommand.RaiseCanExecuteChanged(); }
			if (_saveCommand != null) { _saveCommand.RaiseCanExecuteChanged(); }
			if (AddCompanyCommand != null) { AddCompanyCommand.RaiseCanExecuteChanged(); }
			if (DeleteCompanyCommand != null) { DeleteCompanyCommand.RaiseCanExecuteChanged(); }
			RaiseCommandChanges();
		}

		/// <summary>
		/// When lookup list of companies is not busy anymore.
		/// </summary>
		private void OnCompanyListBusyChanged()
		{
			// Busy is cleared only on the transition to not busy, which pairs it with the
			// AddIsBusy in Search.
			if (CompanyList != null && !CompanyList.IsBusy)
				RemoveIsBusy();
		}


		/// <summary>
		/// Retrieves the list of available countries for use in the lookup dropdown
		/// </summary>
		private async Task GetCountriesForDropdown(CancellationToken cancelToken)
		{
			try
			{
				if (Countries == null)
					Countries = new List<Lookup>();

				// The list is replaced rather than filled in, so bindings see the new instance.
				Countries = await VMService.DataService.SSSharedAPI.GetCountriesForLookup(string.Empty, string.Empty, false, cancelToken);
			}
			catch (OperationCanceledException)
			{
			}
		}

		/// <summary>
		/// Generate the LHS list of companies. Includes the selected companyId and its children.
		/// </summary>
		/// <param name="parameter"></param>
		/// <returns></returns>
		private async Task GenerateMappingAndEvents(object parameter)
		{
			var param = (CompanyLookupParameters)parameter;
			// The handler is added on every call and is invoked only after a successful save, so
			// the caller learns that the parent–child links changed.
			OnRelationChanged += param.OnCompanyRelationChange;
			//typical usage of this view model is when opened using datagridcombobox control.
			if (MappedCompanyList == null)
			{
				RelatedCompanyResponse relatedCompaniesChild = null;

				//Retrieve the selected company relationship and its children companies.
				AddIsBusy();
				var relatedCompanies = await VMService.DataService.PurchasingDataserviceAPI.GetRelatedCompanies(param.SelectedCompanyId);
				RemoveIsBusy();

				//Separate the selected company and its children
				GetSelectedCompanyChildrenFromTree(relatedCompanies, ref relatedCompaniesChild, param.SelectedCompanyId);

				Title += $" - { relatedCompaniesChild.CompanyName}";

				//Construct the RHS companies collection.
				MappedCompanyList = new CompanyMappingViewModel(GenerateListOfRelatedCompanies(relatedCompanies, false), NavigationContext);

				// The existing children of the selected company are added as pre-mapped entries.
				// CanDelete refuses any selection that contains one, so only newly added companies
				// can be moved back.
				MappedCompanyList.AddRange(GetMappingWrapper(GenerateListOfRelatedCompanies(relatedCompaniesChild, true)));

				//Construct the companies collection for LHS 
				//Companies are retrieved based as it is seen on RHS (parent-child relationship is retained.
				CompanyList = new RelatedCompanyLookupPreviewModel(MappedCompanyList);

				//two way events. so theat when RHS push new companies to the LHS, LHS will be able to process it and vice versa
				MappedCompanyList.TransferMapping += CompanyList.GetMapping;
				// The two lists hand items to each other through these events. Both subscriptions
				// are removed in Cleanup before the lists are disposed.
				CompanyList.TransferMapping += MappedCompanyList.GetMapping;

				CompanyList.CountryId = CountryId;

				CompanyList.OnSelectedItemChange += OnSelectedItemChanged;
				CompanyList.OnIsBusyChange += OnCompanyListBusyChanged;

				MappedCompanyList.OnSelectedItemChange += OnSelectedItemChanged;

			}
		}

		private List<RelatedCompanyMappingWrapper> GetMappingWrapper(List<RelatedCompanyResponse> relatedCompanyResponses)
		{
			//Mark the existing children as pre-mapped.
			var wrapperCompanyTypes = relatedCompanyResponses.Select(x => new RelatedCompanyMappingWrapper(new RelatedCompanyResponse() { CompanyId = x.CompanyId, CompanyName = x.CompanyName, Address = x.Address, Country = x.Country, Type = x.Type, CoyId = x.CoyId }, NavigationContext) { IsPreMapped = true }).ToList();

			return wrapperCompanyTypes;
		}
		/// <summary>
		/// convert the company hiearchy into list of companies with no hierarchy
		/// </summary>
		/// <param name="allRelatedCompanies"></param>
		/// <returns></returns>
		private List<RelatedCompanyResponse> GenerateListOfRelatedCompanies(RelatedCompanyResponse allRelatedCompanies, bool IgnoreSelf = false)
		{
			var result = new List<RelatedCompanyResponse>();
			ConvertRelatedCompaniesHierarchyInList(ref result, allRelatedCompanies, IgnoreSelf);
			return result;
		}

		/// <summary>
		/// convert hierarchical structure companies into list of companies
		/// </summary>
		/// <param name="companiesList"></param>
		/// <param name="relatedCompanies"></param>
		private void ConvertRelatedCompaniesHierarchyInList(ref List<RelatedCompanyResponse> companiesList, RelatedCompanyResponse relatedCompanies, bool IgnoreSelf = false)
		{
			if (relatedCompanies != null)
			{
				//add the selected company as default root. This will not be shown when IgnoreSelf is set. 
				if (!IgnoreSelf)
					companiesList.Add(relatedCompanies);

				// Descendants always pass false, so only the root is subject to IgnoreSelf. For
				// example, a root with two children and one grandchild gives 4 entries, or 3 when
				// IgnoreSelf is true.
				if (relatedCompanies.ChildrenCompanies != null && relatedCompanies.ChildrenCompanies.Any())
					foreach (var companies in relatedCompanies.ChildrenCompanies)
						ConvertRelatedCompaniesHierarchyInList(ref companiesList, companies,false);
			}
		}

		/// <summary>
		/// Returns all related child companies  from the tree.
		/// </summary>
		/// <param name="relatedCompanies"></param>
		/// <param name="relatedChildCompanies"></param>
		private void GetSelectedCompanyChildrenFromTree(RelatedCompanyResponse relatedCompanies, ref RelatedCompanyResponse relatedChildCompanies, string companyId)
		{
			if (relatedCompanies.CompanyId == companyId)
			{
				relatedChildCompanies = CloneRelatedCompanyResponse(relatedCompanies);

				// Only the direct children are cloned, one level deep. Their own children are not
				// copied, so grandchildren never appear as pre-mapped entries.
				relatedChildCompanies.ChildrenCompanies = relatedCompanies.ChildrenCompanies != null && relatedCompanies.ChildrenCompanies.Any()
					? relatedCompanies.ChildrenCompanies.Select(x => CloneRelatedCompanyResponse(x)).ToList()
					: new List<RelatedCompanyResponse>();


			}
			else
			{
				// The search stops descending once a match has been assigned. With duplicate ids,
				// the first match in depth-first order wins.
				if (relatedChildCompanies == null && relatedCompanies.ChildrenCompanies != null)
					foreach (var childs in relatedCompanies.ChildrenCompanies)
						GetSelectedCompanyChildrenFromTree(childs, ref relatedChildCompanies, companyId);
			}
		}

		private RelatedCompanyResponse CloneRelatedCompanyResponse(RelatedCompanyResponse x)
		{
			return new RelatedCompanyResponse()
			{
				Address = x.Address,
				City = x.City,
				CompanyId = x.CompanyId,
				CompanyName = x.CompanyName,
				Country = x.Country,
				CoyId = x.CoyId,
				Type = x.Type
			};
		}

		/// <summary>
		/// place holder for converting the treeview children into related company format.
		/// </summary>
		/// <param name="treeItem"></param>
		/// <returns></returns>
		public List<RelatedCompanyResponse> GetChildren(List<UserMenuItem> treeItem, bool IsIgnoreGrandChildren = false)
		{
			// IsIgnoreGrandChildren only affects the top level. The recursive call uses the
			// default false, so deeper levels are always expanded.
			return treeItem.Select(x => new RelatedCompanyResponse()
			{
				CompanyId = x.Identifier,
				CompanyName = x.DisplayText,
				//Since the datacontext of the relatedcompanyresponse is root. There will be no children 2 levels below.
				ChildrenCompanies = IsIgnoreGrandChildren ? null : GetChildren(x.Children)
			}).ToList();
		}
		#endregion

		#region Overriden methods
		/// <summary>
		/// Invokes when this view model is invoked. Primarily will be called within code behind of View.
		/// </summary>
		/// <param name="parameter"></param>
		protected async override void Refresh(object parameter)
		{
			if (parameter != null)
			{
				// The parameters are kept because LinkCompany later reads SelectedCompanyId from
				// them.
				this.parameters = (CompanyLookupParameters)parameter;
				CountryId = parameters.CountryId;

				//Retrieve the lookup that provides available company type list
				if (CompanyTypeList == null)
				{
					await GetSupplierCompanyTypes(CreateCurrentCancelationToken());
					RaisePropertyChanged(() => CompanyTypeList);
				}




				// This is awaited before SearchText is set, so CompanyList exists when the search
				// text change is processed.
				await GenerateMappingAndEvents(parameter);

				SearchText = parameters.SearchText;

				//Retrieve the list of countries to be used within the country lookup
				_ = GetCountriesForDropdown(CancellationToken.None);
			}

			base.Refresh(parameter);
		}

		private async Task GetSupplierCompanyTypes(CancellationToken cancelToken)
		{
			var CompanyTypes = await VMService.DataService.ShipsureMaintainerService.GetCompanyTypeList(cancelToken);

			//Exclude Status Company type ID 35 in Link Child
			CompanyTypeList = CompanyTypes.Where(x => x.Identifier != CompanyTypeEnum.Status.GetKeyValue()).ToList();
		}

		#endregion
		#region Command Methods
		private bool CanSave()
		{
			// Saving needs at least one company in the lookup list's mapped selection. The RHS
			// selection is not considered.
			return CompanyList != null && CompanyList.SelectedMappingCompany != null && CompanyList.SelectedMappingCompany.Any();
		}
		private bool CanDelete()
		{
			return MappedCompanyList != null && MappedCompanyList.SelectedItems != null && MappedCompanyList.SelectedItems.Any()
				&& MappedCompanyList.SelectedItems.All(x => !x.IsPreMapped);
		}
		private bool CanAdd()
		{
			return CompanyList != null && CompanyList.SelectedItems != null && CompanyList.SelectedItems.Any() && MappedCompanyList != null;
		}

		/// <summary>
		/// Execute the save command. This also closes the view as well.
		/// </summary>
		private async void Save()
		{
			if (CanSave())
			{
				var data = CompanyList.SelectedMappingCompany.Select(x => x.Entity).ToList();

				if (data != null)
					await LinkCompany(data);

				// The view closes after the link attempt whether it succeeded or failed. The
				// outcome is reported only through the dialog shown in LinkCompany.
				Close();
			}
		}

		/// <summary>
		/// Maps all selected item from LHS to RHS.
		/// </summary>
		private void AddCompany()
		{
			if (CanAdd())
			{
				// The mapped list decides whether the selected items are accepted. When it
				// refuses, nothing moves and no message is shown.
				if (MappedCompanyList.CanDrop(CompanyList.SelectedItems))
				{
					MappedCompanyList.MapSelectedItems(CompanyList.SelectedItems);
				}
			}
		}

		/// <summary>
		/// put back the mapped companie(s) to the LHS
		/// </summary>
		private void DeleteCompany()
		{
			if (CanDelete())
			{
				// This returns the selected RHS items to the LHS. It runs only when none of them
				// is pre-mapped.
				CompanyList.MapSelectedItems(MappedCompanyList.SelectedItems);
			}
		}
		#endregion


		/// <summary>
		/// Links the selected companies as children of the current company
		/// </summary>
		/// <param name="selectedCompany"></param>
		/// <returns></returns>
		private async Task LinkCompany(List<CompanySearchResponse> selectedCompany)
		{
			// An empty or whitespace outcome from the service means success. Any other text is
			// treated as the failure reason.
			var saveOutcome = "";
			List<string> companyToLinkId = new List<string>();
			foreach (var company in selectedCompany)
			{
				companyToLinkId.Add(company.CompanyId);
			}

			try
			{
				AddIsBusy();

				// A default token never signals cancellation, so this request cannot be cancelled
				// from here.
				var token = new CancellationToken();

				//Link request to the company Id
				var request = new InsertChildCompaniesRequest()
				{
					CompanyId = parameters.SelectedCompanyId,
					ChildCompanyIds = companyToLinkId,
					RelationType = CompanyRelationType.Ownership
				};

				saveOutcome = await VMService.DataService.PurchasingDataserviceAPI.InsertChildCompanies(request, token); ;
			}
			catch (OperationCanceledException)
			{

				// Cancellation is reported through the same error dialog as other failures.
				saveOutcome = "Operation Cancelled";
			}
			finally
			{
				RemoveIsBusy();
			}


			if (string.IsNullOrWhiteSpace(saveOutcome))
			{
				VMService.DialogService.AlertOnUI(MessageType.Information, "Link Company saved successfully");
				// The relation-change callbacks run only on success.
				OnRelationChanged();
			}
			else
				VMService.DialogService.AlertOnUI(MessageType.Error, $"Link Company save failed - {saveOutcome}");
		}

		/// <summary>
		/// Cleanup object
		/// </summary>
		public override void Cleanup()
		{
			// The event links between the lists are removed while both lists still exist, before
			// either is cleaned up and set to null.
			if (CompanyList != null && MappedCompanyList != null)
			{
				MappedCompanyList.TransferMapping -= CompanyList.GetMapping;
				CompanyList.TransferMapping -= MappedCompanyList.GetMapping;
			}

			if (CompanyList != null)
			{
				CompanyList.OnSelectedItemChange -= OnSelectedItemChanged;
				CompanyList.OnIsBusyChange -= OnCompanyListBusyChanged;

				CompanyList.Cleanup();
				CompanyList = null;
			}
			if (MappedCompanyList != null)
			{
				MappedCompanyList.Cleanup();
				MappedCompanyList = null;
			}

			if (this.CompanyTypeList != null)
			{
				this.CompanyTypeList.Clear();
				this.CompanyTypeList = null;
			}

			if (this.Countries != null)
			{
				this.Countries.Clear();
				this.Countries = null;
			}

			// The fields are cleared so that the properties lazily create fresh commands if they
			// are used again.
			_searchCommand = null;
			_saveCommand = null;

			base.Cleanup();

		}


		/// <summary>
		/// The parameters the view was opened with; LinkCompany reads SelectedCompanyId from them.
		/// </summary>
		CompanyLookupParameters parameters;

		List<Lookup> _companyTypeList;

		/// <summary>
		/// The search text; the lookup list takes it with the other criteria.
		/// </summary>
		public string SearchText
		{
			get { return _searchText; }
			set
			{
				if (Set(() => SearchText, ref _searchText, value) && CompanyList != null)
				{
					OnSelectedCompanyTypeChanged();
				}
			}
		}

		public bool IsFullTextSearch
		{
			get { return _isFullTextSearch; }
			set { Set(() => IsFullTextSearch, ref _isFullTextSearch, value); }
		}

		public string SelectedCompanyType
		{
			get { return _selectedCompanyType; }
			set
			{
				if (Set(() => SelectedCompanyType, ref _selectedCompanyType, value) && CompanyList != null)
				{
					OnSelectedCompanyTypeChanged();
				}
			}
		}

		public string CountryId
		{
			get { return _countryId; }
			set
			{
				if (Set(() => CountryId, ref _countryId, value) && CompanyList != null)
				{
					OnSelectedCompanyTypeChanged();
				}
			}
		}

		public List<Lookup> CompanyTypeList
		{
			get { return _companyTypeList; }
			set { Set(() => CompanyTypeList, ref _companyTypeList, value); }
		}

		public List<Lookup> Countries
		{
			get { return _countries; }
			set { Set(() => Countries, ref _countries, value); }
		}

		public RelatedCompanyLookupPreviewModel CompanyList
		{
			get { return _companyList; }
			set { Set(() => CompanyList, ref _companyList, value); }
		}

		public CompanyMappingViewModel MappedCompanyList
		{
			get { return _mappedCompanyList; }
			set { Set(() => MappedCompanyList, ref _mappedCompanyList, value); }
		}
	}
}
