using System;
using EvraTo.Contracts.Common;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.GrossPayroll
{
    /// <summary>
    /// Custom view model for filter criteria combination
    /// </summary>
    public partial class FundRequestGroupViewModel : BaseViewModel
    {
        /// <summary>
        /// Gets or sets the actual value
        /// </summary>
        public object Value
        {
            get => _value;
            set
            {
                Set(() => Value, ref _value, value);
            }
        }

        /// <summary>
        /// Group type
        /// </summary>
        public FundRequestGroupType GroupType
        {
            get { return _groupType; }
            set { Set(() => GroupType, ref _groupType, value); }
        }

        /// <summary>
        /// Assigned through the properties, so construction raises change notifications for both
        /// values.
        /// </summary>
        public FundRequestGroupViewModel(object value, FundRequestGroupType groupType)
        {
            this.Value = value;
            this.GroupType = groupType;
        }


    }
}
