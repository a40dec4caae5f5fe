/*
 * Holds the display state of one order status entry for binding: its number, text, date with
 * label, who set it with label, stage priority, tracker status, a loosely typed sub-status and two
 * flags. Every setter goes through Set with its own property expression, so bound views see each
 * change. Cleanup drops the sub-status reference before the base cleanup runs.
 */
using System;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class OrderStatus : BaseViewModel
    {
        public OrderStatus(INavigationContext navigationContext) : base(navigationContext)
        {
        }

        /// <summary>
        /// Typed as object, so any value can be stored here; Cleanup clears it.
        /// </summary>
        private object _subStatus;
        private int _statusNumber;
        private int _alternationCount;
        private string _Status;
        private DateTime? _statusDate;
        private int _stagePriority;

        public object SubStatus
		{
            set { Set(() => SubStatus, ref _subStatus, value);}
			get { return _subStatus; }
		}

        public int StatusNumber
        {
            get { return _statusNumber; }
            set { Set(() => StatusNumber, ref _statusNumber, value); }
        }
        /// <summary>
        /// Exposed as AlterationCount but backed by _alternationCount; bindings must use the
        /// property name.
        /// </summary>
        public int AlterationCount
        {
            get { return _alternationCount; }
            set { Set(() => AlterationCount, ref _alternationCount, value); }
        }
        public string Status
        {
            get { return _Status; }
            set { Set(() => Status, ref _Status, value); }
        }
        public DateTime? StatusDate
        {
            get { return _statusDate; }
            set { Set(() => StatusDate, ref _statusDate, value); }
        }
        public int StagePriority
        {
            get { return _stagePriority; }
            set { Set(() => StagePriority, ref _stagePriority, value); }
        }
        public string StatusDateLabel
        {
            get { return _statusDateLabel; }
            set { Set(() => StatusDateLabel, ref _statusDateLabel, value); }
        }
        public string StatusBy
        {
            get { return _statusBy; }
            set { Set(() => StatusBy, ref _statusBy, value); }
        }
        public string StatusByLabel
        {
            get { return _statusByLabel; }
            set { Set(() => StatusByLabel, ref _statusByLabel, value); }
        }
        /// <summary>
        /// Backing fields for the label, status-by and flag properties declared above; C# allows
        /// them to follow their properties.
        /// </summary>
        private string _statusDateLabel;
        private string _statusBy;
        private string _statusByLabel;
        private bool _labelVisible;
        private bool _isAuthOrdTrack;

        /// <summary>
        /// Holds the enum's zero value until a value is set.
        /// </summary>
        private Enumerations.TrackerStatus _trackerStatus;
        public Enumerations.TrackerStatus TrackerStatus
        {
            get { return _trackerStatus; }
            set { Set(() => TrackerStatus, ref _trackerStatus, value); }
        }

        public bool LabelVisible
        {
            get { return _labelVisible; }
            set { Set(() => LabelVisible, ref _labelVisible, value); }
        }
        public bool IsAuthOrdTrack
        {
            get { return _isAuthOrdTrack; }
            set { Set(() => IsAuthOrdTrack, ref _isAuthOrdTrack, value); }
        }

        public override void Cleanup()
        {
            // Set only runs when there is a reference to release, and clearing it lets the
            // referenced object go before the base cleanup.
            if (SubStatus != null)
            {
                SubStatus = null;
            }
            base.Cleanup();
        }
    }
}
