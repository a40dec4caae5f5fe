/*
 * Presents a VesselDocument object as a bindable, change-tracked view model with nine forwarding
 * properties, eight strings and one bool. Getters fall back to null or false when no entity is
 * wrapped. Setters write to the entity and call AddConditionalIsDirty only when the value differs,
 * then call RaisePropertyChanged. Construction either wraps a caller's document or a newly created
 * one, and both paths go through the same four-argument base constructor.
 */
using System;
using System.Linq.Expressions;

using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Services;

using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselDocumentViewModel :BaseEntityWrapper<EvraTo.Contracts.Custom.Vessel.VesselDocument>
    {
        


        #region Model
        public System.String VdcId
        {
            // No entity means null, not an exception; every string property here uses the same
            // fallback.
            get { return this.Entity == null ? null : this.Entity.VdcId; }
            set
            {
                // The null check guards the whole setter, so values assigned before an entity
                // exists are discarded rather than kept.
                if (this.Entity != null)
                {
                    // object.Equals treats null and an empty string as different, so changing a
                    // null VdcId to "" counts as a change and calls AddConditionalIsDirty.
                    if (!Equals(this.Entity.VdcId, value))
                    {
                        this.Entity.VdcId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Passes the property as an expression rather than as a string name.
                    this.RaisePropertyChanged(() => this.VdcId);
                }
            }
        }

        public System.String VesId
        {
            get { return this.Entity == null ? null : this.Entity.VesId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VesId, value))
                    {
                        this.Entity.VesId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesId);
                }
            }
        }

        public System.String VlkId
        {
            get { return this.Entity == null ? null : this.Entity.VlkId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VlkId, value))
                    {
                        this.Entity.VlkId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VlkId);
                }
            }
        }

        public System.String Title
        {
            get { return this.Entity == null ? null : this.Entity.Title; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Title, value))
                    {
                        this.Entity.Title = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Title);
                }
            }
        }

        public System.Boolean IsDeleted
        {
            // Without an entity IsDeleted reads false, so an unwrapped document looks not deleted.
            get { return this.Entity == null ? default(System.Boolean) : this.Entity.IsDeleted; }
            set
            {
                if (this.Entity != null)
                {
                    // Setting IsDeleted only changes the flag on the entity; nothing in this
                    // setter removes the document or its file.
                    if (!Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        public System.String FilePath
        {
            get { return this.Entity == null ? null : this.Entity.FilePath; }
            set
            {
                if (this.Entity != null)
                {
                    // FilePath is stored exactly as given, with no path checks or normalisation in
                    // this setter.
                    if (!Equals(this.Entity.FilePath, value))
                    {
                        this.Entity.FilePath = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FilePath);
                }
            }
        }

        public System.String EttId
        {
            get { return this.Entity == null ? null : this.Entity.EttId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.EttId, value))
                    {
                        this.Entity.EttId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EttId);
                }
            }
        }

        public System.String ThbId
        {
            get { return this.Entity == null ? null : this.Entity.ThbId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ThbId, value))
                    {
                        this.Entity.ThbId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ThbId);
                }
            }
        }

        public System.String Comment
        {
            get { return this.Entity == null ? null : this.Entity.Comment; }
            set
            {
                if (this.Entity != null)
                {
                    // The comparison is case-sensitive: changing "abc" to "ABC" counts as a change
                    // and calls AddConditionalIsDirty.
                    if (!Equals(this.Entity.Comment, value))
                    {
                        this.Entity.Comment = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Comment);
                }
            }
        }

        #endregion


        #region Constructors

        /// <summary>
        /// Wraps an existing document and sets isStartMarkingDirty to true.
        /// </summary>
        public VesselDocumentViewModel(EvraTo.Contracts.Custom.Vessel.VesselDocument entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Hands the caller's document to the base with false as the third argument, unlike the
        /// constructor below that creates one.
        /// </summary>
        public VesselDocumentViewModel(EvraTo.Contracts.Custom.Vessel.VesselDocument entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
        }

        public VesselDocumentViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Creates the document itself and passes true as the third base argument.
        /// </summary>
        public VesselDocumentViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Contracts.Custom.Vessel.VesselDocument(), context, true, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Supplies no entity; while Entity is null, all nine getters return null or false and
        /// every setter does nothing.
        /// </summary>
        public VesselDocumentViewModel() { }


        #endregion
    }
}
