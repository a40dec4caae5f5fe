/*
 * Wraps an alternative-part-number record so a UI can bind to and edit its fields, with each
 * setter writing through to the wrapped Entity. Every entity-backed setter follows one pattern.
 * With no entity it does nothing. When the value differs it stores it and calls AddIsDirty.
 * Whenever an entity exists it raises a change notification. Changing MlaId also calls the
 * OnMlaIdChanged hook, and the validation rules read the separately held IsDuplicate flag to
 * report a repeated part type.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.SpareMaintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View model for GenericSpareAlternativePartNumber
    /// </summary>
    public partial class GenericSpareAlternativePartNumberViewModel
        : BaseEntityWrapper<GenericSpareAlternativePartNumber>
    {

        /// <summary>
        /// Kept on the wrapper rather than the entity, so setting it changes no entity field and
        /// calls no dirty marking; it is set from outside through IsDuplicate.
        /// </summary>
        private bool _isDuplicate;
        /// <summary>
        /// Gets or sets ApnId
        /// </summary>		
        public string ApnId
        {
            // Returns null when no entity is wrapped, so a binding sees an empty value instead of
            // failing.
            get { return (Entity != null) ? Entity.ApnId : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by value, so
                    // re-entering the same text leaves the dirty state untouched; the notification
                    // below still fires.
                    if (!object.Equals(Entity.ApnId, value))
                    {
                        Entity.ApnId = value;
                        AddIsDirty();
                    }
                    RaisePropertyChanged(() => this.ApnId);
                }
            }
        }
        /// <summary>
        /// Gets or sets MlaId
        /// </summary>		
        public string MlaId
        {
            get { return (Entity != null) ? Entity.MlaId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MlaId, value))
                    {
                        Entity.MlaId = value;
                        AddIsDirty();
                        // Runs only on an actual change, after the new value is stored and marked
                        // dirty, so the hook sees the updated MlaId.
                        OnMlaIdChanged();
                    }
                    RaisePropertyChanged(() => this.MlaId);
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
                        AddIsDirty();
                    }
                    RaisePropertyChanged(() => this.VivId);
                }
            }
        }
        /// <summary>
        /// Gets or sets ApnValue
        /// </summary>		
        public string ApnValue
        {
            get { return (Entity != null) ? Entity.ApnValue : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApnValue, value))
                    {
                        Entity.ApnValue = value;
                        AddIsDirty();
                    }
                    RaisePropertyChanged(() => this.ApnValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets IsDeleted
        /// </summary>		
        public bool IsDeleted
        {
            // Reports false with no entity, so an unwrapped row reads as not deleted.
            get { return (Entity != null) ? Entity.IsDeleted : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        /// <summary>
        /// Gets or sets MlaName
        /// </summary>		
        public string MlaName
        {
            get { return (Entity != null) ? Entity.MlaName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MlaName, value))
                    {
                        Entity.MlaName = value;
                        AddIsDirty();
                    }
                    RaisePropertyChanged(() => this.MlaName);
                }
            }
        }
        /// <summary>
        /// Creates validations for all properties of type: GenericSpareAlternativePartNumber
        /// </summary>
        private void CreateValidations()
        {
            // Checks run in order. A null, empty or whitespace MlaId yields the blank message even
            // when IsDuplicate is true, and the duplicate message appears only for a non-blank
            // value; an empty string means valid. For example, MlaId "  " with IsDuplicate true
            // gives the blank message, and "X" with IsDuplicate true gives the duplicate message.
            AddPropertyValidation(() => this.MlaId, () => string.IsNullOrWhiteSpace(MlaId) ? "Alternative part type cannot be blank." : IsDuplicate ? "Alternate part type already exists." : string.Empty);
            // Only blankness is checked for the value; no length or duplicate rule applies to it.
            AddPropertyValidation(() => this.ApnValue, () => string.IsNullOrWhiteSpace(ApnValue) ? "Alternative part value cannot be blank." : string.Empty);
        }
        /// <summary>
        /// Declared without a body here; any reaction to a type change must be supplied by another
        /// part of this partial class, and without one the language drops the call in the MlaId
        /// setter.
        /// </summary>
        partial void OnMlaIdChanged();

        public bool IsDuplicate
        {
            get { return _isDuplicate; }
            // Stores and notifies on every assignment, even an unchanged one, and touches no dirty
            // state.
            set
            {
                _isDuplicate = value;
                RaisePropertyChanged(() => IsDuplicate);
            }
        }
    }
}
