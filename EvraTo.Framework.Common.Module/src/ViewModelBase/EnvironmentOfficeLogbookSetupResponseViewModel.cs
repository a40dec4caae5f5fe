/*
 * Presents one vessel's office logbook setup record to bound views and keeps edits in step with
 * the wrapped entity. Most properties read and write straight through to the base wrapper's
 * Entity: a changed value is stored on the entity and marks the wrapper dirty, and every accepted
 * set raises PropertyChanged. The IsChecked flags and AuditList are instead held on this view
 * model and bypass the entity's dirty tracking. SetValuesFromEntity copies a second entity's
 * values in through those same setters. GetAudit loads the vessel's applicable logbook details
 * asynchronously, and Cleanup releases the list, commands and callback before the base cleanup
 * runs.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Constants;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EnvironmentOfficeLogbookSetupResponseViewModel : BaseEntityWrapper<EnvironmentOfficeLogbookSetupResponse>
    {
        /// <summary>
        /// Optional callback run by AddConditionalIsDirty(true) so an owner can re-evaluate its
        /// command states; it is null until assigned and is cleared by Cleanup.
        /// </summary>
        public Action RaiseCommandChangeAction;
        private bool _isCheckboxVisiblePartA;
        private bool _isCheckboxVisiblePartB;
        private bool _isCheckboxVisibleGrb;
        private bool _isCheckboxVisibleWasteWater;
        private bool _isCheckboxVisibleRB;
        private bool _isCheckedPartA;
        private bool _isCheckedPartB;
        private bool _isCheckedPartGrb;
        private bool _isCheckedPartWasteWater;
        private bool _isCheckedPartRB;
        private bool _isAuditVCalloutVisible;
        private bool _isCheckedWaterBallastLogBook;
        private bool _isCheckedVisibleWaterBallastLogBook;
        /// <summary>
        /// Backing store for AuditList, filled only by GetAudit and emptied by Cleanup.
        /// </summary>
        private List<EnvironmentVesselApplicableLogbookDetail> _auditList;
        private RelayCommand _navigateVesselCommand;
        private RelayCommand _getAuditCommand;

        /// <summary>
        /// To navigate the vessel
        /// </summary>
        public RelayCommand NavigateVesselCommand
        {
            // Created lazily on first read, so bindings get the same command instance until
            // Cleanup nulls the field and the next read builds a new one.
            get
            {
                return _navigateVesselCommand ??
                    (_navigateVesselCommand = new RelayCommand(NavigateVessel));
            }
        }

        /// <summary>
        /// Loads the audit list for the current VesselId; built lazily in the same way as
        /// NavigateVesselCommand.
        /// </summary>
        public RelayCommand GetAuditCommand
        {
            get
            {
                return _getAuditCommand ??
                    (_getAuditCommand = new RelayCommand(GetAudit));
            }
        }

        /// <summary>
        /// Does nothing when VesselId is null, empty or whitespace, so the navigation service is
        /// only ever handed a non-blank id.
        /// </summary>
        private void NavigateVessel()
        {
            if (!string.IsNullOrWhiteSpace(VesselId))
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(VesselId);
        }

        /// <summary>
        /// Marks the wrapper dirty only while IsMarkDirty is true; the callback runs only when the
        /// caller asks for it and a callback is attached, so passing false never notifies the
        /// owner.
        /// </summary>
        private void AddConditionalIsDirty(bool raiseCommandChanges)
        {
            if (IsMarkDirty)
                AddIsDirty();

            if (raiseCommandChanges && RaiseCommandChangeAction != null)
                RaiseCommandChangeAction();
        }

        /// <summary>
        /// A null entity leaves the view model untouched. Each value goes through the matching
        /// property setter, so it lands on this wrapper's own Entity, marks dirty only where it
        /// differs and always raises PropertyChanged. LogbookTypeId, LogbookTypeName,
        /// IsLogbookActivated, SortOrder and the checkbox flags are not copied here.
        /// </summary>
        public void SetValuesFromEntity(EnvironmentOfficeLogbookSetupResponse entity)
        {
            if (entity != null)
            {
                {
                    PrimaryClassSociety = entity.PrimaryClassSociety;
                    VesselFlag = entity.VesselFlag;
                    VesselImoNumber = entity.VesselImoNumber;
                    VesselType = entity.VesselType;
                    ElsId = entity.ElsId;
                    TechnicalOffice = entity.TechnicalOffice;
                    VesselShipsureVersion = entity.VesselShipsureVersion;
                    VesselName = entity.VesselName;
                    VesselId = entity.VesselId;
                    IsLogbookApplicable = entity.IsLogbookApplicable;
                    ActivationMessage = entity.ActivationMessage;
                    ActivationDescription = entity.ActivationDescription;
                    VesselShipsureVersion = entity.VesselShipsureVersion;

                }
            }
        }


        /// <summary>
        /// async void, so callers cannot await it; AuditList is replaced only after the service
        /// call completes. A blank VesselId skips the request and leaves the previous list in
        /// place.
        /// </summary>
        private async void GetAudit()
        {
            if (!string.IsNullOrWhiteSpace(VesselId))
            {
                // Paired with RemoveIsBusy in the finally block, so the busy state is released
                // even when the request is canceled or throws.
                AddIsBusy();
                try
                {
                    // The previous token is released before CreateCurrentCancelationToken supplies
                    // a fresh one for this request.
                    ReleaseCurrentCancelationToken();

                    IVesselENVMANServiceCoreAPI vesselENVMANService = VMService.DataService.VesselEnvManService;

                    // Assigning through the property raises PropertyChanged for AuditList; on
                    // cancellation the catch below swallows the exception and the old list
                    // remains, while other exceptions are not caught in this method.
                    AuditList = await vesselENVMANService.GetEnvironmentVesselApplicableLogbookDetail(new EnvironmentVesselApplicableLogbookDetailRequest()
                    {
                        VesselId = VesselId
                    },

                        CreateCurrentCancelationToken());
                }

                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }
        /// <summary>
        /// Runs before base.Cleanup so the members declared here are released first.
        /// </summary>
        public override void Cleanup()
        {
            if (AuditList != null)
            {
                // Empties the list instance itself, so any other holder of the same reference also
                // sees it empty, then the setter raises PropertyChanged with null.
                AuditList.Clear();
                AuditList = null;
            }
            // Nulling the command fields means a later read of either command property creates a
            // new RelayCommand.
            _getAuditCommand = null;
            _navigateVesselCommand = null;
            RaiseCommandChangeAction = null;
            base.Cleanup();
        }

        /// <summary>
        /// Entity-backed pattern shared by the properties below: the getter returns null when there
        /// is no Entity, and the setter ignores the value entirely, without notification, in that
        /// case.
        /// </summary>
        public String VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    // Only a real change is written and marked dirty; for example setting "A" over
                    // "A" leaves the dirty state alone.
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bindings are refreshed on every
                    // set while an Entity exists.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Follows the VesselId pattern: null without an Entity, dirty only on a changed value.
        /// </summary>
        public String VesselName
        {
            get { return Entity != null ? Entity.VesselName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public String VesselShipsureVersion
        {
            get { return Entity != null ? Entity.VesselShipsureVersion : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselShipsureVersion, value))
                    {
                        Entity.VesselShipsureVersion = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselShipsureVersion);
                }
            }
        }

        /// <summary>
        /// Not filled by SetValuesFromEntity, so it changes only when set directly.
        /// </summary>
        public string LogbookTypeId
        {
            get { return Entity != null ? Entity.LogbookTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LogbookTypeId, value))
                    {
                        Entity.LogbookTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogbookTypeId);
                }
            }
        }

        public string LogbookTypeName
        {
            get { return Entity != null ? Entity.LogbookTypeName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LogbookTypeName, value))
                    {
                        Entity.LogbookTypeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogbookTypeName);
                }
            }
        }

        /// <summary>
        /// Reads false when there is no Entity. Object.Equals compares the boxed bools by value, so
        /// setting false over false does not mark dirty.
        /// </summary>
        public bool IsLogbookApplicable
        {
            get { return Entity != null ? Entity.IsLogbookApplicable : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsLogbookApplicable, value))
                    {
                        Entity.IsLogbookApplicable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsLogbookApplicable);
                }
            }
        }

        /// <summary>
        /// Also false without an Entity, and not copied by SetValuesFromEntity.
        /// </summary>
        public bool IsLogbookActivated
        {
            get { return Entity != null ? Entity.IsLogbookActivated : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsLogbookActivated, value))
                    {
                        Entity.IsLogbookActivated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsLogbookActivated);
                }
            }
        }

        /// <summary>
        /// Copied by SetValuesFromEntity together with ActivationDescription; both use the same
        /// change check.
        /// </summary>
        public string ActivationMessage
        {
            get { return Entity != null ? Entity.ActivationMessage : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ActivationMessage, value))
                    {
                        Entity.ActivationMessage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActivationMessage);
                }
            }
        }

        public string ActivationDescription
        {
            get { return Entity != null ? Entity.ActivationDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ActivationDescription, value))
                    {
                        Entity.ActivationDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActivationDescription);
                }
            }
        }

        /// <summary>
        ///To capture vessel ELS ID
        /// </summary>
        public string ElsId
        {
            get { return Entity != null ? Entity.ElsId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ElsId, value))
                    {
                        Entity.ElsId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ElsId);
                }
            }
        }

        /// <summary>
        /// Same null-Entity and change-only-dirty behaviour as the other string properties.
        /// </summary>
        public string VesselType
        {
            get { return Entity != null ? Entity.VesselType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselType, value))
                    {
                        Entity.VesselType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselType);
                }
            }
        }

        /// <summary>
        ///To capture vessel IMO Number
        /// </summary>
        public string VesselImoNumber
        {
            get { return Entity != null ? Entity.VesselImoNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselImoNumber, value))
                    {
                        Entity.VesselImoNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselImoNumber);
                }
            }
        }

        /// <summary>
        ///To capture vessel Flag
        /// </summary>
        public string VesselFlag
        {
            get { return Entity != null ? Entity.VesselFlag : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselFlag, value))
                    {
                        Entity.VesselFlag = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselFlag);
                }
            }
        }

        /// <summary>
        ///To capture vessel class
        /// </summary>
        public string PrimaryClassSociety
        {
            get { return Entity != null ? Entity.PrimaryClassSociety : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PrimaryClassSociety, value))
                    {
                        Entity.PrimaryClassSociety = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PrimaryClassSociety);
                }
            }
        }

        /// <summary>
        ///Technical Office
        /// </summary>
        public string TechnicalOffice
        {
            get { return Entity != null ? Entity.TechnicalOffice : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TechnicalOffice, value))
                    {
                        Entity.TechnicalOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TechnicalOffice);
                }
            }
        }

        /// <summary>
        /// Returns a null decimal? without an Entity. Object.Equals treats null over null as
        /// unchanged, and decimal equality is by value, so 1.0m over 1.00m is also unchanged and
        /// does not mark dirty.
        /// </summary>
        public decimal? SortOrder
        {
            get { return Entity == null ? default(decimal?) : Entity.SortOrder; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SortOrder, value))
                    {
                        Entity.SortOrder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SortOrder);
                }
            }
        }

        /// <summary>
        /// Not stored on the Entity and never marks dirty; the setter raises PropertyChanged on
        /// every assignment, including the same reference or null.
        /// </summary>
        public List<EnvironmentVesselApplicableLogbookDetail> AuditList
        {
            get { return _auditList; }
            set
            {
                _auditList = value;
                RaisePropertyChanged(() => AuditList);
            }
        }
        /// <summary>
        /// Uses the inherited static Equals, which behaves like Object.Equals above; false without
        /// an Entity.
        /// </summary>
        public bool IsAuditVCalloutVisible
        {
            get { return Entity == null ? default(bool) : Entity.IsAuditVCalloutVisible; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAuditVCalloutVisible, value))
                    {
                        Entity.IsAuditVCalloutVisible = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAuditVCalloutVisible);
                }
            }
        }

        /// <summary>
        /// Checkbox visibility flags live on the Entity, so changing them marks the wrapper dirty
        /// just like the data fields.
        /// </summary>
        public bool IsCheckboxVisibleGrb
        {
            get { return Entity == null ? default(bool) : Entity.IsCheckboxVisibleGrb; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCheckboxVisibleGrb, value))
                    {
                        Entity.IsCheckboxVisibleGrb = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCheckboxVisibleGrb);
                }
            }
        }

        public bool IsCheckboxVisiblePartA
        {
            get { return Entity == null ? default(bool) : Entity.IsCheckboxVisiblePartA; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCheckboxVisiblePartA, value))
                    {
                        Entity.IsCheckboxVisiblePartA = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCheckboxVisiblePartA);
                }
            }
        }

        public bool IsCheckboxVisiblePartB
        {
            get { return Entity == null ? default(bool) : Entity.IsCheckboxVisiblePartB; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCheckboxVisiblePartB, value))
                    {
                        Entity.IsCheckboxVisiblePartB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCheckboxVisiblePartB);
                }
            }
        }

        public bool IsCheckboxVisibleRB
        {
            get { return Entity == null ? default(bool) : Entity.IsCheckboxVisibleRB; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCheckboxVisibleRB, value))
                    {
                        Entity.IsCheckboxVisibleRB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCheckboxVisibleRB);
                }
            }
        }

        public bool IsCheckboxVisibleWasteWater
        {
            get { return Entity == null ? default(bool) : Entity.IsCheckboxVisibleWasteWater; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCheckboxVisibleWasteWater, value))
                    {
                        Entity.IsCheckboxVisibleWasteWater = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCheckboxVisibleWasteWater);
                }
            }
        }

        /// <summary>
        /// Same Entity-backed pattern, and it reads false when there is no Entity.
        /// </summary>
        public bool IsCheckedVisibleWaterBallastLogBook
        {
            get { return Entity == null ? default(bool) : Entity.IsCheckedVisibleWaterBallastLogBook; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCheckedVisibleWaterBallastLogBook, value))
                    {
                        Entity.IsCheckedVisibleWaterBallastLogBook = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCheckedVisibleWaterBallastLogBook);
                }
            }
        }

        /// <summary>
        /// Always starts from a new, empty EnvironmentOfficeLogbookSetupResponse, so the getters
        /// see a non-null Entity from construction onward. isStartMarkingDirty is passed to the
        /// base unchanged.
        /// </summary>
        public EnvironmentOfficeLogbookSetupResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new EnvironmentOfficeLogbookSetupResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Whether the oil record book part I is ticked for activation on this vessel.
        /// </summary>
        public bool IsCheckedPartA
        {
            // The IsChecked flags are kept only in fields on this view model: Set stores the
            // value, and they never reach the Entity or call AddConditionalIsDirty.
            get { return _isCheckedPartA; }
            set { Set(() => IsCheckedPartA, ref _isCheckedPartA, value); }
        }

        /// <summary>
        /// Whether the oil record book part II is ticked for activation on this vessel.
        /// </summary>
        public bool IsCheckedPartB
        {
            get { return _isCheckedPartB; }
            set { Set(() => IsCheckedPartB, ref _isCheckedPartB, value); }
        }

        /// <summary>
        /// Whether the garbage record book is ticked for activation on this vessel.
        /// </summary>
        public bool IsCheckedPartGrb
        {
            get { return _isCheckedPartGrb; }
            set { Set(() => IsCheckedPartGrb, ref _isCheckedPartGrb, value); }
        }

        /// <summary>
        /// Whether the ODS record book is ticked for activation on this vessel.
        /// </summary>
        public bool IsCheckedPartRB
        {
            get { return _isCheckedPartRB; }
            set { Set(() => IsCheckedPartRB, ref _isCheckedPartRB, value); }
        }

        /// <summary>
        /// Whether the waste water logbook is ticked for activation on this vessel.
        /// </summary>
        public bool IsCheckedPartWasteWater
        {
            get { return _isCheckedPartWasteWater; }
            set { Set(() => IsCheckedPartWasteWater, ref _isCheckedPartWasteWater, value); }
        }

        /// <summary>
        /// Whether the water ballast logbook is ticked for activation on this vessel.
        /// </summary>
        public bool IsCheckedWaterBallastLogBook
        {
            get { return _isCheckedWaterBallastLogBook; }
            set { Set(() => IsCheckedWaterBallastLogBook, ref _isCheckedWaterBallastLogBook, value); }
        }
    }
}
