/*
 * Holds one dashboard summary entry in six private fields. Each field is exposed through a
 * property whose setter hands the value to the inherited Set helper instead of assigning it
 * directly. Nothing ties the properties together, so callers may fill them in any order.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.TechnicalManager.Model
{
    /// <summary>
    /// Summary item: a vessel count, a display text and the view key to open when selected.
    /// </summary>
    public class BaseSummaryViewModel : BaseViewModel
    {
        /// <summary>
        /// A plain string key that nothing here checks against real views, so a null or unknown key
        /// is stored unchanged.
        /// </summary>
        private string _viewToNavigate;

        private int _vesselCount;

        private string _displayText;

        private string _officeId;

        private string _keyValue;

        private bool _isCritical;

        public string ViewToNavigate
        {
            get
            {
                return _viewToNavigate;
            }
            set
            {
                // The lambda names the property by expression, not a string literal, so renaming
                // the property keeps the name given to Set in step.
                Set(() => ViewToNavigate, ref _viewToNavigate, value);
            }
        }

        public int VesselCount
        {
            get
            {
                return _vesselCount;
            }
            set
            {
                Set(() => VesselCount, ref _vesselCount, value);
            }
        }

        public string DisplayText
        {
            get
            {
                return _displayText;
            }
            set
            {
                Set(() => DisplayText, ref _displayText, value);
            }
        }

        public string OfficeId
        {
            get
            {
                return _officeId;
            }
            set
            {
                Set(() => OfficeId, ref _officeId, value);
            }
        }

        public string KeyValue
        {
            get
            {
                return _keyValue;
            }
            set
            {
                Set(() => KeyValue, ref _keyValue, value);
            }
        }

        public bool IsCritical
        {
            get
            {
                return _isCritical;
            }
            set
            {
                // Like every setter here, the field is written only inside Set and never assigned
                // directly.
                Set(() => IsCritical, ref _isCritical, value);
            }
        }
    }
}
