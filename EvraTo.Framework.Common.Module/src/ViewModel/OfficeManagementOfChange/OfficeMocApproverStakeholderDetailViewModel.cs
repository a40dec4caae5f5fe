/*
 * Wraps one approver or stakeholder detail row for binding. Eleven properties pass through to the
 * wrapped entity with the same pattern: change check, dirty mark, then notify. Status and
 * IsPending are kept only in this view model. The four constructors form two chains: two wrap an
 * entity the caller provides and run only OnInitialised, and two create a fresh entity and run
 * OnCreated, then OnInitialised. The shorter form in each chain passes true for
 * isStartMarkingDirty, and partial Changing and Changed hooks around each setter let another part
 * of the class rewrite incoming values or react after a stored change.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Diagnostics.CodeAnalysis;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeManagementOfChange
{
    public partial class OfficeMOCApproverStakeholderDetailViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.OfficeManagementOfChange.OfficeMOCApproverStakeholderDetail>
    {
        #region Model Properties

        /// <summary>
        /// Like every entity-backed property here, the getter returns null when no entity is
        /// wrapped, and the setter then ignores the value and raises nothing.
        /// </summary>
        [SuppressMessage("Runtime Code Coverage", "1306:AddComWrapper.", Justification = "ReSharper generated code -- manual intervention is not possible")]
        public string MsaId
        {
            get
            {
                return this.Entity != null ? this.Entity.MsaId : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    // The value goes to the hook by ref, so a hook body may swap in another value,
                    // and the swapped value is the one compared and stored.
                    this.OnMsaIdChanging(ref value);
                    if (!object.Equals(this.Entity.MsaId, value))
                    {
                        this.Entity.MsaId = value;
                        this.AddConditionalIsDirty();
                        this.OnMsaIdChanged();
                    }
                    // Raised on every set while an entity exists, including a set to the same
                    // value, so bound controls are told even when nothing was stored.
                    this.RaisePropertyChanged(() => this.MsaId);
                }
            }
        }

        [SuppressMessage("Runtime Code Coverage", "1306:AddComWrapper.", Justification = "ReSharper generated code -- manual intervention is not possible")]
        public string VesselId
        {
            get
            {
                return this.Entity != null ? this.Entity.VesselId : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVesselIdChanging(ref value);
                    // Only a value that differs from the stored one reaches the entity,
                    // AddConditionalIsDirty and OnVesselIdChanged.
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                        this.OnVesselIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        [SuppressMessage("Runtime Code Coverage", "1306:AddComWrapper.", Justification = "ReSharper generated code -- manual intervention is not possible")]
        public string MoaId
        {
            get
            {
                return this.Entity != null ? this.Entity.MoaId : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnMoaIdChanging(ref value);
                    if (!object.Equals(this.Entity.MoaId, value))
                    {
                        this.Entity.MoaId = value;
                        this.AddConditionalIsDirty();
                        this.OnMoaIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.MoaId);
                }
            }
        }

        [SuppressMessage("Runtime Code Coverage", "1306:AddComWrapper.", Justification = "ReSharper generated code -- manual intervention is not possible")]
        public string SsmId
        {
            get
            {
                return this.Entity != null ? this.Entity.SsmId : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnSsmIdChanging(ref value);
                    if (!object.Equals(this.Entity.SsmId, value))
                    {
                        this.Entity.SsmId = value;
                        this.AddConditionalIsDirty();
                        this.OnSsmIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.SsmId);
                }
            }
        }

        [SuppressMessage("Runtime Code Coverage", "1306:AddComWrapper.", Justification = "ReSharper generated code -- manual intervention is not possible")]
        public string ReferenceId
        {
            get
            {
                return this.Entity != null ? this.Entity.ReferenceId : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnReferenceIdChanging(ref value);
                    // Two nulls compare equal here, so clearing an already-null ReferenceId
                    // neither marks the record dirty nor calls OnReferenceIdChanged.
                    if (!object.Equals(this.Entity.ReferenceId, value))
                    {
                        this.Entity.ReferenceId = value;
                        this.AddConditionalIsDirty();
                        this.OnReferenceIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.ReferenceId);
                }
            }
        }

        [SuppressMessage("Runtime Code Coverage", "1306:AddComWrapper.", Justification = "ReSharper generated code -- manual intervention is not possible")]
        public string TextValue
        {
            get
            {
                return this.Entity != null ? this.Entity.TextValue : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnTextValueChanging(ref value);
                    // The comparison is exact and case-sensitive, so "abc" over "ABC" counts as a
                    // change and marks the record dirty.
                    if (!object.Equals(this.Entity.TextValue, value))
                    {
                        this.Entity.TextValue = value;
                        this.AddConditionalIsDirty();
                        this.OnTextValueChanged();
                    }
                    this.RaisePropertyChanged(() => this.TextValue);
                }
            }
        }

        /// <summary>
        /// A deleted flag on the entity. It reads as false while no entity is wrapped.
        /// </summary>
        [SuppressMessage("Runtime Code Coverage", "1306:AddComWrapper.", Justification = "ReSharper generated code -- manual intervention is not possible")]
        public bool IsDeleted
        {
            get
            {
                // default(bool) is false, so an unwrapped row looks not deleted.
                return this.Entity != null ? this.Entity.IsDeleted : default(bool);
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnIsDeletedChanging(ref value);
                    // For a bool, object.Equals compares the boxed values, so setting true over a
                    // stored true is not a change. Example: with false stored, setting true stores
                    // it, calls AddConditionalIsDirty and OnIsDeletedChanged, then raises the
                    // notice.
                    if (!object.Equals(this.Entity.IsDeleted, value))
                    {
                        // The setter only flips the flag on the entity, and nothing here removes
                        // the row from anywhere.
                        this.Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                        this.OnIsDeletedChanged();
                    }
                    this.RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        /// <summary>
        /// Comments here is plural and separate from the single Comment used on the approval
        /// decision.
        /// </summary>
        [SuppressMessage("Runtime Code Coverage", "1306:AddComWrapper.", Justification = "ReSharper generated code -- manual intervention is not possible")]
        public string Comments
        {
            get
            {
                return this.Entity != null ? this.Entity.Comments : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCommentsChanging(ref value);
                    // Comments follows the same rule as the other strings: an identical value
                    // leaves the dirty state alone, but the notice below still fires.
                    if (!object.Equals(this.Entity.Comments, value))
                    {
                        this.Entity.Comments = value;
                        this.AddConditionalIsDirty();
                        this.OnCommentsChanged();
                    }
                    this.RaisePropertyChanged(() => this.Comments);
                }
            }
        }

        [SuppressMessage("Runtime Code Coverage", "1306:AddComWrapper.", Justification = "ReSharper generated code -- manual intervention is not possible")]
        public string Role
        {
            get
            {
                return this.Entity != null ? this.Entity.Role : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnRoleChanging(ref value);
                    // Role is stored exactly as given after the Changing hook, with no trimming or
                    // checks in this class.
                    if (!object.Equals(this.Entity.Role, value))
                    {
                        this.Entity.Role = value;
                        this.AddConditionalIsDirty();
                        this.OnRoleChanged();
                    }
                    this.RaisePropertyChanged(() => this.Role);
                }
            }
        }

        [SuppressMessage("Runtime Code Coverage", "1306:AddComWrapper.", Justification = "ReSharper generated code -- manual intervention is not possible")]
        public string Office
        {
            get
            {
                return this.Entity != null ? this.Entity.Office : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnOfficeChanging(ref value);
                    // Office has no validation rule here, so null or blank text is stored like any
                    // other value.
                    if (!object.Equals(this.Entity.Office, value))
                    {
                        this.Entity.Office = value;
                        this.AddConditionalIsDirty();
                        this.OnOfficeChanged();
                    }
                    this.RaisePropertyChanged(() => this.Office);
                }
            }
        }

        [SuppressMessage("Runtime Code Coverage", "1306:AddComWrapper.", Justification = "ReSharper generated code -- manual intervention is not possible")]
        public string Name
        {
            get
            {
                return this.Entity != null ? this.Entity.Name : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    // As with the other properties, the entity is updated before OnNameChanged
                    // runs, so that hook reads the new Name.
                    this.OnNameChanging(ref value);
                    if (!object.Equals(this.Entity.Name, value))
                    {
                        this.Entity.Name = value;
                        this.AddConditionalIsDirty();
                        this.OnNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.Name);
                }
            }
        }

        #endregion

        /// <summary>
        /// Display-only state. Set raises a notice only on a real change and does not touch the
        /// dirty tracking.
        /// </summary>
        private string _status;

        public string Status
        {
            get { return _status; }
            // Set gets the field by reference, so the new value is written into _status, and no
            // AddConditionalIsDirty call is made, so a change to Status does not mark the record
            // dirty.
            set { Set(() => Status, ref _status, value); }
        }
        /// <summary>
        /// Display-only pending flag. It is not taken from the entity, so it stays false until the
        /// owner sets it.
        /// </summary>
        private bool _isPending;

        public bool IsPending
        {
            get { return _isPending; }
            // The value lives only in this view model, so a new view model built over the same
            // entity starts again with false.
            set { Set(() => IsPending, ref _isPending, value); }
        }

        #region Constructors

        /// <summary>
        /// Wraps a new, empty detail entity, so every string property starts as null until it is
        /// filled in.
        /// </summary>
        public OfficeMOCApproverStakeholderDetailViewModel(EvraTo.Contracts.Custom.OfficeManagementOfChange.OfficeMOCApproverStakeholderDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Uses the caller's entity as given and passes false as the third base argument, where the
        /// creating constructors pass true, and it does not run OnCreated.
        /// </summary>
        public OfficeMOCApproverStakeholderDetailViewModel(EvraTo.Contracts.Custom.OfficeManagementOfChange.OfficeMOCApproverStakeholderDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Chains to the next constructor with isStartMarkingDirty set to true.
        /// </summary>
        public OfficeMOCApproverStakeholderDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Builds a fresh entity, so every string property starts as null and IsDeleted as false,
        /// and OnCreated runs before OnInitialised.
        /// </summary>
        public OfficeMOCApproverStakeholderDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Contracts.Custom.OfficeManagementOfChange.OfficeMOCApproverStakeholderDetail(), context, true, isStartMarkingDirty, true)
        {
            this.OnCreated();
            OnInitialised();
        }
        #endregion
        /// <summary>
        /// A Changing hook with a body can rewrite the incoming value, and a Changed hook runs only
        /// after a real change has been stored. Hooks left without a body have their calls removed.
        /// </summary>
        partial void OnMsaIdChanging(ref string value);
        partial void OnMsaIdChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnMoaIdChanging(ref string value);
        partial void OnMoaIdChanged();
        partial void OnSsmIdChanging(ref string value);
        partial void OnSsmIdChanged();
        partial void OnReferenceIdChanging(ref string value);
        partial void OnReferenceIdChanged();
        partial void OnTextValueChanging(ref string value);
        partial void OnTextValueChanged();
        /// <summary>
        /// The only hook pair that takes a bool. If the Changing body resets the value to the one
        /// already stored, the setter skips the write, the dirty mark and OnIsDeletedChanged.
        /// </summary>
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
        partial void OnCommentsChanging(ref string value);
        partial void OnCommentsChanged();
        partial void OnRoleChanging(ref string value);
        partial void OnRoleChanged();
        partial void OnOfficeChanging(ref string value);
        partial void OnOfficeChanged();
        partial void OnNameChanging(ref string value);
        partial void OnNameChanged();
    }
}
