/*
 * Exposes one FieldDetails entry to the screens through four properties. Each getter reads the
 * entity field, or returns the type default when Entity is null. Each setter works only when an
 * entity exists: it compares with object.Equals, writes the value and calls AddConditionalIsDirty
 * on a real change, and raises PropertyChanged in every case. The constructors either wrap a
 * supplied FieldDetails or create a new one, with isStartMarkingDirty set to true unless the
 * caller passes it.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one table field for the screens. It also implements IDragData, so it can be carried in
    /// drag operations, and its setters still mark the wrapped entity dirty.
    /// </summary>
    public class FieldDetailsViewModel : BaseEntityWrapper<FieldDetails>, IDragData
    {
        public int? FieldId
        {
            // FieldId is nullable, and with no entity it reads as null, the same as a field that
            // has no id yet.
            get { return this.Entity != null ? this.Entity.FieldId : default(int?); }
            set
            {
                if (this.Entity != null)
                {
                    // Going from null to a number counts as a change and marks the entity dirty.
                    // Writing the same number again does not.
                    if (!object.Equals(this.Entity.FieldId, value))
                    {
                        this.Entity.FieldId = value;
                        this.AddConditionalIsDirty();
                    }
                    // This is raised even when the id was unchanged, so bindings refresh after
                    // every assignment.
                    this.RaisePropertyChanged(() => this.FieldId);
                }
            }
        }
        public String FieldName
        {
            get { return this.Entity != null ? this.Entity.FieldName : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FieldName, value))
                    {
                        this.Entity.FieldName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FieldName);
                }
            }
        }
        public String DataTypeName
        {
            get { return this.Entity != null ? this.Entity.DataTypeName : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    // Strings compare by content, so an equal type name in a new string instance
                    // is not an edit, but null and empty are different values.
                    if (!object.Equals(this.Entity.DataTypeName, value))
                    {
                        this.Entity.DataTypeName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DataTypeName);
                }
            }
        }
        public bool IsActive
        {
            // Reads false when no entity is set, so an empty wrapper looks like an inactive field.
            get { return this.Entity != null ? this.Entity.IsActive : default(bool); }
            set
            {
                if (this.Entity != null)
                {
                    // Nothing in this setter clears dirty state, so toggling off and back on calls
                    // AddConditionalIsDirty twice.
                    if (!object.Equals(this.Entity.IsActive, value))
                    {
                        this.Entity.IsActive = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsActive);
                }
            }
        }

        #region Constructors

        public FieldDetailsViewModel(FieldDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument for a caller's entity, while the constructor
        /// that builds a new FieldDetails passes true.
        /// </summary>
        public FieldDetailsViewModel(FieldDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public FieldDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public FieldDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new FieldDetails(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Supplies no entity, so the base's parameterless constructor decides what Entity holds.
        /// </summary>
        public FieldDetailsViewModel()
        {
        }

        #endregion
    }
}
