namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    using System;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.EngineLogBook.ViewModel.Data;
    using static EvraTo.Framework.EngineLogBook.ViewModel.Data.Enumerations;

    /// <summary>
    /// Tank Data View Model
    /// </summary>
    public class TankDataViewModel : EvraTo.Framework.Common.ViewModel.BaseViewModel
    {
        #region Private Memebers

        /// <summary>
        /// Tank Data Type
        /// </summary>
        private bool _isMarpol;

        /// <summary>
        /// Tank Data Type
        /// </summary>
        private bool _isWater;

        /// <summary>
        /// Tanks On Change
        /// </summary>
        private Action<TanksChangeType> _onChanged;

        /// <summary>
        /// Label Counter
        /// </summary>
        private int _labelCount;

        /// <summary>
        /// Tank Label
        /// </summary>
        private string _tankLabel;

        /// <summary>
        /// Tank Name
        /// </summary>
        private string _tankName;

        #endregion

        #region Public Properties

        /// <summary>
        /// Sets and gets Label Count. 
        /// </summary>
        public int LabelCount
        {
            get
            {
                return _labelCount;
            }

            set
            {
                Set(() => LabelCount, ref _labelCount, value);
            }
        }

        /// <summary>
        /// Sets and gets Tank Label.
        /// </summary>
        public string TankLabel
        {
            get
            {
                return _tankLabel;
            }

            set
            {
                // Every label edit is reported to the owner so it can recompute the matching tank
                // list; _onChanged must be non-null here or the setter throws.
                Set(() => TankLabel, ref _tankLabel, value);

                // Water is checked before Marpol, so a row flagged as both reports WaterTanks; a
                // row with neither flag reports RefCompartments.
                if (_isWater)
                {
                    _onChanged(TanksChangeType.WaterTanks);
                }
                else if (_isMarpol)
                {
                    _onChanged(TanksChangeType.MarpolTanks);
                }
                else
                {
                    _onChanged(TanksChangeType.RefCompartments);
                }
            }
        }

        /// <summary>
        /// Sets and gets Tank Name.
        /// </summary>
        public string TankName
        {
            get
            {
                return _tankName;
            }

            set
            {
                // Same routing as TankLabel: a name edit reports the row's tank group and needs a
                // non-null callback.
                Set(() => TankName, ref _tankName, value);

                if (_isWater)
                {
                    _onChanged(TanksChangeType.WaterTanks);
                }
                else if (_isMarpol)
                {
                    _onChanged(TanksChangeType.MarpolTanks);
                }
                else
                {
                    _onChanged(TanksChangeType.RefCompartments);
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initialize a new instance of <see cref="TankDataViewModel"/> class.
        /// </summary>
        /// <param name="context">base NavigationContext</param>
        /// <param name="isMarpol">Is Marpol Tank</param>
        /// <param name="isWater">Is Water Tank</param>
        /// <param name="label">title to show on UI</param>
        /// <param name="tankCountLabel">Tank count number</param>
        /// <param name="onTanksDataChange">Tanks Data Change</param>
        public TankDataViewModel(INavigationContext context, bool isMarpol, bool isWater, string label, int tankCountLabel, Action<TanksChangeType> onTanksDataChange) : base(context)
        {
            _onChanged = onTanksDataChange;
            _isMarpol = isMarpol;
            _isWater = isWater;
            // Goes through the property so the count is notified; the label below is written to
            // the field to avoid firing _onChanged during construction.
            LabelCount = tankCountLabel;

            // Marpol takes priority over water here, the reverse of the setters, so a row with
            // both flags is labelled as Marpol but reports changes as water.
            if (_isMarpol)
            {
                // Example: count 3 gives "Name of Marpol Tank No. 3".
                _tankLabel = "Name of Marpol Tank No. " + tankCountLabel;
            }
            else
            {
                if (_isWater)
                {
                    _tankLabel = "Name of F.W. Tank No. " + tankCountLabel;
                }
                else
                {
                    // Only the generic case uses the caller's label, e.g. "Compartment" and 2 give
                    // "Compartment 2"; a null label leaves a leading space.
                    _tankLabel = label + " " + tankCountLabel;
                }
            }

            // The field was set directly, so the UI is told explicitly that the label changed.
            RaisePropertyChanged(() => TankLabel);
        }

        #endregion
    }
}
