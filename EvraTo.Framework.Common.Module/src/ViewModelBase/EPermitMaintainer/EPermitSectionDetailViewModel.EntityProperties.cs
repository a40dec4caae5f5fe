/*
 * Wraps one EPermitSectionDetail for editing. The entity-backed properties pass reads and writes
 * through to the entity, with a Changing hook, dirty marking, a Changed hook and a change
 * notification on each set. RoleList, IsInViewMode and the two applicability flags live only on
 * the view model, and IsApplicableNo pushes its value into the section's IsDeleted and, when it
 * turns on, into every role. The constructors that take a context let the base wrapper take the
 * entity first and then run OnInitialised, which builds the role list and the validations. The
 * fresh-entity constructors call OnCreated before that.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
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
using EvraTo.Framework.Common.Model.Marine.EPermitMaintainer;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EPermitMaintainer
{
    /// <summary>
    /// ViewModel for EPermitSectionDetail entity.
    /// </summary>
    public partial class EPermitSectionDetailViewModel : BaseEntityWrapper<EPermitSectionDetail>
    {

        /// <summary>
        /// The Section Id of the entity.
        /// </summary>
        public string EspId
        {
            // Reads null when no entity is wrapped, as after the parameterless constructor.
            get { return Entity != null ? Entity.EspId : null; }
            set
            {
                // Without an entity the assignment is dropped and no PropertyChanged is raised at
                // all.
                if (Entity != null)
                {
                    // The hook takes the value by ref, so the comparison and the write below see
                    // any value the hook substitutes.
                    OnEspIdChanging(ref value);
                    // object.Equals treats two nulls as equal. Assigning the current value skips
                    // the write, the dirty mark and the Changed hook, but PropertyChanged below
                    // still fires.
                    if (!object.Equals(Entity.EspId, value))
                    {
                        Entity.EspId = value;
                        // Dirty marking comes after the entity write and before the Changed hook,
                        // so the hook sees the model already updated and marked.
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
        /// The Plan Id of the entity.
        /// </summary>
        public string EpmId
        {
            get { return Entity != null ? Entity.EpmId : null; }
            set
            {
                if (Entity != null)
                {
                    OnEpmIdChanging(ref value);
                    if (!object.Equals(Entity.EpmId, value))
                    {
                        Entity.EpmId = value;
                        AddConditionalIsDirty();
                        OnEpmIdChanged();
                    }
                    RaisePropertyChanged(() => EpmId);
                }
            }
        }
        private void OnEpmIdChanging(ref string value) { }
        private void OnEpmIdChanged() { }

        /// <summary>
        /// The MlaIdSection of the entity.
        /// </summary>
        public string MlaIdSection
        {
            get { return Entity != null ? Entity.MlaIdSection : null; }
            set
            {
                if (Entity != null)
                {
                    OnMlaIdSectionChanging(ref value);
                    if (!object.Equals(Entity.MlaIdSection, value))
                    {
                        Entity.MlaIdSection = value;
                        AddConditionalIsDirty();
                        OnMlaIdSectionChanged();
                    }
                    RaisePropertyChanged(() => MlaIdSection);
                }
            }
        }
        private void OnMlaIdSectionChanging(ref string value) { }
        private void OnMlaIdSectionChanged() { }

        /// <summary>
        /// The Section Name of the entity.
        /// </summary>
        public string SectionName
        {
            get { return Entity != null ? Entity.SectionName : null; }
            set
            {
                if (Entity != null)
                {
                    OnSectionNameChanging(ref value);
                    if (!object.Equals(Entity.SectionName, value))
                    {
                        Entity.SectionName = value;
                        AddConditionalIsDirty();
                        OnSectionNameChanged();
                    }
                    RaisePropertyChanged(() => SectionName);
                }
            }
        }
        private void OnSectionNameChanging(ref string value) { }

        private void OnSectionNameChanged() { }

        /// <summary>
        /// The Esp Html of the entity.
        /// </summary>
        public string EspHtml
        {
            get { return Entity != null ? Entity.EspHtml : null; }
            set
            {
                if (Entity != null)
                {
                    OnEspHtmlChanging(ref value);
                    if (!object.Equals(Entity.EspHtml, value))
                    {
                        Entity.EspHtml = value;
                        AddConditionalIsDirty();
                        OnEspHtmlChanged();
                    }
                    RaisePropertyChanged(() => EspHtml);
                }
            }
        }
        private void OnEspHtmlChanging(ref string value) { }

        /// <summary>
        /// Called only when EspHtml actually changes, so assigning identical HTML does not refresh
        /// the commands.
        /// </summary>
        private void OnEspHtmlChanged()
        {
            // An HTML edit refreshes commands, which also invokes ExternalChanges and re-raises
            // RoleNamesList.
            RaiseCommandChanges();
        }

        /// <summary>
        /// The Is Deleted of the entity.
        /// </summary>
        public bool IsDeleted
        {
            // Reads false when no entity is wrapped.
            get { return Entity != null ? Entity.IsDeleted : default(bool); }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    // Both sides are boxed bools here, and object.Equals compares their values, so
                    // false to false counts as no change.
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
        private void OnEspSequenceNoChanging(ref int? value) { }

        private void OnEspSequenceNoChanged() { }

        /// <summary>
        /// The SsmId of the entity.
        /// </summary>
        public string SsmId
        {
            // Reads null without an entity, like the other string properties.
            get { return Entity != null ? Entity.SsmId : null; }
            set
            {
                if (Entity != null)
                {
                    OnSsmIdChanging(ref value);
                    // Same rule as EspId: an equal SsmId skips the write and the dirty mark but
                    // still notifies.
                    if (!object.Equals(Entity.SsmId, value))
                    {
                        Entity.SsmId = value;
                        AddConditionalIsDirty();
                        OnSsmIdChanged();
                    }
                    RaisePropertyChanged(() => SsmId);
                }
            }
        }

        private void OnSsmIdChanging(ref string value) { }

        private void OnSsmIdChanged() { }

        /// <summary>
        /// The RoleList of the entity.
        /// </summary>
        public CommonEPermitRoleMappingCollection RoleList
        {
            get
            {
                return _roleList;
            }
            set
            {
                // Replacing the list goes through Set only, so it is not written to the entity and
                // does not mark the model dirty.
                Set(() => RoleList, ref _roleList, value);
            }
        }
        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            // View state only; it raises PropertyChanged on a change and nothing else.
            set { Set(() => IsInViewMode, ref _isInViewMode, value); }
        }
        /// <summary>
        /// Yes and No are separate flags; neither setter clears the other.
        /// </summary>
        public bool IsApplicableYes
        {
            get { return _isApplicableYes; }
            set
            {
                // Set returns true only on a change, so dirty marking and command refresh happen
                // only then.
                if (Set(() => IsApplicableYes, ref _isApplicableYes, value))
                {
                    AddConditionalIsDirty();
                    RaiseCommandChanges();
                }
            }
        }
        /// <summary>
        /// Turning No on marks the section and, if there are any, all its roles as deleted.
        /// </summary>
        public bool IsApplicableNo
        {
            get { return _isApplicableNo; }
            set
            {
                if (Set(() => IsApplicableNo, ref _isApplicableNo, value))
                {
                    // The view model is marked dirty even when no entity is wrapped. In that case
                    // the IsDeleted assignment that follows does nothing.
                    AddConditionalIsDirty();
                    // The section's own IsDeleted follows No in both directions.
                    IsDeleted = _isApplicableNo;

                    // Roles are only soft-deleted when No becomes true; clearing No later restores
                    // the section but leaves its roles deleted.
                    if (_isApplicableNo && RoleList != null && RoleList.Any())
                    {
                        // Every role in the list gets the same value, which at this point is
                        // always true.
                        RoleList.ForEach(x => x.IsDeleted = _isApplicableNo);
                    }
                    // Commands are refreshed last, once IsDeleted and the roles hold their new
                    // values. For example, switching No from false to true sets IsDeleted true,
                    // deletes all roles, and only then refreshes.
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Wraps an existing entity as not new. OnCreated is not called on this path.
        /// </summary>
        public EPermitSectionDetailViewModel(EPermitSectionDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, isNew: false, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // Runs after the base constructor, so Entity and NavigationContext are already set
            // when the role list is built.
            OnInitialised();
        }

        /// <summary>
        /// Starts dirty marking straight away by passing true.
        /// </summary>
        public EPermitSectionDetailViewModel(EPermitSectionDetail entity, INavigationContext context)
            : this(entity, context, true) { }

        /// <summary>
        /// Builds a fresh, empty entity flagged as new.
        /// </summary>
        public EPermitSectionDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EPermitSectionDetail(), context, true, isStartMarkingDirty, true)
        {
            // The creation hook runs before initialisation, so anything it puts on the new entity
            // is visible when the role list and validations are built.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Starts dirty marking straight away by passing true.
        /// </summary>
        public EPermitSectionDetailViewModel(INavigationContext context)
            : this(context, true) { }

        /// <summary>
        /// Creates no role list and no validation, so RoleNamesList stays null and UpdateRoles
        /// cannot be used.
        /// </summary>
        public EPermitSectionDetailViewModel() : base() { }

        private void OnCreated() { }

        /// <summary>
        /// Both the wrapping constructors and the fresh-entity constructors call this.
        /// </summary>
        private void OnInitialised()
        {
            // The role list takes the EspId held at construction; later EspId changes are not
            // copied to it.
            InitialiseRoleList();
            CreateValidations();
        }

    }
}
