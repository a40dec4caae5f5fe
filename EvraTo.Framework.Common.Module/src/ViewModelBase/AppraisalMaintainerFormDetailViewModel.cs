/*
 * Wraps an AppraisalMaintainerFormDetail for editing. Property setters write through to the
 * entity, mark it dirty on real changes and raise notifications. A change to IsDefault also
 * invokes the IsDefaultFlagChanged callback with the new value. Saving goes through
 * UpdateAppraisalFormMaintainer rather than an add call, and CreateValidations defines rules
 * requiring a non-blank form name and version.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class AppraisalMaintainerFormDetailViewModel : BaseEntityWrapper<AppraisalMaintainerFormDetail>
    {

        /// <summary>
        /// This is a public field, so any holder can assign or replace the single callback. It is
        /// invoked only when IsDefault actually changes, not on every assignment.
        /// </summary>
        public Action<bool> IsDefaultFlagChanged;
        #region Properties
        [TrackThisProperty]
        public string AfmId
        {
            get => Entity?.AfmId;
            set
            {
                // Writes are dropped while Entity is null. Dirty marking happens only when the
                // value differs, but the notification below is raised on every assignment. The
                // other properties here follow the same pattern.
                if (Entity != null)
                {
                    if (!Equals(Entity.AfmId, value))
                    {
                        Entity.AfmId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AfmId);
                }
            }
        }

        public string FormName
        {
            get => Entity?.FormName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FormName, value))
                    {
                        Entity.FormName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FormName);
                }
            }
        }

        public string Status
        {
            get => Entity?.Status;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Status);
                }
            }
        }

        public bool? IsDefault
        {
            get => Entity?.IsDefault;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDefault, value))
                    {
                        Entity.IsDefault = value;
                        AddConditionalIsDirty();
                        // Called after the new value is stored, so the callback reads the updated
                        // IsDefault. It runs before the property notification is raised.
                        OnIsDefaultChanged();
                    }
                    RaisePropertyChanged(() => IsDefault);
                }
            }
        }
        public string Version
        {
            get => Entity?.Version;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Version, value))
                    {
                        Entity.Version = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Version);
                }
            }
        }
        public string VMSUrlLink
        {
            get => Entity?.VMSUrlLink;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VMSUrlLink, value))
                    {
                        Entity.VMSUrlLink = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VMSUrlLink);
                }
            }
        }

        public string QuestionsDesc
        {
            get => Entity?.QuestionsDesc;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.QuestionsDesc, value))
                    {
                        Entity.QuestionsDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => QuestionsDesc);
                }
            }
        }
        public string QuestionsTitle
        {
            get => Entity?.QuestionsTitle;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.QuestionsTitle, value))
                    {
                        Entity.QuestionsTitle = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => QuestionsTitle);
                }
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Wraps a new empty entity and passes isStartMarkingDirty through to the base before
        /// OnInitialised runs.
        /// </summary>
        public AppraisalMaintainerFormDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
                : base(new AppraisalMaintainerFormDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #endregion

        private void OnIsDefaultChanged()
        {
            // The null check skips the call when no callback is attached. GetValueOrDefault turns
            // a null IsDefault into false, so changing the flag from true to null reports false.
            if (IsDefaultFlagChanged != null)
            {
                IsDefaultFlagChanged(IsDefault.GetValueOrDefault());
            }
            
        }

        protected override async Task<UpdateResponse<AppraisalMaintainerFormDetail>> ExecuteSave(AppraisalMaintainerFormDetail entity, CancellationToken token)
        {
            // Unlike the form maintainer view model, saving calls the update method. True is
            // passed on every call and the response is returned unchanged.
            return await VMService.DataService.VesselOnboardCrewService.UpdateAppraisalFormMaintainer(entity, true, token);
        }

        private void CreateValidations()
        {
            // Uses the same two rules as the maintainer view model: a null, empty or whitespace
            // FormName or Version yields its message, otherwise null.
            AddPropertyValidation(() => FormName, () => string.IsNullOrWhiteSpace(FormName) ? "Appraisal type cannot be blank." : null);
            AddPropertyValidation(() => Version, () => string.IsNullOrWhiteSpace(Version) ? "Version number cannot be blank." : null);

        }

    }
}
