using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a management contract response that pairs the vessel management detail with its
    /// managing company. Constructors that receive an existing response pass false as the third
    /// base argument, and those that create a new response pass true. The parameterless constructor
    /// calls neither.
    /// </summary>
    public class VesselManagementContractDetailsResponseViewModel : BaseEntityWrapper<VesselManagementContractDetailsResponse>
    {
        /// <summary>
        /// Change detection uses object.Equals, so whether assigning a different instance marks the
        /// wrapper dirty depends on how the detail type defines equality. With no Entity, the
        /// getter returns null and the setter ignores the value without raising a notification.
        /// </summary>
        public VesselManagementDetailEntityDetails VesselManagementDetail { get { return Entity != null ? Entity.VesselManagementDetail : null; } set { if (Entity != null) { if (!object.Equals(Entity.VesselManagementDetail, value)) { Entity.VesselManagementDetail = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VesselManagementDetail); } } }
        public VessaccompEntityDetails ManagementCompany { get { return Entity != null ? Entity.ManagementCompany : null; } set { if (Entity != null) { if (!object.Equals(Entity.ManagementCompany, value)) { Entity.ManagementCompany = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ManagementCompany); } } }

        #region "Constructors"
        /// <summary>
        /// Creates a new wrapper for the specified entity. When the parameter markAsDirty is set to <see langword="true"/> the entity is immediately marked 
        /// as dirty.
        /// </summary>
        /// <param name="entity">The <see cref="T:VesselManagementContractDetailsResponse"/>.</param>
        /// <param name="context">The <see cref="INavigationContext"/>.</param>        
        public VesselManagementContractDetailsResponseViewModel(VesselManagementContractDetailsResponse entity, INavigationContext context) : this(entity, context, true) { }


        /// <summary>
        /// Creates a new wrapper for the specified entity. When the parameter markAsDirty is set to <see langword="true"/> the entity is immediately marked 
        /// as dirty.
        /// </summary>
        /// <param name="entity">The <see cref="T:VesselManagementContractDetailsResponse"/>.</param>
        /// <param name="context">The <see cref="INavigationContext"/>.</param>
        /// <param name="isStartMarkingDirty">When the parameter markAsDirty is set to <see langword="true"/> the entity is immediately marked 
        /// as dirty.</param>
        public VesselManagementContractDetailsResponseViewModel(VesselManagementContractDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {

        }

        /// <summary>
        /// Creates a new wrapper for an entity that does not yet exist and has to be added to the database. By default, the entity
        /// is marked as dirty, since it does not exist.
        /// </summary>
        /// <param name="context">The <see cref="INavigationContext"/>.</param>
        public VesselManagementContractDetailsResponseViewModel(INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Creates a new wrapper for an entity that does not yet exist and has to be added to the database. By default, the entity
        /// is marked as dirty, since it does not exist.
        /// </summary>
        /// <param name="context">The <see cref="INavigationContext"/></param>
        /// <param name="isStartMarkingDirty">When the parameter markAsDirty is set to <see langword="true"/> the entity is immediately marked 
        /// as dirty.</param>
        public VesselManagementContractDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesselManagementContractDetailsResponse(), context, true, isStartMarkingDirty, true)
        {

        }

        /// <summary>
        /// Creates a new wrapper for an entity that does not yet exist and has to be added to the database. By default, the entity
        /// is marked as dirty, since it does not exist.
        /// </summary>
        public VesselManagementContractDetailsResponseViewModel()
        {

        }
        #endregion
    }
}
