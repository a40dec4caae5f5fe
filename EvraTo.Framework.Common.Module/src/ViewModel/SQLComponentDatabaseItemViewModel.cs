/*
 * Wraps a SQLComponentDatabaseContract so that nine of its string fields can be bound and edited,
 * and adds two merge properties that live only in the view model. Each entity-backed setter does
 * nothing when no entity is wrapped. Otherwise it first passes the value through its Changing
 * hook, then writes to the entity, marks dirty and calls its Changed hook only when the value
 * differs. It raises a property-changed notification either way. The merge properties use the base
 * Set helper and mark dirty only while IsMarkDirty is on. Constructors either wrap a given
 * contract or create an empty one, then run the initialisation hooks.
 */
using System;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel
{
    /// <summary>
    /// The 'ViewModelBase' class
    /// </summary>
    public class SQLComponentDatabaseItemViewModel : BaseEntityWrapper<SQLComponentDatabaseContract>
    {

        #region Properties

        #region PtrId

        /// <summary>
        /// Setup accessor for PtrId.
        /// </summary>
        public string PtrId
        {
            // With no wrapped entity the getter returns null instead of throwing, so bindings can
            // read it before an entity is present.
            get { return Entity == null ? null : Entity.PtrId; }
            set
            {
                // Without an entity the assignment is dropped silently: nothing is stored and no
                // notification is raised.
                if (Entity != null)
                {
                    // The hook takes the value by reference and runs before the comparison, so any
                    // substitution it makes is what gets compared and stored; the hook below is
                    // empty, so the value passes through unchanged.
                    OnPtrIdChanging(ref value);

                    // object.Equals treats null and null as equal, so writing null over null, or
                    // "A" over "A", skips the store, the dirty mark and OnPtrIdChanged and goes
                    // straight to the notification.
                    if (!object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        // Dirty marking happens only after the entity has actually been changed,
                        // through the base's conditional path rather than AddIsDirty.
                        AddConditionalIsDirty();
                        OnPtrIdChanged();
                    }
                    // Raised even when the value was unchanged, so a bound view refreshes on every
                    // set made while an entity is wrapped.
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        #endregion

        #region VesId

        /// <summary>
        /// Setup accessor for VesId.
        /// </summary>
        public string VesId
        {
            // Same shape as PtrId: reads from the entity, or null when none is wrapped.
            get { return Entity == null ? null : Entity.VesId; }
            set
            {
                if (Entity != null)
                {
                    OnVesIdChanging(ref value);

                    // An equal value, including null over null, leaves the entity untouched and
                    // the item clean.
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        #endregion

        #region PtrCode

        /// <summary>
        /// Setup accessor for PtrCode.
        /// </summary>
        public string PtrCode
        {
            get { return Entity == null ? null : Entity.PtrCode; }
            set
            {
                if (Entity != null)
                {
                    OnPtrCodeChanging(ref value);

                    // Only a differing code reaches the store, the dirty mark and
                    // OnPtrCodeChanged.
                    if (!object.Equals(Entity.PtrCode, value))
                    {
                        Entity.PtrCode = value;
                        AddConditionalIsDirty();
                        OnPtrCodeChanged();
                    }
                    RaisePropertyChanged(() => PtrCode);
                }
            }
        }

        #endregion

        #region PtrName

        /// <summary>
        /// Setup accessor for PtrName.
        /// </summary>
        public string PtrName
        {
            get { return Entity == null ? null : Entity.PtrName; }
            set
            {
                if (Entity != null)
                {
                    OnPtrNameChanging(ref value);

                    if (!object.Equals(Entity.PtrName, value))
                    {
                        Entity.PtrName = value;
                        AddConditionalIsDirty();
                        OnPtrNameChanged();
                    }
                    RaisePropertyChanged(() => PtrName);
                }
            }
        }

        #endregion

        #region PgrId

        /// <summary>
        /// Setup accessor for PgrId.
        /// </summary>
        public string PgrId
        {
            get { return Entity == null ? null : Entity.PgrId; }
            set
            {
                if (Entity != null)
                {
                    OnPgrIdChanging(ref value);

                    // As with the other entity fields, the comparison uses the value after
                    // OnPgrIdChanging has run.
                    if (!object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                        OnPgrIdChanged();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }

        #endregion

        #region PptId

        /// <summary>
        /// Setup accessor for PptId.
        /// </summary>
        public string PptId
        {
            get { return Entity == null ? null : Entity.PptId; }
            set
            {
                if (Entity != null)
                {
                    OnPptIdChanging(ref value);

                    if (!object.Equals(Entity.PptId, value))
                    {
                        Entity.PptId = value;
                        AddConditionalIsDirty();
                        OnPptIdChanged();
                    }
                    RaisePropertyChanged(() => PptId);
                }
            }
        }

        #endregion

        #region PptType

        /// <summary>
        /// Setup accessor for PptType.
        /// </summary>
        public string PptType
        {
            get { return Entity == null ? null : Entity.PptType; }
            set
            {
                if (Entity != null)
                {
                    OnPptTypeChanging(ref value);

                    if (!object.Equals(Entity.PptType, value))
                    {
                        // The write goes straight into the wrapped contract, so anyone holding the
                        // same contract instance sees the new type.
                        Entity.PptType = value;
                        AddConditionalIsDirty();
                        OnPptTypeChanged();
                    }
                    RaisePropertyChanged(() => PptType);
                }
            }
        }

        #endregion

        #region PtrManufacturerId

        /// <summary>
        /// Setup accessor for PtrManufacturerId.
        /// </summary>
        public string PtrManufacturerId
        {
            get { return Entity == null ? null : Entity.PtrManufacturerId; }
            set
            {
                if (Entity != null)
                {
                    OnPtrManufacturerIdChanging(ref value);

                    if (!object.Equals(Entity.PtrManufacturerId, value))
                    {
                        Entity.PtrManufacturerId = value;
                        AddConditionalIsDirty();
                        OnPtrManufacturerIdChanged();
                    }
                    RaisePropertyChanged(() => PtrManufacturerId);
                }
            }
        }

        #endregion

        #region CmpName

        /// <summary>
        /// Setup accessor for CmpName.
        /// </summary>
        public string CmpName
        {
            get { return Entity == null ? null : Entity.CmpName; }
            set
            {
                if (Entity != null)
                {
                    OnCmpNameChanging(ref value);

                    if (!object.Equals(Entity.CmpName, value))
                    {
                        Entity.CmpName = value;
                        AddConditionalIsDirty();
                        OnCmpNameChanged();
                    }
                    // The notification fires after any store, so listeners read the updated
                    // CmpName.
                    RaisePropertyChanged(() => CmpName);
                }
            }
        }

        #endregion

        #region MergeComponentId

        /// <summary>
        /// Starts as an empty string rather than null and is kept in this view model, not in the
        /// wrapped contract.
        /// </summary>
        string _mergeComponentId = string.Empty;
        public string MergeComponentId
        {
            get => _mergeComponentId;
            set
            {
                // Set updates the field and raises the notification itself; the block runs only
                // when Set reports that the value changed.
                if (Set(() => MergeComponentId, ref _mergeComponentId, value))
                {
                    // Unlike the entity-backed properties, dirty marking here checks IsMarkDirty
                    // directly and then calls AddIsDirty.
                    if (IsMarkDirty)
                    {
                        AddIsDirty();
                    }
                }
            }
        }

        #endregion

        #region MergeComponentName

        string _mergeComponentName = string.Empty;
        public string MergeComponentName
        {
            get => _mergeComponentName;
            set
            {
                // Same rule as MergeComponentId: an unchanged name neither notifies through Set
                // nor marks dirty.
                if (Set(() => MergeComponentName, ref _mergeComponentName, value))
                {
                    if (IsMarkDirty)
                    {
                        AddIsDirty();
                    }
                }
            }
        }

        #endregion

        #endregion

        #region  Constructors
        /// <summary>
        /// The public constructor for wrapping an instance of the 'EvraTo.Framework.Common.Module.ViewModel.Data.SQLComponentDatabaseContract' class
        /// </summary>
        public SQLComponentDatabaseItemViewModel(EvraTo.Framework.Common.Module.ViewModel.Data.SQLComponentDatabaseContract entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// The public constructor for wrapping an instance of the 'EvraTo.Framework.Common.Module.ViewModel.Data.SQLComponentDatabaseContract' class
        /// </summary>
        public SQLComponentDatabaseItemViewModel(EvraTo.Framework.Common.Module.ViewModel.Data.SQLComponentDatabaseContract entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor, so the given contract is already wrapped; this path
            // passes false as the third base argument, where the creating constructor passes true.
            OnInitialised();
        }

        /// <summary>
        /// The public constructor for creating a new instance of the 'EvraTo.Framework.Common.Module.ViewModel.Data.SQLComponentDatabaseContract' class
        /// </summary>
        public SQLComponentDatabaseItemViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// The public constructor for creating a new instance of the 'EvraTo.Framework.Common.Module.ViewModel.Data.SQLComponentDatabaseContract' class
        /// </summary>
        public SQLComponentDatabaseItemViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Framework.Common.Module.ViewModel.Data.SQLComponentDatabaseContract(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs only when a fresh contract was made here, and always before
            // OnInitialised.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Calls neither OnCreated nor OnInitialised and passes no contract or context to the base.
        /// </summary>
        public SQLComponentDatabaseItemViewModel()
        {

        }
        #endregion

        #region Event Implementations

        /// <summary>
        /// Every hook in this region is empty; because the Changing hooks take the value by ref, a
        /// body added to one could rewrite the incoming value before its setter compares it.
        /// </summary>
        public void OnPtrIdChanging(ref String value) { }
        public void OnPtrIdChanged() { }
        public void OnVesIdChanging(ref String value) { }
        public void OnVesIdChanged() { }
        public void OnPtrCodeChanging(ref String value) { }
        public void OnPtrCodeChanged() { }
        public void OnPtrNameChanging(ref String value) { }
        public void OnPtrNameChanged() { }
        public void OnPgrIdChanging(ref String value) { }
        public void OnPgrIdChanged() { }
        public void OnPptIdChanging(ref String value) { }
        public void OnPptIdChanged() { }
        public void OnPptTypeChanging(ref String value) { }
        public void OnPptTypeChanged() { }
        public void OnPtrManufacturerIdChanging(ref String value) { }
        public void OnPtrManufacturerIdChanged() { }
        /// <summary>
        /// CmpName's hooks follow the same pairing: Changing before the comparison, Changed only
        /// after an actual store.
        /// </summary>
        public void OnCmpNameChanging(ref String value) { }
        public void OnCmpNameChanged() { }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Called by both the wrapping and the creating constructors, after construction is
        /// otherwise complete.
        /// </summary>
        void OnInitialised()
        {
        }

        /// <summary>
        /// Called only from the constructor that creates a new contract.
        /// </summary>
        void OnCreated()
        {
        }

        #endregion

    }
}
