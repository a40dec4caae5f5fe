/*
 * Wraps one sub-module category record for data binding, reading each property from the wrapped
 * entity and writing through to it. A setter first passes the incoming value by ref to a partial
 * Changing hook. If the value then differs from the stored one, the setter stores it, marks the
 * record dirty and calls the matching Changed hook. PropertyChanged is raised on every set while
 * an entity exists. Two constructors wrap an existing entity, and the third builds a new entity
 * and runs OnCreated before OnInitialised.
 */
using System;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModel.Attachments
{
    public partial class SubModuleCategoryViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.Document.SubModuleCategory>
    {
        #region Constructors
        /// <summary>
        /// Wraps an existing entity, with isStartMarkingDirty defaulting to true.
        /// </summary>
        public SubModuleCategoryViewModel(EvraTo.Framework.Common.Model.Marine.Document.SubModuleCategory entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the base's third argument, whereas the constructor for a new entity
        /// passes true.
        /// </summary>
        public SubModuleCategoryViewModel(EvraTo.Framework.Common.Model.Marine.Document.SubModuleCategory entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Constructor to create ViewModel when data is retrieved from DB.
        /// Please use this constructor to create ViewModel when data is retrieved from DB.
        /// </summary>
        public SubModuleCategoryViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Framework.Common.Model.Marine.Document.SubModuleCategory(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs first, so OnInitialised sees the entity after any creation-time
            // set-up.
            OnCreated();
            OnInitialised();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the SsmId
        /// </summary>		
        public string SsmId
        {
            get
            {
                // With no entity the getter yields null. The other properties read the same way.
                return (this.Entity != null) ? this.Entity.SsmId : default(System.String);
            }

            set
            {
                if (this.Entity != null)
                {
                    // The hook receives value by ref, so an implementing part may rewrite it
                    // before the comparison and the store. For example, a hook trimming " A1 " to
                    // "A1" makes setting " A1 " over "A1" no change.
                    this.OnSsmIdChanging(ref value);
                    if (!object.Equals(this.Entity.SsmId, value))
                    {
                        this.Entity.SsmId = value;
                        this.AddConditionalIsDirty();
                        // Runs only when the stored value actually changed, after dirty marking,
                        // so the hook sees the new value.
                        this.OnSsmIdChanged();
                    }

                    // Raised on every set, even when the value is unchanged, as long as an entity
                    // exists.
                    RaisePropertyChanged(() => this.SsmId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the SubModuleName
        /// </summary>		
        public string SubModuleName
        {
            get
            {
                return (this.Entity != null) ? this.Entity.SubModuleName : default(System.String);
            }

            set
            {
                if (this.Entity != null)
                {
                    this.OnSubModuleNameChanging(ref value);
                    if (!object.Equals(this.Entity.SubModuleName, value))
                    {
                        this.Entity.SubModuleName = value;
                        this.AddConditionalIsDirty();
                        this.OnSubModuleNameChanged();
                    }

                    RaisePropertyChanged(() => this.SubModuleName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the DctId
        /// </summary>		
        public string DctId
        {
            get
            {
                return (this.Entity != null) ? this.Entity.DctId : default(System.String);
            }

            set
            {
                if (this.Entity != null)
                {
                    this.OnDctIdChanging(ref value);
                    if (!object.Equals(this.Entity.DctId, value))
                    {
                        this.Entity.DctId = value;
                        this.AddConditionalIsDirty();
                        this.OnDctIdChanged();
                    }

                    RaisePropertyChanged(() => this.DctId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Category
        /// </summary>		
        public string Category
        {
            get
            {
                return (this.Entity != null) ? this.Entity.Category : default(System.String);
            }

            set
            {
                if (this.Entity != null)
                {
                    // Comparison is ordinal and case-sensitive, so "Deck" to "deck" counts as a
                    // change.
                    this.OnCategoryChanging(ref value);
                    if (!object.Equals(this.Entity.Category, value))
                    {
                        this.Entity.Category = value;
                        this.AddConditionalIsDirty();
                        this.OnCategoryChanged();
                    }

                    RaisePropertyChanged(() => this.Category);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ModuleIdentifier
        /// </summary>		
        public string ModuleIdentifier
        {
            get
            {
                return (this.Entity != null) ? this.Entity.ModuleIdentifier : default(System.String);
            }

            set
            {
                if (this.Entity != null)
                {
                    this.OnModuleIdentifierChanging(ref value);
                    if (!object.Equals(this.Entity.ModuleIdentifier, value))
                    {
                        this.Entity.ModuleIdentifier = value;
                        this.AddConditionalIsDirty();
                        this.OnModuleIdentifierChanged();
                    }

                    RaisePropertyChanged(() => this.ModuleIdentifier);
                }
            }
        }

        /// <summary>
        /// Gets or sets the SearchTag
        /// </summary>		
        public string SearchTag
        {
            get
            {
                return (this.Entity != null) ? this.Entity.SearchTag : default(System.String);
            }

            set
            {
                if (this.Entity != null)
                {
                    this.OnSearchTagChanging(ref value);
                    if (!object.Equals(this.Entity.SearchTag, value))
                    {
                        this.Entity.SearchTag = value;
                        this.AddConditionalIsDirty();
                        this.OnSearchTagChanged();
                    }

                    RaisePropertyChanged(() => this.SearchTag);
                }
            }
        }
        #endregion
        /// <summary>
        /// Each property has a Changing and a Changed hook. C# drops a call to a partial method
        /// that has no implementing declaration, along with the evaluation of its arguments, so
        /// these hooks cost nothing unless implemented.
        /// </summary>
        partial void OnSsmIdChanging(ref string value);
        partial void OnSsmIdChanged();
        partial void OnSubModuleNameChanging(ref string value);
        partial void OnSubModuleNameChanged();
        partial void OnDctIdChanging(ref string value);
        partial void OnDctIdChanged();
        partial void OnCategoryChanging(ref string value);
        partial void OnCategoryChanged();
        partial void OnModuleIdentifierChanging(ref string value);
        partial void OnModuleIdentifierChanged();
        partial void OnSearchTagChanging(ref string value);
        partial void OnSearchTagChanged();
    }
}
