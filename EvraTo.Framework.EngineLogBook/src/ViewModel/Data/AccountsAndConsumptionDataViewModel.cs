/*
 * Holds one set of fuel figures (FO, DO, LSFO) together with a separate read-only flag for each
 * figure and a display label. The constructor either builds the label from an equipment type and a
 * counter or takes the caller's label text. Every settable property goes through Set, so bound
 * views are notified when it changes. A parameterless constructor uses the design context and
 * fills sample values for previews.
 */
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EngineLogBook.ViewModel.Data;
using static EvraTo.Framework.EngineLogBook.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Data
{
    public class AccountsAndConsumptionDataViewModel : BaseViewModel
    {
        private string _label;
        /// <summary>
        /// Assigned only in the constructor; LabelCounter has no setter, so it stays fixed for the
        /// life of the instance.
        /// </summary>
        private int _labelCounter;
        private double _fo;
        private double _do;
        private double _lsfo;
        private bool _isFOReadOnly;
        private bool _isDOReadOnly;
        private bool _isLSFOReadOnly;

        public string Label
        {
            get
            {
                return _label;
            }
            set
            {
                Set(() => Label, ref _label, value);
            }
        }

        public int LabelCounter
        {
            get
            {
                return _labelCounter;
            }
        }

        public double FO
        {
            get
            {
                return _fo;
            }
            set
            {
                Set(() => FO, ref _fo, value);
            }
        }

        public double DO
        {
            get
            {
                return _do;
            }
            set
            {
                Set(() => DO, ref _do, value);
            }
        }

        public double LSFO
        {
            get
            {
                return _lsfo;
            }
            set
            {
                Set(() => LSFO, ref _lsfo, value);
            }
        }

        public bool IsFOReadOnly
        {
            get
            {
                return _isFOReadOnly;
            }
            set
            {
                Set(() => IsFOReadOnly, ref _isFOReadOnly, value);
            }
        }

        public bool IsDOReadOnly
        {
            get
            {
                return _isDOReadOnly;
            }
            set
            {
                Set(() => IsDOReadOnly, ref _isDOReadOnly, value);
            }
        }

        public bool IsLSFOReadOnly
        {
            get
            {
                return _isLSFOReadOnly;
            }
            set
            {
                Set(() => IsLSFOReadOnly, ref _isLSFOReadOnly, value);
            }
        }

        public AccountsAndConsumptionDataViewModel(INavigationContext context, bool isFOReadOnly, bool isDOReadOnly, bool isLSFOReadOnly, int labelCount, string label,
            EquipmentType? equipmentType) : base(context)
        {
            _labelCounter = labelCount;
            // The field is written directly because the property has no setter, so the change
            // notification has to be raised by hand.
            RaisePropertyChanged(() => LabelCounter);
            IsFOReadOnly = isFOReadOnly;
            IsDOReadOnly = isDOReadOnly;
            IsLSFOReadOnly = isLSFOReadOnly;
            // When an equipment type is given, the label argument is ignored and the text is built
            // from the type and labelCount. For example, MainEngine with labelCount 2 gives
            // "Consumed M.E." followed by a newline and "No. 2".
            if (equipmentType.HasValue)
            {
                // Any equipment type not listed below matches no case, so Label is left at its
                // default of null.
                switch (equipmentType)
                {
                    case EquipmentType.MainEngine:
                        Label = "Consumed M.E."
                                + "\nNo. " + labelCount.ToString();
                        break;
                    case EquipmentType.AuxBoiler:
                    // Both boiler types fall through to the same "Consumed Boiler" label.
                    case EquipmentType.ThermalBoiler:
                        Label = "Consumed Boiler"
                                + "\nNo. " + labelCount.ToString();
                        break;

                    case EquipmentType.HighSpeedGenerator:
                        Label = "Consumed High Speed"
                                + "\nD/G No. " + labelCount.ToString();
                        break;

                    case EquipmentType.MediumSpeedGenerator:
                        Label = "Consumed Medium Speed"
                        + "\nD/G No. " + labelCount.ToString();
                        break;
                }
            }
            else
            {
                // A null label becomes an empty string, so in this branch Label is never null.
                Label = label ?? "";
            }
        }

        /// <summary>
        /// Used for design-time previews. The read-only flags stay false and Label stays null; only
        /// the three fuel figures get the sample value 100.
        /// </summary>
        public AccountsAndConsumptionDataViewModel() : base(NavigationContext.DesignContext())
        {
            FO = 100.0;
            DO = 100.0;
            LSFO = 100.0;
        }
    }
}
