/*
 * Presents one report parameter value to bound views, reading and writing the wrapped Entity for
 * its fields while keeping a selection flag of its own. The field setters mark dirty only on a
 * real change and notify on every set that has an Entity. IsSelected instead notifies only when
 * the flag flips and then hands the Entity to an optional callback supplied at construction. The
 * selection flag is never written to the Entity and never marks the record dirty.
 */
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.Reporting;
using EvraTo.Framework.Common.ViewModel;
using System;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one report parameter value for the screen and supports drag data.
    /// </summary>
    public class GeneralParameterValueResponseViewModel : BaseEntityWrapper<GeneralParameterValueResponse>, IDragData
    {
        /// <summary>
        /// Receives the wrapped record, not this view model, when the selection changes.
        /// </summary>
        private Action<GeneralParameterValueResponse> _onChangedAction;
        /// <summary>
        /// Lives only in the view model and starts false.
        /// </summary>
        private bool _isSelected;

        public string ValueId
        {
            get { return Entity?.ValueId; }
            set
            {
                if (Entity != null)
                {
                    // Equals compares string content, so rewriting the same id leaves the dirty
                    // state unchanged but still notifies.
                    if (!Equals(Entity.ValueId, value))
                    {
                        Entity.ValueId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ValueId);
                }
            }
        }

        public string Description
        {
            get { return Entity?.Description; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string ShortCode
        {
            get { return Entity?.ShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShortCode, value))
                    {
                        Entity.ShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShortCode);
                }
            }
        }

        public int OrderSeq
        {
            // Without an Entity this reads 0, which cannot be told apart from a real sequence of
            // 0.
            get { return Entity != null ? Entity.OrderSeq : 0; }
            set
            {
                if (Entity != null)
                {
                    // Comparing the boxed ints by value means the same sequence written again does
                    // not mark the record dirty.
                    if (!Equals(Entity.OrderSeq, value))
                    {
                        Entity.OrderSeq = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderSeq);
                }
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Setting the flag to its current value does nothing: no notification and no
                // callback.
                if (_isSelected != value)
                {
                    _isSelected = value;
                    // The notification comes before the callback, so bound views already show the
                    // new state when the owner reacts; the record handed on carries no selection
                    // state.
                    RaisePropertyChanged(() => IsSelected);
                    OnIsSelectedChanged();
                }
            }
        }

        /// <summary>
        /// Passes the current Entity, which may be null, to the callback if one is set.
        /// </summary>
        private void OnIsSelectedChanged()
        {
            if (_onChangedAction != null)
            {
                _onChangedAction(Entity);
            }
        }

        /// <summary>
        /// No callback is stored on this path, so selection changes only raise the notification.
        /// </summary>
        public GeneralParameterValueResponseViewModel(GeneralParameterValueResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Chains with isStartMarkingDirty true and then stores the callback; every other
        /// constructor leaves it null.
        /// </summary>
        public GeneralParameterValueResponseViewModel(GeneralParameterValueResponse entity, INavigationContext context, Action<GeneralParameterValueResponse> onChangedAction) : this(entity, context, true)
        {
            _onChangedAction = onChangedAction;
        }

        /// <summary>
        /// Passes false as the third base argument for an existing record, where the new-record
        /// overload passes true.
        /// </summary>
        public GeneralParameterValueResponseViewModel(GeneralParameterValueResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public GeneralParameterValueResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new GeneralParameterValueResponse instead of one supplied by the caller.
        /// </summary>
        public GeneralParameterValueResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new GeneralParameterValueResponse(), context, true, isStartMarkingDirty, true)
        {
        }
    }
}
