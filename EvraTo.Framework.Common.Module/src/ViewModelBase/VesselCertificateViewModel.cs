/*
 * Wraps a VesselCertificate entity and exposes its nested CertificateDetail object for binding.
 * The getter reads through to the entity. The setter marks the view model dirty only on a change
 * and raises a notification while an entity exists. The constructors either wrap a given entity or
 * create a new one.
 */
using System.Linq.Expressions;
using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel for VesselCertificate Entity
    /// </summary>
    public class VesselCertificateViewModel : BaseEntityWrapper<VesselCertificate>
    {

        public VesselCertificateDetail CertificateDetail
        {
            get { return Entity != null ? Entity.CertificateDetail : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals returns true for the same instance, and otherwise defers to
                    // VesselCertificateDetail's own equality. Whether a distinct but equal detail
                    // counts as a change therefore depends on that type.
                    if (!Equals(Entity.CertificateDetail, value))
                    {
                        Entity.CertificateDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CertificateDetail);
                }
            }
        }

        #region Constructor
        /// <summary>
        /// Constructor for VesselCertificateViewModel
        /// </summary>
        public VesselCertificateViewModel(VesselCertificate entity, INavigationContext context) : this(entity, context, true) { }
        /// <summary>
        ///  Constructor for VesselCertificateViewModel
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="context"></param>
        /// <param name="isStartMarkingDirty"></param>
        public VesselCertificateViewModel(VesselCertificate entity, INavigationContext context, bool isStartMarkingDirty)
                : base(entity, context, false, isStartMarkingDirty, true)
        { }
        public VesselCertificateViewModel(INavigationContext context) : this(context, true) { }
        /// <summary>
        /// This supplies a new VesselCertificate and passes true as the third base argument, where
        /// the entity-taking constructors pass false.
        /// </summary>
        public VesselCertificateViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselCertificate(), context, true, isStartMarkingDirty, true)
        { }
        /// <summary>
        /// Nothing is wrapped here, so the getter returns null and the setter does nothing unless
        /// the base class provides Entity.
        /// </summary>
        public VesselCertificateViewModel() : base() { }
        #endregion
    }
}
