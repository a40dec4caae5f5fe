/*
 * Wraps an UpcomingPortActivityDetails row for a selectable list. It exposes ETA and charter
 * voyage number through Entity, builds a slash-separated charter label, and tracks enabled and
 * selected state for the row. DisableActivity always clears selection before turning the row off.
 * The public OnSelectionChanged delegate lets an owner learn which PosId was selected or cleared.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class UpcomingPortActivityDetailsViewModel : BaseEntityWrapper<UpcomingPortActivityDetails>
    {
        /// <summary>
        /// Public delegate field: owners assign or combine handlers directly, and it is null until
        /// one is set.
        /// </summary>
        public Action<string, bool> OnSelectionChanged;
        private bool _isSelected;

        public DateTime? ETA
        {
            get => Entity?.ETA;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ETA, value))
                    {
                        Entity.ETA = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ETA);
                }
            }
        }

        public int? CharterVoyageNumber
        {
            get => Entity?.CharterVoyageNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CharterVoyageNumber, value))
                    {
                        Entity.CharterVoyageNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CharterVoyageNumber);
                }
            }
        }

        /// <summary>
        /// Returns "No Charter" when CharterId is blank, whatever the other fields hold. Otherwise
        /// it starts from CharterCompanyCode as given and appends each non-blank part after a
        /// slash. Example: code "ABC", vessel "V1", blank type, number "7", voyage 3 gives
        /// "ABC/V1/7/3". Blank parts add no separator.
        /// </summary>
        private string GetCharterName()
        {
            if (string.IsNullOrWhiteSpace(CharterId))
            {
                return "No Charter";
            }
            
            string charterName = string.Empty;
            charterName = CharterCompanyCode;
            
            if (!string.IsNullOrWhiteSpace(CharterVessel))
            {
                charterName = charterName + "/" + CharterVessel;
            }
            
            if (!string.IsNullOrWhiteSpace(CharterType))
            {
                charterName = charterName + "/" + CharterType;
            }
            
            if (!string.IsNullOrWhiteSpace(CharterNo))
            {
                charterName = charterName + "/" + CharterNo;
            }
            
            // The voyage number is an int?, so it is tested with HasValue rather than for blank
            // text.
            if (CharterVoyageNumber.HasValue)
            {
                charterName = charterName + "/" + Convert.ToString(CharterVoyageNumber.Value);
            }

            return charterName;
        }

        public void EnableActivity()
        {
            // Notification is raised only on an actual change, so repeated calls are silent.
            if (!_isEnabled)
            {
                _isEnabled = true;
                RaisePropertyChanged(() => IsEnabled);
            }
        }

        public void DisableActivity()
        {
            if (_isEnabled)
            {
                // Selection is cleared first, so a row is never left selected after it becomes
                // disabled.
                UnSelectActivity();
                _isEnabled = false;
                RaisePropertyChanged(() => IsEnabled);
            }
        }

        public void UnSelectActivity()
        {
            // Sets the field directly and raises only the IsSelected notification;
            // OnSelectionChanged is not invoked on this path.
            if (_isSelected)
            {
                _isSelected = false;
                RaisePropertyChanged(() => IsSelected);
            }
        }

        private void RaiseOnSelectionChanged()
        {
            // The null check lets the row work with no subscriber; the handler gets PosId and the
            // current selection flag.
            if (OnSelectionChanged != null)
            {
                OnSelectionChanged(PosId, _isSelected);
            }
        }
    }
}
