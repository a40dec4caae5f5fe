/*
 * Wraps an EPermitRoleDetail entity for data binding through four string properties and one bool
 * flag, each mapped directly onto the wrapped Entity. Each setter does nothing without an entity.
 * Otherwise it lets its changing hook adjust the value, writes and marks dirty only when the value
 * differs, runs the changed hook, and then always raises the property-changed notification. The
 * constructors choose between wrapping a supplied entity and creating a new one, and between
 * marking dirty at once or later.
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
using EvraTo.Framework.Common.Model.Marine.EPermitMaintainer;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EPermitMaintainer
{
    /// <summary>
    /// ViewModel for EPermitRoleDetail entity.
    /// </summary>
    public class EPermitRoleDetailViewModel : BaseEntityWrapper<EPermitRoleDetail>
    {
        /// <summary>
        /// The Id of the entity.
        /// </summary>
        public string EsrId
        {
            // Returns null when no entity is wrapped.
            get { return Entity != null ? Entity.EsrId : null; }
            set
            {
                // Without an entity the value is discarded and no notification is raised.
                if (Entity != null)
                {
                    // The hook runs first and may change value by reference, which alters what is
                    // compared and stored.
                    OnEsrIdChanging(ref value);
                    // Equal values, including null over null, skip the write,
                    // AddConditionalIsDirty and the changed hook.
                    if (!object.Equals(Entity.EsrId, value))
                    {
                        Entity.EsrId = value;
                        AddConditionalIsDirty();
                        OnEsrIdChanged();
                    }
                    // Fires whether or not the stored value changed.
                    RaisePropertyChanged(() => EsrId);
                }
            }
        }
        /// <summary>
        /// Hooks with empty bodies; the changing variant can rewrite the incoming value, and the
        /// changed variant runs only after a real write.
        /// </summary>
        private void OnEsrIdChanging(ref string value) { }

        private void OnEsrIdChanged() { }

        /// <summary>
        /// The Role Id of the entity.
        /// </summary>
        public string EsrRoleId
        {
            get { return Entity != null ? Entity.EsrRoleId : null; }
            set
            {
                if (Entity != null)
                {
                    OnEsrRoleIdChanging(ref value);
                    if (!object.Equals(Entity.EsrRoleId, value))
                    {
                        Entity.EsrRoleId = value;
                        AddConditionalIsDirty();
                        OnEsrRoleIdChanged();
                    }
                    RaisePropertyChanged(() => EsrRoleId);
                }
            }
        }
        private void OnEsrRoleIdChanging(ref string value) { }

        private void OnEsrRoleIdChanged() { }

        /// <summary>
        /// The Section Id of the entity.
        /// </summary>
        public string EspId
        {
            get { return Entity != null ? Entity.EspId : null; }
            set
            {
                if (Entity != null)
                {
                    OnEspIdChanging(ref value);
                    if (!object.Equals(Entity.EspId, value))
                    {
                        Entity.EspId = value;
                        AddConditionalIsDirty();
                        OnEspIdChanged();
                    }
                    RaisePropertyChanged(() => EspId);
                }
            }
        }
        private void OnEspIdChanging(ref string value) { }

        private void OnEspIdChanged() { }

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
        /// The Is Deleted of the entity.
        /// </summary>
        public bool IsDeleted
        {
            // default(bool) is false, so with no entity the record reads as not deleted.
            get { return Entity != null ? Entity.IsDeleted : default(bool); }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    // Both operands box to bool, so object.Equals compares the values, and
                    // assigning true over true leaves the dirty state untouched.
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        private void OnIsDeletedChanging(ref bool value) { }

        private void OnIsDeletedChanged() { }

        /// <summary>
        /// Treats the supplied entity as existing (isNew false) with validation on property change;
        /// runs OnInitialised only.
        /// </summary>
        public EPermitRoleDetailViewModel(EPermitRoleDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, isNew: false, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Dirty marking begins at once.
        /// </summary>
        public EPermitRoleDetailViewModel(EPermitRoleDetail entity, INavigationContext context)
            : this(entity, context, true) { }

        /// <summary>
        /// Creates a fresh entity flagged as new and runs OnCreated, then OnInitialised.
        /// </summary>
        public EPermitRoleDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EPermitRoleDetail(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Creates a fresh entity but goes through the existing-entity constructor, so isNew is
        /// false and OnCreated is skipped.
        /// </summary>
        public EPermitRoleDetailViewModel(INavigationContext context)
            : this(new EPermitRoleDetail(), context, true) { }

        /// <summary>
        /// Supplies no entity to the base and runs no hooks.
        /// </summary>
        public EPermitRoleDetailViewModel() : base() { }

        private void OnCreated() { }

        private void OnInitialised() { }
    }
}
