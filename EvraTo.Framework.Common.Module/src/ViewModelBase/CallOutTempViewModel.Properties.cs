/*
 * Holds the editable call-out fields (charterer, consignee, receiver, shipper, destination port,
 * letter of protest) as view-model state. Each setter stores its value through the base Set
 * helper. Most setters then invoke the PropertyChanged callback with no arguments, so one observer
 * can react to an edit of any of those fields. ChartererName and DestinationPortName are the
 * exceptions: they are stored and notified through Set only and never reach the callback.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CallOutTempViewModel : BaseViewModel
    {

        #region Private Properties
        #endregion

        #region Public Properties
        /// <summary>
        /// The PropertyChanged callback runs only when Set returns true and a callback has been
        /// assigned. Assigning the current value again, or leaving the callback null, skips it.
        /// </summary>
        public string ChartererId
        {
            get => _chartererId;
            set
            {
                if (Set(() => ChartererId, ref _chartererId, value) && PropertyChanged != null)
                {
                    PropertyChanged();
                }
            }
        }

        /// <summary>
        /// Unlike ChartererId, this setter never invokes the PropertyChanged callback, so a name
        /// change alone does not reach that observer.
        /// </summary>
        public string ChartererName
        {
            get => _chartererName;
            set => Set(() => ChartererName, ref _chartererName, value);
        }

        /// <summary>
        /// Follows the same rule as ChartererId: the callback runs only after Set returns true and
        /// only when it is non-null.
        /// </summary>
        public string Consignee
        {
            get => _consignee;
            set
            {
                if (Set(() => Consignee, ref _consignee, value) && PropertyChanged != null)
                {
                    PropertyChanged();
                }
            }
        }

        public string Receiver
        {
            get => _receiver;
            set
            {
                if (Set(() => Receiver, ref _receiver, value) && PropertyChanged != null)
                {
                    PropertyChanged();
                }
            }
        }

        public string Shipper
        {
            get => _shipper;
            set
            {
                if (Set(() => Shipper, ref _shipper, value) && PropertyChanged != null)
                {
                    PropertyChanged();
                }
            }
        }

        /// <summary>
        /// The id setter notifies the callback, but the matching DestinationPortName setter below
        /// does not.
        /// </summary>
        public string DestinationPortId
        {
            get => _destinationPortId;
            set
            {
                if (Set(() => DestinationPortId, ref _destinationPortId, value) && PropertyChanged != null)
                {
                    PropertyChanged();
                }
            }
        }

        /// <summary>
        /// Uses the plain Set pattern with no callback, like ChartererName.
        /// </summary>
        public string DestinationPortName
        {
            get => _destinationPortName;
            set => Set(() => DestinationPortName, ref _destinationPortName, value);
        }
        /// <summary>
        /// The null check before invoking the callback means an unassigned callback is skipped
        /// rather than throwing.
        /// </summary>
        public string LetterOfProtest
        {
            get => _letterOfProtest;
            set
            {
                if (Set(() => LetterOfProtest, ref _letterOfProtest, value) && PropertyChanged != null)
                {
                    PropertyChanged();
                }
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Only forwards the navigation context to BaseViewModel. All backing fields start at their
        /// defaults (null) until assigned.
        /// </summary>
        public CallOutTempViewModel(INavigationContext context)
            : base(context)
        {
        }

        #endregion
        #region Public Interface Methods
        #endregion
    }
}
