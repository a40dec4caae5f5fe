/*
 * Prepares a SEEMP sub-view that charts sludge and fuel consumption per voyage and lists the
 * target comment items for one vessel. The constructor copies state from the navigation parameter.
 * InitGraphDetails then turns the voyage summaries into three per-voyage series for steaming legs.
 * InitTargetList builds the target items and fills their computed values from those series, so the
 * two must run in that order. When the view is editable, changes on the parameter detail and on
 * each target item are forwarded to the owner's callback, and Cleanup detaches those handlers and
 * empties every list.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.SubViews
{
    public class FuelConsumptionTargetViewModel : BaseViewModel
    {
        /// <summary>
        /// Owner callback for changes in the view. It is stored only when CanEditView is true, so
        /// in read-only mode RaiseExtenalCommand does nothing.
        /// </summary>
        private Action _raiseExternalCommand;

        #region Backings fields
        /// <summary>
        /// When this flag is set and _comments is not blank, _comments is written as the default
        /// comment into every target item built in InitTargetList.
        /// </summary>
        private bool _hasComments;
        private string _comments;

        private bool _canEditView;
        private SeempVesselMasterCommentViewModel _parameterDetail;
        private List<SeempVesselMasterCommentViewModel> _targetList;
        private bool _isEditable;
        private bool _isApproveVisible;
        private bool _isApproveEditable;
        private List<ValueByVoyageIndex> _sludgeExcessCollection;
        private List<ValueByVoyageIndex> _sludgeGeneratedCollection;
        private List<ValueByVoyageIndex> _totalConsumptionCollection;
        private List<LegendDetailViewModel> _fuelSludgeLegends;
        private bool _hasVoyageDetails;

       
        #endregion

        #region Properties
        /// <summary>
        /// Holds the unfiltered voyage summaries from the parameter. InitTargetList averages over
        /// all of them, unlike the chart series, which keep steaming entries only.
        /// </summary>
        public List<VoyageSummarySeemp> _graphDetails { get; set; }
        public bool CanEditView
        {
            get { return _canEditView; }
            set { Set(() => CanEditView, ref _canEditView, value); }
        }

        public SeempVesselMasterCommentViewModel ParameterDetail
        {
            get { return _parameterDetail; }
            set { Set(() => ParameterDetail, ref _parameterDetail, value); }
        }

        public List<SeempVesselMasterCommentViewModel> TargetList
        {
            get { return _targetList; }
            set { Set(() => TargetList, ref _targetList, value); }
        }

        public bool IsEditable
        {
            get { return _isEditable; }
            set { Set(() => IsEditable, ref _isEditable, value); }
        }

        public bool IsApproveVisible
        {
            get { return _isApproveVisible; }
            set { Set(() => IsApproveVisible, ref _isApproveVisible, value); }
        }

        public bool IsApproveEditable
        {
            get { return _isApproveEditable; }
            set { Set(() => IsApproveEditable, ref _isApproveEditable, value); }
        }

        public List<ValueByVoyageIndex> SludgeExcessCollection
        {
            get { return _sludgeExcessCollection; }
            set { Set(() => SludgeExcessCollection, ref _sludgeExcessCollection, value); }
        }

        public List<ValueByVoyageIndex> SludgeGeneratedCollection
        {
            get { return _sludgeGeneratedCollection; }
            set { Set(() => SludgeGeneratedCollection, ref _sludgeGeneratedCollection, value); }
        }

        public List<ValueByVoyageIndex> TotalConsumptionCollection
        {
            get { return _totalConsumptionCollection; }
            set { Set(() => TotalConsumptionCollection, ref _totalConsumptionCollection, value); }
        }

        public List<LegendDetailViewModel> FuelSludgeLegends { get { return _fuelSludgeLegends; } set { Set(() => FuelSludgeLegends, ref _fuelSludgeLegends, value); } }
        public bool HasVoyageDetails { get { return _hasVoyageDetails; } set { Set(() => HasVoyageDetails, ref _hasVoyageDetails, value); } }
        #endregion

        /// <summary>
        /// Edit rules: a non-editable view locks both modes. Otherwise a Verified status enables
        /// only approval, and any other status enables only ordinary editing. With a null param
        /// nothing is initialized and every list stays null.
        /// </summary>
        public FuelConsumptionTargetViewModel(INavigationContext context, SeempNavParameter param, Action RaiseExternalCommandChange = null) : base(context)
        {
            if (param != null)
            {
                CanEditView = param.CanEditView;
                ParameterDetail = param.SharedObj as SeempVesselMasterCommentViewModel;
                IsApproveVisible = (param.Status == SeempStatus.Verified);
                _graphDetails = param.GraphDetails;
                HasVoyageDetails = param.HasVoyageData;
                _hasComments = param.HasComments;
                _comments = param.Comments;
                if (!param.CanEditView)
                {
                    IsApproveEditable = false;
                    IsEditable = false;
                }
                else
                {
                    _raiseExternalCommand = RaiseExternalCommandChange;
                    IsApproveEditable = IsApproveVisible;
                    IsEditable = !IsApproveVisible;
                }

                // Must run before InitTargetList, which reads TotalConsumptionCollection and
                // SludgeExcessCollection to build its totals.
                InitGraphDetails(param.GraphDetails);
                InitTargetList();
            }
        }

        /// <summary>
        /// Design-time constructor built on a design navigation context. No parameter is read, so
        /// the series and TargetList stay null while IsEditable is true.
        /// </summary>
        public FuelConsumptionTargetViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            GetTargetList();
            IsEditable = true;
        }
        private void InitGraphDetails(List<VoyageSummarySeemp> graphDetails)
        {
            if (graphDetails != null && graphDetails.Any())
            {
                int _counter = 0;
                // Numbers every summary from 1 before filtering, so the index is the position in
                // the full list. For [Steaming, Port, Steaming] the kept points get VoyageIndex 1
                // and 3. ToList makes the counter run exactly once.
                var graphList = graphDetails.Select((obj) => new { VoyageIndex = ++_counter, Data = obj }).ToList();
                // Keeps only summaries whose PlaId equals the Steaming activity key.
                graphList = graphList.Where(obj => object.Equals(obj.Data.PlaId, PositionActivityType.Steaming.GetKeyValue())).ToList();
                this.SludgeExcessCollection = graphList.Select(obj => new ValueByVoyageIndex()
                {
                    VoyageIndex = obj.VoyageIndex,
                    Value = obj.Data.SvsDerSludge.GetValueOrDefault()
                }).ToList();

                this.SludgeGeneratedCollection = graphList.Select(obj => new ValueByVoyageIndex()
                {
                    VoyageIndex = obj.VoyageIndex,
                    Value = obj.Data.SvsSludge.GetValueOrDefault()
                }).ToList();

                this.TotalConsumptionCollection = graphList.Select(obj => new ValueByVoyageIndex()
                {
                    VoyageIndex = obj.VoyageIndex,
                    Value = GetTotalConsumption(obj.Data)
                }).ToList();
                // Set true even if the filter removed every entry, in which case the three series
                // are empty lists rather than null.
                HasVoyageDetails = true;
            }
            else
            {
                HasVoyageDetails = false;
            }
            // Built whether or not voyage data exists, so the legend always has its three entries.
            this.FuelSludgeLegends = new List<LegendDetailViewModel>()
            {
                new LegendDetailViewModel()
                {
                    BrushName = "BrushOchre",
                    Title = "Expected Sludge Generated"
                },
                new LegendDetailViewModel()
                {
                    BrushName = "BrushTeal",
                    Title = "Sludge Generated (mt)"
                },
                new LegendDetailViewModel()
                {
                    BrushName = "BrushDarkPurple",
                    Title = "Total Consumption"
                }
            };
        }


        /// <summary>
        /// Adds the five fuel consumptions, treating a missing value as 0; a null summary gives 0.
        /// Example: HFO 10, MGO 2.5 and the rest null gives 12.5.
        /// </summary>
        private double GetTotalConsumption(VoyageSummarySeemp voyageSummarySeemp)
        {
            double val = 0;
            if (voyageSummarySeemp != null)
            {
                val = voyageSummarySeemp.SvdHFOConsumption.GetValueOrDefault() + voyageSummarySeemp.SvdLFOConsumption.GetValueOrDefault() + voyageSummarySeemp.SvdLNGConsumption.GetValueOrDefault() + voyageSummarySeemp.SvdMDOConsumption.GetValueOrDefault() + voyageSummarySeemp.SvdMGOConsumption.GetValueOrDefault();
            }
            return val;
        }

        private void GetTargetList()
        {
        }

        private void InitTargetList()
        {
            TargetList = new List<SeempVesselMasterCommentViewModel>();
            // Items come only from SubCategoryComment. Without any, TargetList stays an empty,
            // non-null list.
            if (ParameterDetail != null && ParameterDetail.Entity.SubCategoryComment != null && ParameterDetail.Entity.SubCategoryComment.Any())
            {
                foreach (var vesselCommentReport in ParameterDetail.Entity.SubCategoryComment)
                {
                    SeempVesselMasterCommentViewModel data = new SeempVesselMasterCommentViewModel(vesselCommentReport, NavigationContext, false);

                    if (_hasComments && !string.IsNullOrWhiteSpace(_comments))
                    {
                        data.SetDefaultComment(_comments);
                        // Each item that receives a default comment also calls AddIsDirty on this
                        // view model and notifies the owner, so this happens once per item.
                        this.AddIsDirty();
                        RaiseExtenalCommand();
                    }
                    TargetList.Add(data);
                }

                if (TargetList != null && TargetList.Any())
                {
                    foreach (var model in TargetList)
                    {
                        // Averages SvsDerMesfoc over all stored summaries, including non-steaming
                        // ones.
                        if (model.ScaId == SeempSubCategory.CurrentPerformance.GetKeyValue() && _graphDetails != null && _graphDetails.Any())
                        {
                            model.MeasuredValue = this._graphDetails.ToList().Select(x => x.SvsDerMesfoc).ToList().Average();
                        }
                        // Items with this sub-category id receive the consumption total, the
                        // sludge total and the expected-sludge text.
                        if (model.ScaId == "GLAS00000048" && _graphDetails != null && _graphDetails.Any())
                        {
                            double result;
                            // Sums the steaming-only series. An empty or null series gives null,
                            // which leaves TotalConsumptionValue null.
                            var totalConsumption = this.TotalConsumptionCollection == null || !this.TotalConsumptionCollection.Any() ? (double?)null : this.TotalConsumptionCollection.ToList().Select(x => x.Value).Sum();
                            model.TotalConsumptionValue = totalConsumption == null ? null : Math.Round(totalConsumption.Value, 2) + " mt";
                            // This is a sum of SvsDerSludge over steaming entries, formatted like
                            // the consumption total.
                            var sludgeExcessAvg = this.SludgeExcessCollection == null || !this.SludgeExcessCollection.Any() ? (double?)null : this.SludgeExcessCollection.ToList().Select(x => x.Value).Sum();
                            model.TotalSludgeValue = sludgeExcessAvg == null ? null : Math.Round(sludgeExcessAvg.Value, 2) + " mt";
                            // TargetValue is read as a percentage; a null or non-numeric value
                            // counts as 0.
                            var expectedSludge = double.TryParse(model.TargetValue, out result) ? double.Parse(model.TargetValue) : 0;
                            // Two percent of the rounded total. Example: a total of 150.456 rounds
                            // to 150.46, and 150.46 × 0.02 = 3.0092, shown as "3.01" plus the
                            // unit.
                            var generatedSludge = totalConsumption == null ? (double?)null : Math.Round(totalConsumption.Value, 2) * 0.02;
                            model.ExpectedSludgeValue = generatedSludge == null ? "" : Math.Round(generatedSludge.Value, 2) + " " + model.Unit;
                            if (expectedSludge != null && generatedSludge != null)
                            {
                                // Raises the expected sludge by the target percentage. With 3.0092
                                // and a TargetValue of "10": 3.0092 + 0.30092 = 3.31012, shown as
                                // "3.31" plus the unit.
                                var targetValue = generatedSludge + ((generatedSludge * expectedSludge) / 100);
                                model.TargetValueWithUnit = targetValue == null ? "" : Math.Round(targetValue.Value, 2) + " " + model.Unit;
                            }
                        }
                    }

                }
            }
            // Clears RollingAverage on every item. On an empty list this does nothing.
            TargetList.ForEach((x) => x.RollingAverage = null);
            if (this.CanEditView)
            {
                // When CanEditView is true, ParameterDetail is dereferenced here, so the
                // parameter's SharedObj must be a SeempVesselMasterCommentViewModel. Dirty
                // tracking starts after all computed values are set, so the setup above is not
                // counted as a user change.
                ParameterDetail.SetStartMarkDirty();
                this.ParameterDetail.PropertyChanged += RaiseExternalChanges;
                TargetList.ForEach(x => x.SetStartMarkDirty());
                // Any property change on any item is forwarded to the owner through
                // RaiseExternalChanges.
                TargetList.ForEach(x => x.PropertyChanged += RaiseExternalChanges);
            }
        }

        /// <summary>
        /// Ignores the sender and the property name; every change triggers the same callback.
        /// </summary>
        private void RaiseExternalChanges(object sender, PropertyChangedEventArgs e)
        {
            RaiseExtenalCommand();
        }

        private void RaiseExtenalCommand()
        {
            if (_raiseExternalCommand != null)
            {
                _raiseExternalCommand();
            }
        }
        /// <summary>
        /// Releases ParameterDetail, the summaries, the target items, the three series and the
        /// legends, then runs the base cleanup last. Each step is guarded, so it tolerates a view
        /// that was never initialized.
        /// </summary>
        public override void Cleanup()
        {
            if (ParameterDetail != null)
            {
                ParameterDetail.Cleanup();
                ParameterDetail = null;
            }
            if (_graphDetails != null)
            {
                _graphDetails.Clear();
                _graphDetails = null;
            }
            if (TargetList != null)
            {
                // Handlers are detached before the items are dropped, so items that outlive this
                // view no longer call the owner's callback.
                TargetList.ForEach(x => x.PropertyChanged -= RaiseExternalChanges);
                TargetList.ForEach(x => x.ClearIsDirty());
                TargetList.Clear();
                TargetList = null;
            }

            if (SludgeExcessCollection != null)
            {
                SludgeExcessCollection.Clear();
                SludgeExcessCollection = null;
            }

            if (SludgeGeneratedCollection != null)
            {
                SludgeGeneratedCollection.Clear();
                SludgeGeneratedCollection = null;
            }

            if (TotalConsumptionCollection != null)
            {
                TotalConsumptionCollection.Clear();
                TotalConsumptionCollection = null;
            }

            if (FuelSludgeLegends != null)
            {
                FuelSludgeLegends.Clear();
                FuelSludgeLegends = null;
            }
            base.Cleanup();
        }
    }
}
