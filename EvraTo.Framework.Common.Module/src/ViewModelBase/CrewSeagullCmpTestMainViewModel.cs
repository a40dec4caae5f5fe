/*
 * Wraps a CrewSeagullCmpTestMain entity so a screen can bind to it and save it. Each property
 * reads from Entity and writes only when Entity exists. A write marks the wrapper dirty only when
 * the value actually changes, but it raises the change notification every time. The test type
 * string sets three flags, and the validation rules read those flags each time they run, so which
 * fields are required follows the current type. DateOfTest is a separate nullable value that is
 * filled from SctDate and copied back into it, and saving clears the kind of SctDate before the
 * data service is called.
 */
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewSeagullCmpTestMainViewModel : BaseEntityWrapper<CrewSeagullCmpTestMain>
    {
        /// <summary>
        /// Public delegate field rather than an event, so any holder can replace or clear it;
        /// RaiseOnScoreChanged checks it for null before calling.
        /// </summary>
        public Action OnScoreChanged;

        /// <summary>
        /// Set together by SetTestType(); the validation lambdas read these fields when each rule
        /// is evaluated, not when the rule is registered.
        /// </summary>
        private bool _isAskTest;
        private bool _isSeagullTest;
        private bool _isPredictiveIndexTest;

        /// <summary>
        /// Backs DateOfTest. It is kept apart from Entity.SctDate, which is a non-nullable
        /// DateTime, so the screen can show "no date" and the date rule can report it as blank.
        /// </summary>
        private DateTime? _dateOfTest;

        #region Properties

        /// <summary>
        /// Every entity-backed property follows this pattern. With no Entity, the setter drops the
        /// value and raises nothing. Otherwise the static Equals compares old and new by value, and
        /// nulls count as equal. AddConditionalIsDirty runs only on a real change, while
        /// RaisePropertyChanged runs even when the same value is set again.
        /// </summary>
        public int? AskChartWork
        {
            get => Entity?.AskChartWork;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AskChartWork, value))
                    {
                        Entity.AskChartWork = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AskChartWork);
                }
            }
        }

        public string AskLocation
        {
            get => Entity?.AskLocation;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AskLocation, value))
                    {
                        Entity.AskLocation = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AskLocation);
                }
            }
        }

        public int? AskMandQuestion
        {
            get => Entity?.AskMandQuestion;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AskMandQuestion, value))
                    {
                        Entity.AskMandQuestion = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AskMandQuestion);
                }
            }
        }

        public int? AskPurTest
        {
            get => Entity?.AskPurTest;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AskPurTest, value))
                    {
                        Entity.AskPurTest = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AskPurTest);
                }
            }
        }

        public string CrwId
        {
            get => Entity?.CrwId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwId, value))
                    {
                        Entity.CrwId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwId);
                }
            }
        }

        public string JtpId
        {
            get => Entity?.JtpId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JtpId, value))
                    {
                        Entity.JtpId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JtpId);
                }
            }
        }

        public string RnkId
        {
            get => Entity?.RnkId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RnkId, value))
                    {
                        Entity.RnkId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RnkId);
                }
            }
        }

        public string SccId
        {
            get => Entity?.SccId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SccId, value))
                    {
                        Entity.SccId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SccId);
                }
            }
        }

        /// <summary>
        /// Nullable bool, so a record can be cancelled, not cancelled, or unset.
        /// </summary>
        public bool? SctCancelled
        {
            get => Entity?.SctCancelled;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SctCancelled, value))
                    {
                        Entity.SctCancelled = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SctCancelled);
                }
            }
        }

        public string SctComments
        {
            get => Entity?.SctComments;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SctComments, value))
                    {
                        Entity.SctComments = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SctComments);
                }
            }
        }

        public DateTime SctDate
        {
            // With no Entity this returns default(DateTime), which is DateTime.MinValue;
            // SetDateOfTest treats that value as "no date".
            get => Entity?.SctDate ?? default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SctDate, value))
                    {
                        Entity.SctDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SctDate);
                }
            }
        }

        public string SctId
        {
            get => Entity?.SctId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SctId, value))
                    {
                        Entity.SctId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SctId);
                }
            }
        }

        public decimal? SctScore
        {
            get => Entity?.SctScore;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SctScore, value))
                    {
                        Entity.SctScore = value;
                        AddConditionalIsDirty();
                        // Runs only on a real score change and after the entity already holds the
                        // new value, so the hook sees the updated SctScore.
                        OnSctScoreChanged();
                    }

                    RaisePropertyChanged(() => SctScore);
                }
            }
        }

        public string StyId
        {
            get => Entity?.StyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StyId, value))
                    {
                        Entity.StyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StyId);
                }
            }
        }

        public string TestType
        {
            get => Entity?.TestType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TestType, value))
                    {
                        Entity.TestType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TestType);
                }
            }
        }

        public string RankDescription
        {
            get => Entity?.RankDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        #endregion


        #region Constructor

        /// <summary>
        /// Hands a freshly created, empty entity to the base wrapper, so every entity property
        /// starts at its type default.
        /// </summary>
        public CrewSeagullCmpTestMainViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewSeagullCmpTestMain(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #endregion


        #region Methods

        /// <summary>
        /// Identity is SctId alone, so two view models whose SctId is null compare as equal.
        /// </summary>
        public bool Equals(CrewSeagullCmpTestMainViewModel vm)
        {
            return Equals(vm.SctId, SctId);
        }

        protected override async Task<UpdateResponse<CrewSeagullCmpTestMain>> ExecuteSave(CrewSeagullCmpTestMain entity, CancellationToken token)
        {
            // SpecifyKind keeps the clock value and only changes the Kind flag, so the date is
            // sent without a Local or Utc marking and is not shifted.
            entity.SctDate = DateTime.SpecifyKind(entity.SctDate, DateTimeKind.Unspecified);

            var result = await VMService.DataService.CrewingDataserviceAPI.SaveCrewSeagullTest(entity, token);

            // The service returns only a success flag, so on success the response carries the same
            // entity object that was passed in.
            if (result)
            {
                return new UpdateResponse<CrewSeagullCmpTestMain>
                {
                    Result = entity
                };
            }

            // Null is the failure result handed back to the base save flow.
            return null;
        }

        private void RaiseOnScoreChanged()
        {
            if (OnScoreChanged != null)
            {
                OnScoreChanged();
            }
        }

        /// <summary>
        /// MinValue stands for an unset date, so a new entity leaves _dateOfTest null and the "Date
        /// of test cannot be blank" rule still applies.
        /// </summary>
        private void SetDateOfTest()
        {
            if (!SctDate.Equals(default(DateTime)))
            {
                _dateOfTest = SctDate;

                RaisePropertyChanged(() => DateOfTest);
            }
        }

        private void CreateValidations()
        {
            // Each rule returns a message when invalid and string.Empty when valid.
            const int maxScore = 100;

            // Example: for an ASK or Seagull test with no score, the rule reports blank. For any
            // other test type with no score, both lifted comparisons with null are false, so the
            // rule returns empty. A score of 100 passes, and 100.5 gets the "greater than 100"
            // message.
            AddPropertyValidation(() => SctScore, () => (_isAskTest || _isSeagullTest) && !SctScore.HasValue ? "Resulting score cannot be blank." :
                SctScore < 0 ? "Resulting score should be greater or equal to zero." :
                SctScore > maxScore ? $"Resulting score cannot be greater than {maxScore}." :
                string.Empty);

            // Required whatever the test type is.
            AddPropertyValidation(() => DateOfTest, () => !DateOfTest.HasValue ? "Date of test cannot be blank." : string.Empty);
            AddPropertyValidation(() => AskChartWork, () => _isAskTest && !AskChartWork.HasValue ? "Chart work cannot be blank." : string.Empty);
            AddPropertyValidation(() => AskPurTest, () => _isAskTest && !AskPurTest.HasValue ? "Purpose of test cannot be blank." : string.Empty);
            // Whitespace-only text counts as blank here, as it does for SccId below.
            AddPropertyValidation(() => JtpId, () => _isAskTest && string.IsNullOrWhiteSpace(JtpId)? "Job type cannot be blank.":string.Empty);
            AddPropertyValidation(() => SccId, () => _isSeagullTest && string.IsNullOrWhiteSpace(SccId) ? "Categorisation cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Writes the enum's key string into the entity and then recomputes the flags. The flags
        /// are recomputed even without an Entity, and in that case TestType reads null.
        /// </summary>
        public void SetTestType(CrewReruitmentAssessmentType testType)
        {
            if (Entity != null)
            {
                Entity.TestType = testType.GetKeyValue();
                RaisePropertyChanged(() => TestType);
            }

            SetTestType();
        }

        private void SetTestType()
        {
            // A null or empty TestType counts as a Seagull test, so score and categorisation are
            // required until a type is set. A key that matches none of the three leaves all flags
            // false, and then only the date rule and the score range rule apply.
            _isSeagullTest = string.IsNullOrEmpty(TestType) || TestType == CrewReruitmentAssessmentType.SeagullCompetencyTest.GetKeyValue();
            _isAskTest = !string.IsNullOrEmpty(TestType) && TestType == CrewReruitmentAssessmentType.ASKTest.GetKeyValue();
            _isPredictiveIndexTest = !string.IsNullOrEmpty(TestType) && TestType == CrewReruitmentAssessmentType.PredictiveIndex.GetKeyValue();
        }

        /// <summary>
        /// Uses AddIsDirty without a condition, so picking a date always dirties the wrapper, even
        /// when the day is unchanged.
        /// </summary>
        private void OnDateOfTestChanged()
        {
            AddIsDirty();

            if (DateOfTest.HasValue)
            {
                // Keeps only the date part, so 14:30 on a given day is stored as midnight of that
                // day. Going through the SctDate setter dirties the wrapper again only if the day
                // actually differs.
                SctDate = DateOfTest.Value.Date;
            }
        }

        #endregion
        /// <summary>
        /// Partial hook called only from the SctScore setter. If no other part of the class
        /// implements it, the language removes the call.
        /// </summary>
        partial void OnSctScoreChanged();

        public DateTime? DateOfTest
        {
            get { return _dateOfTest; }
            // Only stores and notifies. Copying the value into SctDate happens in
            // OnDateOfTestChanged, not here.
            set
            {
                _dateOfTest = value;
                RaisePropertyChanged(() => DateOfTest);
            }
        }
    }
}
