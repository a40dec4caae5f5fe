namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Messaging;
    using EvraTo.Contracts.Custom.Belvito;
    using EvraTo.Contracts.Custom.Catalogue;
    using EvraTo.Framework.Common.Extensions;
    using EvraTo.Framework.Common.Model.Common;
    using EvraTo.Framework.Common.Model.Enums;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource;

	public partial class CatalogueDetailsScrollCollectionViewModel : BaseScrollCollection<ViewModelBase.CatalogueDetailsResponseViewModel>
	{
		/// <summary>
		/// Invoked from OnSelectedItemChanged so a parent screen can react to the selection.
		/// </summary>
		public Action SelectedItemChanged;
		/// <summary>
		/// Receives the server's total record count and the number of items collected so far, once
		/// per page fetched.
		/// </summary>
		public Action<int, int> OnCatalogItemServiceCalled;
		#region Properties
		#region Member Fields

		/// <summary>
		///  _vesselId field.
		/// </summary>
		private string _vesselId;

		/// <summary>
		/// The _belvitoToken field.
		/// </summary>
		private Common.Model.Marketplace.BelvitoTokenResponse _belvitoToken;

		/// <summary>
		/// The _marketPlaceCategoryId field.
		/// </summary>
		private string _marketPlaceCategoryId;

		/// <summary>
		/// _searchCommand field.
		/// </summary>
		private GalaSoft.MvvmLight.Command.RelayCommand _searchCommand;

		/// <summary>
		/// _clearCommand field.
		/// </summary>
		private GalaSoft.MvvmLight.Command.RelayCommand _clearCommand;

		/// <summary>
		/// The _searchMarketPlaceCommand field.
		/// </summary>
		private GalaSoft.MvvmLight.Command.RelayCommand _searchMarketPlaceCommand;

		/// <summary>
		/// Search command.
		/// </summary>
		public GalaSoft.MvvmLight.Command.RelayCommand SearchCommand
		{
			get
			{
				// Commands are created lazily and reset to null in Cleanup.
				return _searchCommand ?? (_searchCommand = new GalaSoft.MvvmLight.Command.RelayCommand(SearchOrder));
			}
		}

		/// <summary>
		/// Clear command.
		/// </summary>
		public GalaSoft.MvvmLight.Command.RelayCommand ClearCommand
		{
			get
			{
				return _clearCommand ?? (_clearCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ClearSearch));
			}
		}

		/// <summary>
		/// The search market place command.
		/// </summary>
		public GalaSoft.MvvmLight.Command.RelayCommand SearchMarketPlaceCommand
		{
			get
			{
				return _searchMarketPlaceCommand ?? (_searchMarketPlaceCommand = new GalaSoft.MvvmLight.Command.RelayCommand(SearchMarketPlaceProducts));
			}
		}

		/// <summary>
		/// _catlogueIds field.
		/// </summary>
		private List<AvailableCatalogResponse> _catlogueIds;

		/// <summary>
		/// Gets or sets the catlogue ids for searching based on catalog.
		/// </summary>
		public List<AvailableCatalogResponse> CatlogueIds
		{
			get
			{
				return _catlogueIds;
			}
			set
			{
				_catlogueIds = value;
			}
		}


		/// <summary>
		/// _isAdvancedFilterApplied field.
		/// </summary>
		private bool _isAdvancedFilterApplied;

		/// <summary>
		/// Gets or sets a value indicating whether advanced filter is applied.
		/// </summary>
		public bool IsAdvancedFilterApplied
		{
			get
			{
				return _isAdvancedFilterApplied;
			}
			set
			{
				_isAdvancedFilterApplied = value;
			}
		}

		/// <summary>
		/// Object for _partName Field.
		/// </summary>
		private string _partName;
		/// <summary>
		/// Gets or Sets the parameter Part name.
		/// </summary>
		public string PartName
		{
			get
			{
				return _partName;
			}
			set
			{
				_partName = value;
			}
		}

		/// <summary>
		/// Object for _makerRefNo Field.
		/// </summary>
		private string _makerRefNo;
		/// <summary>
		/// Gets or Sets the parameter Maker reference number.
		/// </summary>
		public string MakerRefNo
		{
			get
			{
				return _makerRefNo;
			}
			set
			{
				_makerRefNo = value;
			}
		}

		/// <summary>
		/// Object for _drawingPosition Field.
		/// </summary>
		private string _drawingPosition;
		/// <summary>
		/// Gets or Sets the parameter DrawingPosition.
		/// </summary>
		public string DrawingPosition
		{
			get
			{
				return _drawingPosition;
			}
			set
			{
				_drawingPosition = value;
			}
		}

		/// <summary>
		/// The _sectionId field.
		/// </summary>
		private string _sectionId;

		/// <summary>
		/// Gets or sets the section id.
		/// </summary>
		public string SectionId
		{
			get
			{
				return _sectionId;
			}
			set
			{
				_sectionId = value;
			}
		}


		/// <summary>
		/// Object for _selectedCatalog Field.
		/// </summary>
		private ViewModelBase.AvailableCatalogResponseViewModel _selectedCatalog;
		/// <summary>
		/// Gets or Sets the parameter SelectedCatalog.
		/// </summary>
		public ViewModelBase.AvailableCatalogResponseViewModel SelectedCatalog
		{
			get
			{
				return _selectedCatalog;
			}
			set
			{
				_selectedCatalog = value;
			}
		}

		/// <summary>
		/// Object for _searchText Field.
		/// </summary>
		private string _searchText;
		/// <summary>
		/// Gets or Sets the parameter Search Text.
		/// </summary>
		public string SearchText
		{
			get
			{
				return _searchText;
			}
			set
			{
				_searchText = value;
			}
		}
		#endregion
		#endregion

		/// <summary>
		/// Creates the list of a vessel's catalogue items.
		/// </summary>
		public CatalogueDetailsScrollCollectionViewModel(Common.Services.INavigationContext navigationContext, string vesselId) : base(navigationContext, false)
		{
			_vesselId = vesselId;
		}

		public CatalogueDetailsScrollCollectionViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), false)
		{
			// Design-time only: feeds a sample row with a random base cost so the designer has
			// data to show.
			int min = 51;
			if (IsInDesignMode)
			{
				this.AutoPage = true;
				var random = new Random();
				this.Add(new ViewModelBase.CatalogueDetailsResponseViewModel(new CatalogueDetailsResponse
				{
					BaseUnitCost = 1000 / random.Next(1, 5),
					CatalogueName = "Promass 300 - Fuel Flow Meters",
					CatId = "Cat0000001",
					DrawingPosition = "6440102035",
					MakerReferenceNumber = "Dwg:Fig.3,4,5,6,7,8,9..",
					PartName = "Take-up Screw",
					PlateSheetNumber = "ABC7575",
					RequiredQuantity = 8,
					UnitOfMeasurement = "Pc",
					UnitPrice = min

				}, Common.Services.Default.NavigationContext.DesignContext()));
			}
		}

		/// <summary>
		/// Method to fetch data asynchronously.
		/// </summary>
		/// <param name="request">request object.</param>
		/// <param name="token">token object.</param>
		/// <returns>Scrollable list.</returns>
		protected async override Task<ScrollResult<List<ViewModelBase.CatalogueDetailsResponseViewModel>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
		{
			// Paged scrolling returns nothing; items are loaded through GetCatalogItems or the
			// market-place search instead.
			return Common.ViewModel.ScrollResult<List<ViewModelBase.CatalogueDetailsResponseViewModel>>.EmptyResult();
		}



		/// <summary>
		/// Raises the selected item changed action.
		/// </summary>
		protected override void OnSelectedItemChanged()
		{
			if (SelectedItemChanged != null)
			{
				SelectedItemChanged();
			}
		}


		/// <summary>
		/// Search catalogues based on filtering criterias.
		/// </summary>
		private void SearchOrder()
		{
			IsAdvancedFilterApplied = true;
			SearchText = string.Empty;
			if (SelectedCatalog != null)
			{
				if (SelectedCatalog.IsBelvitoCatalog)
				{
					// Started without awaiting; the discarded task leaves completion handling to
					// the called method.
					var _ = GetMarketPlaceProducts();
				}
				else
				{
					var _ = this.GetCatalogItems();
				}
			}
			else
			{
				Refresh();
			}

		}

		/// <summary>
		/// Clear searched filters.
		/// </summary>
		private void ClearSearch()
		{
			PartName = null;
			MakerRefNo = null;
			DrawingPosition = null;
			IsAdvancedFilterApplied = false;
		}

		/// <summary>
		/// Gets the catalog items by using catalog Id's and vessel Id.
		/// </summary>
		/// <returns>Asynchronous task.</returns>
		public async Task GetCatalogItems()
		{
			// Must be paired with RemoveIsBusy, which the finally block guarantees.
			AddIsBusy();
			var token = GetCurrentCancellationToken();
			List<CatalogueDetailsResponse> catalogItems = new List<CatalogueDetailsResponse>();
			int? totalPages = null;
			// Large pages keep the number of round trips low; the first response supplies
			// TotalPages and later pages are fetched up to that count.
			var pageRequest = new EvraTo.DataServices.Shared.Contracts.PagedRequest { PageNumber = 1, PageSize = 4000 };
			var catalogueRequest = new CatalogueDetailsRequest
			{
				CatlogueIds = _catlogueIds.Select(x => x.CatId).ToList(),
				VesselId = _vesselId
			};
			// Without applied filters the part criteria are sent as null, while the section filter
			// is always sent.
			if (IsAdvancedFilterApplied)
			{
				catalogueRequest.PartName = PartName;
				catalogueRequest.MakerReferenceNumber = MakerRefNo;
				catalogueRequest.DrawingPosition = DrawingPosition;
				catalogueRequest.SectionId = SectionId;
			}
			else
			{
				catalogueRequest.PartName = null;
				catalogueRequest.MakerReferenceNumber = null;
				catalogueRequest.DrawingPosition = null;
				catalogueRequest.SectionId = SectionId;
			}

			// All loaded items are labelled with the first catalogue's name, even when several
			// catalogues are searched.
			string catalogName = _catlogueIds.Any() ? _catlogueIds.FirstOrDefault().CatalogName : string.Empty;

			try
			{
				// Stops after the last page reported by the server or on cancellation. Example:
				// TotalPages 3 gives requests for pages 1, 2 and 3.
				while ((totalPages == null || pageRequest.PageNumber <= totalPages) && !token.IsCancellationRequested)
				{
					var result = await VMService.DataService.PurchasingDataserviceAPI.GetCatalogueDetailsPaged(new Common.Model.Common.CorePagedRequest<CatalogueDetailsRequest>(pageRequest, catalogueRequest), token);
					if (result != null && result.Result != null)
					{
						catalogItems.AddRange(result.Result);
						if (totalPages == null)
						{
							totalPages = result.TotalPages;
							pageRequest.TotalRecords = result.TotalRecords;
						}
					}
					else
					{
						// A missing result sets the page count to zero, which ends the loop after
						// this pass.
						totalPages = 0;
					}
					if (OnCatalogItemServiceCalled != null && catalogItems != null && result != null)
					{
						OnCatalogItemServiceCalled(result.TotalRecords, catalogItems.Count);
					}

					pageRequest.PageNumber++;

				}

				// Items are appended only after all pages arrive, so a cancelled or failed run
				// adds none of the pages fetched so far.
				this.Clear();
				if (catalogItems != null && catalogItems.Any())
				{
					this.AddRange(catalogItems.Select(x => new ViewModelBase.CatalogueDetailsResponseViewModel(x, NavigationContext, false) { CatalogueName = catalogName, IsSorted = true }));
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				RemoveIsBusy();
			}
			if (OnRefreshComplete != null)
			{
				OnRefreshComplete();
			}
		}

		/// <summary>
		/// Searches the marketplace with the part name and maker reference on screen.
		/// </summary>
		private void SearchMarketPlaceProducts()
		{
			// Started without awaiting; the discarded task leaves completion handling to the
			// called method.
			var _ = GetMarketPlaceProducts();
		}

		/// <summary>
		/// Loads the marketplace products of the vessel that match the part name and maker
		/// reference. The list is cleared first and a fresh token is fetched on every search.
		/// </summary>
		/// <returns>Asynchronous task.</returns>
		public async Task GetMarketPlaceProducts()
		{
			Reset();
			await GetBelvitoToken();

			var request = new BelvitoProductRequest()
			{
				PageNumber = 1,
				PartName = PartName,
				MakerReferenceNumber = MakerRefNo,
				PageSize = 500,
				VesselId = _vesselId
			};
			if (_belvitoToken != null)
			{
				request.BaseUrl = _belvitoToken.BaseUrl;
				request.AccessToken = _belvitoToken.AccessToken;
			}
			if (!string.IsNullOrWhiteSpace(_marketPlaceCategoryId))
			{
				request.CategoryIds = new List<int> { Convert.ToInt32(_marketPlaceCategoryId) };
			}

			List<CatalogueDetailsResponse> catalogItems = null;
			using (var apiHelper = new Helper.MarketPlaceApiMethods())
			{
				AddIsBusy();
				try
				{
					catalogItems = await apiHelper.GetMarketPlaceProducts(request);
				}
				catch (OperationCanceledException)
				{
				}
				finally
				{
					RemoveIsBusy();
				}
			}

			if (catalogItems != null && catalogItems.Any())
			{
				this.AddRange(catalogItems.Select(x => new ViewModelBase.CatalogueDetailsResponseViewModel(x, NavigationContext, false) { IsSorted = true }));
			}
			if (OnRefreshComplete != null)
			{
				OnRefreshComplete();
			}
		}

		/// <summary>
		/// Uses a marketplace token fetched elsewhere for the next searches.
		/// </summary>
		public void SetBelvitoToken(Common.Model.Marketplace.BelvitoTokenResponse belvitoToken)
		{
			_belvitoToken = belvitoToken;
		}

		/// <summary>
		/// Limits the marketplace searches to the given category.
		/// </summary>
		public void SetSelectedBelvitoCategoryId(string categoryId)
		{
			_marketPlaceCategoryId = categoryId;
		}

		/// <summary>
		/// Fetches the marketplace token of the vessel. A cancelled request keeps the previous
		/// token.
		/// </summary>
		private async Task GetBelvitoToken()
		{
			using (var apiHelper = new Helper.MarketPlaceApiMethods())
			{
				AddIsBusy();
				try
				{
					_belvitoToken = await apiHelper.GetMarketPlaceToken(_vesselId);
				}
				catch (OperationCanceledException)
				{
				}
				finally
				{
					RemoveIsBusy();
				}
			}
		}

		/// <summary>
		/// Cleanup property values.
		/// </summary>
		public override void Cleanup()
		{
			// Releases the catalogue list and handlers so the view model holds no references after
			// the screen closes.
			if (_catlogueIds != null)
			{
				_catlogueIds.Clear();
				_catlogueIds = null;
			}
			if (SelectedItemChanged != null)
			{
				SelectedItemChanged = null;
			}
			_searchCommand = null;
			_clearCommand = null;
			base.Cleanup();
		}

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
	}
}
