/*
 * Runs a paged, scrollable search for spare parts across vessels, driven by search fields bound to
 * a view. The main constructor stores the vessel id and the first filter values, then starts
 * initialisation without waiting for it. Initialisation loads the part types, the vessel's client
 * owner and its technical office together, and then builds the match-mode list and the
 * search-scope list and selects the first entry of each. Each page fetch through GetItems rebuilds
 * a GlobalSpareSearchRequest from the current field values. Changes to the filter fields
 * re-evaluate the Search and Clear commands, and Search is enabled only when a maker reference
 * number is present.
 */
using GalaSoft.MvvmLight.Command;
using Unity;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel.Marine.PMS;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.PMSSpares;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using MaintenanceAttributeLookup = EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class GlobalSparesScrollCollection : BaseScrollCollection<GlobalSpareSearchResponseViewModel>
    {
        #region Fields

        /// <summary>
        /// Filled by GetVesselTechnicalOffice. When non-null, AddPartSearchTypes offers a
        /// technical-office scope.
        /// </summary>
        private VesselTechnicalOfficeResponse _technicalOffice;
        /// <summary>
        /// Filled by GetVesselClientOwner. Supplies the client scope entry and the ClientId of each
        /// search request, which is null when no owner was found.
        /// </summary>
        private VesselClientOwnerResponse _clientOwner;
        private string _vesselId;
        private SpecialisedObservableCollection<SymptomsWrapper<MaintenanceAttributeLookup>> _partTypes;
        private List<Lookup> _searchCriteria;
        private Lookup _selectedSearchCriteria;
        private SpecialisedObservableCollection<GlobalSpareSearchTypeItem> _partSearchTypes;
        private GlobalSpareSearchTypeItem _selectedPartSearchType;
        private string _makerReferenceNumber;
        private string _drawingPosition;
        private string _partName;
        private string _plateSheetNumber;
        /// <summary>
        /// Starts as true, so searches filter on ROB greater than zero until the user changes it.
        /// ClearSearch sets it back to true.
        /// </summary>
        private bool _isROBGreaterThanZero = true;
        /// <summary>
        /// Both commands are created on first access to their properties, so they stay null until
        /// then and RaiseCommandChanges has to check for null.
        /// </summary>
        private RelayCommand _searchCommand;
        private RelayCommand _clearSearchCommand;

        #endregion



        #region Properties

        public SpecialisedObservableCollection<SymptomsWrapper<MaintenanceAttributeLookup>> PartTypes
        {
            get => _partTypes;
            // Replaced as a whole by GetPartTypes. Individual selections change on the wrappers
            // and are reported through OnSelectedPartTypeChanged.
            set => Set(() => PartTypes, ref _partTypes, value);
        }

        public List<Lookup> SearchCriteria
        {
            get => _searchCriteria;
            set => Set(() => SearchCriteria, ref _searchCriteria, value);
        }

        public Lookup SelectedSearchCriteria
        {
            get => _selectedSearchCriteria;

            set
            {
                // The change handler runs only when Set reports a real change. Assigning the same
                // value again does not re-evaluate the commands.
                if (Set(() => SelectedSearchCriteria, ref _selectedSearchCriteria, value))
                {
                    OnSelectedSearchCriteriaChanged();
                }
            }
        }

        public SpecialisedObservableCollection<GlobalSpareSearchTypeItem> PartSearchTypes
        {
            get => _partSearchTypes;
            set => Set(() => PartSearchTypes, ref _partSearchTypes, value);
        }

        public GlobalSpareSearchTypeItem SelectedPartSearchType
        {
            get => _selectedPartSearchType;

            set
            {
                // Changing the scope only re-evaluates the commands. GetGlobalSpareSearchRequest
                // does not read this value.
                if (Set(() => SelectedPartSearchType, ref _selectedPartSearchType, value))
                {
                    OnSelectedSpareTypeChanged();
                }
            }
        }

        public string MakerReferenceNumber
        {
            get => _makerReferenceNumber;
            set
            {
                // CanSearch depends on this field, so every real change must reach
                // RaiseCommandChanges to enable or disable Search.
                if (Set(() => MakerReferenceNumber, ref _makerReferenceNumber, value))
                { OnMakerReferenceNumberChanged(); }
            }
        }


        public string DrawingPosition
        {
            get => _drawingPosition;
            set
            {
                if (Set(() => DrawingPosition, ref _drawingPosition, value))
                { OnDrawingPositionChanged(); }
            }
        }


        public string PartName
        {
            get => _partName;
            set
            {
                if (Set(() => PartName, ref _partName, value))
                {
                    OnPartNameChanged();
                }
            }
        }


        public bool IsROBGreaterThanZero
        {
            get { return _isROBGreaterThanZero; }
            set
            {
                if (Set(() => IsROBGreaterThanZero, ref _isROBGreaterThanZero, value))
                {
                    OnIsROBGreaterThanZeroChanged();
                }
            }
        }

        /// <summary>
        /// Sent with each search request. It has no change handler, so editing it does not
        /// re-evaluate the commands, and ClearSearch leaves it unchanged.
        /// </summary>
        public string PlateSheetNumber { get => _plateSheetNumber; set { Set(() => PlateSheetNumber, ref _plateSheetNumber, value); } }


        /// <summary>
        /// Search is available only while CanSearch holds, that is, while the maker reference
        /// number is not blank.
        /// </summary>
        public RelayCommand SearchCommand => _searchCommand ??
                                             (_searchCommand =
                                                 new RelayCommand(Search, CanSearch));

        public RelayCommand ClearSearchCommand => _clearSearchCommand ?? (_clearSearchCommand =
                                                      new RelayCommand(ClearSearch, CanClearSearch));


        #endregion



        #region Constructor

        /// <summary>
        /// The part name and maker reference are written to the fields directly, so no change
        /// handlers run during construction.
        /// </summary>
        public GlobalSparesScrollCollection(INavigationContext context, string vesselId, string partName, string makerRef) : base(context, false)
        {
            _vesselId = vesselId;
            _partName = partName;
            _makerReferenceNumber = makerRef;


            // The task is discarded, so the constructor returns before the lookups finish.
            // PartTypes, SearchCriteria and PartSearchTypes stay null until initialisation
            // completes.
            _ = OnInitialisedAsync();
        }


        /// <summary>
        /// This constructor uses a design-time navigation context and adds sample rows only when
        /// IsInDesignMode is true. It does no initialisation.
        /// </summary>
        public GlobalSparesScrollCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            if (IsInDesignMode)
            {
                AddDummyData();
            }
        }

        #endregion



        #region Methods

        /// <summary>
        /// Builds a search request from the current filter fields on each call. It uses the
        /// vessel-specific paged service when IsVesselView is true and the general search
        /// otherwise, then wraps each result row in a view model.
        /// </summary>
        protected override async Task<ScrollResult<List<GlobalSpareSearchResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<GlobalSpareSearchResponse>> response = null;

            var searchRequest = GetGlobalSpareSearchRequest();

            // Page number and size come from the scroll request. When that request is null, the
            // search request keeps its own defaults.
            if (searchRequest != null && request != null)
            {
                searchRequest.PageNumber = request.PageNumber;
                searchRequest.PageSize = request.PageSize;
            }

            // The busy marker is added before the call and removed in finally, so it is balanced
            // after success, after cancellation or when another exception propagates.
            AddIsBusy();

            try
            {

                if (searchRequest != null)
                {

                    if (IsVesselView)
                    {
                        response = await VMService.DataService.VesselPMSService.GetGlobalPartSearchForVesselPaged(searchRequest, token);
                    }
                    else
                    {
                        response = await VMService.DataService.VesselPMSService.GetGlobalPartSearch(searchRequest, token);
                    }
                }

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A null response, a null result or an empty list all give EmptyResult. Otherwise the
            // server's paging totals are passed through unchanged.
            if (response != null && response.Result != null && response.Result.Any())
            {
                var data = response.Result.Select(r => new GlobalSpareSearchResponseViewModel(r, NavigationContext)).ToList();
                
                return new ScrollResult<List<GlobalSpareSearchResponseViewModel>>(data, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
            }
            else
            {
                return ScrollResult<List<GlobalSpareSearchResponseViewModel>>.EmptyResult();
            }
        }

        /// <summary>
        /// Adds four fixed rows so the designer has data to render. It is called only from the
        /// design-time constructor.
        /// </summary>
        public void AddDummyData()
        {
            Add(new GlobalSpareSearchResponseViewModel(new GlobalSpareSearchResponse()
            {
                ComponentName = "Main Engine",
                DrawingPosition = "TOP",
                IsCritical = true,
                MakerReferenceNumber = "ACME-1123",
                MeasurementUnit = "QTY",
                OperationalMinimumStock = 10,
                PartTypeName = "Spare",
                TechnicalMinimumStock = 12,
                PendingOrdersCount = 1,
                VesselInventoryName = "3-mm Nut",
                VesselName = "VESSEL ALPHA",
                Rob = 10
            }, NavigationContext));
            Add(new GlobalSpareSearchResponseViewModel(new GlobalSpareSearchResponse()
            {
                ComponentName = "Main Engine",
                DrawingPosition = "TOP",
                IsCritical = true,
                MakerReferenceNumber = "ACME-1123",
                MeasurementUnit = "QTY",
                OperationalMinimumStock = 23,
                PartTypeName = "Spare",
                TechnicalMinimumStock = 22,
                PendingOrdersCount = 1,
                VesselInventoryName = "3-mm Nut",
                VesselName = "VESSEL BRAVO",
                Rob = 12
            }, NavigationContext));
            Add(new GlobalSpareSearchResponseViewModel(new GlobalSpareSearchResponse()
            {
                ComponentName = "Main Engine",
                DrawingPosition = "TOP",
                IsCritical = true,
                MakerReferenceNumber = "ACME-1123",
                MeasurementUnit = "QTY",
                OperationalMinimumStock = 20,
                PartTypeName = "Spare",
                TechnicalMinimumStock = 32,
                PendingOrdersCount = 1,
                VesselInventoryName = "3-mm Nut",
                VesselName = "VESSEL CHARLIE",
                Rob = 11
            }, NavigationContext));
            Add(new GlobalSpareSearchResponseViewModel(new GlobalSpareSearchResponse()
            {
                ComponentName = "Main Engine",
                DrawingPosition = "TOP",
                IsCritical = true,
                MakerReferenceNumber = "ACME-1123",
                MeasurementUnit = "QTY",
                OperationalMinimumStock = 10,
                PartTypeName = "Spare",
                TechnicalMinimumStock = 12,
                PendingOrdersCount = 1,
                VesselInventoryName = "3-mm Nut",
                VesselName = "VESSEL DELTA",
                Rob = 10
            }, NavigationContext));
        }

        /// <summary>
        /// Prepares every lookup the search view needs and then runs a first search if a maker
        /// reference number was passed in.
        /// </summary>
        private async Task OnInitialisedAsync()
        {
            // Releases the current cancellation token before creating the one shared by the three
            // lookups.
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            // The lookups all use the same token and run at the same time. The steps below wait for
            // all of them, so the client owner is already known when the part search types are built.
            await Task.WhenAll(new[]
            {
                GetPartTypes(token),
                GetVesselClientOwner(token),
                GetVesselTechnicalOffice(token),
            });


            // Match modes are built before search scopes. Neither step depends on the other, but
            // both need the lookups above to have finished.
            InitialiseSearchCriteria();
            AddSearchCriteria();
            SelectDefaultSearchCriteria();

            InitialisePartSearchTypes();
            AddPartSearchTypes();
            // The scope list is built in the order client, technical office, all vessels. The
            // default is therefore the first of those that exists, for example the technical
            // office when no client owner was found.
            SelectDefaultPartSearchType();

            // The first search runs automatically only when the constructor received a non-blank
            // maker reference, which matches the rule in CanSearch.
            if (!string.IsNullOrWhiteSpace(MakerReferenceNumber))
            {
                Refresh();
            }
        }

        /// <summary>
        /// Requests the maintenance-attribute lookups for the PMS part type code and wraps each one
        /// so that its selection can be toggled in the view.
        /// </summary>
        private async Task GetPartTypes(CancellationToken token)
        {
            AddIsBusy();

            List<MaintenanceAttributeLookup> result = null;

            try
            {

                result = await VMService.DataService.SSMarineAPI.GetMaintenanceAttributeDetail(new MaintenanceAttributeDetailRequest()
                {
                    LookupCodes = new List<string>() { EnumsHelper.GetKeyValue(MaintenanceAttributeLookupCode.PMS_PartType) }
                }, token);

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                // Each wrapper starts selected when IsDefaultPartType accepts its attribute id.
                // Each one reports later toggles through OnSelectedPartTypeChanged.
                PartTypes = new SpecialisedObservableCollection<SymptomsWrapper<MaintenanceAttributeLookup>>(NavigationContext,
                    result.Select(r => new SymptomsWrapper<MaintenanceAttributeLookup>()
                    {
                        Symptom = r,
                        OnSelected = OnSelectedPartTypeChanged,
                        IsSelected = IsDefaultPartType(r.AttributeId),
                    })
                );
            }
            else
            {
                // On cancellation or an empty result an empty collection is set instead of null,
                // so the view has a list to bind to.
                PartTypes = new SpecialisedObservableCollection<SymptomsWrapper<MaintenanceAttributeLookup>>(NavigationContext);
            }
        }


        /// <summary>
        /// Looks up the client owner of this vessel. When several are returned, the first one is
        /// kept.
        /// </summary>
        private async Task GetVesselClientOwner(CancellationToken token)
        {
            AddIsBusy();

            var request = GetVesselClientOwnerRequest();

            List<VesselClientOwnerResponse> response = null;

            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetVesselClientOwner(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                _clientOwner = response.FirstOrDefault();
            }
            else
            {
                // No result or a cancelled call leaves no owner. The client scope is then left out
                // and ClientId is sent as null.
                _clientOwner = null;
            }
        }


        private VesselClientOwnerRequest GetVesselClientOwnerRequest()
        {
            var request = new VesselClientOwnerRequest()
            {
                vesselIds = new List<string>() { _vesselId }
            };
            return request;
        }


        /// <summary>
        /// Creates the collection only once. Repeated initialisation appends to the existing list
        /// instead of replacing it.
        /// </summary>
        private void InitialisePartSearchTypes()
        {
            if (_partSearchTypes == null)
            {
                PartSearchTypes = new SpecialisedObservableCollection<GlobalSpareSearchTypeItem>(NavigationContext);
            }
        }


        private void AddPartSearchTypes()
        {
            if (_clientOwner != null)
            {
                // The client scope shows the owner's name as its title. The technical-office scope
                // below shows cmpIdTechnicalOffice, and the all-vessels scope has an empty title.
                AddPartSearchType(EnumsHelper.GetKeyValue(Enumerations.GlobalPartSearchType.Client), "Search in Client", _clientOwner.clientOwnerName);
            }

            if (_technicalOffice != null)
            {
                AddPartSearchType(EnumsHelper.GetKeyValue(Enumerations.GlobalPartSearchType.TechnicalOffice), "Search in Technical Office", _technicalOffice.cmpIdTechnicalOffice);
            }

            // The all-vessels scope is added without any condition, so the list contains at least
            // this one entry.
            AddPartSearchType(EnumsHelper.GetKeyValue(Enumerations.GlobalPartSearchType.AllVessels), "Search in all Vessels", "");
        }

        private void AddPartSearchType(string typeId, string typeName, string title)
        {
            // Entries are dropped silently if InitialisePartSearchTypes has not created the
            // collection.
            if (_partSearchTypes != null)
            {
                _partSearchTypes.Add(new GlobalSpareSearchTypeItem(NavigationContext)
                {
                    Title = title,
                    TypeId = typeId,
                    TypeName = typeName
                });
            }
        }


        /// <summary>
        /// Reads the backing fields directly, so each page request reflects whatever the filters
        /// hold at fetch time.
        /// </summary>
        private GlobalSpareSearchRequest GetGlobalSpareSearchRequest()
        {
            var request = new GlobalSpareSearchRequest()
            {
                PartName = _partName,
                MakerReferenceNumber = _makerReferenceNumber,
                DrawingPosition = _drawingPosition,
                PartTypes = GetSelectedPartTypes(),
                RobGreaterThanZero = _isROBGreaterThanZero,
                SearchCriteria = GetSelectedearchCriteria(),
                ClientId = _clientOwner?.clientOwnerId,
                PlateSheetNumber = _plateSheetNumber
            };

            return request;
        }


        /// <summary>
        /// Parses the selected match mode's Identifier as an integer. When nothing is selected or
        /// the identifier is blank, it sends 0.
        /// </summary>
        private int GetSelectedearchCriteria()
        {
            if (_selectedSearchCriteria != null && !string.IsNullOrWhiteSpace(_selectedSearchCriteria.Identifier))
            {
                return _selectedSearchCriteria.Identifier.ToInt().Value;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns the attribute ids of the selected part types and skips wrappers without a
        /// lookup. When nothing is selected it returns null rather than an empty list.
        /// </summary>
        private List<string> GetSelectedPartTypes()
        {
            if (_partTypes != null && _partTypes.Any(p => p.IsSelected))
            {
                return _partTypes.Where(p => p.IsSelected && p.Symptom != null).Select(p => p.Symptom.AttributeId).ToList();
            }
            else
            {
                return null;
            }
        }


        private void OnSelectedSearchCriteriaChanged()
        {
            RaiseCommandChanges();
        }


        /// <summary>
        /// Re-queries CanExecute on whichever commands have been created so far.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_searchCommand != null)
            {
                _searchCommand.RaiseCanExecuteChanged();
            }

            if (_clearSearchCommand != null)
            {
                _clearSearchCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Writes the field directly, bypassing the setter, so OnSelectedSearchCriteriaChanged does
        /// not run. The property change is then raised by hand so the view still updates.
        /// </summary>
        private void SelectDefaultSearchCriteria()
        {
            _selectedSearchCriteria = _searchCriteria != null && _searchCriteria.Any() ? _searchCriteria.FirstOrDefault() : null;
            RaisePropertyChanged(() => SelectedSearchCriteria);
        }


        private bool CanSearch()
        {
            // Only the maker reference number enables searching. For example, a value of "  " with
            // a part name filled in still disables Search.
            return !string.IsNullOrWhiteSpace(_makerReferenceNumber);
        }


        private void Search()
        {
            // Refresh reloads the collection, which calls GetItems with the current filter values.
            Refresh();
        }


        private void InitialiseSearchCriteria()
        {
            if(_searchCriteria == null)
            {
                SearchCriteria = new List<Lookup>();
            }
        }

        /// <summary>
        /// Adds the three match modes in a fixed order: exact match, starts with, contains.
        /// SelectDefaultSearchCriteria therefore picks exact match.
        /// </summary>
        private void AddSearchCriteria()
        {
            AddSearchCriteria(EnumsHelper.GetKeyValue(Enumerations.SearchCriteria.ExactMatch), EnumsHelper.GetDescription(Enumerations.SearchCriteria.ExactMatch));
            AddSearchCriteria(EnumsHelper.GetKeyValue(Enumerations.SearchCriteria.StartsWith), EnumsHelper.GetDescription(Enumerations.SearchCriteria.StartsWith));
            AddSearchCriteria(EnumsHelper.GetKeyValue(Enumerations.SearchCriteria.Contains), EnumsHelper.GetDescription(Enumerations.SearchCriteria.Contains));
        }


        /// <summary>
        /// The enum key value becomes the Identifier that GetSelectedearchCriteria later parses.
        /// The enum description is used as both the short and the long text.
        /// </summary>
        private void AddSearchCriteria(string id, string name)
        {
            // Items are added only if InitialiseSearchCriteria has already created the list.
            if(_searchCriteria != null)
            {
                SearchCriteria.Add(new Lookup()
                {
                    Description = name,
                    Identifier = id,
                    LongDescription = name,
                    LookupCode = "PartType"

                });
            }
        }


        /// <summary>
        /// Works like GetVesselClientOwner but looks up the technical office for this vessel. It
        /// keeps the first entry, or null on cancellation or an empty reply.
        /// </summary>
        private async Task GetVesselTechnicalOffice(CancellationToken token)
        {
            AddIsBusy();

            var request = new VesselTechnicalOfficeRequest()
            {
                vesselIds = new List<string>() { _vesselId }
            };

            List<VesselTechnicalOfficeResponse> response = null;

            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetVesselTechnicalOffice(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                _technicalOffice = response.FirstOrDefault();
            }
            else
            {
                _technicalOffice = null;
            }
        }

        /// <summary>
        /// Restores the initial part-type selection by clearing every wrapper and then selecting
        /// those that IsDefaultPartType accepts. It does nothing when no part types are loaded.
        /// </summary>
        private void SelectDefaultPartTypes()
        {
            if (_partTypes == null || !_partTypes.Any())
            {
                return;
            }

            _partTypes.ToList().ForEach(p => p.SetSelection(false));

            if (_partTypes.Any(p => p.Symptom != null && IsDefaultPartType(p.Symptom.AttributeId)))
            {
                _partTypes.Where(p => p.Symptom != null && IsDefaultPartType(p.Symptom.AttributeId)).ToList().ForEach(p => p.SetSelection(true));
            }
        }


        /// <summary>
        /// Accepts the key values of the Service, Spare and Consumable part types. A blank id is
        /// rejected before any comparison.
        /// </summary>
        private bool IsDefaultPartType(string attributeId)
        {
            return !string.IsNullOrWhiteSpace(attributeId) && (attributeId == EnumsHelper.GetKeyValue(Enumerations.PartType.Service) ||
                                                              attributeId == EnumsHelper.GetKeyValue(Enumerations.PartType.Spare) ||
                                                              attributeId == EnumsHelper.GetKeyValue(Enumerations.PartType.Consumable));
        }


        /// <summary>
        /// Recomputes the selected count on the collection each time a wrapper is toggled. For
        /// example, three of five selected gives SelectedItemCount 3.
        /// </summary>
        private void OnSelectedPartTypeChanged()
        {
            if (_partTypes != null)
            {
                _partTypes.SelectedItemCount = _partTypes.Count(s => s.IsSelected);
            }

            RaiseCommandChanges();
        }



        private void SelectDefaultPartSearchType()
        {
            // Sets the field directly and then raises the property change, so
            // OnSelectedSpareTypeChanged is not triggered.
            _selectedPartSearchType = _partSearchTypes != null && _partSearchTypes.Any() ? _partSearchTypes.FirstOrDefault() : null;
            RaisePropertyChanged(() => SelectedPartSearchType);
        }


        private void OnSelectedSpareTypeChanged()
        {
            RaiseCommandChanges();
        }


        private bool CanClearSearch()
        {
            return true;
        }


        /// <summary>
        /// Clears the text filters through their properties, so each real change re-evaluates the
        /// commands. Clearing the maker reference disables Search.
        /// </summary>
        private void ClearSearch()
        {
            MakerReferenceNumber = null;
            DrawingPosition = null;
            PartName = null;
            IsROBGreaterThanZero = true;
            SelectDefaultSearchCriteria();
            // Part types go back to the default selection rather than to none.
            SelectDefaultPartTypes();
        }

        private void OnMakerReferenceNumberChanged()
        {
            RaiseCommandChanges();
        }


        private void OnDrawingPositionChanged()
        {
            RaiseCommandChanges();
        }


        private void OnPartNameChanged()
        {
            RaiseCommandChanges();
        }


        private void OnIsROBGreaterThanZeroChanged()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Cleans up the owned collections and the selected scope item, drops the references, and
        /// calls the base cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (_partTypes != null)
            {
                _partTypes.Cleanup();
                _partTypes = null;
            }


            if (_partSearchTypes != null)
            {
                _partSearchTypes.Cleanup();
                _partSearchTypes = null;
            }

            if (_selectedPartSearchType != null)
            {
                _selectedPartSearchType.Cleanup();
                _selectedPartSearchType = null;
            }

            // The commands are only dropped here, so new instances would be created if the
            // properties were read after cleanup.
            _searchCommand = null;
            _technicalOffice = null;
            _clientOwner = null;

            base.Cleanup();
        }
        #endregion

    }

}
