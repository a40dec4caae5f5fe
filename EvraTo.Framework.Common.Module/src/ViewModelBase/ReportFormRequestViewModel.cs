/*
 * Exposes a ReportFormRequest's FormName, VesselId and SystemAreaId for binding. Each setter
 * updates the wrapped entity and calls AddConditionalIsDirty only when the new value differs. It
 * raises PropertyChanged whenever an Entity is present. The constructors choose between wrapping a
 * supplied request and creating a fresh one.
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
    public class ReportFormRequestViewModel : BaseEntityWrapper<ReportFormRequest>
    {
        #region properties

        public string FormName
        {
            // Reads null when no Entity is wrapped.
            get { return (Entity != null) ? Entity.FormName : null; }
            set
            {
                if (Entity != null)
                {
                    // Reassigning the same string leaves the dirty state untouched, and null
                    // compares equal to null.
                    if (!Object.Equals(Entity.FormName, value))
                    {
                        Entity.FormName = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even for an unchanged value, so listeners hear about every
                    // assignment, changed or not.
                    RaisePropertyChanged(() => FormName);
                }
            }
        }

        public string VesselId
        {
            get { return (Entity != null) ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string SystemAreaId
        {
            get { return (Entity != null) ? Entity.SystemAreaId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public ReportFormRequestViewModel(ReportFormRequest entity, INavigationContext context)
                                         : this(entity, context, true)
        {
        }
        public ReportFormRequestViewModel(ReportFormRequest entity, INavigationContext context, bool isStartMarkingDirty)
                                         : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        public ReportFormRequestViewModel(INavigationContext context) : this(context, true)
        {
        }
        /// <summary>
        /// Builds a new ReportFormRequest and passes true as the third base argument, unlike the
        /// entity-taking constructor, which passes false.
        /// </summary>
        public ReportFormRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
                                         : base(new ReportFormRequest(), context, true, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Calls the base parameterless constructor and supplies no entity or context.
        /// </summary>
        public ReportFormRequestViewModel()
        {
        }
        #endregion
    }
}
