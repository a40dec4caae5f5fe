/*
 * Wraps an EntityMappedComponentDetail for binding, forwarding each property to the entity. Each
 * setter marks the view model dirty only on a real change and then raises change notification.
 * Changing NumberFitted also calls the OnNumberFittedChanged partial hook before that
 * notification. Two public Action fields let an owner listen for selection and value changes, and
 * the private Raise helpers invoke them when set. CreateValidations adds the single rule, on
 * NumberFitted.
 */
using System;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntityMappedComponentDetailViewModel : BaseEntityWrapper<EntityMappedComponentDetail>
    {
        /// <summary>
        /// Plain public delegate fields, not events: assigning one with = replaces any earlier
        /// handler, and a null field is skipped by RaiseSelectionChanged.
        /// </summary>
        public Action SelectionChanged;
        /// <summary>
        /// Invoked through RaiseValuesChanged, and null means no listener.
        /// </summary>
        public Action ValuesChanged;

        private bool _isSelected;

        public string EpeId
        {
            get { return Entity != null ? Entity.EpeId : default; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EpeId, value))
                    {
                        Entity.EpeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EpeId);
                }
            }
        }

        public string ComponentId
        {
            get { return Entity != null ? Entity.ComponentId : default; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        public string ComponentName
        {
            get { return Entity != null ? Entity.ComponentName : default; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public string ComponentPosition
        {
            get { return Entity != null ? Entity.ComponentPosition : default; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentPosition, value))
                    {
                        Entity.ComponentPosition = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentPosition);
                }
            }
        }

        public int? NumberFitted
        {
            // default(int?) keeps the result null when no entity is wrapped.
            get { return Entity != null ? Entity.NumberFitted : default(int?); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NumberFitted, value))
                    {
                        Entity.NumberFitted = value;
                        AddConditionalIsDirty();

                        // Runs only on a real change, after the entity holds the new count and is
                        // marked dirty, so the hook reads the updated NumberFitted. By C#
                        // partial-method rules it does nothing unless another part of the class
                        // implements it.
                        OnNumberFittedChanged();
                    }

                    RaisePropertyChanged(() => NumberFitted);
                }
            }
        }

        public string ComponentType
        {
            get { return Entity != null ? Entity.ComponentType : default; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentType, value))
                    {
                        Entity.ComponentType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentType);
                }
            }
        }

        public bool? Deleted
        {
            // With no entity, Deleted reads as null, not false.
            get { return Entity != null ? Entity.Deleted : default; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Deleted, value))
                    {
                        Entity.Deleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Deleted);
                }
            }
        }

        private void CreateValidations()
        {
            // Only null and exactly zero are rejected. Any other count returns an empty string,
            // which means valid.
            AddPropertyValidation<int?>(() => NumberFitted, () =>
            {
                if (NumberFitted == null)
                    return "Number fitted cannot be blank.";

                if (NumberFitted == 0)
                    return "Number fitted should be greater than zero.";

                return string.Empty;
            });
        }

        /// <summary>
        /// Null-checks the delegate, so raising with no subscriber does nothing.
        /// </summary>
        private void RaiseSelectionChanged()
        {
            if (SelectionChanged != null)
                SelectionChanged();
        }

        private void RaiseValuesChanged()
        {
            if (ValuesChanged != null)
                ValuesChanged();
        }
        partial void OnNumberFittedChanged();
    }
}
