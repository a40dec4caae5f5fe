/*
 * Wraps one failed verification-submission event record so a view can bind to it. Every entity
 * field is exposed as a notifying property that writes through to the wrapped entity and marks the
 * row dirty. The class also tracks row selection, with an optional callback and an optional list
 * of child rows for batch rows. Relay commands open port-services, voyage, charter, vessel,
 * event-detail, reason and verification views through the navigation service, using parameters
 * built from the entity fields. Event-detail navigation first fetches header, vessel and port
 * details at the same time and caches them in private fields. Cleanup releases the children, the
 * cached details and the cached commands.
 */
#region Resource

using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.NodeJs.VoyageReporting;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Contracts.Custom;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.DigitalVerification
{
    //=============================================
    /// <summary>
    /// View model for VerificationSubmissionFailedEventsRes
    /// </summary>
    public partial class VerificationSubmissionFailedEventsResViewModel : BaseEntityWrapper<VerificationSubmissionFailedEventsRes>
    {
        /// <summary>
        /// Shorthand constructor that chains to the three-argument form with isStartMarkingDirty
        /// set to true. The batch constructor reaches the base through this path, and so does every
        /// child row built for EventsList.
        /// </summary>
        public VerificationSubmissionFailedEventsResViewModel(VerificationSubmissionFailedEventsRes entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity and passes false as the third base argument, where the
        /// constructor that creates its own empty entity passes true. The two hooks run only after
        /// the base constructor has stored the entity, so hook code can already read the
        /// entity-backed properties.
        /// </summary>
        public VerificationSubmissionFailedEventsResViewModel(VerificationSubmissionFailedEventsRes entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnCreated always runs before OnInitialised. When the batch constructor is used, both
            // hooks run before _isBatch, the selection callback and EventsList are assigned, so at
            // that point the hooks see IsBatch as false, no callback and a null EventsList.
            OnCreated();
            OnInitialised();
        }


        #region Private Fields

		/// <summary>
		/// Callback that the IsSelected setter invokes with this row. It stays null unless the
		/// batch constructor supplied one, so rows built by the other constructors change selection
		/// without telling anyone. Cleanup clears it.
		/// </summary>
		private Action<VerificationSubmissionFailedEventsResViewModel> _onSelectionChange;
		/// <summary>
		/// Port-call details that SetPortDetailsAsync loads for events that are not sea passages.
		/// NavigateToEventDetailAsync passes the wrapped entity on as PortDetails in the port-event
		/// branch. The PortDetails property also exposes this field, and Cleanup calls Cleanup on
		/// it.
		/// </summary>
		private PortActivityDetailsViewModel _portDetails;
        /// <summary>
        /// Vessel preview that SetVesselHeaderDetailsAsync loads on each event-detail navigation.
        /// Its Entity goes into VesselDetail in both the sea-passage and the port-event parameter.
        /// A fetch that yields null leaves whatever value was stored before in place.
        /// </summary>
        private VesselPreviewViewModel _vesselHeaderDetail;
        /// <summary>
        /// Port-call header returned by SetHeaderDetailsAsync and passed as HeaderDates for port
        /// events. It is a plain model rather than a view model, so Cleanup only drops the
        /// reference and has nothing to clean up on it.
        /// </summary>
        private PortCallHeaderDetail _portCallHeaderDetail;
        /// <summary>
        /// Written only in the batch constructor. IsBatch has no setter, so the value is fixed for
        /// the life of the row.
        /// </summary>
        private bool _isBatch;
        /// <summary>
        /// Backing field for IsSelected. SetIsSelected also writes it directly, which skips the
        /// dirty marking and the callback.
        /// </summary>
        private bool _isSelected;
		/// <summary>
		/// Child rows, one for each event handed to the batch constructor. It stays null when that
		/// list is null or empty, and for rows built by the other constructors.
		/// </summary>
		private SpecialisedObservableCollection<VerificationSubmissionFailedEventsResViewModel> _eventsList;
        /// <summary>
        /// Display string composed by SetCharterDetails from charter and its non-blank parts,
        /// joined with "/".
        /// </summary>
        private string _charterDetails;
        /// <summary>
        /// Display string that SetCrwFullName composes in "last, fore" order.
        /// </summary>
        private string _crwFullName;

		#endregion

		#region Public Properties

        public bool IsBatch
        {
            // Read-only view of _isBatch. The batch constructor raises its change notification
            // once, right after setting the field.
            get { return _isBatch; }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            // Set only returns true when the stored value actually changes. Assigning the current
            // value again does nothing at all: no dirty marking, no callback and no extra
            // notification.
            set
            {
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    // Only selecting a row marks it dirty. Clearing the selection later does not
                    // undo that mark.
                    if (value)
                    {
                        AddConditionalIsDirty();
                    }

                    // The callback fires for both selecting and deselecting. It runs after Set has
                    // stored the field and raised IsSelected, so a handler that reads IsSelected
                    // sees the new value.
                    if (_onSelectionChange != null)
                    {
                        _onSelectionChange(this);
                    }
                }
            }
        }

        public SpecialisedObservableCollection<VerificationSubmissionFailedEventsResViewModel> EventsList
        {
            get { return _eventsList; }
            // Set raises the change only when a different collection reference is assigned. The
            // batch constructor assigns it once, and Cleanup clears the backing field directly
            // without a notification.
            set { Set(() => EventsList, ref _eventsList, value); }
        }

        public string CharterDetails
        {
            get { return _charterDetails; }
            // Plain notifying property. Nothing else reads it back except the view;
            // SetCharterDetails rebuilds it from the charter fields.
            set { Set(() => CharterDetails, ref _charterDetails, value); }
        }

        public string CrwFullName
        {
            get { return _crwFullName; }
            // Plain notifying property whose value is written by SetCrwFullName.
            set { Set(() => CrwFullName, ref _crwFullName, value); }
        }


        /// <summary>
        /// Sets and gets the posId property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string posId
        {
            // With no entity, the getter returns null instead of throwing. posId is the key used
            // most widely here: it feeds PosIdList, PosId in most navigation parameters,
            // ActivityId in FillVoyageActivity, and the lookup argument for both the header fetch
            // and the port-detail fetch.
            get
            {
                return Entity == null ? null : Entity.posId;
            }
            set
            {
                // The same setter shape repeats for every entity field. With no entity, the
                // assignment is dropped silently and no change notification is raised, so bindings
                // keep showing the null or default value that the getter returns.
                if (Entity != null)
                {
                    // The Changing hook receives the incoming value by ref and may replace it
                    // before the comparison. A partial void method with no body has no effect, and
                    // its argument is not evaluated.
                    OnposIdChanging(ref value);
                    // object.Equals on strings is an ordinal, case-sensitive comparison, so
                    // changing "A1" to "a1" counts as a change, while null to null does not.
                    if (!Equals(Entity.posId, value))
                    {
                        Entity.posId = value;
                        // The dirty mark is added only on a real change and before the Changed
                        // hook runs, so a hook can already rely on the row being dirty.
                        AddConditionalIsDirty();
                        OnposIdChanged();
                    }
                    // The notification sits outside the equality check. Bound controls are
                    // therefore refreshed even when the value is unchanged, for example after a
                    // Changing hook has rewritten the input back to the stored value.
                    RaisePropertyChanged(() => posId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the vesId property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string vesId
        {
            get
            {
                // Both NavigateToEventDetailAsync and NavigateVessel check this value for blank
                // first. Every navigation method in this class passes it on as the vessel
                // identifier.
                return Entity == null ? null : Entity.vesId;
            }
            set
            {
                if (Entity != null)
                {
                    OnvesIdChanging(ref value);
                    if (!Equals(Entity.vesId, value))
                    {
                        Entity.vesId = value;
                        AddConditionalIsDirty();
                        OnvesIdChanged();
                    }
                    RaisePropertyChanged(() => vesId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the vesselName property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string vesselName
        {
            get
            {
                // Read only by NavigateVoyageReportWithAutoOpen. There it becomes the Name of a
                // VesselPreview built on the spot, rather than one fetched from the service.
                return Entity == null ? null : Entity.vesselName;
            }
            set
            {
                if (Entity != null)
                {
                    OnvesselNameChanging(ref value);
                    if (!Equals(Entity.vesselName, value))
                    {
                        Entity.vesselName = value;
                        AddConditionalIsDirty();
                        OnvesselNameChanged();
                    }
                    RaisePropertyChanged(() => vesselName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the technicalOffice property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string technicalOffice
        {
            get
            {
                return Entity == null ? null : Entity.technicalOffice;
            }
            set
            {
                if (Entity != null)
                {
                    OntechnicalOfficeChanging(ref value);
                    if (!Equals(Entity.technicalOffice, value))
                    {
                        Entity.technicalOffice = value;
                        AddConditionalIsDirty();
                        OntechnicalOfficeChanged();
                    }
                    RaisePropertyChanged(() => technicalOffice);
                }
            }
        }

        /// <summary>
        /// Sets and gets the spaId property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string spaId
        {
            get
            {
                // Passed as SpaId to the sea-passage noon-report navigation, to
                // NavigateToSeaPassageDialog and to both verification dialogs.
                return Entity == null ? null : Entity.spaId;
            }
            set
            {
                if (Entity != null)
                {
                    OnspaIdChanging(ref value);
                    if (!Equals(Entity.spaId, value))
                    {
                        Entity.spaId = value;
                        AddConditionalIsDirty();
                        OnspaIdChanged();
                    }
                    RaisePropertyChanged(() => spaId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the plaId property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string plaId
        {
            get
            {
                // Sent as PlaId only in the sea-passage branch of the event detail. The auto-open
                // voyage navigation fills PlaId from activityTypeId instead.
                return Entity == null ? null : Entity.plaId;
            }
            set
            {
                if (Entity != null)
                {
                    OnplaIdChanging(ref value);
                    if (!Equals(Entity.plaId, value))
                    {
                        Entity.plaId = value;
                        AddConditionalIsDirty();
                        OnplaIdChanged();
                    }
                    RaisePropertyChanged(() => plaId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the fromDate property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public DateTime? fromDate
        {
            get
            {
                // default(DateTime?) is null, so a row without an entity reports no from-date
                // rather than DateTime.MinValue.
                return Entity == null ? default(DateTime?) : Entity.fromDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnfromDateChanging(ref value);
                    // Two DateTime? values are equal when both are null or when their ticks match.
                    // DateTime equality ignores Kind, so replacing a local value with a UTC value
                    // of the same ticks does not mark the row dirty.
                    if (!Equals(Entity.fromDate, value))
                    {
                        Entity.fromDate = value;
                        AddConditionalIsDirty();
                        OnfromDateChanged();
                    }
                    RaisePropertyChanged(() => fromDate);
                }
            }
        }

        /// <summary>
        /// Sets and gets the totalDistance property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public decimal? totalDistance
        {
            get
            {
                // Returns null without an entity. Note that the numeric default of a nullable
                // decimal is null, not zero.
                return Entity == null ? default(decimal?) : Entity.totalDistance;
            }
            set
            {
                if (Entity != null)
                {
                    OntotalDistanceChanging(ref value);
                    // Decimal equality is numeric, so replacing 12.5 with 12.50 is not a change.
                    // The row stays clean, although the notification further down still fires.
                    if (!Equals(Entity.totalDistance, value))
                    {
                        Entity.totalDistance = value;
                        AddConditionalIsDirty();
                        OntotalDistanceChanged();
                    }
                    RaisePropertyChanged(() => totalDistance);
                }
            }
        }

        /// <summary>
        /// Sets and gets the psfId property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string psfId
        {
            get
            {
                // Passed as PsfId in the port-event branch of the event detail and in both
                // verification dialogs. The header request in SetHeaderDetailsAsync always sends a
                // null PsfId instead.
                return Entity == null ? null : Entity.psfId;
            }
            set
            {
                if (Entity != null)
                {
                    OnpsfIdChanging(ref value);
                    if (!Equals(Entity.psfId, value))
                    {
                        Entity.psfId = value;
                        AddConditionalIsDirty();
                        OnpsfIdChanged();
                    }
                    RaisePropertyChanged(() => psfId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the dvrId property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string dvrId
        {
            get
            {
                // Forwarded as DvrId to the sea-passage noon report, to NavigateToSeaPassageDialog
                // and to both verification dialogs.
                return Entity == null ? null : Entity.dvrId;
            }
            set
            {
                if (Entity != null)
                {
                    OndvrIdChanging(ref value);
                    if (!Equals(Entity.dvrId, value))
                    {
                        Entity.dvrId = value;
                        AddConditionalIsDirty();
                        OndvrIdChanged();
                    }
                    RaisePropertyChanged(() => dvrId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ppfId property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string ppfId
        {
            get
            {
                // Used only in the port-event branch of NavigateToEventDetailAsync, where it is
                // passed as PpfId.
                return Entity == null ? null : Entity.ppfId;
            }
            set
            {
                if (Entity != null)
                {
                    OnppfIdChanging(ref value);
                    if (!Equals(Entity.ppfId, value))
                    {
                        Entity.ppfId = value;
                        AddConditionalIsDirty();
                        OnppfIdChanged();
                    }
                    RaisePropertyChanged(() => ppfId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the toDate property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public DateTime? toDate
        {
            get
            {
                // Nullable date. It is not used by any navigation parameter in this class.
                return Entity == null ? default(DateTime?) : Entity.toDate;
            }
            set
            {
                if (Entity != null)
                {
                    OntoDateChanging(ref value);
                    if (!Equals(Entity.toDate, value))
                    {
                        Entity.toDate = value;
                        AddConditionalIsDirty();
                        OntoDateChanged();
                    }
                    RaisePropertyChanged(() => toDate);
                }
            }
        }

        /// <summary>
        /// Sets and gets the eventName property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string eventName
        {
            get
            {
                // Passed as EventName only to the port-event view. The sea-passage branch does not
                // carry it.
                return Entity == null ? null : Entity.eventName;
            }
            set
            {
                if (Entity != null)
                {
                    OneventNameChanging(ref value);
                    if (!Equals(Entity.eventName, value))
                    {
                        Entity.eventName = value;
                        AddConditionalIsDirty();
                        OneventNameChanged();
                    }
                    RaisePropertyChanged(() => eventName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the isFuelConsumptionVerificationApplicable property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public bool isFuelConsumptionVerificationApplicable
        {
            get
            {
                // Both verification methods check this value first and do nothing when it is
                // false. A row without an entity reads false here, so its verification commands
                // are no-ops.
                return Entity == null ? false : Entity.isFuelConsumptionVerificationApplicable;
            }
            set
            {
                if (Entity != null)
                {
                    OnisFuelConsumptionVerificationApplicableChanging(ref value);
                    if (!Equals(Entity.isFuelConsumptionVerificationApplicable, value))
                    {
                        Entity.isFuelConsumptionVerificationApplicable = value;
                        AddConditionalIsDirty();
                        OnisFuelConsumptionVerificationApplicableChanged();
                    }
                    RaisePropertyChanged(() => isFuelConsumptionVerificationApplicable);
                }
            }
        }

        /// <summary>
        /// Sets and gets the isDigitalVerificationApplicable property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public bool isDigitalVerificationApplicable
        {
            get
            {
                // Returns false when there is no entity. No navigation in this class reads it.
                return Entity == null ? false : Entity.isDigitalVerificationApplicable;
            }
            set
            {
                if (Entity != null)
                {
                    OnisDigitalVerificationApplicableChanging(ref value);
                    if (!Equals(Entity.isDigitalVerificationApplicable, value))
                    {
                        Entity.isDigitalVerificationApplicable = value;
                        AddConditionalIsDirty();
                        OnisDigitalVerificationApplicableChanged();
                    }
                    RaisePropertyChanged(() => isDigitalVerificationApplicable);
                }
            }
        }

        /// <summary>
        /// Sets and gets the isSeaPassage property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public bool isSeaPassage
        {
            get
            {
                // Central branch switch. It picks the noon-report route or the port-event route
                // for the event detail, skips the header and port fetches for sea passages, and
                // chooses between the EOSP and port verification dialogs. A missing entity reads
                // false and so takes the port routes.
                return Entity == null ? false : Entity.isSeaPassage;
            }
            set
            {
                if (Entity != null)
                {
                    OnisSeaPassageChanging(ref value);
                    if (!Equals(Entity.isSeaPassage, value))
                    {
                        Entity.isSeaPassage = value;
                        AddConditionalIsDirty();
                        OnisSeaPassageChanged();
                    }
                    RaisePropertyChanged(() => isSeaPassage);
                }
            }
        }

        /// <summary>
        /// Sets and gets the activityName property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string activityName
        {
            get
            {
                // Plain pass-through string with no use in navigation.
                return Entity == null ? null : Entity.activityName;
            }
            set
            {
                if (Entity != null)
                {
                    OnactivityNameChanging(ref value);
                    if (!Equals(Entity.activityName, value))
                    {
                        Entity.activityName = value;
                        AddConditionalIsDirty();
                        OnactivityNameChanged();
                    }
                    RaisePropertyChanged(() => activityName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the fromPortId property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string fromPortId
        {
            get
            {
                // Becomes PortId in the from-port services dialog built by GetPortServicesDialog.
                return Entity == null ? null : Entity.fromPortId;
            }
            set
            {
                if (Entity != null)
                {
                    OnfromPortIdChanging(ref value);
                    if (!Equals(Entity.fromPortId, value))
                    {
                        Entity.fromPortId = value;
                        AddConditionalIsDirty();
                        OnfromPortIdChanged();
                    }
                    RaisePropertyChanged(() => fromPortId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the fromPortName property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string fromPortName
        {
            get
            {
                // Display-only name of the departure port, not passed to any dialog.
                return Entity == null ? null : Entity.fromPortName;
            }
            set
            {
                if (Entity != null)
                {
                    OnfromPortNameChanging(ref value);
                    if (!Equals(Entity.fromPortName, value))
                    {
                        Entity.fromPortName = value;
                        AddConditionalIsDirty();
                        OnfromPortNameChanged();
                    }
                    RaisePropertyChanged(() => fromPortName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the fromPortCountryCode property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string fromPortCountryCode
        {
            get
            {
                // Display-only country code of the departure port.
                return Entity == null ? null : Entity.fromPortCountryCode;
            }
            set
            {
                if (Entity != null)
                {
                    OnfromPortCountryCodeChanging(ref value);
                    if (!Equals(Entity.fromPortCountryCode, value))
                    {
                        Entity.fromPortCountryCode = value;
                        AddConditionalIsDirty();
                        OnfromPortCountryCodeChanged();
                    }
                    RaisePropertyChanged(() => fromPortCountryCode);
                }
            }
        }

        /// <summary>
        /// Sets and gets the portAlertAdded property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public bool portAlertAdded
        {
            get
            {
                // Becomes HasAlertTab in the from-port services dialog.
                return Entity == null ? false : Entity.portAlertAdded;
            }
            set
            {
                if (Entity != null)
                {
                    OnportAlertAddedChanging(ref value);
                    if (!Equals(Entity.portAlertAdded, value))
                    {
                        Entity.portAlertAdded = value;
                        AddConditionalIsDirty();
                        OnportAlertAddedChanged();
                    }
                    RaisePropertyChanged(() => portAlertAdded);
                }
            }
        }

        /// <summary>
        /// Sets and gets the portServiceMapped property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public bool portServiceMapped
        {
            get
            {
                // Becomes HasServiceTab in the from-port services dialog.
                return Entity == null ? false : Entity.portServiceMapped;
            }
            set
            {
                if (Entity != null)
                {
                    OnportServiceMappedChanging(ref value);
                    if (!Equals(Entity.portServiceMapped, value))
                    {
                        Entity.portServiceMapped = value;
                        AddConditionalIsDirty();
                        OnportServiceMappedChanged();
                    }
                    RaisePropertyChanged(() => portServiceMapped);
                }
            }
        }

        /// <summary>
        /// Sets and gets the portAgentMapped property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public bool portAgentMapped
        {
            get
            {
                // Becomes HasAgentTab. Only the from-port dialog carries an agent flag.
                return Entity == null ? false : Entity.portAgentMapped;
            }
            set
            {
                if (Entity != null)
                {
                    OnportAgentMappedChanging(ref value);
                    if (!Equals(Entity.portAgentMapped, value))
                    {
                        Entity.portAgentMapped = value;
                        AddConditionalIsDirty();
                        OnportAgentMappedChanged();
                    }
                    RaisePropertyChanged(() => portAgentMapped);
                }
            }
        }

        /// <summary>
        /// Sets and gets the companyPortMapped property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public bool companyPortMapped
        {
            get
            {
                // Becomes HasCompaniesTab. Only the from-port dialog carries this flag; the
                // to-port dialog has no companies entry.
                return Entity == null ? false : Entity.companyPortMapped;
            }
            set
            {
                if (Entity != null)
                {
                    OncompanyPortMappedChanging(ref value);
                    if (!Equals(Entity.companyPortMapped, value))
                    {
                        Entity.companyPortMapped = value;
                        AddConditionalIsDirty();
                        OncompanyPortMappedChanged();
                    }
                    RaisePropertyChanged(() => companyPortMapped);
                }
            }
        }


        /// <summary>
        /// Sets and gets the toPortId property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string toPortId
        {
            get
            {
                // Becomes PortId in the to-port services dialog built by GetToPortServicesDialog.
                return Entity == null ? null : Entity.toPortId;
            }
            set
            {
                if (Entity != null)
                {
                    OntoPortIdChanging(ref value);
                    if (!Equals(Entity.toPortId, value))
                    {
                        Entity.toPortId = value;
                        AddConditionalIsDirty();
                        OntoPortIdChanged();
                    }
                    RaisePropertyChanged(() => toPortId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the toPortName property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string toPortName
        {
            get
            {
                // Display-only name of the arrival port.
                return Entity == null ? null : Entity.toPortName;
            }
            set
            {
                if (Entity != null)
                {
                    OntoPortNameChanging(ref value);
                    if (!Equals(Entity.toPortName, value))
                    {
                        Entity.toPortName = value;
                        AddConditionalIsDirty();
                        OntoPortNameChanged();
                    }
                    RaisePropertyChanged(() => toPortName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the toPortCountryCode property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string toPortCountryCode
        {
            get
            {
                // Display-only country code of the arrival port.
                return Entity == null ? null : Entity.toPortCountryCode;
            }
            set
            {
                if (Entity != null)
                {
                    OntoPortCountryCodeChanging(ref value);
                    if (!Equals(Entity.toPortCountryCode, value))
                    {
                        Entity.toPortCountryCode = value;
                        AddConditionalIsDirty();
                        OntoPortCountryCodeChanged();
                    }
                    RaisePropertyChanged(() => toPortCountryCode);
                }
            }
        }

        /// <summary>
        /// Sets and gets the toPortAlertAdded property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public bool toPortAlertAdded
        {
            get
            {
                // Becomes HasAlertTab in the to-port services dialog.
                return Entity == null ? false : Entity.toPortAlertAdded;
            }
            set
            {
                if (Entity != null)
                {
                    OntoPortAlertAddedChanging(ref value);
                    if (!Equals(Entity.toPortAlertAdded, value))
                    {
                        Entity.toPortAlertAdded = value;
                        AddConditionalIsDirty();
                        OntoPortAlertAddedChanged();
                    }
                    RaisePropertyChanged(() => toPortAlertAdded);
                }
            }
        }

        /// <summary>
        /// Sets and gets the toPortServiceMapped property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public bool toPortServiceMapped
        {
            get
            {
                // Becomes HasServiceTab in the to-port services dialog.
                return Entity == null ? false : Entity.toPortServiceMapped;
            }
            set
            {
                if (Entity != null)
                {
                    OntoPortServiceMappedChanging(ref value);
                    if (!Equals(Entity.toPortServiceMapped, value))
                    {
                        Entity.toPortServiceMapped = value;
                        AddConditionalIsDirty();
                        OntoPortServiceMappedChanged();
                    }
                    RaisePropertyChanged(() => toPortServiceMapped);
                }
            }
        }

        /// <summary>
        /// Sets and gets the activityStartDate property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public DateTime? activityStartDate
        {
            get
            {
                // Anchors the filter window in NavigateVoyageReportWithAutoOpen. When both this
                // value and activityEndDate are null, that navigation sends no filter dates at
                // all.
                return Entity == null ? default(DateTime?) : Entity.activityStartDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnactivityStartDateChanging(ref value);
                    if (!Equals(Entity.activityStartDate, value))
                    {
                        Entity.activityStartDate = value;
                        AddConditionalIsDirty();
                        OnactivityStartDateChanged();
                    }
                    RaisePropertyChanged(() => activityStartDate);
                }
            }
        }

        /// <summary>
        /// Sets and gets the activityEndDate property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public DateTime? activityEndDate
        {
            get
            {
                // When set, this date decides the end of the auto-open filter window. When null,
                // the start date is used for the end as well.
                return Entity == null ? default(DateTime?) : Entity.activityEndDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnactivityEndDateChanging(ref value);
                    if (!Equals(Entity.activityEndDate, value))
                    {
                        Entity.activityEndDate = value;
                        AddConditionalIsDirty();
                        OnactivityEndDateChanged();
                    }
                    RaisePropertyChanged(() => activityEndDate);
                }
            }
        }

        /// <summary>
        /// Sets and gets the voyId property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string voyId
        {
            get
            {
                // Sent as VoyageId to the voyage-details view and as VoyId in FillVoyageActivity.
                return Entity == null ? null : Entity.voyId;
            }
            set
            {
                if (Entity != null)
                {
                    OnvoyIdChanging(ref value);
                    if (!Equals(Entity.voyId, value))
                    {
                        Entity.voyId = value;
                        AddConditionalIsDirty();
                        OnvoyIdChanged();
                    }
                    RaisePropertyChanged(() => voyId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the voyNumber property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string voyNumber
        {
            get
            {
                // Display-only voyage number, not used in any parameter built here.
                return Entity == null ? null : Entity.voyNumber;
            }
            set
            {
                if (Entity != null)
                {
                    OnvoyNumberChanging(ref value);
                    if (!Equals(Entity.voyNumber, value))
                    {
                        Entity.voyNumber = value;
                        AddConditionalIsDirty();
                        OnvoyNumberChanged();
                    }
                    RaisePropertyChanged(() => voyNumber);
                }
            }
        }

        /// <summary>
        /// Sets and gets the chtId property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string chtId
        {
            get
            {
                // Identifies the charter for ViewCharterDetails and is copied into ChtId by
                // FillVoyageActivity.
                return Entity == null ? null : Entity.chtId;
            }
            set
            {
                if (Entity != null)
                {
                    OnchtIdChanging(ref value);
                    if (!Equals(Entity.chtId, value))
                    {
                        Entity.chtId = value;
                        AddConditionalIsDirty();
                        OnchtIdChanged();
                    }
                    RaisePropertyChanged(() => chtId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the viewName property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string viewName
        {
            get
            {
                // Optional view name for the two verification dialogs; when it is blank, a fixed
                // default name is used instead. NavigateToSeaPassageDialog also uses it, but only
                // when enhancedNoonReportID is set.
                return Entity == null ? null : Entity.viewName;
            }
            set
            {
                if (Entity != null)
                {
                    OnviewNameChanging(ref value);
                    if (!Equals(Entity.viewName, value))
                    {
                        Entity.viewName = value;
                        AddConditionalIsDirty();
                        OnviewNameChanged();
                    }
                    RaisePropertyChanged(() => viewName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the fallbackViewName property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string fallbackViewName
        {
            get
            {
                // The view NavigateToSeaPassageDialog opens when enhancedNoonReportID is blank.
                return Entity == null ? null : Entity.fallbackViewName;
            }
            set
            {
                if (Entity != null)
                {
                    OnfallbackViewNameChanging(ref value);
                    if (!Equals(Entity.fallbackViewName, value))
                    {
                        Entity.fallbackViewName = value;
                        AddConditionalIsDirty();
                        OnfallbackViewNameChanged();
                    }
                    RaisePropertyChanged(() => fallbackViewName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the enhancedNoonReportID property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string enhancedNoonReportID
        {
            get
            {
                // A non-blank value makes NavigateToSeaPassageDialog use viewName instead of
                // fallbackViewName. The sea-passage event detail also forwards it as
                // EnhancedNoonReportId.
                return Entity == null ? null : Entity.enhancedNoonReportID;
            }
            set
            {
                if (Entity != null)
                {
                    OnenhancedNoonReportIDChanging(ref value);
                    if (!Equals(Entity.enhancedNoonReportID, value))
                    {
                        Entity.enhancedNoonReportID = value;
                        AddConditionalIsDirty();
                        OnenhancedNoonReportIDChanged();
                    }
                    RaisePropertyChanged(() => enhancedNoonReportID);
                }
            }
        }


        /// <summary>
        /// Sets and gets the totalFuelConsumption property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public decimal? totalFuelConsumption
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.totalFuelConsumption;
            }
            set
            {
                if (Entity != null)
                {
                    OntotalFuelConsumptionChanging(ref value);
                    // Uses the same numeric decimal comparison as totalDistance, so a change that
                    // only alters the scale does not mark the row dirty.
                    if (!Equals(Entity.totalFuelConsumption, value))
                    {
                        Entity.totalFuelConsumption = value;
                        AddConditionalIsDirty();
                        OntotalFuelConsumptionChanged();
                    }
                    RaisePropertyChanged(() => totalFuelConsumption);
                }
            }
        }

        /// <summary>
        /// Sets and gets the eventViewName property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string eventViewName
        {
            get
            {
                // The view name given to NavigateToPortEventView, passed without any blank check
                // or fallback.
                return Entity == null ? null : Entity.eventViewName;
            }
            set
            {
                if (Entity != null)
                {
                    OneventViewNameChanging(ref value);
                    if (!Equals(Entity.eventViewName, value))
                    {
                        Entity.eventViewName = value;
                        AddConditionalIsDirty();
                        OneventViewNameChanged();
                    }
                    RaisePropertyChanged(() => eventViewName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the plkIdEventVerificationStatus property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string plkIdEventVerificationStatus
        {
            get
            {
                // Forwarded as StatusId to NavigateToSeaPassageDialog and to both verification
                // dialogs.
                return Entity == null ? null : Entity.plkIdEventVerificationStatus;
            }
            set
            {
                if (Entity != null)
                {
                    OnplkIdEventVerificationStatusChanging(ref value);
                    if (!Equals(Entity.plkIdEventVerificationStatus, value))
                    {
                        Entity.plkIdEventVerificationStatus = value;
                        AddConditionalIsDirty();
                        OnplkIdEventVerificationStatusChanged();
                    }
                    RaisePropertyChanged(() => plkIdEventVerificationStatus);
                }
            }
        }

        /// <summary>
        /// Sets and gets the reopenCount property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public int reopenCount
        {
            get
            {
                // Returns 0 without an entity. Equals boxes both ints and compares their values.
                return Entity == null ? 0 : Entity.reopenCount;
            }
            set
            {
                if (Entity != null)
                {
                    OnreopenCountChanging(ref value);
                    if (!Equals(Entity.reopenCount, value))
                    {
                        Entity.reopenCount = value;
                        AddConditionalIsDirty();
                        OnreopenCountChanged();
                    }
                    RaisePropertyChanged(() => reopenCount);
                }
            }
        }

        /// <summary>
        /// Sets and gets the vesselAdditionalInfoReceived property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public bool vesselAdditionalInfoReceived
        {
            get
            {
                // Returns false without an entity. It is a pass-through flag with no use in
                // navigation.
                return Entity == null ? false : Entity.vesselAdditionalInfoReceived;
            }
            set
            {
                if (Entity != null)
                {
                    OnvesselAdditionalInfoReceivedChanging(ref value);
                    if (!Equals(Entity.vesselAdditionalInfoReceived, value))
                    {
                        Entity.vesselAdditionalInfoReceived = value;
                        AddConditionalIsDirty();
                        OnvesselAdditionalInfoReceivedChanged();
                    }
                    RaisePropertyChanged(() => vesselAdditionalInfoReceived);
                }
            }
        }

        /// <summary>
        /// Sets and gets the verifiedOn property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public DateTime? verifiedOn
        {
            get
            {
                // Nullable timestamp that passes straight through to the entity.
                return Entity == null ? default(DateTime?) : Entity.verifiedOn;
            }
            set
            {
                if (Entity != null)
                {
                    OnverifiedOnChanging(ref value);
                    if (!Equals(Entity.verifiedOn, value))
                    {
                        Entity.verifiedOn = value;
                        AddConditionalIsDirty();
                        OnverifiedOnChanged();
                    }
                    RaisePropertyChanged(() => verifiedOn);
                }
            }
        }

        /// <summary>
        /// Sets and gets the crwForeName property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string crwForeName
        {
            get
            {
                // Supplies the second half of CrwFullName. Setting it does not rebuild
                // CrwFullName; only SetCrwFullName does that.
                return Entity == null ? null : Entity.crwForeName;
            }
            set
            {
                if (Entity != null)
                {
                    OncrwForeNameChanging(ref value);
                    if (!Equals(Entity.crwForeName, value))
                    {
                        Entity.crwForeName = value;
                        AddConditionalIsDirty();
                        OncrwForeNameChanged();
                    }
                    RaisePropertyChanged(() => crwForeName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the crwLastName property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string crwLastName
        {
            get
            {
                // Supplies the first half of CrwFullName, ahead of the comma.
                return Entity == null ? null : Entity.crwLastName;
            }
            set
            {
                if (Entity != null)
                {
                    OncrwLastNameChanging(ref value);
                    if (!Equals(Entity.crwLastName, value))
                    {
                        Entity.crwLastName = value;
                        AddConditionalIsDirty();
                        OncrwLastNameChanged();
                    }
                    RaisePropertyChanged(() => crwLastName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the rnkDescription property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string rnkDescription
        {
            get
            {
                // Display-only description that writes through to the entity.
                return Entity == null ? null : Entity.rnkDescription;
            }
            set
            {
                if (Entity != null)
                {
                    OnrnkDescriptionChanging(ref value);
                    if (!Equals(Entity.rnkDescription, value))
                    {
                        Entity.rnkDescription = value;
                        AddConditionalIsDirty();
                        OnrnkDescriptionChanged();
                    }
                    RaisePropertyChanged(() => rnkDescription);
                }
            }
        }

        /// <summary>
        /// Sets and gets the rnkShortCode property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string rnkShortCode
        {
            get
            {
                // Display-only short code that writes through to the entity.
                return Entity == null ? null : Entity.rnkShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    OnrnkShortCodeChanging(ref value);
                    if (!Equals(Entity.rnkShortCode, value))
                    {
                        Entity.rnkShortCode = value;
                        AddConditionalIsDirty();
                        OnrnkShortCodeChanged();
                    }
                    RaisePropertyChanged(() => rnkShortCode);
                }
            }
        }

        /// <summary>
        /// Sets and gets the approvedOn property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public DateTime? approvedOn
        {
            get
            {
                // Nullable timestamp. Like every date field here, it is compared by ticks.
                return Entity == null ? default(DateTime?) : Entity.approvedOn;
            }
            set
            {
                if (Entity != null)
                {
                    OnapprovedOnChanging(ref value);
                    if (!Equals(Entity.approvedOn, value))
                    {
                        Entity.approvedOn = value;
                        AddConditionalIsDirty();
                        OnapprovedOnChanged();
                    }
                    RaisePropertyChanged(() => approvedOn);
                }
            }
        }

        /// <summary>
        /// Sets and gets the usrNameApprovedBy property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string usrNameApprovedBy
        {
            get
            {
                // Display-only string that writes through to the entity.
                return Entity == null ? null : Entity.usrNameApprovedBy;
            }
            set
            {
                if (Entity != null)
                {
                    OnusrNameApprovedByChanging(ref value);
                    if (!Equals(Entity.usrNameApprovedBy, value))
                    {
                        Entity.usrNameApprovedBy = value;
                        AddConditionalIsDirty();
                        OnusrNameApprovedByChanged();
                    }
                    RaisePropertyChanged(() => usrNameApprovedBy);
                }
            }
        }

        /// <summary>
        /// Sets and gets the roleNameApprovedBy property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string roleNameApprovedBy
        {
            get
            {
                // Display-only string that writes through to the entity.
                return Entity == null ? null : Entity.roleNameApprovedBy;
            }
            set
            {
                if (Entity != null)
                {
                    OnroleNameApprovedByChanging(ref value);
                    if (!Equals(Entity.roleNameApprovedBy, value))
                    {
                        Entity.roleNameApprovedBy = value;
                        AddConditionalIsDirty();
                        OnroleNameApprovedByChanged();
                    }
                    RaisePropertyChanged(() => roleNameApprovedBy);
                }
            }
        }

        /// <summary>
        /// Sets and gets the charter property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string charter
        {
            get
            {
                // The first segment of CharterDetails. It is copied even when null or blank,
                // unlike the optional segments after it.
                return Entity == null ? null : Entity.charter;
            }
            set
            {
                if (Entity != null)
                {
                    OncharterChanging(ref value);
                    if (!Equals(Entity.charter, value))
                    {
                        Entity.charter = value;
                        AddConditionalIsDirty();
                        OncharterChanged();
                    }
                    RaisePropertyChanged(() => charter);
                }
            }
        }

        /// <summary>
        /// Sets and gets the chtVessel property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string chtVessel
        {
            get
            {
                // The second segment of CharterDetails, included only when it is not blank.
                return Entity == null ? null : Entity.chtVessel;
            }
            set
            {
                if (Entity != null)
                {
                    OnchtVesselChanging(ref value);
                    if (!Equals(Entity.chtVessel, value))
                    {
                        Entity.chtVessel = value;
                        AddConditionalIsDirty();
                        OnchtVesselChanged();
                    }
                    RaisePropertyChanged(() => chtVessel);
                }
            }
        }

        /// <summary>
        /// Sets and gets the chtType property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string chtType
        {
            get
            {
                // The third segment of CharterDetails, included only when it is not blank.
                return Entity == null ? null : Entity.chtType;
            }
            set
            {
                if (Entity != null)
                {
                    OnchtTypeChanging(ref value);
                    if (!Equals(Entity.chtType, value))
                    {
                        Entity.chtType = value;
                        AddConditionalIsDirty();
                        OnchtTypeChanged();
                    }
                    RaisePropertyChanged(() => chtType);
                }
            }
        }

        /// <summary>
        /// Sets and gets the chtNum property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string chtNum
        {
            get
            {
                // The fourth segment of CharterDetails, included only when it is not blank.
                return Entity == null ? null : Entity.chtNum;
            }
            set
            {
                if (Entity != null)
                {
                    OnchtNumChanging(ref value);
                    if (!Equals(Entity.chtNum, value))
                    {
                        Entity.chtNum = value;
                        AddConditionalIsDirty();
                        OnchtNumChanged();
                    }
                    RaisePropertyChanged(() => chtNum);
                }
            }
        }

        /// <summary>
        /// Sets and gets the chtVoyage property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string chtVoyage
        {
            get
            {
                // The last segment of CharterDetails, included only when it is not blank.
                return Entity == null ? null : Entity.chtVoyage;
            }
            set
            {
                if (Entity != null)
                {
                    OnchtVoyageChanging(ref value);
                    if (!Equals(Entity.chtVoyage, value))
                    {
                        Entity.chtVoyage = value;
                        AddConditionalIsDirty();
                        OnchtVoyageChanged();
                    }
                    RaisePropertyChanged(() => chtVoyage);
                }
            }
        }

        /// <summary>
        /// Sets and gets the activityFromStatus property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string activityFromStatus
        {
            get
            {
                // Display-only status that writes through to the entity.
                return Entity == null ? null : Entity.activityFromStatus;
            }
            set
            {
                if (Entity != null)
                {
                    OnactivityFromStatusChanging(ref value);
                    if (!Equals(Entity.activityFromStatus, value))
                    {
                        Entity.activityFromStatus = value;
                        AddConditionalIsDirty();
                        OnactivityFromStatusChanged();
                    }
                    RaisePropertyChanged(() => activityFromStatus);
                }
            }
        }

        /// <summary>
        /// Sets and gets the activityToStatus property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string activityToStatus
        {
            get
            {
                // Display-only status that writes through to the entity.
                return Entity == null ? null : Entity.activityToStatus;
            }
            set
            {
                if (Entity != null)
                {
                    OnactivityToStatusChanging(ref value);
                    if (!Equals(Entity.activityToStatus, value))
                    {
                        Entity.activityToStatus = value;
                        AddConditionalIsDirty();
                        OnactivityToStatusChanged();
                    }
                    RaisePropertyChanged(() => activityToStatus);
                }
            }
        }

        /// <summary>
        /// Sets and gets the activityTypeId property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string activityTypeId
        {
            get
            {
                // Sent as PlaId by NavigateVoyageReportWithAutoOpen, in place of the plaId field
                // used elsewhere.
                return Entity == null ? null : Entity.activityTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    OnactivityTypeIdChanging(ref value);
                    if (!Equals(Entity.activityTypeId, value))
                    {
                        Entity.activityTypeId = value;
                        AddConditionalIsDirty();
                        OnactivityTypeIdChanged();
                    }
                    RaisePropertyChanged(() => activityTypeId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the submittedOn property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public DateTime? submittedOn
        {
            get
            {
                // Nullable timestamp that passes straight through to the entity.
                return Entity == null ? default(DateTime?) : Entity.submittedOn;
            }
            set
            {
                if (Entity != null)
                {
                    OnsubmittedOnChanging(ref value);
                    if (!Equals(Entity.submittedOn, value))
                    {
                        Entity.submittedOn = value;
                        AddConditionalIsDirty();
                        OnsubmittedOnChanged();
                    }
                    RaisePropertyChanged(() => submittedOn);
                }
            }
        }

        /// <summary>
        /// Sets and gets the usrNameSubmittedBy property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string usrNameSubmittedBy
        {
            get
            {
                // Display-only string that writes through to the entity.
                return Entity == null ? null : Entity.usrNameSubmittedBy;
            }
            set
            {
                if (Entity != null)
                {
                    OnusrNameSubmittedByChanging(ref value);
                    if (!Equals(Entity.usrNameSubmittedBy, value))
                    {
                        Entity.usrNameSubmittedBy = value;
                        AddConditionalIsDirty();
                        OnusrNameSubmittedByChanged();
                    }
                    RaisePropertyChanged(() => usrNameSubmittedBy);
                }
            }
        }

        /// <summary>
        /// Sets and gets the roleNameSubmittedBy property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string roleNameSubmittedBy
        {
            get
            {
                // Display-only string that writes through to the entity.
                return Entity == null ? null : Entity.roleNameSubmittedBy;
            }
            set
            {
                if (Entity != null)
                {
                    OnroleNameSubmittedByChanging(ref value);
                    if (!Equals(Entity.roleNameSubmittedBy, value))
                    {
                        Entity.roleNameSubmittedBy = value;
                        AddConditionalIsDirty();
                        OnroleNameSubmittedByChanged();
                    }
                    RaisePropertyChanged(() => roleNameSubmittedBy);
                }
            }
        }

        /// <summary>
        /// Sets and gets the reason property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string reason
        {
            get
            {
                // Sent as Comment to the event-reason view, together with the entity itself as
                // SharedObject.
                return Entity == null ? null : Entity.reason;
            }
            set
            {
                if (Entity != null)
                {
                    OnreasonChanging(ref value);
                    if (!Equals(Entity.reason, value))
                    {
                        Entity.reason = value;
                        AddConditionalIsDirty();
                        OnreasonChanged();
                    }
                    RaisePropertyChanged(() => reason);
                }
            }
        }

        /// <summary>
        /// Sets and gets the fromPortUNCTAD property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string fromPortUNCTAD
        {
            get
            {
                // Display-only code for the departure port.
                return Entity == null ? null : Entity.fromPortUNCTAD;
            }
            set
            {
                if (Entity != null)
                {
                    OnfromPortUNCTADChanging(ref value);
                    if (!Equals(Entity.fromPortUNCTAD, value))
                    {
                        Entity.fromPortUNCTAD = value;
                        AddConditionalIsDirty();
                        OnfromPortUNCTADChanged();
                    }
                    RaisePropertyChanged(() => fromPortUNCTAD);
                }
            }
        }

        /// <summary>
        /// Sets and gets the toPortUNCTAD property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string toPortUNCTAD
        {
            get
            {
                // Display-only code for the arrival port.
                return Entity == null ? null : Entity.toPortUNCTAD;
            }
            set
            {
                if (Entity != null)
                {
                    OntoPortUNCTADChanging(ref value);
                    if (!Equals(Entity.toPortUNCTAD, value))
                    {
                        Entity.toPortUNCTAD = value;
                        AddConditionalIsDirty();
                        OntoPortUNCTADChanged();
                    }
                    RaisePropertyChanged(() => toPortUNCTAD);
                }
            }
        }

        /// <summary>
        /// Sets and gets the dvbId property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string dvbId
        {
            get
            {
                // Plain pass-through identifier, not used by any parameter built here.
                return Entity == null ? null : Entity.dvbId;
            }
            set
            {
                if (Entity != null)
                {
                    OndvbIdChanging(ref value);
                    if (!Equals(Entity.dvbId, value))
                    {
                        Entity.dvbId = value;
                        AddConditionalIsDirty();
                        OndvbIdChanged();
                    }
                    RaisePropertyChanged(() => dvbId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the batchFromDate property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public DateTime? batchFromDate
        {
            get
            {
                // Batch-level date. Like every field from here to the end of the region, it
                // follows the standard write-through pattern and is not read by any navigation
                // method in this class.
                return Entity == null ? default(DateTime?) : Entity.batchFromDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnbatchFromDateChanging(ref value);
                    if (!Equals(Entity.batchFromDate, value))
                    {
                        Entity.batchFromDate = value;
                        AddConditionalIsDirty();
                        OnbatchFromDateChanged();
                    }
                    RaisePropertyChanged(() => batchFromDate);
                }
            }
        }

        /// <summary>
        /// Sets and gets the batchToDate property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public DateTime? batchToDate
        {
            get
            {
                // Batch-level end date, compared by ticks like the other dates.
                return Entity == null ? default(DateTime?) : Entity.batchToDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnbatchToDateChanging(ref value);
                    if (!Equals(Entity.batchToDate, value))
                    {
                        Entity.batchToDate = value;
                        AddConditionalIsDirty();
                        OnbatchToDateChanged();
                    }
                    RaisePropertyChanged(() => batchToDate);
                }
            }
        }

        /// <summary>
        /// Sets and gets the batchFromPortId property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string batchFromPortId
        {
            get
            {
                // Batch-level identifier for the departure port.
                return Entity == null ? null : Entity.batchFromPortId;
            }
            set
            {
                if (Entity != null)
                {
                    OnbatchFromPortIdChanging(ref value);
                    if (!Equals(Entity.batchFromPortId, value))
                    {
                        Entity.batchFromPortId = value;
                        AddConditionalIsDirty();
                        OnbatchFromPortIdChanged();
                    }
                    RaisePropertyChanged(() => batchFromPortId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the batchFromPortName property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string batchFromPortName
        {
            get
            {
                // Batch-level name of the departure port.
                return Entity == null ? null : Entity.batchFromPortName;
            }
            set
            {
                if (Entity != null)
                {
                    OnbatchFromPortNameChanging(ref value);
                    if (!Equals(Entity.batchFromPortName, value))
                    {
                        Entity.batchFromPortName = value;
                        AddConditionalIsDirty();
                        OnbatchFromPortNameChanged();
                    }
                    RaisePropertyChanged(() => batchFromPortName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the batchFromPortCountryCode property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string batchFromPortCountryCode
        {
            get
            {
                // Batch-level country code of the departure port.
                return Entity == null ? null : Entity.batchFromPortCountryCode;
            }
            set
            {
                if (Entity != null)
                {
                    OnbatchFromPortCountryCodeChanging(ref value);
                    if (!Equals(Entity.batchFromPortCountryCode, value))
                    {
                        Entity.batchFromPortCountryCode = value;
                        AddConditionalIsDirty();
                        OnbatchFromPortCountryCodeChanged();
                    }
                    RaisePropertyChanged(() => batchFromPortCountryCode);
                }
            }
        }

        /// <summary>
        /// Sets and gets the batchFromPortUNCTAD property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string batchFromPortUNCTAD
        {
            get
            {
                // Batch-level code for the departure port.
                return Entity == null ? null : Entity.batchFromPortUNCTAD;
            }
            set
            {
                if (Entity != null)
                {
                    OnbatchFromPortUNCTADChanging(ref value);
                    if (!Equals(Entity.batchFromPortUNCTAD, value))
                    {
                        Entity.batchFromPortUNCTAD = value;
                        AddConditionalIsDirty();
                        OnbatchFromPortUNCTADChanged();
                    }
                    RaisePropertyChanged(() => batchFromPortUNCTAD);
                }
            }
        }

        /// <summary>
        /// Sets and gets the batchFromPortAlertAdded property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public bool batchFromPortAlertAdded
        {
            get
            {
                // Batch-level flag that returns false when there is no entity.
                return Entity == null ? false : Entity.batchFromPortAlertAdded;
            }
            set
            {
                if (Entity != null)
                {
                    OnbatchFromPortAlertAddedChanging(ref value);
                    if (!Equals(Entity.batchFromPortAlertAdded, value))
                    {
                        Entity.batchFromPortAlertAdded = value;
                        AddConditionalIsDirty();
                        OnbatchFromPortAlertAddedChanged();
                    }
                    RaisePropertyChanged(() => batchFromPortAlertAdded);
                }
            }
        }

        /// <summary>
        /// Sets and gets the batchToPortId property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string batchToPortId
        {
            get
            {
                // Batch-level identifier for the arrival port.
                return Entity == null ? null : Entity.batchToPortId;
            }
            set
            {
                if (Entity != null)
                {
                    OnbatchToPortIdChanging(ref value);
                    if (!Equals(Entity.batchToPortId, value))
                    {
                        Entity.batchToPortId = value;
                        AddConditionalIsDirty();
                        OnbatchToPortIdChanged();
                    }
                    RaisePropertyChanged(() => batchToPortId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the batchToPortName property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string batchToPortName
        {
            get
            {
                // Batch-level name of the arrival port.
                return Entity == null ? null : Entity.batchToPortName;
            }
            set
            {
                if (Entity != null)
                {
                    OnbatchToPortNameChanging(ref value);
                    if (!Equals(Entity.batchToPortName, value))
                    {
                        Entity.batchToPortName = value;
                        AddConditionalIsDirty();
                        OnbatchToPortNameChanged();
                    }
                    RaisePropertyChanged(() => batchToPortName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the batchToPortCountryCode property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string batchToPortCountryCode
        {
            get
            {
                // Batch-level country code of the arrival port.
                return Entity == null ? null : Entity.batchToPortCountryCode;
            }
            set
            {
                if (Entity != null)
                {
                    OnbatchToPortCountryCodeChanging(ref value);
                    if (!Equals(Entity.batchToPortCountryCode, value))
                    {
                        Entity.batchToPortCountryCode = value;
                        AddConditionalIsDirty();
                        OnbatchToPortCountryCodeChanged();
                    }
                    RaisePropertyChanged(() => batchToPortCountryCode);
                }
            }
        }

        /// <summary>
        /// Sets and gets the batchToPortUNCTAD property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public string batchToPortUNCTAD
        {
            get
            {
                // Batch-level code for the arrival port.
                return Entity == null ? null : Entity.batchToPortUNCTAD;
            }
            set
            {
                if (Entity != null)
                {
                    OnbatchToPortUNCTADChanging(ref value);
                    if (!Equals(Entity.batchToPortUNCTAD, value))
                    {
                        Entity.batchToPortUNCTAD = value;
                        AddConditionalIsDirty();
                        OnbatchToPortUNCTADChanged();
                    }
                    RaisePropertyChanged(() => batchToPortUNCTAD);
                }
            }
        }

        /// <summary>
        /// Sets and gets the batchToPortAlertAdded property.
        /// Changes to that property's value raise the propertyChanged event. 
        /// </summary>
        public bool batchToPortAlertAdded
        {
            get
            {
                // Batch-level flag that returns false when there is no entity.
                return Entity == null ? false : Entity.batchToPortAlertAdded;
            }
            set
            {
                if (Entity != null)
                {
                    OnbatchToPortAlertAddedChanging(ref value);
                    if (!Equals(Entity.batchToPortAlertAdded, value))
                    {
                        Entity.batchToPortAlertAdded = value;
                        AddConditionalIsDirty();
                        OnbatchToPortAlertAddedChanged();
                    }
                    RaisePropertyChanged(() => batchToPortAlertAdded);
                }
            }
        }



        #endregion

        #region Relay Commands 
        public RelayCommand OpenPortServicesCommand
        {
            get
            {
                // Each command is created on its first read and cached by the ?? assignment.
                // Cleanup nulls the cache, so a later read builds a new instance, while bindings
                // that still hold the old command keep using it.
                return _openPortServicesCommand ?? (_openPortServicesCommand = new RelayCommand(OpenPortServices));
            }
        }

        public RelayCommand OpenToPortServicesCommand
        {
            get
            {
                // Opens the same port-services dialog as the from-port command, but with the
                // smaller to-port dictionary.
                return _openToPortServicesCommand ?? (_openToPortServicesCommand = new RelayCommand(OpenToPortServices));
            }
        }

        public RelayCommand ViewVoyageDetailsCommand
        {
            get
            {
                // Lazily cached command for the read-only voyage-details view.
                return _viewVoyageDetailsCommand ?? (_viewVoyageDetailsCommand = new RelayCommand(ViewVoyageDetails));
            }
        }

        public RelayCommand NavigateToEventDetailCommand
        {
            get
            {
                // Points at the async void adapter, because RelayCommand takes a parameterless
                // Action and not a Task-returning method.
                return _navigateToEventDetailCommand ?? (_navigateToEventDetailCommand = new RelayCommand(NavigateToEventDetail));
            }
        }

        public RelayCommand NavigateVoyageReportingWithAutoOpenCommand
        {
            get
            {
                // Lazily cached command for the auto-open voyage-reporting navigation.
                return _navigateVoyageReportingWithAutoOpenCommand ?? (_navigateVoyageReportingWithAutoOpenCommand = new RelayCommand(NavigateVoyageReportWithAutoOpen));
            }
        }

        public RelayCommand NavigateVesselCommand
        {
            get
            {
                // Lazily cached command that does nothing when vesId is blank.
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
            }
        }

        public RelayCommand ViewVerificationCommand
        {
            get
            {
                // Bound to the public ViewVerification, so code can start the same flow directly
                // without going through the command.
                return _viewVerificationCommand ?? (_viewVerificationCommand = new RelayCommand(ViewVerification));
            }
        }

        public RelayCommand ViewVerificationWithEngineStepDetailCommand
        {
            get
            {
                // Same flow as ViewVerificationCommand, but it asks the dialog to select the
                // engine step.
                return _viewVerificationWithEngineStepDetailCommand ?? (_viewVerificationWithEngineStepDetailCommand = new RelayCommand(ViewVerificationWithEngineStepDetail));
            }
        }

        public RelayCommand ViewCharterDetailsCommand
        {
            get
            {
                // Lazily cached command for the charter view.
                return _viewCharterDetailsCommand ?? (_viewCharterDetailsCommand = new RelayCommand(ViewCharterDetails));
            }
        }

        public RelayCommand NavigateToEventReasonCommand
        {
            get
            {
                // Lazily cached command for the event-reason view.
                return _navigateToEventReasonCommand ?? (_navigateToEventReasonCommand = new RelayCommand(NavigateToEventReason));
            }
        }

        /// <summary>
        /// Cache fields for the lazily created commands, one per command property. Cleanup sets
        /// every one of them back to null.
        /// </summary>
        private RelayCommand _openPortServicesCommand;
        private RelayCommand _openToPortServicesCommand;
        private RelayCommand _viewVoyageDetailsCommand;
        private RelayCommand _navigateToEventDetailCommand;
        private RelayCommand _navigateVesselCommand;
        private RelayCommand _navigateVoyageReportingWithAutoOpenCommand;
        private RelayCommand _viewVerificationCommand;
        private RelayCommand _viewVerificationWithEngineStepDetailCommand;
        private RelayCommand _viewCharterDetailsCommand;
        private RelayCommand _navigateToEventReasonCommand;

        #endregion Relay Commands

        #region Constructors

        /// <summary>
        /// Builds the row around a newly created empty entity and passes true as the third base
        /// argument, the opposite of the entity-wrapping constructor. The hooks then run in the
        /// same order as in the other constructors.
        /// </summary>
        public VerificationSubmissionFailedEventsResViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VerificationSubmissionFailedEventsRes(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Batch-row constructor. It first runs the two-argument constructor, so the base setup and
        /// both hooks happen before any batch state exists. It then records the batch flag and the
        /// selection callback, and builds the child rows.
        /// </summary>
        public VerificationSubmissionFailedEventsResViewModel(VerificationSubmissionFailedEventsRes entity, INavigationContext context, bool isBatch, Action<VerificationSubmissionFailedEventsResViewModel> selectionChange, List<VerificationSubmissionFailedEventsRes> events)
            : this(entity, context)
        {
            _isBatch = isBatch;
            // Needed because _isBatch is written directly and IsBatch has no setter that could
            // raise the notification.
            RaisePropertyChanged(() => IsBatch);
            _onSelectionChange = selectionChange;
            // A null or empty events list leaves EventsList null rather than setting an empty
            // collection, so bindings must handle a null list.
            if (events != null && events.Any())
            {
                // Each child is built with the two-argument constructor. Children therefore have
                // no batch flag, no selection callback and no list of their own, and selecting a
                // child does not notify the parent through _onSelectionChange.
                EventsList = new SpecialisedObservableCollection<VerificationSubmissionFailedEventsResViewModel>(NavigationContext, events.Select(x => new VerificationSubmissionFailedEventsResViewModel(x, NavigationContext)));
            }
        }

        #endregion

        #region Private Methods        

        private void SetCrwFullName()
        {
            // A null part is joined as an empty string. Last name "X" with fore name "Y" gives "X,
            // Y", a null last name with fore name "Y" gives ", Y", and two nulls give ", ".
            CrwFullName = crwLastName + ", " + crwForeName;
        }

        private void SetCharterDetails()
        {
            // Starts from the raw charter value, even when it is null or blank. Because null
            // joined to a string gives just that string, a null charter with chtVessel "V"
            // produces "/V".
            CharterDetails = charter;
            // Each optional part is appended with a leading "/" only when it is not blank, so gaps
            // never leave doubled separators. For example, charter "C1", vessel "V", blank type,
            // number "7" and null voyage give "C1/V/7".
            if (!string.IsNullOrWhiteSpace(chtVessel))
            {
                CharterDetails = CharterDetails + "/" + chtVessel;
            }
            if (!string.IsNullOrWhiteSpace(chtType))
            {
                CharterDetails = CharterDetails + "/" + chtType;
            }
            if (!string.IsNullOrWhiteSpace(chtNum))
            {
                CharterDetails = CharterDetails + "/" + chtNum;
            }
            if (!string.IsNullOrWhiteSpace(chtVoyage))
            {
                CharterDetails = CharterDetails + "/" + chtVoyage;
            }
        }

        private void OpenPortServices()
        {
            // Opens the shared port-services dialog with the from-port dictionary.
            VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(NavigationContext, GetPortServicesDialog());
        }

        private Dictionary<string, object> GetPortServicesDialog()
        {
            // The dictionary has nine entries. The Has...Tab flags come straight from the entity's
            // from-port mapping fields. PosIdList always holds exactly one element, posId, even
            // when that element is null.
            return new Dictionary<string, object>
            {
                {"ParentId", ID},
                {"PortId", fromPortId},
                {"VesselId", vesId},
                {"HasAlertTab", portAlertAdded},
                {"HasCompaniesTab", companyPortMapped},
                {"HasAgentTab", portAgentMapped},
                {"HasServiceTab", portServiceMapped},
                {"IsVesselView", IsVesselView},
                {"PosIdList", new List<string> { posId }}
            };
        }

        private void OpenToPortServices()
        {
            // Opens the same dialog as OpenPortServices, but with the to-port dictionary.
            VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(NavigationContext, GetToPortServicesDialog());
        }

        private Dictionary<string, object> GetToPortServicesDialog()
        {
            // Only five entries: compared with the from-port dictionary, it has no companies or
            // agent flags, no IsVesselView and no PosIdList.
            return new Dictionary<string, object>
            {
                {"ParentId", ID},
                {"PortId", toPortId},
                {"VesselId", vesId},
                {"HasAlertTab", toPortAlertAdded},
                {"HasServiceTab", toPortServiceMapped}
            };
        }

        private void ViewVoyageDetails()
        {
            // CanEditView false opens the voyage in read-only mode. ParentId links the opened view
            // back to this row.
            VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditVoyageCruise(NavigationContext, new VoyageListParameter { VoyageId = voyId, VesselId = vesId, ParentId = this.ID, CanEditView = false });
        }

        private void ViewCharterDetails()
        {
            // The permission passed to the charter view comes from a security-key lookup made with
            // the module name and a fixed key string. The charter is identified by chtId for
            // vessel vesId.
            VMService.ModuleNavigationService.VoyageReporting.OpenAddEditCharterCruiseView(NavigationContext, vesId, chtId, ID, VMService.ModuleService.GetSecurityKey("VoyageReporting", "FBD6EDD5-10A1-4366-B747-6B83D8172DFD").Permission);
        }

        private async Task NavigateToEventDetailAsync()
        {
            // With a blank vessel id, nothing is fetched and no navigation happens.
            if (!string.IsNullOrWhiteSpace(vesId))
            {
                // Awaited before any parameter is built, so the three cached detail fields hold
                // the results of this call, or their earlier values where a fetch returned
                // nothing, when they are read below.
                await FillParameter();

                if (isSeaPassage)
                {
                    // Sea-passage route: it sends the plan, activity and verification ids plus the
                    // enhanced report id, and omits port details and header dates, because those
                    // fetches are skipped for sea passages.
                    var param = new VoyageListParameter { PosId = posId, PlaId = plaId, SpaId = spaId, VesselId = vesId, VesselDetail = _vesselHeaderDetail?.Entity, VoyageActivity = FillVoyageActivity(), IsViewMode = true, DvrId = dvrId, EnhancedNoonReportId = enhancedNoonReportID };
                    VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditSeaPassageNoonReport(NavigationContext, param);
                }
                else
                {
                    // Port-event route: it sends the port details, header dates and event name.
                    // The null-conditional ?.Entity turns a missing or unfetched detail into a
                    // null entry instead of throwing.
                    var param = new VoyageListParameter { PosId = posId, PsfId = psfId, PpfId = ppfId, VesselId = vesId, EventName = eventName, PortDetails = _portDetails?.Entity, VesselDetail = _vesselHeaderDetail?.Entity, VoyageActivity = FillVoyageActivity(), HeaderDates = _portCallHeaderDetail, IsViewMode = true };
                    // eventViewName chooses which port-event view is opened, so a blank value
                    // reaches the navigation service unchanged.
                    VMService.ModuleNavigationService.VoyageReporting.NavigateToPortEventView(NavigationContext, eventViewName, param);
                }
            }
        }

        private VoyageActivityReport FillVoyageActivity()
        {
            // Builds the activity context from chtId, voyId and posId. posId is used as the
            // ActivityId.
            return new VoyageActivityReport { ChtId = chtId, VoyId = voyId, ActivityId = posId };
        }

        private async Task FillParameter()
        {
            // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy indicator is
            // released even when a fetch throws something other than a cancellation.
            AddIsBusy();
            try
            {
                // The current token is released and a new one obtained before the fetches start,
                // so these requests run on a token separate from any earlier one. The same token
                // is then shared by all three.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();

                // The three fetches run at the same time, and each writes its own field. Each
                // fetch already swallows its own OperationCanceledException, so other exceptions
                // pass through WhenAll to the caller.
                await Task.WhenAll(
                    SetHeaderDetailsAsync(posId, token),
                    SetVesselHeaderDetailsAsync(vesId, token),
                    SetPortDetailsAsync(posId, token));


            }
            catch (OperationCanceledException)
            {
                // Let cancellation requests just fall through.
            }
            finally
            {
                // Runs on success, on cancellation and on failure, which keeps busy tracking
                // balanced.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// The posId parameter hides the property of the same name. The caller passes the
        /// property's value, so the behavior is the same, but edits must use the parameter.
        /// </summary>
        private async Task SetHeaderDetailsAsync(string posId, CancellationToken token)
        {
            // Skipped for sea passages and for a blank posId, which leaves _portCallHeaderDetail
            // at its previous value.
            if (!isSeaPassage && !string.IsNullOrWhiteSpace(posId))
            {
                try
                {
                    // Assigns the field and not the PortCallHeaderDetail property, so no change
                    // notification is raised for that property.
                    _portCallHeaderDetail = await VMService.DataService.VesselServiceCoreAPI.GetPortCallHeaderDetail(new GetPortCallHeaderDetailRequest { PosId = posId, PsfId = null }, token);
                }
                catch (OperationCanceledException) { }
            }
        }

        /// <summary>
        /// Always runs. The caller has already ensured that vesId is not blank.
        /// </summary>
        private async Task SetVesselHeaderDetailsAsync(string vesselId, CancellationToken token)
        {
            VesselPreview response = null;
            try
            {
                // Cancellation leaves response null, which skips the wrap below.
                response = await VMService.DataService.VesselServiceCoreAPI.GetVesselPreviewById(vesselId, token);
            }
            catch (OperationCanceledException) { }

            // Only a non-null response replaces the cached preview, so an empty result keeps the
            // earlier one.
            if (response != null)
            {
                _vesselHeaderDetail = new VesselPreviewViewModel(response, NavigationContext);
            }
        }

        /// <summary>
        /// Loads the selected port-call detail for this posId, and does so for port events only.
        /// </summary>
        private async Task SetPortDetailsAsync(string posId, CancellationToken token)
        {
            // Sea passages skip this fetch entirely, matching the sea-passage branch that never
            // reads _portDetails.
            if (!isSeaPassage)
            {
                PortActivityDetails response = null;
                try
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetSelectedPortCallDetail(posId, token);
                }
                catch (OperationCanceledException) { }

                // Writes the field directly, so the PortDetails property raises no notification. A
                // null response keeps the previous value.
                if (response != null)
                {
                    _portDetails = new PortActivityDetailsViewModel(response, NavigationContext);
                }
            }
        }

        private void NavigateVoyageReportWithAutoOpen()
        {
            var nav = VMService.ModuleNavigationService.VoyageReporting;
            // Builds the filter window around the activity. FilterStartDate is the start date at
            // midnight, one month earlier. FilterEndDate is the end date at midnight, one month
            // later, or the start date plus a month when there is no end date, or null when there
            // is no start date either.
            var param = new VoyageListParameter
            {
                PosId = posId,
                VesselId = vesId,
                PlaId = activityTypeId,
                FilterStartDate = !activityStartDate.HasValue ? null : activityStartDate.Value.Date.AddMonths(-1),
                FilterEndDate = activityEndDate.HasValue ? activityEndDate.Value.Date.AddMonths(1) : activityStartDate == null ? null : activityStartDate.Value.Date.AddMonths(1),
                VesselDetail = new VesselPreview
                {
                    Id = vesId,
                    Name = vesselName
                },
                IsAutoViewOpen = true
            };
            // NavigateStart receives only the parameter object and not NavigationContext.
            // IsAutoViewOpen set to true in that parameter asks the target to open the matching
            // activity view.
            nav.NavigateStart(param);
        }

        private void NavigateVessel()
        {
            // Does nothing for a blank vesId. Otherwise it opens the vessel's listing item by id
            // alone.
            if (!string.IsNullOrWhiteSpace(vesId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(vesId);
            }
        }

        private void NavigateToSeaPassageDialog(bool isSelectEngineStep)
        {
            // Read-only parameters coming from verification history. The engine-step flag is the
            // caller's argument, while StatusId and the fuel-consumption flag are copied from the
            // entity.
            var param = new VoyageListParameter
            {
                PosId = posId,
                SpaId = spaId,
                DvrId = dvrId,
                VesselId = vesId,
                IsViewMode = true,
                IsFromVerificationHistory = true,
                IsFuelConsumptionVerificationApplicable = isFuelConsumptionVerificationApplicable,
                StatusId = plkIdEventVerificationStatus,
                IsSelectEngineStep = isSelectEngineStep
            };

            // A non-blank enhancedNoonReportID selects viewName, otherwise fallbackViewName is
            // used. The same parameter object is passed either way, and only the view name
            // differs.
            if (!string.IsNullOrWhiteSpace(enhancedNoonReportID))
            {
                VMService.ModuleNavigationService.VoyageReporting.NavigateToDigitalVerificationReportDialogView(NavigationContext, viewName, param);
            }
            else
            {
                VMService.ModuleNavigationService.VoyageReporting.NavigateToDigitalVerificationReportDialogView(NavigationContext, fallbackViewName, param);
            }
        }

        private void ViewVerificationWithEngineStepDetail()
        {
            // Without fuel-consumption verification this method silently does nothing, so the
            // command bound to it has no effect for such rows.
            if (isFuelConsumptionVerificationApplicable)
            {
                // Unlike NavigateToSeaPassageDialog, this parameter carries PsfId and leaves out
                // the fuel-consumption flag, which is implicitly true on this path.
                var param = new VoyageListParameter
                {
                    VesselId = vesId,
                    PsfId = psfId,
                    DvrId = dvrId,
                    SpaId = spaId,
                    IsViewMode = true,
                    IsFromVerificationHistory = true,
                    StatusId = plkIdEventVerificationStatus,
                    IsSelectEngineStep = true,
                    PosId = posId,
                };

                // Port events open the port fuel-consumption dialog and sea passages open the EOSP
                // dialog. In both cases a blank viewName falls back to a fixed default view name.
                if (!isSeaPassage)
                {
                    VMService.ModuleNavigationService.VoyageReporting.NavigateToPortFuelConsumptionVerificationDialogView(NavigationContext, !string.IsNullOrWhiteSpace(viewName) ? viewName : "PortFuelConsumptionVerificationDialogView", param);
                }
                else
                {
                    VMService.ModuleNavigationService.VoyageReporting.NavigateToEospFuelConsumptionVerificationDialogView(NavigationContext, !string.IsNullOrWhiteSpace(viewName) ? viewName : "DigitalVerificationWithReportWizardView", param);
                }
            }
        }

        private void NavigateToEventReason()
        {
            // Passes the reason as Comment and hands over the entity object itself as
            // SharedObject, so the reason view works with the same instance this row wraps.
            var param = new VoyageListParameter
            {
                VesselId = vesId,
                Comment = reason,
                SharedObject = Entity
            };
            
            VMService.ModuleNavigationService.VoyageReporting.NavigateToEventReasonView(NavigationContext, param);
        }

        /// <summary>
        /// Same behaviour as the engine-step variant, except that it passes IsSelectEngineStep as false.
        /// </summary>
        public void ViewVerification()
        {
            // Identical gate and routing to ViewVerificationWithEngineStepDetail, including the
            // default view names used when viewName is blank.
            if (isFuelConsumptionVerificationApplicable)
            {
                var param = new VoyageListParameter
                {
                    VesselId = vesId,
                    PsfId = psfId,
                    DvrId = dvrId,
                    SpaId = spaId,
                    IsViewMode = true,
                    IsFromVerificationHistory = true,
                    StatusId = plkIdEventVerificationStatus,
                    IsSelectEngineStep = false,
                    PosId = posId,
                };

                if (!isSeaPassage)
                {
                    // Port route with IsSelectEngineStep false; a blank viewName falls back to the
                    // port default.
                    VMService.ModuleNavigationService.VoyageReporting.NavigateToPortFuelConsumptionVerificationDialogView(NavigationContext,!string.IsNullOrWhiteSpace(viewName) ? viewName : "PortFuelConsumptionVerificationDialogView", param);
                }
                else
                {
                    VMService.ModuleNavigationService.VoyageReporting.NavigateToEospFuelConsumptionVerificationDialogView(NavigationContext, !string.IsNullOrWhiteSpace(viewName) ? viewName : "DigitalVerificationWithReportWizardView", param);
                }
            }
        }
        #endregion Private Methods


        #region Public Methods

        /// <summary>
        /// Changes the selection without going through the IsSelected setter: no dirty mark and no
        /// callback, only the notification. A parent can use it to update rows without re-entering
        /// its own selection handler.
        /// </summary>
        public void SetIsSelected(bool select)
        {
            _isSelected = select;
            RaisePropertyChanged(() => IsSelected);
        }

        public override void Cleanup()
        {
            // Cleans up the child rows before dropping the reference. After a first call these
            // guards are false, so a repeated call skips the already released children.
            if (_eventsList != null)
            {
                _eventsList.Cleanup();
                _eventsList = null;
            }
            // Port details are a view model, so they get a Cleanup call before being dropped.
            if (_portDetails != null)
            {
                _portDetails.Cleanup();
                _portDetails = null;
            }
            // The header detail is a plain model, so it is only dereferenced.
            if (_portCallHeaderDetail != null)
            {
                _portCallHeaderDetail = null;
            }
            // The vessel preview view model is cleaned up and then dropped.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            // Dropping the callback prevents a later IsSelected change from calling back into a
            // parent that has already been torn down.
            _onSelectionChange = null;
            // Clearing the cached commands means any later read of a command property creates a
            // new instance.
            _openPortServicesCommand = null;
            _openToPortServicesCommand = null;
            _viewVoyageDetailsCommand = null;
            _navigateToEventDetailCommand = null;
            _navigateVesselCommand = null;
            _navigateVoyageReportingWithAutoOpenCommand = null;

            _viewVerificationCommand = null;
            _viewVerificationWithEngineStepDetailCommand = null;
            _viewCharterDetailsCommand = null;
            _navigateToEventReasonCommand = null;

            // The base teardown runs last, after every child and command owned by this row has
            // been released.
            base.Cleanup();
        }

        #endregion Public Methods        
        /// <summary>
        /// Hook pairs called by the property setters. The Changing hook gets the incoming value by
        /// ref before the comparison, and the Changed hook runs only after a real change has been
        /// stored and marked dirty. A hook without a body has no effect.
        /// </summary>
        partial void OnposIdChanging(ref string value);
        partial void OnposIdChanged();
        partial void OnvesIdChanging(ref string value);
        partial void OnvesIdChanged();
        partial void OnvesselNameChanging(ref string value);
        partial void OnvesselNameChanged();
        partial void OntechnicalOfficeChanging(ref string value);
        partial void OntechnicalOfficeChanged();
        partial void OnspaIdChanging(ref string value);
        partial void OnspaIdChanged();
        partial void OnplaIdChanging(ref string value);
        partial void OnplaIdChanged();
        partial void OnfromDateChanging(ref DateTime? value);
        partial void OnfromDateChanged();
        partial void OntotalDistanceChanging(ref decimal? value);
        partial void OntotalDistanceChanged();
        partial void OnpsfIdChanging(ref string value);
        partial void OnpsfIdChanged();
        partial void OndvrIdChanging(ref string value);
        partial void OndvrIdChanged();
        partial void OnppfIdChanging(ref string value);
        partial void OnppfIdChanged();
        partial void OntoDateChanging(ref DateTime? value);
        partial void OntoDateChanged();
        partial void OneventNameChanging(ref string value);
        partial void OneventNameChanged();
        partial void OnisFuelConsumptionVerificationApplicableChanging(ref bool value);
        partial void OnisFuelConsumptionVerificationApplicableChanged();
        partial void OnisDigitalVerificationApplicableChanging(ref bool value);
        partial void OnisDigitalVerificationApplicableChanged();
        partial void OnisSeaPassageChanging(ref bool value);
        partial void OnisSeaPassageChanged();
        partial void OnactivityNameChanging(ref string value);
        partial void OnactivityNameChanged();
        partial void OnfromPortIdChanging(ref string value);
        partial void OnfromPortIdChanged();
        partial void OnfromPortNameChanging(ref string value);
        partial void OnfromPortNameChanged();
        partial void OnfromPortCountryCodeChanging(ref string value);
        partial void OnfromPortCountryCodeChanged();
        partial void OnportAlertAddedChanging(ref bool value);
        partial void OnportAlertAddedChanged();
        partial void OnportServiceMappedChanging(ref bool value);
        partial void OnportServiceMappedChanged();
        partial void OnportAgentMappedChanging(ref bool value);
        partial void OnportAgentMappedChanged();
        partial void OncompanyPortMappedChanging(ref bool value);
        partial void OncompanyPortMappedChanged();
        partial void OntoPortIdChanging(ref string value);
        partial void OntoPortIdChanged();
        partial void OntoPortNameChanging(ref string value);
        partial void OntoPortNameChanged();
        partial void OntoPortCountryCodeChanging(ref string value);
        partial void OntoPortCountryCodeChanged();
        partial void OntoPortAlertAddedChanging(ref bool value);
        partial void OntoPortAlertAddedChanged();
        partial void OntoPortServiceMappedChanging(ref bool value);
        partial void OntoPortServiceMappedChanged();
        partial void OnactivityStartDateChanging(ref DateTime? value);
        partial void OnactivityStartDateChanged();
        partial void OnactivityEndDateChanging(ref DateTime? value);
        partial void OnactivityEndDateChanged();
        partial void OnvoyIdChanging(ref string value);
        partial void OnvoyIdChanged();
        partial void OnvoyNumberChanging(ref string value);
        partial void OnvoyNumberChanged();
        partial void OnchtIdChanging(ref string value);
        partial void OnchtIdChanged();
        partial void OnviewNameChanging(ref string value);
        partial void OnviewNameChanged();
        partial void OnfallbackViewNameChanging(ref string value);
        partial void OnfallbackViewNameChanged();
        partial void OnenhancedNoonReportIDChanging(ref string value);
        partial void OnenhancedNoonReportIDChanged();
        partial void OntotalFuelConsumptionChanging(ref decimal? value);
        partial void OntotalFuelConsumptionChanged();
        partial void OneventViewNameChanging(ref string value);
        partial void OneventViewNameChanged();
        partial void OnplkIdEventVerificationStatusChanging(ref string value);
        partial void OnplkIdEventVerificationStatusChanged();
        partial void OnreopenCountChanging(ref int value);
        partial void OnreopenCountChanged();
        partial void OnvesselAdditionalInfoReceivedChanging(ref bool value);
        partial void OnvesselAdditionalInfoReceivedChanged();
        partial void OnverifiedOnChanging(ref DateTime? value);
        partial void OnverifiedOnChanged();
        partial void OncrwForeNameChanging(ref string value);
        partial void OncrwForeNameChanged();
        partial void OncrwLastNameChanging(ref string value);
        partial void OncrwLastNameChanged();
        partial void OnrnkDescriptionChanging(ref string value);
        partial void OnrnkDescriptionChanged();
        partial void OnrnkShortCodeChanging(ref string value);
        partial void OnrnkShortCodeChanged();
        partial void OnapprovedOnChanging(ref DateTime? value);
        partial void OnapprovedOnChanged();
        partial void OnusrNameApprovedByChanging(ref string value);
        partial void OnusrNameApprovedByChanged();
        partial void OnroleNameApprovedByChanging(ref string value);
        partial void OnroleNameApprovedByChanged();
        partial void OncharterChanging(ref string value);
        partial void OncharterChanged();
        partial void OnchtVesselChanging(ref string value);
        partial void OnchtVesselChanged();
        partial void OnchtTypeChanging(ref string value);
        partial void OnchtTypeChanged();
        partial void OnchtNumChanging(ref string value);
        partial void OnchtNumChanged();
        partial void OnchtVoyageChanging(ref string value);
        partial void OnchtVoyageChanged();
        partial void OnactivityFromStatusChanging(ref string value);
        partial void OnactivityFromStatusChanged();
        partial void OnactivityToStatusChanging(ref string value);
        partial void OnactivityToStatusChanged();
        partial void OnactivityTypeIdChanging(ref string value);
        partial void OnactivityTypeIdChanged();
        partial void OnsubmittedOnChanging(ref DateTime? value);
        partial void OnsubmittedOnChanged();
        partial void OnusrNameSubmittedByChanging(ref string value);
        partial void OnusrNameSubmittedByChanged();
        partial void OnroleNameSubmittedByChanging(ref string value);
        partial void OnroleNameSubmittedByChanged();
        partial void OnreasonChanging(ref string value);
        partial void OnreasonChanged();
        partial void OnfromPortUNCTADChanging(ref string value);
        partial void OnfromPortUNCTADChanged();
        partial void OntoPortUNCTADChanging(ref string value);
        partial void OntoPortUNCTADChanged();
        partial void OndvbIdChanging(ref string value);
        partial void OndvbIdChanged();
        partial void OnbatchFromDateChanging(ref DateTime? value);
        partial void OnbatchFromDateChanged();
        partial void OnbatchToDateChanging(ref DateTime? value);
        partial void OnbatchToDateChanged();
        partial void OnbatchFromPortIdChanging(ref string value);
        partial void OnbatchFromPortIdChanged();
        partial void OnbatchFromPortNameChanging(ref string value);
        partial void OnbatchFromPortNameChanged();
        partial void OnbatchFromPortCountryCodeChanging(ref string value);
        partial void OnbatchFromPortCountryCodeChanged();
        partial void OnbatchFromPortUNCTADChanging(ref string value);
        partial void OnbatchFromPortUNCTADChanged();
        partial void OnbatchFromPortAlertAddedChanging(ref bool value);
        partial void OnbatchFromPortAlertAddedChanged();
        partial void OnbatchToPortIdChanging(ref string value);
        partial void OnbatchToPortIdChanged();
        partial void OnbatchToPortNameChanging(ref string value);
        partial void OnbatchToPortNameChanged();
        partial void OnbatchToPortCountryCodeChanging(ref string value);
        partial void OnbatchToPortCountryCodeChanged();
        partial void OnbatchToPortUNCTADChanging(ref string value);
        partial void OnbatchToPortUNCTADChanged();
        partial void OnbatchToPortAlertAddedChanging(ref bool value);
        partial void OnbatchToPortAlertAddedChanged();

        public PortActivityDetailsViewModel PortDetails
        {
            // Exposes the port details that the event-detail fetch caches in the backing field.
            get { return _portDetails; }
            set
            {
                // This setter assigns and notifies without an equality check and without marking
                // the row dirty, because the value is fetched data and not an entity field.
                _portDetails = value;
                RaisePropertyChanged(() => PortDetails);
            }
        }

        public PortCallHeaderDetail PortCallHeaderDetail
        {
            // Exposes the header detail that SetHeaderDetailsAsync caches.
            get { return _portCallHeaderDetail; }
            set
            {
                // Like PortDetails, this setter always notifies and never marks the row dirty.
                _portCallHeaderDetail = value;
                RaisePropertyChanged(() => PortCallHeaderDetail);
            }
        }

        private async void NavigateToEventDetail()
        {
            // async void adapter for the command. An exception that escapes the awaited task is
            // raised on the calling synchronization context instead of being returned to the
            // command.
            await NavigateToEventDetailAsync();
        }
    }
}
