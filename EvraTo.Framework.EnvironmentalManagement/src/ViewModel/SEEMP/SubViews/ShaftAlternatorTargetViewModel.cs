/*
 * Backs a screen that pairs a grid of per-sub-category master comments with four chart series
 * indexed by voyage and a chart legend. The main constructor copies the navigation parameters into
 * flags and fields, then calls InitTargetList to build the grid and InitGraphDetails to build the
 * series, in that order. The grid setup reads the flags and the callback stored before it.
 * Property changes on the parent detail and on grid items go through one PropertyChanged handler
 * to a host callback, which is held only when the view is editable. The parameterless constructor
 * fills sample chart data for the designer, and Cleanup detaches the item handlers and releases
 * every collection this class holds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.SubViews
{
    /// <summary>
    /// Every property setter uses the base class Set helper, and Cleanup calls the base Cleanup
    /// last. The NavigationContext given to the base constructor is passed on to each comment item
    /// built in InitTargetList.
    /// </summary>
    public class ShaftAlternatorTargetViewModel : BaseViewModel
    {
        #region Parameters
        /// <summary>
        /// The host callback is assigned only in the editable branch of the main constructor. A
        /// read-only instance and the design-time constructor leave it null, and
        /// RaiseExtenalCommand then does nothing.
        /// </summary>
        Action _raiseExternalCommand;
        /// <summary>
        /// Copied from param.HasComments. Together with _comments it decides whether InitTargetList
        /// writes a default comment into each grid item. Nothing reads it after construction.
        /// </summary>
        bool _hasComments;
        /// <summary>
        /// Default comment text from param.Comments. It is applied only when _hasComments is true
        /// and the text is not null, empty or whitespace, so a flag of true with a blank string
        /// writes nothing and notifies nobody.
        /// </summary>
        string _comments;
        /// <summary>
        /// Backing field for CanEditView. InitTargetList reads it when it decides whether to take
        /// the change-tracking baseline and attach handlers.
        /// </summary>
        bool _canEditView;
        /// <summary>
        /// Parent comment item, taken from param.SharedObj with an "as" cast. It is null when
        /// SharedObj is missing or holds another type, and then the grid stays empty and no handler
        /// is attached to it.
        /// </summary>
        SeempVesselMasterCommentViewModel _parameterDetail;
        /// <summary>
        /// Grid items built from the parent's sub-category comments. InitTargetList assigns this
        /// list and Cleanup sets it back to null.
        /// </summary>
        List<SeempVesselMasterCommentViewModel> _targetList;
        /// <summary>
        /// True only on an editable view whose status is not WaitingForApproval. The design-time
        /// constructor also sets it to true.
        /// </summary>
        bool _isEditable;
        /// <summary>
        /// Depends on the status alone, not on edit rights, so an approval area can be visible on a
        /// read-only view.
        /// </summary>
        bool _isApproveVisible;
        /// <summary>
        /// True only when the view is editable and the status is WaitingForApproval. On every
        /// constructor path at most one of IsEditable and IsApproveEditable ends up true.
        /// </summary>
        bool _isApproveEditable;
        /// <summary>
        /// The four series below share the same set of VoyageIndex values when InitGraphDetails
        /// fills them, one point per at-sea voyage, so a chart can line them up by index. This one
        /// holds SvsVoyHrs.
        /// </summary>
        List<ValueByVoyageIndex> _totVoyHrsCollection;
        /// <summary>
        /// Holds SvsShaftHrs for each at-sea voyage at run time, and eighty zero points at design
        /// time.
        /// </summary>
        List<ValueByVoyageIndex> _shaftGenRunHrsCollection;
        /// <summary>
        /// Holds SvsDerShftUtilise for each at-sea voyage. The design-time data leaves it as an
        /// empty list rather than null.
        /// </summary>
        List<ValueByVoyageIndex> _shaftVoyUtilCollection;
        /// <summary>
        /// Holds SvsDesShftUtilise converted to double. It is the only series that GetTargetList
        /// leaves unassigned.
        /// </summary>
        List<ValueByVoyageIndex> _shaftTargetUtilCollection;
        /// <summary>
        /// InitGraphDetails and GetTargetList each build the legend with the same four entries in
        /// the same order. Editing one list without the other makes the designer key differ from
        /// the run-time key.
        /// </summary>
        List<LegendDetailViewModel> _shaftAlternatorLegends;
        /// <summary>
        /// Backing field for HasVoyageDetails, whose final value after the main constructor comes
        /// from InitGraphDetails.
        /// </summary>
        bool _hasVoyageDetails;
        #endregion

        #region Properties
        /// <summary>
        /// The setter is public, but only the value present during construction has an effect.
        /// InitTargetList reads it once, and a later change neither attaches nor detaches any
        /// handler.
        /// </summary>
        public bool CanEditView
        {
            get
            {
                return _canEditView;
            }
            set
            {
                // Set is the base class helper that every setter here uses, given the property as
                // an expression together with its backing field.
                Set(() => CanEditView, ref _canEditView, value);
            }
        }

        /// <summary>
        /// Handlers are attached only in InitTargetList. If this property is replaced from outside
        /// after construction, the handler stays on the old instance and the new one has no handler
        /// attached.
        /// </summary>
        public SeempVesselMasterCommentViewModel ParameterDetail
        {
            get
            {
                return _parameterDetail;
            }
            set
            {
                Set(() => ParameterDetail, ref _parameterDetail, value);
            }
        }

        /// <summary>
        /// InitTargetList assigns it as an empty list and fills it with Add, all during
        /// construction. Cleanup detaches the item handlers, clears the list and sets it to null.
        /// </summary>
        public List<SeempVesselMasterCommentViewModel> TargetList
        {
            get
            {
                return _targetList;
            }
            set
            {
                Set(() => TargetList, ref _targetList, value);
            }
        }

        /// <summary>
        /// Never true at the same time as IsApproveEditable. The constructor sets both from
        /// IsApproveVisible on the editable path.
        /// </summary>
        public bool IsEditable
        {
            get
            {
                return _isEditable;
            }
            set
            {
                Set(() => IsEditable, ref _isEditable, value);
            }
        }

        /// <summary>
        /// Decided only by param.Status, so it can be true while both editable flags are false.
        /// </summary>
        public bool IsApproveVisible
        {
            get
            {
                return _isApproveVisible;
            }
            set
            {
                Set(() => IsApproveVisible, ref _isApproveVisible, value);
            }
        }

        /// <summary>
        /// Mirrors IsApproveVisible on an editable view and stays false on a read-only one.
        /// </summary>
        public bool IsApproveEditable
        {
            get
            {
                return _isApproveEditable;
            }
            set
            {
                Set(() => IsApproveEditable, ref _isApproveEditable, value);
            }
        }

        /// <summary>
        /// Exposed as a plain List, which raises no notification of its own when items are added.
        /// InitGraphDetails and GetTargetList always assign a new list rather than editing one in
        /// place.
        /// </summary>
        public List<ValueByVoyageIndex> TotVoyHrsCollection
        {
            get
            {
                return _totVoyHrsCollection;
            }

            set
            {
                Set(() => TotVoyHrsCollection, ref _totVoyHrsCollection, value);
            }
        }

        /// <summary>
        /// Built from the same filtered voyage set as TotVoyHrsCollection, so each of its points
        /// has a matching index there.
        /// </summary>
        public List<ValueByVoyageIndex> ShaftGenRunHrsCollection
        {
            get
            {
                return _shaftGenRunHrsCollection;
            }

            set
            {
                Set(() => ShaftGenRunHrsCollection, ref _shaftGenRunHrsCollection, value);
            }
        }

        /// <summary>
        /// Null until InitGraphDetails runs with data, or an empty list at design time.
        /// </summary>
        public List<ValueByVoyageIndex> ShaftVoyUtilCollection
        {
            get
            {
                return _shaftVoyUtilCollection;
            }

            set
            {
                Set(() => ShaftVoyUtilCollection, ref _shaftVoyUtilCollection, value);
            }
        }

        /// <summary>
        /// Stays null at design time and whenever the graph data is null or empty, so anything
        /// reading it can receive null.
        /// </summary>
        public List<ValueByVoyageIndex> ShaftTargetUtilCollection
        {
            get
            {
                return _shaftTargetUtilCollection;
            }

            set
            {
                Set(() => ShaftTargetUtilCollection, ref _shaftTargetUtilCollection, value);
            }
        }

        /// <summary>
        /// InitGraphDetails rebuilds it on both of its paths, so it is non-null after the main
        /// constructor whenever param is given.
        /// </summary>
        public List<LegendDetailViewModel> ShaftAlternatorLegends
        {
            get
            {
                return _shaftAlternatorLegends;
            }

            set
            {
                Set(() => ShaftAlternatorLegends, ref _shaftAlternatorLegends, value);
            }
        }

        public bool HasVoyageDetails
        {
            get
            {
                return _hasVoyageDetails;
            }

            set
            {
                Set(() => HasVoyageDetails, ref _hasVoyageDetails, value);
            }
        }
        #endregion

        /// <summary>
        /// RaiseExternalCommandChange is the host callback for edits. It is kept only when
        /// param.CanEditView is true, and it may be null.
        /// </summary>
        public ShaftAlternatorTargetViewModel(INavigationContext context, SeempNavParameter param, Action RaiseExternalCommandChange = null) : base(context)
        {
            // A null param leaves every property at its default. TargetList and all chart series
            // stay null, and the flags stay false.
            if (param != null)
            {
                CanEditView = param.CanEditView;
                // The "as" cast yields null rather than throwing when SharedObj holds another
                // type. The grid then stays empty, and no baseline or handler is set up on a
                // parent.
                ParameterDetail = param.SharedObj as SeempVesselMasterCommentViewModel;

                // IsApproveVisible is set before the editable flags, because the editable branch
                // derives both of them from it.
                IsApproveVisible = param.Status == SeempStatus.WaitingForApproval;
                HasVoyageDetails = param.HasVoyageData;
                // These two values go into plain fields without notification, because only
                // InitTargetList reads them, once, during construction.
                _hasComments = param.HasComments;
                _comments = param.Comments;

                // A read-only view gets no host callback, so nothing on it can report edits. When
                // the view is editable, approval and editing exclude each other. While a plan
                // waits for approval, only the approval fields are editable. Otherwise, only the
                // comments are.
                if (!param.CanEditView)
                {
                    // Both flags are assigned on this path, so a read-only view never exposes an
                    // editable area, whatever the status.
                    IsApproveEditable = false;
                    IsEditable = false;
                }
                else
                {
                    // The callback is stored before InitTargetList runs, so the default-comment
                    // step there can already notify the host.
                    _raiseExternalCommand = RaiseExternalCommandChange;

                    // For example, WaitingForApproval with CanEditView true gives
                    // IsApproveEditable true and IsEditable false. Any other status gives
                    // IsApproveEditable false and IsEditable true.
                    IsApproveEditable = IsApproveVisible;
                    IsEditable = !IsApproveVisible;
                }

                // InitTargetList reads CanEditView, ParameterDetail, _hasComments, _comments and
                // _raiseExternalCommand, so it must run after they are assigned above.
                InitTargetList();

                // HasVoyageDetails from param is only provisional, because InitGraphDetails
                // overwrites it from the graph data.
                InitGraphDetails(param.GraphDetails);
            }
        }

        //Design Time
        public ShaftAlternatorTargetViewModel() : base(NavigationContext.DesignContext())
        {
            // Design-time data fills only the hours series and the legend. Shaft utilisation is
            // left empty and the target series stays null.
            GetTargetList();

            // Only IsEditable is set here. CanEditView stays false, so no callback is stored and
            // no change handler is attached at design time.
            IsEditable = true;
        }

        /// <summary>
        /// Turns the voyage summaries into four chart series keyed by each voyage's position and
        /// always rebuilds the legend. The main constructor calls it once with param.GraphDetails,
        /// after InitTargetList.
        /// </summary>
        void InitGraphDetails(List<VoyageSummarySeemp> graphDetails)
        {
            // When graphDetails is not empty, this sets HasVoyageDetails to true, overriding
            // param.HasVoyageData from the constructor. It does so even if no entry is at sea and
            // every series ends up empty. On a null or empty list it sets the flag to false.
            if (graphDetails != null && graphDetails.Any())
            {
                #region ShaftAlternator Graph
                // The projection below captures this counter, which starts at 0, so the first
                // entry gets index 1.
                int count = 0;
                // Each entry gets a 1-based VoyageIndex from its position in the full graphDetails
                // list, before any filtering. The closure increments count as the projection runs,
                // and ToList runs it exactly once, so the numbering follows the order the caller
                // supplied.
                var tempcollection0 = graphDetails.Select(obj => new
                {
                    VoyageIndex = ++count,
                    Data = obj
                }).ToList();
                // Only the voyages at sea are kept, after numbering, so the chart can show gaps.
                // For example, if the third entry is not at sea, the kept points are 1, 2, 4, and
                // index 3 has no value in any series.
                tempcollection0 = tempcollection0.Where(obj => Equals(obj.Data.PlaId, PositionActivityType.AtSea.GetKeyValue())).ToList();

                // GetValueOrDefault turns a missing value into 0, so a voyage at sea with no
                // recorded hours still plots a point at zero instead of being dropped.
                TotVoyHrsCollection = tempcollection0.Select(obj => new ValueByVoyageIndex
                {
                    VoyageIndex = obj.VoyageIndex,
                    Value = obj.Data.SvsVoyHrs.GetValueOrDefault()
                }).ToList();

                // Projected from the same filtered list as the hours series, so the two have the
                // same indexes in the same order.
                ShaftGenRunHrsCollection = tempcollection0.Select(obj => new ValueByVoyageIndex
                {
                    VoyageIndex = obj.VoyageIndex,
                    Value = obj.Data.SvsShaftHrs.GetValueOrDefault()
                }).ToList();

                // Applies the same null-to-zero rule to SvsDerShftUtilise, one point per kept
                // voyage.
                ShaftVoyUtilCollection = tempcollection0.Select(obj => new ValueByVoyageIndex
                {
                    VoyageIndex = obj.VoyageIndex,
                    Value = obj.Data.SvsDerShftUtilise.GetValueOrDefault()
                }).ToList();

                // SvsDesShftUtilise is defaulted first and then cast to double, so a null value
                // becomes 0 before the conversion.
                ShaftTargetUtilCollection = tempcollection0.Select(obj => new ValueByVoyageIndex
                {
                    VoyageIndex = obj.VoyageIndex,
                    Value = (double)obj.Data.SvsDesShftUtilise.GetValueOrDefault()
                }).ToList();
                #endregion
                // Set only after all four series have been assigned.
                HasVoyageDetails = true;
            }
            else
            {
                // On this path the four series keep their previous values, which in the main
                // constructor are null. The chart has no series lists, only the legend below.
                HasVoyageDetails = false;
            }

            // The legend is built whether or not there is voyage data, so the chart key is always
            // present. Each BrushName is a resource key looked up by the view, so renaming one
            // here without renaming the resource leaves that entry unstyled. The order of the four
            // entries is the order they are listed.
            ShaftAlternatorLegends = new List<LegendDetailViewModel>
            {
                new LegendDetailViewModel
                {
                    BrushName = "BrushTeal",
                    Title = "SS Total Voyage Hours"
                },
                new LegendDetailViewModel
                {
                    BrushName = "BrushDarkPurple",
                    Title = "Shaft Utilization Target (S)"
                },
                new LegendDetailViewModel
                {
                    BrushName = "BrushOchre",
                    Title = "SS Shaft Gen Run Hours"
                },
                new LegendDetailViewModel
                {
                    BrushName = "BrushBrightRed",
                    Title = "Shaft Voyage Utilization (S)"
                }
            };
        }

        /// <summary>
        /// Despite its name, this method builds design-time chart samples, not the target list.
        /// TargetList stays null at design time.
        /// </summary>
        void GetTargetList()
        {
            #region SampleGraph
            // Eighty sample points with VoyageIndex 1 to 80. The values for 41 to 80 repeat those
            // for 1 to 40 in the same order, for example index 41 holds 66 like index 1, and index
            // 80 holds 70 like index 40.
            TotVoyHrsCollection = new List<ValueByVoyageIndex>
            {
                new ValueByVoyageIndex
                {
                    VoyageIndex=1,
                    Value=66
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=2,
                    Value=126
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=3,
                    Value=33.5
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=4,
                    Value=136.5
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=5,
                    Value=23
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=6,
                    Value=271.5
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=7,
                    Value=17.5
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=8,
                    Value=31.7
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=9,
                    Value=208
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=10,
                    Value=139.3
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=11,
                    Value=90
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=12,
                    Value=118.4
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=13,
                    Value=40.4
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=14,
                    Value=413
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=15,
                    Value=51.8
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=16,
                    Value=22.2
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=17,
                    Value=67.7
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=18,
                    Value=76
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=19,
                    Value=73.5
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=20,
                    Value=77.5
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=21,
                    Value=76.5
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=22,
                    Value=70
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=23,
                    Value=76.5
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=24,
                    Value=76.5
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=25,
                    Value=30.5
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=26,
                    Value=55.5
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=27,
                    Value=53
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=28,
                    Value=32.5
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=29,
                    Value=83
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=30,
                    Value=58.5
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=31,
                    Value=42
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=32,
                    Value=44
                },

                new ValueByVoyageIndex
                {
                    VoyageIndex=33,
                    Value=265
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=34,
                    Value=1
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=35,
                    Value=8.5
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=36,
                    Value=11
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=37,
                    Value=0.5
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=38,
                    Value=0.67
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=39,
                    Value=214
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=40,
                    Value=70
                },

                new ValueByVoyageIndex
                {
                    VoyageIndex=41,
                    Value=66
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=42,
                    Value=126
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=43,
                    Value=33.5
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=44,
                    Value=136.5
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=45,
                    Value=23
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=46,
                    Value=271.5
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=47,
                    Value=17.5
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=48,
                    Value=31.7
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=49,
                    Value=208
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=50,
                    Value=139.3
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=51,
                    Value=90
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=52,
                    Value=118.4
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=53,
                    Value=40.4
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=54,
                    Value=413
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=55,
                    Value=51.8
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=56,
                    Value=22.2
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=57,
                    Value=67.7
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=58,
                    Value=76
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=59,
                    Value=73.5
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=60,
                    Value=77.5
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=61,
                    Value=76.5
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=62,
                    Value=70
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=63,
                    Value=76.5
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=64,
                    Value=76.5
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=65,
                    Value=30.5
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=66,
                    Value=55.5
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=67,
                    Value=53
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=68,
                    Value=32.5
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=69,
                    Value=83
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=70,
                    Value=58.5
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=71,
                    Value=42
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=72,
                    Value=44
                },

                new ValueByVoyageIndex
                {
                    VoyageIndex=73,
                    Value=265
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=74,
                    Value=1
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=75,
                    Value=8.5
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=76,
                    Value=11
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=77,
                    Value=0.5
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=78,
                    Value=0.67
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=79,
                    Value=214
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=80,
                    Value=70
                }
            };
            // Uses the same eighty indexes as the hours sample, each with value 0, so in the
            // designer this series lies flat along the axis.
            ShaftGenRunHrsCollection = new List<ValueByVoyageIndex>
            {
                new ValueByVoyageIndex
                {
                    VoyageIndex=1,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=2,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=3,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=4,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=5,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=6,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=7,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=8,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=9,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=10,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=11,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=12,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=13,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=14,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=15,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=16,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=17,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=18,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=19,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=20,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=21,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=22,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=23,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=24,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=25,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=26,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=27,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=28,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=29,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=30,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=31,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=32,
                    Value=0
                },

                new ValueByVoyageIndex
                {
                    VoyageIndex=33,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=34,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=35,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=36,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=37,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=38,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=39,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=40,
                    Value=0
                },

                new ValueByVoyageIndex
                {
                    VoyageIndex=41,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=42,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=43,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=44,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=45,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=46,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=47,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=48,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=49,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=50,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=51,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=52,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=53,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=54,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=55,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=56,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=57,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=58,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=59,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=60,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=61,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=62,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=63,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=64,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=65,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=66,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=67,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=68,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=69,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=70,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=71,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=72,
                    Value=0
                },

                new ValueByVoyageIndex
                {
                    VoyageIndex=73,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=74,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=75,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=76,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=77,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=78,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=79,
                    Value=0
                },
                new ValueByVoyageIndex
                {
                    VoyageIndex=80,
                    Value=0
                }
            };
            // Left empty on purpose for design time, so this series draws nothing in the designer.
            ShaftVoyUtilCollection = new List<ValueByVoyageIndex>
            {

            };
            // Built exactly like the legend in InitGraphDetails, with the same brush names, titles
            // and order, so the designer shows the run-time key.
            ShaftAlternatorLegends = new List<LegendDetailViewModel>
            {
                new LegendDetailViewModel
                {
                    BrushName = "BrushTeal",
                    Title = "SS Total Voyage Hours"
                },
                new LegendDetailViewModel
                {
                    BrushName = "BrushDarkPurple",
                    Title = "Shaft Utilization Target (S)"
                },
                new LegendDetailViewModel
                {
                    BrushName = "BrushOchre",
                    Title = "SS Shaft Gen Run Hours"
                },
                new LegendDetailViewModel
                {
                    BrushName = "BrushBrightRed",
                    Title = "Shaft Voyage Utilization (S)"
                }
            };
            #endregion
        }

        /// <summary>
        /// To Init Grid with Data
        /// </summary>
        void InitTargetList()
        {
            // TargetList is replaced with a new empty list first. The list is never null after
            // this, even when there is no ParameterDetail or no sub-category comments.
            TargetList = new List<SeempVesselMasterCommentViewModel>();

            // The chain of null and empty checks lets the screen open with an empty grid when
            // there are no comments. A null Entity on a non-null ParameterDetail is not covered
            // and would throw.
            if (ParameterDetail != null && ParameterDetail.Entity.SubCategoryComment != null && ParameterDetail.Entity.SubCategoryComment.Any())
            {
                // Each sub-category comment is wrapped in its own
                // SeempVesselMasterCommentViewModel that shares this view model's
                // NavigationContext. The grid order follows the order of the source collection.
                var orderTargetList = ParameterDetail.Entity.SubCategoryComment.Select(obj =>
                {
                    return new SeempVesselMasterCommentViewModel(obj, NavigationContext);
                }).ToList();

                // For example, with three sub-category comments and a non-blank default comment,
                // this loop writes the text three times, calls AddIsDirty three times and calls
                // the host three times before any handler is attached.
                foreach (var item in orderTargetList)
                {
                    // When the host passes a default comment, it is written into every
                    // sub-category item. The view model is then marked dirty and the host is told
                    // once per item, so the prefilled text counts as an unsaved edit.
                    // _raiseExternalCommand is only set when the view is editable, so on a
                    // read-only view the host gets no call.
                    if (_hasComments && !string.IsNullOrWhiteSpace(_comments))
                    {
                        item.SetDefaultComment(_comments);
                        // AddIsDirty is called on this view model, not on the item, so the screen
                        // itself is marked as having unsaved changes.
                        AddIsDirty();
                        // The host is called directly here, because the PropertyChanged handlers
                        // are attached only further down and would not report this write.
                        RaiseExtenalCommand();
                    }

                    TargetList.Add(item);
                }
            }
            // RollingAverage is cleared on every item, including items given the default comment.
            // This screen therefore never shows a rolling average from the loaded data.
            TargetList.ForEach(x => x.RollingAverage = default(float?));

            // SetStartMarkDirty runs after the default comments are applied, so the prefilled
            // values become the baseline for later change tracking. PropertyChanged handlers are
            // hooked up only after all setup has finished, so the setup itself raises no host
            // notification through them. Both steps happen only when the view is editable and
            // ParameterDetail exists.
            if (CanEditView && ParameterDetail != null)
            {
                // The parent takes its baseline before the items, and then it reports through the
                // same handler as the items do.
                ParameterDetail.SetStartMarkDirty();
                ParameterDetail.PropertyChanged += RaiseExternalChanges;

                // The baseline is taken after RollingAverage was cleared above, so the cleared
                // value is also part of that baseline.
                TargetList.ForEach(x => x.SetStartMarkDirty());
                // Handlers are attached only on the editable path, so items on a read-only view
                // never reach this view model. Cleanup later detaches these same handlers from the
                // items.
                TargetList.ForEach(x => x.PropertyChanged += RaiseExternalChanges);
            }
        }

        /// <summary>
        /// Any property change on the parent or on a comment item is forwarded to the host,
        /// whatever the property name.
        /// </summary>
        void RaiseExternalChanges(object sender, PropertyChangedEventArgs e)
        {
            // The sender and the property name are ignored, so a change to any property of the
            // parent or of any item triggers exactly one host call.
            RaiseExtenalCommand();
        }

        /// <summary>
        /// This method does nothing when no host callback was stored, which is the case on
        /// read-only views and at design time.
        /// </summary>
        void RaiseExtenalCommand()
        {
            // The field is assigned only in the constructor, so this check gives the same answer
            // for the whole life of the instance.
            if (_raiseExternalCommand != null)
            {
                _raiseExternalCommand();
            }
        }

        /// <summary>
        /// Releases what the constructor built: the parent detail, the grid items and their
        /// handlers, each chart series and the legend, and then base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // ParameterDetail is cleaned up, which releases it from this screen. Its
            // PropertyChanged handler is not removed here.
            if (ParameterDetail != null)
            {
                // Cleanup runs on the parent before the property is set to null.
                ParameterDetail.Cleanup();
                // With the property now null, a second call to Cleanup skips this block.
                ParameterDetail = null;
            }

            // This check lets Cleanup run on a design-time instance, where TargetList was never
            // assigned.
            if (TargetList != null)
            {
                // Handlers are detached before the items are cleared, so the items no longer hold
                // a reference back to this view model. ClearIsDirty resets their change state
                // before they are released.
                TargetList.ForEach(x => x.PropertyChanged -= RaiseExternalChanges);
                TargetList.ForEach(x => x.ClearIsDirty());
                // Clear empties the list in place, so any other holder of the same list instance
                // also sees it empty.
                TargetList.Clear();
                TargetList = null;
            }

            // Each series and the legend follow the same pattern: clear in place, then set to
            // null, behind a null check. That check matters at design time, where this series was
            // never assigned, and on a second Cleanup call.
            if (ShaftTargetUtilCollection != null)
            {
                ShaftTargetUtilCollection.Clear();
                ShaftTargetUtilCollection = null;
            }

            if (TotVoyHrsCollection != null)
            {
                // Cleared in place, like TargetList, before the reference is dropped.
                TotVoyHrsCollection.Clear();
                TotVoyHrsCollection = null;
            }

            if (ShaftGenRunHrsCollection != null)
            {
                // Handled the same way as the hours series above.
                ShaftGenRunHrsCollection.Clear();
                ShaftGenRunHrsCollection = null;
            }

            if (ShaftVoyUtilCollection != null)
            {
                // At design time this list is already empty, so Clear does nothing and only the
                // null assignment matters.
                ShaftVoyUtilCollection.Clear();
                ShaftVoyUtilCollection = null;
            }

            if (ShaftAlternatorLegends != null)
            {
                // The legend is cleared last among the collections, but nothing here depends on
                // that position.
                ShaftAlternatorLegends.Clear();
                ShaftAlternatorLegends = null;
            }

            // Base cleanup runs last, after this class has released its own collections and items.
            base.Cleanup();
        }
    }
}
