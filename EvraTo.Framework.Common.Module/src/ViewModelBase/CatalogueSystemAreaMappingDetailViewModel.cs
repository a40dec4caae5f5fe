/*
 * Wraps a catalogue system-area mapping entity as one node of a tree. The entity fields, including
 * ParentId and CountOfChildren, are forwarded with the usual rule: write only on a real change and
 * mark the wrapper dirty when that happens. Items holds child nodes of the same type, so a
 * hierarchy is built by nesting these wrappers. Owners can attach the OnIsSelectionChanged and
 * OnExpandSytemArea delegates. Cleanup clears both delegates and tears down the child collection
 * before the base cleanup.
 */
using System;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CatalogueSystemAreaMappingDetailViewModel : BaseEntityWrapper<CatalogueSystemAreaMappingDetail>
    {
        /// <summary>
        /// With no Entity the getter returns null and the setter does nothing, not even notify. An
        /// equal value still raises PropertyChanged without marking the wrapper dirty.
        /// </summary>
        public string CsaId
        {
            get { return this.Entity != null ? this.Entity.CsaId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CsaId, value))
                    {
                        this.Entity.CsaId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CsaId);
                }
            }
        }
        public string ParentId
        {
            get { return this.Entity != null ? this.Entity.ParentId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ParentId, value))
                    {
                        this.Entity.ParentId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ParentId);
                }
            }
        }
        /// <summary>
        /// Reads 0 when there is no Entity, which looks the same as an entity that reports zero
        /// children.
        /// </summary>
        public int CountOfChildren
        {
            get { return this.Entity != null ? this.Entity.CountOfChildren : default(int); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CountOfChildren, value))
                    {
                        this.Entity.CountOfChildren = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CountOfChildren);
                }
            }
        }
        public string SystemAreaId
        {
            get { return this.Entity != null ? this.Entity.SystemAreaId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SystemAreaId, value))
                    {
                        this.Entity.SystemAreaId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SystemAreaId);
                }
            }
        }
        public string SystemAreaName
        {
            get { return this.Entity != null ? this.Entity.SystemAreaName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SystemAreaName, value))
                    {
                        this.Entity.SystemAreaName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SystemAreaName);
                }
            }
        }
        public string PgrId
        {
            get { return this.Entity != null ? this.Entity.PgrId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PgrId, value))
                    {
                        this.Entity.PgrId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PgrId);
                }
            }
        }


        /// <summary>
        /// Public delegate fields, so assigning either one replaces whatever an earlier owner
        /// attached rather than adding to it.
        /// </summary>
        public Action<CatalogueSystemAreaMappingDetailViewModel> OnIsSelectionChanged;
        public Action<CatalogueSystemAreaMappingDetailViewModel> OnExpandSytemArea;

        /// <summary>
        /// Children of this node; null until something assigns a collection, and set back to null
        /// by Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<CatalogueSystemAreaMappingDetailViewModel> _items;
        private bool _isExpanded;
        private bool _isSelected;
        private bool _isChildDataLoaded = false;

        public override void Cleanup()
        {
            if (OnIsSelectionChanged != null)
            {
                this.OnIsSelectionChanged = null;
            }
            if (OnExpandSytemArea != null)
            {
                this.OnExpandSytemArea = null;
            }
            // CleanupItems is called while the collection still holds its children, and Clear then
            // empties it. Assigning null goes through the Items setter, so bound views are told
            // the children are gone.
            if (this.Items != null)
            {
                this.Items.CleanupItems();
                this.Items.Clear();
                this.Items = null;
            }
            base.Cleanup();
        }

        public SpecialisedObservableCollection<CatalogueSystemAreaMappingDetailViewModel> Items
        {
            get { return _items; }
            set
            {
                // Replaces the whole collection reference and announces it through
                // PropertyChanged, so bindings switch to the new collection.
                _items = value;
                RaisePropertyChanged(() => Items);
            }
        }
    }
}
