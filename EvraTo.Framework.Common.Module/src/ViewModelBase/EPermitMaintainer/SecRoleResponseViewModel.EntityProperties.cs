/*
 * Exposes a SecRoleResponse entity to bindings through four string properties, each delegating to
 * the Entity kept by BaseEntityWrapper. Every setter lets a changing hook rewrite the value by
 * reference and compares the result with the entity's value. Only on a difference does it store
 * the value, call AddConditionalIsDirty and run the changed hook, and the notification follows in
 * every case where an entity exists. The class is declared partial, so other declarations can add
 * members to it. Its constructors pick the new-or-existing flag and when dirty tracking starts.
 */
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;
using Microsoft.Practices.ObjectBuilder2;
using System.Windows;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Marine.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EPermitMaintainer
{
    /// <summary>
    /// ViewModel for SecRoleResponse entity.
    /// </summary>
    public partial class SecRoleResponseViewModel : BaseEntityWrapper<SecRoleResponse>
    {
        /// <summary>
        /// The Role Id of the entity.
        /// </summary>
        public string RoleId
        {
            // Null is returned when no entity is wrapped.
            get { return Entity != null ? Entity.RoleId : null; }
            set
            {
                // Assignments made while Entity is null are ignored entirely, including the
                // notification.
                if (Entity != null)
                {
                    // Runs before the comparison, so a value the hook rewrites is what gets
                    // checked and stored.
                    OnRoleIdChanging(ref value);
                    // Strings compare by content, and null equals null; a matching value leaves
                    // the entity and the dirty state as they were.
                    if (!object.Equals(Entity.RoleId, value))
                    {
                        Entity.RoleId = value;
                        AddConditionalIsDirty();
                        OnRoleIdChanged();
                    }
                    // Raised even for an unchanged value.
                    RaisePropertyChanged(() => RoleId);
                }
            }
        }
        /// <summary>
        /// Empty hook pair; the changing hook could rewrite the value through ref, and the changed
        /// hook fires only after a real write.
        /// </summary>
        private void OnRoleIdChanging(ref string value) { }

        private void OnRoleIdChanged() { }

        /// <summary>
        /// The Role Name of the entity.
        /// </summary>
        public string RoleName
        {
            get { return Entity != null ? Entity.RoleName : null; }
            set
            {
                if (Entity != null)
                {
                    OnRoleNameChanging(ref value);
                    if (!object.Equals(Entity.RoleName, value))
                    {
                        Entity.RoleName = value;
                        AddConditionalIsDirty();
                        OnRoleNameChanged();
                    }
                    RaisePropertyChanged(() => RoleName);
                }
            }
        }
        private void OnRoleNameChanging(ref string value) { }

        private void OnRoleNameChanged() { }

        /// <summary>
        /// The Startup Module Identifier of the entity.
        /// </summary>
        public string StartupModuleIdentifier
        {
            get { return Entity != null ? Entity.StartupModuleIdentifier : null; }
            set
            {
                if (Entity != null)
                {
                    OnStartupModuleIdentifierChanging(ref value);
                    if (!object.Equals(Entity.StartupModuleIdentifier, value))
                    {
                        Entity.StartupModuleIdentifier = value;
                        AddConditionalIsDirty();
                        OnStartupModuleIdentifierChanged();
                    }
                    RaisePropertyChanged(() => StartupModuleIdentifier);
                }
            }
        }
        private void OnStartupModuleIdentifierChanging(ref string value) { }

        private void OnStartupModuleIdentifierChanged() { }

        /// <summary>
        /// The Startup Module Name of the entity.
        /// </summary>
        public string StartupModuleName
        {
            get { return Entity != null ? Entity.StartupModuleName : null; }
            set
            {
                if (Entity != null)
                {
                    OnStartupModuleNameChanging(ref value);
                    if (!object.Equals(Entity.StartupModuleName, value))
                    {
                        Entity.StartupModuleName = value;
                        AddConditionalIsDirty();
                        OnStartupModuleNameChanged();
                    }
                    RaisePropertyChanged(() => StartupModuleName);
                }
            }
        }
        private void OnStartupModuleNameChanging(ref string value) { }

        private void OnStartupModuleNameChanged() { }
        /// <summary>
        /// These hooks take a nullable bool by reference and, like the others, have empty bodies.
        /// </summary>
        private void OnApplicableForVesselChanging(ref bool? value) { }

        private void OnApplicableForVesselChanged() { }
        private void OnDefaultRoleForVesselChanging(ref bool? value) { }

        private void OnDefaultRoleForVesselChanged() { }

        /// <summary>
        /// Wraps an existing entity as not new, with validation on property change; calls
        /// OnInitialised but not OnCreated.
        /// </summary>
        public SecRoleResponseViewModel(SecRoleResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, isNew: false, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Dirty marking starts immediately.
        /// </summary>
        public SecRoleResponseViewModel(SecRoleResponse entity, INavigationContext context)
            : this(entity, context, true) { }

        /// <summary>
        /// Creates an empty SecRoleResponse flagged as new, then runs OnCreated followed by
        /// OnInitialised.
        /// </summary>
        public SecRoleResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SecRoleResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// The fresh entity is routed through the existing-entity constructor, so isNew is false
        /// and OnCreated never runs.
        /// </summary>
        public SecRoleResponseViewModel(INavigationContext context)
            : this(new SecRoleResponse(), context, true) { }

        /// <summary>
        /// Passes no entity to the base and runs neither hook.
        /// </summary>
        public SecRoleResponseViewModel() : base() { }

        private void OnCreated() { }

        private void OnInitialised() { }
    }
}
