/*
 * Carries the vessel id, log date, an initiated date and two display flags; it is a plain property
 * bag with no logic, and each setter goes through the base Set helper.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EngineLogBook.ViewModel.Start;
using System;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Data
{
    public class VesselVoyagePreview : BaseViewModel
    {
        /// <summary>
        /// No constructor is declared, so LogDate starts at DateTime.MinValue and VesselId at null
        /// until assigned.
        /// </summary>
        private DateTime _logDate;
        private string _vesselId;
        private bool _isLogDateSelectable;
        /// <summary>
        /// Nullable, so null can stand for no initiated date; ShowInitiatedDateText is a separate
        /// flag and is not derived from it.
        /// </summary>
        private DateTime? _initiatedDate;
        private bool _showInitiatedDateText;
        #region Properties
        public DateTime LogDate
        {
            get { return _logDate; }
            set
            {
                Set(() => LogDate, ref _logDate, value);
            }
        }
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                Set(() => VesselId, ref _vesselId, value);
            }
        }
        /// <summary>
        /// Checks whether we should allow the Logdate to be selected for editing or not
        /// </summary>
        public bool IsLogDateSelectable
        {
            get { return _isLogDateSelectable; }
            set
            {
                Set(() => IsLogDateSelectable, ref _isLogDateSelectable, value);
            }
        }
        public DateTime? InitiatedDate
        {
            get { return _initiatedDate; }
            set
            {
                Set(() => InitiatedDate, ref _initiatedDate, value);
            }
        }
        public bool ShowInitiatedDateText
        {
            get { return _showInitiatedDateText; }
            set
            {
                Set(() => ShowInitiatedDateText, ref _showInitiatedDateText, value);
            }
        }
        #endregion
    }
}
