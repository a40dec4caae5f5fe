/*
 * Wraps a SEEMP vessel category entity for a view, exposing its name, deleted flag and three
 * identifier strings as bindable properties plus a checked flag held only in this object. Wrapped
 * setters write straight to the entity. They call AddConditionalIsDirty only when the value
 * differs, and raise a change notification whenever an entity is present. IsChecked goes through
 * the base Set helper instead, so it notifies only on a real change. The constructors either wrap
 * a given entity or create a new one, and forward a dirty-tracking flag to the base.
 */
using System.Linq.Expressions;
using Unity;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class SeempVesselCategoryViewModel : BaseEntityWrapper<SeempVesselCategory>
    {
        #region properties

        #region calculated properties
        private bool _isChecked;
        public bool IsChecked
        {
            get { return this._isChecked; }
            set
            {
                // Set's result gates both calls below, so assigning the current value neither
                // marks dirty nor notifies.
                if (this.Set(() => this.IsChecked, ref _isChecked, value))
                {
                    AddConditionalIsDirty();
                    RaisePropertyChanged(() => IsChecked);
                }
            }
        }
        #endregion

        #region wrapped properties
        public string CategoryName
        {
            // With no entity wrapped, reads return null instead of throwing, and the same pattern
            // holds for the other wrapped getters.
            get { return this.Entity != null ? this.Entity.CategoryName : null; }
            set
            {
                // Without an entity, the assignment is dropped and no notification is raised.
                if (this.Entity != null)
                {
                    // The static Equals tolerates null on either side, so null replaced by null
                    // counts as unchanged and skips the dirty marking.
                    if (!Equals(this.Entity.CategoryName, value))
                    {
                        this.Entity.CategoryName = value;
                        AddConditionalIsDirty();
                    }
                    // Unlike IsChecked, this notifies even when the value was unchanged, as long
                    // as an entity exists.
                    RaisePropertyChanged(() => CategoryName);
                }
            }
        }
        public bool IsDeleted
        {
            // A missing entity reads as not deleted.
            get { return this.Entity != null ? this.Entity.IsDeleted : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        public string ScaId
        {
            get { return this.Entity != null ? this.Entity.ScaId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ScaId, value))
                    {
                        this.Entity.ScaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ScaId);
                }
            }
        }
        public string SevId
        {
            get { return this.Entity != null ? this.Entity.SevId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.SevId, value))
                    {
                        this.Entity.SevId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SevId);
                }
            }
        }
        public string VesId
        {
            get { return this.Entity != null ? this.Entity.VesId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VesId, value))
                    {
                        this.Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        #endregion
        #endregion

        #region constructors
        /// <summary>
        /// Chains with isStartMarkingDirty set to true.
        /// </summary>
        public SeempVesselCategoryViewModel(SeempVesselCategory entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity, passing false as the third base argument where the new-entity
        /// constructor passes true.
        /// </summary>
        public SeempVesselCategoryViewModel(SeempVesselCategory entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public SeempVesselCategoryViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds a fresh empty entity to wrap.
        /// </summary>
        public SeempVesselCategoryViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SeempVesselCategory(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Runs the base parameterless constructor; until an entity is set, wrapped getters return
        /// null or false and setters do nothing.
        /// </summary>
        public SeempVesselCategoryViewModel()
        {
        }

        #endregion
    }
}
