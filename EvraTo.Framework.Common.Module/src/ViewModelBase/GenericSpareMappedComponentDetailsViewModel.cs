/*
 * Wraps a mapped-component record for editing, passing each property through to the wrapped
 * Entity. Entity-backed setters ignore writes when no entity is present. They store the value and
 * call AddConditionalIsDirty only on an actual change, and raise a notification whenever an entity
 * exists. NumberFitted is the one field with rules. The same two checks produce the property
 * validation message and, through the Validate override, the ErrorMessage and
 * IsErrorTriangleVisible pair used for display. Two public Action fields let an owner attach
 * callbacks that the private raise methods invoke.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.SpareMaintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View model for GenericSpareMappedComponentDetails
    /// </summary>
    public partial class GenericSpareMappedComponentDetailsViewModel
        : BaseEntityWrapper<GenericSpareMappedComponentDetails>
    {
        /// <summary>
        /// Public fields rather than events, so any holder can replace or clear the callback; the
        /// raise methods check for null before invoking.
        /// </summary>
        public Action SelectionChanged;
        public Action ValuesChanged;
        private bool _isSelected;
        /// <summary>
        /// Gets or sets VaiId
        /// </summary>		
        public string VaiId
        {
            get { return (Entity != null) ? Entity.VaiId : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by value and treats null equal to null, so
                    // rewriting the same id does not call the dirty marking.
                    if (!object.Equals(Entity.VaiId, value))
                    {
                        Entity.VaiId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VaiId);
                }
            }
        }
        /// <summary>
        /// Gets or sets PtrId
        /// </summary>		
        public string PtrId
        {
            get { return (Entity != null) ? Entity.PtrId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PtrId);
                }
            }
        }
        /// <summary>
        /// Gets or sets VivId
        /// </summary>		
        public string VivId
        {
            get { return (Entity != null) ? Entity.VivId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VivId);
                }
            }
        }
        /// <summary>
        /// Gets or sets ComponentName
        /// </summary>		
        public string ComponentName
        {
            get { return (Entity != null) ? Entity.ComponentName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ComponentName);
                }
            }
        }
        /// <summary>
        /// Gets or sets SystemAreaName
        /// </summary>		
        public string SystemAreaName
        {
            get { return (Entity != null) ? Entity.SystemAreaName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SystemAreaName, value))
                    {
                        Entity.SystemAreaName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SystemAreaName);
                }
            }
        }
        /// <summary>
        /// Gets or sets ComponentType
        /// </summary>		
        public string ComponentType
        {
            get { return (Entity != null) ? Entity.ComponentType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentType, value))
                    {
                        Entity.ComponentType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ComponentType);
                }
            }
        }
        /// <summary>
        /// Gets or sets NumberFitted
        /// </summary>		
        public Nullable<int> NumberFitted
        {
            // Nullable so an unfilled count can be represented; the getter yields null both for
            // that case and for a missing entity.
            get { return (Entity != null) ? Entity.NumberFitted : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals on nullable ints compares values. Null to null or 2 to 2 is no
                    // change, while null to 0 is a change and marks dirty.
                    if (!object.Equals(Entity.NumberFitted, value))
                    {
                        Entity.NumberFitted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NumberFitted);
                }
            }
        }

        /// <summary>
        /// Gets or sets Deleted
        /// </summary>		
        public bool Deleted
        {
            // Exposes the entity's IsDeleted flag under the name Deleted, and the notification is
            // raised for Deleted, so bindings must use this name.
            get { return (Entity != null) ? Entity.IsDeleted : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Deleted);
                }
            }
        }
        /// <summary>
        /// Gets or sets ComponentMaker
        /// </summary>		
        public string ComponentMaker
        {
            get { return (Entity != null) ? Entity.ComponentMaker : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentMaker, value))
                    {
                        Entity.ComponentMaker = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ComponentMaker);
                }
            }
        }
        private void RaiseSelectionChanged()
        {
            // No callback is attached by default, and invoking a null Action would throw.
            if (SelectionChanged != null)
            {
                SelectionChanged.Invoke();
            }
        }

        private void RaiseValuesChanged()
        {
            if (ValuesChanged != null)
            {
                ValuesChanged.Invoke();
            }
        }
        private bool _isErrorTriangleVisible;
        private string _errorMessage;
        /// <summary>
        /// Creates validations for all properties of type: GenericSpareMappedComponentDetails
        /// </summary>
        private void CreateValidations()
        {
            // Routes the check through ValidateNumberFitted so the message text and the order of
            // checks live in one place.
            AddPropertyValidation(() => this.NumberFitted, () => ValidateNumberFitted());

        }

        /// <summary>
        /// Null is checked first so the comparison only ever sees a value; an empty string means
        /// valid. For example, null gives the blank message, 0 or -3 gives the greater-than-zero
        /// message, and 1 gives an empty string.
        /// </summary>
        private string ValidateNumberFitted()
        {
            if (!NumberFitted.HasValue)
                return "Number fitted cannot be blank.";
            if (NumberFitted <= 0)
                return "Number fitted should be greater than zero.";

            return string.Empty;
        }
        /// <summary>
        /// Sets the displayed error state from NumberFitted before delegating, so the triangle and
        /// message track the current value while the base result decides what is returned.
        /// </summary>
        public override bool Validate()
        {
            if (!NumberFitted.HasValue)
            {
                ErrorMessage = "Number fitted cannot be blank.";
                IsErrorTriangleVisible = true;
            }
            else if (NumberFitted < 1)
            {
                // For an int, < 1 matches the <= 0 test in ValidateNumberFitted, so the display
                // and the property message agree; for example, 0 lands here.
                ErrorMessage = "Number fitted should be greater than zero.";
                IsErrorTriangleVisible = true;
            }
            else
            {
                // Clears a message left from an earlier failed run once the value is valid.
                ErrorMessage = string.Empty;
                IsErrorTriangleVisible = false;
            }

            // The base result is returned unchanged; the display fields set above do not change it
            // here.
            return base.Validate();
        }


        /// <summary>
        /// Wrapper-only state: not stored on the entity and not marked dirty. It notifies on every
        /// assignment.
        /// </summary>
        public bool IsErrorTriangleVisible
        {
            get { return _isErrorTriangleVisible; }
            set
            {
                _isErrorTriangleVisible = value;
                RaisePropertyChanged(() => IsErrorTriangleVisible);
            }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                _errorMessage = value;
                RaisePropertyChanged(() => ErrorMessage);
            }
        }
    }
}
