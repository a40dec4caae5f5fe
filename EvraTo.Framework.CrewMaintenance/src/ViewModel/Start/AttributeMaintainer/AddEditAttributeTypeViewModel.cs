#region Using
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Controls;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.ViewModel;
using DataServiceConstants = EvraTo.Framework.Resource.Helpers.Constants;
using EvraTo.Framework.CrewMaintenance.Model;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;
using EvraTo.DataServices.Shared.Contracts.Common;
#endregion
namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.AttributeMaintainer
{
    [SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1202:ElementsMustBeOrderedByAccess", Justification = "Layout order too hard to read if moved away from attribute order")]
    public class AddEditAttributeTypeViewModel : BaseNavigationViewModel
    {
        #region Private Fields

        /// <summary>
        /// The attribute group id
        /// </summary>
        private string _attributeGroupId;
        /// <summary>
        /// Backing field for <see cref="AttributeDropdownDataTypeDetailsList"/>.
        /// </summary>
        private AttributeDropdownDataTypeCollection _attributeDropdownDataTypeDetailsList;
        /// <summary>
        /// Backing field for <see cref="AttributeTypeDetail"/>.
        /// </summary>
        private AttributeTypeDetailViewModel _attributeTypeDetail;
        /// <summary>
        /// Backing field for <see cref="DefaultDate"/>.
        /// </summary>
        private DateTime? _defaultDate;
        /// <summary>
        /// Backing field for <see cref="DefaultNumericValue"/>.
        /// </summary>
        private decimal _defaultNumericValue;
        /// <summary>
        /// Backing field for <see cref="DefaultTextBoxValue"/>.
        /// </summary>
        private string _defaultTextBoxValue;
        /// <summary>
        /// Backing field for <see cref="IsDefaultYes"/>.
        /// </summary>
        private bool _isDefaultYes;
        /// <summary>
        /// Backing field for <see cref="IsDefaultNo"/>.
        /// </summary>
        private bool _isDefaultNo;
        /// <summary>
        /// Backing field for <see cref="IsFieldSizeEnable"/>.
        /// </summary>
        private bool _isFieldSizeEnable;
        /// <summary>
        /// Backing field for <see cref="IsDropdownGridVisible"/>.
        /// </summary>
        private bool _isDropdownGridVisible;
        /// <summary>
        /// Backing field for <see cref="IsTextBoxEnable"/>.
        /// </summary>
        private bool _isInputFieldSizeEnable;
        /// <summary>
        /// The property is DatePicker Visible
        /// </summary>
        private bool _isDatePickerVisible;
        /// <summary>
        /// The property is RadioButton Visible
        /// </summary>
        private bool _isRadioButtonVisible;
        /// <summary>
        /// The property is NumericControl Visible
        /// </summary>
        private bool _isNumericControlVisible;
        /// <summary>
        /// The property is IsInteger
        /// </summary>
        private bool _isInteger;

        /// <summary>
        /// Backing field for <see cref="AttributeTypeList"/>.
        /// </summary>
        private List<AttributeGroupDetail> _attributeTypeList;

        /// <summary>
        /// Backing field for <see cref="AttributeDataTypeList"/>.
        /// </summary>
        private List<CrewAttributeDef> _attributeDataTypeList;

        /// <summary>
        /// Backing field for <see cref="SaveAttributeTypeCommand"/>.
        /// </summary>
        private RelayCommand _saveAttributeTypeCommand;

        /// <summary>
        /// The detail instance that already has the save-completed handler attached.
        /// </summary>
        private AttributeTypeDetailViewModel _saveHandlerOwner;
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the attribute dropdown data type details list.
        /// </summary>
        /// <value>The attribute dropdown data type details list.</value>
        public AttributeDropdownDataTypeCollection AttributeDropdownDataTypeDetailsList
        {
            get
            {
                return this._attributeDropdownDataTypeDetailsList;
            }

            set
            {
                this.Set(() => this.AttributeDropdownDataTypeDetailsList, ref this._attributeDropdownDataTypeDetailsList, value);
            }
        }

        /// <summary>
        /// Gets or sets the type of the attribute.
        /// </summary>
        /// <value>The type of the attribute.</value>
        public AttributeTypeDetailViewModel AttributeTypeDetail
        {
            get
            {
                return this._attributeTypeDetail;
            }

            set
            {
                this.Set(() => this.AttributeTypeDetail, ref this._attributeTypeDetail, value);
            }
        }
        /// <summary>
        /// Gets or sets the default date.
        /// </summary>
        /// <value>
        /// The default date.
        /// </value>
        public DateTime? DefaultDate
        {
            get
            {
                return this._defaultDate;
            }

            set
            {
                if (this.Set(() => this.DefaultDate, ref this._defaultDate, value))
                {
                    if (this.AttributeTypeDetail != null)
                    {
                        // The date is stored as a string in ApplicationDateFormat, the same format
                        // SetBooleanValues parses it back with; a cleared date stores null.
                        this.AttributeTypeDetail.AttributeTypeDefaultValue = this.DefaultDate.HasValue ? this.DefaultDate.Value.ToString(DataServiceConstants.ApplicationDateFormat) : null;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the default numeric value.
        /// </summary>
        /// <value>
        /// The default numeric value.
        /// </value>
        public decimal DefaultNumericValue
        {
            get
            {
                return this._defaultNumericValue;
            }

            set
            {
                if (this.Set(() => this.DefaultNumericValue, ref this._defaultNumericValue, value))
                {
                    if (this.AttributeTypeDetail != null)
                    {
                        // The value is stored through decimal.ToString under the current culture,
                        // and read back by decimal.TryParse under the same culture.
                        this.AttributeTypeDetail.AttributeTypeDefaultValue = this.DefaultNumericValue.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the default text box value.
        /// </summary>
        /// <value>
        /// The default text box value.
        /// </value>
        public string DefaultTextBoxValue
        {
            get
            {
                return this._defaultTextBoxValue;
            }

            set
            {
                if (this.Set(() => this.DefaultTextBoxValue, ref this._defaultTextBoxValue, value))
                {
                    if (this.AttributeTypeDetail != null)
                    {
                        this.AttributeTypeDetail.AttributeTypeDefaultValue = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is default yes].
        /// </summary>
        /// <value><c>true</c> if [is default yes]; otherwise, <c>false</c>.</value>
        public bool IsDefaultYes
        {
            get
            {
                return this._isDefaultYes;
            }

            set
            {
                if (this.Set(() => this.IsDefaultYes, ref this._isDefaultYes, value))
                {
                    if (this.AttributeTypeDetail != null)
                    {
                        // Both radio setters write the same field, so the button set last decides
                        // the stored "True" or "False".
                        this.AttributeTypeDetail.AttributeTypeDefaultValue = value.ToString();
                    }
                }
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether [is default no].
        /// </summary>
        /// <value><c>true</c> if [is default no]; otherwise, <c>false</c>.</value>
        public bool IsDefaultNo
        {
            get
            {
                return this._isDefaultNo;
            }

            set
            {
                if (this.Set(() => this.IsDefaultNo, ref this._isDefaultNo, value))
                {
                    if (this.AttributeTypeDetail != null)
                    {
                        this.AttributeTypeDetail.AttributeTypeDefaultValue = (!value).ToString();
                    }
                }
            }
        }



        /// <summary>
        /// Gets or sets a value indicating whether this instance is field size enable.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is field size enable; otherwise, <c>false</c>.
        /// </value>
        public bool IsFieldSizeEnable
        {
            get
            {
                return this._isFieldSizeEnable;
            }

            set
            {
                this.Set(() => this.IsFieldSizeEnable, ref this._isFieldSizeEnable, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is dropdown grid visible.
        /// </summary>
        /// <value><c>true</c> if this instance is dropdown grid visible; otherwise, <c>false</c>.</value>
        public bool IsDropdownGridVisible
        {
            get
            {
                return this._isDropdownGridVisible;
            }

            set
            {
                this.Set(() => this.IsDropdownGridVisible, ref this._isDropdownGridVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the text box is enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if the text box is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsTextBoxEnable
        {
            get
            {
                return this._isInputFieldSizeEnable;
            }

            set
            {
                this.Set(() => this.IsTextBoxEnable, ref this._isInputFieldSizeEnable, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is DatePicker visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is DatePicker visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsDatePickerVisible
        {
            get
            {
                return this._isDatePickerVisible;
            }

            set
            {
                this.Set(() => this.IsDatePickerVisible, ref this._isDatePickerVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is RadioButton visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is RadioButton visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsRadioButtonVisible
        {
            get
            {
                return this._isRadioButtonVisible;
            }

            set
            {
                this.Set(() => this.IsRadioButtonVisible, ref this._isRadioButtonVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is NumericControl visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is NumericControl visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsNumericControlVisible
        {
            get
            {
                return this._isNumericControlVisible;
            }

            set
            {
                this.Set(() => this.IsNumericControlVisible, ref this._isNumericControlVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is Integer.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is Integer; otherwise, <c>false</c>.
        /// </value>
        public bool IsInteger
        {
            get
            {
                return this._isInteger;
            }

            set
            {
                this.Set(() => this.IsInteger, ref this._isInteger, value);
            }
        }

        /// <summary>
        /// Gets or sets the attribute type list.
        /// </summary>
        /// <value>The attribute type list.</value>
        public List<AttributeGroupDetail> AttributeTypeList
        {
            get
            {
                return this._attributeTypeList;
            }

            set
            {
                this.Set(() => this.AttributeTypeList, ref this._attributeTypeList, value);
            }
        }

        /// <summary>
        /// Gets or sets the attribute data type list.
        /// </summary>
        /// <value>The attribute data type list.</value>
        public List<CrewAttributeDef> AttributeDataTypeList
        {
            get
            {
                return this._attributeDataTypeList;
            }

            set
            {
                this.Set(() => this.AttributeDataTypeList, ref this._attributeDataTypeList, value);
            }
        }

        /// <summary>
        /// Gets the save attribute type command.
        /// </summary>
        /// <value>The save attribute type command.</value>
        public RelayCommand SaveAttributeTypeCommand
        {
            get
            {
                return this._saveAttributeTypeCommand ?? (this._saveAttributeTypeCommand = new RelayCommand(this.SaveAttributeType, this.CanSaveAttributeType));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AddEditAttributeTypeViewModel" /> class.
        /// </summary>
        public AddEditAttributeTypeViewModel()
            : base(string.Empty, string.Empty, null)
        {
        }

        #endregion
        #region IInitialisable implementation
        /// <summary>
        /// Refreshes the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override async void Refresh(object parameter)
        {
            // Reset on every refresh; in edit mode SetBooleanValues replaces it from the loaded
            // data type.
            this.IsTextBoxEnable = true;
            var token = this.GetCurrentCancellationToken();
            string attributeTypeId = null;
            Dictionary<string, object> parameters = parameter as Dictionary<string, object>;
            // Both keys are optional. With no AttributeTypeId the screen opens in add mode, and
            // with no AttributeGroupId no group is preset.
            if (parameters != null && parameters.ContainsKey("AttributeTypeId"))
            {
                attributeTypeId = parameters["AttributeTypeId"] as string;
            }

            if (parameters != null && parameters.ContainsKey("AttributeGroupId"))
            {
                this._attributeGroupId = parameters["AttributeGroupId"] as string;
            }

            if (!string.IsNullOrEmpty(attributeTypeId))
            {
                this.Title = "Edit Attribute";
                await this.FetchAttributeTypeDetails(attributeTypeId, token);
            }
            else
            {
                this.Title = "Add Attribute";
                // A new attribute starts active; in edit mode IsActive comes from the fetched
                // record.
                this.AttributeTypeDetail = new AttributeTypeDetailViewModel(this.NavigationContext);
                this.AttributeTypeDetail.IsActive = true;
            }

            // Both lookups run in parallel and only after the detail exists, because
            // FetchAttributeTypeList writes the group id into AttributeTypeDetail when one was
            // passed in.
            await Task.WhenAll(new[] { this.FetchAttributeTypeList(token), this.FetchAllAttributeDataType(token) });
            if (this.AttributeTypeDetail != null)
            {
                // Dirty tracking starts only after loading and group assignment, so values set
                // while loading do not enable Save. The handler is attached last so the loading
                // itself does not clear the default value.
                this.AttributeTypeDetail.SetStartMarkDirty();
                this.AttributeTypeDetail.AttributeTypeDataTypeIdChanged += this.OnAttributeTypeDataTypeIdChanged;
            }
        }

        /// <summary>
        /// Called when [attribute type data type identifier changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="dataTypeId">The data type identifier.</param>
        private void OnAttributeTypeDataTypeIdChanged(object sender, int dataTypeId)
        {
            // The old default belongs to the previous data type, so it is cleared before the
            // controls are switched; otherwise SetBooleanValues would parse it back into the new
            // type's control.
            this.AttributeTypeDetail.AttributeTypeDefaultValue = null;
            this.SetBooleanValues(dataTypeId);
        }

        /// <summary>
        /// Initialises this view model instance.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Objects have their dispose method called in the cleanup method.")]
        protected override void Initialise()
        {
            // The collection gets RaiseCommandChanges so edits to dropdown rows also refresh
            // whether Save is enabled.
            this.NavigationContext.IsDirtyChanged += (sender, e) => this.RaiseCommandChanges();
            this.AttributeDropdownDataTypeDetailsList = new AttributeDropdownDataTypeCollection(this.RaiseCommandChanges, this.NavigationContext);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Raises CanExecuteChanged for all commands in the view model.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (this._saveAttributeTypeCommand != null)
            {
                this._saveAttributeTypeCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #endregion
        #region CanExecute Implementation

        /// <summary>
        /// Determines whether this instance [can save].
        /// </summary>
        /// <returns><c>true</c> if this instance [can save] the specified parameter; otherwise, <c>false</c>.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Acceptable complexity")]
        private bool CanSaveAttributeType()
        {
            // Save is enabled only while the navigation context is dirty; Initialise re-raises
            // CanExecute whenever that flag changes.
            return this.NavigationContext != null && this.NavigationContext.IsDirty;
        }
        #endregion

        #region Execute Implementation

        /// <summary>
        /// Saves the attribute type.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Acceptable complexity")]
        private async void SaveAttributeType()
        {
            if (this.AttributeTypeDetail != null && this.AttributeTypeDetail.Entity != null)
            {
                // Blank rows, where both the id and the description are whitespace, are left out
                // of the saved lookup list; an empty collection saves null rather than an empty
                // list.
                this.AttributeTypeDetail.Entity.AttributeLookupList = this.AttributeDropdownDataTypeDetailsList != null && this.AttributeDropdownDataTypeDetailsList.Any() ? this.AttributeDropdownDataTypeDetailsList.Where(x => !string.IsNullOrWhiteSpace(x.Entity.AttributeLookupId) || !string.IsNullOrWhiteSpace(x.Entity.AttributeLookupDesc)).Select(x => x.Entity).ToList() : null;
            }

            // AttributeTypeDetail is used here without a null check, so Save is only reachable
            // after Refresh has set it.
            var validate = this.AttributeTypeDetail.Validate();
            if (validate)
            {
                // The duplicate-description check calls the server, so it runs only once local
                // validation has passed.
                validate = await this.CheckIsAttributeValid();
            }

            if (validate)
            {
                // The handler is attached once per detail instance; the screen closes only when
                // the save reports success.
                if (this._saveHandlerOwner != this.AttributeTypeDetail)
                {
                    this.AttributeTypeDetail.SaveExecuted += (sender, e) => { if (e.Data) this.CloseAfterSave(); };
                    this._saveHandlerOwner = this.AttributeTypeDetail;
                }
                await this.AttributeTypeDetail.Save();
            }
        }

        /// <summary>
        /// Checks whether attribute is valid or not.
        /// </summary>
        private async Task<bool> CheckIsAttributeValid()
        {
            ValidateAttributeRequest request = null;
            var isValid = false;
            if (this.AttributeTypeDetail != null)
            {
                request = new ValidateAttributeRequest()
                {
                    AttributeDescription = this.AttributeTypeDetail.AttributeTypeDesc,
                    AttributeId = this.AttributeTypeDetail.AttributeTypeId,
                };
            }

            if (request != null)
            {
                this.AddIsBusy();
                try
                {
                    // The id is sent along with the description so that, when editing, the
                    // attribute's own record is not counted as a duplicate.
                    isValid = await this.VMService.DataService.SSCrewingAPI.ValidateAttributeDetail(request, this.GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }

            // A cancelled call or a null detail also leaves isValid false, so the "already exists"
            // alert is shown in those cases too.
            if (!isValid)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Question, "Attribute already exists");
            }

            return isValid;
        }

        /// <summary>
        /// Fetches the attribute type details.
        /// </summary>
        /// <param name="attributeTypeId">The attribute type id.</param>
        /// <param name="token">The token.</param>
        private async Task FetchAttributeTypeDetails(string attributeTypeId, CancellationToken token)
        {
            var resultList = new List<AttributeTypeDetail>();
            this.AddIsBusy();
            try
            {
                var request = new AttributeTypeRequest()
                {
                    AttributeTypeId = attributeTypeId
                };
                resultList = await this.VMService.DataService.SSCrewingAPI.GetAttributeTypes(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (resultList != null && resultList.Any())
            {
                // Only the first match is used when the service returns several records for one
                // id. If nothing is returned or the call is cancelled, AttributeTypeDetail stays
                // as it was, null on first load.
                this.AttributeTypeDetail = new AttributeTypeDetailViewModel(resultList.First(), this.NavigationContext);
                this.SetBooleanValues(this.AttributeTypeDetail.AttributeTypeDataTypeId);
            }

            // The dropdown options are loaded from the fetched entity; in add mode this step is
            // skipped and the collection stays empty.
            if (this.AttributeDropdownDataTypeDetailsList != null && this.AttributeTypeDetail != null && this.AttributeTypeDetail.Entity != null)
            {
                this.AttributeDropdownDataTypeDetailsList.SetDataOnLoad(this.AttributeTypeDetail.Entity.AttributeLookupList);
            }
        }

        /// <summary>
        /// Sets the boolean values.
        /// </summary>
        /// <param name="dataTypeId">The data type identifier.</param>
        private void SetBooleanValues(int dataTypeId)
        {
            decimal decimalValue = 0;
            // Data type ids map to controls: 1 = text box with field size, 2 = text box plus
            // dropdown grid, 3 = date picker, 4 = yes/no radio buttons, 5 = integer, 6 = numeric
            // control. Any other id turns every control off.
            this.IsTextBoxEnable = (dataTypeId == 1 || dataTypeId == 2);
            this.IsDropdownGridVisible = dataTypeId == 2;
            this.IsDatePickerVisible = dataTypeId == 3;
            this.IsNumericControlVisible = dataTypeId == 6;
            this.IsRadioButtonVisible = dataTypeId == 4;
            this.IsFieldSizeEnable = dataTypeId == 1;
            this.IsInteger = dataTypeId == 5;
            // A field size is kept only for data type 1; switching to any other type drops it, so
            // it cannot be saved with a type that does not use it.
            if (!this.IsFieldSizeEnable)
            {
                if (this.AttributeTypeDetail != null)
                {
                    this.AttributeTypeDetail.AttributeTypeFieldSize = null;
                }
            }

            if (this.AttributeTypeDetail != null && !string.IsNullOrWhiteSpace(this.AttributeTypeDetail.AttributeTypeDefaultValue))
            {
                // Only the exact strings "True" and "False" (as written by bool.ToString in the
                // radio setters) select a radio button; any other non-blank value clears both, and
                // a blank value leaves both as they were.
                this.IsDefaultYes = string.Equals(this.AttributeTypeDetail.AttributeTypeDefaultValue, "True") ? true : false;
                this.IsDefaultNo = string.Equals(this.AttributeTypeDetail.AttributeTypeDefaultValue, "False") ? true : false;
            }

            // This line and those after it read AttributeTypeDetail without the null check used
            // above, so SetBooleanValues must only be called once AttributeTypeDetail is set.
            if (decimal.TryParse(this.AttributeTypeDetail.AttributeTypeDefaultValue, out decimalValue))
            {
                this.DefaultNumericValue = decimalValue;
            }

            // Each parse below runs on the same stored string, so one value can set several
            // controls: "12" fills DefaultNumericValue and, unless it is also a date, leaves
            // DefaultTextBoxValue untouched. A string that parses as neither number nor date
            // becomes the text box value.
            DateTime date;
            if (DateTime.TryParseExact(this.AttributeTypeDetail.AttributeTypeDefaultValue, DataServiceConstants.ApplicationDateFormat, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
            {
                this.DefaultDate = date;
            }

            // DateTime.TryParse here uses no fixed format, unlike the exact parse above, so a text
            // that parses only under the current culture's general rules is also kept out of the
            // text box. The default date itself is set only when the value matches
            // ApplicationDateFormat exactly.
            if (!decimal.TryParse(this.AttributeTypeDetail.AttributeTypeDefaultValue, out decimalValue) && !DateTime.TryParse(this.AttributeTypeDetail.AttributeTypeDefaultValue, out date))
            {
                this.DefaultTextBoxValue = this.AttributeTypeDetail.AttributeTypeDefaultValue;
            }
        }
        #endregion

        #region Fetch Implementation
        /// <summary>
        /// Fetches all attribute data types.
        /// </summary>
        /// <param name="token">The token.</param>
        private async Task FetchAllAttributeDataType(CancellationToken token)
        {
            List<TableAttribute> result = null;

            this.AddIsBusy();
            try
            {
                result = await this.VMService.DataService.SSSharedAPI.GetTableAttributesByName("CrewAttributeDataType", token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                // BitValue is cast to int so it can be compared against the int data type ids that
                // SetBooleanValues switches on.
                this.AttributeDataTypeList = result.Select(x => new CrewAttributeDef()
                {
                    Description = x.AttributeDescription,
                    BitValue = (int)x.BitValue,
                }).ToList();
            }
        }

        /// <summary>
        /// Fetches the attribute groups.
        /// </summary>
        private async Task FetchAttributeTypeList(CancellationToken token)
        {
            this.AddIsBusy();
            try
            {
                // IsdropdownMode and the passed group id are sent so the service returns the
                // groups for this dropdown.
                this.AttributeTypeList = await this.VMService.DataService.SSCrewingAPI.GetAttributeGroups(new AttributeGroupRequest { IsdropdownMode = true, AttributeGroupId = this._attributeGroupId }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // The passed group is applied only if the group list came back non-empty, so a failed
            // or cancelled fetch leaves the group unset.
            if (this.AttributeTypeList != null && this.AttributeTypeList.Any() && !string.IsNullOrWhiteSpace(this._attributeGroupId) && this.AttributeTypeDetail != null)
            {
                this.AttributeTypeDetail.AttributeGroupId = this._attributeGroupId;
            }
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// When overridden in a derived class, allows that derived class to clean up any resources that might be in use by this instance of the view model.
        /// </summary>
        public override void Cleanup()
        {
            // Each part's own Cleanup runs before its reference is dropped; the command is dropped
            // so a later access builds a new one.
            if (this.AttributeTypeDetail != null)
            {
                this.AttributeTypeDetail.Cleanup();
                this.AttributeTypeDetail = null;
            }

            if (this.AttributeDataTypeList != null)
            {
                this.AttributeDataTypeList.Clear();
                this.AttributeDataTypeList = null;
            }

            if (this.AttributeDropdownDataTypeDetailsList != null)
            {
                this.AttributeDropdownDataTypeDetailsList.Cleanup();
                this.AttributeDropdownDataTypeDetailsList = null;
            }

            if (this.AttributeTypeList != null)
            {
                this.AttributeTypeList.Clear();
                this.AttributeTypeList = null;
            }

            this._saveAttributeTypeCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
