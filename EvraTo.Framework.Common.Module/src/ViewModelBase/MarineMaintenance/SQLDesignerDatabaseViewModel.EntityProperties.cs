/*
 * Exposes the fields of a SQLDesignerDatabaseContract as bindable properties that read and write
 * straight through to the wrapped Entity. Each setter runs a changing hook that may alter the
 * incoming value and writes only when the value differs. After a write it marks the model dirty
 * and runs a changed hook, then it raises a property-changed notification. Constructors either
 * wrap a supplied contract or build a new empty one, then run the private hooks.
 */
using System;
using System.Xml.Serialization;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.DataServices.Shared;

namespace EvraTo.Framework.Common.Module.ViewModelBase.MarineMaintenance
{
    public partial class SQLDesignerDatabaseViewModel : BaseEntityWrapper<SQLDesignerDatabaseContract>
    {

        public string DesignerName
        {
            get
            {
                // Reads as null when no entity is wrapped.
                return (Entity == null) ? null : Entity.DesignerName;
            }

            set
            {
                // With no entity the assignment is dropped and no notification is raised.
                if (Entity != null)
                {
                    // The hook gets the value by reference, so it could replace it before the
                    // comparison below.
                    OnDesignerNameChanging(ref value);
                    // Object.Equals treats two nulls as equal, so assigning null over null neither
                    // writes nor marks dirty.
                    if (!Object.Equals(Entity.DesignerName, value))
                    {
                        Entity.DesignerName = value;
                        AddConditionalIsDirty();
                        OnDesignerNameChanged();
                    }
                    // This is raised even when nothing was written, so assigning the same name
                    // twice notifies twice.
                    this.RaisePropertyChanged(() => DesignerName);
                }
            }        
        }

        public string DesignerId
        {
            get
            {
                return (Entity == null) ? null : Entity.DesignerId;
            }

            set
            {
                if (Entity != null)
                {
                    OnDesignerIdChanging(ref value);
                    if (!Object.Equals(Entity.DesignerId, value))
                    {
                        Entity.DesignerId = value;
                        AddConditionalIsDirty();
                        OnDesignerIdChanged();
                    }
                    this.RaisePropertyChanged(() => DesignerId);
                }
            }        
        }

        public bool IsActive
        {
            get
            {
                // Reads false when no entity is wrapped, which looks the same as an inactive
                // entity.
                return (Entity == null) ? false : Entity.IsActive;
            }

            set
            {
                if (Entity != null)
                {
                    OnIsActiveChanging(ref value);
                    if (!Object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                        OnIsActiveChanged();
                    }
                    this.RaisePropertyChanged(() => IsActive);
                }
            }        
        }

        public string UpdatedBy
        {
            get
            {
                return (Entity == null) ? null : Entity.UpdatedBy;
            }

            set
            {
                if (Entity != null)
                {
                    OnUpdatedByChanging(ref value);
                    if (!Object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                        OnUpdatedByChanged();
                    }
                    this.RaisePropertyChanged(() => UpdatedBy);
                }
            }        
        }


        /// <summary>
        /// Wraps an existing contract and starts marking dirty by default.
        /// </summary>
        public SQLDesignerDatabaseViewModel(SQLDesignerDatabaseContract entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the base's third argument, where the new-contract path passes true, and
        /// skips OnCreated.
        /// </summary>
        public SQLDesignerDatabaseViewModel(SQLDesignerDatabaseContract entity, INavigationContext context, Boolean isStartMarkingDirty) :
            base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        public SQLDesignerDatabaseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a freshly built empty contract; OnCreated runs before OnInitialised, and both run
        /// after the base constructor.
        /// </summary>
        public SQLDesignerDatabaseViewModel(INavigationContext context, Boolean isStartMarkingDirty) :
            base(new SQLDesignerDatabaseContract(), context, true, isStartMarkingDirty, true)
        {
            this.OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// Implicitly uses the base's parameterless constructor and runs neither hook.
        /// </summary>
        public SQLDesignerDatabaseViewModel()
        {
        }


        /// <summary>
        /// OnInitialised runs from both constructors that reach the base with a contract; OnCreated
        /// runs only for a newly built one.
        /// </summary>
        private void OnInitialised() { }
        private void OnCreated() { }

        private void OnUpdatedOnChanging(ref System.Nullable<System.DateTime> value) { }
        private void OnUpdatedOnChanged() { }

        /// <summary>
        /// The by-ref parameter lets a body added here rewrite what the UpdatedBy setter stores.
        /// </summary>
        private void OnUpdatedByChanging(ref string value) { }
        private void OnUpdatedByChanged() { }

        private void OnIsActiveChanging(ref Boolean value) { }
        private void OnIsActiveChanged() { }

        private void OnDesignerIdChanging(ref string value) { }
        private void OnDesignerIdChanged() { }

        private void OnDesignerNameChanging(ref string value) { }
        private void OnDesignerNameChanged() { }
    }
}
