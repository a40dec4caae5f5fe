/*
 * Wraps a CrewContractTemplateMain for editing, binding the template's id, name, sequence,
 * contract type, file name, cancellation flag and dynamic-signature-position flag through Entity.
 * IsSignaturesRequired lives only on the view model. Both constructors run OnInitialised, which
 * registers blank-value validation for TemplateName and TemplateContractType. Turning
 * UsesDynamicSignaturePosition off forces IsSignaturesRequired back to true. A changed
 * TemplateName calls the partial hook OnTemplateNameChanged, and two view models compare equal by
 * TemplateId alone.
 */
using System;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewContractTemplateMainViewModel : BaseEntityWrapper<CrewContractTemplateMain>
    {
        /// <summary>
        /// new bool?() makes a missing entity read as null rather than false.
        /// </summary>
        public bool? IsCancelled
        {
            get { return Entity != null ? Entity.IsCancelled : new bool?(); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsCancelled, value))
                    {
                        Entity.IsCancelled = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCancelled);
                }
            }
        }

        /// <summary>
        /// Must be non-blank to pass the validation registered in CreateValidationRules.
        /// </summary>
        public string TemplateContractType
        {
            get { return Entity != null ? Entity.TemplateContractType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TemplateContractType, value))
                    {
                        Entity.TemplateContractType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TemplateContractType);
                }
            }
        }

        public string TemplateFileName
        {
            get { return Entity != null ? Entity.TemplateFileName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TemplateFileName, value))
                    {
                        Entity.TemplateFileName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TemplateFileName);
                }
            }
        }

        public string TemplateId
        {
            get { return Entity != null ? Entity.TemplateId : null; }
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

        public string TemplateName
        {
            get { return Entity != null ? Entity.TemplateName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TemplateName, value))
                    {
                        Entity.TemplateName = value;
                        AddConditionalIsDirty();
                        // Runs only when the name really differs, after it is stored and
                        // AddConditionalIsDirty has run, so the hook sees the new value. As a
                        // partial method, this call compiles away unless some part of the class
                        // gives it a body.
                        OnTemplateNameChanged();
                    }

                    RaisePropertyChanged(() => TemplateName);
                }
            }
        }

        public int? TemplateSequence
        {
            get { return Entity != null ? Entity.TemplateSequence : new int?(); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TemplateSequence, value))
                    {
                        Entity.TemplateSequence = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TemplateSequence);
                }
            }
        }

        public Boolean UsesDynamicSignaturePosition
        {
            get { return Entity != null ? Entity.UsesDynamicSignaturePosition : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UsesDynamicSignaturePosition, value))
                    {
                        Entity.UsesDynamicSignaturePosition = value;
                        AddConditionalIsDirty();
                        // Runs only on a real change, after the new value is stored, so the
                        // handler reads the updated flag.
                        OnUsesDynamicSignaturePositionChanged();
                    }

                    RaisePropertyChanged(() => UsesDynamicSignaturePosition);
                }
            }
        }

        /// <summary>
        /// Starts true and is kept on the view model rather than the entity, so it is not written
        /// to the entity and its setter never calls AddConditionalIsDirty.
        /// </summary>
        private bool _isSignaturesRequired = true;

        /// <summary>
        /// Wraps an existing entity; it differs from the other constructor only in passing false
        /// instead of true as the base's third argument.
        /// </summary>
        public CrewContractTemplateMainViewModel(CrewContractTemplateMain entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps a newly created CrewContractTemplateMain; validation rules are registered exactly
        /// as for an existing entity.
        /// </summary>
        public CrewContractTemplateMainViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new CrewContractTemplateMain(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        private void OnUsesDynamicSignaturePositionChanged()
        {
            // Turning the flag off always restores signatures as required, while turning it on
            // leaves IsSignaturesRequired as it was. For example, true to false with
            // IsSignaturesRequired false sets it back to true.
            if (!UsesDynamicSignaturePosition)
            {
                IsSignaturesRequired = true;
            }
        }

        /// <summary>
        /// Equality rests on TemplateId alone, compared as strings, so two view models with null
        /// ids are equal. vm must not be null, since reading vm.TemplateId would throw. This
        /// overload takes the view model type, so calls through an object reference use
        /// Object.Equals instead.
        /// </summary>
        public Boolean Equals(CrewContractTemplateMainViewModel vm)
        {
            return Object.Equals(vm.TemplateId, TemplateId);
        }

        private void OnInitialised()
        {
            CreateValidationRules();
        }

        private void CreateValidationRules()
        {
            AddPropertyValidation(() => TemplateName, () =>
            {
                // A name of only spaces such as "  " fails the same as null or empty; a name with
                // text returns an empty string.
                if (string.IsNullOrWhiteSpace(TemplateName))
                {
                    return "Template description cannot be blank.";
                }

                return string.Empty;
            });

            AddPropertyValidation(() => TemplateContractType, () =>
            {
                if (string.IsNullOrWhiteSpace(TemplateContractType))
                {
                    return "Contract type cannot be blank.";
                }

                return string.Empty;
            });
        }
        partial void OnTemplateNameChanged();

        public bool IsSignaturesRequired
        {
            get { return _isSignaturesRequired; }
            // Unlike the entity-backed properties there is no equality check and no
            // AddConditionalIsDirty call, so every write raises the notification.
            set
            {
                _isSignaturesRequired = value;
                RaisePropertyChanged(() => IsSignaturesRequired);
            }
        }
    }
}
