/*
 * Exposes the EntityName and CoyId of a wrapped EntCatalogueMapSearchResponse for binding, using
 * the same read-through getters and compare-then-write setters as the other catalogue view models.
 * The type is also declared as IDragData. No constructor is declared, so instances use C#'s
 * default parameterless one, which calls the base class's parameterless constructor.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EntityCatalogue;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    ///<summary>Represents view model for the <see cref="EntCatalogueMapSearchResponse"/> objects.</summary>
    public class EntCatalogueMapSearchResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.EntityCatalogue.EntCatalogueMapSearchResponse>, IDragData
    {
        /// <summary>Gets or sets EntityName for the current instance.</summary>
        public System.String EntityName
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.EntityName : default(System.String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EntityName, value))
                    {
                        this.Entity.EntityName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EntityName);
                }
            }
        }
        /// <summary>Gets or sets CoyId for the current instance.</summary>
        public System.String CoyId
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.CoyId : default(System.String); }
            set
            {
                if (this.Entity != null)
                {
                    // As in the other setters, a null Entity makes the write a no-op. The
                    // notification below fires whenever an entity exists, even if CoyId already
                    // held this value.
                    if (!object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyId);
                }
            }
        }
    }
}
