/*
 * Wraps a CrewAttributeValueDetail, which links a crew id and an attribute id to a value, as a
 * bindable view model whose properties read from and write through to the entity. The value is
 * held in one of several typed fields (text, boolean, date, drop-down, numeric), and
 * AttributeDataType selects which one applies. After construction, OnInitialised picks that field
 * and formats it into the single display string AttributeValue. AttributeValue lives only in this
 * view model, so later edits to the typed fields do not refresh it, and setting it never touches
 * the entity. ExecuteDelete overrides the base delete to remove the stored value through the
 * crewing data service by its id.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewAttributeValueDetailViewModel : BaseEntityWrapper<CrewAttributeValueDetail>
    {
        /// <summary>
        /// Every entity-backed property below follows one pattern. The getter returns null or a
        /// default when no entity is wrapped. The setter ignores the value in that case; otherwise
        /// it writes and calls AddConditionalIsDirty only when object.Equals finds a difference,
        /// and it raises the change notification either way.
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

        public string AttributeTextValue
        {
            get
            {
                return Entity?.AttributeTextValue;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttributeTextValue, value))
                    {
                        this.Entity.AttributeTextValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AttributeTextValue);
                }
            }
        }

        /// <summary>
        /// A null here stays distinct from false in the entity, although OnInitialised shows both
        /// as "No".
        /// </summary>
        public bool? AttributeBooleanValue
        {
            get
            {
                return Entity?.AttributeBooleanValue;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttributeBooleanValue, value))
                    {
                        this.Entity.AttributeBooleanValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AttributeBooleanValue);
                }
            }
        }

        public DateTime? AttributeDateTimeValue
        {
            get
            {
                return Entity?.AttributeDateTimeValue;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttributeDateTimeValue, value))
                    {
                        this.Entity.AttributeDateTimeValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AttributeDateTimeValue);
                }
            }
        }

        public string AttributeDropDownValue
        {
            get
            {
                return Entity?.AttributeDropDownValue;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttributeDropDownValue, value))
                    {
                        this.Entity.AttributeDropDownValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AttributeDropDownValue);
                }
            }
        }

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

        public string AttributeDescription
        {
            get
            {
                return Entity?.AttributeDescription;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttributeDescription, value))
                    {
                        this.Entity.AttributeDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AttributeDescription);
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

        public string AttributeType
        {
            get
            {
                return Entity?.AttributeType;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttributeType, value))
                    {
                        this.Entity.AttributeType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AttributeType);
                }
            }
        }

        /// <summary>
        /// Unlike the nullable properties, this getter falls back to default(DateTime), that is
        /// DateTime.MinValue, when no entity is wrapped, so that case cannot be told apart from a
        /// stored minimum date.
        /// </summary>
        public DateTime AttributeUpdatedOn
        {
            get
            {
                return Entity?.AttributeUpdatedOn ?? default;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttributeUpdatedOn, value))
                    {
                        this.Entity.AttributeUpdatedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AttributeUpdatedOn);
                }
            }
        }

        public string AttributeUpdatedBy
        {
            get
            {
                return Entity?.AttributeUpdatedBy;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttributeUpdatedBy, value))
                    {
                        this.Entity.AttributeUpdatedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AttributeUpdatedBy);
                }
            }
        }

        /// <summary>
        /// Yields 0 with no entity; OnInitialised compares this number against the
        /// CrewAttributeDataType members to choose which typed field becomes the display text.
        /// </summary>
        public int AttributeDataType
        {
            get
            {
                return Entity?.AttributeDataType ?? default;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttributeDataType, value))
                    {
                        this.Entity.AttributeDataType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AttributeDataType);
                }
            }
        }

        /// <summary>
        /// Shared by both numeric and currency attributes, as OnInitialised shows.
        /// </summary>
        public decimal? AttributeNumericValue
        {
            get
            {
                return Entity?.AttributeNumericValue;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttributeNumericValue, value))
                    {
                        this.Entity.AttributeNumericValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AttributeNumericValue);
                }
            }
        }

        /// <summary>
        /// Backing store for AttributeValue; it is not part of the entity and takes no part in
        /// dirty tracking.
        /// </summary>
        private string _attributeValue;

        readonly string _shipMoneyPayAgreed = "STAT00000045";
        readonly string _shipMoneyPayDECLINED = "STAT00000046";

        /// <summary>
        /// Wraps an existing entity and forwards isStartMarkingDirty unchanged. The third base
        /// argument is false here and true in the constructor that creates a new entity, and its
        /// effect is defined by BaseEntityWrapper. OnInitialised runs after the base has taken the
        /// entity, so the display string reflects the loaded values.
        /// </summary>
        public CrewAttributeValueDetailViewModel(CrewAttributeValueDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Starts from a freshly created CrewAttributeValueDetail, so the display string follows
        /// whatever data type and values a new entity begins with.
        /// </summary>
        public CrewAttributeValueDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewAttributeValueDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Does not call OnInitialised, so AttributeValue stays null until it is set directly.
        /// </summary>
        public CrewAttributeValueDetailViewModel()
        {
        }

        /// <summary>
        /// Builds AttributeValue from the typed field that matches AttributeDataType. It is called
        /// only from the two entity constructors, so changing a typed field or the data type
        /// afterwards leaves the display text as it was.
        /// </summary>
        private void OnInitialised()
        {
            if (AttributeDataType == (int)EvraTo.Framework.Common.Module.Helper.Crew.Enumeration.CrewAttributeDataType.DateTime)
            {
                if (AttributeDateTimeValue != null)
                {
                    DateTime date = default(DateTime);
                    date = AttributeDateTimeValue.Value;
                    // Formats with the application-wide date format from Constants; a null date
                    // gives null rather than an empty string.
                    AttributeValue = date.ToString(Constants.ApplicationDateFormat);
                }
                else
                {
                    AttributeValue = null;
                }
            }
            else if (AttributeDataType == (int)EvraTo.Framework.Common.Module.Helper.Crew.Enumeration.CrewAttributeDataType.Boolean)
            {
                // GetValueOrDefault maps null to false, so both false and an unset value read
                // "No".
                AttributeValue = AttributeBooleanValue.GetValueOrDefault() ? "Yes" : "No";
            }
            else if (AttributeDataType == (int)EvraTo.Framework.Common.Module.Helper.Crew.Enumeration.CrewAttributeDataType.FreeText)
            {
                AttributeValue = AttributeTextValue;
            }
            else if (AttributeDataType == (int)EvraTo.Framework.Common.Module.Helper.Crew.Enumeration.CrewAttributeDataType.DropDown)
            {
                AttributeValue = AttributeDropDownValue;
            }
            else if (AttributeDataType == (int)EvraTo.Framework.Common.Module.Helper.Crew.Enumeration.CrewAttributeDataType.Numeric
                || AttributeDataType == (int)EvraTo.Framework.Common.Module.Helper.Crew.Enumeration.CrewAttributeDataType.Currency)
            {
                // Nullable<decimal>.ToString returns an empty string when no value is set, so a
                // missing number shows as "" rather than null. A value of 12.5m shows as "12.5"
                // under a culture that uses a dot as the decimal separator.
                AttributeValue = AttributeNumericValue.ToString();
            }
            else
            {
                // Any data type not matched above clears the display text.
                AttributeValue = null;
            }
        }

        /// <summary>
        /// Deletes the stored value by AttributeValueId, forwarding the cancellation token to the
        /// data-service call. On success the response's Result is the wrapped Entity, not the
        /// entity argument. A null argument, or a false result from the service, returns null
        /// instead of a response.
        /// </summary>
        protected override async Task<UpdateResponse<CrewAttributeValueDetail>> ExecuteDelete(CrewAttributeValueDetail entity, CancellationToken token)
        {
            if (entity != null)
            {
                var result = await VMService.DataService.CrewingDataserviceAPI.DeleteCrewAttributeValue(entity.AttributeValueId, token);

                if (result)
                {
                    return new UpdateResponse<CrewAttributeValueDetail>()
                    {
                        Result = Entity
                    };
                }
            }

            // Null covers both a null entity and a delete that the service reported as not done.
            return null;
        }

        /// <summary>
        /// Display-only string for the view. Its setter always raises the notification but neither
        /// writes to the entity nor calls AddConditionalIsDirty, so editing it alone does not
        /// change the stored attribute value.
        /// </summary>
        public string AttributeValue
        {
            get { return _attributeValue; }
            set
            {
                _attributeValue = value;
                RaisePropertyChanged(() => AttributeValue);
            }
        }
    }
}
