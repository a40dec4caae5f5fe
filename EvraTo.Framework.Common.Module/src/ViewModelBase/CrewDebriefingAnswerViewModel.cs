/*
 * Wraps a CrewDebriefingAnswer entity for editing and pairs it with a CrewDebriefingQuestion. The
 * question supplies the question text, the expected answer data type and whether the answer and
 * remarks are mandatory. SetQuestionEnity attaches that question, copies its DbqId to the entity
 * and parses the stored Answer string into IsYesNo, AnswerDate or AnswerValue. The setters of
 * those three typed fields only store the field and notify. Answer, Remarks, IsCancelled and the
 * id fields write through to the entity and mark it dirty. CreateValidatioRule registers one rule
 * per field, and each rule depends on the status held in _statusId.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewDebriefingAnswerViewModel : BaseEntityWrapper<CrewDebriefingAnswer>
    {
        /// <summary>
        /// Until SetQuestionEnity supplies a question, Question and AnswerDataType read null and
        /// the mandatory flags read false, so no validation rule can report an error.
        /// </summary>
        private CrewDebriefingQuestion _questionEntity;
        private int? _statusId;
        /// <summary>
        /// These three typed answers live only in this view model. Their setters raise a change on
        /// every set but never touch the entity or mark it dirty.
        /// </summary>
        private bool _isYesNo;
        private DateTime? _answerDate;
        private int? _answerValue;

        public string Question
        {
            get { return _questionEntity != null ? _questionEntity.Question : null; }
        }

        public CrewDebriefingAnswerType? AnswerDataType
        {
            get { return _questionEntity == null ? null : _questionEntity.AnswerDataType; }
        }
        public CrewDebriefingQuestionType? QuestionType
        {
            get { return _questionEntity == null ? null : _questionEntity.QuestionType; }
        }
        public bool IsAnswerMandatory
        {
            get { return _questionEntity != null ? _questionEntity.IsAnswerMandatory : false; }
        }
        public bool IsRemarksVisible
        {
            get { return _questionEntity != null ? _questionEntity.IsRemarksVisible : false; }
        }
        public bool IsRemarksMandatory
        {
            get { return _questionEntity != null ? _questionEntity.IsRemarksMandatory : false; }
        }
        /// <summary>
        /// The rules apply only when a status is set and it is not 1. With no status or status 1,
        /// every answer field passes as blank. Each field is required only when the question's data
        /// type matches it and the answer is mandatory.
        /// </summary>
        private void CreateValidatioRule()
        {
            AddPropertyValidation(() => AnswerDate, () =>
           {
               // For example, status 2 with a mandatory Date question and no AnswerDate yields the
               // message below, while the same case with status 1 passes.
               if (_statusId.HasValue && _statusId.Value != 1)
               {
                   if ((!AnswerDate.HasValue) && (AnswerDataType == CrewDebriefingAnswerType.Date) && IsAnswerMandatory)
                   {
                       return "Date cannot be blank.";
                   }
               }
               // An empty string means the property is valid.
               return string.Empty;
           });
            AddPropertyValidation(() => AnswerValue, () =>
           {
               if (_statusId.HasValue && _statusId.Value != 1)
               {
                   if ((!AnswerValue.HasValue) && (AnswerDataType == CrewDebriefingAnswerType.ValueBased) && IsAnswerMandatory)
                   {
                       return "Value cannot be blank.";
                   }
               }
               return string.Empty;
           });
            AddPropertyValidation(() => Answer, () =>
           {
               if (_statusId.HasValue && _statusId.Value != 1)
               {
                   // A whitespace-only Answer counts as blank, so "  " fails a mandatory Text
                   // question.
                   if ((string.IsNullOrWhiteSpace(Answer)) && (AnswerDataType == CrewDebriefingAnswerType.Text) && IsAnswerMandatory)
                   {
                       return "Answer cannot be blank.";
                   }
               }
               return string.Empty;
           });
            // Remarks ignore the answer data type and depend only on IsRemarksMandatory.
            AddPropertyValidation(() => Remarks, () =>
           {
               if (_statusId.HasValue && _statusId.Value != 1)
               {
                   // With status 3, a mandatory remark and a null Remarks, this message is
                   // returned even when the answer itself is valid.
                   return ((string.IsNullOrWhiteSpace(Remarks)) && (IsRemarksMandatory)) ? "Remark cannot be blank." : string.Empty;
               }
               return string.Empty;
           });
        }
        /// <summary>
        /// The question must not be null, because its DbqId is read while an entity exists. The raw
        /// Answer string is then parsed into the typed field for the question's data type.
        /// </summary>
        public void SetQuestionEnity(CrewDebriefingQuestion question)
        {
            // Calling again with another question replaces the stored one. The typed fields are
            // overwritten only when Answer is non-blank and matches one of the parsed types;
            // otherwise they keep their earlier values.
            _questionEntity = question;
            // With no entity the question is still stored, so the derived properties work, but no
            // DbqId is copied.
            if (Entity != null)
            {
                // This writes the entity directly and bypasses the DbqId setter, so it neither
                // marks the entity dirty nor raises a change for DbqId.
                Entity.DbqId = question.DbqId;
            }
            // Only Question is announced here. The other question-derived properties, such as
            // AnswerDataType and IsAnswerMandatory, change without notification.
            RaisePropertyChanged(() => Question);

            // Convert throws on text that does not parse as the expected type, for example a
            // non-boolean answer on a YesNo question. Text answers and a null data type are left
            // as they are.
            if (!string.IsNullOrWhiteSpace(Answer))
            {
                // Convert.ToBoolean accepts only "True" or "False" in any letter case, so "yes"
                // throws a FormatException. Convert.ToDateTime parses using the current culture.
                // Convert.ToInt32 throws an OverflowException for "3000000000".
                switch (AnswerDataType)
                {
                    case CrewDebriefingAnswerType.YesNo:
                        IsYesNo = Convert.ToBoolean(Answer);
                        break;
                    case CrewDebriefingAnswerType.Date:
                        AnswerDate = Convert.ToDateTime(Answer);
                        break;
                    case CrewDebriefingAnswerType.ValueBased:
                        AnswerValue = Convert.ToInt32(Answer);
                        break;
                }
            }
        }

        public string  DbaId
        {
            get { return (Entity != null) ? Entity.DbaId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DbaId, value))
                    {
                        Entity.DbaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DbaId);
                }
            }
        }
        
        public string  CdbId
        {
            get { return (Entity != null) ? Entity.CdbId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CdbId, value))
                    {
                        Entity.CdbId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CdbId);
                }
            }
        }
        
        public string  DbqId
        {
            get { return (Entity != null) ? Entity.DbqId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DbqId, value))
                    {
                        Entity.DbqId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DbqId);
                }
            }
        }
        
        /// <summary>
        /// Setting Answer does not re-parse it into IsYesNo, AnswerDate or AnswerValue; only
        /// SetQuestionEnity does that.
        /// </summary>
        public string  Answer
        {
            get { return (Entity != null) ? Entity.Answer : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Answer, value))
                    {
                        Entity.Answer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Answer);
                }
            }
        }
        
        public string  Remarks
        {
            get { return (Entity != null) ? Entity.Remarks : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Remarks);
                }
            }
        }
        
        public bool  IsCancelled
        {
            get { return (Entity != null) ? Entity.IsCancelled : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCancelled, value))
                    {
                        Entity.IsCancelled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCancelled);
                }
            }
        }

        public bool IsYesNo
        {
            get { return _isYesNo; }
            set
            {
                _isYesNo = value;
                RaisePropertyChanged(() => IsYesNo);
            }
        }

        /// <summary>
        /// The AnswerDate rule validates this field, while the entity's Answer string stays as it
        /// was when the date changes.
        /// </summary>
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
        /// Holds whole numbers only, matching the Convert.ToInt32 parse in SetQuestionEnity.
        /// </summary>
        public int? AnswerValue
        {
            get { return _answerValue; }
            set
            {
                _answerValue = value;
                RaisePropertyChanged(() => AnswerValue);
            }
        }
    }
}
