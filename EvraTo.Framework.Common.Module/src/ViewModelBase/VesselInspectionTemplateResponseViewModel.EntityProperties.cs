/*
 * Exposes the fields of a VesselInspectionTemplateResponse entity as bindable properties. Each
 * getter reads through the wrapped Entity and returns null or false when there is none. Each
 * setter writes to Entity, calls AddConditionalIsDirty only when the value actually differs, and
 * raises a change notification whenever an entity is present. The constructors pass an existing or
 * newly created entity, plus flags, to the BaseEntityWrapper base.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.InspectionComponent;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselInspectionTemplateResponseViewModel : BaseEntityWrapper<VesselInspectionTemplateResponse>
    {
        #region Section - Properties

        #region Section - VesselInspectionTemplateResponse

        /// <summary>
        /// Each string property follows one pattern: a null Entity yields null on read, and on
        /// write the value is dropped with no notification.
        /// </summary>
        public string IssId
        {
            get { return Entity?.IssId; }
            set
            {
                if (Entity != null)
                {
                    // The static object.Equals treats two nulls as equal, so writing null over
                    // null, or "A" over "A", leaves the dirty state untouched.
                    if (!Equals(Entity.IssId, value))
                    {
                        Entity.IssId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised outside the inequality check, so bindings are notified even when the
                    // assigned value matched the stored one.
                    RaisePropertyChanged(() => IssId);
                }
            }
        }

        public string VesselId
        {
            get { return Entity?.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    // Like the other setters, nothing is raised here if Entity is null, so a view
                    // bound before an entity exists sees no update.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string TplId
        {
            get { return Entity?.TplId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TplId, value))
                    {
                        Entity.TplId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TplId);
                }
            }
        }

        public string VrpId
        {
            get { return Entity?.VrpId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VrpId, value))
                    {
                        Entity.VrpId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VrpId);
                }
            }
        }

        public string InspectionType
        {
            get { return Entity?.InspectionType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InspectionType, value))
                    {
                        Entity.InspectionType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InspectionType);
                }
            }
        }

        public string TemplateName
        {
            get { return Entity?.TemplateName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TemplateName, value))
                    {
                        Entity.TemplateName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TemplateName);
                }
            }
        }

        /// <summary>
        /// Boolean properties return false when Entity is null, so a missing entity reads the same
        /// as a stored false.
        /// </summary>
        public bool IsActive
        {
            get { return Entity != null && Entity.IsActive; }
            set
            {
                if (Entity != null)
                {
                    // Equals boxes both bools and compares their values, so assigning true over
                    // true skips the dirty mark.
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        public bool IsDeleted
        {
            get { return Entity != null && Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    // Clearing or setting this flag marks the wrapper dirty like any other field
                    // change.
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        #endregion - VesselInspectionTemplateResponse

        #endregion - Properties

        #region Section - Constructors

        /// <summary>
        /// Wraps a supplied entity with isStartMarkingDirty defaulting to true; the base receives
        /// false as its third argument.
        /// </summary>
        public VesselInspectionTemplateResponseViewModel(VesselInspectionTemplateResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public VesselInspectionTemplateResponseViewModel(VesselInspectionTemplateResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains to the overload below with isStartMarkingDirty set to true.
        /// </summary>
        public VesselInspectionTemplateResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds a fresh VesselInspectionTemplateResponse to wrap and passes true as the third
        /// base argument, unlike the entity-taking constructors.
        /// </summary>
        public VesselInspectionTemplateResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselInspectionTemplateResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Sets no entity here, so until one is assigned elsewhere, getters return null or false
        /// and setters discard values.
        /// </summary>
        public VesselInspectionTemplateResponseViewModel()
        {
        }

        #endregion - Constructors
    }
}
