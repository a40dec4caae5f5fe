/*
 * Builds the state behind a steam plant target section from a navigation parameter: edit and
 * approve flags come from the parameter's edit permission and status, one comment row view model
 * is built per sub-category comment, and voyage summaries become a chart series of oil boiler
 * consumption. When editing is allowed, property changes on the parameter detail and on each row
 * are forwarded to an optional callback supplied by the caller. The parameterless constructor
 * fills a fixed sample series on the design navigation context. Cleanup detaches the row handlers,
 * clears row dirty state and releases the lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using System.ComponentModel;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.SubViews
{
    public class SteamPlantTargetViewModel : BaseViewModel
    {
        #region Private variables

        /// <summary>
        /// Stored only when CanEditView is true, so in read-only mode it stays null and
        /// RaiseExtenalCommand does nothing.
        /// </summary>
        Action _raiseExternalCommand;

        /// <summary>
        /// Set first in the constructor because InitTargetList reads it to decide whether change
        /// handlers are attached.
        /// </summary>
        public bool CanEditView
        {
            get
            {
                return _canEditView;
            }
            set
            {
                Set(() => CanEditView, ref _canEditView, value);
            }
        }

        #endregion

        /// <summary>
        /// Filled from param.SharedObj with an as-cast, so it is null when SharedObj is another
        /// type; InitTargetList then leaves TargetList empty.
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
        /// Set raises a change notification only when the list reference is replaced; rows added to
        /// the current list raise none.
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

        bool _isEditable;

        /// <summary>
        /// False when the view cannot be edited or the status is Submitted; true only for an
        /// editable view whose status is anything else.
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
        /// The comment flag and text are copied from the parameter and read by InitTargetList to
        /// prefill every row.
        /// </summary>
        private bool _isApproveVisible;
        bool _hasComments;
        string _comments;

        /// <summary>
        /// True only when the parameter status is Submitted, whether or not the view can be edited.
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

        bool _isApproveEditable;
        private bool _canEditView;
        private SeempVesselMasterCommentViewModel _parameterDetail;
        private List<SeempVesselMasterCommentViewModel> _targetList;
        private List<LegendDetailViewModel> _steamEconomiserLegends;
        private List<ValueByVoyageIndex> _oilBoilerConsCollection;

        /// <summary>
        /// True only for an editable view whose status is Submitted, so it is the opposite of
        /// IsEditable whenever editing is allowed.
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

        #region ctor

        /// <summary>
        /// With a null param nothing is set: every flag stays false and the lists stay null. For
        /// example, CanEditView true with status Submitted gives IsApproveEditable true and
        /// IsEditable false, while any other status gives false and true.
        /// </summary>
        public SteamPlantTargetViewModel(INavigationContext context, SeempNavParameter param, Action RaiseExternalCommandChange = null) : base(context)
        {
            if (param != null)
            {
                this.CanEditView = param.CanEditView;

                this.ParameterDetail = param.SharedObj as SeempVesselMasterCommentViewModel;
                IsApproveVisible = param.Status == SeempStatus.Submitted ? true : false;
                HasVoyageDetails = param.HasVoyageData;
                // These must be assigned before InitTargetList runs, because it reads them while
                // building each row.
                _hasComments = param.HasComments;
                _comments = param.Comments;

                if (this.CanEditView == false)
                {
                    IsApproveEditable = false;
                    IsEditable = false;
                }
                else
                {
                    // The callback is stored before InitTargetList, so a prefilled comment already
                    // fires it during construction.
                    _raiseExternalCommand = RaiseExternalCommandChange;
                    IsApproveEditable = IsApproveVisible == true ? true : false;
                    IsEditable = !IsApproveVisible;
                }

                InitTargetList();
                // This overwrites the HasVoyageDetails value taken from param.HasVoyageData, based
                // on whether any summaries were passed.
                InitGraphDetails(param.GraphDetails);
            }
        }

        /// <summary>
        /// CanEditView stays false here, so no handlers are attached and TargetList stays null;
        /// only the chart series and the legend are filled.
        /// </summary>
        public SteamPlantTargetViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            GetTargetList();
            IsEditable = true;
        }

        /// <summary>
        /// Numbers every summary in input order and then keeps only the BerthMain entries, so gaps
        /// are kept. Example: three summaries where only the first and third match give points at
        /// VoyageIndex 1 and 3.
        /// </summary>
        private void InitGraphDetails(List<VoyageSummarySeemp> graphDetails)
        {
            if (graphDetails != null && graphDetails.Any())
            {
                var count = 0;
                // The counter is incremented inside Select, and ToList runs the projection right
                // away, so each summary gets exactly one number starting at 1.
                var newcollection = graphDetails.Select(obj => new { VoyageIndex = ++count, Data = obj }).ToList();
                // object.Equals compares the boxed values and accepts null on either side; a null
                // SvsBoilCons becomes 0 through GetValueOrDefault.
                OilBoilerConsCollection = newcollection.Where(obj => object.Equals(obj.Data.PlaId, EnumsHelper.GetKeyValue(PositionActivityType.BerthMain))).Select(obj => new ValueByVoyageIndex() { VoyageIndex = obj.VoyageIndex, Value = obj.Data.SvsBoilCons.GetValueOrDefault() })
               .ToList();
                HasVoyageDetails = true;
            }
            else
            {
                HasVoyageDetails = false;
            }

            // The legend is assigned whether or not any voyage data was found, so the chart always
            // has its single entry.
            SteamEconomiserLegends = new List<LegendDetailViewModel>()
            {
                new LegendDetailViewModel() { BrushName ="BrushTeal", Title ="SS Oil Boiler Cons tons"}
            };
        }

        public List<ValueByVoyageIndex> OilBoilerConsCollection
        {
            get
            {
                return _oilBoilerConsCollection;
            }
            set
            {
                Set(() => OilBoilerConsCollection, ref _oilBoilerConsCollection, value);
            }
        }

        /// <summary>
        /// Fills an 80-point series indexed 1 to 80 with constant values, used only by the
        /// parameterless constructor.
        /// </summary>
        private void GetTargetList()
        {
            OilBoilerConsCollection = new List<ValueByVoyageIndex>()
            {
                new ValueByVoyageIndex() { VoyageIndex = 1, Value =0 },
                new ValueByVoyageIndex() { VoyageIndex = 2, Value =0 },
                new ValueByVoyageIndex() { VoyageIndex = 3, Value =0 },
                new ValueByVoyageIndex() { VoyageIndex = 4, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 5, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 6, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 7, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 8, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 9, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 10, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 11, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 12, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 13, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 14, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 15, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 16, Value = 0.2 },
                new ValueByVoyageIndex() { VoyageIndex = 17, Value = 0.1 },
                new ValueByVoyageIndex() { VoyageIndex = 18, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 19, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 20, Value =0.8 },
                new ValueByVoyageIndex() { VoyageIndex = 21, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 22, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 23, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 24, Value = 0.5 },
                new ValueByVoyageIndex() { VoyageIndex = 25, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 26, Value = 0.1 },
                new ValueByVoyageIndex() { VoyageIndex = 27, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 28, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 29, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 30, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 31, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 32, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 33, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 34, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 35, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 36, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 37, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 38, Value = 0.1 },
                new ValueByVoyageIndex() { VoyageIndex = 39, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 40, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 41, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 42, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 43, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 44, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 45, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 46, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 47, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 48, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 49, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 50, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 51, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 52, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 53, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 54, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 55, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 56, Value = 0.2 },
                new ValueByVoyageIndex() { VoyageIndex = 57, Value = 0.1 },
                new ValueByVoyageIndex() { VoyageIndex = 58, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 59, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 60, Value = 0.8 },
                new ValueByVoyageIndex() { VoyageIndex = 61, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 62, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 63, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 64, Value = 0.5 },
                new ValueByVoyageIndex() { VoyageIndex = 65, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 66, Value = 0.1 },
                new ValueByVoyageIndex() { VoyageIndex = 67, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 68, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 69, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 70, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 71, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 72, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 73, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 74, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 75, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 76, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 77, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 78, Value = 0.1 },
                new ValueByVoyageIndex() { VoyageIndex = 79, Value = 0 },
                new ValueByVoyageIndex() { VoyageIndex = 80, Value = 0 },
            };



            // Same single legend entry as InitGraphDetails, so both constructors show the same
            // chart key.
            SteamEconomiserLegends = new List<LegendDetailViewModel>()
            {
                new LegendDetailViewModel() { BrushName ="BrushTeal", Title ="SS Oil Boiler Cons tons"}
            };
        }

        public List<LegendDetailViewModel> SteamEconomiserLegends
        {
            get
            {
                return _steamEconomiserLegends;
            }
            set
            {
                Set(() => SteamEconomiserLegends, ref _steamEconomiserLegends, value);
            }
        }

        /// <summary>
        /// Always replaces TargetList with a new list, so it is empty rather than null when
        /// ParameterDetail, its entity comments or the comment list are missing.
        /// </summary>
        private void InitTargetList()
        {
            TargetList = new List<SeempVesselMasterCommentViewModel>();

            if (ParameterDetail != null && ParameterDetail.Entity.SubCategoryComment != null && ParameterDetail.Entity.SubCategoryComment.Any())
            {
                foreach (var comment in ParameterDetail.Entity.SubCategoryComment)
                {
                    var vm = new SeempVesselMasterCommentViewModel(comment, NavigationContext, false);
                    // When a shared comment exists, every row gets it as its default, and
                    // AddIsDirty and the callback run once per row; three rows mean three calls
                    // each.
                    if (_hasComments && !string.IsNullOrWhiteSpace(_comments))
                    {
                        vm.SetDefaultComment(_comments);
                        AddIsDirty();
                        RaiseExtenalCommand();
                    }
                    TargetList.Add(vm);
                }
            }

            // TargetValueWithUnit and RollingAverage are cleared on every row after construction;
            // on an empty list nothing happens.
            TargetList.ForEach(x => x.TargetValueWithUnit = null);
            TargetList.ForEach(x => x.RollingAverage = null);
            // Handlers are attached only after the default comments and cleared values are set, so
            // those earlier changes never reach RaiseExternalChanges.
            if (this.CanEditView)
            {
                if (ParameterDetail != null)
                {
                    ParameterDetail.SetStartMarkDirty();
                    // Any property change on the detail, whatever its name, is forwarded to the
                    // callback.
                    ParameterDetail.PropertyChanged += RaiseExternalChanges;
                }
                // Each row is marked before its handler is attached, matching the order used for
                // ParameterDetail.
                TargetList.ForEach(x => x.SetStartMarkDirty());
                TargetList.ForEach(x => x.PropertyChanged += RaiseExternalChanges);
            }
        }
        
        private bool _hasVoyageDetails;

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

        /// <summary>
        /// The sender and property name are ignored; every notification becomes one callback call.
        /// </summary>
        private void RaiseExternalChanges(object sender, PropertyChangedEventArgs e)
        {
            RaiseExtenalCommand();
        }

        /// <summary>
        /// The null check is needed because the callback parameter is optional and is not stored
        /// for read-only views.
        /// </summary>
        private void RaiseExtenalCommand()
        {
            if (_raiseExternalCommand != null)
            {
                _raiseExternalCommand();
            }
        }

        #endregion

        #region clean up

        /// <summary>
        /// Handlers are removed before the rows are cleared so released rows no longer call back
        /// into this view model. Each property is set to null through Set, which raises its change
        /// notification, and base.Cleanup runs last.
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
                // Each row's dirty state is cleared before the list is emptied, while the rows are
                // still reachable.
                TargetList.ForEach(x => x.ClearIsDirty());
                TargetList.Clear();
                TargetList = null;
            }

            if (OilBoilerConsCollection != null)
            {
                OilBoilerConsCollection.Clear();
                OilBoilerConsCollection = null;
            }

            if (SteamEconomiserLegends != null)
            {
                SteamEconomiserLegends.Clear();
                SteamEconomiserLegends = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
