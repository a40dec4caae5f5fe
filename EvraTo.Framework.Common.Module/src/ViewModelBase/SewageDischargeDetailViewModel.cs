/*
 * Wraps a sewage discharge record together with a nested waste discharge view model and saves it
 * through the vessel service. Every constructor ends in OnInitialised, which seeds the working
 * DischargeQuantity from the stored DischargeVolume, registers the quantity rules and creates or
 * wraps the nested waste discharge. DischargeQuantity lives only in this view model; together with
 * InitialVolume it drives RemainingQuantity and a cross-check that discharge never exceeds the
 * initial amount. The owner is told through OnSewageDischargeMethodChanged when the discharge
 * method or sewage type changes, and it can decide through ValidateDischargeQuantity whether the
 * quantities are checked.
 */
#region

using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SewageDischargeDetailViewModel : BaseEntityWrapper<Contracts.Custom.EnvironmentalManagement.SewageDischargeDetail>
    {
        private bool _isInitialise;


        #region Methods

        #region Form Event

        #region Methods

        

        protected override Task<UpdateResponse<SewageDischargeDetail>> ExecuteSave(SewageDischargeDetail entity, CancellationToken token)
        {
            // The save goes straight to the vessel service API and hands back its update response;
            // the nested waste discharge travels inside the entity.
            return VMService.DataService.VesselServiceCoreAPI.SaveSewageDischargeDetail(entity,true,token);
            
        }

        /// <summary>
        /// Called when [initialised].
        /// </summary>
        private void OnInitialised()
        {
            // Only a positive stored volume is copied, so a zero volume leaves the working
            // quantity blank and open to the blank check.
            if (DischargeVolume > decimal.Zero)
            {
                DischargeQuantity = DischargeVolume;
            }
            AddValidations();
            // Validations are added before the nested wrapper exists, and the initialised flag is
            // set last.
            InitialisedWasteDischarge();
            _isInitialise = true;
        }

        /// <summary>
        /// Called when [checked changed].
        /// </summary>
        private void OnOverBoardMethodChanged()
        {
            // Both halves of the overboard/holding-tank pair depend on the one stored flag.
            RaisePropertyChanged(() => IsOverBoardMethod);
            RaisePropertyChanged(() => IsHoldingTankMethod);

            // The owner is notified only when it has attached a callback.
            if (OnSewageDischargeMethodChanged != null)
            {
                OnSewageDischargeMethodChanged();
            }
        }

        /// <summary>
        /// Called when [initial volume changed].
        /// </summary>
        private void OnInitialVolumeChanged()
        {
            // Both depend on the initial volume: RemainingQuantity is derived from it and
            // DischargeQuantity is checked against it.
            RaisePropertyChanged(() => RemainingQuantity);
            RaisePropertyChanged(() => DischargeQuantity);
        }

        /// <summary>
        /// Called when [sewage type changed].
        /// </summary>
        private void OnSewageTypeChanged()
        {
            if (OnSewageDischargeMethodChanged != null)
            {
                OnSewageDischargeMethodChanged();
            }
        }
        /// <summary>
        /// The on discharge quantity
        /// </summary>
        private void OnDischargeQuantity()
        {
            // InitialVolume is announced because its rule compares it with the discharge quantity.
            RaisePropertyChanged(()=> RemainingQuantity);
            RaisePropertyChanged(()=> InitialVolume);
        }

        /// <summary>
        /// Adds the validations.
        /// </summary>
        private void AddValidations()
        {
            AddPropertyValidation(() => InitialVolume, () =>
            {
                // Neither quantity is checked unless the owner or the flag asks for it; then the
                // first failing check wins.
                if (IsDischargeQuantityNeedToValidate)
                {
                    if (!InitialVolume.HasValue)
                    {
                        return "Required quantity cannot be blank.";
                    }
                    if (InitialVolume <= 0)
                    {
                        return "Quantity required should be greater than zero.";
                    }
                    if (InitialVolume > new decimal(999999000, 0, 0, false, 3))
                    {
                        return string.Format("Quantity required cannot be greater than {0}", "999999.000");
                    }
                    // A null discharge quantity makes this lifted comparison false, so a blank
                    // discharge never fails the initial-volume rule; for example an initial volume
                    // of 5 with a discharge of 8 fails here.
                    if(InitialVolume < DischargeQuantity)
                    {
                        return "Initial quantity cannot be less than discharge quantity.";
                    }
                }
                return null;
            });
            AddPropertyValidation(() => DischargeQuantity, () =>
            {
                if (IsDischargeQuantityNeedToValidate)
                {
                    if (!DischargeQuantity.HasValue)
                    {
                        return "Required quantity cannot be blank.";
                    }
                    if (DischargeQuantity <= 0)
                    {
                        return "Quantity required should be greater than zero.";
                    }
                    if (DischargeQuantity > new decimal(999999000, 0, 0, false, 3))
                    {
                        return string.Format("Quantity required cannot be greater than {0}", "999999.000");
                    }
                    // Mirror of the initial-volume rule, so 8 against 5 puts errors on both fields
                    // at once.
                    if(DischargeQuantity > InitialVolume)
                    {
                        return "Discharge quantity cannot be more than initial quantity.";
                    }
                }
                return null;
            });
        }

        public override bool Validate()
        {
            // The nested wrapper is validated first and on its own, so its errors show even when
            // this record also fails; a missing nested wrapper makes the whole record invalid.
            bool isValid = ((WasteDischarge != null) && WasteDischarge.Validate());
            return base.Validate() && isValid;
        }

        private void InitialisedWasteDischarge()
        {
            // An existing detail is wrapped; otherwise a new one is created.
            WasteDischarge = WasteDischargeDetail != null
                                 ? new WasteDischargeDetailViewModel(WasteDischargeDetail, NavigationContext, IsMarkDirty, true)
                                 : new WasteDischargeDetailViewModel(NavigationContext, IsMarkDirty, true);
            if (WasteDischargeDetail == null)
            {
                // A newly created detail is attached to this entity so it is saved along with it.
                WasteDischargeDetail = WasteDischarge.Entity;
            }
        }

        /// <summary>
        /// Called when view model [cleanup].
        /// </summary>
        public override void Cleanup()
        {
            // The nested wrapper is cleaned up and released before the base class cleans up.
            if (WasteDischarge != null)
            {
                WasteDischarge.Cleanup();
                WasteDischarge = null;
            }
            base.Cleanup();
        }
        #endregion

        #endregion

        #endregion

        WasteDischargeDetailViewModel _wasteDischarge;

        /// <summary>
        /// Optional callback from the owner, run after the discharge method or sewage type changes.
        /// </summary>
        public Action OnSewageDischargeMethodChanged;

        /// <summary>
        /// Working quantity held here rather than on the entity.
        /// </summary>
        decimal? _dischargeQuantity;
        /// <summary>
        /// Used only when no ValidateDischargeQuantity callback is attached.
        /// </summary>
        bool _isDischargeQuantityNeedToValidate;

        #region Entity Properties

       
       
        /// <summary>
        /// Gets the remaining quantity.
        /// </summary>
        /// <value>
        /// The remaining quantity.
        /// </value>
        public decimal? RemainingQuantity
        {
            get
            {
                // Example: initial 10 and discharge 4 give 6; initial 3 and discharge 4 give null,
                // as does either value being null.
                return (InitialVolume >= DischargeQuantity) ? InitialVolume - DischargeQuantity : default(decimal?);
            }
        }

      

        public bool? OverBoardMethod
        {
            #region Getter & Setter

            get { return Entity != null ? Entity.OverBoardMethod : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OverBoardMethod, value))
                    {
                        Entity.OverBoardMethod = value;
                        AddConditionalIsDirty();
                        OnOverBoardMethodChanged();
                    }

                    RaisePropertyChanged(() => OverBoardMethod);
                }
            }

            #endregion
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is over board method.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is over board method; otherwise, <c>false</c>.
        /// </value>
        public bool IsOverBoardMethod
        {
            get
            {
                // An unset method reads as neither overboard nor holding tank.
                return (OverBoardMethod.HasValue) ? OverBoardMethod.Value : false;
            }
            set
            {
                // Only ticking acts; unticking is ignored, so the method changes only when the
                // other radio choice is ticked.
                if (value)
                {
                    OverBoardMethod = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is holding tank method.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is holding tank method; otherwise, <c>false</c>.
        /// </value>
        public bool IsHoldingTankMethod
        {
            get
            {
                // Holding tank is the false value of OverBoardMethod; null still reads false.
                return (OverBoardMethod.HasValue) ? !OverBoardMethod.Value : false;
            }
            set
            {
                if (value)
                {
                    // Ticking this stores false, which then reads as not overboard.
                    OverBoardMethod = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets the total volume.
        /// </summary>
        /// <value>
        /// The total volume.
        /// </value>
        public decimal DischargeVolume
        {
            #region Getter & Setter

            get { return (Entity != null) ? Entity.DischargeVolume : decimal.Zero; }
            set
            {
                if (Entity != null)
                {
                    // No change hook here: a later change to the stored volume does not update
                    // DischargeQuantity, which is seeded only once in OnInitialised.
                    if (!object.Equals(Entity.DischargeVolume, value))
                    {
                        Entity.DischargeVolume = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DischargeVolume);
                }
            }

            #endregion
        }

        public decimal? InitialVolume
        {
            #region Getter & Setter

            get { return (Entity != null) ? Entity.InitialVolume : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    // The change hook runs only for a real change, so RemainingQuantity and
                    // DischargeQuantity are re-announced only then.
                    if (!object.Equals(Entity.InitialVolume, value))
                    {
                        Entity.InitialVolume = value;
                        AddConditionalIsDirty();
                        OnInitialVolumeChanged();
                    }

                    RaisePropertyChanged(() => InitialVolume);
                }
            }

            #endregion
        }

        public DischargeWasteType SewageType
        {
            get { return (Entity != null) ? Entity.SewageType : default(DischargeWasteType); }
            set
            {
                if (Entity != null)
                {
                    // A new sewage type goes to the owner's callback, the same one the method
                    // change uses.
                    if (!object.Equals(Entity.SewageType, value))
                    {
                        Entity.SewageType = value;
                        AddConditionalIsDirty();
                        OnSewageTypeChanged();
                    }

                    RaisePropertyChanged(() => SewageType);
                }
            }
        }

        public WasteDischargeDetail WasteDischargeDetail
        {
            get { return (Entity != null) ? Entity.WasteDischargeDetail : null; }
            set
            {
                if (Entity != null)
                {
                    // Swapping the detail here does not rebuild the WasteDischarge wrapper, which
                    // is created only during initialisation.
                    if (!object.Equals(Entity.WasteDischargeDetail, value))
                    {
                        Entity.WasteDischargeDetail = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WasteDischargeDetail);
                }
            }
        }

        #endregion

        /// <summary>
        /// The owner's say whether the discharged quantity is checked; when given, it decides
        /// <see cref="IsDischargeQuantityNeedToValidate"/>.
        /// </summary>
        public Func<bool> ValidateDischargeQuantity = null;

        /// <summary>
        /// When true, the initial volume and the discharge quantity are required and checked.
        /// </summary>
        public bool IsDischargeQuantityNeedToValidate
        {
            // When the owner supplies a callback it decides every time the rules run, and the
            // stored flag is ignored.
            get { return ValidateDischargeQuantity != null ? ValidateDischargeQuantity() : _isDischargeQuantityNeedToValidate; }
            set
            {
                // The flag is still stored while a callback is attached, but it takes effect only
                // once no callback is set.
                _isDischargeQuantityNeedToValidate = value;
                RaisePropertyChanged(() => IsDischargeQuantityNeedToValidate);
            }
        }

        public decimal? DischargeQuantity
        {
            get { return _dischargeQuantity; }
            set
            {
                // The hook runs only when Set reports a change, so assigning the same quantity
                // does nothing more.
                if (Set(() => DischargeQuantity, ref _dischargeQuantity, value))
                {
                    OnDischargeQuantity();
                }
            }
        }

        public WasteDischargeDetailViewModel WasteDischarge
        {
            get { return _wasteDischarge; }
            set
            {
                // No cleanup of the previous wrapper here; Cleanup releases it before setting this
                // to null.
                _wasteDischarge = value;
                RaisePropertyChanged(() => WasteDischarge);
            }
        }

        public SewageDischargeDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty = true)
            : base(new Contracts.Custom.EnvironmentalManagement.SewageDischargeDetail(), context, true, isStartMarkingDirty, true)
        {
            // Initialisation runs after the base constructor, so the new entity is already in
            // place when DischargeVolume and WasteDischargeDetail are read.
            OnInitialised();
        }

        public SewageDischargeDetailViewModel(Contracts.Custom.EnvironmentalManagement.SewageDischargeDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            // An existing record goes through the same initialisation, so a stored positive volume
            // appears as the working quantity.
            OnInitialised();
        }
        /// <summary>
        /// Wraps a loaded record; a copy (<paramref name="isCopy"/>) is saved as a new record.
        /// </summary>
        public SewageDischargeDetailViewModel(bool isCopy, Contracts.Custom.EnvironmentalManagement.SewageDischargeDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, isCopy, isStartMarkingDirty, true)
        {
            // A copy is initialised the same way as any other record, including wrapping its waste
            // discharge detail.
            OnInitialised();
        }
    }
}
