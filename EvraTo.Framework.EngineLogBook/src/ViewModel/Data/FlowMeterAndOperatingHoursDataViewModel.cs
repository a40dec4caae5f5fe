/*
 * Holds a Previous, Today and Total reading for one numbered piece of equipment, with flags for
 * whether Total is shown and whether each value can be edited. The main constructor takes all of
 * these from the caller and builds a two-line Label from the equipment's KeyValue, its number and,
 * unless the meter type is None, the meter's KeyValue. The parameterless constructor uses a design
 * context and fills in sample values.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using System.Windows;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Data
{
    public class FlowMeterAndOperatingHoursDataViewModel : BaseViewModel
    {
        #region [Fields]
        private string _label;
        /// <summary>
        /// Set only by the constructor and exposed through a getter with no setter.
        /// </summary>
        private int _labelCounter;
        private double _previous;
        private double _today;
        /// <summary>
        /// Total is stored as given; nothing here derives it from Previous and Today.
        /// </summary>
        private double _total;
        private bool _isTotalVisible;
        private bool _isPreviousReadOnly;
        private bool _isTodayReadOnly;
        private bool _isTotalReadOnly;
        #endregion

        #region [Properties]
        public string Label
        {
            get
            {
                return this._label;
            }
            set
            {
                this.Set(() => this.Label, ref _label, value);
            }
        }
        /// <summary>
        /// With no setter, LabelCounter cannot go through Set, so the constructor raises its
        /// property change itself.
        /// </summary>
        public int LabelCounter
        {
            get { return _labelCounter; }          
        }
        public double Previous
        {
            get
            {
                return this._previous;
            }
            set
            {                
                this.Set(() => this.Previous, ref _previous, value);
            }
        }
        public double Today
        {
            get
            {
                return this._today;
            }
            set
            {                
                this.Set(() => this.Today, ref _today, value);
            }
        }
        public double Total
        {
            get
            {
                return this._total;
            }
            set
            {                
                this.Set(() => this.Total, ref _total, value);
            }
        }

        public bool IsTotalVisible
        {
            get
            {
                return this._isTotalVisible;
            }
            set
            {
                this.Set(() => this.IsTotalVisible, ref _isTotalVisible, value);
            }
        }

        public bool IsPreviousReadOnly
        {
            get
            {
                return this._isPreviousReadOnly;
            }
            set
            {
                this.Set(() => this.IsPreviousReadOnly, ref _isPreviousReadOnly, value);
            }
        }

        public bool IsTodayReadOnly
        {
            get
            {
                return this._isTodayReadOnly;
            }
            set
            {
                this.Set(() => this.IsTodayReadOnly, ref _isTodayReadOnly, value);
            }
        }

        public bool IsTotalReadOnly
        {
            get
            {
                return this._isTotalReadOnly;
            }
            set
            {
                this.Set(() => this.IsTotalReadOnly, ref _isTotalReadOnly, value);
            }
        }
        #endregion
        /// <summary>
        /// labelCount is stored unchanged and printed in the label as is, with no check for zero or
        /// negative values.
        /// </summary>
        public FlowMeterAndOperatingHoursDataViewModel(INavigationContext context, bool isTotalVisible, Enumerations.MeterType meterType, Enumerations.EquipmentType equipmentType,  int labelCount , bool isPreviousReadOnly, bool isTodayReadOnly, bool isTotalReadOnly)
            : base(context)
        {
            this.IsTotalVisible = isTotalVisible;
            this.IsPreviousReadOnly = isPreviousReadOnly;
            this.IsTodayReadOnly = isTodayReadOnly;
            this.IsTotalReadOnly = isTotalReadOnly;
            _labelCounter = labelCount;
            this.RaisePropertyChanged(() => this.LabelCounter);
            // Meter type None leaves the meter KeyValue off the end of the label; any other meter
            // type appends it after a space.
            if (meterType == Enumerations.MeterType.None)
            {
                // Only the two generator types insert "Generator" before the number; every other
                // equipment type uses "No." alone.
                if (equipmentType == Enumerations.EquipmentType.HighSpeedGenerator || equipmentType == Enumerations.EquipmentType.MediumSpeedGenerator)
                {
                    // Example: HighSpeedGenerator with count 2 gives "High Speed", a line break,
                    // then "Generator No. 2".
                    this.Label = EnumsHelper.GetKeyValue(equipmentType) + "\nGenerator No. " + labelCount.ToString();
                }
                else
                {
                    this.Label = EnumsHelper.GetKeyValue(equipmentType) + "\nNo. " + labelCount.ToString();
                }
            }
            else
            {
                if (equipmentType == Enumerations.EquipmentType.HighSpeedGenerator || equipmentType == Enumerations.EquipmentType.MediumSpeedGenerator)
                {
                    this.Label = EnumsHelper.GetKeyValue(equipmentType) + "\nGenerator No. " + labelCount.ToString() + " " + EnumsHelper.GetKeyValue(meterType);
                }
                else
                {
                    // Example: MainEngine with count 1 and meter FO gives "Main Engine", a line
                    // break, then "No. 1 FO".
                    this.Label = EnumsHelper.GetKeyValue(equipmentType) + "\nNo. " + labelCount.ToString() + " " + EnumsHelper.GetKeyValue(meterType);
                }
            }
        }
        /// <summary>
        /// Design-time constructor: shows 100 in all three values with every field read-only; Label
        /// stays null and IsTotalVisible stays false.
        /// </summary>
        public FlowMeterAndOperatingHoursDataViewModel()
            : base(NavigationContext.DesignContext())
        {
            this.Previous = 100;
            this.Today = 100;
            this.Total = 100;
            this.IsPreviousReadOnly = true;
            this.IsTotalReadOnly = true;
            this.IsTodayReadOnly = true;
        }
    }
}
