/*
 * Exposes each field of one vessel attribute record as a bindable property that reads from and
 * writes into the wrapped entity, so the entity remains the only store of the values. Each setter
 * compares the old and new values, writes the new one and calls the base class's
 * AddConditionalIsDirty only on a change, then raises PropertyChanged. Each getter falls back to
 * the type's default when no entity is wrapped. The constructors differ in whether they wrap a
 * given entity or a new one, and whether dirty marking starts on.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one attribute value record. Setters are ignored while Entity is null. Otherwise they
    /// mark the record dirty only when object.Equals sees a change, and they raise PropertyChanged
    /// in every case.
    /// </summary>
    public partial class VesselSpecificAttributeViewModel : BaseEntityWrapper<VesselSpecificAttribute>
    {
        /// <summary>
        /// Compared with object.Equals, which for strings matches content ordinally. Replacing
        /// "abc" with "ABC" counts as a change, and so does replacing null with an empty string.
        /// </summary>
        public string VseId
        {
            // For a string, default is null, so an unwrapped view model reads null rather than an
            // empty string.
            get { return this.Entity != null ? this.Entity.VseId : default; }
            set
            {
                // Without an entity the assignment is dropped: nothing is stored, nothing is
                // marked dirty and no notification fires, so a value set before an entity is
                // attached is lost.
                if (this.Entity != null)
                {
                    // The entity is written before the dirty mark and the notification, so
                    // anything reacting to either reads the new value.
                    if (!object.Equals(this.Entity.VseId, value))
                    {
                        this.Entity.VseId = value;
                        // Reached only after the write above, so the record is never flagged dirty
                        // while it still holds its old value.
                        this.AddConditionalIsDirty();
                    }

                    // The lambda gives MVVM Light the property name, so renaming the property
                    // keeps the notification in step.
                    this.RaisePropertyChanged(() => this.VseId);
                }
            }
        }
        public string VesId
        {
            get { return this.Entity != null ? this.Entity.VesId : default; }
            set
            {
                if (this.Entity != null)
                {
                    // VseId and VesId are separate entity fields, and setting one leaves the other
                    // unchanged.
                    if (!object.Equals(this.Entity.VesId, value))
                    {
                        this.Entity.VesId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesId);
                }
            }
        }
        public string WelnerenId
        {
            get { return this.Entity != null ? this.Entity.WelnerenId : default; }
            set
            {
                if (this.Entity != null)
                {
                    // This check, write, dirty mark and notify pattern is the same as in VseId.
                    if (!object.Equals(this.Entity.WelnerenId, value))
                    {
                        this.Entity.WelnerenId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.WelnerenId);
                }
            }
        }
        /// <summary>
        /// Setting this only changes the flag on the entity and marks the record dirty; nothing
        /// here removes the record. Without an entity it reads false.
        /// </summary>
        public bool IsDeleted
        {
            get { return this.Entity != null ? this.Entity.IsDeleted : default; }
            set
            {
                if (this.Entity != null)
                {
                    // Both bools are boxed for object.Equals, which still compares their values,
                    // so assigning false over false is not a change.
                    if (!object.Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }
        public string VlkIdLookupCode
        {
            get { return this.Entity != null ? this.Entity.VlkIdLookupCode : default; }
            set
            {
                if (this.Entity != null)
                {
                    // Nothing here keeps this code and VlkIdDescription in step, so each has to be
                    // set on its own.
                    if (!object.Equals(this.Entity.VlkIdLookupCode, value))
                    {
                        this.Entity.VlkIdLookupCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VlkIdLookupCode);
                }
            }
        }
        public string VlkIdDescription
        {
            get { return this.Entity != null ? this.Entity.VlkIdDescription : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VlkIdDescription, value))
                    {
                        this.Entity.VlkIdDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VlkIdDescription);
                }
            }
        }
        public string AttributeName
        {
            get { return this.Entity != null ? this.Entity.AttributeName : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AttributeName, value))
                    {
                        this.Entity.AttributeName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AttributeName);
                }
            }
        }
        public string AttributeDescription
        {
            get { return this.Entity != null ? this.Entity.AttributeDescription : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AttributeDescription, value))
                    {
                        this.Entity.AttributeDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AttributeDescription);
                }
            }
        }
        /// <summary>
        /// Written like any data field, so filling it in through the wrapper marks the record dirty
        /// by itself.
        /// </summary>
        public string UpdatedBy
        {
            get { return this.Entity != null ? this.Entity.UpdatedBy : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UpdatedBy, value))
                    {
                        this.Entity.UpdatedBy = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UpdatedBy);
                }
            }
        }
        public VesselSpecificAttributeDetail AttributeDetail
        {
            // Returns null when no entity is wrapped, so callers reaching into the detail must
            // check for null first.
            get { return this.Entity != null ? this.Entity.AttributeDetail : default; }
            set
            {
                if (this.Entity != null)
                {
                    // Uses the detail type's own Equals. Edits made inside the current detail
                    // object never pass through this setter, so they do not mark this record
                    // dirty.
                    if (!object.Equals(this.Entity.AttributeDetail, value))
                    {
                        // Replaces the whole detail object, and the entity no longer references
                        // the previous instance.
                        this.Entity.AttributeDetail = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AttributeDetail);
                }
            }
        }
        /// <summary>
        /// Wraps a given entity with dirty marking switched on.
        /// </summary>
        public VesselSpecificAttributeViewModel(VesselSpecificAttribute entity, INavigationContext context)
                    : this(entity, context, true)
                {

                }

                /// <summary>
                /// The caller's isStartMarkingDirty passes straight to the base. The third base
                /// argument is false here because the caller supplies the entity.
                /// </summary>
                public VesselSpecificAttributeViewModel(VesselSpecificAttribute entity, INavigationContext context, bool isStartMarkingDirty)
                    : base(entity, context, false, isStartMarkingDirty, true)
                {

                }

                /// <summary>
                /// Starts from a new, empty VesselSpecificAttribute with dirty marking on, through
                /// the constructor below.
                /// </summary>
                public VesselSpecificAttributeViewModel(INavigationContext context)
                    : this(context, true)
                {

                }

                /// <summary>
                /// Creates a fresh entity, hence true for the third base argument.
                /// </summary>
                public VesselSpecificAttributeViewModel(INavigationContext context, bool isStartMarkingDirty)
                    : base(new VesselSpecificAttribute(), context, true, isStartMarkingDirty, true)
                {

                }

                /// <summary>
                /// No entity is assigned here; until one is, every getter returns its default and
                /// setters change nothing.
                /// </summary>
                public VesselSpecificAttributeViewModel() { }
    }
}
