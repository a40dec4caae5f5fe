/*
 * Wraps one hazard-answer record, turning its stored ids and descriptions into selectable lookup
 * objects and writing choices back into the record. Lookups and duplicate checks are answered by
 * the owner through the events, so handlers must be attached before InitSelectedValues runs.
 * InitSelectedValues resolves the stored ids into the four Selected properties while the
 * _initialising flag holds back write-back and risk recalculation. After that, choosing an answer,
 * likelihood or severity copies its id and description into the record and calls
 * UpdateSelectedRisk, which derives the risk from likelihood and severity. Cleanup detaches every
 * handler and drops the selections.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.OfficeSafetyAnalysis;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class TorvalixAdditionalHazardAnswerDetailViewModel : BaseEntityWrapper<TorvalixAdditionalHazardAnswerDetail>
    {
        #region Data Objects

        /// <summary>
        /// Setters follow the same write-through rule as the other wrappers: no effect while Entity
        /// is null, and the dirty flag is raised only on a real change.
        /// </summary>
        public string JarId
        {
            // Reads yield null while there is no Entity.
            get => Entity?.JarId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JarId, value))
                    {
                        Entity.JarId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised whenever an Entity exists, even when the value did not change, so a
                    // binding re-reads the value after any write.
                    RaisePropertyChanged(() => JarId);
                }
            }
        }
        public string JahId
        {
            get => Entity?.JahId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JahId, value))
                    {
                        Entity.JahId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JahId);
                }
            }
        }
        public string RhtId
        {
            get => Entity?.RhtId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RhtId, value))
                    {
                        Entity.RhtId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RhtId);
                }
            }
        }
        /// <summary>
        /// Holds the display value of the chosen answer, written together with RhtId from
        /// SelectedAnswer, and used in the duplicate-answer message.
        /// </summary>
        public string RhtValue
        {
            get => Entity?.RhtValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RhtValue, value))
                    {
                        Entity.RhtValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RhtValue);
                }
            }
        }
        public bool RhtRiskApplicable
        {
            // A missing Entity reads as false, not as null.
            get => Entity?.RhtRiskApplicable ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RhtRiskApplicable, value))
                    {
                        Entity.RhtRiskApplicable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RhtRiskApplicable);
                }
            }
        }
        /// <summary>
        /// Stores the RAT_ID of the chosen likelihood, not its RAT_Risk number, which is used only
        /// for the risk calculation.
        /// </summary>
        public string JarLikelihood
        {
            get => Entity?.JarLikelihood;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JarLikelihood, value))
                    {
                        Entity.JarLikelihood = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JarLikelihood);
                }
            }
        }
        /// <summary>
        /// Copied from the likelihood's RAT_Description whenever SelectedLikelihood changes outside
        /// initialisation.
        /// </summary>
        public string JarLikelihoodDescription
        {
            get => Entity?.JarLikelihoodDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JarLikelihoodDescription, value))
                    {
                        Entity.JarLikelihoodDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JarLikelihoodDescription);
                }
            }
        }
        public string JarSeverity
        {
            get => Entity?.JarSeverity;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JarSeverity, value))
                    {
                        Entity.JarSeverity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JarSeverity);
                }
            }
        }
        public string JarSeverityDescription
        {
            get => Entity?.JarSeverityDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JarSeverityDescription, value))
                    {
                        Entity.JarSeverityDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JarSeverityDescription);
                }
            }
        }
        /// <summary>
        /// Stores the RAT_ID of the risk, whether it was derived by UpdateSelectedRisk or set
        /// directly through SelectedRisk.
        /// </summary>
        public string JarRisk
        {
            get => Entity?.JarRisk;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JarRisk, value))
                    {
                        Entity.JarRisk = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JarRisk);
                }
            }
        }
        /// <summary>
        /// Holds the risk's RAT_Risk number. It becomes null together with JarRisk and
        /// JarRiskDescription when the risk is cleared.
        /// </summary>
        public int? JarRiskCount
        {
            get => Entity?.JarRiskCount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JarRiskCount, value))
                    {
                        Entity.JarRiskCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JarRiskCount);
                }
            }
        }
        public string JarRiskDescription
        {
            get => Entity?.JarRiskDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JarRiskDescription, value))
                    {
                        Entity.JarRiskDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JarRiskDescription);
                }
            }
        }
        public string JarComment
        {
            get => Entity?.JarComment;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JarComment, value))
                    {
                        Entity.JarComment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JarComment);
                }
            }
        }
        public bool JarCancelled
        {
            // A missing Entity reads as not cancelled.
            get => Entity?.JarCancelled ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JarCancelled, value))
                    {
                        Entity.JarCancelled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JarCancelled);
                }
            }
        }
        public bool JarDefault
        {
            get => Entity?.JarDefault ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JarDefault, value))
                    {
                        Entity.JarDefault = value;
                        AddConditionalIsDirty();
                        // Raised only on a real change, so listeners can react to a record
                        // becoming or ceasing to be the default without loops from repeated
                        // writes.
                        OnJarDefaultChanged();
                    }
                    RaisePropertyChanged(() => JarDefault);
                }
            }
        }
        private void OnJarDefaultChanged()
        {
            // Passes this record, so one handler shared by many records can tell which one
            // changed.
            JarDefaultChanged?.Invoke(this);
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised only from the JarDefault setter, after the entity already holds the new value.
        /// </summary>
        public event Action<TorvalixAdditionalHazardAnswerDetailViewModel> JarDefaultChanged;
        /// <summary>
        /// The owner answers whether this record's answer type already appears elsewhere; with no
        /// handler attached, no duplicate is reported.
        /// </summary>
        public event Predicate<TorvalixAdditionalHazardAnswerDetailViewModel> AnswerTypeValidating;
        /// <summary>
        /// Risk and answer-type lookups are supplied by the owner through these events; with no
        /// handler, every lookup yields null.
        /// </summary>
        public event Func<string, RiskTypeDetailViewModel> RiskTypeDetailRequested;
        public event Func<string, GenericHazardAnswerType> AnswerTypeDetailRequested;
        public event EventHandler IsSelectedChanged;

        #endregion

        #region Validations

        /// <summary>
        /// Asks the owner afresh on each read, with no caching. If several handlers are attached,
        /// the result of the last one invoked is used.
        /// </summary>
        public bool IsAnswerTypeAlreadyExist => AnswerTypeValidating?.Invoke(this) ?? false;

        /// <summary>
        /// Called from both constructor chains, after the base constructor, so the rules exist for
        /// the wrapper's whole lifetime.
        /// </summary>
        private void OnInitialised()
        {
            AddPropertyValidations();
        }

        /// <summary>
        /// Each rule is keyed to a property and returns an error message when the value fails, or
        /// null when it passes.
        /// </summary>
        private void AddPropertyValidations()
        {
            // The answer is required and must not duplicate another record's answer, as reported
            // by the owner.
            AddPropertyValidation(() => RhtId, () =>
            {
                if (string.IsNullOrWhiteSpace(RhtId))
                {
                    // Blank is checked first, so the duplicate message never appears for an empty
                    // answer.
                    return "Answer cannot be blank.";
                }

                if (!string.IsNullOrWhiteSpace(RhtId) && IsAnswerTypeAlreadyExist)
                {
                    // The message names the answer by its display value rather than its id.
                    return $"{RhtValue} already exist, cannot be duplicate.";
                }

                return null;
            });
            // Likelihood and severity are only required to be non-blank. Their values are not
            // checked against the lookup.
            AddPropertyValidation(() => JarLikelihood, () =>
            {
                if (string.IsNullOrWhiteSpace(JarLikelihood))
                {
                    return "Likelihood cannot be blank.";
                }

                return null;
            });            AddPropertyValidation(() => JarSeverity, () =>
            {
                if (string.IsNullOrWhiteSpace(JarSeverity))
                {
                    return "Severity cannot be blank.";
                }

                return null;
            });
        }

        #endregion

        #region Data Access

        /// <summary>
        /// Called from the SelectedAnswer, SelectedLikelihood and SelectedSeverity setters, and
        /// only when the selection actually changed. For example, if likelihood and severity are
        /// both set and no answer is chosen, the risk is recalculated. If an answer with
        /// RhtRiskApplicable false is chosen, any risk is cleared.
        /// </summary>
        private void UpdateSelectedRisk()
        {
            // Recalculated only outside initialisation, so loading a saved record keeps its stored
            // risk instead of overwriting it. It also needs both likelihood and severity, and
            // either no answer chosen yet or an answer for which risk applies.
            if (!_initialising && (SelectedAnswer == null || SelectedAnswer.RhtRiskApplicable) && SelectedLikelihood != null && SelectedSeverity != null)
            {
                // The factor computed from the two risk values is cast to the enum, turned into
                // its key, and resolved through the owner's lookup. This yields null if no handler
                // is attached.
                SelectedRisk = GetRiskTypeDetail(EnumsHelper.GetKeyValue((RiskFactorKeyValue) StaticMethods.CalculateRiskFactor(SelectedLikelihood.RAT_Risk, SelectedSeverity.RAT_Risk)));
            }

            // An answer that does not carry risk clears any risk left over from a previous answer.
            if (SelectedAnswer != null && !SelectedAnswer.RhtRiskApplicable && SelectedRisk != null)
            {
                // Unlike the recalculation above, this block also runs during initialisation.
                // There the SelectedRisk setter skips its write-back, so only the in-memory
                // selection is cleared.
                SelectedRisk = null;
            }
        }
        /// <summary>
        /// The same owner lookup resolves likelihood, severity and risk ids alike. With several
        /// handlers attached, the last one's return value is used.
        /// </summary>
        private RiskTypeDetailViewModel GetRiskTypeDetail(string ratId)
        {
            return RiskTypeDetailRequested?.Invoke(ratId);
        }
        private GenericHazardAnswerType GetAnswerTypeDetail(string rhtId)
        {
            // Answer types come through a separate lookup, returning GenericHazardAnswerType
            // instead of a risk view model.
            return AnswerTypeDetailRequested?.Invoke(rhtId);
        }

        #endregion

        #region Binding Methods

        private bool _initialising;

        /// <summary>
        /// Call after the lookup handlers are attached. Otherwise every lookup returns null and the
        /// selections stay empty. A blank stored id skips its lookup and leaves that selection as
        /// it was.
        /// </summary>
        public void InitSelectedValues()
        {
            // Suppresses risk recalculation while the stored ids are turned back into selected
            // objects. This flag must be reset at the end, or risk would stop updating for good.
            _initialising = true;

            if (!string.IsNullOrWhiteSpace(JarLikelihood))
            {
                // With _initialising set, these setters neither rewrite the stored ids and
                // descriptions nor recalculate the risk, so the stored values survive loading.
                SelectedLikelihood = GetRiskTypeDetail(JarLikelihood);
            }

            if (!string.IsNullOrWhiteSpace(JarSeverity))
            {
                SelectedSeverity = GetRiskTypeDetail(JarSeverity);
            }

            if (!string.IsNullOrWhiteSpace(JarRisk))
            {
                // The stored risk is restored as saved, not derived from the likelihood and
                // severity restored above.
                SelectedRisk = GetRiskTypeDetail(JarRisk);
            }

            // The answer is restored last, after the risk values are already in place.
            if (!string.IsNullOrWhiteSpace(RhtId))
            {
                // Setting the answer still calls UpdateSelectedRisk, so a restored answer whose
                // RhtRiskApplicable is false drops the restored risk from the selection.
                SelectedAnswer = GetAnswerTypeDetail(RhtId);
            }

            _initialising = false;
        }

        /// <summary>
        /// Holds the selection state reported by IsSelected.
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// Does nothing when no handler is attached. Otherwise it passes this wrapper as sender
        /// with empty arguments.
        /// </summary>
        private void RaiseIsSelectedChanged()
        {
            if (IsSelectedChanged != null)
            {
                IsSelectedChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Changes the selection without raising IsSelectedChanged, so a change pushed in from the
        /// owner is not echoed back to it.
        /// </summary>
        public void UpdateIsSelectedInternally(bool value)
        {
            // The field is written directly, so IsSelectedChanged does not fire, but bindings
            // still get the property notification.
            _isSelected = value;
            RaisePropertyChanged(() => IsSelected);
        }

        private GenericHazardAnswerType _selectedAnswer;

        private RiskTypeDetailViewModel _selectedLikelihood;
        
        private RiskTypeDetailViewModel _selectedSeverity;

        private RiskTypeDetailViewModel _selectedRisk;

        public override void Cleanup()
        {
            // Detaches every handler so the owner and this wrapper stop referencing each other
            // after cleanup, and later raises reach no one.
            if (JarDefaultChanged != null)
            {
                // Removes each delegate in the invocation list one by one, then nulls the event as
                // well. The same pattern repeats for every event below.
                foreach (Action<TorvalixAdditionalHazardAnswerDetailViewModel> d in JarDefaultChanged.GetInvocationList())
                {
                    JarDefaultChanged -= d;
                }
                JarDefaultChanged = null;
            }
            if (AnswerTypeValidating != null)
            {
                foreach (Predicate<TorvalixAdditionalHazardAnswerDetailViewModel> d in AnswerTypeValidating.GetInvocationList())
                {
                    AnswerTypeValidating -= d;
                }
                AnswerTypeValidating = null;
            }
            if (RiskTypeDetailRequested != null)
            {
                foreach (Func<string, RiskTypeDetailViewModel> d in RiskTypeDetailRequested.GetInvocationList())
                {
                    RiskTypeDetailRequested -= d;
                }
                RiskTypeDetailRequested = null;
            }
            if (AnswerTypeDetailRequested != null)
            {
                foreach (Func<string, GenericHazardAnswerType> d in AnswerTypeDetailRequested.GetInvocationList())
                {
                    AnswerTypeDetailRequested -= d;
                }
                AnswerTypeDetailRequested = null;
            }
            if (IsSelectedChanged != null)
            {
                foreach (EventHandler d in IsSelectedChanged.GetInvocationList())
                {
                    IsSelectedChanged -= d;
                }
                IsSelectedChanged = null;
            }

            // Backing fields are cleared directly, so no change notifications or risk
            // recalculation fire during teardown.
            _selectedAnswer = null;
            _selectedLikelihood = null;
            _selectedRisk = null;
            _selectedSeverity = null;

            // Runs after this wrapper's own handlers and selections are released.
            base.Cleanup();
        }

        #endregion

        public GenericHazardAnswerType SelectedAnswer
        {
            get { return _selectedAnswer; }
            set
            {
                // Set returns true only for a new value, so assigning the same answer again writes
                // nothing and does not recalculate the risk.
                if (Set(() => SelectedAnswer, ref _selectedAnswer, value))
                {
                    if (!_initialising)
                    {
                        // Goes through the wrapper's own setters, so the record is marked dirty
                        // and notifications fire for each field. A null answer clears both fields.
                        RhtId = value != null ? value.RhtId : null;
                        RhtValue = value != null ? value.RhtValue : null;
                    }

                    // Runs during initialisation too, but there only the risk-clearing part of
                    // UpdateSelectedRisk can take effect.
                    UpdateSelectedRisk();
                }
            }
        }

        public RiskTypeDetailViewModel SelectedLikelihood
        {
            get { return _selectedLikelihood; }
            set
            {
                if (Set(() => SelectedLikelihood, ref _selectedLikelihood, value))
                {
                    if (!_initialising)
                    {
                        // Outside initialisation, clearing the likelihood nulls both the id and
                        // the description. The derived risk is then left as it was, because
                        // recalculation needs both values.
                        JarLikelihood = value != null ? value.RAT_ID : null;
                        JarLikelihoodDescription = value != null ? value.RAT_Description : null;
                    }

                    UpdateSelectedRisk();
                }
            }
        }

        public RiskTypeDetailViewModel SelectedSeverity
        {
            get { return _selectedSeverity; }
            set
            {
                if (Set(() => SelectedSeverity, ref _selectedSeverity, value))
                {
                    if (!_initialising)
                    {
                        // Mirrors SelectedLikelihood for severity, so a change on either side can
                        // trigger the risk recalculation.
                        JarSeverity = value != null ? value.RAT_ID : null;
                        JarSeverityDescription = value != null ? value.RAT_Description : null;
                    }

                    UpdateSelectedRisk();
                }
            }
        }

        public RiskTypeDetailViewModel SelectedRisk
        {
            get { return _selectedRisk; }
            set
            {
                // Unlike the other selections, this setter never calls UpdateSelectedRisk, so
                // setting a risk does not feed back into the calculation.
                if (Set(() => SelectedRisk, ref _selectedRisk, value) && !_initialising)
                {
                    JarRisk = value != null ? value.RAT_ID : null;
                    // The risk's numeric level goes into JarRiskCount, next to its id and
                    // description.
                    JarRiskCount = value != null ? value.RAT_Risk : null;
                    JarRiskDescription = value != null ? value.RAT_Description : null;
                }
            }
        }

        /// <summary>
        /// Uses true for isStartMarkingDirty when the caller does not choose.
        /// </summary>
        public TorvalixAdditionalHazardAnswerDetailViewModel(TorvalixAdditionalHazardAnswerDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing record. It passes false as the third base argument, where the
        /// context-only overload passes true.
        /// </summary>
        public TorvalixAdditionalHazardAnswerDetailViewModel(TorvalixAdditionalHazardAnswerDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public TorvalixAdditionalHazardAnswerDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Creates a new, empty record to wrap, so every id starts as null until a selection or
        /// setter fills it.
        /// </summary>
        public TorvalixAdditionalHazardAnswerDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new TorvalixAdditionalHazardAnswerDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
}
