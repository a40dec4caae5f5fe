/*
 * Wraps a hazard-answer record for editing: its scalar properties read and write straight through
 * to the entity, mark the row dirty only on a real change, and raise change notification. The four
 * Selected properties hold lookup objects. Their setters copy the chosen key and description into
 * the entity, then recompute the risk from likelihood and severity. The owner supplies every
 * lookup, the duplicate check and the reaction to the default flag through the events. The owner
 * attaches those handlers, then calls InitSelectedValues to rebuild the selections from stored
 * keys, and calls Cleanup when the row is discarded.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Risk_Assessment;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class GenericHazardAnswerDetailViewModel : BaseEntityWrapper<GenericHazardAnswerDetail>
    {
        #region Constructors

        /// <summary>
        /// Existing-entity form; it always passes true for isStartMarkingDirty to the overload
        /// below.
        /// </summary>
        public GenericHazardAnswerDetailViewModel(GenericHazardAnswerDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the base's third argument, where the new-entity constructor passes true;
        /// both overloads then register the validations through OnInitialised.
        /// </summary>
        public GenericHazardAnswerDetailViewModel(GenericHazardAnswerDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps a newly created GenericHazardAnswerDetail; the selections start null and stay so
        /// until they are assigned or restored by InitSelectedValues.
        /// </summary>
        public GenericHazardAnswerDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new GenericHazardAnswerDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #endregion

        /// <summary>
        /// True while InitSelectedValues runs, so stored values are loaded without the risk being
        /// recalculated.
        /// </summary>
        private bool _initialising;
        /// <summary>
        /// Backing field for IsSelected; UpdateIsSelectedInternally writes it directly.
        /// </summary>
        private bool _isSelected;
        /// <summary>
        /// Cached lookup objects behind the Selected properties; the entity stores only their keys
        /// and descriptions, and Cleanup nulls these fields without going through the setters.
        /// </summary>
        private GenericHazardAnswerType _selectedAnswer;
        private RiskTypeDetailViewModel _selectedLikelihood;
        private RiskTypeDetailViewModel _selectedSeverity;
        private RiskTypeDetailViewModel _selectedRisk;

        /// <summary>
        /// Every entity-backed property below follows this pattern: with no Entity, reads return
        /// null or false and writes are ignored; a different value is stored and marks the row
        /// dirty; notification is raised on every set while an Entity exists, even when the value
        /// is equal.
        /// </summary>
        public string RhaId
        {
            get
            {
                return Entity == null ? null : Entity.RhaId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RhaId, value))
                    {
                        Entity.RhaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RhaId);
                }
            }
        }

        public string RghId
        {
            get
            {
                return Entity == null ? null : Entity.RghId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RghId, value))
                    {
                        Entity.RghId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RghId);
                }
            }
        }

        /// <summary>
        /// This is the key checked by the blank and duplicate validation; assigning it directly
        /// does not change SelectedAnswer, which is resolved from it only in InitSelectedValues.
        /// </summary>
        public string RhtId
        {
            get
            {
                return Entity == null ? null : Entity.RhtId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RhtId, value))
                    {
                        Entity.RhtId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RhtId);
                }
            }
        }

        public string RhtValue
        {
            get
            {
                return Entity == null ? null : Entity.RhtValue;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RhtValue, value))
                    {
                        Entity.RhtValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RhtValue);
                }
            }
        }

        /// <summary>
        /// Written by the SelectedLikelihood setter from RAT_ID; setting it directly neither
        /// updates SelectedLikelihood nor recomputes the risk.
        /// </summary>
        public string RhaLikelihood
        {
            get
            {
                return Entity == null ? null : Entity.RhaLikelihood;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RhaLikelihood, value))
                    {
                        Entity.RhaLikelihood = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RhaLikelihood);
                }
            }
        }

        public string RhaLikelihoodDescription
        {
            get
            {
                return Entity == null ? null : Entity.RhaLikelihoodDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RhaLikelihoodDescription, value))
                    {
                        Entity.RhaLikelihoodDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RhaLikelihoodDescription);
                }
            }
        }

        public string RhaSeverity
        {
            get
            {
                return Entity == null ? null : Entity.RhaSeverity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RhaSeverity, value))
                    {
                        Entity.RhaSeverity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RhaSeverity);
                }
            }
        }

        public string RhaSeverityDescription
        {
            get
            {
                return Entity == null ? null : Entity.RhaSeverityDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RhaSeverityDescription, value))
                    {
                        Entity.RhaSeverityDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RhaSeverityDescription);
                }
            }
        }

        /// <summary>
        /// Normally written by the SelectedRisk setter, which UpdateSelectedRisk drives;
        /// InitSelectedValues reloads a stored value without recomputing it.
        /// </summary>
        public string RhaRisk
        {
            get
            {
                return Entity == null ? null : Entity.RhaRisk;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RhaRisk, value))
                    {
                        Entity.RhaRisk = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RhaRisk);
                }
            }
        }

        public string RhaRiskDescription
        {
            get
            {
                return Entity == null ? null : Entity.RhaRiskDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RhaRiskDescription, value))
                    {
                        Entity.RhaRiskDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RhaRiskDescription);
                }
            }
        }

        public string RhaComment
        {
            get
            {
                return Entity == null ? null : Entity.RhaComment;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RhaComment, value))
                    {
                        Entity.RhaComment = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RhaComment);
                }
            }
        }

        public bool RhaCancelled
        {
            get
            {
                return Entity == null ? false : Entity.RhaCancelled;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RhaCancelled, value))
                    {
                        Entity.RhaCancelled = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RhaCancelled);
                }
            }
        }

        /// <summary>
        /// With no Entity this reads false and setting it is ignored, so no default-change event
        /// can fire.
        /// </summary>
        public bool RhaDefault
        {
            get
            {
                return Entity == null ? false : Entity.RhaDefault;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RhaDefault, value))
                    {
                        Entity.RhaDefault = value;
                        AddConditionalIsDirty();
                        // Fires only on a real change, so the owner can react to the default flag,
                        // for example by clearing it on the other rows.
                        OnRhaDefaultChanged();
                    }

                    RaisePropertyChanged(() => this.RhaDefault);
                }
            }
        }

        /// <summary>
        /// Owner-supplied hooks: notification of a default change, the duplicate check, and lookups
        /// of risk-type and answer-type details by key. If no handler is attached, the lookups
        /// return null and the duplicate check counts as false.
        /// </summary>
        public event Action<GenericHazardAnswerDetailViewModel> RhaDefaultChanged;
        public event Predicate<GenericHazardAnswerDetailViewModel> AnswerTypeValidating;
        public event Func<string, RiskTypeDetailViewModel> RiskTypeDetailRequested;
        public event Func<string, GenericHazardAnswerType> AnswerTypeDetailRequested;

        /// <summary>
        /// Runs from every constructor and only registers validations; selections are not restored
        /// here, so the owner calls InitSelectedValues once the lookup handlers are attached.
        /// </summary>
        private void OnInitialised()
        {
            AddPropertyValidations();
        }

        private void AddPropertyValidations()
        {
            // Duplicates are checked only once an answer is chosen, and the message names the
            // answer by its RhtValue.
            this.AddPropertyValidation(() => RhtId, () =>
            {
                // IsNullOrWhiteSpace treats a key made only of spaces as blank, so such an answer
                // fails with the blank message rather than the duplicate one.
                if (string.IsNullOrWhiteSpace(RhtId))
                    return "Answer cannot be blank.";
                else if (!string.IsNullOrWhiteSpace(RhtId) && IsAnswerTypeAlreadyExist)
                    return string.Format("{0} already exist, cannot be duplicate.", RhtValue);
                return null;
            });

            // Likelihood and severity are only checked for blankness; a key that no lookup
            // resolves still passes.
            this.AddPropertyValidation(() => RhaLikelihood, () =>
            {
                if (string.IsNullOrWhiteSpace(RhaLikelihood))
                    return "Likelihood cannot be blank.";
                return null;
            });

            this.AddPropertyValidation(() => RhaSeverity, () =>
            {
                if (string.IsNullOrWhiteSpace(RhaSeverity))
                    return "Severity cannot be blank.";
                return null;
            });
        }
        /// <summary>
        /// Risk follows likelihood and severity only when both are chosen and the answer allows a
        /// risk, or no answer is chosen yet. The result is looked up by the key of the
        /// RiskFactorKeyValue from CalculateRiskFactor on the two RAT_Risk values. An answer
        /// without an applicable risk clears any risk already set.
        /// </summary>
        private void UpdateSelectedRisk()
        {
            // During initialisation this step is skipped, so the stored RhaRisk is loaded as it is
            // rather than recomputed.
            if (!_initialising && (SelectedAnswer == null || SelectedAnswer.RhtRiskApplicable) && SelectedLikelihood != null && SelectedSeverity != null)
                SelectedRisk = GetRiskTypeDetail(EnumsHelper.GetKeyValue((RiskFactorKeyValue)StaticMethods.CalculateRiskFactor(SelectedLikelihood.RAT_Risk, SelectedSeverity.RAT_Risk)));

            // This clearing step runs even while initialising. Trace: InitSelectedValues restores
            // the stored risk, then assigns an answer whose RhtRiskApplicable is false;
            // SelectedRisk becomes null, but because _initialising is set, the entity's RhaRisk
            // and its description keep their stored values.
            if (SelectedAnswer != null && !SelectedAnswer.RhtRiskApplicable && SelectedRisk != null)
                SelectedRisk = null;
        }
        /// <summary>
        /// Returns null when no handler is attached; with several handlers, Invoke returns only the
        /// last one's result. A null returned here to UpdateSelectedRisk still replaces the risk,
        /// which outside initialisation clears RhaRisk and its description.
        /// </summary>
        private RiskTypeDetailViewModel GetRiskTypeDetail(string ratId)
        {
            return RiskTypeDetailRequested?.Invoke(ratId);
        }
        /// <summary>
        /// Same contract as GetRiskTypeDetail: null without a handler, otherwise the last handler's
        /// result.
        /// </summary>
        private GenericHazardAnswerType GetAnswerTypeDetail(string rhtId)
        {
            return AnswerTypeDetailRequested?.Invoke(rhtId);
        }
        /// <summary>
        /// Restores the selections from the stored keys; blank keys leave their selection
        /// untouched. Set the lookup handlers before calling this, or every selection resolves to
        /// null.
        /// </summary>
        public void InitSelectedValues()
        {
            // While this is set, the Selected setters neither write keys and descriptions back to
            // the entity nor recompute the risk, so loading leaves the stored values and the dirty
            // state as they were.
            _initialising = true;

            // Likelihood, severity and risk are restored before the answer, so the answer's
            // UpdateSelectedRisk call sees the restored risk and can clear it when the answer
            // allows none.
            if (!string.IsNullOrWhiteSpace(RhaLikelihood))
                SelectedLikelihood = GetRiskTypeDetail(RhaLikelihood);
            if (!string.IsNullOrWhiteSpace(RhaSeverity))
                SelectedSeverity = GetRiskTypeDetail(RhaSeverity);
            if (!string.IsNullOrWhiteSpace(RhaRisk))
                SelectedRisk = GetRiskTypeDetail(RhaRisk);
            if (!string.IsNullOrWhiteSpace(RhtId))
                SelectedAnswer = GetAnswerTypeDetail(RhtId);

            // Reset only after all four selections are assigned; if a lookup throws, the flag
            // stays set and later recalculation stays off.
            _initialising = false;
        }
        /// <summary>
        /// Raised with EventArgs.Empty; with no subscriber nothing happens.
        /// </summary>
        private void RaiseIsSelectedChanged()
        {
            IsSelectedChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler IsSelectedChanged;
        /// <summary>
        /// Asks the owner on every read, so the result follows the current state of the other rows.
        /// </summary>
        public bool IsAnswerTypeAlreadyExist
        {
            get
            {
                // With no handler this is false, so no duplicate is ever reported; with several
                // handlers only the last one's result counts.
                return this.AnswerTypeValidating?.Invoke(this) ?? false;
            }
        }

        /// <summary>
        /// Sets the selection without the IsSelected setter's own logic, for owners that sync
        /// selection across rows without triggering it again.
        /// </summary>
        public void UpdateIsSelectedInternally(bool value)
        {
            // Neither marks the row dirty nor raises IsSelectedChanged; only the IsSelected
            // notification goes out.
            _isSelected = value;
            this.RaisePropertyChanged(() => IsSelected);
        }
        private void OnRhaDefaultChanged()
        {
            // Passes this row, so one handler shared by many rows can tell which row changed.
            RhaDefaultChanged?.Invoke(this);
        }
        /// <summary>
        /// Detaches every subscriber and drops the selected lookups so the row holds no references
        /// to its owner or to the lookup data. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            // Each invocation-list entry is removed before the field is nulled; the four events
            // below are handled the same way.
            if (RhaDefaultChanged != null)
            {
                foreach (Action<GenericHazardAnswerDetailViewModel> rhaDefaultChanged in RhaDefaultChanged.GetInvocationList())
                    RhaDefaultChanged -= rhaDefaultChanged;

                RhaDefaultChanged = null;
            }

            if (AnswerTypeValidating != null)
            {
                foreach (Predicate<GenericHazardAnswerDetailViewModel> answerTypeValidating in AnswerTypeValidating.GetInvocationList())
                    AnswerTypeValidating -= answerTypeValidating;

                AnswerTypeValidating = null;
            }

            if (RiskTypeDetailRequested != null)
            {
                foreach (Func<string, RiskTypeDetailViewModel> riskTypeDetailRequested in RiskTypeDetailRequested.GetInvocationList())
                    RiskTypeDetailRequested -= riskTypeDetailRequested;

                RiskTypeDetailRequested = null;
            }

            if (AnswerTypeDetailRequested != null)
            {
                foreach (Func<string, GenericHazardAnswerType> answerTypeDetailRequested in AnswerTypeDetailRequested.GetInvocationList())
                    AnswerTypeDetailRequested -= answerTypeDetailRequested;

                AnswerTypeDetailRequested = null;
            }

            if (IsSelectedChanged != null)
            {
                foreach (EventHandler isSelectedChanged in IsSelectedChanged.GetInvocationList())
                    IsSelectedChanged -= isSelectedChanged;

                IsSelectedChanged = null;
            }

            // The fields are cleared directly, bypassing the setters, so the entity keeps its
            // keys, no notifications fire and the risk is not recomputed.
            _selectedAnswer = null;
            _selectedLikelihood = null;
            _selectedRisk = null;
            _selectedSeverity = null;

            // Base cleanup runs after every event declared here has been detached, so none of them
            // can reach a handler during it.
            base.Cleanup();
        }

        public GenericHazardAnswerType SelectedAnswer
        {
            get { return _selectedAnswer; }
            set
            {
                // There is no equality check, so reassigning the same answer still notifies and
                // recomputes the risk.
                _selectedAnswer = value;
                RaisePropertyChanged(() => SelectedAnswer);
                if (!_initialising)
                {
                    // Outside initialisation, the key and display value are copied through the
                    // entity-backed setters, which mark the row dirty on change; a null answer
                    // clears both.
                    RhtId = value != null ? value.RhtId : null;
                    RhtValue = value != null ? value.RhtValue : null;
                }

                // Runs even during initialisation, where only the clearing branch of
                // UpdateSelectedRisk can act.
                UpdateSelectedRisk();
            }
        }

        public RiskTypeDetailViewModel SelectedLikelihood
        {
            get { return _selectedLikelihood; }
            set
            {
                _selectedLikelihood = value;
                RaisePropertyChanged(() => SelectedLikelihood);
                if (!_initialising)
                {
                    // Example: with severity already chosen and no answer, picking a likelihood
                    // writes its RAT_ID and RAT_Description here, then the call below replaces the
                    // risk with the lookup for the computed factor.
                    RhaLikelihood = value != null ? value.RAT_ID : null;
                    RhaLikelihoodDescription = value != null ? value.RAT_Description : null;
                }

                UpdateSelectedRisk();
            }
        }

        public RiskTypeDetailViewModel SelectedSeverity
        {
            get { return _selectedSeverity; }
            set
            {
                _selectedSeverity = value;
                RaisePropertyChanged(() => SelectedSeverity);
                if (!_initialising)
                {
                    // Same flow as SelectedLikelihood. Clearing the severity leaves the current
                    // risk in place, because UpdateSelectedRisk recomputes only when both are set.
                    RhaSeverity = value != null ? value.RAT_ID : null;
                    RhaSeverityDescription = value != null ? value.RAT_Description : null;
                }

                UpdateSelectedRisk();
            }
        }

        public RiskTypeDetailViewModel SelectedRisk
        {
            get { return _selectedRisk; }
            set
            {
                // Unlike the other Selected setters, this one does not call UpdateSelectedRisk, so
                // assigning the risk from there cannot recurse.
                _selectedRisk = value;
                RaisePropertyChanged(() => SelectedRisk);
                if (!_initialising)
                {
                    // Outside initialisation, the risk key and description follow the selection; a
                    // null risk clears both.
                    RhaRisk = value != null ? value.RAT_ID : null;
                    RhaRiskDescription = value != null ? value.RAT_Description : null;
                }
            }
        }
    }
}
