/*
 * Wraps a FormDetail in a bindable view model. Three string properties read and write through to
 * the wrapped entity. ExecuteSave passes that entity to the vessel PMS data service, and
 * CreateValidationRules defines blank-field checks for FormName and TemplateId. Each setter writes
 * to the entity and marks it dirty only when the value differs, but raises property-changed
 * whenever an entity is present.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Model.VesselPMS;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class FormDetailViewModel : BaseEntityWrapper<FormDetail>
    {

        #region Properties

        public string FormId 
        {
            // Returns null instead of throwing while no entity is wrapped; the setter below then
            // does nothing at all, not even raising a change.
            get => Entity != null ? Entity.FormId : null;
            set
            {
                if (Entity != null)
                {
                    // Object.Equals compares strings by value and accepts null on either side, so
                    // assigning the same text again skips the dirty mark while property-changed is
                    // still raised below.
                    if (!Object.Equals(Entity.FormId, value))
                    {
                        Entity.FormId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FormId);
                }
               
            }
        }
        public string FormName 
        {
            get => Entity != null ? Entity.FormName : null;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FormName, value))
                    {
                        Entity.FormName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FormName);
                }

            }
        }

        public string TemplateId
        {
            get => Entity != null ? Entity.TemplateId : null;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TemplateId, value))
                    {
                        Entity.TemplateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateId);
                }

            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Always starts from a new, empty FormDetail; only isStartMarkingDirty comes from the
        /// caller, while the other flags passed to the base are fixed.
        /// </summary>
        public FormDetailViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new FormDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #endregion

        #region Functions

        #region Create Validations

        private void CreateValidationRules()
        {
            // Each rule returns a message when the field is null, empty or only whitespace, and an
            // empty string when the field is valid.
            AddPropertyValidation(() => FormName, () => string.IsNullOrWhiteSpace(FormName) ? "Name cannot be blank." : string.Empty);
            AddPropertyValidation(() => TemplateId, () => string.IsNullOrWhiteSpace(TemplateId) ? "Template cannot be blank." : string.Empty);
        }

        #endregion

        #region Save Operation

        protected override async Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<FormDetail>> ExecuteSave(FormDetail entity, CancellationToken token)
        {
            // The entity is sent as-is with RefetchAfterSave set to false, and the cancellation
            // token is forwarded to the service call.
            return await VMService.DataService.VesselPMSService.SaveFormDetail(new SaveFormDetailRequest() { FormDetailRequest = entity, RefetchAfterSave = false }, token);
        }
        #endregion
        #endregion
    }
}
