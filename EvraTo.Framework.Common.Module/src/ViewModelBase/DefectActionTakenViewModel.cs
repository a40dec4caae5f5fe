/*
 * Wraps one action-taken entry of a defect, with a tracked date and validation that requires both
 * a date and action text.
 */
using EvraTo.Contracts.Custom.DefectManager;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    [ViewModel]
    public partial class DefectActionTakenViewModel : BaseEntityWrapper<DefectActionTaken>
    {
        #region Fields
        private int? _serialNumber;
        #endregion

        #region Properties
        [DependsOn(nameof(Entity) + "." + nameof(DefectActionTaken.Date))]
        public DateTime? Date
        {
            get { return Entity?.Date;}
            set
            {
                if (Entity != null)
                {
                    // The changing hook may adjust the value by reference before it is compared
                    // and stored.
                    OnDateChanging(ref value);                    
                    if (!Equals(Entity.Date, value))
                    {
                        Entity.Date = value;
                        AddConditionalIsDirty();
                        OnDateChanged();
                    }

                    RaisePropertyChanged(() => Date);
                }
            }
        }

        #endregion

        /// <summary>
        /// Each rule returns a message when its field fails and an empty string when it passes. A
        /// null Date gives DateBlankMessage, and an Action that is null, empty or whitespace gives
        /// CommentBlankMessage.
        /// </summary>
        private void CreateValidation()
        {
            AddPropertyValidation(() => Date, () => !Date.HasValue ?Messages.DateBlankMessage : string.Empty);
            AddPropertyValidation(() => Action, () => string.IsNullOrWhiteSpace(Action) ? Messages.CommentBlankMessage : string.Empty);
        }
    }
}
