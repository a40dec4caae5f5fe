/*
 * Wraps one approve-change-request model in a bindable view model. Four string properties read
 * from the wrapped entity and write through to it, and each write can mark the record dirty and
 * raise a property-changed notice. The only constructor always creates a fresh entity, then runs
 * OnCreated and OnInitialised, in that order. Required-field rules for StatusId and Comment are
 * built in CreatePropertyValidations, and partial hooks around every setter let another part of
 * the class adjust or react to values.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using EvraTo.Framework.Common.Interface;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeManagementOfChange
{
    public partial class OfficeMocApproveChangeRequestViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.OfficeMoc.OfficeMocApproveChangeRequest>
    {
        #region Model Properties

        /// <summary>
        /// While no entity is wrapped, the getter returns null and the setter drops the value
        /// without raising any notice.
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
                    // The hook takes the value by reference, so it can replace the incoming value
                    // before it is compared and stored.
                    this.OnMsaIdChanging(ref value);
                    // object.Equals compares strings by value and treats two nulls as equal, so
                    // setting the same text again skips the write, the dirty mark and the Changed
                    // hook.
                    if (!object.Equals(this.Entity.MsaId, value))
                    {
                        this.Entity.MsaId = value;
                        this.AddConditionalIsDirty();
                        this.OnMsaIdChanged();
                    }
                    // The notice is raised even when nothing changed, as long as an entity is
                    // wrapped.
                    this.RaisePropertyChanged(() => this.MsaId);
                }
            }
        }

        [SuppressMessage("Runtime Code Coverage", "1306:AddComWrapper.", Justification = "ReSharper generated code -- manual intervention is not possible")]
        public string ModId
        {
            get
            {
                return this.Entity != null ? this.Entity.ModId : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnModIdChanging(ref value);
                    if (!object.Equals(this.Entity.ModId, value))
                    {
                        this.Entity.ModId = value;
                        // AddConditionalIsDirty runs only on a real change and before the Changed
                        // hook, so that hook sees the entity already updated.
                        this.AddConditionalIsDirty();
                        this.OnModIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.ModId);
                }
            }
        }

        [SuppressMessage("Runtime Code Coverage", "1306:AddComWrapper.", Justification = "ReSharper generated code -- manual intervention is not possible")]
        public string Comment
        {
            get
            {
                return this.Entity != null ? this.Entity.Comment : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCommentChanging(ref value);
                    if (!object.Equals(this.Entity.Comment, value))
                    {
                        this.Entity.Comment = value;
                        this.AddConditionalIsDirty();
                        this.OnCommentChanged();
                    }
                    this.RaisePropertyChanged(() => this.Comment);
                }
            }
        }

        [SuppressMessage("Runtime Code Coverage", "1306:AddComWrapper.", Justification = "ReSharper generated code -- manual intervention is not possible")]
        public string StatusId
        {
            get
            {
                return this.Entity != null ? this.Entity.StatusId : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    // The changing hook runs before the comparison, so any value it rewrites is
                    // what gets validated.
                    this.OnStatusIdChanging(ref value);
                    // Example: with "A" stored, setting "A" stores nothing, while setting "B"
                    // stores it, calls AddConditionalIsDirty, then OnStatusIdChanged.
                    if (!object.Equals(this.Entity.StatusId, value))
                    {
                        this.Entity.StatusId = value;
                        this.AddConditionalIsDirty();
                        this.OnStatusIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.StatusId);
                }
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// A new empty entity is always wrapped, so StatusId and Comment start as null, which the
        /// rules below reject until they are filled in.
        /// </summary>
        public OfficeMocApproveChangeRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Framework.Common.Model.Marine.OfficeMoc.OfficeMocApproveChangeRequest(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so initialisation code can rely on anything the
            // creation hook sets up.
            this.OnCreated();
            // The rules in CreatePropertyValidations are registered only if a partial hook calls
            // it, because nothing shown here does.
            OnInitialised();
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// Whitespace-only input counts as missing. An empty message string means the property is
        /// valid.
        /// </summary>
        void CreatePropertyValidations()
        {
            // A null, empty or blank StatusId fails, so the user must pick a status.
            this.AddPropertyValidation(() => this.StatusId, () => string.IsNullOrWhiteSpace(StatusId)?"Please select any status type":string.Empty);
            // Comment is required in the same way. Spaces alone do not pass.
            this.AddPropertyValidation(() => this.Comment, () => string.IsNullOrWhiteSpace(Comment)?"Please Add Comments":string.Empty);
        }
        #endregion
        /// <summary>
        /// Calls to a partial method that has no implementing body are removed, so these setters do
        /// no extra work until another part of the class supplies one.
        /// </summary>
        partial void OnMsaIdChanging(ref string value);
        partial void OnMsaIdChanged();
        partial void OnModIdChanging(ref string value);
        partial void OnModIdChanged();
        partial void OnCommentChanging(ref string value);
        partial void OnCommentChanged();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
    }
}
