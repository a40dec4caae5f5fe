/*
 * Holds shipping details as bindable strings: ChtId and ChtName, Consign, Receiver and Shipper, a
 * port id with its name, and the letter of protest text. Each setter goes through Set so that
 * bound views see changes, and no value is validated or derived.
 */
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// Declares no constructor or cleanup of its own, so it relies on BaseViewModel for both, and
    /// every property starts as null.
    /// </summary>
    public class ShipperInfoViewModel : BaseViewModel
    {
        /// <summary>
        /// Cht ID
        /// </summary>
        public string ChtId { get { return _chtId; } set { Set(() => ChtId, ref _chtId, value); } }
        private string _chtId;

        /// <summary>
        /// Cht Name
        /// </summary>
        public string ChtName { get { return _chtName; } set { Set(() => ChtName, ref _chtName, value); } }
        private string _chtName;

        /// <summary>
        /// Shipper Consign
        /// </summary>
        public string Consign { get { return _consign; } set { Set(() => Consign, ref _consign, value); } }
        private string _consign;

        /// <summary>
        /// Shipper Receiver
        /// </summary>
        public string Receiver { get { return _receiver; } set { Set(() => Receiver, ref _receiver, value); } }
        private string _receiver;

        /// <summary>
        /// Shipper name
        /// </summary>
        public string Shipper { get { return _shipper; } set { Set(() => Shipper, ref _shipper, value); } }
        private string _shipper;

        /// <summary>
        /// Port Id
        /// </summary>
        public string PortId { get { return _portId; } set { Set(() => PortId, ref _portId, value); } }
        /// <summary>
        /// PortId and PortName are set independently, and nothing keeps the name in step with the
        /// id.
        /// </summary>
        private string _portId;

        /// <summary>
        /// Port Name
        /// </summary>
        public string PortName { get { return _portName; } set { Set(() => PortName, ref _portName, value); } }
        private string _portName;
        
        /// <summary>
        /// Letter of protest
        /// </summary>
        public string ProtestLetter { get { return _protestLetter; } set { Set(() => ProtestLetter, ref _protestLetter, value); } }
        private string _protestLetter;
    }
}
