/*
 * Wraps a procurement category detail entity for binding and saving, exposing its id, parent id,
 * level, name and status through compare, mark-dirty and notify setters. ExecuteSave sends the
 * entity to the purchasing data service and writes the returned id back into CatId on the wrapped
 * entity. When called, GetSuccessSaveMessage broadcasts the entity, closes the navigation context
 * and supplies the message text. IsExpanded and Categories are view-only state kept outside the
 * entity, holding child view models for a tree. Cleanup empties that list before base cleanup
 * runs.
 */
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PtomcategoryDetailMainViewModel : BaseEntityWrapper<PtomcategoryDetailMain>, IDragData
    {
        /// <summary>
        /// Does no setup of its own and relies on the base defaults.
        /// </summary>
        public PtomcategoryDetailMainViewModel()
        {
        }

        /// <summary>
        /// Forwards the entity, the context and the caller's isStartMarkingDirty to the base,
        /// together with two fixed flags.
        /// </summary>
        public PtomcategoryDetailMainViewModel(PtomcategoryDetailMain entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Shorter overload that chains to the three-argument constructor with isStartMarkingDirty
        /// set to true.
        /// </summary>
        public PtomcategoryDetailMainViewModel(PtomcategoryDetailMain entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        private List<PtomcategoryDetailMainViewModel> _categories;
        private bool _isExpanded = false;

        public string CatId
        {
            get
            {
                return this.Entity != null ? this.Entity.CatId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CatId, value))
                    {
                        this.Entity.CatId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CatId);
                }
            }
        }
        public string CatParentId
        {
            get
            {
                return this.Entity != null ? this.Entity.CatParentId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CatParentId, value))
                    {
                        this.Entity.CatParentId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CatParentId);
                }
            }
        }
        /// <summary>
        /// Reads 0 when no entity is wrapped. Any int is stored as given, with no range check.
        /// </summary>
        public int Level
        {
            get
            {
                return this.Entity != null ? this.Entity.Level : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Level, value))
                    {
                        this.Entity.Level = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Level);
                }
            }
        }
        public string Name
        {
            get
            {
                return this.Entity != null ? this.Entity.Name : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Name, value))
                    {
                        this.Entity.Name = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Name);
                }
            }
        }
        public bool Status
        {
            get
            {
                return this.Entity != null ? this.Entity.Status : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Status, value))
                    {
                        this.Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Status);
                }
            }
        }

        protected override async Task<UpdateResponse<PtomcategoryDetailMain>> ExecuteSave(PtomcategoryDetailMain entity, CancellationToken token)
        {
            // A null entity skips the service call and falls through to the null result.
            if (entity != null)
            {
                // The service returns a string, and a non-blank reply is taken as the saved
                // category's id.
                var response = await VMService.DataService.PurchasingDataserviceAPI.SaveCategoryDetail(entity, token);
                if (!string.IsNullOrWhiteSpace(response) && this.Entity != null)
                {
                    // The id is written onto the wrapped Entity, not onto the entity argument, and
                    // the response carries that wrapped instance. For example, a reply of "42"
                    // ends up in both Entity.CatId and Result.
                    this.Entity.CatId = response;
                    return new UpdateResponse<PtomcategoryDetailMain>()
                    {
                        Result = this.Entity
                    };
                }
            }
            // Null covers three cases: no entity passed, a blank service reply, or no wrapped
            // entity.
            return null;
        }

        protected override string GetSuccessSaveMessage(PtomcategoryDetailMain entity)
        {
            // Sent through the MvvmLight default messenger to any recipient registered for
            // PtomcategoryDetailMain, before the context is closed.
            Messenger.Default.Send<PtomcategoryDetailMain>(entity);
            NavigationContext.Close();
            return "Category saved successfully.";
        }

        public override void Cleanup()
        {
            // Clear empties the list object itself, so any other holder of the same list also sees
            // it emptied. Setting Categories to null afterwards raises a Categories change.
            if (Categories != null)
            {
                Categories.Clear();
                Categories = null;
            }
            // Base cleanup runs last, after the child list is released.
            base.Cleanup();
        }


        public bool IsExpanded
        {
            get { return _isExpanded; }
            // Set raises the notification only when the value actually changes.
            set { Set(() => IsExpanded, ref _isExpanded, value); }
        }

        /// <summary>
        /// Child category view models for tree display. The list is a plain List, so adding or
        /// removing items does not notify bindings; only replacing the whole list does.
        /// </summary>
        public List<PtomcategoryDetailMainViewModel> Categories
        {
            get { return _categories; }
            set
            {
                // There is no equality check, so assigning the same list again still raises a
                // notification.
                _categories = value;
                RaisePropertyChanged(() => Categories);
            }
        }
    }
}
