/*
 * Wraps a CrewDocumentMarlinsMain entity as a bindable view model whose properties read and write
 * straight through to the entity, marking the wrapper dirty on real changes and raising change
 * notifications. Two flags, IsOnlineTestTaken and IsSpokenTestTaken, each own a group of result
 * fields: turning a flag off clears its group through the same setters, and the validation rules
 * only require that group while the flag is on. The constructor creates a fresh entity, copies
 * Grade into the separate GradeId value and registers the validation rules. Saving and deleting go
 * through the crewing data service API, and both return null on failure or cancellation.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewDocumentMarlinsMainViewModel : BaseEntityWrapper<CrewDocumentMarlinsMain>
    {
        /// <summary>
        /// Backing store for GradeId; it lives only on the view model and is never written to the
        /// entity.
        /// </summary>
        private long? _gradeId;

        /// <summary>
        /// Every entity-backed property follows this pattern: the getter yields null (or the type's
        /// default) when there is no entity, and the setter does nothing at all in that case.
        /// </summary>
        public string AccuracyAnswerTypeId
        {
            get { return Entity != null ? Entity.AccuracyAnswerTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares by value, so setting the same string again skips the
                    // dirty marking; for example, writing "A" over "A" leaves the dirty state as
                    // it was.
                    if (!object.Equals(Entity.AccuracyAnswerTypeId, value))
                    {
                        Entity.AccuracyAnswerTypeId = value;
                        AddConditionalIsDirty();
                    }

                    // The notification is raised even when the value did not change, as long as an
                    // entity exists, so bound views and validation still refresh.
                    RaisePropertyChanged(() => AccuracyAnswerTypeId);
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
                    if (!object.Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Comments);
                }
            }
        }

        /// <summary>
        /// Nullable date: with no entity the getter returns null. The ComputerTestDate validation
        /// rule checks both blank and future values.
        /// </summary>
        public DateTime? ComputerTestDate
        {
            get { return Entity != null ? Entity.ComputerTestDate : default; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComputerTestDate, value))
                    {
                        Entity.ComputerTestDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComputerTestDate);
                }
            }
        }

        public string CrewId
        {
            get { return Entity != null ? Entity.CrewId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public string FluencyAnswerTypeId
        {
            get { return Entity != null ? Entity.FluencyAnswerTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FluencyAnswerTypeId, value))
                    {
                        Entity.FluencyAnswerTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FluencyAnswerTypeId);
                }
            }
        }

        /// <summary>
        /// Grade is read once, at construction, to seed GradeId. Later changes to Grade do not
        /// update GradeId.
        /// </summary>
        public int? Grade
        {
            get { return Entity != null ? Entity.Grade : default; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Grade, value))
                    {
                        Entity.Grade = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Grade);
                }
            }
        }

        public int? GrammarScore
        {
            get { return Entity != null ? Entity.GrammarScore : default; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GrammarScore, value))
                    {
                        Entity.GrammarScore = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GrammarScore);
                }
            }
        }

        public string InterviewerFirstName
        {
            get { return Entity != null ? Entity.InterviewerFirstName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InterviewerFirstName, value))
                    {
                        Entity.InterviewerFirstName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InterviewerFirstName);
                }
            }
        }

        public string InterviewerId
        {
            get { return Entity != null ? Entity.InterviewerId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InterviewerId, value))
                    {
                        Entity.InterviewerId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InterviewerId);
                }
            }
        }

        public string InterviewerLastName
        {
            get { return Entity != null ? Entity.InterviewerLastName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InterviewerLastName, value))
                    {
                        Entity.InterviewerLastName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InterviewerLastName);
                }
            }
        }

        /// <summary>
        /// A plain flag on the entity. Without an entity it reads as false.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : default; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Turning this flag off clears the online-test fields. Turning it on leaves them
        /// untouched.
        /// </summary>
        public bool IsOnlineTestTaken
        {
            get { return Entity != null ? Entity.IsOnlineTestTaken : default; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOnlineTestTaken, value))
                    {
                        Entity.IsOnlineTestTaken = value;
                        AddConditionalIsDirty();
                        // Runs after the entity already holds the new value, so the handler's
                        // check of IsOnlineTestTaken sees the updated flag. It runs only on a real
                        // change, so repeated writes of false do not clear the fields again.
                        OnIsOnlineTestTakenChanged();
                    }

                    // Raised after the dependent fields have been cleared, so listeners see the
                    // flag change with its fields already reset.
                    RaisePropertyChanged(() => IsOnlineTestTaken);
                }
            }
        }

        /// <summary>
        /// Spoken-test counterpart of IsOnlineTestTaken: setting it to false clears the spoken-test
        /// fields.
        /// </summary>
        public bool IsSpokenTestTaken
        {
            get { return Entity != null ? Entity.IsSpokenTestTaken : default; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSpokenTestTaken, value))
                    {
                        Entity.IsSpokenTestTaken = value;
                        AddConditionalIsDirty();
                        // Same ordering as the online flag: the entity holds the new value before
                        // the handler reads it.
                        OnIsSpokenTestTakenChanged();
                    }

                    RaisePropertyChanged(() => IsSpokenTestTaken);
                }
            }
        }

        public string ListeningAnswerTypeId
        {
            get { return Entity != null ? Entity.ListeningAnswerTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ListeningAnswerTypeId, value))
                    {
                        Entity.ListeningAnswerTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ListeningAnswerTypeId);
                }
            }
        }

        public int? ListeningScore
        {
            get { return Entity != null ? Entity.ListeningScore : default; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ListeningScore, value))
                    {
                        Entity.ListeningScore = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ListeningScore);
                }
            }
        }

        public string LocationId
        {
            get { return Entity != null ? Entity.LocationId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LocationId, value))
                    {
                        Entity.LocationId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LocationId);
                }
            }
        }

        /// <summary>
        /// MarlinsId is the identity used by Equals and the key passed to the delete call.
        /// </summary>
        public string MarlinsId
        {
            get { return Entity != null ? Entity.MarlinsId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MarlinsId, value))
                    {
                        Entity.MarlinsId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MarlinsId);
                }
            }
        }

        public string MarlinsTestMaterialId
        {
            get { return Entity != null ? Entity.MarlinsTestMaterialId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MarlinsTestMaterialId, value))
                    {
                        Entity.MarlinsTestMaterialId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MarlinsTestMaterialId);
                }
            }
        }

        /// <summary>
        /// Required only while IsOnlineTestTaken is true. It is reset to null when that flag is
        /// turned off.
        /// </summary>
        public int? OverallScore
        {
            get { return Entity != null ? Entity.OverallScore : default; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OverallScore, value))
                    {
                        Entity.OverallScore = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OverallScore);
                }
            }
        }

        public int? PronunciationScore
        {
            get { return Entity != null ? Entity.PronunciationScore : default; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PronunciationScore, value))
                    {
                        Entity.PronunciationScore = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PronunciationScore);
                }
            }
        }

        public string RankDescription
        {
            get { return Entity != null ? Entity.RankDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        public string RankId
        {
            get { return Entity != null ? Entity.RankId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        public int? ReadingScore
        {
            get { return Entity != null ? Entity.ReadingScore : default; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReadingScore, value))
                    {
                        Entity.ReadingScore = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReadingScore);
                }
            }
        }

        /// <summary>
        /// Required only while IsSpokenTestTaken is true. It is cleared when that flag is turned
        /// off.
        /// </summary>
        public string SpokenResultId
        {
            get { return Entity != null ? Entity.SpokenResultId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpokenResultId, value))
                    {
                        Entity.SpokenResultId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SpokenResultId);
                }
            }
        }

        public DateTime? SpokenTestDate
        {
            get { return Entity != null ? Entity.SpokenTestDate : default; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpokenTestDate, value))
                    {
                        Entity.SpokenTestDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SpokenTestDate);
                }
            }
        }

        /// <summary>
        /// Kept as free text rather than a number or time span. Its only rule is that it is
        /// non-blank while the online test is taken.
        /// </summary>
        public string TestTimeTaken
        {
            get { return Entity != null ? Entity.TestTimeTaken : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TestTimeTaken, value))
                    {
                        Entity.TestTimeTaken = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TestTimeTaken);
                }
            }
        }

        public int? TimeAndNumbersScore
        {
            get { return Entity != null ? Entity.TimeAndNumbersScore : default; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TimeAndNumbersScore, value))
                    {
                        Entity.TimeAndNumbersScore = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TimeAndNumbersScore);
                }
            }
        }

        public int? VocabularyScore
        {
            get { return Entity != null ? Entity.VocabularyScore : default; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VocabularyScore, value))
                    {
                        Entity.VocabularyScore = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VocabularyScore);
                }
            }
        }

        /// <summary>
        /// Always starts from a new, empty entity. The remaining base constructor arguments are
        /// passed through unchanged.
        /// </summary>
        public CrewDocumentMarlinsMainViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewDocumentMarlinsMain(), context, true, isStartMarkingDirty, true)
        {
            // Must run after the base constructor, because it reads Grade and registers rules
            // against the entity-backed properties.
            OnInitialised();
        }

        //This methods contains logic that depends on class members being initialized in constructors
        private void OnInitialised()
        {
            // The int? value widens to long?: a Grade of 3 gives a GradeId of 3, and a null Grade
            // gives a null GradeId.
            GradeId = Grade != null ? Grade : null;
            // Rules are registered once, here. Every later property change is checked against this
            // same set.
            CreateValidationRules();
        }

        /// <summary>
        /// Resets the online-test results when the flag goes false. Each reset goes through the
        /// public setter, so a field that actually changes is marked dirty and raises its own
        /// notification.
        /// </summary>
        private void OnIsOnlineTestTakenChanged()
        {
            if (!IsOnlineTestTaken)
            {
                // default for these int? and DateTime? properties is null, which the OverallScore
                // and ComputerTestDate rules accept while the flag is off.
                OverallScore = default;
                ListeningScore = default;
                GrammarScore = default;
                GrammarScore = default;
                ReadingScore = default;
                VocabularyScore = default;
                TestTimeTaken = null;
                ComputerTestDate = default;
                TimeAndNumbersScore = default;
                PronunciationScore = default;
            }
        }

        /// <summary>
        /// Resets the spoken-test fields when IsSpokenTestTaken goes false, through the setters,
        /// with the same dirty and notification effects as the online reset.
        /// </summary>
        private void OnIsSpokenTestTakenChanged()
        {
            if (!IsSpokenTestTaken)
            {
                MarlinsTestMaterialId = null;
                FluencyAnswerTypeId = null;
                AccuracyAnswerTypeId = null;
                SpokenTestDate = default;
                ListeningAnswerTypeId = null;
                SpokenResultId = null;
            }
        }

        /// <summary>
        /// Equality here depends only on MarlinsId. Two wrappers whose MarlinsId values are both
        /// null compare equal, because object.Equals(null, null) is true.
        /// </summary>
        public bool Equals(CrewDocumentMarlinsMainViewModel vm)
        {
            return object.Equals(vm.MarlinsId, MarlinsId);
        }
        #region Overrides

        /// <summary>
        /// Returns a response wrapping the current Entity when the service reports success, and
        /// null otherwise.
        /// </summary>
        protected override async Task<UpdateResponse<CrewDocumentMarlinsMain>> ExecuteSave(CrewDocumentMarlinsMain entity, CancellationToken token)
        {
            // Stays false if the call is cancelled, so cancellation ends in the null return.
            var result = false;
            try
            {
                // Only OperationCanceledException is caught; any other exception from the service
                // propagates to the caller.
                result = await VMService.DataService.CrewingDataserviceAPI.SaveCrewMarlinsTestDetails(entity, token);
            }
            catch (OperationCanceledException)
            {
                //Ignore
            }

            if (result)
            {
                // Result is the wrapped Entity. OperationSuccess is not set here.
                return new UpdateResponse<CrewDocumentMarlinsMain> { Result = Entity };
            }

            return null;
        }

        /// <summary>
        /// Deletes by MarlinsId rather than sending the whole entity. The result shape mirrors
        /// ExecuteSave.
        /// </summary>
        protected override async Task<UpdateResponse<CrewDocumentMarlinsMain>> ExecuteDelete(CrewDocumentMarlinsMain entity, CancellationToken token)
        {
            var result = false;
            try
            {
                // The cancellation token comes from CreateCurrentCancelationToken().
                result = await VMService.DataService.CrewingDataserviceAPI
                    .DeleteCrewMarlinsTestDetail(entity.MarlinsId, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
                //Ignore
            }

            if (result)
            {
                // On success the response carries the wrapped Entity and an explicit
                // OperationSuccess of true.
                return new UpdateResponse<CrewDocumentMarlinsMain>
                {
                    Result = Entity,
                    OperationSuccess = true
                };
            }

            // Reached when the service returns false or the call was cancelled.
            return null;
        }

        #endregion

        #region Model validation

        /// <summary>
        /// Each rule returns a message when its check fails and string.Empty otherwise. Rules that
        /// depend on a flag read it at evaluation time, so toggling the flag changes which fields
        /// are required.
        /// </summary>
        private void CreateValidationRules()
        {
            // LocationId, RankId and InterviewerId are always required. IsNullOrWhiteSpace rejects
            // null, "" and "   " alike.
            AddPropertyValidation(() => LocationId, () =>
                {
                    if (string.IsNullOrWhiteSpace(LocationId))
                    {
                        return "Place cannot be blank.";
                    }
                    return string.Empty;
                });
            AddPropertyValidation(() => RankId, () =>
                {
                    if (string.IsNullOrWhiteSpace(RankId))
                    {
                        return "Ranking assessed cannot be blank.";
                    }
                    return string.Empty;
                });
            AddPropertyValidation(() => InterviewerId, () =>
                {
                    if (string.IsNullOrWhiteSpace(InterviewerId))
                    {
                        return "Interviewer cannot be blank.";
                    }
                    return string.Empty;
                });
            // Once IsOnlineTestTaken is false this rule passes regardless of value, which matches
            // the reset that clears OverallScore.
            AddPropertyValidation(() => OverallScore, () =>
                {
                    if (!OverallScore.HasValue && IsOnlineTestTaken)
                    {
                        return "Overall score cannot be blank.";
                    }
                    return string.Empty;
                });
            // A whitespace-only time such as " " counts as blank while the online test is taken.
            AddPropertyValidation(() => TestTimeTaken, () =>
                {
                    if (string.IsNullOrWhiteSpace(TestTimeTaken) && IsOnlineTestTaken)
                    {
                        return "Time cannot be blank.";
                    }
                    return string.Empty;
                });
            // Blank is checked first, so a missing date reports the blank message, never the
            // future-date one.
            AddPropertyValidation(() => ComputerTestDate, () =>
                {
                    if (!ComputerTestDate.HasValue && IsOnlineTestTaken)
                    {
                        return "Computer test date cannot be blank.";
                    }

                    // Compares calendar dates in local time. If today is the 10th, a date of the
                    // 10th at 23:59 passes and the 11th at 00:00 fails. The default check lets
                    // DateTime.MinValue through without the future test.
                    if (ComputerTestDate.HasValue && ComputerTestDate.Value != default
                        && ComputerTestDate.Value.Date > DateTime.Now.Date && IsOnlineTestTaken)
                    {
                        return "Computer test date cannot be greater than today.";
                    }

                    return string.Empty;
                });
            // SpokenResultId and MarlinsTestMaterialId are required only while IsSpokenTestTaken
            // is true.
            AddPropertyValidation(() => SpokenResultId, () =>
                {
                    if (IsSpokenTestTaken && string.IsNullOrWhiteSpace(SpokenResultId))
                    {
                        return "Overall level cannot be blank.";
                    }
                    return string.Empty;
                });
            AddPropertyValidation(() => MarlinsTestMaterialId, () =>
                {
                    if (IsSpokenTestTaken && string.IsNullOrWhiteSpace(MarlinsTestMaterialId))
                    {
                        return "Spoken material cannot be blank.";
                    }
                    return string.Empty;
                });
            // Same two-step check as ComputerTestDate, tied to the spoken flag: blank first, then
            // future dates.
            AddPropertyValidation(() => SpokenTestDate, () =>
                {
                    if (IsSpokenTestTaken && !SpokenTestDate.HasValue)
                    {
                        return "TOSE test date cannot be blank.";
                    }

                    // The date parts are compared, so a test date later today is still accepted.
                    if (IsSpokenTestTaken && (SpokenTestDate.HasValue
                                              && SpokenTestDate.Value != default
                                              && SpokenTestDate.Value.Date > DateTime.Now.Date))
                    {
                        return "TOSE test date cannot be greater than today.";
                    }

                    return string.Empty;
                });
        }

        #endregion

        /// <summary>
        /// Exposes the grade value seeded from Grade at construction. Setting it never touches the
        /// entity and never marks the wrapper dirty.
        /// </summary>
        public long? GradeId
        {
            get { return _gradeId; }
            set
            {
                // No equality check here: every assignment raises a notification, even when the
                // value is unchanged.
                _gradeId = value;
                RaisePropertyChanged(() => GradeId);
            }
        }
    }
}
