/*
 * Builds the main-engine load target view: a list of target sub-category rows and four per-voyage
 * chart series, all taken from a SeempNavParameter. The constructor copies flags and data from the
 * parameter first, then calls InitTargetList and then InitGraphDetails, because both read the
 * fields it sets. In an editable view, the host's callback is raised whenever the parent comment
 * or any row changes. Cleanup detaches those handlers and releases the lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.SubViews
{
    public class MainEngineLoadTargetViewModel : BaseViewModel
    {
        /// <summary>
        /// Stored only when the view can be edited; otherwise it stays null and RaiseExtenalCommand
        /// does nothing.
        /// </summary>
        private Action _raiseExternalCommand;

        /// <summary>
        /// Both are copied from the parameter before InitTargetList, which uses them to give every
        /// sub-category row a default comment.
        /// </summary>
        private bool _hasComments;
        private string _comments;

        public bool CanEditView
        {
            get { return _canEditView; }
            set { Set(() => CanEditView, ref _canEditView, value); }
        }
        private bool _canEditView;

        public SeempVesselMasterCommentViewModel ParameterDetail
        {
            get { return _parameterDetail; }
            set { Set(() => ParameterDetail, ref _parameterDetail, value); }
        }
        private SeempVesselMasterCommentViewModel _parameterDetail;

        public List<SeempVesselMasterCommentViewModel> TargetList
        {
            get { return _targetList; }
            set { Set(() => TargetList, ref _targetList, value); }
        }
        private List<SeempVesselMasterCommentViewModel> _targetList;

        public bool IsEditable
        {
            get { return _isEditable; }
            set { Set(() => IsEditable, ref _isEditable, value); }
        }
        private bool _isEditable;

        public bool IsApproveVisible
        {
            get { return _isApproveVisible; }
            set { Set(() => IsApproveVisible, ref _isApproveVisible, value); }
        }
        private bool _isApproveVisible;

        public bool IsApproveEditable
        {
            get { return _isApproveEditable; }
            set { Set(() => IsApproveEditable, ref _isApproveEditable, value); }
        }
        private bool _isApproveEditable;

        public List<LegendDetailViewModel> EngineLoadLegends
        {
            get { return _engineLoadLegends; }
            set { Set(() => EngineLoadLegends, ref _engineLoadLegends, value); }
        }
        private List<LegendDetailViewModel> _engineLoadLegends;

        /// <summary>
        /// Voyage summaries passed from the parameter and handed to InitGraphDetails once, in the
        /// constructor.
        /// </summary>
        public List<VoyageSummarySeemp> _graphDetails { get; set; }

        public List<ValueByVoyageIndex> MCRCollection
        {
            get { return _mcrCollection; }
            set { Set(() => MCRCollection, ref _mcrCollection, value); }
        }
        private List<ValueByVoyageIndex> _mcrCollection;

        public List<ValueByVoyageIndex> EngineLoadCollection
        {
            get { return _engineLoadCollection; }
            set { Set(() => EngineLoadCollection, ref _engineLoadCollection, value); }
        }

        private List<ValueByVoyageIndex> _engineLoadCollection;

        public List<ValueByVoyageIndex> PropellerSlipPercCollection
        {
            get { return _propellerSlipPercCollection; }
            set { Set(() => PropellerSlipPercCollection, ref _propellerSlipPercCollection, value); }
        }
        private List<ValueByVoyageIndex> _propellerSlipPercCollection;

        public List<ValueByVoyageIndex> TargetSlipCollection
        {
            get { return _targetSlipCollection; }
            set { Set(() => TargetSlipCollection, ref _targetSlipCollection, value); }
        }
        private List<ValueByVoyageIndex> _targetSlipCollection;

        /// <summary>
        /// Base value that a row's percentage target is multiplied by; when null, no row gets a
        /// TargetValueWithUnit.
        /// </summary>
        private decimal? _ncrValue { get; set; }
        public Boolean HasVoyageDetails
        {
            get { return _hasVoyageDetails; }
            set { Set(() => HasVoyageDetails, ref _hasVoyageDetails, value); }
        }
        bool _hasVoyageDetails;
        /// <summary>
        /// ncrValue and the optional callback come in outside the parameter; a null param leaves
        /// every property at its default and builds no lists.
        /// </summary>
        public MainEngineLoadTargetViewModel(INavigationContext context, SeempNavParameter param, decimal? ncrValue, Action RaiseExternalCommandChange = null)
            : base(context)
        {
            if (param != null)
            {
                CanEditView = param.CanEditView;
                ParameterDetail = param.SharedObj as SeempVesselMasterCommentViewModel;
                _graphDetails = param.GraphDetails;
                _ncrValue = ncrValue;
                // In an editable view, a FirstLevelApproved status turns approval editing on and
                // ordinary editing off; any other status does the opposite. A read-only view turns
                // both off.
                IsApproveVisible = (param.Status == SeempStatus.FirstLevelApproved);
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
                    // Set before InitTargetList so that rows given a default comment already raise
                    // the callback.
                    _raiseExternalCommand = RaiseExternalCommandChange;
                    IsApproveEditable = IsApproveVisible;
                    IsEditable = !IsApproveVisible;
                }

                TargetList = new List<SeempVesselMasterCommentViewModel>();
                InitTargetList();
                InitGraphDetails(_graphDetails);
            }
        }

        /// <summary>
        /// Design-time constructor with no parameter: ParameterDetail is null and CanEditView is
        /// false, so TargetList stays empty and no handlers are attached.
        /// </summary>
        public MainEngineLoadTargetViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            TargetList = new List<SeempVesselMasterCommentViewModel>();
            InitTargetList();
            IsEditable = true;
        }

        /// <summary>
        /// Wraps each sub-category comment of ParameterDetail in its own row model, works out the
        /// display target for Target rows, and in an editable view starts dirty tracking and change
        /// forwarding.
        /// </summary>
        private void InitTargetList()
        {
            //The unit conversion constant for calculating target value of SUB CATEGORY
            int conversionConst = 100;
            if (ParameterDetail !=null && ParameterDetail.Entity.SubCategoryComment != null
                && ParameterDetail.Entity.SubCategoryComment.Any())
            {
                foreach (var item in ParameterDetail.Entity.SubCategoryComment)
                {
                    SeempVesselMasterCommentViewModel model = new SeempVesselMasterCommentViewModel(item, NavigationContext, false);
                    // When the parameter asks for comments, each row gets the same default
                    // comment, and the view is marked dirty and notifies the host once per row.
                    if (_hasComments && !string.IsNullOrWhiteSpace(_comments))
                    {
                        model.SetDefaultComment(_comments);
                        AddIsDirty();
                        RaiseExtenalCommand();
                    }
                    TargetList.Add(model);
                }

                if (TargetList != null && TargetList.Any())
                {
                    foreach (var item in TargetList)
                    {
                        // Only rows of the Target sub-category get a computed target; all other
                        // rows keep their values as loaded.
                        if (item.ScaId == EnumsHelper.GetKeyValue(SeempSubCategory.Target))
                        {
                            // A missing measured value becomes 0 so that Target rows always show a
                            // number.
                            item.MeasuredValue = item.MeasuredValue.HasValue ? item.MeasuredValue : 0;
                            if (_ncrValue != null)
                            {
                                decimal tmpTarget;
                                // Text that is not a number becomes zero, so the row shows 0
                                // followed by the unit.
                                decimal? target = decimal.TryParse(item.TargetValue, out tmpTarget) ? decimal.Parse(item.TargetValue) : decimal.Zero;
                                if (target != null)
                                {
                                    var mcrCal = (_ncrValue * target);
                                    var convertedMcr = (mcrCal / conversionConst);
                                    // Worked example: with _ncrValue 12000 and TargetValue "75.5",
                                    // 12000 × 75.5 / 100 = 9060, which is rounded to two places
                                    // and followed by a space and item.Unit.
                                    item.TargetValueWithUnit = (convertedMcr == null ? string.Empty : Math.Round(convertedMcr.Value, 2) + " " + item.Unit);
                                }
                            }

                        }
                    }
                }
            }
            // Every row's rolling average is cleared, in editable and read-only views alike.
            TargetList.ForEach(x => x.RollingAverage = null);
            // The editable path uses ParameterDetail without a null check, so an editable view
            // needs the parameter's SharedObj to be a SeempVesselMasterCommentViewModel. The start
            // point for dirty tracking is set before the handlers are attached.
            if (CanEditView)
            {
                ParameterDetail.SetStartMarkDirty();
                ParameterDetail.PropertyChanged += RaiseExternalChanges;
                TargetList.ForEach(x => x.SetStartMarkDirty());
                TargetList.ForEach(x => x.PropertyChanged += RaiseExternalChanges);
            }
        }

        /// <summary>
        /// Turns the voyage summaries into four chart series that share a voyage index, then builds
        /// the fixed legend.
        /// </summary>
        private void InitGraphDetails(List<VoyageSummarySeemp> graphDetails)
        {
            // A null or empty graphDetails hides the charts, but the legends are
            // still built.
            if (graphDetails != null && graphDetails.Any())
            {
                int count = 0;
                // Indexes start at 1 and are assigned over every record before filtering, so the
                // x-positions keep their gaps. For example, records noon, arrival, noon give
                // indexes 1 and 3.
                var mods = graphDetails.Select(obj => new { VoyageIndex = ++count, Data = obj }).ToList();
                // Only noon-report records feed the charts.
                mods = mods.Where(obj => obj.Data.PlaId == EnumsHelper.GetKeyValue(PositionActivityType.NoonReport)).ToList();

                // Missing values in any series are plotted as 0 and not skipped.
                PropellerSlipPercCollection = mods.Select(obj => new ValueByVoyageIndex
                {
                    VoyageIndex = obj.VoyageIndex,
                    Value = obj.Data.SvsDerSlip.GetValueOrDefault()
                }).ToList();

                EngineLoadCollection = mods.Select(obj => new ValueByVoyageIndex
                {
                    VoyageIndex = obj.VoyageIndex,
                    Value = obj.Data.SvdEngineLoad.GetValueOrDefault()
                }).ToList();

                MCRCollection = mods.Select(obj => new ValueByVoyageIndex
                {
                    VoyageIndex = obj.VoyageIndex,
                    Value = (double)obj.Data.MCR.GetValueOrDefault()
                }).ToList();

                TargetSlipCollection = mods.Select(obj => new ValueByVoyageIndex
                {
                    VoyageIndex = obj.VoyageIndex,
                    Value = (double)obj.Data.SvsDesSlip.GetValueOrDefault()
                }).ToList();
                // Replaces the HasVoyageData flag set in the constructor: the charts show whenever
                // summary data exists, even if every record was filtered out.
                HasVoyageDetails = true;
            }
            else
            {
                HasVoyageDetails = false;
            }

            // The legend order and brush names are fixed and do not depend on which series hold
            // data.
            EngineLoadLegends = new List<LegendDetailViewModel>()
            {
                new LegendDetailViewModel(){BrushName="BrushTeal",Title="Engine Load (kW/h)"},
                new LegendDetailViewModel(){BrushName="BrushRed",Title="MCR (kW)"},
                new LegendDetailViewModel(){BrushName="BrushDarkPurple",Title="Slip Target Value % (S)"},
                new LegendDetailViewModel(){BrushName="BrushOchre",Title="Propeller Slip % (S)"}
            }.ToList();
        }

        /// <summary>
        /// Attached to ParameterDetail and to every row in an editable view, so any property change
        /// on them reaches the host callback.
        /// </summary>
        private void RaiseExternalChanges(object sender, PropertyChangedEventArgs e)
        {
            RaiseExtenalCommand();
        }

        /// <summary>
        /// Does nothing when no callback was stored, as in read-only and design-time views.
        /// </summary>
        private void RaiseExtenalCommand()
        {
            if (_raiseExternalCommand != null)
            {
                _raiseExternalCommand();
            }
        }

        /// <summary>
        /// Handlers are removed from the rows before their dirty state is cleared and the list is
        /// emptied, so clearing raises nothing toward the host.
        /// </summary>
        public override void Cleanup()
        {
            if (ParameterDetail != null)
            {
                ParameterDetail.Cleanup();
                ParameterDetail = null;
            }
            if (TargetList != null)
            {
                TargetList.ForEach(x => x.PropertyChanged -= RaiseExternalChanges);
                TargetList.ForEach(x => x.ClearIsDirty());
                TargetList.Clear();
                TargetList = null;
            }
            if (PropellerSlipPercCollection != null)
            {
                PropellerSlipPercCollection.Clear();
                PropellerSlipPercCollection = null;
            }
            if (EngineLoadCollection != null)
            {
                EngineLoadCollection.Clear();
                EngineLoadCollection = null;
            }
            if (TargetSlipCollection != null)
            {
                TargetSlipCollection.Clear();
                TargetSlipCollection = null;
            }
            if (EngineLoadLegends != null)
            {
                EngineLoadLegends.Clear();
                EngineLoadLegends = null;
            }
            base.Cleanup();
        }
    }
}
