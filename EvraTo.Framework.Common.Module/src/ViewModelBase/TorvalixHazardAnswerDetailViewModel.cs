/*
 * Wraps a hazard answer detail entity for a view. It exposes the entity's fields as
 * change-notifying properties that mark the wrapper dirty, and it links the chosen answer to a
 * likelihood, a severity and a derived risk. Choosing an answer copies its id and text into the
 * entity, then takes default likelihood and severity from the generic answer details or, failing
 * that, from the additional ones. Each change of likelihood or severity stores its id and
 * description and recomputes the risk. Every risk type lookup goes through
 * RiskTypeDetailRequested, so the owner subscribes before selections are made. InitSelectedValues
 * restores selections from stored ids without writing them back, and Cleanup unhooks handlers and
 * empties the lists.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.OfficeSafetyAnalysis;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class TorvalixHazardAnswerDetailViewModel : BaseEntityWrapper<TorvalixHazardAnswerDetail>
    {
        /// <summary>
        /// Chains to no other constructor here, so OnInitialised is not run and the three
        /// required-field validations are not added for instances built this way.
        /// </summary>
        public TorvalixHazardAnswerDetailViewModel()
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public TorvalixHazardAnswerDetailViewModel(TorvalixHazardAnswerDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public TorvalixHazardAnswerDetailViewModel(TorvalixHazardAnswerDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has taken the entity, so the validations are
            // registered against the wrapped instance.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public TorvalixHazardAnswerDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public TorvalixHazardAnswerDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new TorvalixHazardAnswerDetail(), context, true, isStartMarkingDirty, true)
        {
            // Same step as for an existing entity, applied to the new empty entity passed to the
            // base constructor.
            OnInitialised();
        }

        #region Constant(s)
        public const string HoursRhtType = "Hours";
        public const string NumberOfAirportsRhtType = "Number of airports";
        #endregion

        #region Field(s)
        /// <summary>
        /// True only while InitSelectedValues runs. The Selected* setters check it and then skip
        /// writing ids back to the entity and recomputing risk.
        /// </summary>
        private bool _initialising;
        private List<GenericHazardAnswerType> _answerTypes;
        private TorvalixCrewDetailViewModel _crewDetails;
        private GenericHazardAnswerType _selectedAnswer;
        private RiskTypeDetailViewModel _selectedLikelihood;
        private RiskTypeDetailViewModel _selectedSeverity;
        private RiskTypeDetailViewModel _selectedRisk;
        private List<GenericHazardAnswerDetail> _genericHazardAnswerDetails;
        private List<TorvalixAdditionalHazardAnswerDetail> _additionalHazardAnswerDetails;
        #endregion

        #region Event(s)
        /// <summary>
        /// Maps a risk type id to its detail view model. If several handlers are attached, C#
        /// returns the result of the last one invoked.
        /// </summary>
        public event Func<string, RiskTypeDetailViewModel> RiskTypeDetailRequested;
        #endregion

        #region Propertires
        /// <summary>
        /// Each entity-backed property follows this pattern. With no entity, the getter returns
        /// null, 0 or false and the setter does nothing. Otherwise the value is written and
        /// AddConditionalIsDirty is called only when it differs, but PropertyChanged is raised on
        /// every set.
        /// </summary>
        public string JchId { get { return Entity != null ? Entity.JchId : null; } set { if (Entity != null) { if (!Equals(Entity.JchId, value)) { Entity.JchId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => JchId); } } }
        public string JahId { get { return Entity != null ? Entity.JahId : null; } set { if (Entity != null) { if (!Equals(Entity.JahId, value)) { Entity.JahId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => JahId); } } }
        public string JclId { get { return Entity != null ? Entity.JclId : null; } set { if (Entity != null) { if (!Equals(Entity.JclId, value)) { Entity.JclId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => JclId); } } }
        public string SetId { get { return Entity != null ? Entity.SetId : null; } set { if (Entity != null) { if (!Equals(Entity.SetId, value)) { Entity.SetId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => SetId); } } }

        public string RhtId { get { return Entity != null ? Entity.RhtId : null; } set { if (Entity != null) { if (!Equals(Entity.RhtId, value)) { Entity.RhtId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RhtId); } } }

        public string RhtDescription { get { return Entity != null ? Entity.RhtDescription : null; } set { if (Entity != null) { if (!Equals(Entity.RhtDescription, value)) { Entity.RhtDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RhtDescription); } } }

        public string JchComment { get { return Entity != null ? Entity.JchComment : null; } set { if (Entity != null) { if (!Equals(Entity.JchComment, value)) { Entity.JchComment = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => JchComment); } } }

        public string JchLikelihood { get { return Entity != null ? Entity.JchLikelihood : null; } set { if (Entity != null) { if (!Equals(Entity.JchLikelihood, value)) { Entity.JchLikelihood = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => JchLikelihood); } } }

        public string JchLikelihoodDescription { get { return Entity != null ? Entity.JchLikelihoodDescription : null; } set { if (Entity != null) { if (!Equals(Entity.JchLikelihoodDescription, value)) { Entity.JchLikelihoodDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => JchLikelihoodDescription); } } }

        public string JchSeverity { get { return Entity != null ? Entity.JchSeverity : null; } set { if (Entity != null) { if (!Equals(Entity.JchSeverity, value)) { Entity.JchSeverity = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => JchSeverity); } } }

        public string JchSeverityDescription { get { return Entity != null ? Entity.JchSeverityDescription : null; } set { if (Entity != null) { if (!Equals(Entity.JchSeverityDescription, value)) { Entity.JchSeverityDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => JchSeverityDescription); } } }

        /// <summary>
        /// Holds the RAT_Risk number of the selected risk, set to 0 when no risk is selected.
        /// </summary>
        public int JchRiskCount { get { return Entity != null ? Entity.JchRiskCount : 0; } set { if (Entity != null) { if (!Equals(Entity.JchRiskCount, value)) { Entity.JchRiskCount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => JchRiskCount); } } }

        public string JchRiskDescription { get { return Entity != null ? Entity.JchRiskDescription : null; } set { if (Entity != null) { if (!Equals(Entity.JchRiskDescription, value)) { Entity.JchRiskDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => JchRiskDescription); } } }

        public bool JchIsDeleted { get { return Entity != null && Entity.JchIsDeleted; } set { if (Entity != null) { if (!Equals(Entity.JchIsDeleted, value)) { Entity.JchIsDeleted = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => JchIsDeleted); } } }

        /// <summary>
        /// Not stored on the entity, so replacing the list marks nothing dirty. Adding or removing
        /// items in place raises no notification.
        /// </summary>
        public List<GenericHazardAnswerDetail> GenericHazardAnswerDetails
        {
            get
            {
                return _genericHazardAnswerDetails;
            }
            set
            {
                _genericHazardAnswerDetails = value;
                RaisePropertyChanged(() => GenericHazardAnswerDetails);
            }
        }

        /// <summary>
        /// Searched after GenericHazardAnswerDetails, so its defaults apply only to answers with no
        /// generic entry.
        /// </summary>
        public List<TorvalixAdditionalHazardAnswerDetail> AdditionalHazardAnswerDetails
        {
            get
            {
                return _additionalHazardAnswerDetails;
            }
            set
            {
                _additionalHazardAnswerDetails = value;
                RaisePropertyChanged(() => AdditionalHazardAnswerDetails);
            }
        }

        #endregion

        #region Method(s)
        private void OnInitialised()
        {
            AddPropertyValidations();
        }

        /// <summary>
        /// Each rule treats null, empty and whitespace-only values alike as blank and returns an
        /// error text; null means valid.
        /// </summary>
        private void AddPropertyValidations()
        {
            AddPropertyValidation(() => RhtId, () =>
            {
                if (string.IsNullOrWhiteSpace(RhtId))
                {
                    return "Answer cannot be blank.";
                }
                return null;
            });

            AddPropertyValidation(() => JchLikelihood, () =>
            {
                if (string.IsNullOrWhiteSpace(JchLikelihood))
                {
                    return "Likelihood cannot be blank.";
                }
                return null;
            });

            AddPropertyValidation(() => JchSeverity, () =>
            {
                if (string.IsNullOrWhiteSpace(JchSeverity))
                {
                    return "Severity cannot be blank.";
                }
                return null;
            });
        }

        /// <summary>
        /// Returns null when no handler is subscribed, and callers then store null ids and
        /// descriptions.
        /// </summary>
        private RiskTypeDetailViewModel GetRiskTypeDetail(string ratId)
        {
            return RiskTypeDetailRequested != null ? RiskTypeDetailRequested(ratId) : null;
        }

        /// <summary>
        /// Called only from the SelectedAnswer setter outside initialisation. If both lists hold
        /// the answer's RhtId, the generic list wins, and the first match is used when there are
        /// duplicates.
        /// </summary>
        private void LoadGenericValues()
        {
            if (SelectedAnswer != null && GenericHazardAnswerDetails != null && GenericHazardAnswerDetails.Any(x => x.RhtId == SelectedAnswer.RhtId))
            {
                var matchingAnswerDetail = GenericHazardAnswerDetails.First(x => x.RhtId == SelectedAnswer.RhtId);

                // Setting likelihood and then severity makes each setter call UpdateSelectedRisk,
                // so the risk reflects both only after the second assignment. A failed lookup sets
                // null and clears the stored id.
                SelectedLikelihood = GetRiskTypeDetail(matchingAnswerDetail.RhaLikelihood);
                SelectedSeverity = GetRiskTypeDetail(matchingAnswerDetail.RhaSeverity);
            }
            else if (SelectedAnswer != null && AdditionalHazardAnswerDetails != null && AdditionalHazardAnswerDetails.Any(x => x.RhtId == SelectedAnswer.RhtId))
            {
                var matchingAnswerDetail = AdditionalHazardAnswerDetails.First(x => x.RhtId == SelectedAnswer.RhtId);

                SelectedLikelihood = GetRiskTypeDetail(matchingAnswerDetail.JarLikelihood);
                SelectedSeverity = GetRiskTypeDetail(matchingAnswerDetail.JarSeverity);
            }
            else
            {
                // With no default for this answer, the current likelihood and severity stay. Risk
                // is recomputed so that switching to a non-applicable answer clears it.
                UpdateSelectedRisk();
            }
        }

        private void UpdateSelectedRisk()
        {
            // A risk is derived only when no answer is chosen or the answer allows risk, and when
            // both likelihood and severity are set. Otherwise the current SelectedRisk is left as
            // it is. The two RAT_Risk values go through StaticMethods.CalculateRiskFactor, the
            // result is cast to RiskFactorKeyValue and turned into a key by
            // EnumsHelper.GetKeyValue, and that key is looked up as a risk type id.
            if ((SelectedAnswer == null || SelectedAnswer.RhtRiskApplicable) && SelectedLikelihood != null && SelectedSeverity != null)
            {
                SelectedRisk = GetRiskTypeDetail(EnumsHelper.GetKeyValue((RiskFactorKeyValue)StaticMethods.CalculateRiskFactor(SelectedLikelihood.RAT_Risk, SelectedSeverity.RAT_Risk)));
            }

            // Clearing through the property also resets JchRiskCount to 0 and JchRiskDescription
            // to null on the entity.
            if (SelectedAnswer != null && !SelectedAnswer.RhtRiskApplicable && SelectedRisk != null)
            {
                SelectedRisk = null;
            }
        }

        /// <summary>
        /// Restores selections from the ids already on the entity. Set AnswerTypes and subscribe
        /// RiskTypeDetailRequested first, or the answer is not found and lookups return null. The
        /// flag keeps the setters from rewriting the entity or recomputing risk, and SelectedRisk
        /// is not restored here.
        /// </summary>
        public void InitSelectedValues()
        {
            _initialising = true;

            // An empty RhtId or an id missing from AnswerTypes leaves SelectedAnswer unchanged.
            // Among duplicate ids the first match is taken.
            if (!string.IsNullOrWhiteSpace(RhtId) && AnswerTypes != null && AnswerTypes.Any(x => x.RhtId == RhtId))
            {
                SelectedAnswer = AnswerTypes.First(x => x.RhtId == RhtId);
            }

            if (!string.IsNullOrWhiteSpace(JchLikelihood))
            {
                SelectedLikelihood = GetRiskTypeDetail(JchLikelihood);
            }

            if (!string.IsNullOrWhiteSpace(JchSeverity))
            {
                SelectedSeverity = GetRiskTypeDetail(JchSeverity);
            }

            _initialising = false;
        }

        /// <summary>
        /// Detaches every handler from the invocation list, then drops the selections and lists
        /// before the base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (RiskTypeDetailRequested != null)
            {
                foreach (var @delegate in RiskTypeDetailRequested.GetInvocationList())
                {
                    RiskTypeDetailRequested -= (Func<string, RiskTypeDetailViewModel>)@delegate;
                }
                RiskTypeDetailRequested = null;
            }

            // Backing fields are cleared directly because the property setters would write null
            // ids into the entity and mark it dirty.
            _selectedAnswer = null;
            _selectedLikelihood = null;
            _selectedSeverity = null;
            _selectedRisk = null;

            if (AnswerTypes != null)
            {
                // Clear empties the list object itself, so any other holder of the same list
                // reference sees it empty too.
                AnswerTypes.Clear();
                AnswerTypes = null;
            }

            if (GenericHazardAnswerDetails != null)
            {
                GenericHazardAnswerDetails.Clear();
                GenericHazardAnswerDetails = null;
            }

            if (AdditionalHazardAnswerDetails != null)
            {
                AdditionalHazardAnswerDetails.Clear();
                AdditionalHazardAnswerDetails = null;
            }

            base.Cleanup();
        }
        #endregion

        public List<GenericHazardAnswerType> AnswerTypes
        {
            get { return _answerTypes; }
            set
            {
                _answerTypes = value;
                RaisePropertyChanged(() => AnswerTypes);
            }
        }

        /// <summary>
        /// The value is stored and announced even during initialisation. Outside it, the answer's
        /// RhtId and RhtValue are copied into the entity, and its default likelihood and severity
        /// are loaded.
        /// </summary>
        public GenericHazardAnswerType SelectedAnswer
        {
            get { return _selectedAnswer; }
            set
            {
                _selectedAnswer = value;
                RaisePropertyChanged(() => SelectedAnswer);
                if (!_initialising)
                {
                    RhtId = value != null ? value.RhtId : null;
                    RhtDescription = value != null ? value.RhtValue : null;
                    LoadGenericValues();
                }
            }
        }

        /// <summary>
        /// Outside initialisation, the chosen type's RAT_ID and RAT_Description are written to
        /// JchLikelihood and JchLikelihoodDescription, and risk is recomputed. A null value clears
        /// both fields.
        /// </summary>
        public RiskTypeDetailViewModel SelectedLikelihood
        {
            get { return _selectedLikelihood; }
            set
            {
                _selectedLikelihood = value;
                RaisePropertyChanged(() => SelectedLikelihood);
                if (!_initialising)
                {
                    JchLikelihood = value != null ? value.RAT_ID : null;
                    JchLikelihoodDescription = value != null ? value.RAT_Description : null;
                    UpdateSelectedRisk();
                }
            }
        }

        /// <summary>
        /// Mirrors SelectedLikelihood, writing to JchSeverity and JchSeverityDescription before
        /// recomputing risk.
        /// </summary>
        public RiskTypeDetailViewModel SelectedSeverity
        {
            get { return _selectedSeverity; }
            set
            {
                _selectedSeverity = value;
                RaisePropertyChanged(() => SelectedSeverity);
                if (!_initialising)
                {
                    JchSeverity = value != null ? value.RAT_ID : null;
                    JchSeverityDescription = value != null ? value.RAT_Description : null;
                    UpdateSelectedRisk();
                }
            }
        }

        /// <summary>
        /// Does not trigger further recomputation. Outside initialisation, it only copies the risk
        /// number and description into the entity, or 0 and null when cleared.
        /// </summary>
        public RiskTypeDetailViewModel SelectedRisk
        {
            get { return _selectedRisk; }
            set
            {
                _selectedRisk = value;
                RaisePropertyChanged(() => SelectedRisk);
                if (!_initialising)
                {
                    JchRiskCount = value != null ? value.RAT_Risk : 0;
                    JchRiskDescription = value != null ? value.RAT_Description : null;
                }
            }
        }

        /// <summary>
        /// Held only on the wrapper, so setting it marks nothing dirty.
        /// </summary>
        public TorvalixCrewDetailViewModel CrewDetails
        {
            get { return _crewDetails; }
            set
            {
                _crewDetails = value;
                RaisePropertyChanged(() => CrewDetails);
            }
        }
    }
}
