/*
 * Lets a user tick root causes of a defect from three lookup categories (human factors, job
 * factors and management failure) and collects the ticked ones for saving. Construction starts
 * InitialiseAsync without awaiting it. That method builds the three expander headers, loads the
 * lookup rows into RootCause, applies any saved causation details for the defect and vessel to
 * those rows, then marks them start-dirty outside view mode. Each top-level row calls
 * RaiseRootCauseAnswerChanged when its answer changes, which keeps SelectedRootCause in step and
 * forwards the change to the owner through ExternalChanges. When causation is mandatory, validity
 * requires at least one non-deleted selected cause.
 */
#region using statements

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Practices.ObjectBuilder2;
using BrameZo.Common.Module.ViewModel.Causation;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModel.Causation
{
    public partial class RootCauseSubTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// The owner's callback, invoked on every root-cause answer change before tab validity is
        /// recomputed. Null is allowed and is skipped.
        /// </summary>
        public Action ExternalChanges;
        /// <summary>
        /// The defect work order id passed to the constructor. It is read only when InitialiseAsync
        /// runs, so setting SourceId later does not reload the details.
        /// </summary>
        private string _sourceId;
        private string _vesselId;
        private bool _isDefectCausationMandatory;
        private ExpanderHeaderViewModel _humanFactorsHeader;
        private ExpanderHeaderViewModel _jobFactorsHeader;

        private ExpanderHeaderViewModel _managementFailureHeader;
        /// <summary>
        /// Holds the top-level lookup rows in category order: human, job, management. Child rows
        /// hang under each row.
        /// </summary>
        private SpecialisedObservableCollection<DefectRootCauseViewModel> _rootCause;
        /// <summary>
        /// Holds separate view models for the ticked causes, matched to RootCause rows by IadId
        /// rather than by reference.
        /// </summary>
        private SpecialisedObservableCollection<DefectRootCauseViewModel> _selectedRootCause;
        private bool _isViewMode;

        #region Constructor

        public override bool IsValid
        {
            get
            {
                // When mandatory, the getter also writes IsTabValid, and the single & evaluates
                // base.IsValid even when no cause is selected. Example: a selection holding two
                // causes that are both IsDeleted gives test false, so the tab is invalid.
                bool test = true;
                if (_isDefectCausationMandatory)
                {
                    test = SelectedRootCause != null && SelectedRootCause.Any(x => !x.IsDeleted);
                    IsTabValid = test;
                    return base.IsValid & test;
                }
                else
                    return test;
            }
        }

        public RootCauseSubTabViewModel(INavigationContext context, string defectWorkOrderId, string vesselId, bool isViewMode,
                                        bool isDefectCausationMandatory = false)
                : base(context, "ROOT CAUSE", true, false)
        {
            _sourceId = defectWorkOrderId;
            _vesselId = vesselId;
            IsViewMode = isViewMode;
            _isDefectCausationMandatory = isDefectCausationMandatory;
            // Both collections must exist before InitialiseAsync starts, because GetRootCauses
            // appends to RootCause and answer callbacks add to SelectedRootCause.
            SelectedRootCause = new SpecialisedObservableCollection<DefectRootCauseViewModel>(NavigationContext);
            RootCause = new SpecialisedObservableCollection<DefectRootCauseViewModel>(NavigationContext);
            // The returned task is not awaited, so the constructor returns before the lookups load
            // and RootCause may still be empty to the caller.
            InitialiseAsync();
        }

        public async override Task InitialiseAsync()
        {
            InitialiseHeaders();
            // Root causes must load first, because GetMarineCausationDetail applies saved details
            // only when RootCause already has rows. The start-dirty mark then covers that loaded
            // state.
            await GetRootCauses(GetCurrentCancellationToken());
            await GetMarineCausationDetail(GetCurrentCancellationToken());
            SetRootCauseStartMarkDirty();
        }

        public override bool Validate()
        {
            if (_isDefectCausationMandatory)
            {
                bool test = true;
                // Applies the same rule as IsValid, checked here so the user gets an alert. The
                // single & still runs base.Validate when test is false.
                test = SelectedRootCause != null && SelectedRootCause.Any(x => !x.IsDeleted);
                if (!test)
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.INFO,
                                                      string.Format("At least one {0} is mandatory.", "Root Cause"));
                }
                IsTabValid = test;
                return base.Validate() & test;
            }
            else
                return true;
        }

        #endregion Constructor

        #region Initialize

        private void InitialiseHeaders()
        {
            // Each header is created only when missing, so running InitialiseAsync again keeps the
            // existing headers.
            if (_humanFactorsHeader == null)
            {
                HumanFactorsHeader = new ExpanderHeaderViewModel(NavigationContext,
                                                                 EnumsHelper.GetDescription(DefectCausationLookup.DEFHUM));
            }

            if (_jobFactorsHeader == null)
            {
                JobFactorsHeader = new ExpanderHeaderViewModel(NavigationContext,
                                                               EnumsHelper.GetDescription(DefectCausationLookup.DEFJOB));
            }

            if (_managementFailureHeader == null)
            {
                ManagementFailureHeader = new ExpanderHeaderViewModel(NavigationContext,
                                                                      EnumsHelper.GetDescription(DefectCausationLookup.DEFMAN));
            }
        }

        private List<string> GetLookupCodes()
        {
            // Returns the key values of the three categories, in the same order GetRootCauses uses
            // to split the response.
            return new List<string>()
            {
                EnumsHelper.GetKeyValue(DefectCausationLookup.DEFHUM),
                EnumsHelper.GetKeyValue(DefectCausationLookup.DEFJOB),
                EnumsHelper.GetKeyValue(DefectCausationLookup.DEFMAN)
            };
        }

        private void SetRootCauseStartMarkDirty()
        {
            // In view mode the rows are not given the start-dirty mark.
            if (!_isViewMode)
                RootCause.ForEach(x => x.SetDefectCauseStartMarkDirty());
        }

        private async Task GetMarineCausationDetail(CancellationToken cancellationToken)
        {
            // Nothing is requested unless both the defect id and the vessel id are non-blank.
            if (!string.IsNullOrWhiteSpace(_sourceId) && !string.IsNullOrWhiteSpace(_vesselId))
            {
                AddIsBusy();
                MarineCausationDetailRequest request = new MarineCausationDetailRequest()
                {
                    SourceId = _sourceId,
                    VesId = _vesselId,
                    VlkIdSourceType = EnumsHelper.GetKeyValue(CausationSource.Defect)
                };

                List<MarineCausationDetail> result = null;
                // Cancellation is swallowed and leaves result null. RemoveIsBusy in finally
                // balances AddIsBusy whether the call succeeds, is cancelled or throws.
                try
                {
                    result = await VMService.DataService.SSMarineAPI.GetMarineCausationDetail(request, cancellationToken);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                if (result != null && result.Any() && RootCause != null && RootCause.Any())
                {
                    // Every detail is offered to every top-level row, so 2 details and 3 rows give
                    // 6 SetMarineCausationDetailEntity calls. Matching a detail to its row is left
                    // to that method.
                    result.ForEach(x =>
                    {
                        RootCause.ForEach(parent => { parent.SetMarineCausationDetailEntity(x); });
                    });
                }
            }
        }

        private async Task GetRootCauses(CancellationToken token)
        {
            AddIsBusy();
            HazOccStatDetailRequest request = new HazOccStatDetailRequest()
            {
                LookupCodes = GetLookupCodes()
            };

            List<HazOccStatDetailResponse> result = null;

            try
            {
                // A single request fetches the rows for all three lookup codes together.
                result = await VMService.DataService.SSMarineAPI.GetHazOccStatDetail(request, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Rows are appended per category in human, job, management order. Rows with any other
            // lookup code are dropped.
            if (result != null && result.Any())
            {
                RootCause.AddRange(InitialiseRootCause(result.Where(x => x.LookupCode.Equals(EnumsHelper.GetKeyValue(DefectCausationLookup.DEFHUM))).ToList()));
                RootCause.AddRange(InitialiseRootCause(result.Where(x => x.LookupCode.Equals(EnumsHelper.GetKeyValue(DefectCausationLookup.DEFJOB))).ToList()));
                RootCause.AddRange(InitialiseRootCause(result.Where(x => x.LookupCode.Equals(EnumsHelper.GetKeyValue(DefectCausationLookup.DEFMAN))).ToList()));
            }
        }

        private SpecialisedObservableCollection<DefectRootCauseViewModel> InitialiseRootCause(List<HazOccStatDetailResponse> result)
        {
            var defectRootCause = new SpecialisedObservableCollection<DefectRootCauseViewModel>();

            if (result != null && result.Any())
            {
                // Rows with a blank IdaParent become top-level view models. Each is wired to
                // RaiseRootCauseAnswerChanged, so ticking it updates the selection.
                defectRootCause.AddRange(new SpecialisedObservableCollection<DefectRootCauseViewModel>
                                             (NavigationContext, result.Where(rootCause => string.IsNullOrWhiteSpace(rootCause.IdaParent))
                                                                       .Select(rootCause => new DefectRootCauseViewModel(NavigationContext, rootCause, false)
                                                                       {
                                                                           ExternalChanges = RaiseRootCauseAnswerChanged
                                                                       })));

                if (defectRootCause != null && defectRootCause.Any())
                {
                    defectRootCause.ForEach(factor => {
                        // Every top-level row receives the full list of child rows for its
                        // category. For example, with 2 parents and 5 children, each parent's
                        // AddChildren gets all 5 rows.
                        factor.AddChildren(result.Where(rootCause => !string.IsNullOrWhiteSpace(rootCause.IdaParent)).ToList(), false);
                    });
                }
            }

            return defectRootCause;
        }

        private void UpdateSelectedCauses(DefectRootCauseViewModel cause)
        {
            if (cause != null)
            {
                // There are four cases by IadId. A listed cause that is now unticked is removed,
                // and an unlisted cause that is ticked is added. A listed ticked cause or an
                // unlisted unticked cause changes nothing. A null BitValue counts as unticked.
                if (_selectedRootCause != null && _selectedRootCause.Any(rootCause => rootCause.IadId == cause.IadId))
                {
                    if (!cause.BitValue.GetValueOrDefault())
                    {
                        // Only the first entry with this IadId is removed.
                        DefectRootCauseViewModel select = _selectedRootCause.FirstOrDefault(rootCause => rootCause.IadId == cause.IadId);
                        if (select != null)
                        {
                            _selectedRootCause.Remove(select);
                        }
                    }
                }
                else if (cause.BitValue.GetValueOrDefault())
                {
                    // A ticked cause not yet in the selection is added as a new view model built
                    // on the same entity plus the description and lookup code.
                    _selectedRootCause.Add(new DefectRootCauseViewModel(NavigationContext, cause.Entity)
                    {
                        LongDescription = cause.LongDescription,
                        LookupCode = cause.LookupCode
                    });
                }
            }
        }

        #endregion

        /// <summary>
        /// A changed cause updates the selection, then the owner's commands and tab validity.
        /// </summary>
        private void RaiseRootCauseAnswerChanged(DefectRootCauseViewModel cause)
        {
            // The selection is updated before RaiseCommandChanges, so the validity computed there
            // sees the new selection.
            UpdateSelectedCauses(cause);
            RaiseCommandChanges();
        }

        #region Command Methods

        private void RaiseCommandChanges()
        {
            // The owner is told first, then IsTabValid is recomputed. When mandatory, the IsValid
            // getter also assigns IsTabValid itself.
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }

            IsTabValid = IsValid;
        }

        public List<MarineCausationDetail> GetCausationDetailsList()
        {
            List<MarineCausationDetail> causationDetails = new List<MarineCausationDetail>();

            // Details are concatenated in RootCause order, with each row contributing whatever its
            // SetSave returns.
            RootCause.ForEach(x => causationDetails.AddRange(x.SetSave()));

            return causationDetails;
        }

        #endregion

        #region Dispose

        public override void Cleanup()
        {
            // The owner's callback is detached before the children are torn down.
            ExternalChanges = null;
            if (_humanFactorsHeader != null)
            {
                _humanFactorsHeader.Cleanup();
                _humanFactorsHeader = null;
            }

            if (_jobFactorsHeader != null)
            {
                _jobFactorsHeader.Cleanup();
                _jobFactorsHeader = null;
            }

            if (_managementFailureHeader != null)
            {
                _managementFailureHeader.Cleanup();
                _managementFailureHeader = null;
            }

            // _rootCause is cleared through the field without a notification, whereas the
            // selection below is cleared through its property, which raises one.
            if (_rootCause != null)
            {
                _rootCause.Cleanup();
                _rootCause = null;
            }

            if (_selectedRootCause != null)
            {
                SelectedRootCause.Cleanup();
                SelectedRootCause = null;
            }

            base.Cleanup();
        }

        #endregion        

        public string SourceId
        {
            get { return _sourceId; }
            set
            {
                // Setting this does not reload anything; only InitialiseAsync reads the id.
                _sourceId = value;
                RaisePropertyChanged(() => SourceId);
            }
        }

        public ExpanderHeaderViewModel HumanFactorsHeader
        {
            get { return _humanFactorsHeader; }
            set
            {
                _humanFactorsHeader = value;
                RaisePropertyChanged(() => HumanFactorsHeader);
            }
        }

        public ExpanderHeaderViewModel JobFactorsHeader
        {
            get { return _jobFactorsHeader; }
            set
            {
                _jobFactorsHeader = value;
                RaisePropertyChanged(() => JobFactorsHeader);
            }
        }

        public ExpanderHeaderViewModel ManagementFailureHeader
        {
            get { return _managementFailureHeader; }
            set
            {
                _managementFailureHeader = value;
                RaisePropertyChanged(() => ManagementFailureHeader);
            }
        }

        public SpecialisedObservableCollection<DefectRootCauseViewModel> RootCause
        {
            get { return _rootCause; }
            set
            {
                _rootCause = value;
                RaisePropertyChanged(() => RootCause);
            }
        }

        public SpecialisedObservableCollection<DefectRootCauseViewModel> SelectedRootCause
        {
            get { return _selectedRootCause; }
            set
            {
                _selectedRootCause = value;
                RaisePropertyChanged(() => SelectedRootCause);
            }
        }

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
