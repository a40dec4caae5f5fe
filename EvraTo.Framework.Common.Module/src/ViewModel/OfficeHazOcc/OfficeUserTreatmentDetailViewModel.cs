/*
 * Wraps an office user treatment record so that a view can edit it, and saves it through the
 * hazardous-occurrence data service. Most properties read and write straight through to the entity
 * and mark it dirty only on a real change. Three nullable yes/no answers are also shown as pairs
 * of radio flags held in fields. Each flag writes its answer back to the entity when it changes.
 * The constructor wraps a new entity and then runs OnInitialised, which seeds the flags from the
 * stored answers, builds the Yes/No lookup list and registers the two required-text checks.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Contracts;
using Shared = EvraTo.Framework.Common.Model.Marine;
using SharedContract = EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Data.Common;
using System.Threading;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeHazOcc
{
    public partial class OfficeUserTreatmentDetailViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.OfficeHazOcc.OfficeUserTreatmentDetail>

    {
        #region Members
        /// <summary>
        /// The Yes/No radio pairs below are kept in view-model fields and are not stored on the
        /// entity; they are mirrored into the nullable answers DrugAlcoholTested, TestResult and
        /// HasUserResumedWork.
        /// </summary>
        private List<SharedContract.Common.Lookup> _yesNoList;

        /// <summary>
        /// Starts false and is set from the stored DrugAlcoholTested only in OnInitialised or
        /// through its own setter.
        /// </summary>
        private bool _drugAlcoholTestedYes;
        /// <summary>
        /// Changing this flag does not touch _drugAlcoholTestedYes, and the reverse holds too; the
        /// only link between the two is the shared nullable answer.
        /// </summary>
        private bool _drugAlcoholTestedNo;

        /// <summary>
        /// Mirrors TestResult in the same way as the drug and alcohol pair, and is also seeded only
        /// when the stored answer is not null.
        /// </summary>
        private bool _testResultYes;
        private bool _testResultNo;

        /// <summary>
        /// Mirrors HasUserResumedWork; with a null answer both flags in the pair stay false after
        /// loading.
        /// </summary>
        private bool _hasUserResumedWorkYes;
        private bool _hasUserResumedWorkNo;

        /// <summary>
        /// This field has no property shown here and is never read in this class.
        /// </summary>
        private bool _hoursComplaintNo;
        #endregion

        #region Properties
        /// <summary>
        /// Set raises a change only when the list reference is replaced; items added later to the
        /// same List raise no notification.
        /// </summary>
        public List<SharedContract.Common.Lookup> YesNoList
        {
            get { return _yesNoList; }
            set { Set(() => YesNoList, ref _yesNoList, value); }
        }

        /// <summary>
        /// Checking Yes writes true to DrugAlcoholTested; unchecking it writes false, so the answer
        /// follows the last radio button that changed.
        /// </summary>
        public bool DrugAlcoholTestedYes
        {
            get
            {
                return _drugAlcoholTestedYes;
            }
            // A false value is forwarded as well, so unchecking Yes stores a definite false rather
            // than clearing the answer back to null.
            set
            {
                // Only a real change is forwarded, because Set returns false when the value is the
                // same, so re-raising the same state does not mark the record dirty.
                if (Set(() => DrugAlcoholTestedYes, ref _drugAlcoholTestedYes, value))
                    DrugAlcoholTested = value;
            }
        }

        /// <summary>
        /// Same shape as DrugAlcoholTestedYes but writes the negated value, so this flag and the
        /// Yes flag can each drive the answer on their own.
        /// </summary>
        public bool DrugAlcoholTestedNo
        {
            get
            {
                return _drugAlcoholTestedNo;
            }
            set
            {
                // Inverted: checking No stores false and unchecking No stores true. Yes and No
                // both drive the one nullable answer, so the last write wins.
                if (Set(() => DrugAlcoholTestedNo, ref _drugAlcoholTestedNo, value))
                    DrugAlcoholTested = !value;
            }
        }

        /// <summary>
        /// Writes TestResult only when Set reports a change, so an identical value leaves the
        /// entity and its dirty state alone.
        /// </summary>
        public bool TestResultYes
        {
            get
            {
                return _testResultYes;
            }
            set
            {
                if (Set(() => TestResultYes, ref _testResultYes, value))
                    TestResult = value;
            }
        }

        public bool TestResultNo
        {
            get
            {
                return _testResultNo;
            }
            set
            {
                // Same inversion as DrugAlcoholTestedNo: No checked stores a false TestResult.
                if (Set(() => TestResultNo, ref _testResultNo, value))
                    TestResult = !value;
            }
        }

        /// <summary>
        /// Checking Yes stores true in HasUserResumedWork; nothing shown here sets ResumedDate
        /// alongside it.
        /// </summary>
        public bool HasUserResumedWorkYes
        {
            get
            {
                return _hasUserResumedWorkYes;
            }
            set
            {
                if (Set(() => HasUserResumedWorkYes, ref _hasUserResumedWorkYes, value))
                    HasUserResumedWork = value;
            }
        }

        public bool HasUserResumedWorkNo
        {
            get
            {
                return _hasUserResumedWorkNo;
            }
            set
            {
                // Same inversion: No checked stores a false HasUserResumedWork.
                if (Set(() => HasUserResumedWorkNo, ref _hasUserResumedWorkNo, value))
                    HasUserResumedWork = !value;
            }
        }

        /// <summary>
        /// With no entity the getter returns null and the setter returns without notifying;
        /// otherwise the Changing hook may rewrite the value before the comparison.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string ImrId
        {
            get { return Entity != null ? Entity.ImrId : null; }
            set
            {
                if (Entity != null)
                {
                    OnImrIdChanging(ref value);
                    if (!Equals(Entity.ImrId, value))
                    {
                        Entity.ImrId = value;
                        AddConditionalIsDirty();
                        OnImrIdChanged();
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
                    OnMedicalManagerIdChanging(ref value);
                    if (!Equals(Entity.MedicalManagerId, value))
                    {
                        Entity.MedicalManagerId = value;
                        AddConditionalIsDirty();
                        OnMedicalManagerIdChanged();
                    }
                    RaisePropertyChanged(() => MedicalManagerId);
                }
            }
        }

        /// <summary>
        /// Passes straight through to the entity's IdaId with the same hook, compare, dirty and
        /// notify order as the other text fields.
        /// </summary>
        public string IdaId
        {
            get { return Entity != null ? Entity.IdaId : null; }
            set
            {
                if (Entity != null)
                {
                    OnIdaIdChanging(ref value);
                    if (!Equals(Entity.IdaId, value))
                    {
                        Entity.IdaId = value;
                        AddConditionalIsDirty();
                        OnIdaIdChanged();
                    }
                    RaisePropertyChanged(() => IdaId);
                }
            }
        }

        /// <summary>
        /// Required: CreateValidations registers a rule that rejects a blank value here.
        /// </summary>
        public string InjuryDetail
        {
            get { return Entity != null ? Entity.InjuryDetail : null; }
            set
            {
                if (Entity != null)
                {
                    OnInjuryDetailChanging(ref value);
                    if (!Equals(Entity.InjuryDetail, value))
                    {
                        Entity.InjuryDetail = value;
                        AddConditionalIsDirty();
                        OnInjuryDetailChanged();
                    }
                    RaisePropertyChanged(() => InjuryDetail);
                }
            }
        }

        /// <summary>
        /// Required in the same way as InjuryDetail, through its own rule in CreateValidations.
        /// </summary>
        public string InjuryTreatment
        {
            get { return Entity != null ? Entity.InjuryTreatment : null; }
            set
            {
                if (Entity != null)
                {
                    OnInjuryTreatmentChanging(ref value);
                    if (!Equals(Entity.InjuryTreatment, value))
                    {
                        Entity.InjuryTreatment = value;
                        AddConditionalIsDirty();
                        OnInjuryTreatmentChanged();
                    }
                    RaisePropertyChanged(() => InjuryTreatment);
                }
            }
        }

        /// <summary>
        /// Null means the question is still unanswered; the Yes/No flags are seeded from this value
        /// only when it is not null.
        /// </summary>
        public bool? DrugAlcoholTested
        {
            get { return Entity != null ? Entity.DrugAlcoholTested : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    OnDrugAlcoholTestedChanging(ref value);
                    if (!Equals(Entity.DrugAlcoholTested, value))
                    {
                        Entity.DrugAlcoholTested = value;
                        AddConditionalIsDirty();
                        OnDrugAlcoholTestedChanged();
                    }
                    RaisePropertyChanged(() => DrugAlcoholTested);
                }
            }
        }

        /// <summary>
        /// Besides direct binding, TestResultYes and TestResultNo write this property, so their
        /// changes also run its hooks and dirty marking.
        /// </summary>
        public bool? TestResult
        {
            get { return Entity != null ? Entity.TestResult : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    OnTestResultChanging(ref value);
                    if (!Equals(Entity.TestResult, value))
                    {
                        Entity.TestResult = value;
                        AddConditionalIsDirty();
                        OnTestResultChanged();
                    }
                    RaisePropertyChanged(() => TestResult);
                }
            }
        }

        /// <summary>
        /// Written by the HasUserResumedWork radio pair as well as by direct binding; null keeps
        /// both flags unchecked after loading.
        /// </summary>
        public bool? HasUserResumedWork
        {
            get { return Entity != null ? Entity.HasUserResumedWork : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    OnHasUserResumedWorkChanging(ref value);
                    if (!Equals(Entity.HasUserResumedWork, value))
                    {
                        Entity.HasUserResumedWork = value;
                        AddConditionalIsDirty();
                        OnHasUserResumedWorkChanged();
                    }
                    RaisePropertyChanged(() => HasUserResumedWork);
                }
            }
        }

        /// <summary>
        /// Kept separate from HasUserResumedWork; a date can be stored whatever that answer is.
        /// </summary>
        public DateTime? ResumedDate
        {
            get { return Entity != null ? Entity.ResumedDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    OnResumedDateChanging(ref value);
                    if (!Equals(Entity.ResumedDate, value))
                    {
                        Entity.ResumedDate = value;
                        AddConditionalIsDirty();
                        OnResumedDateChanged();
                    }
                    RaisePropertyChanged(() => ResumedDate);
                }
            }
        }

        /// <summary>
        /// Decimal, so part days can be stored, for example 1.5 days off.
        /// </summary>
        public decimal? NumberOfDaysOff
        {
            get { return Entity != null ? Entity.NumberOfDaysOff : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    OnNumberOfDaysOffChanging(ref value);
                    if (!Equals(Entity.NumberOfDaysOff, value))
                    {
                        Entity.NumberOfDaysOff = value;
                        AddConditionalIsDirty();
                        OnNumberOfDaysOffChanged();
                    }
                    RaisePropertyChanged(() => NumberOfDaysOff);
                }
            }
        }

        /// <summary>
        /// Non-nullable, so without an entity it reads false, and a false stored value cannot be
        /// told apart from that.
        /// </summary>
        public bool FirstAidGiven
        {
            get { return Entity != null ? Entity.FirstAidGiven : false; }
            set
            {
                if (Entity != null)
                {
                    OnFirstAidGivenChanging(ref value);
                    if (!Equals(Entity.FirstAidGiven, value))
                    {
                        Entity.FirstAidGiven = value;
                        AddConditionalIsDirty();
                        OnFirstAidGivenChanged();
                    }
                    RaisePropertyChanged(() => FirstAidGiven);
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
                    OnCommentsChanging(ref value);
                    if (!Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                        OnCommentsChanged();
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
                    OnDependentDetailChanging(ref value);
                    if (!Equals(Entity.DependentDetail, value))
                    {
                        Entity.DependentDetail = value;
                        AddConditionalIsDirty();
                        OnDependentDetailChanged();
                    }
                    RaisePropertyChanged(() => DependentDetail);
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// A fresh treatment entity is wrapped; OnInitialised then seeds the radio flags, the
        /// Yes/No list and the required-field checks from it.
        /// </summary>
        public OfficeUserTreatmentDetailViewModel(INavigationContext context,
                                bool isStartMarkingDirty) : base(new EvraTo.Framework.Common.Model.Marine.OfficeHazOcc.OfficeUserTreatmentDetail(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so any creation hook has finished before the
            // radio flags are seeded from the entity.
            OnCreated();
            // This needs the entity that the base constructor wrapped, because the flag seeding
            // reads its nullable answers.
            OnInitialised();
        }
        #endregion

        #region Partial Method Hooks
        /// <summary>
        /// The save response from the service is handed back as it is, and the token reaches the
        /// service call so that a cancelled save can stop it.
        /// </summary>
        protected override async Task<UpdateResponse<EvraTo.Framework.Common.Model.Marine.OfficeHazOcc.OfficeUserTreatmentDetail>> ExecuteSave(EvraTo.Framework.Common.Model.Marine.OfficeHazOcc.OfficeUserTreatmentDetail entity, System.Threading.CancellationToken token)
        {
            return await VMService.DataService.VesselHazoccService.SaveOfficeUserTreatmentDetail(entity, token);
        }
        /// <summary>
        /// The backing fields are written directly rather than through the Yes/No setters, so
        /// loading does not write back to the entity or mark it dirty; the notifications refresh
        /// the bound radio buttons.
        /// </summary>
        private void OnInitialised()
        {
            // A null answer leaves both flags false, so neither Yes nor No shows as checked. For
            // example, a stored true gives Yes checked and No unchecked.
            if (DrugAlcoholTested != null)
            {
                // Convert.ToBoolean receives the non-null bool? boxed as a bool and returns its
                // value; the null check above keeps null away from it.
                _drugAlcoholTestedYes = Convert.ToBoolean(DrugAlcoholTested);
                RaisePropertyChanged(() => DrugAlcoholTestedYes);
                _drugAlcoholTestedNo = !Convert.ToBoolean(DrugAlcoholTested);
                RaisePropertyChanged(() => DrugAlcoholTestedNo);
            }

            if (TestResult != null)
            {
                _testResultYes = Convert.ToBoolean(TestResult);
                RaisePropertyChanged(() => TestResultYes);
                _testResultNo = !Convert.ToBoolean(TestResult);
                RaisePropertyChanged(() => TestResultNo);
            }

            if (HasUserResumedWork != null)
            {
                _hasUserResumedWorkYes = Convert.ToBoolean(HasUserResumedWork);
                RaisePropertyChanged(() => HasUserResumedWorkYes);
                _hasUserResumedWorkNo = !Convert.ToBoolean(HasUserResumedWork);
                RaisePropertyChanged(() => HasUserResumedWorkNo);
            }

            // The list is built before the validations are registered; neither step depends on the
            // radio flags set above.
            InitialiseYesNoList();
            // The rules are added after seeding, so they judge the loaded InjuryDetail and
            // InjuryTreatment values.
            CreateValidations();
        }

        private void InitialiseYesNoList()
        {
            // The list is built only once; a second initialise keeps the existing list.
            if (_yesNoList == null)
            {
                // Assigning through the property raises the list change before the two items are
                // added to it.
                YesNoList = new List<SharedContract.Common.Lookup>();
                // The identifiers are Y and N, and the labels are the shown text.
                YesNoList.Add(new SharedContract.Common.Lookup() { Description = "Yes", Identifier = "Y" });
                YesNoList.Add(new SharedContract.Common.Lookup() { Description = "No", Identifier = "N" });
            }
        }

        private void CreateValidations()
        {
            // Blank means null, empty or whitespace only, for example "   ". An empty string
            // returned by the rule means the field passes.
            AddPropertyValidation(() => InjuryDetail, () => string.IsNullOrWhiteSpace(InjuryDetail) ? "Details of injury cannot be blank." : string.Empty);
            // For example, an InjuryTreatment of "" returns the message and fails, while "Splint
            // applied" returns an empty string and passes.
            AddPropertyValidation(() => InjuryTreatment, () => string.IsNullOrWhiteSpace(InjuryTreatment) ? "Details of treatment cannot be blank." : string.Empty);
        }
        #endregion

        /// <summary>
        /// The list is cleared and released before base cleanup; a later InitialiseYesNoList would
        /// build it again because the field is null.
        /// </summary>
        public override void Cleanup()
        {
            // A second Cleanup finds the field null and goes straight to base cleanup.
            if (_yesNoList != null)
            {
                // Clear empties the list object itself, so anything still holding that reference
                // sees an empty list.
                _yesNoList.Clear();
                _yesNoList = null;
            }
            base.Cleanup();
        }
        /// <summary>
        /// A C# partial method with no implementing part is removed by the compiler along with its
        /// calls, so each hook is a no-op until a partial part supplies a body.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnImrIdChanging(ref string value);
        partial void OnImrIdChanged();
        partial void OnMedicalManagerIdChanging(ref string value);
        partial void OnMedicalManagerIdChanged();
        partial void OnIdaIdChanging(ref string value);
        partial void OnIdaIdChanged();
        partial void OnInjuryDetailChanging(ref string value);
        partial void OnInjuryDetailChanged();
        partial void OnInjuryTreatmentChanging(ref string value);
        partial void OnInjuryTreatmentChanged();
        partial void OnDrugAlcoholTestedChanging(ref bool? value);
        partial void OnDrugAlcoholTestedChanged();
        partial void OnTestResultChanging(ref bool? value);
        partial void OnTestResultChanged();
        partial void OnHasUserResumedWorkChanging(ref bool? value);
        partial void OnHasUserResumedWorkChanged();
        partial void OnResumedDateChanging(ref DateTime? value);
        partial void OnResumedDateChanged();
        partial void OnNumberOfDaysOffChanging(ref decimal? value);
        partial void OnNumberOfDaysOffChanged();
        partial void OnFirstAidGivenChanging(ref bool value);
        partial void OnFirstAidGivenChanged();
        partial void OnCommentsChanging(ref string value);
        partial void OnCommentsChanged();
        partial void OnDependentDetailChanging(ref string value);
        partial void OnDependentDetailChanged();
    }
}
