/*
 * Wraps an ODS gas supply log record for editing. Each property forwards to the wrapped entity,
 * and a real change through a setter calls AddConditionalIsDirty and raises a change notification.
 * Both constructors pass the entity to the base and then call OnInitialised, which registers the
 * FromDate and PrtId rules and builds the port lookup. The lookup's selection callback writes
 * PrtId and PortName back through their setters. A FromDate change also fires StartOnlyDateChange
 * for whoever set it. Validate adds a supply-list check to the registered rules, and ExecuteSave
 * sends the entity to the vessel environmental management service.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ODSGasSupplyLogDetailViewModel : BaseEntityWrapper<ODSGasSupplyLogDetail>
    {
        /// <summary>
        /// The cut-off used by the FromDate rule. Null means FromDate has no lower bound. The rule
        /// reads this property each time it is evaluated, so the current value counts and not the
        /// value at construction.
        /// </summary>
        private DateTime? _maxValidDate;
        /// <summary>
        /// Set once in OnInitialised. Later changes to PrtId or PortName made through their setters
        /// do not update the lookup's selection.
        /// </summary>
        private PortLookupControlViewModel _portLookupControl;
        /// <summary>
        /// Kept on the view model, not on the entity, so it is not part of what ExecuteSave sends.
        /// </summary>
        private bool _isInternalTransfer;

        /// <summary>
        /// Invoked only when FromDate really changes.
        /// </summary>
        public Action StartOnlyDateChange;

        /// <summary>
        /// Every entity-backed setter follows one pattern. With no Entity it returns without
        /// notifying. With an equal value it skips the dirty mark but still raises PropertyChanged.
        /// </summary>
        public string DischargeId
        {
            get => Entity?.DischargeId;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.DischargeId, value))
                {
                    Entity.DischargeId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DischargeId);
            }
        }

        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.VesselId, value))
                {
                    Entity.VesselId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselId);
            }
        }

        public DischargeMethod DischargeMethod
        {
            // Without an Entity, the view sees InBulk.
            get => Entity != null ? Entity.DischargeMethod : DischargeMethod.InBulk;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.DischargeMethod, value))
                {
                    Entity.DischargeMethod = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DischargeMethod);
            }
        }

        public DateTime? FromDate
        {
            get => Entity?.FromDate;
            set
            {
                if (Entity == null)
                    return;
                // Equals compares DateTime? values. Setting the same date and time again neither
                // marks the record dirty nor fires StartOnlyDateChange, while a value one tick
                // different does both.
                if (!Equals(Entity.FromDate, value))
                {
                    Entity.FromDate = value;
                    AddConditionalIsDirty();
                    // Raised after the entity holds the new date.
                    OnFromDateChanged();
                }
                RaisePropertyChanged(() => FromDate);
            }
        }

        /// <summary>
        /// The port key. It is required by validation, filled by the port lookup callback, and used
        /// by OnInitialised to pre-select the lookup.
        /// </summary>
        public string PrtId
        {
            get => Entity?.PrtId;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.PrtId, value))
                {
                    Entity.PrtId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PrtId);
            }
        }

        public string PortName
        {
            get => Entity?.PortName;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.PortName, value))
                {
                    Entity.PortName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PortName);
            }
        }

        public string BerthName
        {
            get => Entity?.BerthName;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.BerthName, value))
                {
                    Entity.BerthName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => BerthName);
            }
        }
        public string EntId
        {
            get => Entity?.EntId;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.EntId, value))
                {
                    Entity.EntId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => EntId);
            }
        }

        /// <summary>
        /// Reads 0 when there is no Entity, so the view never sees an unset code.
        /// </summary>
        public int EntCode
        {
            get => Entity != null ? Entity.EntCode : 0;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.EntCode, value))
                {
                    Entity.EntCode = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => EntCode);
            }
        }

        public string Remarks
        {
            get => Entity?.Remarks;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.Remarks, value))
                {
                    Entity.Remarks = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Remarks);
            }
        }
        public string ComponentId
        {
            get => Entity?.ComponentId;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.ComponentId, value))
                {
                    Entity.ComponentId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ComponentId);
            }
        }

        /// <summary>
        /// Whether the gas is moved between the ship's own cylinders rather than supplied to it.
        /// </summary>
        public bool IsInternalTransfer
        {
            get => _isInternalTransfer;
            set => Set(() => IsInternalTransfer, ref _isInternalTransfer, value);
        }

        /// <summary>
        /// Validation rules are registered first. The lookup starts empty when PrtId is blank,
        /// otherwise it is pre-selected from PrtId and PortName.
        /// </summary>
        private void OnInitialised()
        {
            AddValidations();
            PortLookupWrapper port = null;

            if (!string.IsNullOrWhiteSpace(PrtId))
            {
                port = new PortLookupWrapper(new PortDetail()
                {
                    PortIdentifier = PrtId,
                    PortName = PortName
                });
            }

            // The callback is passed in here, so every selection made in the lookup goes through
            // PortLookupControlOnSelectedItemChanged.
            PortLookupControl = new PortLookupControlViewModel(NavigationContext, port, null,
                           PortLookupControlOnSelectedItemChanged);
        }

        /// <summary>
        /// StartOnlyDateChange is a public field, so any caller can replace or clear it. With no
        /// handler set, a date change raises only the usual notifications.
        /// </summary>
        private void OnFromDateChanged()
        {
            if (StartOnlyDateChange != null)
            {
                StartOnlyDateChange();
            }
        }


        #region eventhandlers
        /// <summary>
        /// A port with a blank identifier keeps the old values. Only a null port or a port with no
        /// entity clears PrtId and PortName.
        /// </summary>
        private void PortLookupControlOnSelectedItemChanged(PortLookupWrapper port)
        {
            // Values go through the PrtId and PortName setters rather than straight to the entity,
            // so each one is marked dirty and notifies the view.
            if (port != null && port.Entity != null)
            {
                if (!string.IsNullOrWhiteSpace(port.Entity.PortIdentifier))
                {
                    PrtId = port.Entity.PortIdentifier;
                    PortName = port.Entity.PortName;
                }
            }
            else
            {
                PrtId = null;
                PortName = null;
            }
        }
        #endregion

        #region service methods

        /// <summary>
        /// The true flag is passed on every save from this view model. What it means is decided by
        /// the service.
        /// </summary>
        protected override Task<UpdateResponse<ODSGasSupplyLogDetail>> ExecuteSave(ODSGasSupplyLogDetail entity, CancellationToken token)
        {
            return VMService.DataService.VesselEnvManService.SaveODSGasSupplyLogDetail(entity, true, token);
        }

        #endregion

        #region overrides
        public override bool Validate()
        {
            // Property rules run first. A missing or empty supply list also raises a UI alert and
            // fails the check.
            var isValid = base.Validate();

            // The supply list is read straight from the entity and is not wrapped here. An empty
            // list fails the same way as a null one.
            if ((Entity.SupplyToShipDetail == null) || (!Entity.SupplyToShipDetail.Any()))
            {
                // The alert is shown whether or not the property rules already failed, so the user
                // may see it along with field errors.
                VMService.DialogService.AlertOnUI(MessageType.Alert, "At lease one supply detail is required.");
                // This forces a failure even when every property rule passed.
                isValid = false;
            }

            return isValid;
        }

        #endregion

        #region validation
        private void AddValidations()
        {
            // Example: with no MaxValidDate, a FromDate of today at 09:00 when the time now is
            // 08:30 returns the time message. A FromDate of yesterday at 23:00 passes whatever the
            // time now.
            AddPropertyValidation(() => FromDate, () =>
            {
                // Same rule as the landing log. FromDate is required and must be strictly after
                // any cut-off. A date of today must not have a time of day later than now.
                return FromDate == null ? string.Format("{0} cannot be blank", "From date") :
                       (!MaxValidDate.HasValue || (MaxValidDate.Value < FromDate.Value)) ? ((FromDate.Value.Date == DateTime.Today.Date) && (FromDate.Value.TimeOfDay > DateTime.Now.TimeOfDay) ? string.Format("Time cannot be greater than {0}", "current date & time " + DateTime.Now.ToLongDateString()) : string.Empty) :
                       string.Format("Date & Time cannot be less than equal to {0} date {1}", "Cut Off", MaxValidDate.Value.ToLongDateString());
            });

            // A whitespace-only PrtId counts as blank.
            AddPropertyValidation(() => PrtId, () => string.IsNullOrWhiteSpace(PrtId) ? string.Format("{0} cannot be blank", "Port") : string.Empty);
        }
        #endregion

        public PortLookupControlViewModel PortLookupControl
        {
            get { return _portLookupControl; }
            set
            {
                _portLookupControl = value;
                RaisePropertyChanged(() => PortLookupControl);
            }
        }

        /// <summary>
        /// The electronic lock (cut-off) date set by the owner; a start before it is invalid.
        /// </summary>
        public DateTime? MaxValidDate
        {
            get { return _maxValidDate; }
            set
            {
                _maxValidDate = value;
                RaisePropertyChanged(() => MaxValidDate);
            }
        }

        /// <summary>
        /// Starts a new record from an empty entity. Unlike the landing log view model,
        /// isStartMarkingDirty has no default here, so each caller must choose it.
        /// </summary>
        public ODSGasSupplyLogDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new ODSGasSupplyLogDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity and passes isNew through. The setup in OnInitialised is the
        /// same as for a new record.
        /// </summary>
        public ODSGasSupplyLogDetailViewModel(ODSGasSupplyLogDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            OnInitialised();
        }
    }
}
