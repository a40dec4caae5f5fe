/*
 * Exposes a VesselProfilerDetail as bindable properties: a profile id and name, two kilobyte
 * limits and three sync or active flags. Each setter acts only when Entity exists, writes and
 * calls AddConditionalIsDirty only when object.Equals finds the value changed, and calls
 * RaisePropertyChanged after every accepted assignment. All values live in the wrapped entity, so
 * the view model and any other holder of that entity see the same data.
 */
using System;
using EvraTo.Framework.Common.Services;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a VesselProfilerDetail for binding. It reads with a type-default fallback and writes
    /// only while Entity exists.
    /// </summary>
    public class VesselProfilerDetailViewModel : BaseEntityWrapper<VesselProfilerDetail>
    {
        #region Properties

        //VesselProfilerDetail
        public Int32? VesselProfileId
        {
            get
            {
                // With no Entity this is null, the same as a profile whose id has not been set.
                return (Entity != null) ? Entity.VesselProfileId : default(Int32?);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselProfileId, value))
                    {
                        Entity.VesselProfileId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselProfileId);
                }
            }
        }
        public string VesselProfileName
        {
            get
            {
                return (Entity != null) ? Entity.VesselProfileName : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselProfileName, value))
                    {
                        Entity.VesselProfileName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselProfileName);
                }
            }
        }
        /// <summary>
        /// The value is in kilobytes, as the name states. Null means no upper limit is set, which
        /// differs from 0.
        /// </summary>
        public Int32? UpperLimitSizeInKB
        {
            get
            {
                return (Entity != null) ? Entity.UpperLimitSizeInKB : default(Int32?);
            }

            set
            {
                if (Entity != null)
                {
                    // Comparison works on the boxed values, so 1024 over 1024 is no change, while
                    // null over 1024 or 1024 over null marks the wrapper dirty.
                    if (!Equals(Entity.UpperLimitSizeInKB, value))
                    {
                        Entity.UpperLimitSizeInKB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpperLimitSizeInKB);
                }
            }
        }
        /// <summary>
        /// This property is a nullable bool, so a three-state check box can show an unset value.
        /// IsFileAutoSync below cannot be null.
        /// </summary>
        public Boolean? IsFileSync
        {
            get
            {
                return (Entity != null) ? Entity.IsFileSync : default(Boolean?);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsFileSync, value))
                    {
                        Entity.IsFileSync = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFileSync);
                }
            }
        }
        /// <summary>
        /// Unlike the plain bool IsActive of TableFieldDetailViewModel, this one is nullable, so
        /// unset, true and false are three states and setting false over null counts as a change.
        /// </summary>
        public Boolean? IsActive
        {
            get
            {
                return (Entity != null) ? Entity.IsActive : default(Boolean?);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
        /// <summary>
        /// When Entity is null this reads false. A missing entity and auto-sync switched off
        /// therefore look the same to a binding.
        /// </summary>
        public Boolean IsFileAutoSync
        {
            get
            {
                return (Entity != null) ? Entity.IsFileAutoSync : default(Boolean);
            }

            set
            {
                if (Entity != null)
                {
                    // Both values are plain bools here, so only a real switch between true and
                    // false marks the wrapper dirty.
                    if (!Equals(Entity.IsFileAutoSync, value))
                    {
                        Entity.IsFileAutoSync = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFileAutoSync);
                }
            }
        }
        /// <summary>
        /// This limit is in kilobytes, like UpperLimitSizeInKB. This wrapper does not check how the
        /// two limits relate to each other.
        /// </summary>
        public Int32? AutoSyncAttachmentLimitInKB
        {
            get
            {
                return (Entity != null) ? Entity.AutoSyncAttachmentLimitInKB : default(Int32?);
            }

            set
            {
                if (Entity != null)
                {
                    // A zero or negative limit is stored as given; no range check happens in this
                    // setter.
                    if (!Equals(Entity.AutoSyncAttachmentLimitInKB, value))
                    {
                        Entity.AutoSyncAttachmentLimitInKB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AutoSyncAttachmentLimitInKB);
                }
            }
        }        
        #endregion

        #region Constructors

        /// <summary>
        /// Chains to the three-argument overload with isStartMarkingDirty set to true.
        /// </summary>
        public VesselProfilerDetailViewModel(VesselProfilerDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Shares the caller's entity rather than copying it, so edits made through this view model
        /// change that object directly.
        /// </summary>
        public VesselProfilerDetailViewModel(VesselProfilerDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public VesselProfilerDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates its own VesselProfilerDetail and passes true as the third base argument, unlike
        /// the entity-taking overload.
        /// </summary>
        public VesselProfilerDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselProfilerDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Sets up no entity or context itself and relies only on the base parameterless
        /// constructor.
        /// </summary>
        public VesselProfilerDetailViewModel()
        {
        }

        #endregion
    }
}
