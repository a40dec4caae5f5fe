/*
 * Holds seven text descriptors of a main engine, each stored through the base Set helper, and is
 * attached to DummyEntityForPrototype rows by their parameter-row constructor. The only
 * constructor takes all seven values, so each instance is created with them set at once, even if
 * some are null. All values, including sizes and ratings, are strings, so no numeric parsing or
 * range checks happen here.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data
{
    public class MainEngineDetails : BaseViewModel
    {
        #region Fields

        private string _type;

        private string _maker;

        private string _location;

        /// <summary>
        /// Backs ClinderDiameter and receives the constructor's cylinderDiameter argument.
        /// </summary>
        private string _clinderDiameter;

        private string _strokeLength;

        private string _mCR;

        private string _nCR;

        #endregion

        #region Properties

        public string Type
        {
            get => _type;
            set => Set(() => Type, ref _type, value);
        }

        public string Maker
        {
            get => _maker;
            set => Set(() => Maker, ref _maker, value);
        }

        public string Location
        {
            get => _location;
            set => Set(() => Location, ref _location, value);
        }

        public string ClinderDiameter
        {
            get => _clinderDiameter;
            set => Set(() => ClinderDiameter, ref _clinderDiameter, value);
        }

        public string StrokeLength
        {
            get => _strokeLength;
            set => Set(() => StrokeLength, ref _strokeLength, value);
        }

        public string MCR
        {
            get => _mCR;
            set => Set(() => MCR, ref _mCR, value);
        }

        public string NCR
        {
            get => _nCR;
            set => Set(() => NCR, ref _nCR, value);
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Writes the fields directly, so construction raises no change notifications. Arguments
        /// map in order to Type, Maker, Location, ClinderDiameter, StrokeLength, MCR and NCR.
        /// </summary>
        public MainEngineDetails(string type, string maker, string location, string cylinderDiameter, string strokeLength, string mCR, string nCR)
        {
            _type = type;
            _maker = maker;
            _location = location;
            _clinderDiameter = cylinderDiameter;
            _strokeLength = strokeLength;
            _mCR = mCR;
            _nCR = nCR;

        }
        #endregion
    }
}
