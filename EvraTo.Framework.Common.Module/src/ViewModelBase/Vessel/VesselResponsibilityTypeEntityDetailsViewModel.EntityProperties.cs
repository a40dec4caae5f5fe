/*
 * Wraps a VesselResponsibilityTypeEntityDetails entity for binding and adds a selection flag kept
 * only on the view model. The entity-backed string properties share one pattern: a null-safe read,
 * a write-through that calls AddConditionalIsDirty on real changes, and then change notification.
 * IsSelected instead goes through Set, and when the value changes it calls the
 * RaiseSelectionChange callback if one is assigned. The constructors either wrap a supplied entity
 * or create an empty one.
 */
using System;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
    public partial class VesselResponsibilityTypeEntityDetailsViewModel : BaseEntityWrapper<VesselResponsibilityTypeEntityDetails>
    {

        #region Fields

        #endregion

        #region Properties
        /// <summary>
        /// Held in a field rather than on Entity, so this setter never calls AddConditionalIsDirty
        /// and selection is not written into the entity.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Set's result gates the callback, so assigning true to an already selected item
                // does not invoke RaiseSelectionChange.
                if (Set(() => this.IsSelected, ref _isSelected, value))
                {
                    // The callback is optional; with none assigned, the field is still updated
                    // through Set.
                    if (RaiseSelectionChange != null)
                    {
                        RaiseSelectionChange();
                    }
                }
            }
        }
        public string DepId
        {
            get { return Entity == null ? null : Entity.DepId; }
            set
            {
                if (Entity != null)
                {
                    // Equals compares by value and accepts nulls. Writing the current description
                    // or id again skips the dirty mark, but the notification below still fires.
                    if (!Equals(Entity.DepId, value))
                    {
                        Entity.DepId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DepId);
                }
            }
        }
        public string VrtDesc
        {
            get { return Entity == null ? null : Entity.VrtDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VrtDesc, value))
                    {
                        Entity.VrtDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VrtDesc);
                }
            }
        }
        public string VrtId
        {
            get { return Entity == null ? null : Entity.VrtId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VrtId, value))
                    {
                        Entity.VrtId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VrtId);
                }
            }
        }
        /// <summary>
        /// Treated like the other entity fields: assigning a different value marks the wrapper
        /// dirty.
        /// </summary>
        public string VrtUpdateBy
        {
            get { return Entity == null ? null : Entity.VrtUpdateBy; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VrtUpdateBy, value))
                    {
                        Entity.VrtUpdateBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VrtUpdateBy);
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Wraps an existing entity, with isStartMarkingDirty defaulting to true.
        /// </summary>
        public VesselResponsibilityTypeEntityDetailsViewModel(VesselResponsibilityTypeEntityDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
        /// <summary>
        /// Passes false as the third base argument, where the new-entity path passes true.
        /// </summary>
        public VesselResponsibilityTypeEntityDetailsViewModel(VesselResponsibilityTypeEntityDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        public VesselResponsibilityTypeEntityDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }
        /// <summary>
        /// Creates and wraps a new, empty VesselResponsibilityTypeEntityDetails.
        /// </summary>
        public VesselResponsibilityTypeEntityDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselResponsibilityTypeEntityDetails(), context, true, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Calls only base(); no entity or context is supplied here.
        /// </summary>
        public VesselResponsibilityTypeEntityDetailsViewModel()
            : base()
        {
        }
        #endregion
    }
}
