/*
 * Wraps an InsuranceRequisitionLinkRequest so a view can bind its vessel id and insurance id. Both
 * properties read through to Entity and return null when none is wrapped. Their setters are
 * ignored without an entity. Otherwise they store a differing value, mark the wrapper dirty, and
 * raise PropertyChanged even when the value is unchanged.
 */
using System.Linq.Expressions;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Insurance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class InsuranceRequisitionLinkRequestViewModel : BaseEntityWrapper<InsuranceRequisitionLinkRequest>
    {

        #region Properties

        public string VesselId
        {
            get
            {
                return Entity?.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    // String Equals compares text, so reassigning the same id leaves the dirty
                    // state alone; InsuranceId behaves the same way.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string InsuranceId
        {
            get
            {
                return Entity?.InsuranceId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InsuranceId, value))
                    {
                        Entity.InsuranceId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InsuranceId);
                }
            }
        }


        #endregion

        #region Constructors

        /// <summary>
        /// Chains with isStartMarkingDirty set to true, the same default the context-only overload
        /// uses.
        /// </summary>
        public InsuranceRequisitionLinkRequestViewModel(InsuranceRequisitionLinkRequest entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public InsuranceRequisitionLinkRequestViewModel(InsuranceRequisitionLinkRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public InsuranceRequisitionLinkRequestViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Builds an empty request to wrap and passes true as the third base argument, where the
        /// entity overload passes false.
        /// </summary>
        public InsuranceRequisitionLinkRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new InsuranceRequisitionLinkRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        public InsuranceRequisitionLinkRequestViewModel() { }


        #endregion
    }
}
