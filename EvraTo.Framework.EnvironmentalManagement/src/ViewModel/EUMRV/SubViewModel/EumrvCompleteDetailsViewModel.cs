/*
 * Holds a view model that shows EU MRV details for one vessel at a chosen performance point (30%
 * or 75%), with one grid column per emission source. The constructor starts OnInitialised without
 * awaiting it. That method loads the attribute lookups, keeps the emission-source entries, turns
 * each one into a column, and then builds the child EumrvDetailsViewModel. Refresh can be called
 * before that child exists. In that case it sets _shouldRefreshEuMrvDetails, and OnInitialised
 * runs the deferred RefreshDetails once the child is ready.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Input;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.SubViewModel;
using Telerik.Windows.Documents.Spreadsheet.Model;
using System.Windows;
using Telerik.Windows.Documents.Spreadsheet.Utilities;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.SubViewModel
{
    public class EumrvCompleteDetailsViewModel : BaseViewModel
    {
        #region Data members
        /// <summary>
        /// Set from the search response passed to Refresh, and cleared at the start of every
        /// Refresh, so a parameter of another type leaves both ids null.
        /// </summary>
        private string _vesselId;
        private string _evhId;
        /// <summary>
        /// Holds the full lookup result for both requested kinds. It is passed whole to
        /// EumrvDetailsViewModel, and it stays null if the load is cancelled.
        /// </summary>
        private List<EumrvAttributeLookup> _attributeTypeList;
        private List<EumrvAttributeLookup> _emissionSourceTypeList; 
        private SpecialisedObservableCollection<EUMRVPerformancePoints> _performanceDetails;
        private EUMRVPerformancePoints _selectedPerformance;
        private EumrvDetailsViewModel _eumrvDetails;
        private List<EmissionSourceGenericColumn> _columnList;
        #endregion

        #region Properties

        public SpecialisedObservableCollection<EUMRVPerformancePoints> PerformanceDetails
        {
            get { return _performanceDetails; }
            set { Set(() => PerformanceDetails, ref _performanceDetails, value); }
        }

        public EUMRVPerformancePoints SelectedPerformance
        {
            get { return _selectedPerformance; }

            set
            {
                if (Set(() => SelectedPerformance, ref _selectedPerformance, value))
                {
                    OnSelectedPerformanceChanged();
                }
            }
        }

        public EumrvDetailsViewModel EumrvDetails
        {
            get { return _eumrvDetails; }
            set { Set(() => EumrvDetails, ref _eumrvDetails, value); }
        }

        public List<EmissionSourceGenericColumn> ColumnList
        {
            get { return _columnList; }
            set { Set(() => ColumnList, ref _columnList, value); }
        }
        #endregion

        /// <summary>
        /// Set when a refresh was asked for but could not run yet, either because the child view
        /// model was not built or because the ids were missing.
        /// </summary>
        private bool _shouldRefreshEuMrvDetails = false;


        #region Life cycle of management

        /// <summary>
        /// Initializes a new instance of the <see cref="EumrvCompleteDetailsViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public EumrvCompleteDetailsViewModel(INavigationContext context) : base(context)
        {
            // OnInitialised runs synchronously up to its first awaited service call, so
            // PerformanceDetails and ColumnList already exist when the constructor returns.
            Task _ = OnInitialised();
        }

        public EumrvCompleteDetailsViewModel():base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                CreatePerformanceDetailsList();
                SelectedPerformance = EUMRVPerformancePoints.THIRTY_PERCENT_PERFORMANCE_DETAILS;
            }
        }

        public void Refresh(object parameter)
        {
            ResetParameters();
            SetParameters(parameter);

            // Moving to any other point and back to the first raises the setter's change handler.
            // If the first point is already selected, the setter sees no change, so the else-if
            // branch calls RefreshDetails directly.
            if (_selectedPerformance != EUMRVPerformancePoints.THIRTY_PERCENT_PERFORMANCE_DETAILS)
            {
                SelectedPerformance = PerformanceDetails.FirstOrDefault();

                // The change handler skips while EumrvDetails is not built; OnInitialised then refreshes.
                if (EumrvDetails == null)
                {
                    _shouldRefreshEuMrvDetails = true;
                }
            }
            else if (EumrvDetails != null && !string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_evhId))
            {
                EumrvDetails.RefreshDetails(_selectedPerformance, _vesselId, _evhId);
            }
            else
            {
                // Handles two cases: the child is not built yet, or an id is blank. The pending
                // refresh then runs at the end of OnInitialised.
                _shouldRefreshEuMrvDetails = true;
            }        
        }

        private void SetParameters(object parameter)
        {
            // Any other parameter type, including null, leaves both ids null after
            // ResetParameters.
            if (parameter is EumrvDetailSearchResponseViewModel)
            {
                EumrvDetailSearchResponseViewModel response = parameter as EumrvDetailSearchResponseViewModel;
                _vesselId = response.VesselId;
                _evhId = response.EvhId;
            }
        }

        private void ResetParameters()
        {
            _vesselId = null;
            _evhId = null;
        }

        private async Task OnInitialised()
        {
            // Must be created before SetColumnList, which adds nothing while ColumnList is null.
            ColumnList = new List<EmissionSourceGenericColumn>();

            CreatePerformanceDetailsList();
            await GetAttributeTypes();
            SeperateAttributeTypes();
            SetColumnList();

            // ColumnList is passed by reference, so the child sees the same list instance that
            // Cleanup later clears.
            EumrvDetails = new EumrvDetailsViewModel(NavigationContext, ColumnList, _attributeTypeList);

            if (_selectedPerformance != PerformanceDetails.FirstOrDefault())
            {
                // Writes the field rather than the property, so OnSelectedPerformanceChanged does
                // not fire here. Any refresh is done only by the flagged branch below.
                _selectedPerformance = PerformanceDetails.FirstOrDefault();
            }

            if (_shouldRefreshEuMrvDetails && _eumrvDetails != null)
            {
                EumrvDetails.RefreshDetails(_selectedPerformance, _vesselId, _evhId);
                _shouldRefreshEuMrvDetails = false; // Reset flag after refreshing
            }
        }

        #endregion

        #region Command

        /// <summary>
        /// Does nothing until OnInitialised has built EumrvDetails. Refresh covers that gap with
        /// _shouldRefreshEuMrvDetails.
        /// </summary>
        private void OnSelectedPerformanceChanged()
        {
            if ((EumrvDetails != null))
            {
                EumrvDetails.RefreshDetails(SelectedPerformance, _vesselId, _evhId);
            }                
        }

        #endregion

        #region Database query

        private async Task GetAttributeTypes()
        {
            AddIsBusy();
            // Releases the token from any earlier load before creating a new one for this request.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            List<EumrvAttributeEnum> methodTypes = new List<EumrvAttributeEnum>();
            methodTypes.Add(EumrvAttributeEnum.EMISSION_SOURCE);
            methodTypes.Add(EumrvAttributeEnum.GET_ATTRIBUTE_TYPES);

            try
            {
                // One call fetches both lookup kinds. Rows are later told apart by their
                // EalLookupCode.
                _attributeTypeList =
                    await VMService.DataService.VesselEUMRVService.GetEUMRVAttributeLookup(methodTypes, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        #endregion

        #region Common method

        private void SeperateAttributeTypes()
        {
            // When the lookup is null or empty, _emissionSourceTypeList keeps its earlier value
            // (null on first load), and SetColumnList then adds no columns.
            if (_attributeTypeList != null && _attributeTypeList.Any())
            {
                // Keeps only the rows whose code equals the description string of EMISSION_SOURCE.
                // For example, three emission-source rows among ten lookup rows give three
                // columns.
                _emissionSourceTypeList = _attributeTypeList.Where(attribute => attribute.EalLookupCode == EumrvAttributeEnum.EMISSION_SOURCE.GetDescription())
                                                 .Select(attribute => attribute)
                                                 .ToList();
            }
        }

        private void CreatePerformanceDetailsList()
        {
            List<EUMRVPerformancePoints> performancePointsList = new List<EUMRVPerformancePoints>{
                                                                    EUMRVPerformancePoints.THIRTY_PERCENT_PERFORMANCE_DETAILS,
                                                                    EUMRVPerformancePoints.SEVENTY_FIVE_PERCENT_PERFORMANCE_DETAILS
                                                                    };

            // Reuses an existing collection so bindings keep the same instance. Its old items are
            // cleaned up and cleared before the two points are added again.
            if (PerformanceDetails == null)
            {
                PerformanceDetails = new SpecialisedObservableCollection<EUMRVPerformancePoints>(NavigationContext);
            }

            PerformanceDetails.CleanupItems();
            PerformanceDetails.Clear();
            PerformanceDetails.AddRange(performancePointsList);
        }

        private void SetColumnList()
        {
            if (_emissionSourceTypeList != null && ColumnList != null)
            {
                foreach (EumrvAttributeLookup emissionSourceType in _emissionSourceTypeList)
                {
                    // Each column takes its header from EALName and ties to its source through
                    // EngineId = EalId, with a fixed width of 100 and wrapped header text.
                    EmissionSourceGenericColumn column = new EmissionSourceGenericColumn(NavigationContext)
                    {
                        Header = emissionSourceType.EALName,
                        ContentTemplate = "EuMrvDetailsEmissionCellTemplate",
                        CellStyle = "GridViewCellZeroPaddingStyle",

                        HeaderTextWrapping = System.Windows.TextWrapping.Wrap,
                        Width = 100,

                        EngineId = emissionSourceType.EalId,
                    };

                    ColumnList.Add(column);
                }
            }
        }
		#endregion
		/// <summary>
		/// Releases the child view model, the performance collection and every column, in that
		/// order, then calls the base cleanup. Each field is set to null so nothing is released
		/// twice.
		/// </summary>
		public override void Cleanup()
        {
            if (_eumrvDetails != null)
            {
                _eumrvDetails.Cleanup();
                _eumrvDetails = null;
            }

            if (_performanceDetails != null)
            {
                _performanceDetails.Cleanup();
                _performanceDetails = null;
            }

            if (_columnList != null)
            {
                if (_columnList.Any())
                {
                    _columnList.ForEach(column => column.Cleanup());
                }

                _columnList.Clear();
                _columnList = null;
            }

            base.Cleanup();
        }
    }
}
