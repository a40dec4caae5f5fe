/*
 * Wraps a CBMTaskCondition entity. The from, to and sort order properties write through to the
 * entity and mark changes with AddConditionalIsDirty. SetFromAndToValue fills the separate stand
 * range fields from outside and can replace the condition id. Selection is reported to an owner
 * through the OnSelected callback, which Cleanup clears so the owner is no longer referenced.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;

    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.DataServices.Shared;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// CBM task condition view model
    /// </summary>
    public partial class CBMTaskConditionViewModel : BaseEntityWrapper<CBMTaskCondition>
    {
        /// <summary>
        /// Callback supplied by the owner; OnConditionSelected invokes it and Cleanup clears it.
        /// </summary>
        public Action OnSelected;

        private string _conditionId;

        private decimal? _formStandValue;

        private decimal? _toStandValue;

        private bool _isSelected;

        private string _value;

        #region Public Properties

        /// <summary>
        /// Writes the two stand values straight to their fields, so no setter logic or dirty
        /// marking runs for them. It then raises change notifications by hand so bindings reread
        /// FormStandValue and ToStandValue. A null or blank ttvId keeps the current ConditionId;
        /// for example SetFromAndToValue(2m, 5m) only updates the range.
        /// </summary>
        public void SetFromAndToValue(decimal? fromValue, decimal? toValue, string ttvId = null)
        {
            this._formStandValue = fromValue;
            this._toStandValue = toValue;

            if (!string.IsNullOrWhiteSpace(ttvId))
            {
                this.ConditionId = ttvId;
            }

            // The notifications come after every assignment, so bound readers see both new values
            // and any new ConditionId together.
            this.RaisePropertyChanged(() => this.FormStandValue);
            this.RaisePropertyChanged(() => this.ToStandValue);
        }

        /// <summary>
        /// On Condition Selected
        /// </summary>
        private void OnConditionSelected()
        {
            // Does nothing when no owner has assigned the callback.
            if (this.OnSelected != null)
            {
                this.OnSelected();
            }
        }

        /// <summary>
        /// Clean up
        /// </summary>
        public override void Cleanup()
        {
            if (this.OnSelected != null)
            {
                // Dropping the delegate releases the reference to the owner before the base
                // cleanup runs.
                this.OnSelected = null;
            }

            base.Cleanup();
        }

        /// <summary>
        /// Gets or sets the from value.
        /// </summary>
        /// <value>
        /// The from value.
        /// </value>
        public decimal? FromValue
        {
            get { return Entity == null ? default(decimal?) : Entity.FromValue; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals on boxed nullables treats two nulls as equal, so clearing a
                    // value that is already empty does not mark the wrapper dirty.
                    if (!object.Equals(Entity.FromValue, value))
                    {
                        Entity.FromValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FromValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the to value.
        /// </summary>
        /// <value>
        /// The to value.
        /// </value>
        public decimal? ToValue
        {
            get { return Entity == null ? default(decimal?) : Entity.ToValue; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToValue, value))
                    {
                        Entity.ToValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ToValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the sort order.
        /// </summary>
        /// <value>
        /// The sort order.
        /// </value>
        public int? SortOrder
        {
            get { return Entity == null ? default(int?) : Entity.SortOrder; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SortOrder, value))
                    {
                        Entity.SortOrder = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.SortOrder);
                }
            }
        }
        #endregion
    }
}
