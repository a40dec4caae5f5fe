/*
 * Exposes four string identifiers of a trial engine parameter detail for data binding. Each
 * property reads from and writes to the wrapped record. A set that changes the value marks the
 * wrapper dirty through AddIsDirty, and every set on an attached record raises PropertyChanged.
 * The three constructors wrap a given record, wrap a freshly created one, or build the wrapper
 * without arguments.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a DTO rather than an entity. The setters have no Changing or Changed hooks, so a value
    /// is stored exactly as given. With no DTO attached, reads return defaults and writes do
    /// nothing.
    /// </summary>
    public partial class VesselPerformanceTrialEngineParameterDetailViewModel : BaseEntityWrapper<VesselPerformanceTrialEngineParameterDetail>
    {

        #region Properties

        public string EpdId
        {
            get { return Entity != null ? Entity.EpdId : default(string); }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares string contents, so writing the same id again, or
                    // null over null, leaves the dirty state as it was.
                    if (!object.Equals(Entity.EpdId, value))
                    {
                        Entity.EpdId = value;
                        // These setters call AddIsDirty directly, while the trial and performance
                        // wrappers in the same folder call AddConditionalIsDirty.
                        AddIsDirty();
                    }
                    // This is raised even when the value did not change, so a binding that sent
                    // back the id the record already held is still refreshed.
                    RaisePropertyChanged(() => EpdId);
                }
            }
        }

        public string LpdId
        {
            get { return Entity != null ? Entity.LpdId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LpdId, value))
                    {
                        Entity.LpdId = value;
                        AddIsDirty();
                    }
                    RaisePropertyChanged(() => LpdId);
                }
            }
        }

        public string PtrId
        {
            get { return Entity != null ? Entity.PtrId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddIsDirty();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        public string TalIdEngineParameter
        {
            get { return Entity != null ? Entity.TalIdEngineParameter : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TalIdEngineParameter, value))
                    {
                        Entity.TalIdEngineParameter = value;
                        AddIsDirty();
                    }
                    RaisePropertyChanged(() => TalIdEngineParameter);
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Wraps an existing record, forwarding it and the navigation context to the base class.
        /// </summary>
        public VesselPerformanceTrialEngineParameterDetailViewModel(VesselPerformanceTrialEngineParameterDetail entity, INavigationContext context)
            : base(entity, context, false, true)
        {
        }

        /// <summary>
        /// Wraps a new empty DTO. The flag passed is true here and false for an existing one.
        /// </summary>
        public VesselPerformanceTrialEngineParameterDetailViewModel(INavigationContext context)
            : base(new VesselPerformanceTrialEngineParameterDetail(), context, true, true)
        {
        }

        /// <summary>
        /// Passes no record or navigation context to the base class.
        /// </summary>
        public VesselPerformanceTrialEngineParameterDetailViewModel()
        {
        }
        #endregion
    }
}
