/*
 * Wraps a DocManLinkedGuidanceDocDetailResponse entity for data binding. Three string fields read
 * from and write through to the entity, and a module-name list is held on the view model itself.
 * Each entity-backed setter first passes the value through a Changing hook. Only if the value
 * differs does it write the value, call AddConditionalIsDirty and run a Changed hook, and it then
 * raises the property notification. Constructors either wrap a supplied entity or create a new
 * one, and every constructor that takes a context ends with OnInitialised, which fills the module
 * list.
 */
using System.Linq;

namespace EvraTo.Framework.Common.Module.ViewModelBase.MarineMaintenance.DocumentMaintainer
{
    public partial class DocManLinkedGuidanceDocDetailResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Framework.Common.DataServiceContracts.Custom.MarineDocumentMaintainer.DocManLinkedGuidanceDocDetailResponse>
    {

        /// <summary>
        /// Reads return null while Entity is null. Writes made then are dropped entirely, with no
        /// hook, no dirty call and no notification.
        /// </summary>
        public string DctId
        {
            get
            {
                return this.Entity != null ? this.Entity.DctId : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    this.OnDctIdChanging(ref value);

                    // object.Equals tolerates null on either side and compares strings by content,
                    // so assigning "D1" over "D1" skips the write, the dirty call and
                    // OnDctIdChanged.
                    if (!object.Equals(this.Entity.DctId, value))
                    {
                        this.Entity.DctId = value;
                        this.AddConditionalIsDirty();

                        this.OnDctIdChanged();
                    }
                    // This is raised even when the value was unchanged, so listeners hear every
                    // assignment made while an entity is attached.
                    this.RaisePropertyChanged(() => this.DctId);
                }
            }
        }

        public string CategoryName
        {
            get
            {
                return this.Entity != null ? this.Entity.CategoryName : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    // The hook runs before the comparison, so a value it rewrites through ref is
                    // the one compared and stored.
                    this.OnCategoryNameChanging(ref value);

                    if (!object.Equals(this.Entity.CategoryName, value))
                    {
                        this.Entity.CategoryName = value;
                        this.AddConditionalIsDirty();

                        this.OnCategoryNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.CategoryName);
                }
            }
        }

        public string CategoryDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.CategoryDescription : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    this.OnCategoryDescriptionChanging(ref value);

                    if (!object.Equals(this.Entity.CategoryDescription, value))
                    {
                        this.Entity.CategoryDescription = value;
                        this.AddConditionalIsDirty();

                        this.OnCategoryDescriptionChanged();
                    }
                    this.RaisePropertyChanged(() => this.CategoryDescription);
                }
            }
        }

        /// <summary>
        /// The list is backed by a field on this view model rather than on Entity, so it stays
        /// usable when Entity is null. It is written through Set instead of the Changing/Changed
        /// hook sequence.
        /// </summary>
        public System.Collections.Generic.List<string> CategoryModuleList
        {
            get
            {
                return this._categoryModuleList;
            }

            set
            {
                this.Set(() => this.CategoryModuleList, ref this._categoryModuleList, value);
            }
        }

        /// <summary>
        /// This wraps an existing entity and passes false as the base's third argument, where the
        /// new-entity constructor passes true; OnCreated is not run on this path.
        /// </summary>
        public DocManLinkedGuidanceDocDetailResponseViewModel(EvraTo.Framework.Common.DataServiceContracts.Custom.MarineDocumentMaintainer.DocManLinkedGuidanceDocDetailResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, System.Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public DocManLinkedGuidanceDocDetailResponseViewModel(EvraTo.Framework.Common.DataServiceContracts.Custom.MarineDocumentMaintainer.DocManLinkedGuidanceDocDetailResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        public DocManLinkedGuidanceDocDetailResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, System.Boolean isStartMarkingDirty)
            : base(new EvraTo.Framework.Common.DataServiceContracts.Custom.MarineDocumentMaintainer.DocManLinkedGuidanceDocDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            this.OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// Chains through the entity-taking constructor with a fresh entity, so the base receives
        /// false as its third argument and OnCreated is skipped, unlike the constructor that takes
        /// a context and a flag.
        /// </summary>
        public DocManLinkedGuidanceDocDetailResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(new EvraTo.Framework.Common.DataServiceContracts.Custom.MarineDocumentMaintainer.DocManLinkedGuidanceDocDetailResponse(), context, true)
        {
        }

        /// <summary>
        /// Runs neither OnCreated nor OnInitialised, so SetCategoryModuleList is not called and the
        /// module list is not filled here.
        /// </summary>
        public DocManLinkedGuidanceDocDetailResponseViewModel()
            : base()
        {
        }

        private void OnCreated()
        {
        }

        /// <summary>
        /// Called last by each constructor that takes a context, after the base has attached the
        /// entity.
        /// </summary>
        private void OnInitialised()
        {
            this.SetCategoryModuleList();
        }

        /// <summary>
        /// These hooks are empty, so values pass through unchanged and nothing extra happens after
        /// a change.
        /// </summary>
        private void OnCategoryDescriptionChanging(ref string value)
        {
        }

        private void OnCategoryDescriptionChanged()
        {
        }

        private void OnCategoryNameChanging(ref string value)
        {
        }

        private void OnCategoryNameChanged()
        {
        }

        private void OnDctIdChanging(ref string value)
        {
        }

        private void OnDctIdChanged()
        {
        }
    }
}
