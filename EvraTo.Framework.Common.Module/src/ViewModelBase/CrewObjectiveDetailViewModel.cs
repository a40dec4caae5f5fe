/*
 * Wraps a CrewObjectiveDetail entity as a bindable view model, and its properties read from and
 * write to the wrapped Entity rather than keeping their own copies. Setters do nothing while
 * Entity is null. Otherwise most of them run a Changing hook that may rewrite the incoming value,
 * store it and call AddConditionalIsDirty only if it differs, run a Changed hook, and then raise
 * PropertyChanged whether or not anything changed. CreateValidations registers blank-value rules
 * for Description, DueDate and IsAgreed that read these same properties, so the rules check
 * whatever the setters left on the entity.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewObjectiveDetailViewModel : BaseEntityWrapper<CrewObjectiveDetail>
    {
        private string _objectiveType;
        private bool _isAddedFromOffice;
        private System.Int32? _id;
        /// <summary>
        /// A reference to the encapsulated IsAddedByOffice object
        /// </summary>
        public bool IsAddedByOffice
        {
            get
            {
                // With no entity the getter yields false, so a binding cannot tell a missing
                // entity from a false flag.
                return Entity != null ? Entity.IsAddedByOffice : default(bool);
            }
            set
            {
                // Writes are dropped without any notification while no entity is attached, so a
                // value set before Entity exists is lost.
                if (Entity != null)
                {
                    // Unlike most setters here, this one runs no hooks and does not call
                    // AddConditionalIsDirty, so changing the flag updates the entity without going
                    // through the dirty tracking the other properties use.
                    if (!object.Equals(Entity.IsAddedByOffice, value))
                    {
                        Entity.IsAddedByOffice = value;
                    }
                    // Raised on every set while an entity exists, even when the value was equal,
                    // so bound views refresh on redundant writes too.
                    RaisePropertyChanged(() => this.IsAddedByOffice);
                }
            }
        }
        /// <summary>
        /// A reference to the encapsulated CreatedOn object
        /// </summary>
        public System.DateTime? CreatedOn
        {
            get
            {
                // The nullable result is null both for a missing entity and for an entity with no
                // creation time.
                return Entity == null ? default(System.DateTime?) : Entity.CreatedOn;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both nullable values and treats two nulls as equal, so
                    // assigning null over null neither writes nor calls AddConditionalIsDirty.
                    if (!object.Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        // Dirty marking happens only inside the inequality branch, so setting the
                        // same timestamp again leaves the dirty state alone.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CreatedOn);
                }
            }
        }
        /// <summary>
        /// A reference to the encapsulated CreatedBy object
        /// </summary>
        public string CreatedBy
        {
            get
            {
                return Entity != null ? Entity.CreatedBy : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals on two strings compares them ordinally and case-sensitively,
                    // so changing "abc" to "ABC" counts as a change and is written.
                    if (!object.Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CreatedBy);
                }
            }
        }
        /// <summary>
        /// A reference to the encapsulated CojId object
        /// </summary>
        public string CojId
        {
            get
            {
                return Entity != null ? Entity.CojId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // The Changing hook runs before the comparison and takes the value by ref, so
                    // it can replace the incoming value, and both the equality test and the stored
                    // value use whatever it leaves.
                    OnCojIdChanging(ref value);
                    if (!object.Equals(Entity.CojId, value))
                    {
                        Entity.CojId = value;
                        AddConditionalIsDirty();
                        // The Changed hook runs only after the entity holds the new value and
                        // AddConditionalIsDirty has been called, and it is skipped when the value
                        // was unchanged.
                        OnCojIdChanged();
                    }
                    RaisePropertyChanged(() => this.CojId);
                }
            }
        }
        /// <summary>
        /// A reference to the encapsulated CrewId object
        /// </summary>
        public string CrewId
        {
            get
            {
                return Entity != null ? Entity.CrewId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnCrewIdChanging(ref value);
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                        OnCrewIdChanged();
                    }
                    RaisePropertyChanged(() => this.CrewId);
                }
            }
        }
        /// <summary>
        /// A reference to the encapsulated SetId object
        /// </summary>
        public string SetId
        {
            get
            {
                return Entity != null ? Entity.SetId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnSetIdChanging(ref value);
                    if (!object.Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                        OnSetIdChanged();
                    }
                    RaisePropertyChanged(() => this.SetId);
                }
            }
        }
        /// <summary>
        /// A reference to the encapsulated CahId object
        /// </summary>
        public string CahId
        {
            get
            {
                return Entity != null ? Entity.CahId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnCahIdChanging(ref value);
                    if (!object.Equals(Entity.CahId, value))
                    {
                        Entity.CahId = value;
                        AddConditionalIsDirty();
                        OnCahIdChanged();
                    }
                    RaisePropertyChanged(() => this.CahId);
                }
            }
        }
        /// <summary>
        /// A reference to the encapsulated IsObjectiveReviewed object
        /// </summary>
        public bool IsObjectiveReviewed
        {
            get
            {
                return Entity != null ? Entity.IsObjectiveReviewed : default(bool);
            }
            set
            {
                // Like CreatedOn and CreatedBy, this property calls AddConditionalIsDirty on a
                // change but has no Changing or Changed hooks.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsObjectiveReviewed, value))
                    {
                        Entity.IsObjectiveReviewed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsObjectiveReviewed);
                }
            }
        }
        /// <summary>
        /// A reference to the encapsulated Description object
        /// </summary>
        public string Description
        {
            get
            {
                return Entity != null ? Entity.Description : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // Whatever the Changing hook leaves here is also what the Description
                    // validation rule later checks, since that rule reads the property back from
                    // the entity.
                    OnDescriptionChanging(ref value);
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                        OnDescriptionChanged();
                    }
                    RaisePropertyChanged(() => this.Description);
                }
            }
        }
        /// <summary>
        /// A reference to the encapsulated StatusId object
        /// </summary>
        public string StatusId
        {
            get
            {
                return Entity != null ? Entity.StatusId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // StatusId and StatusDescription are stored independently, and setting one
                    // does not update the other.
                    OnStatusIdChanging(ref value);
                    if (!object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                        OnStatusIdChanged();
                    }
                    RaisePropertyChanged(() => this.StatusId);
                }
            }
        }
        /// <summary>
        /// A reference to the encapsulated StatusDescription object
        /// </summary>
        public string StatusDescription
        {
            get
            {
                return Entity != null ? Entity.StatusDescription : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnStatusDescriptionChanging(ref value);
                    if (!object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                        OnStatusDescriptionChanged();
                    }
                    RaisePropertyChanged(() => this.StatusDescription);
                }
            }
        }
        /// <summary>
        /// A reference to the encapsulated IsAgreed object
        /// </summary>
        public bool? IsAgreed
        {
            get
            {
                // Three states reach the view: null (no entity, or no answer yet), true and false,
                // and the IsAgreed validation rejects only null.
                return Entity == null ? default(bool?) : Entity.IsAgreed;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsAgreedChanging(ref value);
                    if (!object.Equals(Entity.IsAgreed, value))
                    {
                        Entity.IsAgreed = value;
                        AddConditionalIsDirty();
                        OnIsAgreedChanged();
                    }
                    RaisePropertyChanged(() => this.IsAgreed);
                }
            }
        }
        /// <summary>
        /// A reference to the encapsulated DueDate object
        /// </summary>
        public System.DateTime? DueDate
        {
            get
            {
                return Entity == null ? default(System.DateTime?) : Entity.DueDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnDueDateChanging(ref value);
                    // DateTime equality compares ticks only, so two values that differ only in
                    // Kind count as equal and the new one is not written.
                    if (!object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                        OnDueDateChanged();
                    }
                    RaisePropertyChanged(() => this.DueDate);
                }
            }
        }
        /// <summary>
        /// A reference to the encapsulated IsDeleted object
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return Entity != null ? Entity.IsDeleted : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    // IsDeleted only flips a flag on the entity, and nothing in this class reacts
                    // to it beyond the hooks and the dirty marking.
                    OnIsDeletedChanging(ref value);
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }
        /// <summary>
        /// Registers one rule per property through AddPropertyValidation. Each rule returns an
        /// error message when the value is missing and null when it passes, and it reads the live
        /// property on every evaluation, so the result follows later edits.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => this.Description, () =>
            {
                // IsNullOrWhiteSpace rejects null, empty and whitespace-only text, so "   " fails
                // just like null.
                if (string.IsNullOrWhiteSpace(this.Description))
                {
                    return "Description cannot be blank";
                }
                return null;
            });
            AddPropertyValidation(() => this.DueDate, () =>
            {
                // Only presence is checked, so any date, past or future, passes.
                if (!this.DueDate.HasValue)
                {
                    return "Next review date cannot be blank.";
                }
                return null;
            });
            AddPropertyValidation(() => this.IsAgreed, () =>
            {
                // false is an accepted answer, and only an unset null value fails.
                if (!this.IsAgreed.HasValue)
                {
                    return "Agreed cannot be blank.";
                }
                return null;
            });
        }
        /// <summary>
        /// These hooks are declared without a body, and where no implementation exists each call to
        /// them does nothing. The Changing variants take the value by ref so an implementation can
        /// rewrite it before it is compared and stored.
        /// </summary>
        partial void OnCojIdChanging(ref string value);
        partial void OnCojIdChanged();
        partial void OnCrewIdChanging(ref string value);
        partial void OnCrewIdChanged();
        partial void OnSetIdChanging(ref string value);
        partial void OnSetIdChanged();
        partial void OnCahIdChanging(ref string value);
        partial void OnCahIdChanged();
        partial void OnDescriptionChanging(ref string value);
        partial void OnDescriptionChanged();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
        partial void OnStatusDescriptionChanging(ref string value);
        partial void OnStatusDescriptionChanged();
        partial void OnIsAgreedChanging(ref bool? value);
        partial void OnIsAgreedChanged();
        partial void OnDueDateChanging(ref System.DateTime? value);
        partial void OnDueDateChanged();
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
    }
}
