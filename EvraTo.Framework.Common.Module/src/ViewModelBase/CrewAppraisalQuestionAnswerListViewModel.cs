/*
 * Wraps one answer of a crew appraisal question and passes selected-answer changes on to a
 * callback supplied by the owner.
 */
using EvraTo.Contracts.Custom.AppraisalManagement;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    [ViewModel(false, false)]
    public partial class CrewAppraisalQuestionAnswerListViewModel : BaseEntityWrapper<CrewAppraisalQuestionAnswerList>
    {
        #region Fields
        public Action OnSelectedAnswerChange = null;
        #endregion

        #region Methods
        /// <summary>
        /// Invokes the owner's callback only when one is assigned. With none set, the call does
        /// nothing.
        /// </summary>
        private void OnIsSelectedAnswerChanged()
        {
            if (OnSelectedAnswerChange != null)
            {
                OnSelectedAnswerChange();
            }
        }
        #endregion
    }
}
