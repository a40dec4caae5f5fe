/*
 * Wraps one WorkOrderHistoryCBMValue record from the planned maintenance contracts so a view can
 * bind to it and edit it. The record holds a named parameter with a unit, a value, minimum and
 * maximum limits and a deleted flag. Each property reads straight from the wrapped entity. Each
 * write goes through the same steps in order: changing hook, equality test, entity update, dirty
 * mark, changed hook, and then a property-changed notification. The constructor starts from a new
 * entity, so values are copied in through the setters after construction. The partial hooks
 * declared at the end are where other parts of the class can adjust or react to each value.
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
using WorkOrderHistoryCBMValue = EvraTo.Contracts.Custom.PlannedMaintenance.WorkOrderHistoryCBMValue;


namespace EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket
{
    public partial class WorkOrderHistoryCBMValueViewModel : BaseEntityWrapper<WorkOrderHistoryCBMValue>
    {
    	#region Main Constructor
    	/// <summary>
    	/// Follows the same construction order as the other wrappers: a new entity, then OnCreated,
    	/// then OnInitialised.
    	/// </summary>
    	public WorkOrderHistoryCBMValueViewModel(INavigationContext context,bool isStartMarkingDirty) : 
            base(new WorkOrderHistoryCBMValue(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor returns, so whatever the base sets up for the new
            // entity and the context is in place before either hook runs.
            OnCreated();
            OnInitialised();
        }
    	#endregion
    	#region Normal Public Properties
        /// <summary>
        /// With no entity the getter returns null and the setter does nothing at all, not even
        /// notify, so a value assigned before an entity exists is dropped rather than kept for
        /// later.
        /// </summary>
        public string PhcId
        {
            get { return (Entity == null) ? null : Entity.PhcId; }
            set
            {
                if (Entity != null)
                {
                    // As with the other properties, the changing hook can rewrite the value before
                    // it is compared with the entity value.
                    OnPhcIdChanging(ref value);
                    // The test runs on the value as the hook left it. For example, if a hook
                    // turned "A1 " into "A1" and the entity already held "A1", nothing would be
                    // written or marked dirty, but the notification below would still fire.
                    if (!object.Equals(Entity.PhcId, value))
                    {
                        Entity.PhcId = value;
                        // The dirty step comes after the entity write and before the changed hook,
                        // so the hook runs against a record whose edit has already gone through
                        // the dirty step.
                        AddConditionalIsDirty();
                        OnPhcIdChanged();
                    }
                    // The lambda form takes the property name from the expression, so renaming the
                    // property keeps the notification name in step with it.
                    RaisePropertyChanged(() => PhcId);
                }
            }
        }		
        public string CtvId
        {
            get { return (Entity == null) ? null : Entity.CtvId; }
            set
            {
                if (Entity != null)
                {
                    OnCtvIdChanging(ref value);
                    if (!object.Equals(Entity.CtvId, value))
                    {
                        Entity.CtvId = value;
                        AddConditionalIsDirty();
                        OnCtvIdChanged();
                    }
                    RaisePropertyChanged(() => CtvId);
                }
            }
        }		
        public string PhcUnit
        {
            get { return (Entity == null) ? null : Entity.PhcUnit; }
            set
            {
                if (Entity != null)
                {
                    OnPhcUnitChanging(ref value);
                    if (!object.Equals(Entity.PhcUnit, value))
                    {
                        Entity.PhcUnit = value;
                        AddConditionalIsDirty();
                        OnPhcUnitChanged();
                    }
                    RaisePropertyChanged(() => PhcUnit);
                }
            }
        }		
        public decimal? PhcValue
        {
            // A null reading stays null and is not turned into zero, so a missing value can be
            // told apart from a reading of 0.
            get { return (Entity == null) ? null : Entity.PhcValue; }
            set
            {
                if (Entity != null)
                {
                    OnPhcValueChanging(ref value);
                    // object.Equals on boxed decimals compares numeric value, so 1.0 and 1.00
                    // count as equal and do not mark the record dirty.
                    if (!object.Equals(Entity.PhcValue, value))
                    {
                        Entity.PhcValue = value;
                        AddConditionalIsDirty();
                        OnPhcValueChanged();
                    }
                    RaisePropertyChanged(() => PhcValue );
                }
            }
        }		
        public bool PhcDeleted
        {
            // Reads false while no entity is wrapped, so an unloaded row looks like a row that is
            // not deleted.
            get { return (Entity == null) ? false : Entity.PhcDeleted; }
            set
            {
                if (Entity != null)
                {
                    OnPhcDeletedChanging(ref value);
                    // Both bools are boxed and compared by value, so setting true twice marks the
                    // record dirty only the first time.
                    if (!object.Equals(Entity.PhcDeleted, value))
                    {
                        Entity.PhcDeleted = value;
                        AddConditionalIsDirty();
                        OnPhcDeletedChanged();
                    }
                    RaisePropertyChanged(() => PhcDeleted);
                }
            }
        }		
        public string ParameterName
        {
            get { return (Entity == null) ? null : Entity.ParameterName; }
            set
            {
                if (Entity != null)
                {
                    OnParameterNameChanging(ref value);
                    if (!object.Equals(Entity.ParameterName, value))
                    {
                        Entity.ParameterName = value;
                        AddConditionalIsDirty();
                        OnParameterNameChanged();
                    }
                    RaisePropertyChanged(() => ParameterName);
                }
            }
        }		
        /// <summary>
        /// The minimum and maximum are stored as they are given. Nothing here checks that the
        /// minimum is below the maximum or that PhcValue lies between them.
        /// </summary>
        public decimal? MinimumValue
        {
            get { return (Entity == null) ? null : Entity.MinimumValue; }
            set
            {
                if (Entity != null)
                {
                    OnMinimumValueChanging(ref value);
                    if (!object.Equals(Entity.MinimumValue, value))
                    {
                        Entity.MinimumValue = value;
                        AddConditionalIsDirty();
                        OnMinimumValueChanged();
                    }
                    RaisePropertyChanged(() => MinimumValue );
                }
            }
        }		
        /// <summary>
        /// A change from null to 0 counts as a change and marks the record dirty, because a null
        /// decimal? and 0 are not equal.
        /// </summary>
        public decimal? MaximumValue
        {
            get { return (Entity == null) ? null : Entity.MaximumValue; }
            set
            {
                if (Entity != null)
                {
                    OnMaximumValueChanging(ref value);
                    if (!object.Equals(Entity.MaximumValue, value))
                    {
                        Entity.MaximumValue = value;
                        AddConditionalIsDirty();
                        OnMaximumValueChanged();
                    }
                    RaisePropertyChanged(() => MaximumValue );
                }
            }
        }		
        #endregion
        /// <summary>
        /// When no other part of the class gives one of these hooks a body, the language removes
        /// the calls to it, and the setters behave as if that step were not there.
        /// </summary>
        partial void OnPhcIdChanging(ref string value);
        partial void OnPhcIdChanged();
        partial void OnCtvIdChanging(ref string value);
        partial void OnCtvIdChanged();
        partial void OnPhcUnitChanging(ref string value);
        partial void OnPhcUnitChanged();
        partial void OnPhcValueChanging(ref decimal? value);
        partial void OnPhcValueChanged();
        partial void OnPhcDeletedChanging(ref bool value);
        partial void OnPhcDeletedChanged();
        partial void OnParameterNameChanging(ref string value);
        partial void OnParameterNameChanged();
        partial void OnMinimumValueChanging(ref decimal? value);
        partial void OnMinimumValueChanged();
        partial void OnMaximumValueChanging(ref decimal? value);
        partial void OnMaximumValueChanged();
    }
}
