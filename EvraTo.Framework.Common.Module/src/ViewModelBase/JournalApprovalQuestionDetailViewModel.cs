/*
 * Wraps a JournalApprovalQuestionDetail for binding. The Jaq properties read from and write into
 * the entity, and they mark the wrapper dirty only on a real change. IsChecked is view-only state
 * kept in a private field, and a change to it invokes the OnIsCheckedChanged delegate so the owner
 * can react.
 */
using System;
using System.Linq.Expressions;

using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class JournalApprovalQuestionDetailViewModel : BaseEntityWrapper<JournalApprovalQuestionDetail>
    {
        public JournalApprovalQuestionDetailViewModel()
        {
        }

        public JournalApprovalQuestionDetailViewModel(JournalApprovalQuestionDetail entity, INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// This is a single public delegate field rather than an event, so assigning with =
        /// replaces any handler already attached. It may stay null, which the ?.Invoke call allows.
        /// </summary>
        public Action OnIsCheckedChanged;

        #region Properties

        public string JaqId
        {
            get => Entity?.JaqId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JaqId, value))
                    {
                        Entity.JaqId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JaqId);
                }
            }
        }

        public string JaqDescription
        {
            get => Entity?.JaqDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JaqDescription, value))
                    {
                        Entity.JaqDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JaqDescription);
                }
            }
        }

        /// <summary>
        /// The bool properties report false when there is no entity, the same as an unset flag, so
        /// a missing entity cannot be told apart here.
        /// </summary>
        public bool JaqIsQuestion
        {
            get => Entity == null ? false : Entity.JaqIsQuestion;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JaqIsQuestion, value))
                    {
                        Entity.JaqIsQuestion = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JaqIsQuestion);
                }
            }
        }

        public bool JaqIsText
        {
            get => Entity == null ? false : Entity.JaqIsText;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JaqIsText, value))
                    {
                        Entity.JaqIsText = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JaqIsText);
                }
            }
        }

        /// <summary>
        /// The backing store for IsChecked lives on the wrapper, not the entity, so ticking never
        /// calls AddConditionalIsDirty and is never written to the entity.
        /// </summary>
        private bool _isChecked;

        /// <summary>
        /// Whether the user has ticked this question; each change is reported to the owner.
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // The callback runs only when Set reports a change, so assigning the current value
                // again does not notify the owner.
                if (Set(() => IsChecked, ref _isChecked, value))
                {
                    OnIsCheckedChanged?.Invoke();
                }
            }
        }
        #endregion

    }
}
