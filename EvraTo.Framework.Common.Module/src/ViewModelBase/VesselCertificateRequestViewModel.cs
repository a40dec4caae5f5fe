/*
 * Wraps a VesselCertificateRequest entity so that its identifier fields and edit flag can be bound
 * and edited through a view model. Each getter reads straight from the wrapped Entity and returns
 * null or false when there is no entity. Each setter writes through to the entity and calls
 * AddConditionalIsDirty only when the value really changes. It raises the property's change
 * notification either way. The constructors either wrap a supplied entity or build a new one, and
 * pass that choice on to the base class.
 */
using System.Linq.Expressions;
using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel for VesselCertificateRequest Entity
    /// </summary>
    public class VesselCertificateRequestViewModel : BaseEntityWrapper<VesselCertificateRequest>
    {

        public string CertificateId
        {
            get { return Entity != null ? Entity.CertificateId : null; }
            set
            {
                // With no wrapped entity the assignment is dropped silently and no notification is
                // raised.
                if (Entity != null)
                {
                    // object.Equals compares strings by value and treats two nulls as equal, so
                    // assigning "A" over "A" skips the dirty call but still reaches the
                    // notification below.
                    if (!Equals(Entity.CertificateId, value))
                    {
                        Entity.CertificateId = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised even when the value was unchanged, so bound views are
                    // notified on every assignment while an entity exists.
                    RaisePropertyChanged(() => CertificateId);
                }
            }
        }

        public string VesselCertificateId
        {
            get { return Entity != null ? Entity.VesselCertificateId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselCertificateId, value))
                    {
                        Entity.VesselCertificateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselCertificateId);
                }
            }
        }

        public string VesselTypeId
        {
            get { return Entity != null ? Entity.VesselTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselTypeId, value))
                    {
                        Entity.VesselTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselTypeId);
                }
            }
        }

        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public bool EditMode
        {
            // This returns false rather than null when there is no entity, because the property is
            // a non-nullable bool.
            get { return Entity != null ? Entity.EditMode : false; }
            set
            {
                if (Entity != null)
                {
                    // The bools are boxed for object.Equals, which still compares them by value,
                    // so only a true/false flip reaches AddConditionalIsDirty.
                    if (!Equals(Entity.EditMode, value))
                    {
                        Entity.EditMode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EditMode);
                }
            }
        }

        #region Constructor
        /// <summary>
        /// Constructor for VesselCertificateRequestViewModel
        /// </summary>
        public VesselCertificateRequestViewModel(VesselCertificateRequest entity, INavigationContext context) : this(entity, context, true) { }
        /// <summary>
        ///  Constructor for VesselCertificateRequestViewModel
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="context"></param>
        /// <param name="isStartMarkingDirty"></param>
        public VesselCertificateRequestViewModel(VesselCertificateRequest entity, INavigationContext context, bool isStartMarkingDirty)
                : base(entity, context, false, isStartMarkingDirty, true)
        { }
        /// <summary>
        /// The shorter overloads pass true for isStartMarkingDirty, so callers that omit the flag
        /// get it switched on.
        /// </summary>
        public VesselCertificateRequestViewModel(INavigationContext context) : this(context, true) { }
        /// <summary>
        /// This passes a newly constructed entity and true as the third base argument, where the
        /// entity-taking constructors pass false. The last base argument is true in both forms.
        /// </summary>
        public VesselCertificateRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselCertificateRequest(), context, true, isStartMarkingDirty, true)
        { }
        /// <summary>
        /// No entity or context is passed here, so unless the base class sets Entity, the getters
        /// return null or false and the setters do nothing.
        /// </summary>
        public VesselCertificateRequestViewModel() : base() { }
        #endregion
    }
}
