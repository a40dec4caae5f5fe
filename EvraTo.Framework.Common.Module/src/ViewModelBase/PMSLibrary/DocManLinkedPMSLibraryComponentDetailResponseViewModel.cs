/*
 * Wraps a DocManLinkedPMSLibraryComponentDetailResponse entity as a bindable view model whose six
 * string properties read from and write straight through to the entity. Each setter first calls a
 * Changing hook that may rewrite the incoming value, then compares it with the stored value. Only
 * on a real change does it write, call AddConditionalIsDirty and call a Changed hook, and it
 * raises a property-changed notification whenever an entity is present. Constructors either wrap a
 * supplied entity or build an empty one, and every hook here is an empty private method.
 */
using System;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PMSLibrary;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.PMSLibrary
{
    public class DocManLinkedPMSLibraryComponentDetailResponseViewModel : BaseEntityWrapper<DocManLinkedPMSLibraryComponentDetailResponse>
    {
        #region Constructors

        /// <summary>
        /// Wraps an existing entity, so base receives false as its third argument, whereas the
        /// constructor that builds its own entity passes true; OnInitialised runs after base
        /// construction.
        /// </summary>
        public DocManLinkedPMSLibraryComponentDetailResponseViewModel(DocManLinkedPMSLibraryComponentDetailResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public DocManLinkedPMSLibraryComponentDetailResponseViewModel(DocManLinkedPMSLibraryComponentDetailResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Builds a blank entity, and OnCreated runs before OnInitialised; this is the only
        /// constructor that calls OnCreated.
        /// </summary>
        public DocManLinkedPMSLibraryComponentDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new DocManLinkedPMSLibraryComponentDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Chains through the entity-wrapping constructor rather than the one above, so base gets
        /// false as its third argument and OnCreated is not called; only OnInitialised runs.
        /// </summary>
        public DocManLinkedPMSLibraryComponentDetailResponseViewModel(INavigationContext context) : this(new DocManLinkedPMSLibraryComponentDetailResponse(), context, true)
        {
        }

        /// <summary>
        /// Runs the base parameterless constructor and neither hook; the getters return null and
        /// the setters ignore writes whenever Entity is null.
        /// </summary>
        public DocManLinkedPMSLibraryComponentDetailResponseViewModel()
        {
        }

        #endregion Constructors 

        #region Public API
        public string PtrId 
        {
            get { return Entity != null ? Entity.PtrId : null; }
            set 
            {
                // With no entity the assignment is dropped silently and no notification is raised.
                if (Entity != null)
                {
                    // The hook takes value by ref, so it can replace the incoming value before the
                    // comparison and the write use it.
                    OnPtrIdChanging(ref value);
                    // Static Object.Equals tolerates nulls and compares string text, so assigning
                    // null over null or identical text skips the write, the dirty call and
                    // OnPtrIdChanged.
                    if(!Object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                        OnPtrIdChanged();
                    }
                    // Raised even when the value did not change, so bound views are refreshed on
                    // every assignment to an existing entity.
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        public string ComponentName
        {
            get { return Entity != null ? Entity.ComponentName : null; }
            set 
            {
                if (Entity != null)
                {
                    OnComponentNameChanging(ref value);
                    if(!Object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                        OnComponentNameChanged();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public string ComponentCode
        {
            get { return Entity != null ? Entity.ComponentCode : null; }
            set 
            {
                if (Entity != null)
                {
                    OnComponentCodeChanging(ref value);
                    if(!Object.Equals(Entity.ComponentCode, value))
                    {
                        Entity.ComponentCode = value;
                        AddConditionalIsDirty();
                        OnComponentCodeChanged();
                    }
                    RaisePropertyChanged(() => ComponentCode);
                }
            }
        }

        public string MakerId
        {
            get { return Entity != null ? Entity.MakerId : null; }
            set 
            {
                if (Entity != null)
                {
                    OnMakerIdChanging(ref value);
                    if(!Object.Equals(Entity.MakerId, value))
                    {
                        Entity.MakerId = value;
                        AddConditionalIsDirty();
                        OnMakerIdChanged();
                    }
                    RaisePropertyChanged(() => MakerId);
                }
            }
        }

        public string ModelType
        {
            get { return Entity != null ? Entity.ModelType : null; }
            set 
            {
                if (Entity != null)
                {
                    OnModelTypeChanging(ref value);
                    if(!Object.Equals(Entity.ModelType, value))
                    {
                        Entity.ModelType = value;
                        AddConditionalIsDirty();
                        OnModelTypeChanged();
                    }
                    RaisePropertyChanged(() => ModelType);
                }
            }
        }

        public string MakerName
        {
            get { return Entity != null ? Entity.MakerName : null; }
            set 
            {
                if (Entity != null)
                {
                    OnMakerNameChanging(ref value);
                    if(!Object.Equals(Entity.MakerName, value))
                    {
                        Entity.MakerName = value;
                        AddConditionalIsDirty();
                        OnMakerNameChanged();
                    }
                    RaisePropertyChanged(() => MakerName);
                }
            }
        }

        #endregion Public API

        #region Partial methods

        /// <summary>
        /// All hook bodies are empty, so the properties behave as plain pass-throughs to the
        /// entity.
        /// </summary>
        private void OnCreated() { }
        private void OnInitialised() { }

        /// <summary>
        /// Changing hooks receive the proposed value by ref, and the Changed hooks run only after
        /// the entity has actually been updated.
        /// </summary>
        private void OnModelTypeChanging(ref string value) { }
        private void OnModelTypeChanged() { }

        private void OnMakerNameChanging(ref string value) { }
        private void OnMakerNameChanged() { }

        private void OnMakerIdChanging(ref string value) { }
        private void OnMakerIdChanged() { }

        private void OnComponentCodeChanging(ref string value) { }
        private void OnComponentCodeChanged() { }

        private void OnComponentNameChanging(ref string value) { }
        private void OnComponentNameChanged() { }

        private void OnPtrIdChanging(ref string value) { }
        private void OnPtrIdChanged() { }

        #endregion Partial methods 

    }
}
