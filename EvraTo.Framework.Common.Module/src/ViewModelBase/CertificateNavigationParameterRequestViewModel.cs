/*
 * Exposes the ScrId and VesselId of a certificate navigation request as bindable properties that
 * read and write straight through to the wrapped record. Two constructors wrap a record the caller
 * supplies and two build a fresh empty one. In each pair the shorter form chains to the longer one
 * with isStartMarkingDirty set to true.
 */
using EvraTo.Contracts.Custom.Certificates;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a CertificateNavigationParameterRequest for binding. It has no validation or save
    /// logic.
    /// </summary>
    public class CertificateNavigationParameterRequestViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.Certificates.CertificateNavigationParameterRequest>
    {
        #region Properties

        /// <summary>
        /// With no Entity the setter does nothing. PropertyChanged is raised on every assignment,
        /// but dirty is marked only on a change.
        /// </summary>
        public string ScrId
        {
            // With no record attached, the null-conditional read returns null instead of throwing.
            get => Entity?.ScrId;
            set
            {
                if (Entity != null)
                {
                    // The inherited static Equals compares string contents, so an identical string
                    // is not a change. Null and an empty string still count as different.
                    if (!Equals(Entity.ScrId, value))
                    {
                        Entity.ScrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ScrId);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as ScrId: it does nothing without a record and marks dirty only
        /// on a real change.
        /// </summary>
        public string VesselId
        {
            get => Entity?.VesselId;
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

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public CertificateNavigationParameterRequestViewModel(CertificateNavigationParameterRequest entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the caller's record and passes false as the base class's third argument. The
        /// constructor that builds its own record passes true there.
        /// </summary>
        public CertificateNavigationParameterRequestViewModel(CertificateNavigationParameterRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
        }

        public CertificateNavigationParameterRequestViewModel(INavigationContext context) : this(context, true)
        {
        }

        public CertificateNavigationParameterRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CertificateNavigationParameterRequest(), context, true, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CertificateNavigationParameterRequestViewModel()
        {
        }

        #endregion
    }
}
