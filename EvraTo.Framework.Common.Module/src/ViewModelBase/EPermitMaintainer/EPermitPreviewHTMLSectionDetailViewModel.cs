/*
 * Wraps an EPermitPreviewHTMLSectionDetail entity for data binding, exposing five string
 * properties that read from and write to the Entity held by BaseEntityWrapper. Every setter
 * follows the same sequence. A changing hook may rewrite the value by reference, and the result is
 * compared with the entity's current value. Only on a real change does the setter store it, call
 * AddConditionalIsDirty and run a changed hook. The property-changed notification is raised either
 * way. The constructors decide whether the wrapper counts as new and whether dirty marking starts
 * at once, then run the initialisation hooks, which are empty here.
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
    /// ViewModel for EPermitPreviewHTMLSectionDetail entity.
    /// </summary>
    public class EPermitPreviewHTMLSectionDetailViewModel : BaseEntityWrapper<EPermitPreviewHTMLSectionDetail>
    {
        /// <summary>
        /// The Section Id of the entity.
        /// </summary>
        public string EspId
        {
            // Reads as null instead of throwing when no entity is wrapped.
            get { return Entity != null ? Entity.EspId : null; }
            set
            {
                // With a null Entity the assignment is dropped silently and no notification is
                // raised.
                if (Entity != null)
                {
                    // The hook receives the value by reference, so whatever it leaves in value is
                    // what gets compared and stored.
                    OnEspIdChanging(ref value);
                    // object.Equals treats two nulls as equal and compares strings by content, so
                    // assigning "A" over "A" skips the write, the dirty mark and the changed hook.
                    if (!object.Equals(Entity.EspId, value))
                    {
                        Entity.EspId = value;
                        AddConditionalIsDirty();
                        OnEspIdChanged();
                    }
                    // Raised even when the value did not change, as long as an entity is wrapped.
                    RaisePropertyChanged(() => EspId);
                }
            }
        }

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

        /// <summary>
        /// The SsmId of the entity.
        /// </summary>
        public string SsmId
        {
            get { return Entity != null ? Entity.SsmId : null; }
            set
            {
                if (Entity != null)
                {
                    OnSsmIdChanging(ref value);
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

        /// <summary>
        /// Wraps an existing entity as not new, with validation on property change turned on;
        /// OnInitialised runs but OnCreated does not.
        /// </summary>
        public EPermitPreviewHTMLSectionDetailViewModel(EPermitPreviewHTMLSectionDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, isNew: false, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Dirty marking starts immediately.
        /// </summary>
        public EPermitPreviewHTMLSectionDetailViewModel(EPermitPreviewHTMLSectionDetail entity, INavigationContext context)
            : this(entity, context, true) { }

        /// <summary>
        /// Builds a fresh entity flagged as new, then runs OnCreated before OnInitialised.
        /// </summary>
        public EPermitPreviewHTMLSectionDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EPermitPreviewHTMLSectionDetail(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Although it builds a fresh entity, it chains to the existing-entity constructor, so the
        /// wrapper gets isNew false and OnCreated is not called.
        /// </summary>
        public EPermitPreviewHTMLSectionDetailViewModel(INavigationContext context)
            : this(new EPermitPreviewHTMLSectionDetail(), context, true) { }

        /// <summary>
        /// Passes no entity to the base and runs neither hook.
        /// </summary>
        public EPermitPreviewHTMLSectionDetailViewModel() : base() { }

        private void OnCreated() { }

        private void OnInitialised() { }

        /// <summary>
        /// The changing hooks can replace the incoming value through ref before the equality check,
        /// and the changed hooks run only after the entity field was actually updated; all have
        /// empty bodies.
        /// </summary>
        private void OnEspIdChanging(ref string value) { }

        private void OnEspIdChanged() { }
        private void OnEpmIdChanged() { }
        private void OnEpmIdChanging(ref string value) { }

        private void OnMlaIdSectionChanged() { }
        private void OnMlaIdSectionChanging(ref string value) { }

        private void OnSectionNameChanged() { }
        private void OnSectionNameChanging(ref string value) { }

        private void OnSsmIdChanging(ref string value) { }

        private void OnSsmIdChanged() { }
    }
}
