/*
 * Exposes the descriptive text fields of a VesselCertificateRestrictions entity as bindable
 * view-model properties. Getters read through to the wrapped Entity and give null when there is
 * none. Setters forward to the entity and call AddConditionalIsDirty only on a real change. They
 * raise the property's change notification whenever an entity is present. Construction either
 * wraps a given entity or creates an empty one, and the choice is signalled to the base class.
 */
using System;
using System.Linq.Expressions;
using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel for VesselCertificateRestrictions Entity
    /// </summary>
    public partial class VesselCertificateRestrictionsViewModel : BaseEntityWrapper<VesselCertificateRestrictions>
    {

        public string VesselGeneralTypeDescription
        {
            // A missing entity and a null description both come back as null, so a binding cannot
            // tell them apart.
            get { return Entity != null ? Entity.VesselGeneralTypeDescription : null; }
            set
            {
                if (Entity != null)
                {
                    // For example, assigning null over an existing null, or "Tanker" over
                    // "Tanker", counts as no change and skips dirty marking.
                    if (!Equals(Entity.VesselGeneralTypeDescription, value))
                    {
                        Entity.VesselGeneralTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    // This fires even for an unchanged value, but only when an entity is wrapped.
                    RaisePropertyChanged(() => VesselGeneralTypeDescription);
                }
            }
        }

        public string VesselTypeDescription
        {
            get { return Entity != null ? Entity.VesselTypeDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselTypeDescription, value))
                    {
                        Entity.VesselTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselTypeDescription);
                }
            }
        }

        public string Operator
        {
            get { return Entity != null ? Entity.Operator : null; }
            set
            {
                // Without an entity the new operator text is discarded with no notification.
                if (Entity != null)
                {
                    if (!Equals(Entity.Operator, value))
                    {
                        Entity.Operator = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Operator);
                }
            }
        }

        public string RestrictionTypeName
        {
            get { return Entity != null ? Entity.RestrictionTypeName : null; }
            set
            {
                if (Entity != null)
                {
                    // Comparison is by string value, so an equal name from a different string
                    // instance still counts as unchanged.
                    if (!Equals(Entity.RestrictionTypeName, value))
                    {
                        Entity.RestrictionTypeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RestrictionTypeName);
                }
            }
        }

        #region Constructor
        /// <summary>
        /// Constructor for VesselCertificateRestrictionsViewModel
        /// </summary>
        public VesselCertificateRestrictionsViewModel(VesselCertificateRestrictions entity, INavigationContext context) : this(entity, context, true) { }
        /// <summary>
        ///  Constructor for VesselCertificateRestrictionsViewModel
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="context"></param>
        /// <param name="isStartMarkingDirty"></param>
        public VesselCertificateRestrictionsViewModel(VesselCertificateRestrictions entity, INavigationContext context, bool isStartMarkingDirty)
                : base(entity, context, false, isStartMarkingDirty, true)
        { }
        /// <summary>
        /// This chains with isStartMarkingDirty set to true.
        /// </summary>
        public VesselCertificateRestrictionsViewModel(INavigationContext context) : this(context, true) { }
        /// <summary>
        /// A fresh VesselCertificateRestrictions is created and true is passed as the third base
        /// argument, unlike the entity-taking constructors, which pass false.
        /// </summary>
        public VesselCertificateRestrictionsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselCertificateRestrictions(), context, true, isStartMarkingDirty, true)
        { }
        /// <summary>
        /// This wraps nothing itself. Without an entity from the base class, every getter returns
        /// null and every setter is ignored.
        /// </summary>
        public VesselCertificateRestrictionsViewModel() : base() { }
        #endregion
    }
}
