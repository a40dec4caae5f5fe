/*
 * Wraps a work order rank entry for the report, exposing ManHours through a guarded setter that
 * writes and marks dirty only on a real change, and registering three validation rules. Each rule
 * returns an empty string when the property is valid and the error text otherwise.
 */
using EvraTo.Contracts.Custom.HotelDefectManager;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectManager
{
    public partial class HDMReportWorkOrderRankViewModel : BaseEntityWrapper<HDMReportWorkOrderRank>
    {
        #region Public Members

        /// <summary>
        /// Gets or sets the man hours.
        /// </summary>
        public decimal? ManHours
        {
            get { return Entity == null ? default(decimal?) : Entity.ManHours; }
            set
            {
                if (Entity != null)
                {
                    OnManHoursChanging(ref value);
                    if (!object.Equals(Entity.ManHours, value))
                    {
                        Entity.ManHours = value;
                        AddConditionalIsDirty();
                        OnManHoursChanged();
                    }
                    RaisePropertyChanged(() => ManHours);
                }
            }
        }
        #endregion

        #region Private members
        /// <summary>
        /// Field holding the rank lookup control.
        /// </summary>
        private RankLookupControlViewModel _rankLookup;
        private bool _isReadOnly;
        private bool _isDuplicate;
        #endregion


        /// <summary>
        /// Create Validations
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => RnkId, () => string.IsNullOrWhiteSpace(RnkId) ? "Please enter rank; this field cannot be left blank." : string.Empty);
            // The duplicate message appears only when a description is entered, so a blank
            // description is never reported as a duplicate even if IsDuplicate is true.
            AddPropertyValidation(() => RankDescription, () => (!string.IsNullOrWhiteSpace(RankDescription) && IsDuplicate) ? "Rank already exists." : string.Empty);
            // Null gives the blank message; 0 or -1.5 give the greater-than-0 message; 0.5 passes.
            // The null check comes first because null <= 0 is false for nullable decimals and
            // would let a blank value through.
            AddPropertyValidation(() => ManHours, () => (ManHours != null ?(ManHours <= 0 ?"Hours should be greater than 0.":string.Empty): "Hours cannot be blank."));
        }
    }
}
