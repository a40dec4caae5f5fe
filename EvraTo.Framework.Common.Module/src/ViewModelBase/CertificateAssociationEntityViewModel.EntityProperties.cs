using System;
using System.Linq;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// CertificateAssociationEntity ViewModel Wrapper.
    /// </summary>
    public partial class CertificateAssociationEntityViewModel : BaseEntityWrapper<CertificateAssociationEntity>
    {

        #region Fields

        #endregion

        #region Properties       

        /// <summary>
        /// Gets or sets the IsDuplicate.
        /// </summary>
        public bool IsDuplicate
        {
            get { return _isDuplicate; }
            // Read only by the CatId validation rule, which reports a duplicate type while this is
            // true.
            set { Set(() => IsDuplicate, ref _isDuplicate, value); }
        }

        /// <summary>
        /// Gets or sets the IsSire.
        /// </summary>
        public bool? IsSire
        {
            get { return _isSire; }
            // Null means no association type is chosen, true means the Sire type and false means
            // any other type. SetAssociationNumber uses it to pick the number prefix.
            set { Set(() => IsSire, ref _isSire, value); }
        }

        /// <summary>
        /// Gets or sets the AssociationNumber.
        /// </summary>
        public string AssociationNumber
        {
            get { return _associationNumber; }
            set
            {
                // Set returns false for an unchanged value, so CraNumber is rewritten only on a
                // real change. Assigning _associationNumber directly, as OnInitialised does, skips
                // this copy.
                if (Set(() => AssociationNumber, ref _associationNumber, value))
                {
                    CraNumber = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the AssocNumber.
        /// </summary>
        public int? AssocNumber
        {
            get { return _assocNumber; }
            set
            {
                // Any change to the numeric part rebuilds the full number. For example, the Sire
                // type with 7 gives "2.1.7".
                if (Set(() => AssocNumber, ref _assocNumber, value))
                {
                    SetAssociationNumber();
                }
            }
        }

        /// <summary>
        /// Gets or sets the CatId for the current entity.
        ///</summary>
        public System.String CatId
        {
            get { return (Entity != null) ? Entity.CatId : null; }
            set
            {
                // With no entity the write is dropped. Otherwise the Changing hook may replace the
                // value by ref, and dirty is marked only on a real change. The notification is
                // raised even when nothing changed, so bindings and validation refresh either way.
                // The other entity-backed properties follow the same pattern.
                if (Entity != null)
                {
                    OnCatIdChanging(ref value);
                    if (!object.Equals(Entity.CatId, value))
                    {
                        Entity.CatId = value;
                        AddIsDirty();
                        OnCatIdChanged();
                    }
                    RaisePropertyChanged(() => CatId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CraId for the current entity.
        ///</summary>
        public System.String CraId
        {
            get { return (Entity != null) ? Entity.CraId : null; }
            set
            {
                if (Entity != null)
                {
                    OnCraIdChanging(ref value);
                    if (!object.Equals(Entity.CraId, value))
                    {
                        Entity.CraId = value;
                        AddIsDirty();
                        OnCraIdChanged();
                    }
                    RaisePropertyChanged(() => CraId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CraNumber for the current entity.
        ///</summary>
        public System.String CraNumber
        {
            get { return (Entity != null) ? Entity.CraNumber : null; }
            set
            {
                if (Entity != null)
                {
                    OnCraNumberChanging(ref value);
                    if (!object.Equals(Entity.CraNumber, value))
                    {
                        Entity.CraNumber = value;
                        AddIsDirty();
                        OnCraNumberChanged();
                    }
                    RaisePropertyChanged(() => CraNumber);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CraUpdatedBy for the current entity.
        ///</summary>
        public System.String CraUpdatedBy
        {
            get { return (Entity != null) ? Entity.CraUpdatedBy : null; }
            set
            {
                if (Entity != null)
                {
                    OnCraUpdatedByChanging(ref value);
                    if (!object.Equals(Entity.CraUpdatedBy, value))
                    {
                        Entity.CraUpdatedBy = value;
                        AddIsDirty();
                        OnCraUpdatedByChanged();
                    }
                    RaisePropertyChanged(() => CraUpdatedBy);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CrtId for the current entity.
        ///</summary>
        public System.String CrtId
        {
            get { return (Entity != null) ? Entity.CrtId : null; }
            set
            {
                if (Entity != null)
                {
                    OnCrtIdChanging(ref value);
                    if (!object.Equals(Entity.CrtId, value))
                    {
                        Entity.CrtId = value;
                        AddIsDirty();
                        OnCrtIdChanged();
                    }
                    RaisePropertyChanged(() => CrtId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CertificateAssociationType for the current entity.
        ///</summary>
        public CertificateAssociationTypeEntity CertificateAssociationType
        {
            get { return (Entity != null) ? Entity.CertificateAssociationType : null; }
            set
            {
                if (Entity != null)
                {
                    OnCertificateAssociationTypeChanging(ref value);
                    if (!object.Equals(Entity.CertificateAssociationType, value))
                    {
                        Entity.CertificateAssociationType = value;
                        AddIsDirty();
                        OnCertificateAssociationTypeChanged();
                    }
                    RaisePropertyChanged(() => CertificateAssociationType);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Vescertmaster for the current entity.
        ///</summary>
        public VescertmasterEntity Vescertmaster
        {
            get { return (Entity != null) ? Entity.Vescertmaster : null; }
            set
            {
                if (Entity != null)
                {
                    OnVescertmasterChanging(ref value);
                    if (!object.Equals(Entity.Vescertmaster, value))
                    {
                        Entity.Vescertmaster = value;
                        AddIsDirty();
                        OnVescertmasterChanged();
                    }
                    RaisePropertyChanged(() => Vescertmaster);
                }
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CertificateAssociationEntityViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The navigation context.</param>
        public CertificateAssociationEntityViewModel(CertificateAssociationEntity entity, INavigationContext context)
            : base(entity, context, false, true)
        {
            // An existing entity skips OnCreated, which runs only for the new-entity constructor
            // below.
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CertificateAssociationEntityViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        public CertificateAssociationEntityViewModel(INavigationContext context)
            : base(new CertificateAssociationEntity(), context, true, true)
        {
            // OnCreated runs first so that any defaults it sets are in place before the number is
            // parsed and the validations are added.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="CertificateAssociationEntityViewModel"/> class from being created.
        /// </summary>
        public CertificateAssociationEntityViewModel()
            : base()
        {

        }

        #endregion

        #region Methods

        /// <summary>
        /// On Created
        /// </summary>
        private void OnCreated()
        {

        }

        #region Handlers

        /// <summary>
        /// On CatId Changing.
        /// </summary>
        /// <param name="value">The value.</param>
        private void OnCatIdChanging(ref String value)
        {

        }

        /// <summary>
        /// On CraDeleted Changing.
        /// </summary>
        /// <param name="value">The value.</param>
        private void OnCraDeletedChanging(ref System.Boolean? value)
        {

        }

        /// <summary>
        /// On CraDeleted Changed.
        /// </summary>
        private void OnCraDeletedChanged()
        {

        }

        /// <summary>
        /// On CraId Changing.
        /// </summary>
        /// <param name="value">The value.</param>
        private void OnCraIdChanging(ref String value)
        {

        }

        /// <summary>
        /// On CraId Changed.
        /// </summary>
        private void OnCraIdChanged()
        {

        }

        /// <summary>
        /// On CraNumber Changing.
        /// </summary>
        /// <param name="value">The value.</param>
        private void OnCraNumberChanging(ref String value)
        {

        }

        /// <summary>
        /// On CraNumber Changed.
        /// </summary>
        private void OnCraNumberChanged()
        {

        }

        /// <summary>
        /// On CraUpdatedBy Changing.
        /// </summary>
        /// <param name="value">The value.</param>
        private void OnCraUpdatedByChanging(ref String value)
        {

        }

        /// <summary>
        /// On CraUpdatedBy Changed.
        /// </summary>
        private void OnCraUpdatedByChanged()
        {

        }

        /// <summary>
        /// On CraUpdatedOn Changing.
        /// </summary>
        /// <param name="value">The value.</param>
        private void OnCraUpdatedOnChanging(ref DateTime value)
        {

        }

        /// <summary>
        /// On CraUpdatedOn Changed.
        /// </summary>
        private void OnCraUpdatedOnChanged()
        {

        }

        /// <summary>
        /// On CrtId Changing.
        /// </summary>
        /// <param name="value">The value.</param>
        private void OnCrtIdChanging(ref String value)
        {

        }

        /// <summary>
        /// On CrtId Changed.
        /// </summary>
        private void OnCrtIdChanged()
        {

        }

        /// <summary>
        /// On Rowguid Changing.
        /// </summary>
        /// <param name="value">The value.</param>
        private void OnRowguidChanging(ref System.Guid value)
        {

        }

        /// <summary>
        /// On Rowguid Changed.
        /// </summary>
        private void OnRowguidChanged()
        {

        }

        /// <summary>
        /// On CertificateAssociationType Changing.
        /// </summary>
        /// <param name="value">The value.</param>
        private void OnCertificateAssociationTypeChanging(ref CertificateAssociationTypeEntity value)
        {

        }

        /// <summary>
        /// On CertificateAssociationType Changed.
        /// </summary>
        private void OnCertificateAssociationTypeChanged()
        {

        }

        /// <summary>
        /// On Vescertmaster Changing.
        /// </summary>
        /// <param name="value">The value.</param>
        private void OnVescertmasterChanging(ref VescertmasterEntity value)
        {

        }

        /// <summary>
        /// On Vescertmaster Changed.
        /// </summary>
        private void OnVescertmasterChanged()
        {

        }

        #endregion
        #region Validation
        #endregion

        #endregion
    }
}
