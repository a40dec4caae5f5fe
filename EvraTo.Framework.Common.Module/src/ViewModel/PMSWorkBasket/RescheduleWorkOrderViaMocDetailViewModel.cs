/*
 * A bindable wrapper around a RescheduleWorkOrderViaMocDetail entity: each property reads and
 * writes straight through to Entity, marks the wrapper dirty only when a value really changes, and
 * raises change notification. Both constructors start from a new, empty entity and then register
 * two validation rules, one for the next due date and one for the reason for change. A real change
 * to NextDueDate is passed on to the public NextDueDateChanged delegate, so an owning screen can
 * react, for example by recalculating. The Changing hooks take the new value by ref, so an
 * implementation can rewrite it before it is compared and stored.
 */
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;
using System;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Admin;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Localization;
using Sdcontracts;


namespace EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket
{
    public partial class RescheduleWorkOrderViaMocDetailViewModel : BaseEntityWrapper<RescheduleWorkOrderViaMocDetail>
    {
        /// <summary>
        /// Unlike the two-argument constructor, this one does not call OnCreated and does not pass
        /// a marking-dirty flag to the base.
        /// </summary>
        public RescheduleWorkOrderViaMocDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new RescheduleWorkOrderViaMocDetail(), context, true)
        {
            // Registering validations here means the rules are in place before any binding reads
            // the properties.
            OnInitialised();
        }

    	#region Main Constructor
    	/// <summary>
    	/// A public multicast field: subscribers add handlers with +=, and it is invoked only when
    	/// NextDueDate is set to a different value.
    	/// </summary>
    	public System.Action NextDueDateChanged;
    	/// <summary>
    	/// OnCreated runs before OnInitialised, so anything it sets up already exists when the
    	/// validation rules are registered.
    	/// </summary>
    	public RescheduleWorkOrderViaMocDetailViewModel(INavigationContext context,bool isStartMarkingDirty) : 
            base(new RescheduleWorkOrderViaMocDetail(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
         partial void OnNextDueDateChanged();
         /// <summary>
         /// Supplies the body for the partial declared just above; the null check keeps a
         /// NextDueDate change from throwing when nobody has subscribed.
         /// </summary>
         partial void OnNextDueDateChanged()
	        {
	         if (NextDueDateChanged != null)
            {
                 NextDueDateChanged();
            }
        }
    	#endregion
    	#region Normal Public Properties
        public string VesselId
        {
            get { return (Entity == null) ? null : Entity.VesselId; }
            // All setters follow this pattern. With no Entity nothing is stored and no
            // notification is raised. object.Equals handles null on either side, so setting the
            // same value, or null over null, skips the dirty flag and the Changed hook.
            // RaisePropertyChanged still fires in that case, which lets bindings pick up a value
            // the Changing hook may have rewritten.
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }		
        public string WorkOrderId
        {
            get { return (Entity == null) ? null : Entity.WorkOrderId; }
            set
            {
                if (Entity != null)
                {
                    OnWorkOrderIdChanging(ref value);
                    if (!object.Equals(Entity.WorkOrderId, value))
                    {
                        Entity.WorkOrderId = value;
                        AddConditionalIsDirty();
                        OnWorkOrderIdChanged();
                    }
                    RaisePropertyChanged(() => WorkOrderId);
                }
            }
        }		
        public string ComponentId
        {
            get { return (Entity == null) ? null : Entity.ComponentId; }
            set
            {
                if (Entity != null)
                {
                    OnComponentIdChanging(ref value);
                    if (!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                        OnComponentIdChanged();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }		
        public string ReasonForChange
        {
            get { return (Entity == null) ? null : Entity.ReasonForChange; }
            set
            {
                if (Entity != null)
                {
                    OnReasonForChangeChanging(ref value);
                    if (!object.Equals(Entity.ReasonForChange, value))
                    {
                        Entity.ReasonForChange = value;
                        AddConditionalIsDirty();
                        OnReasonForChangeChanged();
                    }
                    RaisePropertyChanged(() => ReasonForChange);
                }
            }
        }		
        public string MocId
        {
            get { return (Entity == null) ? null : Entity.MocId; }
            set
            {
                if (Entity != null)
                {
                    OnMocIdChanging(ref value);
                    if (!object.Equals(Entity.MocId, value))
                    {
                        Entity.MocId = value;
                        AddConditionalIsDirty();
                        OnMocIdChanged();
                    }
                    RaisePropertyChanged(() => MocId);
                }
            }
        }		
        public DateTime? NextDueDate
        {
            // Returns null rather than throwing while no entity is attached.
            get { return (Entity == null) ? null : Entity.NextDueDate; }
            set
            {
                if (Entity != null)
                {
                    OnNextDueDateChanging(ref value);
                    // Equality compares the full DateTime, so moving from 5 March 09:00 to 5 March
                    // 10:00 counts as a change and raises NextDueDateChanged, even though the date
                    // part is the same.
                    if (!object.Equals(Entity.NextDueDate, value))
                    {
                        Entity.NextDueDate = value;
                        AddConditionalIsDirty();
                        OnNextDueDateChanged();
                    }
                    RaisePropertyChanged(() => NextDueDate );
                }
            }
        }		
        public string WorkOrderName
        {
            get { return (Entity == null) ? null : Entity.WorkOrderName; }
            set
            {
                if (Entity != null)
                {
                    OnWorkOrderNameChanging(ref value);
                    if (!object.Equals(Entity.WorkOrderName, value))
                    {
                        Entity.WorkOrderName = value;
                        AddConditionalIsDirty();
                        OnWorkOrderNameChanged();
                    }
                    RaisePropertyChanged(() => WorkOrderName);
                }
            }
        }		
        #endregion
        #region CreateValidation
        private void OnInitialised()
        {
            CreateValidations();
        }

        private void CreateValidations()
        {
             // An empty string means the value is valid. Any other string is the message shown,
             // here whenever no date is set.
             AddPropertyValidation(() => NextDueDate, () =>
            {
                if (!NextDueDate.HasValue)
                    return "Please select Next due date.";

                return string.Empty;
            });
             // IsNullOrEmpty lets a whitespace-only reason such as " " pass this rule.
             AddPropertyValidation(() => ReasonForChange, () =>
            {
                if (string.IsNullOrEmpty(ReasonForChange))
                    return "Please select Reason for change.";

                return string.Empty;
            });
        }
        #endregion
        /// <summary>
        /// A partial method with no body is dropped by the compiler together with its calls, so in
        /// that case the value passes through unchanged.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnWorkOrderIdChanging(ref string value);
        partial void OnWorkOrderIdChanged();
        partial void OnComponentIdChanging(ref string value);
        partial void OnComponentIdChanged();
        partial void OnReasonForChangeChanging(ref string value);
        partial void OnReasonForChangeChanged();
        partial void OnMocIdChanging(ref string value);
        partial void OnMocIdChanged();
        /// <summary>
        /// NextDueDate has only its Changing hook declared here, because its Changed hook already
        /// has a body near the constructors.
        /// </summary>
        partial void OnNextDueDateChanging(ref DateTime? value);
        partial void OnWorkOrderNameChanging(ref string value);
        partial void OnWorkOrderNameChanged();
    }
}
