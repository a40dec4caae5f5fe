/*
 * Bindable wrapper around a ReportFormMapRequest whose PgrId and VesId write straight through to
 * the entity, mark the wrapper dirty on a real change and raise PropertyChanged; the constructors
 * only forward to the base wrapper.
 */
using System;
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.VesselDetails;

namespace EvraTo.Framework.Common.Module.ViewModelBase 
{
    public class ReportFormMapRequestViewModel : BaseEntityWrapper<ReportFormMapRequest>
    {
        #region properties

        public string PgrId
        {
            get { return (Entity != null) ? Entity.PgrId : null; }
            set
            {
                // Without an Entity the assignment is dropped and no notification is raised.
                if (Entity != null)
                {
                    // Dirty marking is skipped when the new value is equal by Object.Equals,
                    // including null over null.
                    if (!Object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }

        public string VesId
        {
            get { return (Entity != null) ? Entity.VesId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        #endregion
        #region Constructors
        public ReportFormMapRequestViewModel(ReportFormMapRequest entity, INavigationContext context)
                                         : this(entity, context, true)
        {
        }
        /// <summary>
        /// The third base argument is false for an existing entity and true in the constructors
        /// below that create a new ReportFormMapRequest.
        /// </summary>
        public ReportFormMapRequestViewModel(ReportFormMapRequest entity, INavigationContext context, bool isStartMarkingDirty)
                                         : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        public ReportFormMapRequestViewModel(INavigationContext context) : this(context, true)
        {
        }
        public ReportFormMapRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
                                         : base(new ReportFormMapRequest(), context, true, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Forwards to the base parameterless constructor, so no entity or context is passed here.
        /// </summary>
        public ReportFormMapRequestViewModel()
        {
        }
        #endregion
    }
}
