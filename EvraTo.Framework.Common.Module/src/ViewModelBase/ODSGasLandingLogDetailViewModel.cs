/*
 * Wraps an ODSGasLandingLogDetail entity for editing. Each entity-backed property writes through
 * to the entity, marks the wrapper dirty when the value actually changes, and raises a change
 * notification. Both constructors run OnInitialised, which registers validation rules, builds the
 * port lookup from the current PortId and PortName, and wraps the entity's landed items in child
 * view models. Choosing a port in the lookup writes back into PortId and PortName. Validate
 * combines this object's rules with the children's, saving goes through the vessel environmental
 * management data service, and Cleanup releases the lookup and child collection before the base
 * cleanup.
 */
using System;
using System.Collections.Generic;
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
    public partial class ODSGasLandingLogDetailViewModel : BaseEntityWrapper<ODSGasLandingLogDetail>
    {
        private DateTime? _maxValidDate;
        private PortLookupControlViewModel _portLookupControl;
        /// <summary>
        /// Invoked by OnFromDateChanged, which runs only when FromDate is set to a value different
        /// from the stored one, not on every assignment.
        /// </summary>
        public Action StartOnlyDateChange;
        private SpecialisedObservableCollection<LandedInventoryItemForODSResponseViewModel> _landedItemDetailModel;

        /// <summary>
        /// Every entity-backed property follows this pattern: writes are ignored while Entity is
        /// null, dirty marking happens only when the value differs, but PropertyChanged is raised
        /// even when an equal value is assigned.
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
            // With no entity, the getter reports InBulk rather than the enum's default.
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
                if (!Equals(Entity.FromDate, value))
                {
                    Entity.FromDate = value;
                    AddConditionalIsDirty();
                    // Runs after the entity is updated and marked dirty, so a StartOnlyDateChange
                    // handler reads the new FromDate.
                    OnFromDateChanged();
                }
                RaisePropertyChanged(() => FromDate);
            }
        }

        public string PortId
        {
            get => Entity?.PortId;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.PortId, value))
                {
                    Entity.PortId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PortId);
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

        public string Berth
        {
            get => Entity?.Berth;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.Berth, value))
                {
                    Entity.Berth = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Berth);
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

        public string LfdId
        {
            get => Entity?.LfdId;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.LfdId, value))
                {
                    Entity.LfdId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => LfdId);
            }
        }

        public string CountryName
        {
            get => Entity?.CountryName;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.CountryName, value))
                {
                    Entity.CountryName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CountryName);
            }
        }

        public bool CreateEventUsingLandingForm
        {
            // Reads as false when there is no entity.
            get => Entity != null ? Entity.CreateEventUsingLandingForm : false;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.CreateEventUsingLandingForm, value))
                {
                    Entity.CreateEventUsingLandingForm = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CreateEventUsingLandingForm);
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

        public int EntCode
        {
            // Reads as 0 when there is no entity.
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

        /// <summary>
        /// Called from both constructors after the base constructor has set Entity.
        /// InitialisePortLookup reads PortId and PortName from that entity. The collection must
        /// exist before AddItemsTo_LandedItemDetailModel is called, because that method does
        /// nothing when the collection is null.
        /// </summary>
        private void OnInitialised()
        {
            AddValidations();

            InitialisePortLookup();

            LandedItemDetailModel = new SpecialisedObservableCollection<LandedInventoryItemForODSResponseViewModel>(NavigationContext);

            if (Entity?.LandedItemDetail != null)
            {
                // CreateEventUsingLandingForm decides whether each child shows its location
                // condition.
                AddItemsTo_LandedItemDetailModel(Entity.LandedItemDetail, CreateEventUsingLandingForm);
            }
        }

        private void OnFromDateChanged()
        {
            if (StartOnlyDateChange != null)
            {
                StartOnlyDateChange();
            }
        }


        #region methods
        /// <summary>
        /// A port wrapper is built only when PortId is non-blank; otherwise the lookup starts with
        /// no selection. Selection changes come back through
        /// PortLookupControlOnSelectedItemChanged.
        /// </summary>
        public void InitialisePortLookup()
        {
            PortLookupWrapper port = null;

            if (!string.IsNullOrWhiteSpace(PortId))
            {
                port = new PortLookupWrapper(new PortDetail()
                {
                    PortIdentifier = PortId,
                    PortName = PortName
                });
            }

            PortLookupControl = new PortLookupControlViewModel(NavigationContext, port, null,
                           PortLookupControlOnSelectedItemChanged);
        }

        /// <summary>
        /// Appends one child view model per item, each sharing this NavigationContext and this
        /// object's IsMarkDirty state. items must not be null, because LINQ Select throws
        /// ArgumentNullException on a null source.
        /// </summary>
        public void AddItemsTo_LandedItemDetailModel(List<LandedInventoryItemForODSResponse> items, bool isSearchAndLink)
        {
            if (LandedItemDetailModel != null)
            {
                LandedItemDetailModel.AddRange(items.Select(x => new LandedInventoryItemForODSResponseViewModel(x, NavigationContext, IsMarkDirty) { IsLocationConditionVisible = isSearchAndLink })
                    );
            }
        }

        /// <summary>
        /// Starts dirty tracking on this object and then on each landed item child. ToList takes a
        /// snapshot before iterating.
        /// </summary>
        public void StartMarkingDirtyAll()
        {
            this.SetStartMarkDirty();
            if ((LandedItemDetailModel != null) && LandedItemDetailModel.Any())
            {
                LandedItemDetailModel.ToList().ForEach(x => x.SetStartMarkDirty());
            }
        }
        #endregion


        #region eventhandlers
        /// <summary>
        /// A null port, or a port with a null Entity, clears both PortId and PortName. A port whose
        /// identifier is blank leaves both unchanged. Going through the property setters marks the
        /// wrapper dirty and raises notifications.
        /// </summary>
        private void PortLookupControlOnSelectedItemChanged(PortLookupWrapper port)
        {
            if (port != null && port.Entity != null)
            {

                if (!string.IsNullOrWhiteSpace(port.Entity.PortIdentifier))
                {
                    PortId = port.Entity.PortIdentifier;
                    PortName = port.Entity.PortName;
                }
            }
            else
            {
                PortId = null;
                PortName = null;
            }
        }
        #endregion

        #region validation
        private void AddValidations()
        {
            // Three outcomes. A null FromDate gives the blank message. If MaxValidDate is unset or
            // earlier than FromDate, only a time later than now on today's date fails. Example:
            // now is 14:00, so today at 15:00 fails and today at 13:00 passes. Otherwise FromDate
            // is at or before the cut-off and fails. Example: a cut-off of 10 Jan 12:00 rejects a
            // FromDate of exactly 10 Jan 12:00.
            AddPropertyValidation(() => FromDate, () =>
            {
                return FromDate == null ? string.Format("{0} cannot be blank", "From date") :
                       (!MaxValidDate.HasValue || (MaxValidDate.Value < FromDate.Value)) ? ((FromDate.Value.Date == DateTime.Today.Date) && (FromDate.Value.TimeOfDay > DateTime.Now.TimeOfDay) ? string.Format("Time cannot be greater than {0}", "current date & time " + DateTime.Now.ToLongDateString()) : string.Empty) :
                       string.Format("Date & Time cannot be less than equal to {0} date {1}", "Cut Off", MaxValidDate.Value.ToLongDateString());
            });

            // Port is required; whitespace counts as blank.
            AddPropertyValidation(() => PortId, () => string.IsNullOrWhiteSpace(PortId) ? string.Format("{0} cannot be blank", "Port") : string.Empty);

        }
        #endregion

        #region service methods

        protected override Task<UpdateResponse<ODSGasLandingLogDetail>> ExecuteSave(ODSGasLandingLogDetail entity, CancellationToken token)
        {
            // The entity is passed on unchanged, together with the literal true and the caller's
            // cancellation token.
            return VMService.DataService.VesselEnvManService.SaveODSGasLandingLogDetail(entity, true, token);
        }

        #endregion

        #region overrides
        public override bool Validate()
        {
            // The non-short-circuiting & below makes the children validate even when the base
            // validation fails. Within All, checking stops at the first child that returns false,
            // so any later children are not validated in that pass.
            var isValid = base.Validate();
            if ((LandedItemDetailModel != null) && LandedItemDetailModel.Any())
                isValid = LandedItemDetailModel.All(x => x.Validate()) & isValid;

            return isValid;
        }

        /// <summary>
        /// Children are cleaned up before the base. Each field is nulled after its cleanup, so a
        /// second Cleanup call skips them.
        /// </summary>
        public override void Cleanup()
        {
            if (PortLookupControl != null)
            {
                PortLookupControl.Cleanup();
                PortLookupControl = null;
            }
            if (LandedItemDetailModel != null)
            {
                LandedItemDetailModel.Cleanup();
                LandedItemDetailModel = null;
            }

            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, including a null assignment
        /// during Cleanup.
        /// </summary>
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
        /// Created in OnInitialised and nulled in Cleanup. Validate and StartMarkingDirtyAll check
        /// it for null before use.
        /// </summary>
        public SpecialisedObservableCollection<LandedInventoryItemForODSResponseViewModel> LandedItemDetailModel
        {
            get { return _landedItemDetailModel; }
            set
            {
                _landedItemDetailModel = value;
                RaisePropertyChanged(() => LandedItemDetailModel);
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
        /// Builds a new empty entity, so PortId is blank and LandedItemDetail is whatever the
        /// entity's constructor provides. isStartMarkingDirty is forwarded to the base.
        /// </summary>
        public ODSGasLandingLogDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty = true)
            : base(new ODSGasLandingLogDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity; isNew is forwarded to the base, and OnInitialised then loads
        /// the port and landed items from that entity.
        /// </summary>
        public ODSGasLandingLogDetailViewModel(ODSGasLandingLogDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            OnInitialised();
        }
    }
}
