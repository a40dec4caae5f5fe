/*
 * Holds a callback delegate and private text fields for a call-out view model; on cleanup it drops
 * the callback before running the base cleanup.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CallOutTempViewModel : BaseViewModel
    {
        public Action PropertyChanged;
        private string _chartererId;
        private string _chartererName;
        private string _consignee;
        private string _receiver;
        private string _shipper;
        private string _destinationPortId;
        private string _destinationPortName;
        private string _letterOfProtest;

        public override void Cleanup()
        {
            // Setting the delegate to null releases this object's references to its subscribers;
            // the null check only skips a redundant assignment.
            if (PropertyChanged != null)
            {
                PropertyChanged = null;
            }
            base.Cleanup();
        }
    }
}
