/*
 * Describes one grid column of voyage adjustment parameters that also holds the cell's value, with
 * styles, footer text and visibility as settings. Setting DataTypeId derives the IsText,
 * IsNumeric, IsBoolean and IsDate flags. Those flags decide how the validation registered in the
 * constructor judges a blank ParameterValue. Changing ParameterValue through its setter marks the
 * column dirty and then invokes the OnParameterValueChanged callback, whereas SetParameterValue
 * only stores and notifies. Cleanup drops the callback and the value before the base cleanup runs.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using EvraToDataServicesShared = EvraTo.DataServices.Shared;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
    [DataContract()]
    public partial class VoyageAdjustmentParameterGenricColumn : GenericColumn
    {
        #region Delegate
        /// <summary>
        /// A public delegate field rather than an event: assigning it replaces any earlier handler,
        /// and Cleanup sets it back to null.
        /// </summary>
        public Action OnParameterValueChanged;
        #endregion

        #region Fields
        private string _mandatoryIds;
        private string _compareId;
        private string _contentTemplateConsideredForCII;
        private string _cellStyle;
        private string _headerCellStyle;
        private string _dataTypeId;
        private bool _isText;
        private bool _isBoolean;
        private bool _isNumeric;
        private bool _isDate;
        private object _parameterValue;
        private bool _isMandatory;
        private string _footerStyle;
        private string _footerValue;
        /// <summary>
        /// Starts as true, so a column is visible until told otherwise; this property carries no
        /// DataMember attribute.
        /// </summary>
        private bool? _isColumnVisible = true;
        #endregion
        #region Constructors
        public VoyageAdjustmentParameterGenricColumn(INavigationContext navigationContext) : base(navigationContext)
        {
            // Registering the ParameterValue rule here means it exists before any property is set.
            CreateValidations();
        }
        #endregion
        #region Properties
        [DataMember]
        public string MandatoryIds
        {
            get { return _mandatoryIds; }
            set { Set(() => MandatoryIds, ref _mandatoryIds, value); }
        }
        [DataMember]
        public string CompareId
        {
            get { return _compareId; }
            set { Set(() => CompareId, ref _compareId, value); }
        }
        [DataMember]
        public string ContentTemplateConsideredForCII
        {
            get { return _contentTemplateConsideredForCII; }
            set { Set(() => ContentTemplateConsideredForCII, ref _contentTemplateConsideredForCII, value); }
        }
        [DataMember]
        public string CellStyle
        {
            get { return _cellStyle; }
            set { Set(() => CellStyle, ref _cellStyle, value); }
        }
        [DataMember]
        public string HeaderCellStyle
        {
            get { return _headerCellStyle; }
            set { Set(() => HeaderCellStyle, ref _headerCellStyle, value); }
        }
        [DataMember]
        public string DataTypeId
        {
            get { return _dataTypeId; }
            // Flags are recomputed only when Set reports a change, so assigning the same id again
            // raises no flag notifications.
            set { if (Set(() => DataTypeId, ref _dataTypeId, value)) { SetOtherDetails(); } }
        }

        /// <summary>
        /// Read-only and derived; SetOtherDetails is the only writer, driven by DataTypeId.
        /// </summary>
        public bool IsText
        {
            get { return _isText; }
        }

        public bool IsBoolean
        {
            get { return _isBoolean; }
        }
        public bool IsNumeric
        {
            get { return _isNumeric; }
        }

        public bool IsDate
        {
            get { return _isDate; }
        }
        [DataMember]
        public object ParameterValue
        {
            get { return _parameterValue; }
            // AddIsDirty runs before the callback, and neither runs when Set finds the value
            // unchanged.
            set { if (Set(() => ParameterValue, ref _parameterValue, value)) { AddIsDirty(); RaiseParameterValueChanged(); } }
        }

        [DataMember]
        public bool IsMandatory
        {
            get { return _isMandatory; }
            set { Set(() => IsMandatory, ref _isMandatory, value); }
        }

        [DataMember]
        public string FooterStyle
        {
            get { return _footerStyle; }
            set { Set(() => FooterStyle, ref _footerStyle, value); }
        }

        [DataMember]
        public string FooterValue
        {
            get { return _footerValue; }
            set { Set(() => FooterValue, ref _footerValue, value); }
        }

        public bool? IsColumnVisible
        {
            get
            { return _isColumnVisible; }
            set { Set(() => IsColumnVisible, ref _isColumnVisible,value); }
        }
        #endregion

        #region Methods

        private void CreateValidations()
        {
            AddPropertyValidation(() => ParameterValue, () =>
            {
                // A value is required either when the column itself is mandatory or when CompareId
                // occurs inside MandatoryIds as a whole entry. Only whole entries match, so a
                // CompareId of "1" does not match a list holding "12".
                bool mandatory = IsMandatory || (!string.IsNullOrWhiteSpace(MandatoryIds) && !string.IsNullOrWhiteSpace(CompareId) && Regex.IsMatch(MandatoryIds, "(?<![A-Za-z0-9])" + Regex.Escape(CompareId) + "(?![A-Za-z0-9])"));
                if (mandatory)
                {
                    // Lowers the header and then title-cases it with the current culture, so a
                    // header of "FUEL TYPE" yields "Fuel Type cannot be blank.".
                    string header = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(Header.ToLower());
                    // For text, null, empty and whitespace-only values all count as blank, since
                    // Convert.ToString turns null into an empty string.
                    if (IsText && string.IsNullOrWhiteSpace(Convert.ToString(ParameterValue)))
                    {
                        return string.Format("{0} cannot be blank.", header);
                    }
                    else if ((IsNumeric || IsDate || IsBoolean) && ParameterValue == null)
                    {
                        // Numeric, date and yes/no values fail only when null, so 0 or false
                        // satisfy a mandatory column. A mandatory column whose data type set none
                        // of the four flags never fails.
                        return string.Format("{0} cannot be blank.", header);
                    }
                }
                // Null means no validation message.
                return null;
            });
        }
        /// <summary>
        /// Sets the type flags from the data type id, as the attribute data type keys name them; a
        /// key matching none of them leaves every flag false.
        /// </summary>
        private void SetOtherDetails()
        {
            _isText = DataTypeId == EnumsHelper.GetKeyValue(AttributeDataTypeEnum.Text);
            RaisePropertyChanged(() => IsText);
            _isNumeric = DataTypeId == EnumsHelper.GetKeyValue(AttributeDataTypeEnum.Numeric);
            RaisePropertyChanged(() => IsNumeric);
            _isBoolean = DataTypeId == EnumsHelper.GetKeyValue(AttributeDataTypeEnum.YesNo);
            RaisePropertyChanged(() => IsBoolean);
            _isDate = DataTypeId == EnumsHelper.GetKeyValue(AttributeDataTypeEnum.Date);
            RaisePropertyChanged(() => IsDate);
        }

        /// <summary>
        /// Writes the field directly, so unlike the ParameterValue setter it skips AddIsDirty and
        /// OnParameterValueChanged and notifies listeners even when the value is the same.
        /// </summary>
        public void SetParameterValue(object value)
        {
            _parameterValue = value;
            RaisePropertyChanged(() => ParameterValue);
        }

        private void RaiseParameterValueChanged()
        {
            if (OnParameterValueChanged != null)
            {
                OnParameterValueChanged();
            }
        }

        public override void Cleanup()
        {
            // Clearing the delegate releases whatever the handler captured, and the value is
            // cleared before the base cleanup runs.
            OnParameterValueChanged = null;
            _parameterValue = null;
            base.Cleanup();
        }
        #endregion
    }
}
