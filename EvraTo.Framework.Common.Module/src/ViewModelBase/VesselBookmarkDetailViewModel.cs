/*
 * Wraps a VesselBookmarkDetail entity so its identifiers, bookmark fields and deleted flag can be
 * bound and edited. Every property follows one pattern: the getter reads the entity or falls back
 * to null or false. The setter, when an entity exists, writes the value and flags the wrapper
 * dirty only if it differs, then raises PropertyChanged. The class adds no messaging, validation
 * or selection logic.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VesselBookmarkDetailViewModel : BaseEntityWrapper<VesselBookmarkDetail>
    {
        /// <summary>
        /// A null entity turns the setter into a no-op with no PropertyChanged, so assignments made
        /// before an entity exists are lost rather than queued.
        /// </summary>
        public String RvbId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.RvbId;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Comparing with object.Equals means an equal string leaves the dirty flag
                    // untouched, while null and an empty string are treated as different values.
                    if (!object.Equals(this.Entity.RvbId, value))
                    {
                        this.Entity.RvbId = value; this.AddConditionalIsDirty();
                    }
                    // Raised whenever an entity exists, even when nothing changed, so the view
                    // also refreshes on redundant assignments.
                    this.RaisePropertyChanged(() => RvbId);
                }
            }
        }

        public String RavId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.RavId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RavId, value))
                    {
                        this.Entity.RavId = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RavId);
                }
            }
        }

        public String RahId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.RahId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RahId, value))
                    {
                        this.Entity.RahId = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RahId);
                }
            }
        }

        public String UpdatedSite
        {
            get
            {
                return this.Entity == null ? null : this.Entity.UpdatedSite;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UpdatedSite, value))
                    {
                        this.Entity.UpdatedSite = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => UpdatedSite);
                }
            }
        }

        public String BklId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.BklId;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The entity is written before AddConditionalIsDirty is called, so anything
                    // that method inspects already sees the new value.
                    if (!object.Equals(this.Entity.BklId, value))
                    {
                        this.Entity.BklId = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => BklId);
                }
            }
        }

        public String BklType
        {
            get
            {
                return this.Entity == null ? null : this.Entity.BklType;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BklType, value))
                    {
                        this.Entity.BklType = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => BklType);
                }
            }
        }

        /// <summary>
        /// The URL text is stored exactly as given; the setter performs only the equality test and
        /// no format check.
        /// </summary>
        public String BklDocumentUrl
        {
            get
            {
                return this.Entity == null ? null : this.Entity.BklDocumentUrl;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BklDocumentUrl, value))
                    {
                        this.Entity.BklDocumentUrl = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => BklDocumentUrl);
                }
            }
        }

        /// <summary>
        /// Kept as a string, so comparison is by text and values such as "01" and "1" count as
        /// different.
        /// </summary>
        public String BklNumber
        {
            get
            {
                return this.Entity == null ? null : this.Entity.BklNumber;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BklNumber, value))
                    {
                        this.Entity.BklNumber = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => BklNumber);
                }
            }
        }

        public String BklTitle
        {
            get
            {
                return this.Entity == null ? null : this.Entity.BklTitle;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BklTitle, value))
                    {
                        this.Entity.BklTitle = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => BklTitle);
                }
            }
        }

        /// <summary>
        /// Reads false when no entity is wrapped. The boxed Boolean comparison keeps an unchanged
        /// flag from marking the wrapper dirty.
        /// </summary>
        public Boolean RvbDeleted
        {
            get
            {
                return this.Entity == null ? false : this.Entity.RvbDeleted;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RvbDeleted, value))
                    {
                        this.Entity.RvbDeleted = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RvbDeleted);
                }
            }
        }

        /// <summary>
        /// Shorthand that turns dirty marking on by default before forwarding to the three-argument
        /// constructor.
        /// </summary>
        public VesselBookmarkDetailViewModel(VesselBookmarkDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// A caller-supplied entity goes to the base with false as the third argument and true as
        /// the last.
        /// </summary>
        public VesselBookmarkDetailViewModel(VesselBookmarkDetail entity, INavigationContext context, Boolean isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public VesselBookmarkDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Builds a new, empty VesselBookmarkDetail and passes true as the third argument, the
        /// opposite of the entity-taking form.
        /// </summary>
        public VesselBookmarkDetailViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base(new VesselBookmarkDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Calls only the base parameterless constructor, so no entity or context is supplied here.
        /// </summary>
        public VesselBookmarkDetailViewModel() : base()
        {
        }

    }
}
