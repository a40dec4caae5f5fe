/*
 * Wraps one ComponentParameter as an editable row whose editor kind (text, checkbox, numeric,
 * oil-grade lookup, dropdown, dropdown method or popup) is fixed once from the data type in
 * OnInitialised. The row-building constructors seed the stored value from a list of saved values
 * matched on ParameterId, and filter the dropdown choices on Param1. Afterwards every change to
 * ParameterValue flows through OnParameterValueChanged, which refreshes the typed editor value and
 * DisplayText and then fires ValuesChanged. Popup rows instead hold a list of ids that arrives by
 * Messenger under this row's ID token. Cleanup unregisters that handler and drops the lookup, list
 * and callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PMSLibrary;
using System.Globalization;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ComponentParameterViewModel : BaseEntityWrapper<ComponentParameter>
    {
        #region Constructor
        public ComponentParameterViewModel(ComponentParameter entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            // The editor flags are derived immediately, so ComponentParameterDatatype and, for
            // Dropdown rows, Param1 must already be set on the entity.
            OnInitialised();
        }

        /// <summary>
        /// Wraps a new, empty parameter.
        /// </summary>
        public ComponentParameterViewModel(INavigationContext context)
            : base(new ComponentParameter(), context, true, true, true)
        {
            // A fresh ComponentParameter has no data type, so every editor flag stays false and no
            // lookup is created. Because && short-circuits, Param1 is never read here, so its null
            // default cannot throw.
            OnInitialised();
        }

        /// <summary>
        /// Builds a row from saved specific values: Popup rows collect every matching value as an
        /// id list, and other rows take the first value whose PpsId equals ParameterId. The value
        /// is written to Entity directly rather than through the ParameterValue setter, so loading
        /// neither marks the row dirty nor fires ValuesChanged.
        /// </summary>
        public ComponentParameterViewModel(ComponentParameter entity, INavigationContext navigationContext, int rowIndex, List<ParticularSpecificValue> parameterValues,
            List<VesselAttributeDetail> dropdownValues, bool isInViewMode) : this(entity, navigationContext)
        {
            // Popup selections come back as List<string> messages sent with this row's ID as
            // token; AddParamIds handles them until Cleanup unregisters.
            Messenger.Default.Register<List<string>>(this, ID, AddParamIds);
            RowIndex = rowIndex;
            if (parameterValues != null && parameterValues.Any())
            {
                if (ComponentParameterDatatype == ComponentParameterDataType.Popup)
                {
                    RecordCount = parameterValues.Count(x => ParameterId == x.PpsId);
                    // Example: three saved values with this PpsId give RecordCount 3, ParamIds
                    // holding their three ParameterValue strings, and DisplayText "Multiple Fuel
                    // Grade (3)".
                    ParamIds = RecordCount > 0 ? parameterValues.Where(x => ParameterId == x.PpsId).Select(y => y.ParameterValue).ToList() : null;
                    SetDisplayText();
                }
                else
                {
                    var parameterValue = parameterValues.FirstOrDefault(x => ParameterId == x.PpsId);
                    // Blank or missing values become null; Numeric values are normalised from
                    // en-US text into the current culture's format by
                    // FetchParameterValueBasedOnCulture.
                    Entity.ParameterValue = parameterValue == null || string.IsNullOrWhiteSpace(parameterValue.ParameterValue) ? null : FetchParameterValueBasedOnCulture(parameterValue.ParameterValue);
                }    
            }
            // Only choices whose VlkLookupCode equals Param1 are kept; when none match, the result
            // is null rather than an empty list.
            DropdownList = dropdownValues != null && dropdownValues.Any(x => x.VlkLookupCode == Param1) ? dropdownValues.Where(x => x.VlkLookupCode == Param1).ToList() : null;
            // The saved value is a VlkId, so the selected choice is found by id.
            if (DropdownList != null && DropdownList.Any(x => x.VlkId == ParameterValue))
            {
                DropdownSelectedItem = DropdownList.FirstOrDefault(x => x.VlkId == ParameterValue);
            }
            if (IsNumeric)
            {
                // Convert.ToDecimal reads with the current culture, matching the format produced
                // above; a null value becomes 0.
                _parameterNumericValue = Convert.ToDecimal(Entity.ParameterValue);
                RaisePropertyChanged(() => ParameterNumericValue);
            }
            _isinViewMode = isInViewMode;
        }

        /// <summary>
        /// Builds a row from generic values. Unlike the other constructor it tolerates a null list,
        /// stores the row number in Index rather than RowIndex, applies no culture conversion, and
        /// leaves ParameterNumericValue null.
        /// </summary>
        public ComponentParameterViewModel(ComponentParameter entity, INavigationContext navigationContext, int rowIndex, List<GenericComponentParameterValue> parameterValues,
            List<VesselAttributeDetail> dropdownValues, bool isInViewMode) : this(entity, navigationContext)
        {
            Messenger.Default.Register<List<string>>(this, ID, AddParamIds);
            Index = rowIndex;
            DropdownList = dropdownValues != null && dropdownValues.Any(x => x.VlkLookupCode == Param1) ? dropdownValues.Where(x => x.VlkLookupCode == Param1).ToList() : null;
            if (ComponentParameterDatatype == ComponentParameterDataType.Popup)
            {
                // A null list gives RecordCount 0, so the next line never dereferences it.
                RecordCount = parameterValues != null ? parameterValues.Count(x => ParameterId == x.PpsId) : 0;
                ParamIds = RecordCount > 0 ? parameterValues.Where(x => ParameterId == x.PpsId).Select(y => y.ParameterValue).ToList() : null;
                SetDisplayText();
            }
            else
            {
                // Non-popup rows take the first value whose PpsId matches, as stored; when nothing
                // matches, Entity.ParameterValue is left null.
                var parameterValue = parameterValues != null && parameterValues.Any() ? parameterValues.Where(x => ParameterId == x.PpsId) : null;
                Entity.ParameterValue = parameterValue != null && parameterValue.Any() ? parameterValue.FirstOrDefault().ParameterValue : null;
            }
            // Unlike the other constructor, the dropdown selection is restored only for Dropdown
            // parameters.
            if (ComponentParameterDatatype == ComponentParameterDataType.Dropdown && DropdownList != null && DropdownList.Any(x => x.VlkId == ParameterValue))
            {
                DropdownSelectedItem = DropdownList.FirstOrDefault(x => x.VlkId == ParameterValue);
            }
            _isinViewMode = isInViewMode;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Property which will be used to get or set the ParameterId on entity
        /// </summary>
        public string ParameterId
        {
            // ParameterId is the key matched against each saved value's PpsId in the constructors;
            // changing it afterwards reloads nothing.
            get
            {
                return Entity?.ParameterId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParameterId, value))
                    {
                        Entity.ParameterId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParameterId);
                }

            }
        }

        /// <summary>
        /// Property which will be used to get or set the ParameterName on entity
        /// </summary>
        public string ParameterName
        {
            get
            {
                return Entity?.ParameterName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParameterName, value))
                    {
                        Entity.ParameterName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParameterName);
                }

            }
        }

        /// <summary>
        /// Property which will be used to get or set the IsMandatory on entity
        /// </summary>
        public bool IsMandatory
        {
            get
            {
                return Entity != null ? Entity.IsMandatory : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsMandatory, value))
                    {
                        Entity.IsMandatory = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsMandatory);
                }

            }
        }

        /// <summary>
        /// Property which will be used to get or set the ComponentParameterDatatype on entity
        /// </summary>
        public ComponentParameterDataType? ComponentParameterDatatype
        {
            get
            {
                // Null until set, which leaves every editor flag false; OnInitialised does not
                // rerun when this changes, so the flags keep their constructor-time values.
                return Entity?.ComponentParameterDatatype;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentParameterDatatype, value))
                    {
                        Entity.ComponentParameterDatatype = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentParameterDatatype);
                }

            }
        }

        /// <summary>
        /// Property which will be used to get or set the ParameterValue on entity
        /// </summary>
        public string ParameterValue
        {
            get
            {
                return Entity?.ParameterValue;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParameterValue, value))
                    {
                        Entity.ParameterValue = value;
                        AddConditionalIsDirty();
                        // Runs only after a real change, so assigning the same value neither
                        // updates the typed editor values nor fires ValuesChanged.
                        OnParameterValueChanged();
                    }
                    RaisePropertyChanged(() => ParameterValue);
                }

            }
        }

        /// <summary>
        /// Property which will be used to get or set the Param1 on entity
        /// </summary>
        public string Param1
        {
            get
            {
                // Param1 is the lookup code dropdown choices are filtered on, and its "Method"
                // suffix decides between IsDropDown and IsDropDownMethod.
                return Entity?.Param1;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Param1, value))
                    {
                        Entity.Param1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Param1);
                }

            }
        }

        public VesselAttributeDetail DropdownSelectedItem
        {
            get
            {
                return _dropDownSelectedItem;
            }
            set
            {
                // Held only on this view model; selecting an item writes nothing to ParameterValue
                // and does not mark the row dirty.
                _dropDownSelectedItem = value;
                RaisePropertyChanged(() => DropdownSelectedItem);
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Derives the single editor kind from the data type; Dropdown splits on whether Param1
        /// ends with "Method", so Param1 must not be null for Dropdown rows.
        /// </summary>
        void OnInitialised()
        {
            IsTextBox = ComponentParameterDatatype == ComponentParameterDataType.String;
            IsCheckBox = ComponentParameterDatatype == ComponentParameterDataType.Boolean;
            IsNumeric = ComponentParameterDatatype == ComponentParameterDataType.Numeric;
            IsLookup = ComponentParameterDatatype == ComponentParameterDataType.Lookup;
            // At most one of these flags can be true, since each tests a different data type and
            // the two dropdown flags split on the same suffix test.
            IsDropDown = ComponentParameterDatatype == ComponentParameterDataType.Dropdown && !Param1.EndsWith("Method");
            IsDropDownMethod = ComponentParameterDatatype == ComponentParameterDataType.Dropdown && Param1.EndsWith("Method");
            IsPopupButton = ComponentParameterDatatype == ComponentParameterDataType.Popup;
            // Only Lookup rows get the oil-grade lookup, limited to the Oil, Lube and Fuel
            // specifications; its OnSelectChange callback routes picks back into ParameterValue.
            if (IsLookup)
            {
                List<OillGradeTypeSpecification> specificationType = new List<OillGradeTypeSpecification> { OillGradeTypeSpecification.Oil, OillGradeTypeSpecification.Lube, OillGradeTypeSpecification.Fuel };
                OilGradeTypeLookup = new OilGradeTypeLookupControlViewModel(NavigationContext, specificationType, OnSelectChange);
            }
        }

        /// <summary>
        /// The grade chosen in the lookup becomes the parameter's value (its description, the text
        /// the lookup is given back when the value is shown).
        /// </summary>
        private void OnSelectChange(BaseScrollItem<Lookup> selectedItem)
        {
            // A cleared selection stores null. If the lookup reports the item set in
            // OnParameterValueChanged back here, its description equals the current value, so the
            // setter's equality check ends the round trip.
            ParameterValue = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.Description : null;
        }

        private void OnParameterValueChanged()
        {
            // DisplayText defaults to the raw value and is replaced below only for plain dropdowns
            // with a matching choice.
            DisplayText = ParameterValue;
            try
            {
                if (IsTextBox)
                {
                    _parameterTextValue = ParameterValue.ToString();
                     RaisePropertyChanged(() => ParameterTextValue);
                }
                else if (IsNumeric)
                {
                    // This is a current-culture parse, and Convert.ToDecimal turns null into 0.
                    // Example: "abc" throws, the catch sets ParameterValue to null, and the nested
                    // call stores 0. ValuesChanged then fires twice, once from each call.
                    _parameterNumericValue = Convert.ToDecimal(ParameterValue);
                    RaisePropertyChanged(() => ParameterNumericValue);
                }
                else if (IsCheckBox)
                {
                    // Accepts "True" or "False" in any letter case; null becomes false, and other
                    // text throws into the catch.
                    _parameterBoolValue = Convert.ToBoolean(ParameterValue);
                    RaisePropertyChanged(() => ParameterBoolValue);
                }
                else if (IsLookup)
                {
                    // The lookup is given a new item carrying only the description, which is the
                    // form OnSelectChange stores.
                    OilGradeTypeLookup.SelectedItem = new BaseScrollItem<Lookup>(new Lookup
                    {
                        Description = ParameterValue,
                    });
                }
                else if (IsDropDown && DropdownList != null && DropdownList.Any(x => x.VlkId == ParameterValue))
                {
                    // Example: value "12" with a choice whose VlkId is "12" shows that choice's
                    // VlkName instead of "12".
                    DisplayText = DropdownList.FirstOrDefault(x => x.VlkId == ParameterValue).VlkName;
                }
            }
            catch (Exception)
            {
                // Going through the setter re-enters this method with null when the value was not
                // already null, so the typed fields are refreshed from null as well.
                ParameterValue = null;
            }
            // Fires for every change that reached this method, including failed conversions.
            ValuesChanged?.Invoke();
        }
        #endregion

        #region Fields

        /// <summary>
        /// A single public callback field, invoked after value changes and id-list changes; Cleanup
        /// sets it to null.
        /// </summary>
        public Action ValuesChanged;

        /// <summary>
        /// Passed on to the oil-grade list view when navigating; not used otherwise in this code.
        /// </summary>
        private bool _isinViewMode;
        /// <summary>
        /// Property to store DisplayText
        /// </summary>
        private string _displayText;

        /// <summary>
        /// Ids chosen for a Popup row; AddParamIds replaces this field without raising
        /// PropertyChanged for ParamIds.
        /// </summary>
        private List<string> _paramIds;
        private bool _isDropDown;
        private bool _isDropDownMethod;
        private bool _isPopupButton;
        private int _recordCount;
        private int _rowIndex;
        private bool _isTextBox;
        private bool _isCheckBox;
        private bool _isNumeric;
        private bool _isLookup;
        /// <summary>
        /// Property to store OilGradeTypeLookup
        /// </summary>
        private OilGradeTypeLookupControlViewModel _oilGradeTypeLookup;
        /// <summary>
        /// Property to store Dropdown
        /// </summary>
        private List<VesselAttributeDetail> _dropdownList;
        /// <summary>
        /// Property to store DropDownSelectedItem
        /// </summary>
        private VesselAttributeDetail _dropDownSelectedItem;
        /// <summary>
        /// Property to store ParameterTextValue
        /// </summary>
        private string _parameterTextValue;
        /// <summary>
        /// Property to store Boolean Value
        /// </summary>
        private bool _parameterBoolValue;
        /// <summary>
        /// Nullable so a row built from generic values has no numeric value until ParameterValue
        /// changes.
        /// </summary>
        private decimal? _parameterNumericValue;
        #endregion

        #region Private Route Methods
        private void NavigateParameterGradeTypeLink()
        {
            // Hands the current ids and view mode to the list view, keyed by this row's ID, the
            // same token AddParamIds listens on.
            VMService.ModuleNavigationService.Common.NavigateOilGradeTypeListView(NavigationContext, ID, _paramIds, _isinViewMode);
        }

        private void AddParamIds(List<string> detailIds)
        {
            // Null is accepted and treated as an empty selection.
            _paramIds = detailIds;
            RecordCount = _paramIds != null ? _paramIds.Count() : 0;
            SetDisplayText();
            // Marks dirty even when the same ids come back, because no comparison is made.
            AddConditionalIsDirty();
            RaiseValuesChanged();
        }

        private void RaiseValuesChanged()
        {
            ValuesChanged?.Invoke();
        }

        private void SetDisplayText()
        {
            // Example: 3 ids give "Multiple Fuel Grade (3)"; 0 clears the text to null.
            DisplayText = RecordCount > 0 ? "Multiple Fuel Grade (" + RecordCount.ToString() + ")" : null;
        }

        private string FetchParameterValueBasedOnCulture(string parameterValue)
        {
            if (ComponentParameterDatatype == ComponentParameterDataType.Numeric)
                return Convert.ToDecimal(parameterValue, new CultureInfo("en-US")).ToString();
            return parameterValue;
        }
        #endregion

        /// <summary>
        /// Property which will be used to get or set the IsCompulsary
        /// </summary>
        private bool _isCompulsary;

        #region RelayCommands
        /// <summary>
        /// Command that will navigate to the Parameter Count
        /// </summary>
        private RelayCommand _navigateParameterCountCommand;
        /// <summary>
        /// command that initializes to navigateOilGradeTypeLink
        /// </summary> 
        public RelayCommand NavigateParameterCountCommand
        {
            get
            {
                // Created on first access and reused afterwards; with no can-execute check it can
                // always run.
                return _navigateParameterCountCommand ?? (_navigateParameterCountCommand = new RelayCommand(NavigateParameterGradeTypeLink));
            }
        }
        #endregion

        public override void Cleanup()
        {
            // Uses the same token and handler as the registration in the constructors, which is
            // what lets it remove that registration.
            Messenger.Default.Unregister<List<string>>(this, ID, AddParamIds);
            if (_oilGradeTypeLookup != null)
            {
                _oilGradeTypeLookup.Cleanup();
                _oilGradeTypeLookup = null;
            }
            if (_dropdownList != null)
            {
                _dropdownList.Clear();
                _dropdownList = null;
            }
            if (_dropDownSelectedItem != null)
            {
                _dropDownSelectedItem = null;
            }
            if (ValuesChanged != null)
            {
                // Dropping the callback stops further ValuesChanged notifications from reaching
                // the former subscriber.
                ValuesChanged = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Set from two methods: OnParameterValueChanged (raw value or dropdown name) and
        /// SetDisplayText (popup count text).
        /// </summary>
        public string DisplayText
        {
            get { return _displayText; }
            set
            {
                _displayText = value;
                RaisePropertyChanged(() => DisplayText);
            }
        }

        public List<string> ParamIds
        {
            get { return _paramIds; }
            set
            {
                _paramIds = value;
                RaisePropertyChanged(() => ParamIds);
            }
        }

        /// <summary>
        /// Flags like this one are set in OnInitialised and tested in OnParameterValueChanged to
        /// pick which typed value to refresh.
        /// </summary>
        public bool IsDropDown
        {
            get { return _isDropDown; }
            set
            {
                _isDropDown = value;
                RaisePropertyChanged(() => IsDropDown);
            }
        }

        public bool IsDropDownMethod
        {
            get { return _isDropDownMethod; }
            set
            {
                _isDropDownMethod = value;
                RaisePropertyChanged(() => IsDropDownMethod);
            }
        }

        public bool IsPopupButton
        {
            get { return _isPopupButton; }
            set
            {
                _isPopupButton = value;
                RaisePropertyChanged(() => IsPopupButton);
            }
        }

        public int RecordCount
        {
            get { return _recordCount; }
            set
            {
                _recordCount = value;
                RaisePropertyChanged(() => RecordCount);
            }
        }

        /// <summary>
        /// Only the first row-building constructor sets this; the second stores its row number in
        /// Index.
        /// </summary>
        public int RowIndex
        {
            get { return _rowIndex; }
            set
            {
                _rowIndex = value;
                RaisePropertyChanged(() => RowIndex);
            }
        }

        public bool IsTextBox
        {
            get { return _isTextBox; }
            set
            {
                _isTextBox = value;
                RaisePropertyChanged(() => IsTextBox);
            }
        }

        public bool IsCheckBox
        {
            get { return _isCheckBox; }
            set
            {
                _isCheckBox = value;
                RaisePropertyChanged(() => IsCheckBox);
            }
        }

        public bool IsNumeric
        {
            get { return _isNumeric; }
            set
            {
                _isNumeric = value;
                RaisePropertyChanged(() => IsNumeric);
            }
        }

        public bool IsLookup
        {
            get { return _isLookup; }
            set
            {
                _isLookup = value;
                RaisePropertyChanged(() => IsLookup);
            }
        }

        public OilGradeTypeLookupControlViewModel OilGradeTypeLookup
        {
            get { return _oilGradeTypeLookup; }
            set
            {
                _oilGradeTypeLookup = value;
                RaisePropertyChanged(() => OilGradeTypeLookup);
            }
        }

        public List<VesselAttributeDetail> DropdownList
        {
            get { return _dropdownList; }
            set
            {
                _dropdownList = value;
                RaisePropertyChanged(() => DropdownList);
            }
        }

        public string ParameterTextValue
        {
            get { return _parameterTextValue; }
            set
            {
                _parameterTextValue = value;
                RaisePropertyChanged(() => ParameterTextValue);
            }
        }

        public bool ParameterBoolValue
        {
            get { return _parameterBoolValue; }
            set
            {
                _parameterBoolValue = value;
                RaisePropertyChanged(() => ParameterBoolValue);
            }
        }

        /// <summary>
        /// Setting these typed values only updates the field and notifies; Entity.ParameterValue is
        /// not written from here.
        /// </summary>
        public decimal? ParameterNumericValue
        {
            get { return _parameterNumericValue; }
            set
            {
                _parameterNumericValue = value;
                RaisePropertyChanged(() => ParameterNumericValue);
            }
        }
    }
}
