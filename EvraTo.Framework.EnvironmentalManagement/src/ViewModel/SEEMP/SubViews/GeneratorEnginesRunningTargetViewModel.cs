/*
 * Backs a SEEMP sub-view that lists auxiliary (generator) engine running-hour targets and charts
 * each at-sea voyage's AE utilization against its target. The main constructor reads the
 * navigation parameter to set the edit and approval flags, the shared master-comment view model
 * and any preset comments. It then calls InitTargetList, which fills TargetList and records the
 * unit, and InitGraphDetails, which builds the chart series and legends. That order matters
 * because the legend titles use the unit. In edit mode, property changes on the shared detail and
 * on every target are passed to an optional external callback, and Cleanup removes the target
 * subscriptions and releases every collection.
 */
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using System;
using System.Linq;
using System.ComponentModel;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.SubViews
{
    public class GeneratorEnginesRunningTargetViewModel : BaseViewModel
    {
        /// <summary>
        /// Unit of the last sub-category comment seen by InitTargetList, used in the legend titles;
        /// it stays null until that loop has run at least once.
        /// </summary>
        private string _targetUnit;
        /// <summary>
        /// Optional change callback from the owner; it is stored only when the view can be edited,
        /// so in read-only mode RaiseExtenalCommand never reaches it.
        /// </summary>
        private Action _raiseExternalCommand;
        /// <summary>
        /// Taken from the navigation parameter; together with _comments it decides whether
        /// InitTargetList puts a default comment into every target.
        /// </summary>
        private bool _hasComments;
        private string _comments;

        #region Properties

        /// <summary>
        /// Besides driving the view, this flag decides whether InitTargetList subscribes to
        /// property changes for dirty tracking.
        /// </summary>
        private bool _canEditView;
        public bool CanEditView
        {
            get { return _canEditView; }
            set { Set(() => CanEditView, ref _canEditView, value); }
        }

        /// <summary>
        /// Filled with an 'as' cast from the parameter's SharedObj, so it is null when the shared
        /// object has another type; InitTargetList then produces an empty TargetList.
        /// </summary>
        private SeempVesselMasterCommentViewModel _parameterDetail;
        public SeempVesselMasterCommentViewModel ParameterDetail
        {
            get { return _parameterDetail; }
            set { Set(() => ParameterDetail, ref _parameterDetail, value); }
        }

        /// <summary>
        /// One view model per sub-category comment of ParameterDetail, rebuilt by InitTargetList
        /// rather than changed in place.
        /// </summary>
        private List<SeempVesselMasterCommentViewModel> _targetList;
        public List<SeempVesselMasterCommentViewModel> TargetList
        {
            get { return _targetList; }
            set { Set(() => TargetList, ref _targetList, value); }
        }

        private bool _isEditable;
        public bool IsEditable
        {
            get { return _isEditable; }
            set { Set(() => IsEditable, ref _isEditable, value); }
        }

        /// <summary>
        /// True only when the parameter status is PendingForApproval.
        /// </summary>
        private bool _isApproveVisible;
        public bool IsApproveVisible
        {
            get { return _isApproveVisible; }
            set { Set(() => IsApproveVisible, ref _isApproveVisible, value); }
        }

        /// <summary>
        /// Can be true only in edit mode while approval is pending; it is the opposite of
        /// IsEditable in that mode.
        /// </summary>
        private bool _isApproveEditable;
        public bool IsApproveEditable
        {
            get { return _isApproveEditable; }
            set
            {
                Set(() => IsApproveEditable, ref _isApproveEditable, value);
            }
        }

        /// <summary>
        /// Derived AE utilization for each at-sea voyage, keyed by the voyage's position in the
        /// full, unfiltered summary list.
        /// </summary>
        private List<ValueByVoyageIndex> _aeVoyUtilCollection;
        public List<ValueByVoyageIndex> AEVoyUtilCollection
        {
            get { return _aeVoyUtilCollection; }
            set { Set(() => AEVoyUtilCollection, ref _aeVoyUtilCollection, value); }
        }

        /// <summary>
        /// Target AE utilization for the same at-sea voyages and indexes as AEVoyUtilCollection, so
        /// both series line up on the chart.
        /// </summary>
        private List<ValueByVoyageIndex> _auxEngUtilTargetCollection;
        public List<ValueByVoyageIndex> AuxEngUtilTargetCollection
        {
            get { return _auxEngUtilTargetCollection; }
            set { Set(() => AuxEngUtilTargetCollection, ref _auxEngUtilTargetCollection, value); }
        }

        private List<LegendDetailViewModel> _auxGenEngRunHrsLegends;
        public List<LegendDetailViewModel> AuxGenEngRunHrsLegends
        {
            get { return _auxGenEngRunHrsLegends; }
            set { Set(() => AuxGenEngRunHrsLegends, ref _auxGenEngRunHrsLegends, value); }
        }

        /// <summary>
        /// The constructor first copies the parameter's HasVoyageData, but InitGraphDetails
        /// overwrites it right after with its own result.
        /// </summary>
        private bool _hasVoyageDetails;
        public bool HasVoyageDetails
        {
            get { return _hasVoyageDetails; }
            set { Set(() => HasVoyageDetails, ref _hasVoyageDetails, value); }
        }

        #endregion

        /// <summary>
        /// When param is null nothing is set up: flags stay false and every collection stays null,
        /// which Cleanup handles through its null checks.
        /// </summary>
        public GeneratorEnginesRunningTargetViewModel(INavigationContext context, SeempNavParameter param,
            Action RaiseExternalCommandChange = null)
            : base(context)
        {
            if (param != null)
            {
                CanEditView = param.CanEditView;
                ParameterDetail = param.SharedObj as SeempVesselMasterCommentViewModel;

                // Approval status alone decides whether the approve controls are shown, whatever
                // the edit permission.
                IsApproveVisible = param.Status == SeempStatus.PendingForApproval;
                HasVoyageDetails = param.HasVoyageData;
                _hasComments = param.HasComments;
                _comments = param.Comments;

                // In edit mode exactly one of the two modes is open: pending approval gives
                // approve editing only, and any other status gives field editing only. Without
                // edit permission both stay off and no callback is kept.
                if (param.CanEditView)
                {
                    _raiseExternalCommand = RaiseExternalCommandChange;
                    IsApproveEditable = IsApproveVisible;
                    IsEditable = !IsApproveVisible;
                }
                else
                {
                    IsApproveEditable = false;
                    IsEditable = false;
                }

                // Must run before InitGraphDetails because it sets _targetUnit, which the legend
                // titles read; the callback was stored above, so comment seeding can already
                // notify the owner.
                InitTargetList();
                InitGraphDetails(param.GraphDetails);
            }
        }

        /// <summary>
        /// Design-time constructor: it uses a design navigation context and fills fixed sample data
        /// instead of reading a parameter.
        /// </summary>
        public GeneratorEnginesRunningTargetViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            GetTargetList();
            IsEditable = true;
        }



        /// <summary>
        /// Turns voyage summaries into two chart series and two legends; a null or empty list
        /// clears HasVoyageDetails but still builds the legends.
        /// </summary>
        private void InitGraphDetails(List<VoyageSummarySeemp> graphDetails)
        {
            // A null list from the navigation parameter counts as no voyages.
            if (graphDetails != null && graphDetails.Any())
            {
                // Voyages are numbered from 1 before filtering, so each keeps its position in the
                // full list; for example, sea, port, sea gives indexes 1 and 3. The counter works
                // because ToList enumerates the Select exactly once.
                var count = 0;
                var indexedData = graphDetails.Select(obj => new { VoyageIndex = ++count, Data = obj }).ToList();
                // Keeps only voyages whose PlaId matches the AtSea key, compared with
                // object.Equals, so both values must be of the same type to count as equal.
                indexedData =
                    indexedData.Where(obj => Equals(obj.Data.PlaId, EnumsHelper.GetKeyValue(PositionActivityType.AtSea)))
                        .ToList();

                // A null derived utilization is charted as 0 through GetValueOrDefault instead of
                // being left out.
                AEVoyUtilCollection =
                    indexedData.Select(
                        obj =>
                            new ValueByVoyageIndex()
                            {
                                VoyageIndex = obj.VoyageIndex,
                                Value = obj.Data.SvsDerAeutilise.GetValueOrDefault()
                            })
                        .ToList();

                // Uses the design (target) utilization field; a null value is also charted as 0.
                AuxEngUtilTargetCollection =
                    indexedData.Select(
                        obj =>
                            new ValueByVoyageIndex()
                            {
                                VoyageIndex = obj.VoyageIndex,
                                Value = obj.Data.SvsDesAeutilise.GetValueOrDefault()
                            })
                        .ToList();
                // Set whenever the input list had entries, even if no voyage passed the AtSea
                // filter and both series are empty.
                HasVoyageDetails = true;
            }
            else
            {
                // In this branch the two series are not assigned and keep their earlier values,
                // which are null on first construction.
                HasVoyageDetails = false;
            }

            // The unit is added in parentheses only when it is not blank; for example, a unit of
            // "%" gives "AE Voyage utilization (%)".
            AuxGenEngRunHrsLegends = new List<LegendDetailViewModel>()
                {
                    new LegendDetailViewModel()
                    {
                        BrushName = "BrushOchre",
                        Title = !string.IsNullOrWhiteSpace(_targetUnit)?"AE Voyage utilization (" + _targetUnit +")":"AE Voyage utilization"
                    },
                    new LegendDetailViewModel()
                    {
                        BrushName = "BrushDarkPurple",
                        Title = !string.IsNullOrWhiteSpace(_targetUnit)?"AE utilization Target (" + _targetUnit +")":"AE utilization Target"
                    },
                };
        }

        /// <summary>
        /// Just for design preview.
        /// </summary>
        private void GetTargetList()
        {
            // Fixed sample of 80 voyage values that appears only in the designer preview; no
            // target series is built here.
            AEVoyUtilCollection = new List<ValueByVoyageIndex>()
            {
            new ValueByVoyageIndex() { VoyageIndex = 1, Value = 100 },
            new ValueByVoyageIndex() { VoyageIndex = 2, Value = 96.03 },
            new ValueByVoyageIndex() { VoyageIndex = 3, Value = 100 },
            new ValueByVoyageIndex() { VoyageIndex = 4, Value = 100 },
            new ValueByVoyageIndex() { VoyageIndex = 5, Value = 100 },
            new ValueByVoyageIndex() { VoyageIndex = 6, Value = 100.37 },
            new ValueByVoyageIndex() { VoyageIndex = 7, Value = 100 },
            new ValueByVoyageIndex() { VoyageIndex = 8, Value = 206.31 },
            new ValueByVoyageIndex() { VoyageIndex = 9, Value = 159.38 },
            new ValueByVoyageIndex() { VoyageIndex = 10, Value = 100.22 },
            new ValueByVoyageIndex() { VoyageIndex = 11, Value = 100.56 },
            new ValueByVoyageIndex() { VoyageIndex = 12, Value = 100 },
            new ValueByVoyageIndex() { VoyageIndex = 13, Value = 100 },
            new ValueByVoyageIndex() { VoyageIndex = 14, Value = 101.94 },
            new ValueByVoyageIndex() { VoyageIndex = 15, Value = 178.19 },
            new ValueByVoyageIndex() { VoyageIndex = 16, Value = 140.54 },
            new ValueByVoyageIndex() { VoyageIndex = 17, Value = 133.53 },
            new ValueByVoyageIndex() { VoyageIndex = 18, Value = 114.47 },
            new ValueByVoyageIndex() { VoyageIndex = 19, Value = 106.12 },
            new ValueByVoyageIndex() { VoyageIndex = 20, Value = 121.29 },
            new ValueByVoyageIndex() { VoyageIndex = 21, Value = 114.38 },
            new ValueByVoyageIndex() { VoyageIndex = 22, Value = 131.43 },
            new ValueByVoyageIndex() { VoyageIndex = 23, Value = 108.5 },
            new ValueByVoyageIndex() { VoyageIndex = 24, Value = 149.02 },
            new ValueByVoyageIndex() { VoyageIndex = 25, Value = 121.31 },
            new ValueByVoyageIndex() { VoyageIndex = 26, Value = 104.5 },
            new ValueByVoyageIndex() { VoyageIndex = 27, Value = 120.75 },
            new ValueByVoyageIndex() { VoyageIndex = 28, Value = 98.46 },
            new ValueByVoyageIndex() { VoyageIndex = 29, Value = 100 },
            new ValueByVoyageIndex() { VoyageIndex = 30, Value = 194.87 },
            new ValueByVoyageIndex() { VoyageIndex = 31, Value = 176.19 },
            new ValueByVoyageIndex() { VoyageIndex = 32, Value = 101.14 },
            new ValueByVoyageIndex() { VoyageIndex = 33, Value = 104.34 },
            new ValueByVoyageIndex() { VoyageIndex = 34, Value = 200 },
            new ValueByVoyageIndex() { VoyageIndex = 35, Value = 100 },
            new ValueByVoyageIndex() { VoyageIndex = 36, Value = 200 },
            new ValueByVoyageIndex() { VoyageIndex = 37, Value = 200 },
            new ValueByVoyageIndex() { VoyageIndex = 38, Value = 210 },
            new ValueByVoyageIndex() { VoyageIndex = 39, Value = 113.55 },
            new ValueByVoyageIndex() { VoyageIndex = 40, Value = 100 },
            new ValueByVoyageIndex() { VoyageIndex = 41, Value = 100 },
            new ValueByVoyageIndex() { VoyageIndex = 42, Value = 96.03 },
            new ValueByVoyageIndex() { VoyageIndex = 43, Value = 100 },
            new ValueByVoyageIndex() { VoyageIndex = 44, Value = 100 },
            new ValueByVoyageIndex() { VoyageIndex = 45, Value = 100 },
            new ValueByVoyageIndex() { VoyageIndex = 46, Value = 100.37 },
            new ValueByVoyageIndex() { VoyageIndex = 47, Value = 100 },
            new ValueByVoyageIndex() { VoyageIndex = 48, Value = 206.31 },
            new ValueByVoyageIndex() { VoyageIndex = 49, Value = 159.38 },
            new ValueByVoyageIndex() { VoyageIndex = 50, Value = 100.22 },
            new ValueByVoyageIndex() { VoyageIndex = 51, Value = 100.56 },
            new ValueByVoyageIndex() { VoyageIndex = 52, Value = 100 },
            new ValueByVoyageIndex() { VoyageIndex = 53, Value = 100 },
            new ValueByVoyageIndex() { VoyageIndex = 54, Value = 101.94 },
            new ValueByVoyageIndex() { VoyageIndex = 55, Value = 178.19 },
            new ValueByVoyageIndex() { VoyageIndex = 56, Value = 140.54 },
            new ValueByVoyageIndex() { VoyageIndex = 57, Value = 133.53 },
            new ValueByVoyageIndex() { VoyageIndex = 58, Value = 114.47 },
            new ValueByVoyageIndex() { VoyageIndex = 59, Value = 106.12 },
            new ValueByVoyageIndex() { VoyageIndex = 60, Value = 121.29 },
            new ValueByVoyageIndex() { VoyageIndex = 61, Value = 114.38 },
            new ValueByVoyageIndex() { VoyageIndex = 62, Value = 131.43 },
            new ValueByVoyageIndex() { VoyageIndex = 63, Value = 108.5 },
            new ValueByVoyageIndex() { VoyageIndex = 64, Value = 149.02 },
            new ValueByVoyageIndex() { VoyageIndex = 65, Value = 121.31 },
            new ValueByVoyageIndex() { VoyageIndex = 66, Value = 104.5 },
            new ValueByVoyageIndex() { VoyageIndex = 67, Value = 120.75 },
            new ValueByVoyageIndex() { VoyageIndex = 68, Value = 98.46 },
            new ValueByVoyageIndex() { VoyageIndex = 69, Value = 100 },
            new ValueByVoyageIndex() { VoyageIndex = 70, Value = 194.87 },
            new ValueByVoyageIndex() { VoyageIndex = 71, Value = 176.19 },
            new ValueByVoyageIndex() { VoyageIndex = 72, Value = 101.14 },
            new ValueByVoyageIndex() { VoyageIndex = 73, Value = 104.34 },
            new ValueByVoyageIndex() { VoyageIndex = 74, Value = 200 },
            new ValueByVoyageIndex() { VoyageIndex = 75, Value = 100 },
            new ValueByVoyageIndex() { VoyageIndex = 76, Value = 200 },
            new ValueByVoyageIndex() { VoyageIndex = 77, Value = 200 },
            new ValueByVoyageIndex() { VoyageIndex = 78, Value = 210 },
            new ValueByVoyageIndex() { VoyageIndex = 79, Value = 113.55 },
            new ValueByVoyageIndex() { VoyageIndex = 80, Value = 100 }
            };

            // _targetUnit is still null in design mode, and concatenating null gives an empty
            // string, so the titles show without a unit.
            AuxGenEngRunHrsLegends = new List<LegendDetailViewModel>()
                {
                    new LegendDetailViewModel()
                    {
                        BrushName = "BrushOchre",
                        Title = "AE Voyage utilization" + _targetUnit
                    },
                    new LegendDetailViewModel()
                    {
                        BrushName = "BrushDarkPurple",
                        Title = "AE utilization Target" + _targetUnit
                    },                
                };
        }

        /// <summary>
        /// Initiate Target Value Details.
        /// </summary>      
        private void InitTargetList()
        {
            // A new list replaces any earlier one, so calling this again does not duplicate
            // targets.
            TargetList = new List<SeempVesselMasterCommentViewModel>();

            // Skips population when there is no shared detail or when it has no sub-category
            // comments; it assumes Entity itself is not null.
            if (ParameterDetail != null && ParameterDetail.Entity.SubCategoryComment != null && ParameterDetail.Entity.SubCategoryComment.Any())
            {
                foreach (SeempVesselMasterComment seempVesselMasterComment in ParameterDetail.Entity.SubCategoryComment)
                {
                    // Each entity comment gets its own view model wrapper that shares this view's
                    // navigation context.
                    SeempVesselMasterCommentViewModel objVM = new SeempVesselMasterCommentViewModel(seempVesselMasterComment, NavigationContext, false);
                    // When the parameter carried non-blank comments, each target gets them as its
                    // default comment. Each such target also marks this view dirty and notifies
                    // the owner, so the change counts as unsaved.
                    if (_hasComments && !string.IsNullOrWhiteSpace(_comments))
                    {
                        objVM.SetDefaultComment(_comments);
                        AddIsDirty();
                        RaiseExtenalCommand();
                    }
                    TargetList.Add(objVM);
                    // Overwritten on every pass, so the unit of the last comment is the one used
                    // for the legends.
                    _targetUnit = seempVesselMasterComment.Unit;
                }
            }

            // Clears RollingAverage on every target. Targets under the auxiliary-engine
            // running-hours category get a display string such as "75" plus "h" giving "75 h", or
            // an empty string when there is no target value.
            TargetList.ForEach(seempTarget =>
            {
                seempTarget.RollingAverage = null;
                if (seempTarget.ParentId == EnumsHelper.GetKeyValue(SeempCategory.AuxilaryEngineRunningHours))
                {
                    seempTarget.TargetValueWithUnit = !string.IsNullOrWhiteSpace(seempTarget.TargetValue) ? seempTarget.TargetValue + " " + seempTarget.Unit : "";
                }
            });

            // The dirty baseline is set before subscribing, so the seeding and formatting done
            // above count as the starting state. Here ParameterDetail is used without a null
            // check.
            if (CanEditView)
            {
                ParameterDetail.SetStartMarkDirty();
                ParameterDetail.PropertyChanged += RaiseExternalChanges;

                TargetList.ForEach(x =>
                {
                    x.SetStartMarkDirty();
                    x.PropertyChanged += RaiseExternalChanges;
                });
            }
        }

        /// <summary>
        /// Any property change on the detail or on any target, whatever the property name, is
        /// forwarded to the owner's callback.
        /// </summary>
        private void RaiseExternalChanges(object sender, PropertyChangedEventArgs e)
        {
            RaiseExtenalCommand();
        }

        /// <summary>
        /// Does nothing when no callback was given or when the view is read-only.
        /// </summary>
        private void RaiseExtenalCommand()
        {
            if (_raiseExternalCommand != null)
            {
                _raiseExternalCommand();
            }
        }

        /// <summary>
        /// Releases this view's references so the sub-view can be thrown away; base.Cleanup runs
        /// last, after the local state is gone.
        /// </summary>
        public override void Cleanup()
        {
            if (ParameterDetail != null)
            {
                // The shared detail is cleaned up before its reference is dropped; its
                // RaiseExternalChanges subscription is not removed here.
                ParameterDetail.Cleanup();
                ParameterDetail = null;
            }

            if (TargetList != null)
            {
                // Unsubscribes before clearing, so released targets can no longer call back into
                // this view or the owner.
                TargetList.ForEach(x => x.PropertyChanged -= RaiseExternalChanges);
                // Resets each target's dirty state, so it is not treated as unsaved after this
                // view is gone.
                TargetList.ForEach(x => x.ClearIsDirty());
                TargetList.Clear();
                TargetList = null;
            }

            if (AEVoyUtilCollection != null)
            {
                // The list is emptied before the reference is dropped, so any view still bound to
                // this instance sees no items.
                AEVoyUtilCollection.Clear();
                AEVoyUtilCollection = null;
            }

            if (AuxEngUtilTargetCollection != null)
            {
                AuxEngUtilTargetCollection.Clear();
                AuxEngUtilTargetCollection = null;
            }

            if (AuxGenEngRunHrsLegends != null)
            {
                AuxGenEngRunHrsLegends.Clear();
                AuxGenEngRunHrsLegends = null;
            }

            base.Cleanup();
        }
    }
}
