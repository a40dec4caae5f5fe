/*
 * Wraps one association-detail entity as a bindable row, exposing each entity field as a property
 * that reads through to Entity and writes back only when an entity is present. Each write passes
 * through a partial Changing hook that can alter the value. When the stored value actually
 * differs, the setter marks the wrapper dirty and calls a partial Changed hook. The constructor
 * always supplies a fresh entity and then runs two creation hooks, so the properties work as soon
 * as construction ends. Selection is kept in a local field beside the entity data.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.Maintainer.InspectionTypeMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.InspectionMaintainer
{
    public partial class MarineMaintainerAssociationDetailViewModel : BaseEntityWrapper<MarineMaintainerAssociationDetail>
    {
        /// <summary>
        /// UI-only selection state; it is not stored on the entity and does not mark the wrapper
        /// dirty.
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// Every entity-backed property follows one pattern: ignored when Entity is null, the
        /// partial Changing hook may rewrite the value, dirty tracking and the Changed hook run
        /// only on a real change, and PropertyChanged is raised on every set.
        /// </summary>
        public string MmaId
        {
            get
            {
                // Returns null instead of throwing when no entity is wrapped, so bindings see an
                // empty value.
                return Entity?.MmaId;
            }
            set
            {
                // With no entity the incoming value is discarded and no notification is raised, so
                // a binding keeps showing null.
                if (Entity != null)
                {
                    // The Changing hook runs before the comparison, so an adjusted value is what
                    // gets compared and stored.
                    OnMmaIdChanging(ref value);
                    if (!object.Equals(Entity.MmaId, value))
                    {
                        Entity.MmaId = value;
                        AddConditionalIsDirty();
                        // The Changed hook runs after the entity holds the new value and after
                        // dirty marking, so it can read the updated field.
                        OnMmaIdChanged();
                    }
                    // Raised even when the value is unchanged, so bindings refresh after a hook
                    // rewrite.
                    this.RaisePropertyChanged(() => MmaId);
                }
            }
        }

        public string SourceId
        {
            get
            {
                return Entity?.SourceId;
            }
            set
            {
                // SourceId and SourceTableName are set independently; nothing in this wrapper
                // keeps them consistent with each other.
                if (Entity != null)
                {
                    OnSourceIdChanging(ref value);
                    // For strings object.Equals compares by value. Setting "A" over "A", or null
                    // over null, changes nothing, while "" over null counts as a change and marks
                    // the row dirty.
                    if (!object.Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        AddConditionalIsDirty();
                        OnSourceIdChanged();
                    }
                    this.RaisePropertyChanged(() => SourceId);
                }
            }
        }

        public string RelatedId
        {
            get
            {
                return Entity?.RelatedId;
            }
            set
            {
                if (Entity != null)
                {
                    OnRelatedIdChanging(ref value);
                    if (!object.Equals(Entity.RelatedId, value))
                    {
                        Entity.RelatedId = value;
                        AddConditionalIsDirty();
                        OnRelatedIdChanged();
                    }
                    this.RaisePropertyChanged(() => RelatedId);
                }
            }
        }

        public string AssociationTypeId
        {
            get
            {
                return Entity?.AssociationTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    OnAssociationTypeIdChanging(ref value);
                    // Nothing here trims or validates the id. Any normalisation has to happen in
                    // the partial Changing hook, since that is the only step before the
                    // comparison.
                    if (!object.Equals(Entity.AssociationTypeId, value))
                    {
                        Entity.AssociationTypeId = value;
                        AddConditionalIsDirty();
                        OnAssociationTypeIdChanged();
                    }
                    this.RaisePropertyChanged(() => AssociationTypeId);
                }
            }
        }

        public bool IsDeleted
        {
            get
            {
                // With no entity the row reads as not deleted.
                return Entity?.IsDeleted ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    // object.Equals boxes both bools, so this is a value comparison.
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        // Setting this to true only flags the entity; the setter does not remove
                        // the wrapper from any list that holds it.
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    this.RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public string SourceTableName
        {
            get
            {
                return Entity?.SourceTableName;
            }
            set
            {
                if (Entity != null)
                {
                    OnSourceTableNameChanging(ref value);
                    if (!object.Equals(Entity.SourceTableName, value))
                    {
                        Entity.SourceTableName = value;
                        AddConditionalIsDirty();
                        OnSourceTableNameChanged();
                    }
                    this.RaisePropertyChanged(() => SourceTableName);
                }
            }
        }

        public string RelatedToTableName
        {
            // Reads through to the entity like the other names, so a null Entity shows as null
            // rather than an empty string.
            get
            {
                return Entity?.RelatedToTableName;
            }
            set
            {
                if (Entity != null)
                {
                    OnRelatedToTableNameChanging(ref value);
                    if (!object.Equals(Entity.RelatedToTableName, value))
                    {
                        Entity.RelatedToTableName = value;
                        AddConditionalIsDirty();
                        OnRelatedToTableNameChanged();
                    }
                    this.RaisePropertyChanged(() => RelatedToTableName);
                }
            }
        }

        public string RoleName
        {
            get
            {
                return Entity?.RoleName;
            }
            set
            {
                if (Entity != null)
                {
                    OnRoleNameChanging(ref value);
                    if (!object.Equals(Entity.RoleName, value))
                    {
                        Entity.RoleName = value;
                        AddConditionalIsDirty();
                        OnRoleNameChanged();
                    }
                    this.RaisePropertyChanged(() => RoleName);
                }
            }
        }

        public string RankName
        {
            get
            {
                return Entity?.RankName;
            }
            set
            {
                if (Entity != null)
                {
                    OnRankNameChanging(ref value);
                    if (!object.Equals(Entity.RankName, value))
                    {
                        Entity.RankName = value;
                        AddConditionalIsDirty();
                        OnRankNameChanged();
                    }
                    this.RaisePropertyChanged(() => RankName);
                }
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // MvvmLight's Set compares first and raises PropertyChanged only on a change,
                // unlike the entity-backed setters, which raise on every assignment.
                Set(() => IsSelected, ref _isSelected, value);
            }
        }

        /// <summary>
        /// Always wraps a new empty entity; isStartMarkingDirty decides whether edits right after
        /// creation count as changes.
        /// </summary>
        public MarineMaintainerAssociationDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new MarineMaintainerAssociationDetail(), context, true, isStartMarkingDirty, true)
        {
            // The partial creation hooks run in this order after the base wrapper is set up, so
            // they can already use Entity.
            this.OnCreated();
            this.OnInitialised();
        }
        /// <summary>
        /// Where a partial method has no implementing declaration, calls to it are removed, so each
        /// setter then just compares, stores, marks dirty and notifies.
        /// </summary>
        partial void OnMmaIdChanging(ref string value);
        partial void OnMmaIdChanged();
        partial void OnSourceIdChanging(ref string value);
        partial void OnSourceIdChanged();
        partial void OnRelatedIdChanging(ref string value);
        partial void OnRelatedIdChanged();
        partial void OnAssociationTypeIdChanging(ref string value);
        partial void OnAssociationTypeIdChanged();
        /// <summary>
        /// The IsDeleted hook takes the bool by ref, so it could cancel a deletion by resetting the
        /// value to the current state. For example, if the hook turns true back into false while
        /// Entity.IsDeleted is false, Equals holds, nothing is marked dirty, and PropertyChanged is
        /// still raised.
        /// </summary>
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
        partial void OnSourceTableNameChanging(ref string value);
        partial void OnSourceTableNameChanged();
        partial void OnRelatedToTableNameChanging(ref string value);
        partial void OnRelatedToTableNameChanged();
        partial void OnRoleNameChanging(ref string value);
        partial void OnRoleNameChanged();
        partial void OnRankNameChanging(ref string value);
        partial void OnRankNameChanged();
    }
}
