using System;
using System.Linq;
using EvraTo.DataServices.Shared;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// CertificateAssociationTypeEntity ViewModel Wrapper.
    /// </summary>
    public partial class CertificateAssociationTypeEntityViewModel : BaseEntityWrapper<CertificateAssociationTypeEntity>
    {

        #region Fields
        #endregion
        #region Properties       

        /// <summary>
        /// Gets or sets the CatId for the current entity.
        ///</summary>
        public System.String CatId
        {
            get { return (Entity != null) ? Entity.CatId : null; }
            set
            {
                if (Entity != null)
                {
                    // This wrapper has no Changing or Changed hooks and no validations, so each
                    // value is stored exactly as given.
                    if (!object.Equals(Entity.CatId, value))
                    {
                        Entity.CatId = value;
                        AddIsDirty();
                    }
                    RaisePropertyChanged(() => CatId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CatTypeName for the current entity.
        ///</summary>
        public System.String CatTypeName
        {
            get { return (Entity != null) ? Entity.CatTypeName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CatTypeName, value))
                    {
                        Entity.CatTypeName = value;
                        AddIsDirty();
                    }
                    RaisePropertyChanged(() => CatTypeName);
                }
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CertificateAssociationTypeEntityViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The navigation context.</param>
        public CertificateAssociationTypeEntityViewModel(CertificateAssociationTypeEntity entity, INavigationContext context)
            : base(entity, context, false, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CertificateAssociationTypeEntityViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        public CertificateAssociationTypeEntityViewModel(INavigationContext context)
            : base(new CertificateAssociationTypeEntity(), context, true, true)
        {
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="CertificateAssociationTypeEntityViewModel"/> class from being created.
        /// </summary>
        public CertificateAssociationTypeEntityViewModel()
            : base()
        {

        }

        #endregion

        #region Methods
        #endregion
    }
}
