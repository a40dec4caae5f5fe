/*
 * Wraps a CrewTreatmentDetail entity so a UI can bind to it. Each entity-backed property reads
 * from and writes to the entity, marks it dirty only when the value really changes, and raises a
 * change notification. Both constructors end in OnInitialised, which does three things in order:
 * it turns each nullable answer into a Yes/No flag pair, builds one shared Yes/No lookup list and
 * selects the entries that match the two plain bools, and registers the required-field rules.
 * Picking a lookup entry writes back through the matching bool property. ExecuteSave sends the
 * entity to the vessel service, and Cleanup releases the lookup list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Threading;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewTreatmentDetailViewModel : BaseEntityWrapper<CrewTreatmentDetail>
    {
        #region Constructor

        /// <summary>
        /// Starts from a fresh CrewTreatmentDetail. All its nullable answers are null, so
        /// OnInitialised leaves every Yes/No flag false. Its two plain bools are false, so both
        /// selections land on the "No" entry.
        /// </summary>
        public CrewTreatmentDetailViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new CrewTreatmentDetail(), context, true, isStartMarkingDirty)
        {
            // Runs after the base constructor has stored the entity, so the property reads inside
            // OnInitialised see the real values.
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity, so the flags and selections reflect what it holds. For
        /// example, a stored DrugAlcoholTested of true gives DrugAlcoholTestedYes true and
        /// DrugAlcoholTestedNo false.
        /// </summary>
        public CrewTreatmentDetailViewModel(CrewTreatmentDetail entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
            // Same start-up sequence as the new-entity constructor. The only difference is the
            // entity and the flag passed to the base.
            OnInitialised();
        }

        #endregion

        /// <summary>
        /// Shared source of the "Yes"/"No" choices that stand in for the two plain bool fields,
        /// IsCrewOffSigned and IsCrewTreatedAshore. Cleanup sets it to null.
        /// </summary>
        private List<Lookup> _yesNoList;
        /// <summary>
        /// Holds one of the instances in _yesNoList, or null. SetBooleanValuesToList writes it
        /// directly, and the SelectedIsCrewSignedOff setter writes it from the UI.
        /// </summary>
        private Lookup _selectedIsCrewSignedOff;
        /// <summary>
        /// Treated the same way as the sign-off selection, but mirrors IsCrewTreatedAshore.
        /// </summary>
        private Lookup _selectedIsTreatedAshore;
        /// <summary>
        /// Each nullable answer is mirrored by a Yes/No pair of flags. When the answer is null,
        /// both flags stay false, so neither option shows as chosen.
        /// </summary>
        private bool _drugAlcoholTestedYes;
        private bool _drugAlcoholTestedNo;
        private bool _testResultYes;
        private bool _testResultNo;
        private bool _hasCrewResumedWorkYes;
        private bool _hasCrewResumedWorkNo;
        private bool _hoursComplaintYes;
        private bool _hoursComplaintNo;
        /// <summary>
        /// Not stored on the entity. It is read only by the work and rest hours rule, and it starts
        /// false, so that rule applies until someone sets it to true.
        /// </summary>
        private bool _isIllnessReport;

        /// <summary>
        /// Saving goes straight to the vessel service with the entity as it stands; the
        /// required-field rules from CreateValidations are not checked here.
        /// </summary>
        protected override async System.Threading.Tasks.Task<UpdateResponse<CrewTreatmentDetail>> ExecuteSave(CrewTreatmentDetail entity, System.Threading.CancellationToken token) 
            => await VMService.DataService.VesselHazoccService.SaveCrewTreatmentDetail(entity, false, token);

        #region Property Changed

        /// <summary>
        /// A null selection leaves IsCrewOffSigned as it was. Any identifier other than "Y" counts
        /// as false.
        /// </summary>
        private void OnSelectedIsCrewSignedOffChanged()
        {
            // A null arrives when the selection is cleared. Skipping it keeps the stored bool
            // instead of forcing it to false.
            if (_selectedIsCrewSignedOff != null)
            {
                // This goes through the IsCrewOffSigned setter, so a real change marks the entity
                // dirty and raises IsCrewOffSigned's notification. For example, picking the "No"
                // entry while the value is true stores false.
                IsCrewOffSigned = _selectedIsCrewSignedOff.Identifier == "Y";
            }
        }

        /// <summary>
        /// Same mapping as for sign-off: null keeps the current value, and only "Y" gives true.
        /// </summary>
        private void OnSelectedIsTreatedAshoreChanged()
        {
            if (_selectedIsTreatedAshore != null)
            {
                // Picking "Yes" while IsCrewTreatedAshore is false stores true and marks the
                // entity dirty. Picking "Yes" again only re-raises the notification.
                IsCrewTreatedAshore = _selectedIsTreatedAshore.Identifier == "Y";
            }
        }


        #endregion

        #region Private Methods

        /// <summary>
        /// Builds the list only when none exists yet, so repeat calls keep the same Lookup
        /// instances that the selections point at.
        /// </summary>
        private void InitialiseYesNoList()
        {
            // The check is on the field. A list assigned through YesNoList also counts as existing
            // and is kept as it is.
            if (_yesNoList == null)
            {
                // Assigns through the property, so YesNoList's change notification fires for the
                // new list.
                YesNoList = new List<Lookup>();
                // The identifiers "Y" and "N" must match the ones that SetBooleanValuesToList and
                // the two change handlers compare against. Otherwise the selections would come out
                // null, or both answers would map to false.
                YesNoList.Add(new Lookup { Description = "Yes", Identifier = "Y" });
                YesNoList.Add(new Lookup { Description = "No", Identifier = "N" });
            }
        }

        /// <summary>
        /// Assigns the backing fields, not the properties, so no setter logic runs here. The UI is
        /// told of the change by the two notifications that follow.
        /// </summary>
        private void SetBooleanValuesToList()
        {
            // The list is null after Cleanup. In that case the selections are left as they were.
            if (_yesNoList != null)
            {
                // A bool always maps to "Y" or "N", so while the list holds both entries these
                // never come out null.
                _selectedIsCrewSignedOff = _yesNoList.FirstOrDefault(option => option.Identifier == (IsCrewOffSigned ? "Y" : "N"));
                // Example: IsCrewTreatedAshore false gives "N", which picks the "No" entry. The
                // result is the same instance held in the list, so a UI comparing by reference
                // finds it.
                _selectedIsTreatedAshore = _yesNoList.FirstOrDefault(option => option.Identifier == (IsCrewTreatedAshore ? "Y" : "N"));
               
            }
            // These are raised even when the list is null, which leaves the selections unchanged.
            RaisePropertyChanged(() => SelectedIsCrewSignedOff);
            RaisePropertyChanged(() => SelectedIsTreatedAshore);
        }

        /// <summary>
        /// An empty string means the field is valid; any other text is the message shown.
        /// </summary>
        private void CreateValidations()
        {
            // Whitespace-only text such as "   " also counts as blank. Null passes
            // string.IsNullOrWhiteSpace and produces the message too.
            AddPropertyValidation(() => InjuryDetail, () => string.IsNullOrWhiteSpace(InjuryDetail) ? "Details of injury cannot be blank." : string.Empty);
            AddPropertyValidation(() => InjuryTreatment, () => string.IsNullOrWhiteSpace(InjuryTreatment) ? "Details of treatment cannot be blank." : string.Empty);
            // Work and rest hours compliance is required only on injury reports. On an illness
            // report a null answer passes.
            AddPropertyValidation(() => HoursComplaint, () =>
                    {
                        // On an injury report (IsIllnessReport false), a null answer gives the
                        // message, while an answer of false passes, because only HasValue is
                        // checked. On an illness report, null passes as well.
                        if (!IsIllnessReport && !HoursComplaint.HasValue)
                        {
                            return "Select compliant with Work & Rest hours.";
                        }

                        return string.Empty;
                    });
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The list is emptied and released before the base cleanup. A later InitialiseYesNoList
        /// call would build a new one.
        /// </summary>
        public override void Cleanup()
        {
            // The guard lets Cleanup run more than once without touching a null list.
            if (_yesNoList != null)
            {
                // Clear empties the list object itself, so anything still holding the same
                // reference sees an empty list.
                _yesNoList.Clear();
                // Assigns the field, not the property, so no YesNoList notification is raised
                // here.
                _yesNoList = null;
            }

            // Base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }

        #endregion

        #region Properties
        
        /// <summary>
        /// Every entity-backed property follows this pattern. With no Entity, the getter returns
        /// null or default, and the setter drops the value without raising any notification.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    // The entity is marked dirty only on a real change. Setting the same value
                    // still raises PropertyChanged.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Follows the same entity-backed pattern as VesselId.
        /// </summary>
        public string ImrId
        {
            get { return Entity != null ? Entity.ImrId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ImrId, value))
                    {
                        Entity.ImrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImrId);
                }
            }
        }

        public string MedicalManagerId
        {
            get { return Entity != null ? Entity.MedicalManagerId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MedicalManagerId, value))
                    {
                        Entity.MedicalManagerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MedicalManagerId);
                }
            }
        }

        public string IdaId
        {
            get { return Entity != null ? Entity.IdaId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IdaId, value))
                    {
                        Entity.IdaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IdaId);
                }
            }
        }

        public string InjuryDetail
        {
            get { return Entity != null ? Entity.InjuryDetail : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InjuryDetail, value))
                    {
                        Entity.InjuryDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InjuryDetail);
                }
            }
        }

        public string InjuryTreatment
        {
            get { return Entity != null ? Entity.InjuryTreatment : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InjuryTreatment, value))
                    {
                        Entity.InjuryTreatment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InjuryTreatment);
                }
            }
        }

        public bool IsCrewOffSigned
        {
            // With no Entity this reads false, the same as a stored false.
            get { return Entity != null ? Entity.IsCrewOffSigned : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCrewOffSigned, value))
                    {
                        // Nothing in this setter updates SelectedIsCrewSignedOff. The selection is
                        // matched to the bool only by SetBooleanValuesToList.
                        Entity.IsCrewOffSigned = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCrewOffSigned);
                }
            }
        }

        public DateTime? OffSignedDate
        {
            get { return Entity != null ? Entity.OffSignedDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    // Equals on two nullable dates compares values. Two nulls count as equal, so
                    // clearing an already empty date marks nothing dirty but still notifies.
                    if (!Equals(Entity.OffSignedDate, value))
                    {
                        Entity.OffSignedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffSignedDate);
                }
            }
        }

        public string OffSignedPortId
        {
            get { return Entity != null ? Entity.OffSignedPortId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OffSignedPortId, value))
                    {
                        Entity.OffSignedPortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffSignedPortId);
                }
            }
        }

        public string OffSignedPortName
        {
            get { return Entity != null ? Entity.OffSignedPortName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OffSignedPortName, value))
                    {
                        Entity.OffSignedPortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffSignedPortName);
                }
            }
        }

        public string OffSignedCountryCode
        {
            get { return Entity != null ? Entity.OffSignedCountryCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OffSignedCountryCode, value))
                    {
                        Entity.OffSignedCountryCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffSignedCountryCode);
                }
            }
        }

        public bool IsCrewTreatedAshore
        {
            get { return Entity != null ? Entity.IsCrewTreatedAshore : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCrewTreatedAshore, value))
                    {
                        // As with sign-off, this setter does not move SelectedIsTreatedAshore.
                        Entity.IsCrewTreatedAshore = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCrewTreatedAshore);
                }
            }
        }

        public DateTime? TreatmentDate
        {
            get { return Entity != null ? Entity.TreatmentDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TreatmentDate, value))
                    {
                        Entity.TreatmentDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TreatmentDate);
                }
            }
        }

        public string TreatmentPortId
        {
            get { return Entity != null ? Entity.TreatmentPortId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TreatmentPortId, value))
                    {
                        Entity.TreatmentPortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TreatmentPortId);
                }
            }
        }

        public string TreatmentPortName
        {
            get { return Entity != null ? Entity.TreatmentPortName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TreatmentPortName, value))
                    {
                        Entity.TreatmentPortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TreatmentPortName);
                }
            }
        }

        public string TreatmentCountryCode
        {
            get { return Entity != null ? Entity.TreatmentCountryCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TreatmentCountryCode, value))
                    {
                        Entity.TreatmentCountryCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TreatmentCountryCode);
                }
            }
        }

        /// <summary>
        /// Null means the question has not been answered. This is separate from false and is kept
        /// that way for the Yes/No flags.
        /// </summary>
        public bool? DrugAlcoholTested
        {
            get { return Entity != null ? Entity.DrugAlcoholTested : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    // Equals on bool? tells null apart from false. Changing an unanswered question
                    // to false therefore counts as a change and marks the entity dirty.
                    if (!Equals(Entity.DrugAlcoholTested, value))
                    {
                        // Nothing here updates DrugAlcoholTestedYes or DrugAlcoholTestedNo. Those
                        // flags are filled from this value only in OnInitialised.
                        Entity.DrugAlcoholTested = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DrugAlcoholTested);
                }
            }
        }

        public bool? TestResult
        {
            get { return Entity != null ? Entity.TestResult : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TestResult, value))
                    {
                        // Like DrugAlcoholTested, this leaves the TestResultYes and TestResultNo
                        // flags untouched.
                        Entity.TestResult = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TestResult);
                }
            }
        }

        public bool? HasCrewResumedWork
        {
            get { return Entity != null ? Entity.HasCrewResumedWork : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HasCrewResumedWork, value))
                    {
                        // The HasCrewResumedWorkYes and HasCrewResumedWorkNo flags are not
                        // refreshed by this write.
                        Entity.HasCrewResumedWork = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasCrewResumedWork);
                }
            }
        }

        public DateTime? ResumedDate
        {
            get { return Entity != null ? Entity.ResumedDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResumedDate, value))
                    {
                        Entity.ResumedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResumedDate);
                }
            }
        }

        /// <summary>
        /// Nullable so that "not answered" can be told apart from "No". The validation in
        /// CreateValidations depends on that.
        /// </summary>
        public bool? HoursComplaint
        {
            get { return Entity != null ? Entity.HoursComplaint : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HoursComplaint, value))
                    {
                        // Setting null here is what makes the hours rule fail on an injury report.
                        // The HoursComplaintYes and HoursComplaintNo flags are not changed by it.
                        Entity.HoursComplaint = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HoursComplaint);
                }
            }
        }

        public decimal? NumberOfDaysOff
        {
            get { return Entity != null ? Entity.NumberOfDaysOff : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    // decimal equality compares numeric value, not scale. Changing 1.0 to 1.00
                    // therefore marks nothing dirty, while 1 to 1.5 does.
                    if (!Equals(Entity.NumberOfDaysOff, value))
                    {
                        Entity.NumberOfDaysOff = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NumberOfDaysOff);
                }
            }
        }

        public bool FirstAidGivenOnBoard
        {
            // A plain bool with no Yes/No pair or lookup behind it. With no Entity it reads false.
            get { return Entity != null ? Entity.FirstAidGivenOnBoard : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FirstAidGivenOnBoard, value))
                    {
                        Entity.FirstAidGivenOnBoard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FirstAidGivenOnBoard);
                }
            }
        }

        public string Comments
        {
            get { return Entity != null ? Entity.Comments : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Comments);
                }
            }
        }


        public string DependentDetail
        {
            get { return Entity != null ? Entity.DependentDetail : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DependentDetail, value))
                    {
                        // Text fields compare with ordinal string equality. A change only in
                        // letter case, such as "abc" to "ABC", counts as a change.
                        Entity.DependentDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DependentDetail);
                }
            }
        }
        #endregion

        /// <summary>
        /// Order matters: the Yes/No list must exist before SetBooleanValuesToList, or the sign-off
        /// and ashore selections stay unset. Validations are added last, after the values are in
        /// place.
        /// </summary>
        private void OnInitialised()
        {
            // HasValue guarantees Convert.ToBoolean gets a real bool, never a null.
            if (DrugAlcoholTested.HasValue)
            {
                // The two flags are written as complements, so exactly one is true whenever the
                // answer is known.
                _drugAlcoholTestedYes = Convert.ToBoolean(DrugAlcoholTested);
                RaisePropertyChanged(() => DrugAlcoholTestedYes);

                // Example: DrugAlcoholTested false gives Yes false and No true. Each flag gets its
                // own notification.
                _drugAlcoholTestedNo = !Convert.ToBoolean(DrugAlcoholTested);
                RaisePropertyChanged(() => DrugAlcoholTestedNo);
            }
            // Same pattern as the drug and alcohol test answer. An unanswered result leaves both
            // flags false.
            if (TestResult.HasValue)
            {
                _testResultYes = Convert.ToBoolean(TestResult);
                RaisePropertyChanged(() => TestResultYes);

                _testResultNo = !Convert.ToBoolean(TestResult);
                RaisePropertyChanged(() => TestResultNo);
            }
            // Same pattern. Null leaves both resumed-work flags false.
            if (HasCrewResumedWork.HasValue)
            {
                _hasCrewResumedWorkYes = Convert.ToBoolean(HasCrewResumedWork);
                RaisePropertyChanged(() => HasCrewResumedWorkYes);

                _hasCrewResumedWorkNo = !Convert.ToBoolean(HasCrewResumedWork);
                RaisePropertyChanged(() => HasCrewResumedWorkNo);
            }
            // Same pattern for work and rest hours compliance, the answer the validation rule
            // checks.
            if (HoursComplaint.HasValue)
            {
                _hoursComplaintYes = Convert.ToBoolean(HoursComplaint);
                RaisePropertyChanged(() => HoursComplaintYes);

                _hoursComplaintNo = !Convert.ToBoolean(HoursComplaint);
                RaisePropertyChanged(() => HoursComplaintNo);
            }

            // Skipped if the list already exists, so calling this again reuses it.
            InitialiseYesNoList();
            // Both selections are notified here even when they do not change.
            SetBooleanValuesToList();
            // The rules are registered once per construction, after every value is in place.
            CreateValidations();
        }

        /// <summary>
        /// Assigning a new list does not re-run SetBooleanValuesToList. The current selections can
        /// then still point at entries of the earlier list.
        /// </summary>
        public List<Lookup> YesNoList
        {
            get { return _yesNoList; }
            set
            {
                _yesNoList = value;
                RaisePropertyChanged(() => YesNoList);
            }
        }

        /// <summary>
        /// The selection is notified first, and the value is then written through to
        /// IsCrewOffSigned, which raises its own notification.
        /// </summary>
        public Lookup SelectedIsCrewSignedOff
        {
            get { return _selectedIsCrewSignedOff; }
            set
            {
                _selectedIsCrewSignedOff = value;
                RaisePropertyChanged(() => SelectedIsCrewSignedOff);
                OnSelectedIsCrewSignedOffChanged();
            }
        }

        /// <summary>
        /// Same order: the selection notifies, then IsCrewTreatedAshore is updated through its
        /// setter.
        /// </summary>
        public Lookup SelectedIsTreatedAshore
        {
            get { return _selectedIsTreatedAshore; }
            set
            {
                _selectedIsTreatedAshore = value;
                RaisePropertyChanged(() => SelectedIsTreatedAshore);
                OnSelectedIsTreatedAshoreChanged();
            }
        }

        /// <summary>
        /// The setter changes only this flag. The partner No flag and DrugAlcoholTested are left as
        /// they are.
        /// </summary>
        public bool DrugAlcoholTestedYes
        {
            get { return _drugAlcoholTestedYes; }
            set
            {
                _drugAlcoholTestedYes = value;
                RaisePropertyChanged(() => DrugAlcoholTestedYes);
            }
        }

        /// <summary>
        /// Stores and notifies only. It does not clear DrugAlcoholTestedYes or write to the entity.
        /// </summary>
        public bool DrugAlcoholTestedNo
        {
            get { return _drugAlcoholTestedNo; }
            set
            {
                _drugAlcoholTestedNo = value;
                RaisePropertyChanged(() => DrugAlcoholTestedNo);
            }
        }

        /// <summary>
        /// Stores and notifies only. TestResultNo and TestResult are not touched.
        /// </summary>
        public bool TestResultYes
        {
            get { return _testResultYes; }
            set
            {
                _testResultYes = value;
                RaisePropertyChanged(() => TestResultYes);
            }
        }

        /// <summary>
        /// Stores and notifies only, the same as the other half of the pair.
        /// </summary>
        public bool TestResultNo
        {
            get { return _testResultNo; }
            set
            {
                _testResultNo = value;
                RaisePropertyChanged(() => TestResultNo);
            }
        }

        /// <summary>
        /// Stores and notifies only. HasCrewResumedWorkNo and HasCrewResumedWork keep their values.
        /// </summary>
        public bool HasCrewResumedWorkYes
        {
            get { return _hasCrewResumedWorkYes; }
            set
            {
                _hasCrewResumedWorkYes = value;
                RaisePropertyChanged(() => HasCrewResumedWorkYes);
            }
        }

        /// <summary>
        /// Stores and notifies only.
        /// </summary>
        public bool HasCrewResumedWorkNo
        {
            get { return _hasCrewResumedWorkNo; }
            set
            {
                _hasCrewResumedWorkNo = value;
                RaisePropertyChanged(() => HasCrewResumedWorkNo);
            }
        }

        /// <summary>
        /// Stores and notifies only. HoursComplaint, which the validation reads, is not changed by
        /// this flag.
        /// </summary>
        public bool HoursComplaintYes
        {
            get { return _hoursComplaintYes; }
            set
            {
                _hoursComplaintYes = value;
                RaisePropertyChanged(() => HoursComplaintYes);
            }
        }

        /// <summary>
        /// Stores and notifies only.
        /// </summary>
        public bool HoursComplaintNo
        {
            get { return _hoursComplaintNo; }
            set
            {
                _hoursComplaintNo = value;
                RaisePropertyChanged(() => HoursComplaintNo);
            }
        }

        /// <summary>
        /// Switching this to true exempts an unanswered HoursComplaint from the required rule. It
        /// is not saved with the entity.
        /// </summary>
        public bool IsIllnessReport
        {
            get { return _isIllnessReport; }
            set
            {
                _isIllnessReport = value;
                RaisePropertyChanged(() => IsIllnessReport);
            }
        }
    }
}
