/*
 * Specialises the attribute-detail view model for a closure question. It adds one validation rule
 * that rejects an unanswered question, and it exposes a bindable radio button group name.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModel.HazOcc
{
    public class HazoccClosureQuestionDetailViewModel : HazoccAttributeDetailViewModel
    {
        public HazoccClosureQuestionDetailViewModel(EvraTo.Contracts.Custom.HazardousOccurrences.HazoccAttributeDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        #region Validation

        /// <summary>
        /// Add Validations
        /// </summary>
        public override void AddValidations()
        {
            // The rule reads the nullable bit answer. Null yields the message, while true and
            // false both pass with an empty string, so a "No" answer still counts as answered.
            AddPropertyValidation(() => AttributeBitValue, () =>
            {
                if (!AttributeBitValue.HasValue)
                {
                    return "Answer the hazocc closure question.";
                }

                return String.Empty;
            });

        }

        #endregion

        private string _radioButtonGroupName;

        /// <summary>
        /// Group name shared by the answer radio buttons of this question, so each question's
        /// answers exclude only one another.
        /// </summary>
        public string RadioButtonGroupName
        {
            get { return _radioButtonGroupName; }
            set { Set(() => RadioButtonGroupName, ref _radioButtonGroupName, value); }
        }
    }
}
