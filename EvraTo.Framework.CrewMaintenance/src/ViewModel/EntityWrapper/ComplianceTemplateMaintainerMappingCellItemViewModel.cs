/*
 * Presents a ComplianceTemplateMaintainerMappingCellItem entity as bindable properties whose
 * storage is the Entity held by BaseEntityWrapper. A setter does nothing without an entity. When
 * Object.Equals finds the incoming value different, the setter writes it and calls
 * AddConditionalIsDirty. It then raises PropertyChanged whether or not anything changed. Getters
 * return null for the identifier strings and false for the three flags when Entity is null. The
 * constructors either wrap an existing entity or build a new one, and pass isStartMarkingDirty,
 * true unless given, through to the base.
 */
namespace EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper
{
    using System;
    using System.Linq.Expressions;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.Docking;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Services;
    using Common.Model.CrewCompliance;
    using ComplianceTemplateMaintainerMappingCellItem = EvraTo.Framework.Common.Model.CrewCompliance.ComplianceTemplateMaintainerMappingCellItem;

	public class ComplianceTemplateMaintainerMappingCellItemViewModel : BaseEntityWrapper<ComplianceTemplateMaintainerMappingCellItem>
    {
        #region "Auto generated properties"

        public string TmiId
        {
            // Returns null rather than throwing when no entity is wrapped.
            get { return this.Entity == null ? null : this.Entity.TmiId; }
            set
            {
                if (this.Entity != null)
                {
                    // Only a real difference reaches the write: "A" over "A" skips both the store
                    // and AddConditionalIsDirty.
                    if (!Object.Equals(this.Entity.TmiId, value))
                    {
                        this.Entity.TmiId = value;
                        // The entity is updated first, so the dirty call runs with the new TmiId
                        // already stored.
                        this.AddConditionalIsDirty();
                    }
                    // Fires for unchanged values too, so listeners cannot take a notification as
                    // proof that the value changed.
                    base.RaisePropertyChanged(() => this.TmiId);
                }
            }
        }
        public string RankId
        {
            get { return this.Entity == null ? null : this.Entity.RankId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.RankId, value))
                    {
                        this.Entity.RankId = value;
                        this.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => this.RankId);
                }
            }
        }
        public string DocumentId
        {
            get { return this.Entity == null ? null : this.Entity.DocumentId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.DocumentId, value))
                    {
                        this.Entity.DocumentId = value;
                        this.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => this.DocumentId);
                }
            }
        }
        public bool TmiFlagSpecific
        {
            // Reads false with no entity, indistinguishable from an entity whose flag is false.
            get { return this.Entity == null ? false : this.Entity.TmiFlagSpecific; }
            set
            {
                if (this.Entity != null)
                {
                    // Boxed bools compare by value here, so only an actual flip of TmiFlagSpecific
                    // marks the wrapper dirty.
                    if (!Object.Equals(this.Entity.TmiFlagSpecific, value))
                    {
                        this.Entity.TmiFlagSpecific = value;
                        this.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => this.TmiFlagSpecific);
                }
            }
        }
        public string TmcId
        {
            get { return this.Entity == null ? null : this.Entity.TmcId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.TmcId, value))
                    {
                        this.Entity.TmcId = value;
                        this.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => this.TmcId);
                }
            }
        }
        public bool TmiAllRanks
        {
            // TmiAllRanks and TmiAnyRank are stored independently; nothing here stops both from
            // being true at once.
            get { return this.Entity == null ? false : this.Entity.TmiAllRanks; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.TmiAllRanks, value))
                    {
                        this.Entity.TmiAllRanks = value;
                        this.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => this.TmiAllRanks);
                }
            }
        }
        public bool TmiAnyRank
        {
            get { return this.Entity == null ? false : this.Entity.TmiAnyRank; }
            set
            {
                if (this.Entity != null)
                {
                    // Setting TmiAnyRank leaves TmiAllRanks as it is; each setter touches only its
                    // own field.
                    if (!Object.Equals(this.Entity.TmiAnyRank, value))
                    {
                        this.Entity.TmiAnyRank = value;
                        this.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => this.TmiAnyRank);
                }
            }
        }


        #endregion
        #region "Constructors"

        /// <summary>
        /// Chains to the three-argument overload with isStartMarkingDirty set to true.
        /// </summary>
        public ComplianceTemplateMaintainerMappingCellItemViewModel(ComplianceTemplateMaintainerMappingCellItem entity,
                                INavigationContext context)
            : this(entity, context, true)
        {
        }
        /// <summary>
        /// Wraps the caller's entity with false as the third base argument; the overloads that
        /// build their own entity pass true there.
        /// </summary>
        public ComplianceTemplateMaintainerMappingCellItemViewModel(ComplianceTemplateMaintainerMappingCellItem entity,
                                INavigationContext context,
                                bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains to the two-argument overload with isStartMarkingDirty set to true.
        /// </summary>
        public ComplianceTemplateMaintainerMappingCellItemViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds a fresh ComplianceTemplateMaintainerMappingCellItem so the wrapper is never
        /// handed a null entity on this path.
        /// </summary>
        public ComplianceTemplateMaintainerMappingCellItemViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ComplianceTemplateMaintainerMappingCellItem(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Leaves entity and context to the base's parameterless constructor; the accessors' null
        /// checks tolerate an Entity that stays null.
        /// </summary>
        public ComplianceTemplateMaintainerMappingCellItemViewModel()
        {
        }
        #endregion
    }
    //end of class
}
