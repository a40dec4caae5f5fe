/*
 * Wraps a CertificateAssociationTypeEntity, exposing its deleted flag and row guid through
 * write-through setters. Each setter marks the wrapper dirty through AddIsDirty only when the
 * value changes, and raises a change notification whenever an entity is present.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Certificate association type entity view model
    /// </summary>
    public partial class CertificateAssociationTypeEntityViewModel : BaseEntityWrapper<CertificateAssociationTypeEntity>
    {
        #region Public Properties
        
        /// <summary>
        /// Gets or sets the cat deleted.
        /// </summary>
        /// <value>
        /// The cat deleted.
        /// </value>
        public bool? CatDeleted
        {
            get { return Entity == null ? default(bool?) : Entity.CatDeleted; }
            set
            {
                if (Entity != null)
                {
                    // Comparing with object.Equals lets null-to-null and same-value writes pass
                    // without marking the wrapper dirty.
                    if (!object.Equals(Entity.CatDeleted, value))
                    {
                        Entity.CatDeleted = value;
                        AddIsDirty();
                    }

                    RaisePropertyChanged(() => this.CatDeleted);
                }
            }
        }
        /// <summary>
        /// Gets or sets the rowguid.
        /// </summary>
        /// <value>
        /// The rowguid.
        /// </value>
        public Guid Rowguid
        {
            // Reads as Guid.Empty when no entity is attached, and setting Rowguid then has no
            // effect.
            get { return Entity == null ? default(Guid) : Entity.Rowguid; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Rowguid, value))
                    {
                        Entity.Rowguid = value;
                        AddIsDirty();
                    }

                    RaisePropertyChanged(() => this.Rowguid);
                }
            }
        }
        #endregion
    }
}
