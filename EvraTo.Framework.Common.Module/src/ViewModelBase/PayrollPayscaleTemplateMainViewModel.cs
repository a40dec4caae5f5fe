/*
 * Edits one pay scale template. Its properties read through to the wrapped entity and write back
 * with dirty tracking. Changing the description starts a background lookup that asks the crewing
 * data service whether that text already exists; the answer is kept in a flag that the description
 * rule reads, and Validate is called when it arrives. Setting IsSavePressed to true registers
 * validation rules. ExecuteSave trims the description, sends the entity to the data service, and
 * clears dirty state through the navigation context when the service reports success.
 */
using System.Collections.Generic;
using EvraTo.Contracts.DtoClasses.PayrollPayscaleTemplateMainTypes;
using System;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Exceptions;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.Common.Events;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PayrollPayscaleTemplateMainViewModel : BaseEntityWrapper<PayrollPayscaleTemplateMain>
    {
        /// <summary>
        /// Starts false. Once IsSavePressed is set to true, this value decides which rule
        /// CreateValidations registers.
        /// </summary>
        private bool _isSavePressed;
        public bool? IsActive
        {
            get
            {
                // Null when no entity is attached, so a null result can mean either a missing
                // entity or an unset value.
                return Entity?.IsActive;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsActive);
                    
                }
            }
        }
        public string PayscaleTemplateDescription
        {
            get
            {
                return Entity?.PayscaleTemplateDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayscaleTemplateDescription, value))
                    {
                        Entity.PayscaleTemplateDescription = value;
                        AddConditionalIsDirty();

                        // Called only when the text actually changed, and after it has been stored
                        // on the entity, so the duplicate lookup reads the new value.
                        OnPayscaleTemplateDescriptionChanged();
                    }
                    RaisePropertyChanged(() => PayscaleTemplateDescription);                   
                }
            }
        }
        public string PayscaleTemplateId
        {
            get
            {
                return Entity?.PayscaleTemplateId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayscaleTemplateId, value))
                    {
                        Entity.PayscaleTemplateId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayscaleTemplateId);
                }                
            }
        }
        public DateTime? StartDate
        {
            get
            {
                return Entity?.StartDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StartDate);
                }                
            }
        }
        public string UpdatedBy
        {
            get
            {
                return Entity?.UpdatedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }
        public DateTime UpdatedOn
        {
            get
            {
                // DateTime is not nullable here, so a missing entity reads as DateTime.MinValue.
                return Entity == null ? default(DateTime) : Entity.UpdatedOn;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);                   
                }
            }
        }

        /// <summary>
        /// Holds the result of the latest lookup that completed. The description rule turns it into
        /// an error message, and it keeps its last value until another lookup completes.
        /// </summary>
        private bool _payscaleTemplateDescriptionAlreadyExists = false;
        /// <summary>
        /// Set during save so the trimming in ExecuteSave does not start a duplicate lookup.
        /// It is reset right after the trim, so later description edits on this instance run the check.
        /// </summary>
        private bool _suppressDescriptionChangedNotification = false;

        /// <summary>
        /// Wraps an entity supplied by the caller. It passes false to the base where the other
        /// constructor, which builds a new entity, passes true.
        /// </summary>
        public PayrollPayscaleTemplateMainViewModel(PayrollPayscaleTemplateMain entity, INavigationContext context, 
            bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public PayrollPayscaleTemplateMainViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PayrollPayscaleTemplateMain(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        private void OnPayscaleTemplateDescriptionChanged()
        {
            // Skipped while the suppress flag is set or no entity is attached.
            if (Entity != null && !_suppressDescriptionChangedNotification)
            {
                SetPayscaleTemplateDescriptionExistsFlag();
            }
        }
                
        public bool Equals(PayrollPayscaleTemplateMainViewModel vm)
        {
            // Two view models match when their template ids are equal. object.Equals counts two
            // null ids as equal, so two templates whose ids are both null also match.
            return Equals(vm.PayscaleTemplateId, PayscaleTemplateId);
        }

        #region Methods
        protected override async Task<UpdateResponse<PayrollPayscaleTemplateMain>> ExecuteSave(PayrollPayscaleTemplateMain entity, System.Threading.CancellationToken token)
        {
            if(entity != null)
            {
                _suppressDescriptionChangedNotification = true;
                // Null or whitespace-only text is stored as null, and any other text loses its
                // leading and trailing spaces, so "  Deck  " is saved as "Deck". This writes to
                // the entity directly rather than through the PayscaleTemplateDescription setter.
                entity.PayscaleTemplateDescription = !string.IsNullOrWhiteSpace(entity.PayscaleTemplateDescription) ? entity.PayscaleTemplateDescription.Trim() : null;
                _suppressDescriptionChangedNotification = false;
            }

            // The service answers with a bool. The caller gets the entity back in an
            // UpdateResponse only on true and gets null on false, with the dirty state left
            // unchanged.
            var result = await VMService.DataService.CrewingDataserviceAPI.SavePayscaleTemplateDetails(entity, token);
            if (result)
            {
                NavigationContext.ClearIsDirty();
                return new UpdateResponse<PayrollPayscaleTemplateMain>() { Result = entity };
            }
            return null;
        }

        private void CreateValidations()
        {
            if (_isSavePressed)
            {
                // Save-time rule: a null StartDate yields the blank-date message.
                AddPropertyValidation(() => StartDate, () =>
                {
                    string message = string.Empty;
                    if (StartDate == null)
                    {
                        message = "Start date cannot be blank.";
                    }
                    return message;
                });
            }
            else
            {
                AddPropertyValidation(() => PayscaleTemplateDescription, () =>
                {
                    var message = string.Empty;
                    // A blank description is reported first. The duplicate flag is consulted only
                    // for non-blank text, so a true left over from an earlier lookup cannot appear
                    // while the box is empty.
                    if (string.IsNullOrWhiteSpace(PayscaleTemplateDescription))
                    {
                        message = "Description cannot be blank.";
                    }
                    else
                    {
                        if (_payscaleTemplateDescriptionAlreadyExists)
                        {
                            message = EnumsHelper.GetErrorMessageFromValue(BusinessExceptionDetail.PayscaleTemplateDescriptionAlreadyExists);
                        }
                    }
                    return message;
                });
            }                
        }

        /// <summary>
        /// async void: the setter returns before the result arrives. A lookup that fails, or is
        /// cancelled by a newer one, leaves the previous answer in place.
        /// </summary>
        private async void SetPayscaleTemplateDescriptionExistsFlag()
        {
            if (Entity != null && !string.IsNullOrWhiteSpace(Entity.PayscaleTemplateDescription))
            {
                try
                {
                    // Sends the trimmed text together with this template's own id. Each call takes
                    // a new token from CreateCurrentCancelationToken.
                    var result = await VMService.DataService.CrewingDataserviceAPI.CheckPaysacleTmpltDescExists(new CheckPaysacleTmpltDescExistsRequest()
                    {
                        PayscaleTemplateDescription = !string.IsNullOrWhiteSpace(Entity.PayscaleTemplateDescription) ? Entity.PayscaleTemplateDescription.Trim() : null,
                        PayscaleTemplateId = Entity.PayscaleTemplateId
                    }, CreateCurrentCancelationToken());

                    // Only a completed lookup updates the flag. Validate then re-runs the
                    // registered rules, so the description error appears or clears without another
                    // edit.
                    _payscaleTemplateDescriptionAlreadyExists = result;
                    Validate();
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion Methods

        /// <summary>
        /// Set when the user saves; from then on the save-time rules are registered as well.
        /// </summary>
        public bool IsSavePressed
        {
            get { return _isSavePressed; }
            set
            {
                // CreateValidations runs only when Set returns true and the new value is true.
                // Setting the property to false never registers rules.
                if (Set(() => IsSavePressed, ref _isSavePressed, value) && value)
                {
                    CreateValidations();
                }
            }
        }

        /// <summary>
        /// Replaces the template's pay scale maps with the given list and marks the wrapper dirty when it changed.
        /// </summary>
        public void UpdatePayscaleMaps(List<PayscaleMap> payscaleMaps)
        {
            // For lists, object.Equals compares references. Passing the same list instance is
            // ignored, while a new list with identical items still replaces the old one and marks
            // the wrapper dirty.
            if (Entity != null && !Object.Equals(Entity.PayscaleMaps, payscaleMaps))
            {
                Entity.PayscaleMaps = payscaleMaps;
                AddConditionalIsDirty();
            }
        }

        /// <summary>
        /// Shorthand constructor that passes true for isStartMarkingDirty and builds a new entity.
        /// </summary>
        public PayrollPayscaleTemplateMainViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Shorthand constructor that wraps the given entity and passes true for
        /// isStartMarkingDirty.
        /// </summary>
        public PayrollPayscaleTemplateMainViewModel(PayrollPayscaleTemplateMain entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
    }
}
