/*
 * Wraps a DischargeBallastDedicatedCleanTankDetail for editing and, during construction, builds
 * two child CleanBallastTankDetailViewModel wrappers, one for ValvesSeperatingDetail and one for
 * DischargeDedicatedCleanBallastTankDetail. When the entity lacks either sub-detail, a fresh child
 * is created and its entity is attached to the parent, so edits made through the child land inside
 * the entity that is saved. Validation, dirty-state control and cleanup run on the parent and then
 * on both children. Saving goes through VesselEnvManService, and a real change of WasteTypeCode
 * raises WasteTypeCodeChanged.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DischargeBallastDedicatedCleanTankDetailViewModel : BaseEntityWrapper<DischargeBallastDedicatedCleanTankDetail>
    {
        /// <summary>
        /// Child wrapper around ValvesSeperatingDetail; InitialiseData creates it and Cleanup sets
        /// it to null.
        /// </summary>
        private CleanBallastTankDetailViewModel _valvesSeperatingDetailModel;

        private CleanBallastTankDetailViewModel _dischargeCleanTankDetailModel;

        /// <summary>
        /// Held for binding; this class only clears it, in Cleanup.
        /// </summary>
        private EvraTo.DataServices.Shared.Contracts.Common.Lookup _wasteTypeLookup;

        /// <summary>
        /// Raised only when the WasteTypeCode setter stores a different value, not by the other
        /// waste type fields; Cleanup drops all handlers.
        /// </summary>
        public event EventHandler WasteTypeCodeChanged;
        
        /// <summary>
        /// Valid only when both child models exist and pass and the base check passes. retVal sits
        /// to the right of each &amp;&amp;, so an existing child's Validate still runs after an
        /// earlier failure, and base.Validate is always called. A missing child skips its own
        /// Validate and makes the result false.
        /// </summary>
        public override bool Validate()
        {
            var retVal = true;
            
            retVal = ValvesSeperatingDetailModel != null && ValvesSeperatingDetailModel.Validate() && retVal;

            retVal = DischargeCleanTankDetailModel != null && DischargeCleanTankDetailModel.Validate() && retVal;

            return base.Validate() && retVal;
        }

        /// <summary>
        /// Sends the whole entity, which carries the child details as properties, to
        /// SaveDischargeBallastDedicatedCleanTankTemplateDetails with a fixed true second argument
        /// and the caller's token. The response goes back unchanged for the base class to process.
        /// </summary>
        protected override async Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<DischargeBallastDedicatedCleanTankDetail>> ExecuteSave(DischargeBallastDedicatedCleanTankDetail entity, CancellationToken token)
        {
            var response = await VMService.DataService.VesselEnvManService.SaveDischargeBallastDedicatedCleanTankTemplateDetails(entity, true, token); 
            return response;
        }

        /// <summary>
        /// Builds "&lt;DischargeType description&gt; created successfully" from this wrapper's
        /// Entity rather than the argument; with no entity or no DischargeType it returns an empty
        /// string.
        /// </summary>
        protected override string GetSuccessCreateMessage(DischargeBallastDedicatedCleanTankDetail entity)
        {
            if (Entity != null && Entity.DischargeType.HasValue)
            {
                return $"{EnumsHelper.GetDescription(Entity.DischargeType.Value)} created successfully";
            }
            return string.Empty;
        }
        
        /// <summary>
        /// Same rule as the create message, ending in "updated successfully".
        /// </summary>
        protected override string GetSuccessSaveMessage(DischargeBallastDedicatedCleanTankDetail entity)
        {
            if (Entity != null && Entity.DischargeType.HasValue)
            {
                return $"{EnumsHelper.GetDescription(Entity.DischargeType.Value)} updated successfully";
            }
            return string.Empty;
        }

        private void OnInitialised()
        {
            InitialiseData();
        }

        /// <summary>
        /// Creates both child models, reusing the entity's sub-details when present and otherwise
        /// letting each child start with its own new entity; the children inherit the parent's
        /// IsMarkDirty setting. The children are built before the attach steps below, because those
        /// steps read each new child's Entity.
        /// </summary>
        private void InitialiseData()
        {

            ValvesSeperatingDetailModel = ValvesSeperatingDetail != null
                ? new CleanBallastTankDetailViewModel(ValvesSeperatingDetail, NavigationContext, IsMarkDirty)
                : new CleanBallastTankDetailViewModel(NavigationContext, IsMarkDirty);

            DischargeCleanTankDetailModel = DischargeDedicatedCleanBallastTankDetail != null
                   ? new CleanBallastTankDetailViewModel(DischargeDedicatedCleanBallastTankDetail, NavigationContext, IsMarkDirty)
                   : new CleanBallastTankDetailViewModel(NavigationContext, IsMarkDirty);

            // A missing sub-detail is filled with the new child's entity through the property
            // setter, so parent and child share one object from here on. Being a change, this also
            // calls AddConditionalIsDirty during construction.
            if (ValvesSeperatingDetail == null && ValvesSeperatingDetailModel != null)
            {
                ValvesSeperatingDetail = ValvesSeperatingDetailModel.Entity;
            }

            if (DischargeDedicatedCleanBallastTankDetail == null && DischargeCleanTankDetailModel != null)
            {
                DischargeDedicatedCleanBallastTankDetail = DischargeCleanTankDetailModel.Entity;
            }
        }
        
        /// <summary>
        /// Switches on dirty marking for the parent first, then for each child that exists.
        /// </summary>
        public void StartMarkingDirtyAll()
        {
            SetStartMarkDirty();
            if (DischargeCleanTankDetailModel != null)
            {
                DischargeCleanTankDetailModel.SetStartMarkDirty();
            }
            if (ValvesSeperatingDetailModel != null)
            {
                ValvesSeperatingDetailModel.SetStartMarkDirty();
            }            
        }

        /// <summary>
        /// Clears the dirty state on the parent and then on each existing child.
        /// </summary>
        public void ClearIsDirtyAll()
        {
            ClearIsDirty();
            if (DischargeCleanTankDetailModel != null)
            {
                DischargeCleanTankDetailModel.ClearIsDirty();
            }            
            if (ValvesSeperatingDetailModel != null)
            {
                ValvesSeperatingDetailModel.ClearIsDirty();
            }
        }
        /// <summary>
        /// Cleans up and releases each child, drops all WasteTypeCodeChanged handlers and the
        /// lookup, and calls the base cleanup last. Afterwards both child models are null, so
        /// Validate returns false.
        /// </summary>
        public override void Cleanup()
        {
            if (ValvesSeperatingDetailModel != null)
            {
                ValvesSeperatingDetailModel.Cleanup();
                ValvesSeperatingDetailModel = null;
            }
            if (DischargeCleanTankDetailModel != null)
            {
                DischargeCleanTankDetailModel.Cleanup();
                DischargeCleanTankDetailModel = null;
            }
            WasteTypeCodeChanged = null;
            WasteTypeLookup = null;
            base.Cleanup();
        }
        /// <summary>
        /// Same pattern as every entity-backed property here. With no entity, it reads the default
        /// and ignores writes. Otherwise it calls AddConditionalIsDirty only on a real change but
        /// raises PropertyChanged on every write.
        /// </summary>
        public string DischargeId
        {
            get
            {
                return Entity != null ? Entity.DischargeId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DischargeId, value))
                    {
                        Entity.DischargeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DischargeId);
                }

            }
        }
        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }

            }
        }
        public DischargeMethod DischargeMethod
        {
            get
            {
                return Entity != null ? Entity.DischargeMethod : default(DischargeMethod);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DischargeMethod, value))
                    {
                        Entity.DischargeMethod = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DischargeMethod);
                }

            }
        }
        public DateTime? StartDate
        {
            get
            {
                return Entity != null ? Entity.StartDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StartDate);
                }

            }
        }
        public DateTime? EndDate
        {
            get
            {
                return Entity != null ? Entity.EndDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EndDate);
                }

            }
        }
        public string WasteTypeCodeId
        {
            get
            {
                return Entity != null ? Entity.WasteTypeCodeId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WasteTypeCodeId, value))
                    {
                        Entity.WasteTypeCodeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WasteTypeCodeId);
                }

            }
        }
        /// <summary>
        /// Unlike its neighbours, a real change also raises WasteTypeCodeChanged, after the dirty
        /// call and before PropertyChanged, so handlers already read the new code; writing the same
        /// value again raises no event.
        /// </summary>
        public string WasteTypeCode
        {
            get
            {
                return Entity != null ? Entity.WasteTypeCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WasteTypeCode, value))
                    {
                        Entity.WasteTypeCode = value;
                        AddConditionalIsDirty();
                        OnWasteTypeCodeChanged();
                    }

                    RaisePropertyChanged(() => WasteTypeCode);
                }

            }
        }
        public string WasteTypeDescription
        {
            get
            {
                return Entity != null ? Entity.WasteTypeDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WasteTypeDescription, value))
                    {
                        Entity.WasteTypeDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WasteTypeDescription);
                }

            }
        }
        public string WasteTypeSubItemId
        {
            get
            {
                return Entity != null ? Entity.WasteTypeSubItemId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WasteTypeSubItemId, value))
                    {
                        Entity.WasteTypeSubItemId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WasteTypeSubItemId);
                }

            }
        }
        public string WasteTypeSubItemCode
        {
            get
            {
                return Entity != null ? Entity.WasteTypeSubItemCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WasteTypeSubItemCode, value))
                    {
                        Entity.WasteTypeSubItemCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WasteTypeSubItemCode);
                }

            }
        }
        public string WasteTypeSubItemDescription
        {
            get
            {
                return Entity != null ? Entity.WasteTypeSubItemDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WasteTypeSubItemDescription, value))
                    {
                        Entity.WasteTypeSubItemDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WasteTypeSubItemDescription);
                }

            }
        }
        public string Remark
        {
            get
            {
                return Entity != null ? Entity.Remark : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Remark, value))
                    {
                        Entity.Remark = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Remark);
                }

            }
        }
        /// <summary>
        /// Replacing this object does not rebuild DischargeCleanTankDetailModel, which keeps
        /// wrapping the object it received in InitialiseData.
        /// </summary>
        public CleanBallastTankDetail DischargeDedicatedCleanBallastTankDetail
        {
            get
            {
                return Entity != null ? Entity.DischargeDedicatedCleanBallastTankDetail : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DischargeDedicatedCleanBallastTankDetail, value))
                    {
                        Entity.DischargeDedicatedCleanBallastTankDetail = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DischargeDedicatedCleanBallastTankDetail);
                }

            }
        }
        /// <summary>
        /// Replacing this object does not rebuild ValvesSeperatingDetailModel, which keeps wrapping
        /// the object it received in InitialiseData.
        /// </summary>
        public CleanBallastTankDetail ValvesSeperatingDetail
        {
            get
            {
                return Entity != null ? Entity.ValvesSeperatingDetail : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ValvesSeperatingDetail, value))
                    {
                        Entity.ValvesSeperatingDetail = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ValvesSeperatingDetail);
                }

            }
        }
        public bool IsDeleted
        {
            get
            {
                return Entity != null ? Entity.IsDeleted : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }

            }
        }
        /// <summary>
        /// Its EnumsHelper description forms the success messages; while it is null, those messages
        /// are empty.
        /// </summary>
        public DischargeType? DischargeType
        {
            get
            {
                return Entity != null ? Entity.DischargeType : default(DischargeType?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DischargeType, value))
                    {
                        Entity.DischargeType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DischargeType);
                }

            }
        }
        public string EnrId
        {
            get
            {
                return Entity != null ? Entity.EnrId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EnrId, value))
                    {
                        Entity.EnrId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EnrId);
                }

            }
        }
        public decimal? CargoCarried
        {
            get
            {
                return Entity != null ? Entity.CargoCarried : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CargoCarried, value))
                    {
                        Entity.CargoCarried = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CargoCarried);
                }

            }
        }
        public string PortId
        {
            get
            {
                return Entity != null ? Entity.PortId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PortId);
                }

            }
        }
        /// <summary>
        /// The null check covers the case of no handlers; handlers receive this view model as
        /// sender and EventArgs.Empty.
        /// </summary>
        private void OnWasteTypeCodeChanged()
        {
            if (WasteTypeCodeChanged != null)
            {
                WasteTypeCodeChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// View-model state with change notification; replacing it does not change
        /// ValvesSeperatingDetail on the entity.
        /// </summary>
        public CleanBallastTankDetailViewModel ValvesSeperatingDetailModel
        {
            get { return _valvesSeperatingDetailModel; }
            set
            {
                _valvesSeperatingDetailModel = value;
                RaisePropertyChanged(() => ValvesSeperatingDetailModel);
            }
        }

        public CleanBallastTankDetailViewModel DischargeCleanTankDetailModel
        {
            get { return _dischargeCleanTankDetailModel; }
            set
            {
                _dischargeCleanTankDetailModel = value;
                RaisePropertyChanged(() => DischargeCleanTankDetailModel);
            }
        }

        public EvraTo.DataServices.Shared.Contracts.Common.Lookup WasteTypeLookup
        {
            get { return _wasteTypeLookup; }
            set
            {
                _wasteTypeLookup = value;
                RaisePropertyChanged(() => WasteTypeLookup);
            }
        }

        /// <summary>
        /// Wraps a new empty entity, passing true as the third base argument, then builds fresh
        /// children whose entities are attached to it.
        /// </summary>
        public DischargeBallastDedicatedCleanTankDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new DischargeBallastDedicatedCleanTankDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity with the base defaults for the other arguments. Each
        /// constructor ends in OnInitialised, so both child models exist afterwards.
        /// </summary>
        public DischargeBallastDedicatedCleanTankDetailViewModel(DischargeBallastDedicatedCleanTankDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Like the previous constructor, but forwards isNew to the base.
        /// </summary>
        public DischargeBallastDedicatedCleanTankDetailViewModel(DischargeBallastDedicatedCleanTankDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            OnInitialised();
        }
    }
}
