/*
 * Wraps one sea waste discharge type response entity for data binding, exposing each entity field
 * as a property whose getter returns the type's default while no entity is set. Each setter writes
 * through only when an entity exists and marks dirty only when Object.Equals finds a different
 * value. It raises the change notice after every write attempt on an existing entity, even when
 * the value is unchanged. Apart from the entity, the view model holds a RuleList of string pairs
 * that Cleanup clears and releases before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.EnvironmentalManagement.Map;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SeaWasteDischargeTypeResponseViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.EnvironmentalManagement.Map.SeaWasteDischargeTypeResponse>
    {
        /// <summary>
        /// Forwards the entity, the context and the caller's isStartMarkingDirty choice to the base
        /// wrapper, together with two fixed flags, false and true, whose meaning lies in
        /// BaseEntityWrapper.
        /// </summary>
        public SeaWasteDischargeTypeResponseViewModel(EvraTo.Contracts.Custom.EnvironmentalManagement.Map.SeaWasteDischargeTypeResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Shorter overload that always passes true for isStartMarkingDirty, so a caller who wants
        /// it false must use the three-argument constructor.
        /// </summary>
        public SeaWasteDischargeTypeResponseViewModel(EvraTo.Contracts.Custom.EnvironmentalManagement.Map.SeaWasteDischargeTypeResponse entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Backing field for the rule list. Cleanup empties and releases the list through its
        /// property.
        /// </summary>
        private ObservableCollection<Tuple<string, string>> _ruleList;

        #region Custom Properties
     
        #region SeaWasteDischargeTypeId

        /// <summary>
        /// Screen model for one discharge rule. It joins a discharge type, its group, a sea rule
        /// region and an optional distance-from-shore band into one bindable row. Setters change
        /// the wrapped entity only while one is set, mark it dirty only on a real change, and
        /// always raise the change notice.
        /// </summary>
        public string SeaWasteDischargeTypeId
        {
            // Reads null rather than throwing while no entity is set, so bindings can evaluate
            // before an entity is assigned.
            get { return Entity == null ? default(string) : Entity.SeaWasteDischargeTypeId; }
            set
            {
                // With no entity the assigned value is dropped and no change notice is raised, so
                // the bound control keeps showing null.
                if (Entity != null)
                {
                    // Equal strings, including null against null, skip both the write and the
                    // dirty mark; a change in letter case still counts as a change.
                    if (!Object.Equals(Entity.SeaWasteDischargeTypeId, value))
                    {
                        Entity.SeaWasteDischargeTypeId = value;
                        // Called only after a real value change, so repeated sets of the same text
                        // leave the dirty state as it was.
                        this.AddConditionalIsDirty();
                    }
                    // Raised on every set while an entity exists, including sets that changed
                    // nothing, so listeners refresh even on an identical value.
                    RaisePropertyChanged(() => this.SeaWasteDischargeTypeId);
                }
            }
        }
        #endregion

        #region Title

        public string Title
        {
            get { return Entity == null ? default(string) : Entity.Title; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Title, value))
                    {
                        Entity.Title = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Title);
                }
            }
        }
        #endregion

        #region Description

        public string Description
        {
            get { return Entity == null ? default(string) : Entity.Description; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Description);
                }
            }
        }
        #endregion

        #region IsDeleted

        public bool IsDeleted
        {
            // Reads false while no entity is set, which a caller cannot tell apart from a record
            // that is not deleted.
            get { return Entity == null ? default(bool) : Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals boxes both bools and compares their values, so setting false
                    // on a record that is already false changes nothing and marks nothing dirty.
                    if (!Object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }
        #endregion

        #region DischargeTypeGroupId

        public string DischargeTypeGroupId
        {
            get { return Entity == null ? default(string) : Entity.DischargeTypeGroupId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DischargeTypeGroupId, value))
                    {
                        // The group id is independent of GroupName, GroupDescription and
                        // GroupIconFigureSource; changing it leaves those three fields holding
                        // their old values.
                        Entity.DischargeTypeGroupId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DischargeTypeGroupId);
                }
            }
        }
        #endregion

        #region GroupName

        public string GroupName
        {
            get { return Entity == null ? default(string) : Entity.GroupName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GroupName, value))
                    {
                        Entity.GroupName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.GroupName);
                }
            }
        }
        #endregion

        #region GroupDescription

        public string GroupDescription
        {
            get { return Entity == null ? default(string) : Entity.GroupDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GroupDescription, value))
                    {
                        Entity.GroupDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.GroupDescription);
                }
            }
        }
        #endregion

        #region GroupIconFigureSource

        public string GroupIconFigureSource
        {
            get { return Entity == null ? default(string) : Entity.GroupIconFigureSource; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GroupIconFigureSource, value))
                    {
                        // Stored as plain text with no check of its form, so any string is kept
                        // exactly as given.
                        Entity.GroupIconFigureSource = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.GroupIconFigureSource);
                }
            }
        }
        #endregion

        #region IsDistanceFromShoreItem

        /// <summary>
        /// Entity flag marking rules that apply within a distance-from-shore band, the band being
        /// DischargeDistanceFrom to DischargeDistanceTo.
        /// </summary>
        public bool IsDistanceFromShoreItem
        {
            get { return Entity == null ? default(bool) : Entity.IsDistanceFromShoreItem; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsDistanceFromShoreItem, value))
                    {
                        // Turning the flag on or off leaves DischargeDistanceFrom and
                        // DischargeDistanceTo untouched, so old band values stay on the entity
                        // when the flag is cleared.
                        Entity.IsDistanceFromShoreItem = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsDistanceFromShoreItem);
                }
            }
        }
        #endregion

        #region DischargeDistanceFrom

        /// <summary>
        /// Nullable lower bound of the band. Returns null both when the entity has no value and
        /// when no entity is set.
        /// </summary>
        public decimal? DischargeDistanceFrom
        {
            get { return Entity == null ? default(decimal?) : Entity.DischargeDistanceFrom; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals handles the nullable values, so null against null counts as no
                    // change, and null against a number counts as a change.
                    if (!Object.Equals(Entity.DischargeDistanceFrom, value))
                    {
                        // Example: changing the value from null to 3 writes 3 and marks the entity
                        // dirty, while setting 3 again only raises the change notice.
                        Entity.DischargeDistanceFrom = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DischargeDistanceFrom);
                }
            }
        }
        #endregion

        #region DischargeDistanceTo

        /// <summary>
        /// Nullable upper bound of the band. Nothing here checks that it is at least
        /// DischargeDistanceFrom.
        /// </summary>
        public decimal? DischargeDistanceTo
        {
            get { return Entity == null ? default(decimal?) : Entity.DischargeDistanceTo; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DischargeDistanceTo, value))
                    {
                        // The bounds can be set in either order; setting 12 here while the lower
                        // bound is still null is accepted as it stands.
                        Entity.DischargeDistanceTo = value;
                        this.AddConditionalIsDirty();
                    }
                    // Only this property's notice is raised, so bindings on DischargeDistanceFrom
                    // or the formatted text are not told to refresh.
                    RaisePropertyChanged(() => this.DischargeDistanceTo);
                }
            }
        }
        #endregion

        #region SeaRuleRegionId

        public string SeaRuleRegionId
        {
            // The region id is independent of its description, short code and color; setting a new
            // id leaves those three fields describing the old region.
            get { return Entity == null ? default(string) : Entity.SeaRuleRegionId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SeaRuleRegionId, value))
                    {
                        Entity.SeaRuleRegionId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SeaRuleRegionId);
                }
            }
        }
        #endregion

        #region SeaRuleRegionDescription

        public string SeaRuleRegionDescription
        {
            get { return Entity == null ? default(string) : Entity.SeaRuleRegionDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SeaRuleRegionDescription, value))
                    {
                        Entity.SeaRuleRegionDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SeaRuleRegionDescription);
                }
            }
        }
        #endregion

        #region SeaRuleRegionShortCode

        public string SeaRuleRegionShortCode
        {
            get { return Entity == null ? default(string) : Entity.SeaRuleRegionShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SeaRuleRegionShortCode, value))
                    {
                        Entity.SeaRuleRegionShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SeaRuleRegionShortCode);
                }
            }
        }
        #endregion

        #region SeaRuleRegionColor

        public string SeaRuleRegionColor
        {
            // Kept as a string with no parsing or validation here, so any text is stored and
            // returned unchanged.
            get { return Entity == null ? default(string) : Entity.SeaRuleRegionColor; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SeaRuleRegionColor, value))
                    {
                        Entity.SeaRuleRegionColor = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SeaRuleRegionColor);
                }
            }
        }
        #endregion

        #region DischargeDistanceToFormatted

        /// <summary>
        /// Display text for the upper bound. It is stored on the entity apart from
        /// DischargeDistanceTo, so changing DischargeDistanceTo leaves this text as it was.
        /// </summary>
        public string DischargeDistanceToFormatted
        {
            get { return Entity == null ? default(string) : Entity.DischargeDistanceToFormatted; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DischargeDistanceToFormatted, value))
                    {
                        // Setting the text directly is the only way it changes in this class; it
                        // can end up disagreeing with DischargeDistanceTo.
                        Entity.DischargeDistanceToFormatted = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DischargeDistanceToFormatted);
                }
            }
        }
        #endregion

        /// <summary>
        /// Empties the rule list before dropping it, so controls still bound to that collection see
        /// it cleared rather than keeping stale rows, then runs the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // The null check lets Cleanup run more than once, or run before any list was assigned.
            if (RuleList != null)
            {
                // Clearing goes through the ObservableCollection, so bound controls receive a
                // reset notice for the collection itself before the reference is dropped.
                RuleList.Clear();
                // Assigning through the property rather than the field makes the RuleList change
                // notice fire, so bindings let go of the old collection.
                RuleList = null;
            }

            // Base cleanup runs last, after the list is released.
            base.Cleanup();
        }

        #endregion Custom Properties

        /// <summary>
        /// Lives only on the view model and never on the entity, so replacing or filling it neither
        /// touches the entity nor marks it dirty.
        /// </summary>
        public ObservableCollection<Tuple<string, string>> RuleList
        {
            get { return _ruleList; }
            // There is no equality check, so assigning the same collection again still raises the
            // change notice.
            set
            {
                // The collection is stored by reference; later edits made by the caller to that
                // collection show up here too.
                _ruleList = value;
                // The notice fires for every assignment, including null, which Cleanup relies on
                // to detach bindings.
                RaisePropertyChanged(() => RuleList);
            }
        }
    }
}
