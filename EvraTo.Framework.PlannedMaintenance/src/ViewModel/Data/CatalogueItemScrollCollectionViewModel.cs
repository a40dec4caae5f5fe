/*
 * Holds a scrollable list of catalogue item view models for one vessel, loaded from the catalogue
 * service using the search fields and the selected catalogue. GetCatalogItems builds one request
 * from those fields and pages through the results, adding each page and taking the total record
 * count from the first response. It loads nothing unless a catalogue is selected. SearchCommand
 * calls the base Refresh, ClearCommand blanks three search fields, and selection changes are
 * passed out through the SelectedItemChanged callback.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using System.Threading;
using EvraTo.Framework.Common.Model.Catalogue;
using EvraTo.Framework.Common.Module.ViewModel.Catalogue;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class CatalogueItemScrollCollectionViewModel : BaseScrollCollection<CatalogueItemDetailsResponseViewModel>
    {
        #region Public Properties
        /// <summary>
        /// This delegate field is invoked from OnSelectedItemChanged and cleared in Cleanup.
        /// </summary>
        public Action SelectedItemChanged;
        /// <summary>
        /// Set only by the context constructor. It is sent as the request's vessel and stamped on
        /// every loaded item.
        /// </summary>
        private string _vesselId;
        private string _partName;
        private string _makerRefNo;
        private string _drawingPosition;
        /// <summary>
        /// SectionId is sent with each request but is not cleared by ClearSearch.
        /// </summary>
        private string _sectionId;
        private AvailableCatalogResponseViewModel _selectedCatalog;
        private int _totalCatalogItems;
        public string PartName
        {
            get { return _partName; }
            set
            {
                Set(() => PartName, ref _partName, value);
            }
        }
        public string MakerRefNo
        {
            get { return _makerRefNo; }
            set
            {
                Set(() => MakerRefNo, ref _makerRefNo, value);
            }
        }
        public string DrawingPosition
        {
            get { return _drawingPosition; }
            set
            {
                Set(() => DrawingPosition, ref _drawingPosition, value);
            }
        }
        public string SectionId
        {
            get { return _sectionId; }
            set
            {
                Set(() => SectionId, ref _sectionId, value);
            }
        }
        public AvailableCatalogResponseViewModel SelectedCatalog
        {
            get { return _selectedCatalog; }
            set
            {
                Set(() => SelectedCatalog, ref _selectedCatalog, value);
            }
        }
        /// <summary>
        /// Reset to 0 at the start of each load and then set from the first page's TotalRecords. It
        /// therefore shows the server's count, not the number of items added.
        /// </summary>
        public int TotalCatalogItems
        {
            get
            {
                return _totalCatalogItems;
            }
            set
            {
                Set(() => TotalCatalogItems, ref _totalCatalogItems, value);
            }
        }
        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                // The command is created on first access and reused. Cleanup drops the cached
                // instance, so a later read builds a new one.
                return _searchCommand ?? (_searchCommand = new RelayCommand(SearchCatalogueItems));
            }
        }
        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearch));
            }
        }
        #endregion

        #region Constructor
        public CatalogueItemScrollCollectionViewModel(INavigationContext context, string vesselId)
            : base(context, false)
        {
            _vesselId = vesselId;
        }

        public CatalogueItemScrollCollectionViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            // Sample data appears only in design mode. At runtime this constructor leaves the list
            // empty and the vessel id null.
            if (IsInDesignMode)
            {
                int baseUnit = 51;
                AutoPage = true;
                var rnd = new Random();
                Add(new CatalogueItemDetailsResponseViewModel(new EvraTo.Framework.Common.Model.Catalogue.CatalogueItemDetailsResponse
                {
                    BaseUnitCost = (1000 / rnd.Next(1, 5)),
                    CatalogueName = "Promass 300 - Fuel Flow Meters",
                    CatId = "Cat0000001",
                    DrawingPosition = "6440102035",
                    MakerReferenceNumber = "Dwg:Fig.3,4,5,6,7,8,9..",
                    PartName = "Take-up Screw",
                    PlateSheetNumber = "ABC7575",
                    RequiredQuantity = 8,
                    UnitOfMeasurement = "Pc",
                    UnitPrice = baseUnit,
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
            }
        }
        #endregion

        #region Override Members
        protected override Task<ScrollResult<List<CatalogueItemDetailsResponseViewModel>>> GetItems(PagedRequest pageRequest, CancellationToken token)
        {
            return null;
        }

        protected override void OnSelectedItemChanged()
        {
            SelectedItemChanged?.Invoke();
        }

        /// <summary>
        /// Delegates to the base class Refresh rather than calling GetCatalogItems.
        /// </summary>
        private void SearchCatalogueItems()
        {
            Refresh();
        }
        private void ClearSearch()
        {
            // SectionId and SelectedCatalog are kept, and no reload follows the clear.
            PartName = null;
            MakerRefNo = null;
            DrawingPosition = null;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Loaded items are added to whatever the collection already holds; the list is not cleared
        /// here.
        /// </summary>
        public async Task GetCatalogItems()
        {
            TotalCatalogItems = 0;
            // The busy marker is paired with RemoveIsBusy in the finally block, so it is released
            // even if the service call throws.
            AddIsBusy();
            var token = new CancellationToken();

            // Without a selected catalogue, CatlogueIds is null and paging below is skipped. The
            // count stays 0 and OnRefreshComplete is still raised.
            CatalogueItemDetailRequest catalogueRequest = new CatalogueItemDetailRequest()
            {
                CatlogueIds = SelectedCatalog != null ? new List<string> { SelectedCatalog.CatId } : null,
                VesselId = _vesselId,
                PartName = PartName,
                MakerReferenceNumber = MakerRefNo,
                DrawingPosition = DrawingPosition,
                SectionId = SectionId
            };
            int? totalPages = null;
            // Pages of 10000 records are requested. For example, a reported TotalPages of 3 leads
            // to calls for pages 1, 2 and 3.
            var pageRequest = new PagedRequest { PageNumber = 1, PageSize = 10000 };
            List<CatalogueItemDetailsResponse> catalogItems = new List<CatalogueItemDetailsResponse>();
            try
            {
                if (catalogueRequest != null && catalogueRequest.CatlogueIds != null)
                {
                    // Paging continues while a page count is known and the next page number is
                    // within it. With totalPages 2, page 3 fails the check and stops the loop. A
                    // first response whose TotalPages is null also stops it.
                    do
                    {
                        catalogueRequest.PageNumber = pageRequest.PageNumber;
                        catalogueRequest.PageSize = pageRequest.PageSize;

                        var result = await VMService.DataService.SSCatalogueAPI.GetCatalogueItemDetailsPaged(catalogueRequest, token);
                        if (result != null && result.Result != null)
                        {
                            AddRange(result.Result.Select(x => new CatalogueItemDetailsResponseViewModel(x, NavigationContext) { VesselId = _vesselId }));
                            // Only the first successful response sets the page count and totals;
                            // later pages only add items.
                            if (!totalPages.HasValue)
                            {
                                //call api only one time
                                totalPages = result.TotalPages;
                                pageRequest.TotalRecords = result.TotalRecords;
                                TotalCatalogItems = result.TotalRecords;
                            }
                        }
                        else
                        {
                            // A null response or null Result sets the page count to 0, so the
                            // check PageNumber <= 0 fails and paging ends.
                            totalPages = 0;
                        }
                        pageRequest.PageNumber++;
                    } while (totalPages.HasValue && pageRequest.PageNumber <= totalPages && !token.IsCancellationRequested);
                }
            }
            catch (System.OperationCanceledException oex) { }
            finally
            {
                RemoveIsBusy();
            }
            // Raised after the busy marker is removed, whether or not anything loaded. A
            // cancellation exception is caught above, so this line is still reached.
            OnRefreshComplete?.Invoke();
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            // The field is cleared directly rather than through the setter, so no PropertyChanged
            // is raised for SelectedCatalog.
            if (_selectedCatalog != null)
            {
                _selectedCatalog.Cleanup();
                _selectedCatalog = null;
            }
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged = null;
            }
            _searchCommand = null;
            _clearCommand = null;

            base.Cleanup();
        }


        #endregion

    }
}
