/*
 * Holds six decimal totals as observable properties. Each DataMember property stores its value in
 * its own private field through MvvmLight's Set, so anything bound to the object receives a
 * PropertyChanged notice when a total changes.
 */
using System.Runtime.Serialization;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard
{
    /// <summary>
    /// The counts of the pending period-end activities; the inter-company totals are filled in after the
    /// counts arrive, so they raise their change for the tiles that show them.
    /// </summary>
    [DataContract]
    public class PendingActivitiesOverviewCount : ViewModelBase
    {
        /// <summary>
        /// The backing fields are not DataMembers; their values travel through the properties.
        /// </summary>
        private decimal _accCompARPosted;
        private decimal _accCompAPUnposted;
        private decimal _accCompAPPosted;
        private decimal _unAccCompARPosted;
        private decimal _unAccCompAPUnposted;
        private decimal _unAccCompAPPosted;

        [DataMember]
        public decimal AccCompARPosted
        {
            get { return _accCompARPosted; }
            // Set compares the incoming value with the field and acts only when they differ: it
            // stores the value and raises PropertyChanged for the property named by the lambda.
            // For example, changing 0 to 125.50 notifies, but setting 125.50 again does not.
            set { Set(() => AccCompARPosted, ref _accCompARPosted, value); }
        }

        [DataMember]
        public decimal AccCompAPUnposted
        {
            get { return _accCompAPUnposted; }
            set { Set(() => AccCompAPUnposted, ref _accCompAPUnposted, value); }
        }

        [DataMember]
        public decimal AccCompAPPosted
        {
            get { return _accCompAPPosted; }
            set { Set(() => AccCompAPPosted, ref _accCompAPPosted, value); }
        }

        /// <summary>
        /// The UnAccComp trio mirrors the AccComp trio, and each property has its own field, so
        /// setting one never changes another.
        /// </summary>
        [DataMember]
        public decimal UnAccCompARPosted
        {
            get { return _unAccCompARPosted; }
            set { Set(() => UnAccCompARPosted, ref _unAccCompARPosted, value); }
        }

        [DataMember]
        public decimal UnAccCompAPUnposted
        {
            get { return _unAccCompAPUnposted; }
            set { Set(() => UnAccCompAPUnposted, ref _unAccCompAPUnposted, value); }
        }

        [DataMember]
        public decimal UnAccCompAPPosted
        {
            get { return _unAccCompAPPosted; }
            set { Set(() => UnAccCompAPPosted, ref _unAccCompAPPosted, value); }
        }
    }
}
