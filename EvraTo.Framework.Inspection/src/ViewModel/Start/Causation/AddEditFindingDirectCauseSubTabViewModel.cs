/*
 * Drives the direct-cause sub tab of a findings dialog. On construction it loads the options for
 * the DCSA and DCSC lookup groups from the marine API in one request and builds them into a tree
 * of FindingRootCauseViewModel nodes in DirectCause. When a source id and a vessel id are both
 * known, it then overlays previously saved causation detail onto those nodes. Each node reports a
 * tick change through RaiseRootCauseAnswerChanged, which keeps SelectedDirectCause in step, drives
 * the two "other" comment fields and notifies the owning dialog. Validity depends on the selection
 * only when the parameter makes direct cause mandatory, and GetCausationDetailsList gathers the
 * save payload from the tree.
 */
namespace EvraTo.Framework.Inspection.ViewModel.Start.Causation
{
    using GalaSoft.MvvmLight;
    using Microsoft.Practices.ObjectBuilder2;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Marine.Common;
    using EvraTo.Framework.Common.Model.Marine.HazOcc;
    using EvraTo.Framework.Common.Module.ViewModel;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Inspection.ViewModel.Data;
    using static EvraTo.Framework.Inspection.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Inspection.ViewModel.Start.Findings;
    using FindingEnumerations = EvraTo.Framework.Inspection.ViewModel.Data.Enumerations;
    using ModelEnumerations = EvraTo.DataServices.Shared.Enumerations;

    public class AddEditFindingDirectCauseSubTabViewModel : EvraTo.Framework.Common.Module.Patterns.Tabs.TabItemViewModel<FindingsDialogParameters>
    {

        #region Private members

        /// <summary>
        /// Callback supplied by the owning dialog; it is invoked after every answer or comment
        /// change and is cleared first in Cleanup.
        /// </summary>
        private Action _externalChanges;
        /// <summary>
        /// Taken from the parameter's DefId, or empty when that is blank; it stays null when no
        /// parameter is given. Saved detail is loaded only when this and the vessel id are both
        /// non-blank.
        /// </summary>
        private string _sourceId;
        private string _vesselId;
        private ExpanderHeaderViewModel _subStandardActsHeader;
        private ExpanderHeaderViewModel _subStandardConditionsHeader;
        private bool _isOtherActEnabled;
        private bool _isOtherConditionEnabled;
        /// <summary>
        /// Full option tree for both lookup groups, with the DCSA group's nodes added before the
        /// DCSC group's.
        /// </summary>
        private EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<FindingRootCauseViewModel> _directCause;
        /// <summary>
        /// Holds separate view models for the ticked causes, built from each cause's entity and
        /// matched by IadId, not the node instances in DirectCause.
        /// </summary>
        private EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<FindingRootCauseViewModel> _selectedDirectCause;
        /// <summary>
        /// Written directly by UpdateOtherDetailsEnability to avoid the setter, so loading a node's
        /// comment does not push it back into the tree or notify the owner.
        /// </summary>
        private string _subStandardConditionComment;
        private string _subStandardActComment;
        private bool _isViewMode;

        #endregion

        #region Properties
        public ExpanderHeaderViewModel SubStandardActsHeader
        {
            get { return _subStandardActsHeader; }
            set { Set(() => SubStandardActsHeader, ref _subStandardActsHeader, value); }
        }

        public ExpanderHeaderViewModel SubStandardConditionsHeader
        {
            get { return _subStandardConditionsHeader; }
            set { Set(() => SubStandardConditionsHeader, ref _subStandardConditionsHeader, value); }
        }

        public bool IsOtherActEnabled
        {
            get { return _isOtherActEnabled; }
            set { Set(() => IsOtherActEnabled, ref _isOtherActEnabled, value); }
        }

        public bool IsOtherConditionEnabled
        {
            get { return _isOtherConditionEnabled; }
            set { Set(() => IsOtherConditionEnabled, ref _isOtherConditionEnabled, value); }
        }

        public SpecialisedObservableCollection<FindingRootCauseViewModel> DirectCause
        {
            get { return _directCause; }
            set { Set(() => DirectCause, ref _directCause, value); }
        }

        public SpecialisedObservableCollection<FindingRootCauseViewModel> SelectedDirectCause
        {
            get { return _selectedDirectCause; }
            set
            {
                Set(() => SelectedDirectCause, ref _selectedDirectCause, value);
            }
        }

        public string SubStandardConditionComment
        {
            get { return _subStandardConditionComment; }
            set
            {
                // Set returns true only when the value actually changes, so the comment is pushed
                // into the tree and the owner is notified only on a real edit.
                if (Set(() => SubStandardConditionComment, ref _subStandardConditionComment, value))
                {
                    SetCommentsSave();
                    RaiseExternalCommandChanges();
                }

            }
        }

        public string SubStandardActComment
        {
            get { return _subStandardActComment; }
            set
            {
                if (Set(() => SubStandardActComment, ref _subStandardActComment, value))
                {
                    SetCommentsSave();
                    RaiseExternalCommandChanges();
                }
            }
        }
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set
            {
                Set(() => IsViewMode, ref _isViewMode, value);
            }
        }

        /// <summary>
        /// When direct cause is not mandatory this returns true without consulting base.IsValid or
        /// touching IsTabValid. Otherwise it also updates IsTabValid as a side effect. For example,
        /// if the only selected entry has IsDeleted set, the tab is invalid.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                bool validState = true;

                if (Parameter == null || !Parameter.IsRootAndDirectCauseMandatory) return validState;

                validState = SelectedDirectCause != null && SelectedDirectCause.Any(x => !x.IsDeleted);

                IsTabValid = validState;

                return base.IsValid && validState;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The tab is titled "DIRECT CAUSE" and is created as optional and closable.
        /// </summary>
        public AddEditFindingDirectCauseSubTabViewModel(INavigationContext context, FindingsDialogParameters parameter, Action externalCommandChanges) : base(context, "DIRECT CAUSE", isOptional: true, canClose: true)
        {
            if (parameter != null)
            {
                Parameter = parameter;
                _sourceId = !string.IsNullOrWhiteSpace(parameter.DefId) ? parameter.DefId : string.Empty;
                _vesselId = !string.IsNullOrWhiteSpace(parameter.VesselId) ? parameter.VesselId : string.Empty;
                IsViewMode = parameter.IsInViewMode;

            }

            // Both collections exist before loading starts, so the load and the tick callbacks
            // never meet a null list.
            DirectCause = new EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<FindingRootCauseViewModel>(NavigationContext);
            SelectedDirectCause = new EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<FindingRootCauseViewModel>(NavigationContext);
            _externalChanges = externalCommandChanges;
            // The load is started but not awaited, so the constructor returns before DirectCause
            // is filled and the collection populates later.
            var task = InitialiseDirectCause();
        }
        #endregion

        #region Override methods
        /// <summary>
        /// Applies the same rule as IsValid, but also shows a warning alert to the user when no
        /// non-deleted direct cause is selected. When the cause is not mandatory it returns true
        /// without calling base.Validate.
        /// </summary>
        public override bool Validate()
        {
            if (Parameter == null || !Parameter.IsRootAndDirectCauseMandatory) return true;

            bool validState = true;

            validState = SelectedDirectCause != null && SelectedDirectCause.Any(x => !x.IsDeleted);

            if (!validState)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("At least one {0} is mandatory.", "Direct Cause"));
            }

            IsTabValid = validState;
            return base.Validate() && validState;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Order matters. The option tree must exist before saved detail can be applied, because
        /// GetMarineCausationDetail does nothing when DirectCause is empty. The start mark runs
        /// last, after saved answers are in place. Each step asks for its own current cancellation
        /// token.
        /// </summary>
        private async Task InitialiseDirectCause()
        {
            InitialiseHeaders();
            await GetDirectCauses(GetCurrentCancellationToken());
            await GetMarineCausationDetail(GetCurrentCancellationToken());
            SetDirectCauseStartMarkDirty();
        }

        /// <summary>
        /// Headers are created only when missing, so a repeat call keeps the existing instances.
        /// </summary>
        private void InitialiseHeaders()
        {
            if (_subStandardActsHeader == null)
            {
                SubStandardActsHeader = new ExpanderHeaderViewModel(NavigationContext, ModelEnumerations.EnumsHelper.GetDescription(FindingCausationLookup.DCSA));
            }

            if (_subStandardConditionsHeader == null)
            {
                SubStandardConditionsHeader = new ExpanderHeaderViewModel(NavigationContext, ModelEnumerations.EnumsHelper.GetDescription(FindingCausationLookup.DCSC));
            }
        }

        /// <summary>
        /// Skipped in view mode; otherwise called on every top-level node.
        /// </summary>
        private void SetDirectCauseStartMarkDirty()
        {
            if (!_isViewMode) DirectCause.ForEach(x => x.SetDefectCauseStartMarkDirty());
        }

        /// <summary>
        /// Both group keys go into one request; GetDirectCauses later splits the response by
        /// LookupCode.
        /// </summary>
        private List<string> GetLookupCodes()
        {
            return new List<string> {
                    ModelEnumerations.EnumsHelper.GetKeyValue(FindingCausationLookup.DCSA),
                    ModelEnumerations.EnumsHelper.GetKeyValue(FindingCausationLookup.DCSC)
            };
        }

        /// <summary>
        /// AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy state is
        /// released on success, cancellation or error. A cancellation leaves result null, so
        /// nothing is applied.
        /// </summary>
        private async Task GetMarineCausationDetail(CancellationToken cancellationToken)
        {
            if (!(string.IsNullOrWhiteSpace(_sourceId)) && !string.IsNullOrWhiteSpace(_vesselId))
            {
                AddIsBusy();
                MarineCausationDetailRequest request = new MarineCausationDetailRequest()
                {
                    SourceId = _sourceId,
                    VesId = _vesselId,
                    VlkIdSourceType = ModelEnumerations.EnumsHelper.GetKeyValue(Common.Module.ViewModel.Data.Enumerations.CausationSource.HazOccCause)
                };

                List<MarineCausationDetail> result = null;

                try
                {
                    result = await VMService.DataService.SSMarineAPI.GetMarineCausationDetail(request, cancellationToken);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                if (result != null && result.Any() && DirectCause != null && DirectCause.Any())
                {
                    // Every returned detail is offered to every top-level node. For example, 3
                    // details and 2 nodes give 6 calls to SetMarineCausationDetailEntity.
                    result.ForEach(x =>
                    {
                        DirectCause.ForEach(parent =>
                        {
                            parent.SetMarineCausationDetailEntity(x);
                        });
                    });
                }
            }
        }

        /// <summary>
        /// Loads the option rows for both groups; rows whose LookupCode matches neither group key
        /// are not added.
        /// </summary>
        private async Task GetDirectCauses(CancellationToken token)
        {
            AddIsBusy();

            HazOccStatDetailRequest request = new HazOccStatDetailRequest()
            {
                LookupCodes = GetLookupCodes()
            };

            List<HazOccStatDetailResponse> result = null;
            try
            {
                result = await VMService.DataService.SSMarineAPI.GetHazOccStatDetail(request, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (result != null && result.Any())
            {
                // The DCSA group is added before the DCSC group, and this fixes the order of
                // DirectCause and of the saved output.
                DirectCause.AddRange(InitialiseDefectCause(result.Where(x => x.LookupCode.Equals(ModelEnumerations.EnumsHelper.GetKeyValue(FindingCausationLookup.DCSA))).ToList()));
                DirectCause.AddRange(InitialiseDefectCause(result.Where(x => x.LookupCode.Equals(ModelEnumerations.EnumsHelper.GetKeyValue(FindingCausationLookup.DCSC))).ToList()));
            }
        }

        /// <summary>
        /// Builds top-level nodes from rows with a blank IdaParent. With grouping enabled,
        /// top-level rows that have no children are collected under a synthetic "Others" header
        /// carrying the first row's lookup code, and top-level rows that do have children become
        /// their own nodes. Each node's ExternalChanges is wired to RaiseRootCauseAnswerChanged.
        /// </summary>
        private SpecialisedObservableCollection<FindingRootCauseViewModel> InitialiseDefectCause(List<HazOccStatDetailResponse> result, bool isOthersGroupingEnabled = false)
        {
            SpecialisedObservableCollection<FindingRootCauseViewModel> observable = new SpecialisedObservableCollection<FindingRootCauseViewModel>();

            if (isOthersGroupingEnabled && result != null && result.Any())
            {
                var headerCode = result.FirstOrDefault().LookupCode;
                FindingRootCauseViewModel header = new FindingRootCauseViewModel(this.NavigationContext, new HazOccStatDetailResponse()
                {
                    LongDescription = "Others",
                    LookupCode = headerCode
                })
                {
                    ExternalChanges = RaiseRootCauseAnswerChanged
                };
                header.AddChildren(result.Where(x => !IsParent(x, result) && string.IsNullOrWhiteSpace(x.IdaParent)).ToList(), true);
                observable.Add(header);


                observable.AddRange(new SpecialisedObservableCollection<FindingRootCauseViewModel>(NavigationContext, result.Where(rootCause => IsParent(rootCause, result) && String.IsNullOrWhiteSpace(rootCause.IdaParent)).Select(
            rootCause =>
                new FindingRootCauseViewModel(NavigationContext, rootCause) { ExternalChanges = RaiseRootCauseAnswerChanged }
                )));
            }
            else if (result != null && result.Any())
            {

                observable.AddRange(new SpecialisedObservableCollection<FindingRootCauseViewModel>(NavigationContext, result.Where(rootCause => String.IsNullOrWhiteSpace(rootCause.IdaParent)).Select(
            rootCause =>
                new FindingRootCauseViewModel(NavigationContext, rootCause) { ExternalChanges = RaiseRootCauseAnswerChanged }
                )));

            }

            // Each top-level node is given the full list of rows that have a parent, not only its
            // own children; this method does not filter them by parent. For example, rows A and B
            // (no parent) and A1 (parent A) give nodes A and B, and each is passed [A1].
            if (observable != null && observable.Any())
            {
                observable.ForEach(factor =>
                {
                    factor.AddChildren(result.Where(rootCause => !string.IsNullOrWhiteSpace(rootCause.IdaParent)).ToList());
                });
            }

            return observable;
        }

        /// <summary>
        /// True only for a top-level row whose IadId appears as some row's IdaParent. For example,
        /// a row with IadId "1" and no parent, alongside a row with IdaParent "1", is a parent.
        /// </summary>
        private Boolean IsParent(HazOccStatDetailResponse source, List<HazOccStatDetailResponse> result)
        {
            if (
                   source != null &&
                   string.IsNullOrWhiteSpace(source.IdaParent) &&
                   result != null && result.Any(child => child.IdaParent == source.IadId)
               )
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Runs when any node's answer changes. The selection is synced before the owner is
        /// notified, so the validity that RaiseExternalCommandChanges recomputes sees the updated
        /// list.
        /// </summary>
        private void RaiseRootCauseAnswerChanged(FindingRootCauseViewModel child)
        {
            // Update selected
            UpdateSelectedCauses(child);
            UpdateOtherDetailsEnability(child);
            RaiseExternalCommandChanges();
        }

        private void UpdateSelectedCauses(FindingRootCauseViewModel cause)
        {
            if (cause != null)
            {
                // A cause already in the list is removed only when it has been unticked. A cause
                // that is not in the list is added only when it is ticked.
                if (_selectedDirectCause != null && _selectedDirectCause.Any(rootCause => rootCause.IadId == cause.IadId))
                {
                    if (!cause.BitValue.GetValueOrDefault())
                    {
                        var causeUpdate = _selectedDirectCause.FirstOrDefault(rootCause => rootCause.IadId == cause.IadId);
                        if (causeUpdate != null)
                        {
                            _selectedDirectCause.Remove(causeUpdate);
                        }
                    }
                }
                else if (cause.BitValue.GetValueOrDefault())
                {
                    // A new view model is built from the cause's entity, copying its description
                    // and lookup code, so SelectedDirectCause never holds the tree's own node.
                    _selectedDirectCause.Add(new FindingRootCauseViewModel(NavigationContext, cause.Entity) { LongDescription = cause.LongDescription, LookupCode = cause.LookupCode });
                }
            }
        }

        /// <summary>
        /// Reacts only to the two "other" option ids. Ticking one enables its comment field, except
        /// in view mode, and loads the node's comment. Unticking it clears both the field and the
        /// node's Comments.
        /// </summary>
        private void UpdateOtherDetailsEnability(FindingRootCauseViewModel child)
        {
            if (child != null)
            {
                if (child.IadId.Equals(ModelEnumerations.EnumsHelper.GetKeyValue(FindingsOtherQuestionLookup.OthersSubstandardAct)))
                {
                    IsOtherActEnabled = !_isViewMode && child.BitValue.GetValueOrDefault();

                    if (child.BitValue.GetValueOrDefault()) _subStandardActComment = child.Comments;
                    else
                    {
                        _subStandardActComment = null; child.Comments = null;
                    }
                    // The backing field was set directly, so the change must be raised by hand for
                    // the bound comment box to refresh.
                    RaisePropertyChanged(() => SubStandardActComment);
                }
                else if (child.IadId.Equals(ModelEnumerations.EnumsHelper.GetKeyValue(FindingsOtherQuestionLookup.OthersSubstandardConditions)))
                {
                    IsOtherConditionEnabled = !_isViewMode && child.BitValue.GetValueOrDefault();

                    if (child.BitValue.GetValueOrDefault()) _subStandardConditionComment = child.Comments;
                    else
                    {
                        _subStandardConditionComment = null; child.Comments = null;
                    }
                    RaisePropertyChanged(() => SubStandardConditionComment);
                }
            }
        }

        /// <summary>
        /// Notifies the owner first, then recomputes IsTabValid; when the cause is mandatory,
        /// IsValid also sets IsTabValid itself.
        /// </summary>
        private void RaiseExternalCommandChanges()
        {
            if (_externalChanges != null)
            {
                _externalChanges();
            }

            IsTabValid = IsValid;
        }

        /// <summary>
        /// A typed comment is pushed into the tree only while its "other" option is enabled. Each
        /// group is searched on its own by lookup code.
        /// </summary>
        private void SetCommentsSave()
        {
            // Comments by other options
            if (IsOtherActEnabled)
                AddCommentsToList(DirectCause.Where(x => x.LookupCode.Equals(ModelEnumerations.EnumsHelper.GetKeyValue(FindingCausationLookup.DCSA))).ToList(), ModelEnumerations.EnumsHelper.GetKeyValue(FindingsOtherQuestionLookup.OthersSubstandardAct), _subStandardActComment);
            if (IsOtherConditionEnabled)
                AddCommentsToList(DirectCause.Where(x => x.LookupCode.Equals(ModelEnumerations.EnumsHelper.GetKeyValue(FindingCausationLookup.DCSC))).ToList(), ModelEnumerations.EnumsHelper.GetKeyValue(FindingsOtherQuestionLookup.OthersSubstandardConditions), _subStandardConditionComment);
        }

        /// <summary>
        /// If the "other" option is a top-level node in the list, its Comments is set directly.
        /// Otherwise, when any node has children, each node is asked to place the comment through
        /// SetOtherComments. If neither holds, the comment is not stored in the tree.
        /// </summary>
        private void AddCommentsToList(List<FindingRootCauseViewModel> result, string otherQuestionIadId, string comments)
        {
            if (result != null && result.Any(x => !string.IsNullOrWhiteSpace(x.IadId) && otherQuestionIadId.Equals(x.IadId)))
            {
                result.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.IadId) && otherQuestionIadId.Equals(x.IadId)).Comments = comments;
            }
            else if (result != null && result.Any(x => x.Children != null && x.Children.Any()))
            {
                result.ForEach(x =>
                {
                    x.SetOtherComments(otherQuestionIadId, comments);
                });
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Concatenates each top-level node's SetSave output in DirectCause order; it relies on
        /// DirectCause, which Cleanup sets to null.
        /// </summary>
        public List<MarineCausationDetail> GetCausationDetailsList()
        {
            List<MarineCausationDetail> causationDetails = new List<MarineCausationDetail>();
            DirectCause.ForEach(x => causationDetails.AddRange(x.SetSave()));
            return causationDetails;
        }
        #endregion


        #region Clean Up
        /// <summary>
        /// The callback is dropped first so nothing reaches the owner during teardown. Each header
        /// and collection is cleaned up and then nulled through its field, so no property change is
        /// raised.
        /// </summary>
        public override void Cleanup()
        {
            _externalChanges = null;
            if (_subStandardActsHeader != null)
            {
                _subStandardActsHeader.Cleanup();
                _subStandardActsHeader = null;
            }

            if (_subStandardConditionsHeader != null)
            {
                _subStandardConditionsHeader.Cleanup();
                _subStandardConditionsHeader = null;
            }

            if (_directCause != null)
            {
                _directCause.Cleanup();
                _directCause = null;
            }

            if (_selectedDirectCause != null)
            {
                _selectedDirectCause.Cleanup();
                _selectedDirectCause = null;
            }

            base.Cleanup();

        }
        #endregion
    }
}
