/*
 * Wraps a GenericRiskAssessmentRequestParameter entity so a view can bind to its vessel, active
 * status and work activity name. Each property reads through to the wrapped entity and writes only
 * when one exists. A changed value calls AddConditionalIsDirty before the change notification is
 * raised. Constructors either wrap a supplied entity or create a new one, and pass different third
 * arguments to the base.
 */
using System;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.DataServices.Shared;
using EvraTo.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.HarzardObservation.Library.Model;
using EvraTo.Framework.Common.Extensions;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class GenericRiskAssessmentRequestParameterViewModel : BaseEntityWrapper<GenericRiskAssessmentRequestParameter>
    {
        #region Public Properties

        public string VesselId
        {
            // Returns null instead of throwing when no entity is wrapped, as after the
            // parameterless constructor.
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by value, so assigning identical text leaves
                    // the dirty state untouched.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised on every assignment while an entity exists, even when the value did
                    // not change.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public bool ActiveStatus
        {
            get { return Entity != null ? Entity.ActiveStatus : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActiveStatus, value))
                    {
                        Entity.ActiveStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActiveStatus);
                }
            }
        }

        public string WorkActivityName
        {
            get { return Entity != null ? Entity.WorkActivityName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkActivityName, value))
                    {
                        Entity.WorkActivityName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkActivityName);
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public GenericRiskAssessmentRequestParameterViewModel(GenericRiskAssessmentRequestParameter entity, INavigationContext context)
        : this(entity, context, true)
        {

        }

        /// <summary>
        /// Passes false as the third base argument, while the constructor that builds a new entity
        /// passes true.
        /// </summary>
        public GenericRiskAssessmentRequestParameterViewModel(GenericRiskAssessmentRequestParameter entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {

        }

        public GenericRiskAssessmentRequestParameterViewModel(INavigationContext context)
        : this(context, true)
        {

        }

        public GenericRiskAssessmentRequestParameterViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new GenericRiskAssessmentRequestParameter(), context, true, isStartMarkingDirty, true)
        {

        }

        /// <summary>
        /// Wraps no entity here, so getters yield null or false and setters are ignored while
        /// Entity stays null.
        /// </summary>
        public GenericRiskAssessmentRequestParameterViewModel()
        {

        }

        #endregion

    }
}
