/*
 * Backs a "DIRECT CAUSE" sub-tab in which the user ticks substandard acts and conditions that
 * caused a defect, and turns the ticks into causation detail records for saving. The constructor
 * starts InitialiseAsync without awaiting it. That call loads the lookup answers for both groups
 * into a tree of cause view models and then lays any details already saved for this defect and
 * vessel over that tree. Each cause calls back RaiseRootCauseAnswerChanged when its answer
 * changes, which keeps a separate selected list and the "Others" comment state current and then
 * notifies the owner through ExternalChanges.
 */
using Microsoft.Practices.ObjectBuilder2;
using BrameZo.Common.Module.ViewModel.Causation;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Causation
{
 public partial class DirectCauseSubTabViewModel : TabItemViewModel
 {
  /// <summary>
  /// Only when causation is mandatory does this getter consult base.IsValid, and only then does it
  /// update IsTabValid as a side effect of being read; otherwise it returns true at once.
  /// </summary>
  public override bool IsValid
  {
   get
   {
    var isValid = true;
    if (!_isDefectCausationMandatory)
     return isValid;
    // Deleted selections do not count, so a list holding only deleted entries fails the check.
    isValid = SelectedDirectCause != null && SelectedDirectCause.Any(x => !x.IsDeleted);
    IsTabValid = isValid;
    return base.IsValid && isValid;
   }
  }

  /// <summary>
  /// Invoked after every answer change that reaches RaiseRootCauseAnswerChanged, and set to null by
  /// Cleanup.
  /// </summary>
  public System.Action ExternalChanges;

  #region Private Fields
  private readonly string _sourceId;
  private readonly string _vesselId;
  private bool _isDefectCausationMandatory;
  private ExpanderHeaderViewModel _subStandardActsHeader;
  private ExpanderHeaderViewModel _subStandardConditionsHeader;
  private bool _isOtherActEnabled;
  private bool _isOtherConditionEnabled;
  private SpecialisedObservableCollection<DefectRootCauseViewModel> _directCause;
  /// <summary>
  /// Holds copies built from the ticked causes' entities, matched to them by IadId rather than by
  /// reference.
  /// </summary>
  private SpecialisedObservableCollection<DefectRootCauseViewModel> _selectedDirectCause;
  private string _subStandardConditionComment;
  private string _subStandardActComment;
  private bool _isViewMode;
  #endregion
  /// <summary>
  /// Both collections are created before InitialiseAsync runs because the loads append to
  /// DirectCause. The returned task is discarded, so the constructor returns before any data has
  /// arrived.
  /// </summary>
  public DirectCauseSubTabViewModel(INavigationContext context, string defectWorkOrderId, string vesselId, bool isViewMode, bool isDefectCausationMandatory = false)
   : base(context, "DIRECT CAUSE", true, true)
  {
   _sourceId = defectWorkOrderId;
   _vesselId = vesselId;
   IsViewMode = isViewMode;
   DirectCause = new SpecialisedObservableCollection<DefectRootCauseViewModel>(NavigationContext);
   SelectedDirectCause = new SpecialisedObservableCollection<DefectRootCauseViewModel>(NavigationContext);
   _isDefectCausationMandatory = isDefectCausationMandatory;
   var _t = InitialiseAsync();
  }
  /// <summary>
  /// The order matters: saved details can only be applied to causes that GetDirectCauses has
  /// already built, and the dirty-start marking runs last, after both loads have filled the tree.
  /// </summary>
  public override async Task InitialiseAsync()
  {
   InitialiseHeaders();
   await GetDirectCauses(GetCurrentCancellationToken());
   await GetMarineCausationDetail(GetCurrentCancellationToken());
   SetDirectCauseStartMarkDirty();
  }
  /// <summary>
  /// Applies the same rule as IsValid but also shows an error alert; when causation is not
  /// mandatory it returns true without calling base.Validate.
  /// </summary>
  public override bool Validate()
  {
   var isValid = true;
   if (!_isDefectCausationMandatory)
    return isValid;
   isValid = SelectedDirectCause != null && SelectedDirectCause.Any(x => !x.IsDeleted);
   if (!isValid)
   {
    VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("At least one {0} is mandatory.", "Direct Cause"));
   }
   IsTabValid = isValid;
   return base.Validate() && isValid;
  }
  #region Supporting Methods
  /// <summary>
  /// Headers are created only when missing, so running this again keeps the existing instances.
  /// </summary>
  private void InitialiseHeaders()
  {
   if (_subStandardActsHeader == null)
   {
    SubStandardActsHeader = new ExpanderHeaderViewModel(NavigationContext, DefectCausationLookup.DEFACT.GetDescription());
   }
   if (_subStandardConditionsHeader == null)
   {
    SubStandardConditionsHeader = new ExpanderHeaderViewModel(NavigationContext, DefectCausationLookup.DEFCON.GetDescription());
   }
  }
  /// <summary>
  /// Both group codes go in one request, so a single call fetches the acts and the conditions.
  /// </summary>
  private List<string> GetLookupCodes()
  {
   var codes = new List<string>
   {
    EnumsHelper.GetKeyValue(DefectCausationLookup.DEFACT),
    EnumsHelper.GetKeyValue(DefectCausationLookup.DEFCON)
   };
   return codes;
  }
  /// <summary>
  /// Skipped in view mode.
  /// </summary>
  private void SetDirectCauseStartMarkDirty()
  {
   if (!_isViewMode)
    DirectCause.ForEach(x => x.SetDefectCauseStartMarkDirty());
  }
  /// <summary>
  /// Does nothing unless both ids are non-blank. Every returned detail is offered to every
  /// top-level cause, so 3 details and 4 causes make 12 calls.
  /// </summary>
  private async Task GetMarineCausationDetail(CancellationToken cancellationToken)
  {
   if (!string.IsNullOrWhiteSpace(_sourceId) && !string.IsNullOrWhiteSpace(_vesselId))
   {
    AddIsBusy();
    var request = new MarineCausationDetailRequest()
    {
     SourceId = _sourceId,
     VesId = _vesselId,
     VlkIdSourceType = EnumsHelper.GetKeyValue(CausationSource.Defect)
    };
    List<MarineCausationDetail> result = null;
    try
    {
     result = await VMService.DataService.SSMarineAPI.GetMarineCausationDetail(request, cancellationToken);
    }
    catch (System.OperationCanceledException) { }
    finally
    {
     // Running in finally keeps AddIsBusy and RemoveIsBusy paired even when the call is cancelled
     // or throws.
     RemoveIsBusy();
    }
    if (result != null && result.Any() && DirectCause != null && DirectCause.Any())
    {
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
  /// A cancelled or empty response leaves DirectCause unchanged. Acts are added first without
  /// "Others" grouping and conditions after them with it, and that order carries through to
  /// GetCausationDetailsList.
  /// </summary>
  private async Task GetDirectCauses(CancellationToken token)
  {
   AddIsBusy();
   var request = new HazOccStatDetailRequest()
   {
    LookupCodes = GetLookupCodes(),
   };
   List<HazOccStatDetailResponse> result = null;
   try
   {
    result = await VMService.DataService.SSMarineAPI.GetHazOccStatDetail(request, token);
   }
   catch (System.OperationCanceledException) { }
   finally
   {
    RemoveIsBusy();
   }
   if (result != null && result.Any())
   {
    DirectCause.AddRange(InitialiseDefectCause(((result.Where(x => x.LookupCode.Equals(EnumsHelper.GetKeyValue(DefectCausationLookup.DEFACT))).ToList())), false));
    DirectCause.AddRange(InitialiseDefectCause(((result.Where(x => x.LookupCode.Equals(EnumsHelper.GetKeyValue(DefectCausationLookup.DEFCON))).ToList())), true));
   }
  }
  /// <summary>
  /// Example with records A (no parent), B (no parent) and C (parent A). With grouping, A is a
  /// parent and B is not, so the top level is an "Others" node holding B, followed by A. Without
  /// grouping the top level is A, B. In both cases every top-level node is then offered C.
  /// </summary>
  private SpecialisedObservableCollection<DefectRootCauseViewModel> InitialiseDefectCause(List<HazOccStatDetailResponse> result, bool isOthersGroupingEnabled = false)
  {
   var causes = new SpecialisedObservableCollection<DefectRootCauseViewModel>();
   if (isOthersGroupingEnabled && result != null && result.Any())
   {
    var others = new DefectRootCauseViewModel(NavigationContext, new HazOccStatDetailResponse()
    {
     LongDescription = "Others",
     LookupCode = result.FirstOrDefault().LookupCode
    }, false)
    {
     // The synthetic node is wired to the same callback as the real causes, so ticks inside it
     // update the selection too.
     ExternalChanges = RaiseRootCauseAnswerChanged
    };
    others.AddChildren(result.Where(x => !IsParent(x, result) && string.IsNullOrWhiteSpace(x.IdaParent)).ToList(), true);
    causes.Add(others);
    causes.AddRange(new SpecialisedObservableCollection<DefectRootCauseViewModel>(NavigationContext, result.Where(rootCause => IsParent(rootCause, result) && string.IsNullOrWhiteSpace(rootCause.IdaParent)).Select(rootCause => new DefectRootCauseViewModel(NavigationContext, rootCause, false)
    {
     ExternalChanges = RaiseRootCauseAnswerChanged
    })));
   }
   else if (result != null && result.Any())
   {
    causes.AddRange(new SpecialisedObservableCollection<DefectRootCauseViewModel>(NavigationContext, result.Where(rootCause => string.IsNullOrWhiteSpace(rootCause.IdaParent)).Select(rootCause => new DefectRootCauseViewModel(NavigationContext, rootCause, false)
    {
     ExternalChanges = RaiseRootCauseAnswerChanged
    })));
   }
   // causes is empty whenever result is null or empty, so result.Where below never runs on null.
   if (causes != null && causes.Any())
   {
    causes.ForEach(factor =>
    {
     // Each node receives every record that has a parent, not only its own children; AddChildren
     // decides which ones it attaches.
     factor.AddChildren(result.Where(rootCause => !string.IsNullOrWhiteSpace(rootCause.IdaParent)).ToList(), false);
    });
   }
   return causes;
  }

  /// <summary>
  /// True only for a top-level record whose IadId appears as the IdaParent of at least one record
  /// in the same list.
  /// </summary>
  private bool IsParent(HazOccStatDetailResponse source, List<HazOccStatDetailResponse> result)
  {
   if (source != null && string.IsNullOrWhiteSpace(source.IdaParent) && result != null && result.Any(child => child.IdaParent == source.IadId))
   {
    return true;
   }
   return false;
  }

  /// <summary>
  /// The selection is updated before the notification, so ExternalChanges and the IsTabValid
  /// recalculation both see the new selected list.
  /// </summary>
  private void RaiseRootCauseAnswerChanged(DefectRootCauseViewModel child)
  {
   UpdateSelectedCauses(child);
   UpdateOtherDetailsEnability(child);
   RaiseExternalCommandChanges();
  }
  private void UpdateSelectedCauses(DefectRootCauseViewModel cause)
  {
   if (cause != null)
   {
    // An already tracked cause is removed when it is unticked. A cause that is not yet tracked is
    // added, when it is ticked, as a new view model built from the same entity, so the selected
    // list never shares instances with DirectCause.
    if (_selectedDirectCause != null && _selectedDirectCause.Any(rootCause => rootCause.IadId == cause.IadId))
    {
     // A tracked cause that is still ticked, or an untracked cause that is unticked, leaves the
     // list unchanged.
     if (!cause.BitValue.GetValueOrDefault())
     {
      var res = _selectedDirectCause.FirstOrDefault(rootCause => rootCause.IadId == cause.IadId);
      if (res != null)
      {
       _selectedDirectCause.Remove(res);
      }
     }
    }
    else if (cause.BitValue.GetValueOrDefault())
    {
     // The copy uses the two-argument constructor and carries over only the description and lookup
     // code, with no ExternalChanges callback.
     _selectedDirectCause.Add(new DefectRootCauseViewModel(NavigationContext, cause.Entity)
     {
      LongDescription = cause.LongDescription,
      LookupCode = cause.LookupCode
     });
    }
   }
  }
  private void UpdateOtherDetailsEnability(DefectRootCauseViewModel child)
  {
   // Only the two "Others" questions, recognised by their key values, affect the comment state;
   // any other cause passes through unchanged.
   if (child != null && child.IadId.Equals(EnumsHelper.GetKeyValue(QuestionsEnum.OthersSubstandardAct)))
   {
    // Stays false in view mode even when the box is ticked.
    IsOtherActEnabled = !_isViewMode && child.BitValue.GetValueOrDefault();
    if (child.BitValue.GetValueOrDefault())
     _subStandardActComment = child.Comments;
    else
    {
     // Unticking clears the comment both here and on the child, so any text typed earlier is
     // discarded.
     _subStandardActComment = null;
     child.Comments = null;
    }
    // Raised by hand because the backing field was assigned directly rather than through the
    // property setter.
    RaisePropertyChanged(() => SubStandardActComment);
   }
   else if (child != null && child.IadId.Equals(EnumsHelper.GetKeyValue(QuestionsEnum.OthersSubstandardConditions)))
   {
    IsOtherConditionEnabled = !_isViewMode && child.BitValue.GetValueOrDefault();
    if (child.BitValue.GetValueOrDefault())
     _subStandardConditionComment = child.Comments;
    else
    {
     _subStandardConditionComment = null;
     child.Comments = null;
    }
    RaisePropertyChanged(() => SubStandardConditionComment);
   }
  }
  private void RaiseExternalCommandChanges()
  {
   if (ExternalChanges != null)
   {
    ExternalChanges();
   }
   // Reading IsValid also sets IsTabValid when causation is mandatory; this assignment applies the
   // result in both cases.
   IsTabValid = IsValid;
  }

  /// <summary>
  /// Copies the current comments back into the cause tree, but only for groups whose "Others" box
  /// is enabled.
  /// </summary>
  private void SetCommentsSave()
  {
   if (IsOtherActEnabled)
    AddCommentsToList(DirectCause.Where(x => x.LookupCode.Equals(EnumsHelper.GetKeyValue(DefectCausationLookup.DEFACT))).ToList(), EnumsHelper.GetKeyValue(QuestionsEnum.OthersSubstandardAct), _subStandardActComment);
   if (IsOtherConditionEnabled)
    AddCommentsToList(DirectCause.Where(x => x.LookupCode.Equals(EnumsHelper.GetKeyValue(DefectCausationLookup.DEFCON))).ToList(), EnumsHelper.GetKeyValue(QuestionsEnum.OthersSubstandardConditions), _subStandardConditionComment);
  }
  private void AddCommentsToList(List<DefectRootCauseViewModel> result, string otherQuestionIadId, string comments)
  {
   // Covers a top-level cause in the group that is itself the "Others" question.
   // otherQuestionIadId must be non-null because Equals is called on it.
   if (result != null && result.Any(x => !string.IsNullOrWhiteSpace(x.IadId) && otherQuestionIadId.Equals(x.IadId)))
   {
    result.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.IadId) && otherQuestionIadId.Equals(x.IadId)).Comments = comments;
   }
   else if (result != null && result.Any(x => x.Children != null && x.Children.Any()))
   {
    // Otherwise each node looks for the question among its own children through SetOtherComments.
    result.ForEach(x =>
    {
     x.SetOtherComments(otherQuestionIadId, comments);
    });
   }
  }
  public List<MarineCausationDetail> GetCausationDetailsList()
  {
   var causationDetails = new List<MarineCausationDetail>();
   // Joins each top-level node's SetSave output in DirectCause order.
   DirectCause.ForEach(x => causationDetails.AddRange(x.SetSave()));
   return causationDetails;
  }
  #endregion

  public override void Cleanup()
  {
   // The callback is detached first so that nothing notifies the owner while the children are
   // being torn down.
   ExternalChanges = null;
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
    // Fields are nulled directly, so no property change notifications are raised during cleanup.
    _directCause = null;
   }
   if (_selectedDirectCause != null)
   {
    _selectedDirectCause.Cleanup();
    _selectedDirectCause = null;
   }
   base.Cleanup();
  }

        /// <summary>
        /// The defect work order id passed to the constructor.
        /// </summary>
        public string SourceId
        {
            get { return _sourceId; }
        }

        public ExpanderHeaderViewModel SubStandardActsHeader
        {
            get { return _subStandardActsHeader; }
            set
            {
                _subStandardActsHeader = value;
                RaisePropertyChanged(() => SubStandardActsHeader);
            }
        }

        public ExpanderHeaderViewModel SubStandardConditionsHeader
        {
            get { return _subStandardConditionsHeader; }
            set
            {
                _subStandardConditionsHeader = value;
                RaisePropertyChanged(() => SubStandardConditionsHeader);
            }
        }

        public bool IsOtherActEnabled
        {
            get { return _isOtherActEnabled; }
            set
            {
                _isOtherActEnabled = value;
                RaisePropertyChanged(() => IsOtherActEnabled);
            }
        }

        public bool IsOtherConditionEnabled
        {
            get { return _isOtherConditionEnabled; }
            set
            {
                _isOtherConditionEnabled = value;
                RaisePropertyChanged(() => IsOtherConditionEnabled);
            }
        }

        public SpecialisedObservableCollection<DefectRootCauseViewModel> DirectCause
        {
            get { return _directCause; }
            set
            {
                _directCause = value;
                RaisePropertyChanged(() => DirectCause);
            }
        }

        public SpecialisedObservableCollection<DefectRootCauseViewModel> SelectedDirectCause
        {
            get { return _selectedDirectCause; }
            set
            {
                _selectedDirectCause = value;
                RaisePropertyChanged(() => SelectedDirectCause);
            }
        }

        public string SubStandardConditionComment
        {
            get { return _subStandardConditionComment; }
            set
            {
                _subStandardConditionComment = value;
                RaisePropertyChanged(() => SubStandardConditionComment);
            }
        }

        public string SubStandardActComment
        {
            get { return _subStandardActComment; }
            set
            {
                _subStandardActComment = value;
                RaisePropertyChanged(() => SubStandardActComment);
            }
        }

        /// <summary>
        /// SetDirectCauseStartMarkDirty and UpdateOtherDetailsEnability read this value; changing
        /// it later does not re-evaluate state they have already set.
        /// </summary>
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set
            {
                _isViewMode = value;
                RaisePropertyChanged(() => IsViewMode);
            }
        }
 }
}
