/*
 * Wraps a new crew attribute value record for editing, validation and saving. Entity setters write
 * through to the record and mark it dirty only on a real change. SelectedAttributeDataType and
 * IsNullable live only in the view model and decide which rules in CreateValidations demand a
 * value. ExecuteSave sends the whole record to the crewing data service. When the saved attribute
 * is the declined payment-card one, it then updates the checklist for the same crew member. A
 * false answer from that update raises an alert but still leaves the save reported as successful.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.View.Crew;
using static EvraTo.Framework.Common.Module.ViewModel.Crew.Enumeration;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;
using Telerik.Windows.Controls.GridView;
using EnumMetadataCache = EvraTo.Framework.Common.Module.Helper.Crew.EnumMetadataCache;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewAttributeValueMainViewModel : BaseEntityWrapper<CrewAttributeValueMain>
    {
        /// <summary>
        /// Set apart from the entity. The validations below read it to decide which typed value is
        /// required.
        /// </summary>
        private int _selectedAttributeDataType;
        /// <summary>
        /// When true, every validation in CreateValidations passes on empty values.
        /// </summary>
        private bool _isNullable;

        #region Entity Properties
        /// <summary>
        /// Every entity property here follows one pattern. While Entity is null the setter drops
        /// the value and raises no notification. With an entity, it writes and marks dirty only
        /// when object.Equals finds a difference, then raises PropertyChanged either way. The
        /// Numeric and Currency data types both keep their value in this one field.
        /// </summary>
        public decimal? AtbValueNumeric
        {
            get
            {
                return Entity?.AtbValueNumeric;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AtbValueNumeric, value))
                    {
                        this.Entity.AtbValueNumeric = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AtbValueNumeric);
                }
            }
        }

        /// <summary>
        /// ExecuteSave compares this value with the cached key of the declined payment-card
        /// attribute. Setting it to that key is what makes a successful save go on to update the
        /// checklist.
        /// </summary>
        public string AttributeId
        {
            get
            {
                return Entity?.AttributeId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttributeId, value))
                    {
                        this.Entity.AttributeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AttributeId);
                }
            }
        }

        public string AttributeTypeId
        {
            get
            {
                return Entity?.AttributeTypeId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttributeTypeId, value))
                    {
                        this.Entity.AttributeTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AttributeTypeId);
                }
            }
        }

        /// <summary>
        /// Single text field checked by validation only for the DropDown and FreeText data types.
        /// </summary>
        public string AttributeValue
        {
            get
            {
                return Entity?.AttributeValue;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttributeValue, value))
                    {
                        this.Entity.AttributeValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AttributeValue);
                }
            }
        }

        public bool? AttributeValueBoolean
        {
            get
            {
                return Entity?.AttributeValueBoolean;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttributeValueBoolean, value))
                    {
                        this.Entity.AttributeValueBoolean = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AttributeValueBoolean);
                }
            }
        }

        public DateTime? AttributeValueDate
        {
            get
            {
                return Entity?.AttributeValueDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttributeValueDate, value))
                    {
                        this.Entity.AttributeValueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AttributeValueDate);
                }
            }
        }

        /// <summary>
        /// The Equals overload compares items by this id alone. Changing it therefore changes which
        /// other view models this one counts as equal to.
        /// </summary>
        public string AttributeValueId
        {
            get
            {
                return Entity?.AttributeValueId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttributeValueId, value))
                    {
                        this.Entity.AttributeValueId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AttributeValueId);
                }
            }
        }

        /// <summary>
        /// UpdateChecklistConfirmationDetailsAsync reads this id when it builds its request after
        /// the save. That request names it as the only crew member.
        /// </summary>
        public string CrewId
        {
            get
            {
                return Entity?.CrewId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        this.Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public bool IsMultiple
        {
            get
            {
                // With no entity this reads as false, because the null-conditional result falls
                // back to bool's default.
                return Entity?.IsMultiple ?? default;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsMultiple, value))
                    {
                        this.Entity.IsMultiple = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsMultiple);
                }
            }
        }
        public string ServiceId
        {
            get
            {
                return Entity?.ServiceId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServiceId, value))
                    {
                        this.Entity.ServiceId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ServiceId);
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Always starts from a new, empty entity. There is no constructor that wraps an existing
        /// one.
        /// </summary>
        public CrewAttributeValueMainViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewAttributeValueMain(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Identity is AttributeValueId alone, so two unsaved items whose ids are both null compare
        /// equal. This is an overload and does not replace object.Equals. It throws if vm is null.
        /// </summary>
        public bool Equals(CrewAttributeValueMainViewModel vm)
        {
            return object.Equals(vm.AttributeValueId, this.AttributeValueId);
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Saves first, and updates the payment-card checklist only after the save succeeds.
        /// </summary>
        protected override async Task<UpdateResponse<CrewAttributeValueMain>> ExecuteSave(CrewAttributeValueMain entity, CancellationToken token)
        {
            if (entity != null)
            {
                // The whole entity is sent and the service answers with a bool. Only true leads on
                // to the success response below.
                var result = await VMService.DataService.CrewingDataserviceAPI.SaveCrewAttributeValue(entity, token);

                if (result)
                {

                    // Only the declined attribute updates the checklist. The agreed attribute
                    // sends no update.
                    if (entity.AttributeId == EnumMetadataCache.EnumMetadataExtensions.GetCachedKey(CrewAttributesType.ShipMoneyPayDECLINED))
                    {
                        // If the checklist update fails, the user gets an alert, but the save
                        // still returns success.
                        await UpdateChecklistConfirmationDetailsAsync(token);
                    }

                    // Returns the wrapped Entity rather than the entity argument. If the checklist
                    // call threw anything other than a cancellation, this line is never reached.
                    // The exception then leaves ExecuteSave even though the save itself went
                    // through.
                    return new UpdateResponse<CrewAttributeValueMain>()
                    {
                        Result = Entity
                    };
                }
            }

            // A null entity and a failed save both return null.
            return null;
        }
        /// <summary>
        /// Registers one rule per typed value. Each rule applies only when
        /// SelectedAttributeDataType matches that type, so the other typed fields are never
        /// required.
        /// </summary>
        public void CreateValidations()
        {
            // Each rule returns an empty string when it has no complaint and a message otherwise.
            // The lambdas read the current property values when they run. Changing
            // SelectedAttributeDataType or IsNullable later changes their outcome without
            // registering them again.
            this.AddPropertyValidation(() => AttributeTypeId,
                () =>
                {
                    var result = string.Empty;

                    // The type and attribute selections are required whatever data type is chosen,
                    // unless IsNullable is set.
                    if (string.IsNullOrWhiteSpace(AttributeTypeId) && IsNullable == false)
                    {
                        // Whitespace alone counts as empty. Example: AttributeTypeId set to "  "
                        // with IsNullable false gives this message, and with IsNullable true it
                        // gives none.
                        result = "Attribute type cannot be empty.";
                    }

                    return result;
                });

            this.AddPropertyValidation(() => AttributeId,
               () =>
               {
                   var result = string.Empty;

                   if (string.IsNullOrWhiteSpace(AttributeId) && IsNullable == false)
                   {
                       result = "Attribute cannot be empty.";
                   }

                   return result;
               });

            this.AddPropertyValidation(() => AttributeValueDate,
               () =>
               {
                   var result = string.Empty;

                   // Example: with SelectedAttributeDataType set to Boolean, a null date passes
                   // here because this whole check is skipped.
                   if (SelectedAttributeDataType == (int)EvraTo.Framework.Common.Module.Helper.Crew.Enumeration.CrewAttributeDataType.DateTime)
                   {

                       if (AttributeValueDate == null && IsNullable == false)
                       {
                           result = "Attribute value cannot be empty.";
                       }

                   }
                   return result;
               });

            this.AddPropertyValidation(() => AttributeValue,
                () =>
                {
                    var result = string.Empty;

                    // DropDown and FreeText share the text field, so one rule covers both.
                    // Whitespace alone counts as empty.
                    if (SelectedAttributeDataType == (int)EvraTo.Framework.Common.Module.Helper.Crew.Enumeration.CrewAttributeDataType.DropDown
                      || SelectedAttributeDataType == (int)EvraTo.Framework.Common.Module.Helper.Crew.Enumeration.CrewAttributeDataType.FreeText)
                    {
                        if (string.IsNullOrWhiteSpace(AttributeValue) && IsNullable == false)
                        {
                            result = "Attribute value cannot be empty.";
                        }

                    }
                    return result;
                });

            this.AddPropertyValidation(() => AttributeValueBoolean,
                () =>
                {
                    var result = string.Empty;

                    if (SelectedAttributeDataType == (int)EvraTo.Framework.Common.Module.Helper.Crew.Enumeration.CrewAttributeDataType.Boolean)
                    {
                        // False is a valid answer here. Only a missing value, null, produces the
                        // message.
                        if (!AttributeValueBoolean.HasValue && IsNullable == false)
                        {
                            result = "Attribute value cannot be empty.";
                        }
                    }
                    return result;
                });

            this.AddPropertyValidation(() => AtbValueNumeric,
                () =>
                {
                    var result = string.Empty;

                    // Numeric and Currency share the one numeric field and its rule.
                    if (SelectedAttributeDataType == (int)EvraTo.Framework.Common.Module.Helper.Crew.Enumeration.CrewAttributeDataType.Numeric
                        || SelectedAttributeDataType == (int)EvraTo.Framework.Common.Module.Helper.Crew.Enumeration.CrewAttributeDataType.Currency)
                    {
                        // Zero counts as a value, so 0 passes. Only null fails.
                        if (!AtbValueNumeric.HasValue && IsNullable == false)
                        {
                            result = "Attribute value cannot be empty.";
                        }
                    }
                    return result;
                });
        }
        /// <summary>
        /// Marks the payment-card checklist item as declined for this crew member only.
        /// </summary>
        private async Task UpdateChecklistConfirmationDetailsAsync(CancellationToken token)
        {
            // The request carries the payment-card sub-type key from the enum metadata cache and a
            // one-item crew list, so it names only this record's crew member. If CrewId is null,
            // the list holds one null entry.
            var request = new UpdateChecklistItemDetail()
            {
                SubTypeId = EnumMetadataCache.EnumMetadataExtensions.GetCachedKey(SubTypeCode.PaymentCard),
                CrewIds = new List<string>() { CrewId },
                IsPaymentCardDeclined = true
            };

            // Starts as true so that a cancelled call, which leaves it unset, raises no failure
            // alert.
            bool response = true;
            // The finally block keeps busy marking balanced whether the call succeeds, throws or
            // is cancelled.
            AddIsBusy();
            try
            {
                // On success this replaces the initial true with the service's answer. Exceptions
                // other than a cancellation are not caught here. They run the finally block and
                // then propagate to ExecuteSave.
                response = await VMService.DataService.CrewingDataserviceAPI.UpdateChecklistConfirmationDetails(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The alert is raised only when the service answers false.
            if (!response)
            {
                // Example: a service answer of false shows this error alert. The method still
                // returns normally, so ExecuteSave goes on to return its success response.
                VMService.DialogService.AlertOnUI(MessageType.Error, "Update checklist confirmation failed.");
            }
        }
        #endregion

        /// <summary>
        /// Not stored on the entity and never marks the record dirty. It only feeds the validation
        /// rules. Setting it raises PropertyChanged even when the value is unchanged.
        /// </summary>
        public int SelectedAttributeDataType
        {
            get { return _selectedAttributeDataType; }
            set
            {
                _selectedAttributeDataType = value;
                RaisePropertyChanged(() => SelectedAttributeDataType);
            }
        }

        /// <summary>
        /// Like SelectedAttributeDataType, this is view-model state only and is not saved with the
        /// record. Setting it to true makes every rule in CreateValidations return an empty string.
        /// </summary>
        public bool IsNullable
        {
            get { return _isNullable; }
            set
            {
                _isNullable = value;
                RaisePropertyChanged(() => IsNullable);
            }
        }
    }
}
