/*
 * Wraps a CopyLibraryChildComponent as an editable row with five string properties that pass
 * through to the entity. A real change of ComponentName or AlternativeNumber is reported to the
 * owner through the OnNameChanged and ExternalChanges callbacks. The other properties only mark
 * the row dirty. Each constructor that takes a context runs OnInitialised, which registers the
 * ComponentName validation. SetParentComponentName lets an owner push a parent name into the row
 * without dirtying it.
 */
#region Using Directives
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Marine.PMSComponent;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Windows;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.DataServiceContracts.Core;
#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase.MarineMaintenance
{
	/// <summary>
	/// Edits one child component being copied from a library. ComponentName is required and may not
	/// be blank.
	/// </summary>
	public partial class CopyLibraryChildComponentViewModel : BaseEntityWrapper<CopyLibraryChildComponent>
	{

        #region Event Handler
        #endregion

        #region Property Values
        /// <summary>
        /// Reads null without an entity; every property in this part repeats the write path below.
        /// </summary>
        public string ReferencePtrId
        {
            get { return Entity != null ? Entity.ReferencePtrId : null; }
            set
            {
                // Writes are dropped while no entity is wrapped, and no PropertyChanged is raised.
                if (Entity != null)
                {
                    OnReferencePtrIdChanging(ref value);
                    // Only a real change marks the row dirty and runs the changed hook; the
                    // notification below is raised either way.
                    if (!object.Equals(Entity.ReferencePtrId, value))
                    {
                        Entity.ReferencePtrId = value;
                        AddConditionalIsDirty();
                        OnReferencePtrIdChanged();
                    }
                    RaisePropertyChanged(() => ReferencePtrId);
                }
            }
        }        
        /// <summary>
        /// Pass-through with empty hooks, so a change only marks the row dirty.
        /// </summary>
        public string ReferenceParentPtrId
        {
            get { return Entity != null ? Entity.ReferenceParentPtrId : null; }
            set
            {
                if (Entity != null)
                {
                    OnReferenceParentPtrIdChanging(ref value);
                    if (!object.Equals(Entity.ReferenceParentPtrId, value))
                    {
                        Entity.ReferenceParentPtrId = value;
                        AddConditionalIsDirty();
                        OnReferenceParentPtrIdChanged();
                    }
                    RaisePropertyChanged(() => ReferenceParentPtrId);
                }
            }
        }        
        /// <summary>
        /// A real change runs OnNameChanged first and then ExternalChanges. Setting an equal value
        /// raises PropertyChanged only.
        /// </summary>
        public string ComponentName
        {
            get { return Entity != null ? Entity.ComponentName : null; }
            set
            {
                if (Entity != null)
                {
                    // The hook leaves the value as it is, so the stored name is exactly what was
                    // assigned, with any leading or trailing spaces kept.
                    OnComponentNameChanging(ref value);
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                        OnComponentNameChanged();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }        
        /// <summary>
        /// A real change raises ExternalChanges, not OnNameChanged.
        /// </summary>
        public string AlternativeNumber
        {
            get { return Entity != null ? Entity.AlternativeNumber : null; }
            set
            {
                if (Entity != null)
                {
                    OnAlternativeNumberChanging(ref value);
                    // A null and an empty string differ here, so replacing null with "" counts as
                    // a change and fires ExternalChanges.
                    if (!object.Equals(Entity.AlternativeNumber, value))
                    {
                        Entity.AlternativeNumber = value;
                        AddConditionalIsDirty();
                        OnAlternativeNumberChanged();
                    }
                    RaisePropertyChanged(() => AlternativeNumber);
                }
            }
        }
        /// <summary>
        /// Setting this marks the wrapper dirty. SetParentComponentName writes the same field
        /// without doing so.
        /// </summary>
        public string ParentComponentName
        {
            get { return Entity != null ? Entity.ParentComponentName : null; }
            set
            {
                if (Entity != null)
                {
                    OnParentComponentNameChanging(ref value);
                    if (!object.Equals(Entity.ParentComponentName, value))
                    {
                        Entity.ParentComponentName = value;
                        AddConditionalIsDirty();
                        OnParentComponentNameChanged();
                    }
                    RaisePropertyChanged(() => ParentComponentName);
                }
            }
        }        

        #endregion

        #region Constructors
        /// <summary>
        /// Wraps an existing entity with dirty marking started.
        /// </summary>
        public CopyLibraryChildComponentViewModel(CopyLibraryChildComponent entity, INavigationContext context)
           : this(entity, context, true) { }

        /// <summary>
        /// Passes false as the third base argument for an existing entity, where the new-entity
        /// constructor passes true.
        /// </summary>
        public CopyLibraryChildComponentViewModel(CopyLibraryChildComponent entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Fresh entity, dirty marking started.
        /// </summary>
        public CopyLibraryChildComponentViewModel(INavigationContext context)
           :this(context, true) { }

        /// <summary>
        /// Builds a fresh entity. Validation is still set up, because OnInitialised runs here as on
        /// the other paths.
        /// </summary>
        public CopyLibraryChildComponentViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CopyLibraryChildComponent(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated is empty, so only OnInitialised does work here.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// 
        /// This Constructor is for RadGrid. DO NOT REMOVE!!!! 
        /// 
        /// </summary>
        public CopyLibraryChildComponentViewModel()
        {
        }
        #endregion

        #region Event Methods
        /// <summary>
        /// Empty; runs only for a fresh entity.
        /// </summary>
        private void OnCreated()
        {
        }

        /// <summary>
        /// Every constructor except the parameterless one comes through here, so the name rule is
        /// registered once per instance.
        /// </summary>
        private void OnInitialised()
        {
            // Adds the ComponentName rule, whose message is an empty string when the name passes.
            CreateValidations();
        }
        private void OnAlternativeNumberChanging(ref string value) { }
        private void OnAlternativeNumberChanged()
        {
            // Runs only after the entity holds the new number and the row is marked dirty, so a
            // handler that reads the row sees the new value.
            this.RaiseExternalChanges();
        }
        private void OnComponentNameChanging(ref string value) { }
        private void OnComponentNameChanged()
        {
            // A handler on OnNameChanged receives this row; if it calls SetParentComponentName on
            // other rows, that does not re-enter this path, because that method skips the changed
            // hooks.
            this.RaiseOnNameChanged();
            this.RaiseExternalChanges();
        }
        private void OnReferenceParentPtrIdChanging(ref string value) { }
        private void OnReferenceParentPtrIdChanged() { }
        private void OnReferencePtrIdChanging(ref string value) { }
        private void OnReferencePtrIdChanged() { }
        /// <summary>
        /// ParentComponentName changes raise no callback, whether made through the setter or
        /// through SetParentComponentName.
        /// </summary>
        private void OnParentComponentNameChanging(ref string value) { }
        private void OnParentComponentNameChanged() { }

        #endregion
        #region Cleanup
        #endregion

    }
}
