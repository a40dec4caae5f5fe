/*
 * Holds the display settings and the amount for one earning or deduction grid column as bindable
 * properties. Each setter passes its value to the base Set helper, which stores it and raises a
 * change notification only when it differs from the stored value, so assigning the same value
 * again is silent. No setter reads or updates another property, and no member has to be called in
 * any particular order. The navigation context goes only to the base constructor.
 */
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    /// <summary>
    /// Earning or deduction grid column holding display settings and an amount. Unlike
    /// DeductionGenericColumn it does no dirty tracking and loads no details, so setting Amount
    /// only raises change notification.
    /// </summary>
    public class EarningDeductionGenericColumnViewModel : GenericColumn
    {
        /// <summary>
        /// Passes the navigation context to GenericColumn and sets nothing itself, so every
        /// property starts at its default: null strings, false flags, a null IsFixed and a null
        /// Amount.
        /// </summary>
        public EarningDeductionGenericColumnViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
        }

        private string _groupHeaderTemplate;
        public string GroupHeaderTemplate
        {
            get { return _groupHeaderTemplate; }
            set
            {
                Set(() => GroupHeaderTemplate, ref _groupHeaderTemplate, value);
            }
        }
        private bool _isInitialised;
        public bool IsInitialised
        {
            get { return _isInitialised; }
            set
            {
                Set(() => IsInitialised, ref _isInitialised, value);
            }
        }

        private string _headerId;
        /// <summary>
        /// Only stored here. Unlike DeductionGenericColumn, this class sends no request that uses
        /// it.
        /// </summary>
        public string HeaderId
        {
            get { return _headerId; }
            set
            {
                Set(() => HeaderId, ref _headerId, value);
            }
        }
        /// <summary>
        /// Held as a string, like the matching property on DeductionGenericColumn.
        /// </summary>
        private string _isCellMergingEnabled;
        public string IsCellMergingEnabled
        {
            get { return _isCellMergingEnabled; }
            set
            {
                Set(() => IsCellMergingEnabled, ref _isCellMergingEnabled, value);
            }
        }
        private bool _readOnlyFlag;
        /// <summary>
        /// Kept apart from IsReadOnlyBinding, and neither setter changes the other, so a caller
        /// that needs the two to agree must set both.
        /// </summary>
        public bool ReadOnlyFlag
        {
            get { return _readOnlyFlag; }
            set
            {
                Set(() => ReadOnlyFlag, ref _readOnlyFlag, value);
            }
        }
        private string _cellStyle;
        public string CellStyle
        {
            get { return _cellStyle; }
            set
            {
                Set(() => CellStyle, ref _cellStyle, value);
            }
        }
       
        /// <summary>
        /// Null and zero are distinct values here. Null means no amount has been set.
        /// </summary>
        private decimal? _amount;
        public decimal? Amount
        {
            get { return _amount; }
            set
            {
                // Going from null to 0 counts as a change and raises a notification, because the
                // two values differ. Setting 0 again over 0 does not.
                Set(() => Amount, ref _amount, value);
            }
        }

        string _columnGroupName;
        public string ColumnGroupName
        {
            get { return _columnGroupName; }
            set
            {
                Set(() => ColumnGroupName, ref _columnGroupName, value);
            }
        }

        string _isReadOnlyBinding;
        public string IsReadOnlyBinding
        {
            get { return _isReadOnlyBinding; }
            set
            {
                Set(() => IsReadOnlyBinding, ref _isReadOnlyBinding, value);
            }
        }
        bool? _isFixed;
        /// <summary>
        /// Nullable, so the column can hold no value as well as true or false. It starts as null.
        /// </summary>
        public bool? IsFixed
        {
            get { return _isFixed; }
            set
            {
                Set(() => IsFixed, ref _isFixed, value);
            }
        }

        string _style;
        public string Style
        {
            get { return _style; }
            set
            {
                Set(() => Style, ref _style, value);
            }
        }
        string _obaId;
        public string ObaId
        {
            get { return _obaId; }
            set
            {
                Set(() => ObaId, ref _obaId, value);
            }

        }

        private string _footerStyle;
        public string FooterStyle
        {
            get { return _footerStyle; }
            set
            {
                Set(() => FooterStyle, ref _footerStyle, value);
            }
        }
        private string _footerValue;
        /// <summary>
        /// Held as text, and nothing here derives it from Amount, so the footer changes only when a
        /// caller assigns it.
        /// </summary>
        public string FooterValue
        {
            get { return _footerValue; }
            set
            {
                Set(() => FooterValue, ref _footerValue, value);
            }
        }
        private string _groupHeaderStyle;
        public string GroupHeaderStyle
        {
            get { return _groupHeaderStyle; }
            set
            {
                Set(() => GroupHeaderStyle, ref _groupHeaderStyle, value);
            }
        }
    }
}
