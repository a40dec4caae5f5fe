/*
 * Wraps one mobilisation checklist question for editing. The entity keeps a single text answer,
 * AnswerValue. At construction, OnInitialised copies it once into a typed field chosen by
 * AnswerDataType: text, number, date, or one of three Boolean flags. It then registers
 * mandatory-answer rules for each typed field. The typed fields live only in the view model, and
 * setting them does not change AnswerValue or the entity. SuggestedAnswerValue presents the
 * auto-fill value, and AnswerChanged lets an owner react to answer edits.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using EvraTo.Contracts.Custom.Crew;
    using EvraTo.Framework.Common.Services;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.ViewModel;

    public partial class CrewMobilisationChecklistQuestionViewModel : BaseEntityWrapper<CrewMobilisationChecklistQuestion>
    {
        private bool _isErrorVisible;
        /// <summary>
        /// Typed copies of the answer, filled by OnInitialised from AnswerValue. Their setters
        /// raise notifications only and do not write to the entity.
        /// </summary>
        private string _answerString;
        private int? _answerNumeric;
        private DateTime? _answerDate;
        /// <summary>
        /// Three separate nullable flags model a Boolean answer. OnInitialised sets at most one of
        /// them to true and leaves the others null.
        /// </summary>
        private bool? _answerBitTrue;
        private bool? _answerBitFalse;
        private bool? _answerBitNA;
        private int _questionIndex;

        #region Calculated Property

        /// <summary>
        /// True only when both HtmId and AnswerValue hold non-blank text. A question that has an
        /// answer but no HtmId does not count as answered.
        /// </summary>
        public bool IsQuestionAnswered
        {
            get
            {
                // Both values are read through the entity, so this is false when there is no
                // entity. The typed answer fields play no part in it.
                return !string.IsNullOrWhiteSpace(HtmId) && !string.IsNullOrWhiteSpace(AnswerValue);
            }
        }

        /// <summary>
        /// For answer data type 1, the auto-fill value is shown as Yes or No. For every other type
        /// it is returned unchanged.
        /// </summary>
        public string SuggestedAnswerValue
        {
            get
            {
                // AnswerDataType reads 0 when there is no entity, which takes the branch that
                // returns the value unchanged.
                return AnswerDataType == 1 ? this.GetSuggestedAnswerValueFormatted() : this.AutoFillAnswerValue;
            }
        }

        #endregion

        #region Validation

        /// <summary>
        /// Adds one rule for each typed answer property. Each rule only fires when IsMandatory is
        /// true and AnswerDataType matches that property: 3 for AnswerString, 4 for AnswerNumeric,
        /// 2 for AnswerDate and 1 for AnswerValue. An empty string means the value is valid.
        /// </summary>
        private void CreateValidationRules()
        {
            // For example, with IsMandatory true, AnswerDataType 3 and AnswerString "  ", this
            // rule returns the message, because whitespace counts as missing.
            this.AddPropertyValidation(() => this.AnswerString, () =>
                {
                    var result = string.Empty;

                    // A null IsMandatory counts as not mandatory, so no error is reported.
                    if (this.IsMandatory.HasValue && this.IsMandatory.Value && this.AnswerDataType == 3 && string.IsNullOrWhiteSpace(this.AnswerString))
                    {
                        result = "Please select an answer for this question.";
                    }

                    return result;
                });

            this.AddPropertyValidation(() => this.AnswerNumeric, () =>
                {
                    var result = string.Empty;

                    // Any number, including 0 or a negative value, satisfies this rule; only a
                    // null AnswerNumeric fails it.
                    if (this.IsMandatory.HasValue && this.IsMandatory.Value && this.AnswerDataType == 4 && (!this.AnswerNumeric.HasValue))
                    {
                        result = "Please select an answer for this question.";
                    }

                    return result;
                });

            this.AddPropertyValidation(() => this.AnswerDate, () =>
                {
                    var result = string.Empty;

                    // Only the presence of a date is checked; no range is enforced.
                    if (this.IsMandatory.HasValue && this.IsMandatory.Value && this.AnswerDataType == 2 && (!this.AnswerDate.HasValue))
                    {
                        result = "Please select an answer for this question.";
                    }

                    return result;
                });

            this.AddPropertyValidation(() => this.AnswerValue, () =>
                {
                    var result = string.Empty;
                    // Type 1 is checked against the stored AnswerValue, not against the AnswerBit
                    // flags, so the field stays in error until AnswerValue is written.
                    if (this.IsMandatory.HasValue && this.IsMandatory.Value && this.AnswerDataType == 1 && string.IsNullOrWhiteSpace(this.AnswerValue))
                    {
                        result = "Please select an answer for this question.";
                    }

                    return result;
                });
        }
        #endregion Validation

        /// <summary>
        /// Raised when the answer of this question changes.
        /// </summary>
        public System.Action AnswerChanged;

        /// <summary>
        /// Notifies any AnswerChanged subscriber first and then marks the record dirty. If there
        /// are no subscribers, only the dirty mark happens.
        /// </summary>
        private void RaiseAnswerChanged()
        {
            // AnswerChanged is a public delegate field rather than an event, so any holder can
            // replace or invoke it. Here it is invoked with no arguments.
            if (this.AnswerChanged != null)
            {
                this.AnswerChanged();
            }

            this.AddConditionalIsDirty();
        }

        /// <summary>
        /// Comparison ignores case, so "TRUE" and "true" both give "Yes". Null or blank input is
        /// returned as it is, and any other text passes through unchanged.
        /// </summary>
        private string GetSuggestedAnswerValueFormatted()
        {
            // ToLower uses the current culture, and bool.TrueString is "True". So "True" and
            // "TRUE" both become "true" and give "Yes", while " true" with a leading space matches
            // neither and comes back as it is.
            return string.IsNullOrWhiteSpace(AutoFillAnswerValue) ? AutoFillAnswerValue :
                string.Equals(AutoFillAnswerValue.ToLower(), bool.TrueString.ToLower()) ? "Yes" :
                string.Equals(AutoFillAnswerValue.ToLower(), bool.FalseString.ToLower()) ? "No" :
                    AutoFillAnswerValue;
        }

        #region === Entity Properties ===

       /// <summary>
       /// Each entity property below reads through to the entity and calls AddConditionalIsDirty on
       /// a changed value. Without an entity, the getter returns null, false or 0, and the setter
       /// ignores the value.
       /// </summary>
       public string McqId
        {
            get
            {
                return Entity != null ? Entity.McqId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.McqId, value))
                    {
                        Entity.McqId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>McqId);
                }
            }
        }

       public string AnswerId
        {
            get
            {
                return Entity != null ? Entity.AnswerId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AnswerId, value))
                    {
                        Entity.AnswerId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>AnswerId);
                }
            }
        }

       public string TemplateId
        {
            get
            {
                return Entity != null ? Entity.TemplateId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TemplateId, value))
                    {
                        Entity.TemplateId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>TemplateId);
                }
            }
        }

       public string HeaderId
        {
            get
            {
                return Entity != null ? Entity.HeaderId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HeaderId, value))
                    {
                        Entity.HeaderId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>HeaderId);
                }
            }
        }

       public string HtmId
        {
            get
            {
                return Entity != null ? Entity.HtmId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HtmId, value))
                    {
                        Entity.HtmId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>HtmId);
                }
            }
        }

       public string Question
        {
            get
            {
                return Entity != null ? Entity.Question : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Question, value))
                    {
                        Entity.Question = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>Question);
                }
            }
        }

       /// <summary>
       /// SuggestedAnswerValue and the validation rules compare this with the numbers 1 to 4, and
       /// OnInitialised compares it with AnswerDataTypes values. The 0 returned without an entity
       /// matches none of 1 to 4.
       /// </summary>
       public int AnswerDataType
        {
            get
            {
                return Entity != null ? Entity.AnswerDataType : 0;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AnswerDataType, value))
                    {
                        Entity.AnswerDataType = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>AnswerDataType);
                }
            }
        }

       /// <summary>
       /// Raw stored answer text. OnInitialised splits it into the typed Answer fields according to
       /// AnswerDataType.
       /// </summary>
       public string AnswerValue
        {
            get
            {
                return Entity != null ? Entity.AnswerValue : null;
            }

            // Setting AnswerValue after construction does not refresh the typed fields, because
            // only OnInitialised copies it across.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AnswerValue, value))
                    {
                        Entity.AnswerValue = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>AnswerValue);
                }
            }
        }

       public string AnswerRemark
        {
            get
            {
                return Entity != null ? Entity.AnswerRemark : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AnswerRemark, value))
                    {
                        Entity.AnswerRemark = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>AnswerRemark);
                }
            }
        }

       public bool IsCancelled
        {
            get
            {
                return Entity != null ? Entity.IsCancelled : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCancelled, value))
                    {
                        Entity.IsCancelled = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>IsCancelled);
                }
            }
        }

       public string UpdatedByName
        {
            get
            {
                return Entity != null ? Entity.UpdatedByName : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedByName, value))
                    {
                        Entity.UpdatedByName = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>UpdatedByName);
                }
            }
        }

       public DateTime? UpdatedOn
        {
            get
            {
                return Entity == null ? null : Entity.UpdatedOn;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>UpdatedOn);
                }
            }
        }

       public bool? IsMandatory
        {
            get
            {
                return Entity == null ? null : Entity.IsMandatory;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsMandatory, value))
                    {
                        Entity.IsMandatory = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>IsMandatory);
                }
            }
        }

       public bool? IsNAOptionAvailable
        {
            get
            {
                return Entity == null ? null : Entity.IsNAOptionAvailable;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsNAOptionAvailable, value))
                    {
                        Entity.IsNAOptionAvailable = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>IsNAOptionAvailable);
                }
            }
        }

       public string QuestionShortCode
        {
            get
            {
                return Entity != null ? Entity.QuestionShortCode : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.QuestionShortCode, value))
                    {
                        Entity.QuestionShortCode = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>QuestionShortCode);
                }
            }
        }

       public string AutoFillAnswerValue
        {
            get
            {
                return Entity != null ? Entity.AutoFillAnswerValue : null;
            }

            // Setting this changes what SuggestedAnswerValue returns, but no notification is
            // raised for SuggestedAnswerValue.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AutoFillAnswerValue, value))
                    {
                        Entity.AutoFillAnswerValue = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>AutoFillAnswerValue);
                }
            }
        }

       public string AutoFillAnswerRemark
        {
            get
            {
                return Entity != null ? Entity.AutoFillAnswerRemark : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AutoFillAnswerRemark, value))
                    {
                        Entity.AutoFillAnswerRemark = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>AutoFillAnswerRemark);
                }
            }
        }

       public DateTime? CreatedDate
        {
            get
            {
                return Entity == null ? null : Entity.CreatedDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>CreatedDate);
                }
            }
        }
        #endregion

        #region === Constructors ===

        /// <summary>
        /// Builds the view model around a fresh, empty CrewMobilisationChecklistQuestion, so
        /// OnInitialised here sees no AnswerValue and only registers the validation rules.
        /// </summary>
        public CrewMobilisationChecklistQuestionViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new CrewMobilisationChecklistQuestion(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #endregion

        /// <summary>
        /// Converts the stored AnswerValue into the typed field that matches AnswerDataType.
        /// Validation rules are created afterwards, so this setup runs before any rule exists.
        /// </summary>
        private void OnInitialised()
        {
            // The null test is already covered by IsNullOrWhiteSpace. A blank AnswerValue leaves
            // every typed field at its default, which is null for each of them.
            if (this.AnswerValue != null && !string.IsNullOrWhiteSpace(this.AnswerValue))
            {
                // The enum value is cast to int so it can be compared with the stored
                // AnswerDataType. A type that matches no branch leaves all typed fields empty.
                if (this.AnswerDataType == (int)AnswerDataTypes.Boolean)
                {
                    // The literal "NA" must be checked before Convert.ToBoolean, which throws
                    // FormatException on any text other than true or false.
                    if (this.AnswerValue == "NA")
                    {
                        // The comparison is exact and case-sensitive, so "na" or "NA " falls
                        // through to Convert.ToBoolean.
                        this.AnswerBitNA = true;
                    }
                    else
                    {
                        // Only one of the three Boolean flags is set here; the other two keep
                        // their defaults.
                        var ans = Convert.ToBoolean(this.AnswerValue);
                        // For example, "False" gives ans false and sets AnswerBitFalse, leaving
                        // AnswerBitTrue and AnswerBitNA null.
                        if (ans == true)
                        {
                            this.AnswerBitTrue = true;
                        }
                        else
                        {
                            this.AnswerBitFalse = true;
                        }
                    }
                }
                else if (this.AnswerDataType == (int)AnswerDataTypes.Text)
                {
                    // Text answers are copied as they are, including any surrounding spaces.
                    this.AnswerString = this.AnswerValue;
                }
                else if (this.AnswerDataType == (int)AnswerDataTypes.Date)
                {
                    // DateTime.Parse uses the current culture and throws FormatException on text
                    // it cannot read.
                    this.AnswerDate = DateTime.Parse(this.AnswerValue);
                }
                else if (this.AnswerDataType == (int)AnswerDataTypes.Number)
                {
                    // Convert.ToInt32 throws on non-numeric text or on values outside the int
                    // range.
                    this.AnswerNumeric = Convert.ToInt32(this.AnswerValue);
                }
            }
            // Rules are registered on every construction, after the answer fields are filled in.
            CreateValidationRules();
        }

        /// <summary>
        /// The typed answer properties keep their value in the view model only. There is no
        /// equality check and no dirty mark, and the entity's AnswerValue is left unchanged.
        /// </summary>
        public string AnswerString
        {
            get { return _answerString; }
            set
            {
                _answerString = value;
                RaisePropertyChanged(() => AnswerString);
            }
        }

        public int? AnswerNumeric
        {
            get { return _answerNumeric; }
            set
            {
                _answerNumeric = value;
                RaisePropertyChanged(() => AnswerNumeric);
            }
        }

        public DateTime? AnswerDate
        {
            get { return _answerDate; }
            set
            {
                _answerDate = value;
                RaisePropertyChanged(() => AnswerDate);
            }
        }

        /// <summary>
        /// Setting one Boolean flag does not clear the others, so callers must keep them mutually
        /// exclusive themselves.
        /// </summary>
        public bool? AnswerBitTrue
        {
            get { return _answerBitTrue; }
            set
            {
                _answerBitTrue = value;
                RaisePropertyChanged(() => AnswerBitTrue);
            }
        }

        public bool? AnswerBitFalse
        {
            get { return _answerBitFalse; }
            set
            {
                _answerBitFalse = value;
                RaisePropertyChanged(() => AnswerBitFalse);
            }
        }

        public bool? AnswerBitNA
        {
            get { return _answerBitNA; }
            set
            {
                _answerBitNA = value;
                RaisePropertyChanged(() => AnswerBitNA);
            }
        }
    }
}
