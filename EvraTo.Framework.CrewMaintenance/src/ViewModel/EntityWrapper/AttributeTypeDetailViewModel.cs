/*
 * Wraps an AttributeTypeDetail so an attribute definition can be edited, validated and saved.
 * Bound properties read through Entity and write back only on a real change, calling
 * AddConditionalIsDirty before the change notification. Changing the data type id also raises
 * AttributeTypeDataTypeIdChanged with the new id, and Cleanup detaches that event's subscribers
 * before the base cleanup. Constructors that take a navigation context register three
 * required-field rules. ExecuteSave sends the entity to SSCrewingAPI.SaveAttributeTypeDetail under
 * AddIsBusy/RemoveIsBusy and turns a cancelled or empty result into an error alert and a null
 * return.
 */
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper
{
    public class AttributeTypeDetailViewModel : BaseEntityWrapper<AttributeTypeDetail>
    {
        /// <summary>
        /// Computed on each read: it shows only the date part of UpdatedOn in
        /// Constants.ApplicationDateFormat, and gives an empty string when there is no timestamp or
        /// no Entity.
        /// </summary>
        public string FormattedAttributeUpdatedOn
        {
            get
            {
                // For example, an UpdatedOn with a time of day is cut to midnight by .Date before
                // formatting, so only the calendar day appears.
                return UpdatedOn.HasValue ? UpdatedOn.Value.Date.ToString(Constants.ApplicationDateFormat) : string.Empty;
            }
        }

        protected override async Task<UpdateResponse<AttributeTypeDetail>> ExecuteSave(AttributeTypeDetail entity, CancellationToken token)
        {
            // Stays null if the call is cancelled, which routes the flow into the error branch
            // below.
            UpdateResponse<AttributeTypeDetail> result = null;
            // The busy calls bracket the request: RemoveIsBusy is in finally, so it runs after
            // success, cancellation or any other exception.
            AddIsBusy();

            try
            {
                // Only OperationCanceledException is caught here; other exceptions leave the
                // method after the finally block.
                result = await VMService.DataService.SSCrewingAPI.SaveAttributeTypeDetail(entity, GetCurrentCancellationToken());

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A null response and a response with a null Result are both failures: the user sees
            // an error alert and the caller receives null.
            if (result == null || result.Result == null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, $"Failed to save attribute details");
                return null;
            }
            return result;
        }

        protected override string GetSuccessSaveMessage(AttributeTypeDetail entity)
        {
            return $"Attribute details has been saved successfully";
        }

        /// <summary>
        /// Returns the same text as GetSuccessSaveMessage.
        /// </summary>
        protected override string GetSuccessCreateMessage(AttributeTypeDetail entity)
        {

            return "Attribute details has been saved successfully";
        }

        private void CreateValidationRules()
        {

            // Each rule returns its message for a missing value and string.Empty otherwise; the
            // group id and the description count as missing when null, empty or whitespace only.
            AddPropertyValidation(() => AttributeGroupId, () =>
            {
                if (string.IsNullOrWhiteSpace(AttributeGroupId))
                {
                    return "Type cannot be blank";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => AttributeTypeDesc, () =>
            {
                if (string.IsNullOrWhiteSpace(AttributeTypeDesc))
                {
                    return "Name cannot be blank";
                }
                return string.Empty;
            });

            // An id of 0 is treated as blank, which is also what the getter returns when Entity is
            // null.
            AddPropertyValidation(() => AttributeTypeDataTypeId, () =>
            {
                if (AttributeTypeDataTypeId == 0)
                {
                    return "Data type cannot be blank";
                }
                return string.Empty;
            });
        }

        /// <summary>
        /// Carries the new data type id as its argument; it is raised only from the
        /// AttributeTypeDataTypeId setter, and only when the stored id actually changes.
        /// </summary>
        public event EventHandler<int> AttributeTypeDataTypeIdChanged;

        public override void Cleanup()
        {

            // Every handler is removed from the invocation list and the field is nulled, so
            // subscribers are no longer referenced by this wrapper before base.Cleanup runs.
            if (AttributeTypeDataTypeIdChanged != null)
            {
                foreach (EventHandler<int> d in AttributeTypeDataTypeIdChanged.GetInvocationList())
                {
                    AttributeTypeDataTypeIdChanged -= d;
                }

                AttributeTypeDataTypeIdChanged = null;
            }

            base.Cleanup();
        }

        /// <summary>
        /// Setters follow one pattern. With no Entity nothing happens, not even a notification. An
        /// equal value only notifies. A different value is stored in Entity, then
        /// AddConditionalIsDirty is called, then the notification is raised.
        /// </summary>
        public string AttributeGroupId
        {

            get
            {
                return Entity?.AttributeGroupId;
            }
            set
            {
                if (Entity != null)
                {

                    if (!object.Equals(Entity.AttributeGroupId, value))
                    {
                        Entity.AttributeGroupId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttributeGroupId);
                }

            }
        }

        public string AttributeGroupDesc
        {

            get
            {
                return Entity?.AttributeGroupDesc;
            }
            set
            {
                if (Entity != null)
                {

                    if (!object.Equals(Entity.AttributeGroupDesc, value))
                    {
                        Entity.AttributeGroupDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttributeGroupDesc);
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
                        Entity.AttributeTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttributeTypeId);
                }

            }
        }

        public string AttributeTypeDesc
        {

            get
            {
                return Entity?.AttributeTypeDesc;
            }
            set
            {
                if (Entity != null)
                {

                    if (!object.Equals(Entity.AttributeTypeDesc, value))
                    {
                        Entity.AttributeTypeDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttributeTypeDesc);
                }

            }
        }

        /// <summary>
        /// Follows the usual write-through pattern, but it is the only property in this class that
        /// also raises a custom event, through OnAttributeTypeDataTypeIdChanged.
        /// </summary>
        public int AttributeTypeDataTypeId
        {

            get
            {
                return Entity?.AttributeTypeDataTypeId ?? default(int);
            }
            set
            {
                if (Entity != null)
                {

                    // int.Equals compares values, so assigning the current id neither calls
                    // AddConditionalIsDirty nor raises AttributeTypeDataTypeIdChanged; only the
                    // property notification follows.
                    if (!Entity.AttributeTypeDataTypeId.Equals(value))
                    {
                        Entity.AttributeTypeDataTypeId = value;
                        AddConditionalIsDirty();
                        // Raised after the new id is stored and before the property notification,
                        // so handlers read the new id from the wrapper. For example, changing 2 to
                        // 5 stores 5, calls AddConditionalIsDirty, passes 5 to handlers, then
                        // notifies.
                        OnAttributeTypeDataTypeIdChanged();
                    }
                    RaisePropertyChanged(() => AttributeTypeDataTypeId);
                }

            }
        }

        public string AttributeTypeDataTypeDesc
        {

            get
            {
                return Entity?.AttributeTypeDataTypeDesc;
            }
            set
            {
                if (Entity != null)
                {

                    if (!object.Equals(Entity.AttributeTypeDataTypeDesc, value))
                    {
                        Entity.AttributeTypeDataTypeDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttributeTypeDataTypeDesc);
                }

            }
        }

        public string AttributeTypeInputMask
        {

            get
            {
                return Entity?.AttributeTypeInputMask;
            }
            set
            {
                if (Entity != null)
                {

                    if (!object.Equals(Entity.AttributeTypeInputMask, value))
                    {
                        Entity.AttributeTypeInputMask = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttributeTypeInputMask);
                }

            }
        }

        public int? AttributeTypeFieldSize
        {

            get
            {
                return Entity?.AttributeTypeFieldSize;
            }
            set
            {
                if (Entity != null)
                {

                    // Nullable<int>.Equals treats two nulls as equal and a null against a number
                    // as different. Clearing an empty size therefore does nothing, but setting 10
                    // on an empty size counts as a change.
                    if (!Entity.AttributeTypeFieldSize.Equals(value))
                    {
                        Entity.AttributeTypeFieldSize = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttributeTypeFieldSize);
                }

            }
        }

        public bool IsNullable
        {

            get
            {
                // With no Entity the flag reads as false.
                return Entity?.IsNullable ?? default(bool);
            }
            set
            {
                if (Entity != null)
                {

                    if (!Entity.IsNullable.Equals(value))
                    {
                        Entity.IsNullable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsNullable);
                }

            }
        }

        public bool IsMultiple
        {

            get
            {
                return Entity?.IsMultiple ?? default(bool);
            }
            set
            {
                if (Entity != null)
                {

                    if (!Entity.IsMultiple.Equals(value))
                    {
                        Entity.IsMultiple = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsMultiple);
                }

            }
        }

        public string AttributeTypeDefaultValue
        {

            get
            {
                return Entity?.AttributeTypeDefaultValue;
            }
            set
            {
                if (Entity != null)
                {

                    if (!object.Equals(Entity.AttributeTypeDefaultValue, value))
                    {
                        Entity.AttributeTypeDefaultValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttributeTypeDefaultValue);
                }

            }
        }

        public string AttributeTypeValidationRule
        {

            get
            {
                return Entity?.AttributeTypeValidationRule;
            }
            set
            {
                if (Entity != null)
                {

                    if (!object.Equals(Entity.AttributeTypeValidationRule, value))
                    {
                        Entity.AttributeTypeValidationRule = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttributeTypeValidationRule);
                }

            }
        }

        public bool IsShowOnContact
        {

            get
            {
                return Entity?.IsShowOnContact ?? default(bool);
            }
            set
            {
                if (Entity != null)
                {

                    if (!Entity.IsShowOnContact.Equals(value))
                    {
                        Entity.IsShowOnContact = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsShowOnContact);
                }

            }
        }

        public DateTime? UpdatedOn
        {

            get
            {
                return Entity?.UpdatedOn;
            }
            set
            {
                if (Entity != null)
                {

                    // The nullable DateTime comparison covers the full timestamp, so a new time on
                    // the same day still counts as a change even though
                    // FormattedAttributeUpdatedOn would show the same text.
                    if (!Entity.UpdatedOn.Equals(value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }

            }
        }

        public string UpdatedById
        {

            get
            {
                return Entity?.UpdatedById;
            }
            set
            {
                if (Entity != null)
                {

                    if (!object.Equals(Entity.UpdatedById, value))
                    {
                        Entity.UpdatedById = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedById);
                }

            }
        }

        public string UpdatedByName
        {

            get
            {
                return Entity?.UpdatedByName;
            }
            set
            {
                if (Entity != null)
                {

                    if (!object.Equals(Entity.UpdatedByName, value))
                    {
                        Entity.UpdatedByName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedByName);
                }

            }
        }

        public bool IsActive
        {

            get
            {
                return Entity?.IsActive ?? default(bool);
            }
            set
            {
                if (Entity != null)
                {

                    if (!Entity.IsActive.Equals(value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }

            }
        }





        public AttributeTypeDetailViewModel(AttributeTypeDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity: the base receives false as its third argument, while the
        /// new-item constructor passes a fresh AttributeTypeDetail with true. Both two-argument
        /// overloads default isStartMarkingDirty to true.
        /// </summary>
        public AttributeTypeDetailViewModel(AttributeTypeDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public AttributeTypeDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public AttributeTypeDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new AttributeTypeDetail(), context, true, isStartMarkingDirty, true) // To use when creating a new item
        {
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so none of the three validation rules exist on an instance built
        /// this way.
        /// </summary>
        public AttributeTypeDetailViewModel()
        {
        } // To use at DESIGN-TIME and not at run-time

        private void OnInitialised()
        {
            CreateValidationRules();
        }

        /// <summary>
        /// The null check avoids invoking an event with no subscribers. The id passed is read back
        /// through the property, so it is the value just stored in Entity.
        /// </summary>
        private void OnAttributeTypeDataTypeIdChanged()
        {
            if (AttributeTypeDataTypeIdChanged != null)
            {
                AttributeTypeDataTypeIdChanged(this, AttributeTypeDataTypeId);
            }
        }
    }
}
