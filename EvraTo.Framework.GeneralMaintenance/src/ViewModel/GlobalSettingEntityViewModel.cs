/*
 * Holds one editable setting as a name and value pair and marks itself dirty when either changes
 * through its properties. Loading code uses Setkey and SetValue instead. These write the fields
 * and raise change notification without the dirty mark, so the parent list can tell loaded entries
 * from edited ones.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.GeneralMaintenance.ViewModel
{
    public class GlobalSettingEntityViewModel : BaseViewModel
    {
        #region Fields
        private string _attributeName;
        private string _keyValue;
        #endregion Fields

        #region Properties

        public string AttributeName
        {
            get
            {
                return this._attributeName;
            }
            set
            {
                // AddIsDirty runs only when Set reports a change, so assigning the same value
                // leaves the entry clean; KeyValue follows the same rule.
                if (this.Set(() => this.AttributeName, ref this._attributeName, value))
                {
                    this.AddIsDirty();
                }
            }
        }

        public string KeyValue
        {
            get
            {
                return this._keyValue;
            }
            set
            {
                if (this.Set(() => this.KeyValue, ref this._keyValue, value))
                {
                    this.AddIsDirty();
                }
            }
        }
        #endregion Properties

        #region Constructors
        public GlobalSettingEntityViewModel(INavigationContext context) : base(context)
        {
            this.OnInitialised();
        }

        public GlobalSettingEntityViewModel()
        {
            this.OnInitialised();
        }

        #endregion Constructors
        /// <summary>
        /// Called when [initialised].
        /// </summary>
        private void OnInitialised()
        {
            this.AddValidations();
        }

        /// <summary>
        /// Adds the validations.
        /// </summary>
        private void AddValidations()
        {
            // A null, empty or whitespace-only value produces the message; any other value yields
            // an empty string.
            this.AddPropertyValidation(() => this.KeyValue, () => string.IsNullOrWhiteSpace(this.KeyValue) ?
            "Value cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Sets the value raises the property changed event for bind.
        /// </summary>
        /// <param name="value">The value.</param>
        public void SetValue(string value)
        {
            // Writes the field directly so no dirty mark is added, yet still notifies so bound
            // views show the loaded value.
            this._keyValue = value;
            this.RaisePropertyChanged(() => this.KeyValue);
        }

        /// <summary>
        /// Setkeys the property changed event for the bind.
        /// </summary>
        /// <param name="key">The key.</param>
        public void Setkey(string key)
        {
            this._attributeName = key;
            this.RaisePropertyChanged(() => this.AttributeName);
        }
    }
}
