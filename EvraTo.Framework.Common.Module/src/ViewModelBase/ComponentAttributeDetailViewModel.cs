/*
 * Wraps a ComponentAttributeDetail entity for data binding and adds a typed editor value for the
 * attribute. Each pass-through property reads and writes the wrapped Entity, marks the wrapper
 * dirty only when the value really changes, and raises a change notification whenever an entity is
 * present. The constructors that take an entity call OnInitialised, which reads VlkIdDataType once
 * to pick which of four control flags is set. SetSelectedAttributeValue then parses a stored
 * string into the typed property that matches that flag. A change to AttributeValue also calls the
 * OnValueChanged callback, but setting a typed value leaves AttributeValue and the entity
 * untouched.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ComponentAttributeDetailViewModel : BaseEntityWrapper<ComponentAttributeDetail>
    {
        /// <summary>
        /// OnInitialised is not called here, so all four control flags stay false and
        /// SetSelectedAttributeValue does nothing until a flag is set through its public setter.
        /// </summary>
        public ComponentAttributeDetailViewModel()
        {
        }

        /// <summary>
        /// OnInitialised runs after the base constructor because VlkIdDataType reads Entity, which
        /// the base receives here.
        /// </summary>
        public ComponentAttributeDetailViewModel(ComponentAttributeDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Forwards isStartMarkingDirty to the base together with two fixed flags, then derives the
        /// control flags in the same way as the other constructor.
        /// </summary>
        public ComponentAttributeDetailViewModel(ComponentAttributeDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #region Declaration

        /// <summary>
        /// Public delegate field that receives this wrapper. It is called only when AttributeValue
        /// is set to a value different from the current one while an entity is present.
        /// </summary>
        public Action<ComponentAttributeDetailViewModel> OnValueChanged;

        /// <summary>
        /// These flags are set together in OnInitialised. Their public setters can change each one
        /// alone, so more than one can be true. SetSelectedAttributeValue then checks them in this
        /// order: checkbox, text, numeric, date.
        /// </summary>
        private bool _isTextBoxControl;
        private bool _isCheckBoxControl;
        private bool _isNumericControl;
        private bool _isDateControl;

        /// <summary>
        /// Typed editor values are kept only in these fields. They are separate from
        /// Entity.AttributeValue and setting them never marks the wrapper dirty.
        /// </summary>
        private string _attributeTextValue;
        private bool _attributeBoolValue;
        private decimal? _attributeNumericValue;
        private DateTime? _attributeDateValue;
        #endregion

        #region Property

        /// <summary>
        /// All entity-backed properties follow the same rules. With no entity, the getter returns a
        /// default and the setter discards the value. AddConditionalIsDirty runs only on a real
        /// change, while the notification is raised even when the value is unchanged.
        /// </summary>
        public string CadId
        {
            get { return Entity != null ? Entity.CadId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CadId, value))
                    {
                        Entity.CadId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CadId);
                }
            }
        }
        public string VesId
        {
            get { return Entity != null ? Entity.VesId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        public string PtrId
        {
            get { return Entity != null ? Entity.PtrId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }
        public string MlaIdAttribute
        {
            get { return Entity != null ? Entity.MlaIdAttribute : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MlaIdAttribute, value))
                    {
                        Entity.MlaIdAttribute = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIdAttribute);
                }
            }
        }
        public string AttributeName
        {
            get { return Entity != null ? Entity.AttributeName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AttributeName, value))
                    {
                        Entity.AttributeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttributeName);
                }
            }
        }
        public string VlkIdDataType
        {
            get { return Entity != null ? Entity.VlkIdDataType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VlkIdDataType, value))
                    {
                        Entity.VlkIdDataType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VlkIdDataType);
                }
            }
        }
        public string AttributeDataType
        {
            get { return Entity != null ? Entity.AttributeDataType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AttributeDataType, value))
                    {
                        Entity.AttributeDataType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttributeDataType);
                }
            }
        }
        /// <summary>
        /// Unlike the other properties, a real change here also calls OnValueChanged, after the
        /// dirty marking, so the subscriber sees the new value.
        /// </summary>
        public string AttributeValue
        {
            get { return Entity != null ? Entity.AttributeValue : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AttributeValue, value))
                    {
                        Entity.AttributeValue = value;
                        AddConditionalIsDirty();

                        OnAttributeValueChanged();
                    }
                    RaisePropertyChanged(() => AttributeValue);
                }
            }
        }
        /// <summary>
        /// Returns 0 when there is no entity. Equals compares the boxed integers by value, so
        /// setting the same number does not mark the wrapper dirty.
        /// </summary>
        public int SortOrder
        {
            get { return Entity != null ? Entity.SortOrder : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SortOrder, value))
                    {
                        Entity.SortOrder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SortOrder);
                }
            }
        }
        /// <summary>
        /// Reads as false when there is no entity.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        #endregion

        #region Method
        
        /// <summary>
        /// Compares VlkIdDataType with the key of each data-type enum member using string equality.
        /// For example, if it equals the Numeric key, only _isNumericControl becomes true. A null
        /// VlkIdDataType matches none of the keys. The flags are computed only once, so a later
        /// change to VlkIdDataType does not update them.
        /// </summary>
        private void OnInitialised()
        {
            _isTextBoxControl = VlkIdDataType == EnumsHelper.GetKeyValue(AttributeDataTypeEnum.Text);
            RaisePropertyChanged(() => IsTextBoxControl);

            _isNumericControl = VlkIdDataType == EnumsHelper.GetKeyValue(AttributeDataTypeEnum.Numeric);
            RaisePropertyChanged(() => IsNumericControl);

            _isCheckBoxControl = VlkIdDataType == EnumsHelper.GetKeyValue(AttributeDataTypeEnum.YesNo);
            RaisePropertyChanged(() => IsCheckBoxControl);

            _isDateControl = VlkIdDataType == EnumsHelper.GetKeyValue(AttributeDataTypeEnum.Date);
            RaisePropertyChanged(() => IsDateControl);
        }
        private void OnAttributeValueChanged()
        {
            // The null check makes a missing subscriber harmless.
            if (OnValueChanged != null)
                OnValueChanged(this);
        }
        /// <summary>
        /// Null, empty or whitespace input is ignored, which leaves the typed values as they were.
        /// If no flag is set, nothing changes either. Only the typed property is written, so the
        /// entity, the dirty state and OnValueChanged are not affected.
        /// </summary>
        public void SetSelectedAttributeValue(string attributeValue)
        {
            if (!string.IsNullOrWhiteSpace(attributeValue))
            {
                if (_isCheckBoxControl)
                {
                    // Convert.ToBoolean accepts "True" or "false" in any letter case. It throws
                    // FormatException for other text, such as "1" or "yes".
                    AttributeBoolValue = Convert.ToBoolean(attributeValue);
                }
                else if (_isTextBoxControl)
                {
                    AttributeTextValue = attributeValue;
                }
                else if (_isNumericControl)
                {
                    // Convert.ToDecimal uses the current culture, so "12.5" parses as 12.5 only
                    // where the decimal separator is a dot. Text that does not parse throws
                    // FormatException.
                    AttributeNumericValue = Convert.ToDecimal(attributeValue);
                }
                else if (_isDateControl)
                {
                    // Convert.ToDateTime also depends on the current culture for the order of day
                    // and month, and throws FormatException on unparseable text.
                    AttributeDateValue = Convert.ToDateTime(attributeValue);
                }
            }
        }
        #endregion

        /// <summary>
        /// These flag setters do not compare with the old value: every assignment raises a
        /// notification.
        /// </summary>
        public bool IsTextBoxControl
        {
            get { return _isTextBoxControl; }
            set
            {
                _isTextBoxControl = value;
                RaisePropertyChanged(() => IsTextBoxControl);
            }
        }

        public bool IsCheckBoxControl
        {
            get { return _isCheckBoxControl; }
            set
            {
                _isCheckBoxControl = value;
                RaisePropertyChanged(() => IsCheckBoxControl);
            }
        }

        public bool IsNumericControl
        {
            get { return _isNumericControl; }
            set
            {
                _isNumericControl = value;
                RaisePropertyChanged(() => IsNumericControl);
            }
        }

        public bool IsDateControl
        {
            get { return _isDateControl; }
            set
            {
                _isDateControl = value;
                RaisePropertyChanged(() => IsDateControl);
            }
        }

        /// <summary>
        /// Plain backing-field property. It raises a notification on every set but never marks the
        /// wrapper dirty.
        /// </summary>
        public string AttributeTextValue
        {
            get { return _attributeTextValue; }
            set
            {
                _attributeTextValue = value;
                RaisePropertyChanged(() => AttributeTextValue);
            }
        }

        /// <summary>
        /// Defaults to false until SetSelectedAttributeValue or a binding assigns it.
        /// </summary>
        public bool AttributeBoolValue
        {
            get { return _attributeBoolValue; }
            set
            {
                _attributeBoolValue = value;
                RaisePropertyChanged(() => AttributeBoolValue);
            }
        }

        /// <summary>
        /// Stays null until set, so an editor bound to it shows no number for an empty stored
        /// value.
        /// </summary>
        public decimal? AttributeNumericValue
        {
            get { return _attributeNumericValue; }
            set
            {
                _attributeNumericValue = value;
                RaisePropertyChanged(() => AttributeNumericValue);
            }
        }

        /// <summary>
        /// Stays null until set. A date parsed from the stored string keeps whatever time part the
        /// text contained.
        /// </summary>
        public DateTime? AttributeDateValue
        {
            get { return _attributeDateValue; }
            set
            {
                _attributeDateValue = value;
                RaisePropertyChanged(() => AttributeDateValue);
            }
        }
    }
}
