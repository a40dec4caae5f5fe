/*
 * Wraps a catalogue system-area entity for binding and forwards its identifiers and
 * vessel-component fields. It returns null or false when no Entity is attached and marks the
 * wrapper dirty only when a setter stores a different value.
 */
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CatalogueSystemareaDetailViewModel : BaseEntityWrapper<CatalogueSystemareaDetail>
    {

        /// <summary>
        /// A setter call on a wrapper without an Entity is dropped silently and raises no
        /// notification. With an Entity, PropertyChanged is raised even when the value was already
        /// equal.
        /// </summary>
        public string CatId
        {
            get { return this.Entity != null ? this.Entity.CatId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CatId, value))
                    {
                        this.Entity.CatId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CatId);
                }
            }
        }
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
        /// Reads false when there is no Entity, so a missing entity looks the same as a component
        /// that is not deleted.
        /// </summary>
        public bool VesselComponentPvcDeleted
        {
            get { return this.Entity != null ? this.Entity.VesselComponentPvcDeleted : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselComponentPvcDeleted, value))
                    {
                        this.Entity.VesselComponentPvcDeleted = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselComponentPvcDeleted);
                }
            }
        }
        /// <summary>
        /// Strings compare ordinally here, so null and an empty string are different values and
        /// switching between them dirties the wrapper.
        /// </summary>
        public string VesselComponentPvcName
        {
            get { return this.Entity != null ? this.Entity.VesselComponentPvcName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselComponentPvcName, value))
                    {
                        this.Entity.VesselComponentPvcName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselComponentPvcName);
                }
            }
        }
    }
}
