/*
 * Loads and presents EU MRV performance details for one vessel and one report, for a chosen
 * performance point. RefreshDetails is the entry point. For the other-activities point it only
 * fetches the report comment. For every other point it resets the lists, loads emission factors
 * once, requests the performance detail and then rebuilds the emission-source rows. The response
 * fills the aggregated figures, the fuel-grade breakdown, the selected engines and the two graph
 * series. The detail and comment requests share the base class's current cancellation token, while
 * the emission-factor request has its own token source that only Cleanup cancels.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.SubViewModel
{
    /// <summary>
    /// Each refresh replaces the bound collections in place rather than building new view models,
    /// so bindings to EmissionSources, AggregatedDetails and BreakDownDetails stay attached across
    /// selections.
    /// </summary>
    public class EumrvDetailsViewModel : BaseViewModel
    {
        #region properties

        #region private properties

        /// <summary>
        /// Full attribute lookup handed in by the creator; SeperateAttributeTypes splits it into
        /// the two typed lists below.
        /// </summary>
        private List<EumrvAttributeLookup> _attributeLookup;
        /// <summary>
        /// Entries whose lookup code equals the description of EumrvAttributeEnum.Others;
        /// SetEmissionSources builds one emission-source row per entry.
        /// </summary>
        private List<EumrvAttributeLookup> _methodTypeList;
        private List<EumrvAttributeLookup> _emissionSourceTypeList;
        /// <summary>
        /// Null until InitialiseLists runs; an empty list means the factors have not been fetched
        /// yet, which is what RefreshAsync tests before calling GetEmissionFactors.
        /// </summary>
        private List<SeempAttributeLookupViewModel> _emissionFactors;
        /// <summary>
        /// Emission sources from the last response that had any; a response with none leaves the
        /// previous selection in place.
        /// </summary>
        private List<EmissionSources> _selectedEngines;
        /// <summary>
        /// Key string of the selected EUMRVPerformancePoints value from EnumsHelper.GetKeyValue,
        /// sent in the detail request and compared again when opening voyage details.
        /// </summary>
        private string _performancePoint;
        private string _vesselId;
        private string _evhId;
        /// <summary>
        /// Kept apart from the shared current token, so the cancel-and-recreate in GetEumrvDetails
        /// never aborts a factor fetch that is still running.
        /// </summary>
        private CancellationTokenSource _emissionFactorsTokenSource = new CancellationTokenSource();

        #endregion private properties

        #region public properties

        private List<LegendDetailViewModel> _graphLegends;
        /// <summary>
        /// Fixed two-entry legend set in the constructor; the graph values themselves come from
        /// FuelConsCollection and CoEmissionCollection.
        /// </summary>
        public List<LegendDetailViewModel> GraphLegends
        {
            get
            {
                return _graphLegends;
            }
            set
            {
                Set(() => GraphLegends, ref _graphLegends, value);
            }
        }

        private string _comments;
        public string Comments
        {
            get
            {
                return _comments;
            }
            set
            {
                Set(() => Comments, ref _comments, value);
            }
        }

        private List<EmissionSourceGenericColumn> _columnList;
        public List<EmissionSourceGenericColumn> ColumnList
        {
            get
            {
                return _columnList;
            }
            set
            {
                Set(() => ColumnList, ref _columnList, value);
            }
        }

        private List<ValueByVoyageIndex> _fuelConsCollection;
        /// <summary>
        /// One point per entry of the response's consumption-emission list, indexed from 1;
        /// replaced with an empty list at the start of every non-comment refresh.
        /// </summary>
        public List<ValueByVoyageIndex> FuelConsCollection
        {
            get
            {
                return _fuelConsCollection;
            }
            set
            {
                Set(() => FuelConsCollection, ref _fuelConsCollection, value);
            }
        }

        private List<ValueByVoyageIndex> _coEmissionCollection;
        public List<ValueByVoyageIndex> CoEmissionCollection
        {
            get
            {
                return _coEmissionCollection;
            }
            set
            {
                Set(() => CoEmissionCollection, ref _coEmissionCollection, value);
            }
        }

        private SpecialisedObservableCollection<EmissionSourceViewModel> _emissionSources;
        public SpecialisedObservableCollection<EmissionSourceViewModel> EmissionSources
        {
            get { return _emissionSources; }
            set { Set(() => EmissionSources, ref _emissionSources, value); }
        }

        private SpecialisedObservableCollection<EumrvVoyageAggregatedDetailViewModel> _aggregatedDetails;
        public SpecialisedObservableCollection<EumrvVoyageAggregatedDetailViewModel> AggregatedDetails
        {
            get { return _aggregatedDetails; }
            set { Set(() => AggregatedDetails, ref _aggregatedDetails, value); }
        }

        private SpecialisedObservableCollection<EmissionsBreakdownViewModel> _breakDownDetails;
        public SpecialisedObservableCollection<EmissionsBreakdownViewModel> BreakDownDetails
        {
            get { return _breakDownDetails; }
            set { Set(() => BreakDownDetails, ref _breakDownDetails, value); }
        }

        /// <summary>
        /// True only when the selected performance point is OtherActivities, and it also decides in
        /// RefreshDetails whether comments or the full details are loaded.
        /// </summary>
        private bool _isCommentsVisible;
        public bool IsCommentsVisible
        {
            get { return _isCommentsVisible; }
            set { Set(() => IsCommentsVisible, ref _isCommentsVisible, value); }
        }

        #endregion public properties

        #endregion properties

        #region command

        private RelayCommand _openCommentDialogCommand;
        /// <summary>
        /// Created lazily on first read and cached; Cleanup drops the cached instance.
        /// </summary>
        public RelayCommand OpenCommentDialogCommand
        {
            get
            {
                return _openCommentDialogCommand ?? (_openCommentDialogCommand = new RelayCommand(OpenCommentsDialog));
            }
        }

        private RelayCommand _openVoyageDetailsCommand;
        public RelayCommand OpenVoyageDetailsCommand
        {
            get
            {
                return _openVoyageDetailsCommand ?? (_openVoyageDetailsCommand = new RelayCommand(OpenVoyageDetailsDialog));
            }
        }
        #endregion command

        #region constructor

        /// <summary>
        /// The column list and attribute lookup are used as given, and Cleanup later cleans up and
        /// clears the column list, so the caller should not reuse it afterwards.
        /// </summary>
        public EumrvDetailsViewModel(INavigationContext context, List<EmissionSourceGenericColumn> columnList, List<EumrvAttributeLookup> attributeLookup)
            : base(context)
        {
            // The message payload is an evhId; the handler reloads comments for that id, so the
            // registration must be undone in Cleanup to stop delivery to a disposed instance.
            Messenger.Default.Register<string>(this, "RefreshEumrvComments", OnRefreshComments);

            ColumnList = columnList;
            _attributeLookup = attributeLookup;

            GraphLegends = new List<LegendDetailViewModel>()
            {
                new LegendDetailViewModel(){BrushName = "BrushDarkPurple", Title = "Fuel Consumptions (mt)"},
                new LegendDetailViewModel(){BrushName = "BrushTeal", Title = "CO2 Emissions (mt)"}
            };

            // The attribute split runs once here, so changing _attributeLookup later has no effect
            // on the method rows.
            OnInitialised();
        }

        /// <summary>
        /// Designer-only constructor: outside design mode nothing is initialised and every
        /// collection stays null.
        /// </summary>
        public EumrvDetailsViewModel()
        {
            if (IsInDesignMode)
            {
                var context = Common.Services.Default.NavigationContext.DesignContext();
                SetDummyData(context);
            }
        }

        #endregion constructor

        #region method

        private void OnInitialised()
        {
            SeperateAttributeTypes();
        }
        /// <summary>
        /// Fire-and-forget reload, with the result discarded; it runs on the shared current token,
        /// so a following GetEumrvDetails cancels it.
        /// </summary>
        private void OnRefreshComments(string evhId)
        {
            _ = GetComments(evhId, base.GetCurrentCancellationToken());
        }

        /// <summary>
        /// Comments is cleared before the call, so a failed, cancelled or blank fetch leaves the
        /// comment empty rather than showing the previous report's text.
        /// </summary>
        private async Task GetComments(string evhId, CancellationToken token)
        {
            AddIsBusy();

            Comments = null;
            string response = null;

            // Cancellation is swallowed, and response then stays null and is ignored below; the
            // finally block keeps the busy counter balanced in every case.
            try
            {
                response = await VMService.DataService.VesselEUMRVService.GetEUMRVReportComment(evhId, token);
            }
            catch (OperationCanceledException ex)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (!string.IsNullOrWhiteSpace(response))
            {
                Comments = response;
            }
        }

        /// <summary>
        /// Design-time sample rows for the aggregated and breakdown tables; the figures are display
        /// placeholders and are not derived from each other.
        /// </summary>
        private void SetDummyData(INavigationContext context)
        {
            var aggregatedDetails = new SpecialisedObservableCollection<EumrvVoyageAggregatedDetailViewModel>(NavigationContext);
            aggregatedDetails.Add(new EumrvVoyageAggregatedDetailViewModel(new EumrvVoyageAggregatedDetail()
            {
                AggregatedDetailPoint = "Number of Reports",
                AggregationValue = 10
            }, context));
            aggregatedDetails.Add(new EumrvVoyageAggregatedDetailViewModel(new EumrvVoyageAggregatedDetail()
            {
                AggregatedDetailPoint = "Total Distance Travelled (NM)",
                AggregationValue = 1.5m
            }, context));
            aggregatedDetails.Add(new EumrvVoyageAggregatedDetailViewModel(new EumrvVoyageAggregatedDetail()
            {
                AggregatedDetailPoint = "Total Time Spent At Sea (Hours)",
                AggregationValue = 1.5m
            }, context));
            aggregatedDetails.Add(new EumrvVoyageAggregatedDetailViewModel(new EumrvVoyageAggregatedDetail()
            {
                AggregatedDetailPoint = "Total Transport Work (MT-NM)",
                AggregationValue = 11m
            }, context));
            aggregatedDetails.Add(new EumrvVoyageAggregatedDetailViewModel(new EumrvVoyageAggregatedDetail()
            {
                AggregatedDetailPoint = "Fuel Consumption per Distance Travelled (kg/NM)",
                AggregationValue = 1.52m
            }, context));
            AggregatedDetails = aggregatedDetails;

            var breakDown = new SpecialisedObservableCollection<EmissionsBreakdownViewModel>();
            breakDown.Add(new EmissionsBreakdownViewModel(context)
            {
                FuelGrade = "HS HFO",
                EmissionFactor = 3.114m,
                CO2Emission = 2.1m,
                FuelConsumption = 1
            });

            breakDown.Add(new EmissionsBreakdownViewModel(context)
            {
                FuelGrade = "LS HFO",
                EmissionFactor = 1.114m,
                CO2Emission = 2.1m,
                FuelConsumption = 1.0m
            });
            breakDown.Add(new EmissionsBreakdownViewModel(context)
            {
                FuelGrade = "MDO",
                EmissionFactor = 2.114m,
                CO2Emission = 2.1m,
                FuelConsumption = 1.0m
            });
            breakDown.Add(new EmissionsBreakdownViewModel(context)
            {
                FuelGrade = "MGO",
                EmissionFactor = 4.514m,
                CO2Emission = 5.1m,
                FuelConsumption = 1.00m
            });
            breakDown.Add(new EmissionsBreakdownViewModel(context)
            {
                FuelGrade = "LNG",
                EmissionFactor = 7.54m,
                CO2Emission = 1.1m,
                FuelConsumption = 1.5m
            });
            BreakDownDetails = breakDown;
        }

        /// <summary>
        /// Order matters: lists must exist before the factors and details fill them, and the
        /// factors must be loaded before the response arrives because SetBreakdownDetails drops
        /// every breakdown entry when no factors are present.
        /// </summary>
        private async Task RefreshAsync()
        {
            InitialiseLists();

            // The non-null test passes because InitialiseLists has just created the list; only the
            // empty test decides whether a fetch is needed, so factors are requested once per
            // instance.
            if (_emissionFactors != null && !_emissionFactors.Any())
            {
                await GetEmissionFactors();
            }

            await GetEumrvDetails();

            // Runs even when the detail request was cancelled or returned nothing, and then
            // rebuilds the rows from whatever _selectedEngines last held.
            SetEmissionSources();
        }

        /// <summary>
        /// Collections are created only when missing, so existing bound instances survive; the two
        /// graph series are always reset so a response without graph data shows an empty graph.
        /// </summary>
        private void InitialiseLists()
        {
            if (AggregatedDetails == null)
            {
                AggregatedDetails = new SpecialisedObservableCollection<EumrvVoyageAggregatedDetailViewModel>(NavigationContext);
            }

            if (_emissionFactors == null)
            {
                _emissionFactors = new List<SeempAttributeLookupViewModel>();
            }

            if (BreakDownDetails == null)
            {
                BreakDownDetails = new SpecialisedObservableCollection<EmissionsBreakdownViewModel>(NavigationContext);
            }

            if (EmissionSources == null)
            {
                EmissionSources = new SpecialisedObservableCollection<EmissionSourceViewModel>(NavigationContext);
            }

            CoEmissionCollection = new List<ValueByVoyageIndex>();
            FuelConsCollection = new List<ValueByVoyageIndex>();
        }

        /// <summary>
        /// Joins each breakdown detail to its emission factor by SalId to obtain the factor value
        /// and the fuel-grade description; details with no matching factor are dropped. Example:
        /// with factors for SalId 1 and 2, details for SalId 1, 2 and 3 give two rows.
        /// </summary>
        private void SetBreakdownDetails(List<EumrvEmissionBreakdownDetail> emissionDetails)
        {
            // Without factors the old rows are kept untouched rather than cleared.
            if (_emissionFactors == null || !_emissionFactors.Any())
            {
                return;
            }

            // CleanupItems runs before Clear, while the old items are still in the collection;
            // BreakDownDetails below is the same instance as the field.
            if (_breakDownDetails != null)
            {
                _breakDownDetails.CleanupItems();
                _breakDownDetails.Clear();
            }

            foreach (var emissionDetail in emissionDetails)
            {
                var emissionFactor = _emissionFactors.FirstOrDefault((factor) => factor.SalId == emissionDetail.SalId);

                if (emissionFactor != null)
                {
                    BreakDownDetails.Add(new EmissionsBreakdownViewModel(NavigationContext)
                    {
                        CO2Emission = emissionDetail.CO2Emission,
                        EmissionFactor = emissionFactor.SalFactor,
                        FuelConsumption = emissionDetail.FuelConsumption,
                        FuelGrade = emissionFactor.SalDescription
                    });
                }
            }
        }

        /// <summary>
        /// Sends the stored vessel, report and performance point and applies the response; a
        /// cancelled request leaves response null, so a superseded selection changes nothing on
        /// screen.
        /// </summary>
        private async Task GetEumrvDetails()
        {
            AddIsBusy();

            // Each call cancels the previous request that used the shared token, so a fast change
            // of selection doesn't let an older response overwrite a newer one. This also cancels
            // a comment fetch still running on that token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            EumrvPerformanceDetailResponse response = null;

            EumrvPerformanceDetailRequest request = new EumrvPerformanceDetailRequest()
            {
                VesselId = _vesselId,
                EvhId = _evhId,
                PerformancePoint = _performancePoint
            };

            try
            {
                response = await VMService.DataService.VesselEUMRVService.GetEUMRVPerformanceDetail(request, token);
            }
            catch (OperationCanceledException ex)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Graph series are replaced only when the response carries consumption-emission
            // entries; otherwise they stay as the empty lists set by InitialiseLists.
            if (response != null)
            {
                UpdateEuMrvDetails(response);

                //Graph
                if (response.consumptionEmissionDetail != null && response.consumptionEmissionDetail.Any())
                {
                    InitGraphDetails(response.consumptionEmissionDetail);
                }
            }
        }

        /// <summary>
        /// The captured counter numbers the points 1..n in list order; ToList forces the projection
        /// at once, so count is read back correctly and can be reset for the second series.
        /// Example: three entries with CO2 values 5, null and 2 give points (1,5), (2,0) and (3,2).
        /// </summary>
        private void InitGraphDetails(List<EumrvConsumptionEmissionDetail> graphDetails)
        {
            if (graphDetails.Any())
            {
                int count = 0;

                CoEmissionCollection = graphDetails.Select(obj => new ValueByVoyageIndex
                {
                    VoyageIndex = ++count,
                    Value = (double)obj.CO2Emission.GetValueOrDefault()
                }).ToList();

                // Without this reset the fuel series would continue from n+1 instead of starting
                // at 1 again.
                count = 0;
                FuelConsCollection = graphDetails.Select(obj => new ValueByVoyageIndex
                {
                    VoyageIndex = ++count,
                    Value = (double)obj.FuelConsumption.GetValueOrDefault()
                }).ToList();
            }
        }

        /// <summary>
        /// Each part of the response is applied only when it is present and non-empty; a missing
        /// part leaves the previously shown data in place.
        /// </summary>
        private void UpdateEuMrvDetails(EumrvPerformanceDetailResponse response)
        {
            if (response.VoyageAggregatedDetail != null && response.VoyageAggregatedDetail.Any())
            {
                if (_aggregatedDetails != null)
                {
                    _aggregatedDetails.CleanupItems();
                    _aggregatedDetails.Clear();
                }

                // Rows are sorted by SortOrder before wrapping, so the server's list order does
                // not affect the table. AggregatedDetails is non-null here because InitialiseLists
                // ran first.
                AggregatedDetails.AddRange(response.VoyageAggregatedDetail.OrderBy(x => x.SortOrder).Select((EumrvVoyageAggregatedDetail detail) => new EumrvVoyageAggregatedDetailViewModel(detail, NavigationContext)));
            }

            if (response.EmissionBreakdownDetail != null && response.EmissionBreakdownDetail.Any())
            {
                SetBreakdownDetails(response.EmissionBreakdownDetail);
            }

            if (response.EmissionSource != null && response.EmissionSource.Any())
            {
                _selectedEngines = response.EmissionSource;
            }
        }

        /// <summary>
        /// Selection compares each entry's lookup code with the description text of the enum value,
        /// so the descriptions must match the server codes exactly. Entries matching neither value
        /// are ignored.
        /// </summary>
        private void SeperateAttributeTypes()
        {
            if (_attributeLookup != null && _attributeLookup.Any())
            {
                _methodTypeList = _attributeLookup.Where((attribute) => attribute.EalLookupCode == EnumsHelper.GetDescription(EumrvAttributeEnum.Others)).Select((attribute) => attribute).ToList();
                _emissionSourceTypeList = _attributeLookup.Where((attribute) => attribute.EalLookupCode == EnumsHelper.GetDescription(EumrvAttributeEnum.EmissionSource)).Select((attribute) => attribute).ToList();
            }
        }

        /// <summary>
        /// Rebuilds the rows from scratch on every refresh: one row per method type. Example: with
        /// selected engines (m1,s1), (m1,s2) and (m2,s3), the row for m1 receives [s1, s2] and a
        /// method with no match gets no SetEngines call.
        /// </summary>
        private void SetEmissionSources()
        {
            if (_emissionSources != null)
            {
                _emissionSources.CleanupItems();
                _emissionSources.Clear();
            }

            // _methodTypeList is assigned only when a non-empty attribute lookup was supplied to
            // the constructor.
            foreach (var method in _methodTypeList)
            {
                var emission = new EmissionSourceViewModel(NavigationContext, ColumnList)
                {
                    MethodId = method.EalId,
                    Method = method.EALName,

                };

                if (_selectedEngines != null && _selectedEngines.Any(x => x.MethodId == method.EalId))
                {
                    emission.SetEngines(_selectedEngines.Where(x => x.MethodId == method.EalId).Select(source => source.EmissionSourceId).ToList());
                }

                EmissionSources.Add(emission);
            }
        }

        /// <summary>
        /// Requests only the EMISSIONFACTOR lookup code and wraps each result in a view model owned
        /// by this instance, which Cleanup releases.
        /// </summary>
        private async Task GetEmissionFactors()
        {
            AddIsBusy();

            var token = _emissionFactorsTokenSource.Token;

            List<SeempAttributeLookup> emissionFactors = null;

            List<SeempAttrbuteLookupCode> lookupCodes = new List<SeempAttrbuteLookupCode>
            {
                // Emission Factor
                SeempAttrbuteLookupCode.EMISSIONFACTOR
            };

            try
            {
                emissionFactors = await VMService.DataService.VesselSEEMPService.GetSeempAttributeLookup(lookupCodes, token);
            }
            catch (OperationCanceledException ex)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The list is rechecked after the await: if an overlapping refresh already filled it,
            // or Cleanup nulled it meanwhile, the results are discarded instead of being added
            // twice or added to a released list.
            if (emissionFactors != null && emissionFactors.Any() && _emissionFactors != null && !_emissionFactors.Any())
            {
                emissionFactors.ForEach(emissionFactor => _emissionFactors.Add(new SeempAttributeLookupViewModel(emissionFactor, NavigationContext)));
            }
        }

        /// <summary>
        /// Stores the selection first, because both loading paths and both dialogs read these
        /// fields; the chosen path is started and not awaited.
        /// </summary>
        public void RefreshDetails(EUMRVPerformancePoints selectedPerformnace, string vesselId, string evhId)
        {
            _vesselId = vesselId;
            _evhId = evhId;
            _performancePoint = EnumsHelper.GetKeyValue(selectedPerformnace);

            // OtherActivities shows only the comment; the detail tables are not refreshed for it
            // and keep their earlier contents.
            IsCommentsVisible = selectedPerformnace == EUMRVPerformancePoints.OtherActivities;

            if (IsCommentsVisible)
            {
                _ = GetComments(_evhId, base.GetCurrentCancellationToken());
            }
            else
                _ = RefreshAsync();
        }

        /// <summary>
        /// Passes only the report id; edited comments reach this view model again through the
        /// RefreshEumrvComments message registered in the constructor.
        /// </summary>
        private void OpenCommentsDialog()
        {
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToEumrvEditCommentsNavigationView(NavigationContext, new Common.ModuleNavigation.EnvironmentalManagement.EumrvNavParameter()
            {
                EvhId = _evhId
            });
        }

        /// <summary>
        /// IsAnchorage is derived by comparing the stored key with the key of
        /// EUMRVPerformancePoints.Anchorage, so it is true only when that point was the last one
        /// passed to RefreshDetails.
        /// </summary>
        private void OpenVoyageDetailsDialog()
        {
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToVoyageDetailsNavigationView(NavigationContext, new Common.ModuleNavigation.EnvironmentalManagement.EumrvNavParameter()
            {
                VesselId = _vesselId,
                EvhId = _evhId,
                IsAnchorage = _performancePoint == EnumsHelper.GetKeyValue(EUMRVPerformancePoints.Anchorage),
                PerformancePoint = _performancePoint
            });
        }

        /// <summary>
        /// Releases everything this instance owns, including the column list given to the
        /// constructor; after this call the instance must not be refreshed again.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<string>(this, "RefreshEumrvComments", OnRefreshComments);
            // Stops an in-flight factor fetch; its result is then dropped by the null check in
            // GetEmissionFactors.
            _emissionFactorsTokenSource.Cancel();

            if (_columnList != null)
            {
                if (_columnList.Any())
                {
                    _columnList.ForEach(column => column.Cleanup());
                }
                _columnList.Clear();
                _columnList = null;
            }

            if (_emissionSources != null)
            {
                _emissionSources.Cleanup();
                _emissionSources = null;
            }

            if (_attributeLookup != null)
            {
                _attributeLookup.Clear();
                _attributeLookup = null;
            }

            if (_emissionSourceTypeList != null)
            {
                _emissionSourceTypeList.Clear();
                _emissionSourceTypeList = null;
            }

            if (_methodTypeList != null)
            {
                _methodTypeList.Clear();
                _methodTypeList = null;
            }

            if (_emissionFactors != null)
            {
                if (_emissionFactors.Any())
                {
                    _emissionFactors.ForEach(factor => factor.Cleanup());
                }
                _emissionFactors.Clear();
                _emissionFactors = null;
            }

            if (_emissionSources != null)
            {
                _emissionSources.Cleanup();
                _emissionSources = null;
            }

            if (_aggregatedDetails != null)
            {
                _aggregatedDetails.Cleanup();
                _aggregatedDetails = null;
            }

            if (_breakDownDetails != null)
            {
                _breakDownDetails.Cleanup();
                _breakDownDetails = null;
            }

            // Legends are cleaned individually before the list is cleared and dropped.
            if (GraphLegends != null)
            {
                if (GraphLegends.Any())
                {
                    GraphLegends.ForEach(factor => factor.Cleanup());
                }
                GraphLegends.Clear();
                GraphLegends = null;
            }

            // Dropping the cached commands lets the getters build fresh instances if they are read
            // again.
            _openCommentDialogCommand = null;
            _openVoyageDetailsCommand = null;
            base.Cleanup();
        }
        #endregion method
    }
}
