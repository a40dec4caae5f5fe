/*
 * Wraps one vessel discharge response entity for a landing page. It exposes the entity's emission
 * figures, discharge percentages, counts and vessel identity as change-notifying properties, and
 * marks the model dirty when an entity value actually changes. OnInitialised turns the entity into
 * tile objects: seven logbook tiles, three count tiles and five emission tiles. Each tile gets the
 * same parameters dictionary and has ActionMethod as its EnvCommandData, which forwards to the
 * owner-supplied ActionCommandMethod. Once the tiles exist, the owner can recolour the logbook
 * tiles from a threshold list, move the selection arrow between them, and load the master and
 * chief engineer names through VesselMasterCommand. Until the tiles are built their properties are
 * null, so the colour and arrow methods skip them, and Cleanup releases the tiles and the
 * dictionary before the base cleanup.
 */
#region [ USING SYSTEM ]

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

#region [ USING BUSINESS ENTITIES ]

using EvraTo.Contracts.Custom.EnvironmentalManagement;


using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Attributes;
using EvraTo.Framework.Common.Extensions;
using static EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement;
using EvraTo.Framework.Resource.Loc;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EnvironmentLogbookStatisticResponse = EvraTo.Framework.Common.Model.Marine.VesselDashboard.EnvironmentLogbookStatisticResponse;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselDischargeResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.EnvironmentManager.VesselDischargeResponse>
    {
        #region [ ACTION ]

        /// <summary>
        /// Handler for tile actions, read by ActionMethod at the moment of each call rather than
        /// captured by the tiles. Assigning or replacing it after the tiles are built therefore
        /// still takes effect for all of them. Cleanup sets it to null, after which tile actions do
        /// nothing.
        /// </summary>
        public Action<EnvironmentLandingPageDetails> ActionCommandMethod;

        #endregion

        #region [ PROPERTIES ]

        #region [PARAMETERS]

        /// <summary>
        /// Backing field for the shared parameters dictionary. After OnInitialised it holds the
        /// VesselId, VesselName and IsVesselClickedKey entries, and the same instance is referenced
        /// by every tile and by the latest SEEMP item.
        /// </summary>
        private Dictionary<string, object> _paramters;
        #endregion [PARAMETERS]

        private bool _isAttachmentOutstanding;

        /// <summary>
        /// True while the current time is earlier than DueDate plus three months. With DueDate 1
        /// Jan, 15 Mar gives true and 2 Apr gives false.
        /// </summary>
        public bool IsDueDateCrossed
        {
            get { return (DateTime.Now - DueDate.AddMonths(3)).TotalDays < 0; }
        }

        /// <summary>
        /// Backing field for the outstanding-attachment total that OnInitialised sums and then
        /// copies into the AttachmentOutstanding tile's ValueData.
        /// </summary>
        private int _attachmentOutstandingCount;

        private bool _isActionsOpen;

        private List<SEEMPDetailResponseViewModel> _latestseempDetails;

        private List<SEEMPDetailResponseViewModel> _previousSeempDetails;


        private EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<EnvironmentalManagerAttributeLookupViewModel> _logbookTypeList;


        private bool _isEmissionSelected;

        private bool _isPortRestrictionSelected;

        /// <summary>
        /// Read by IsDueDateCrossed; it holds DateTime.MinValue until DueDate is assigned, so the
        /// check is made against three months after that value.
        /// </summary>
        private DateTime _dueDate;

        private bool _isSelected;

        /// <summary>
        /// Backing fields for the seven logbook tiles. Only these seven are touched by
        /// SetLogbookStatusColor and SetDischargeArrowFlagTrue; the count and emission tiles
        /// further down are not.
        /// </summary>
        private EnvironmentLandingPageDetails _orbPartA;

        private EnvironmentLandingPageDetails _orbPartB;

        private EnvironmentLandingPageDetails _garbage;

        private EnvironmentLandingPageDetails _sewage;

        /// <summary>
        /// Holds the tile built from the ODS record whose AnnexureId matches ODSAnnexure.I, while
        /// the next field holds the one matching ODSAnnexure.II.
        /// </summary>
        private EnvironmentLandingPageDetails _odsAnnexII;

        private EnvironmentLandingPageDetails _odsAnnexIII;

        private EnvironmentLandingPageDetails _waterBallast;

        /// <summary>
        /// Backing field set to true by SetDischargeArrowFlagTrue and back to false by
        /// SetDischargeArrowFlagsFalse, whether or not any tile actually received an arrow.
        /// </summary>
        private bool _isHeaderSelected;

        /// <summary>
        /// Backing fields for the count tiles. Their ValueData is copied once from
        /// AdvancedNotificationCount, InadequaciesCount and AttachmentOutstandingCount when
        /// OnInitialised runs.
        /// </summary>
        private EnvironmentLandingPageDetails _advancedNotification;

        private EnvironmentLandingPageDetails _inadequacies;

        /// <summary>
        /// Backing fields for the emission tiles, which carry their figure, rounded to four places,
        /// in DecimalValue rather than ValueData.
        /// </summary>
        private EnvironmentLandingPageDetails _co2;

        private EnvironmentLandingPageDetails _eeoiCons;

        private EnvironmentLandingPageDetails _attachmentOutstanding;

        private EnvironmentLandingPageDetails _nox;

        private EnvironmentLandingPageDetails _sox;

        private EnvironmentLandingPageDetails _pm;

        /// <summary>
        /// Computed once in OnInitialised from VesselBuiltDate by
        /// SharedFunctions.CalculateVesselAge. Changing VesselBuiltDate later does not update it.
        /// </summary>
        private double _vesselAge;

        /// <summary>
        /// Filled by GetVesselMaster from the senior-officer lookup, together with the chief
        /// engineer name below. Both are set to null when the lookup returns nothing.
        /// </summary>
        private string _vesselMasterName;

        private string _chiefEnggName;

        /// <summary>
        /// Copied from the first logbook record in OnInitialised. SetLogbookStatsEntity treats null
        /// and false alike and takes the electronic branch only for true.
        /// </summary>
        private bool? _isElectronicLogbookActivated;

        /// <summary>
        /// Taken from the first logbook record, like the activation description below. It is left
        /// null when the entity has no logbook records.
        /// </summary>
        private string _activationMessage;

        private string _activationDescription;


        /// <summary>
        /// Exposes the float percentage as a double for binding. It stays null when no value is
        /// recorded.
        /// </summary>
        public double? SludgePercentage
        {
            get { return SludgePercent == null ? null : (double)SludgePercent; }
        }
        /// <summary>
        /// Same nullable float-to-double conversion applied to BilgePercent; the BilgePercent
        /// setter raises this property whenever its stored value changes.
        /// </summary>
        public double? BilgeWaterPercentage
        {
            get { return BilgePercent == null ? null : (double)BilgePercent; }
        }
        /// <summary>
        /// Derived from SlopPercent in the same way and raised through OnSlopPercentChanged.
        /// </summary>
        public double? SlopsPercentage
        {
            get { return SlopPercent == null ? null : (double)SlopPercent; }
        }
        #endregion

        #region [ TRIGGERS ]

        #region [ VESSEL MASTER COMMAND ]

        private GalaSoft.MvvmLight.Command.RelayCommand _vesselMasterCommand;

        /// <summary>
        /// Created on first read and reused afterwards, so bindings always see the same command
        /// instance. No can-execute predicate is given, so the command is always enabled, and each
        /// execution starts a fresh GetVesselMaster.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand VesselMasterCommand
        {
            get
            {
                if (this._vesselMasterCommand == null)
                    this._vesselMasterCommand = new GalaSoft.MvvmLight.Command.RelayCommand(GetVesselMaster);
                return this._vesselMasterCommand;

            }

        }

        #endregion [ VESSEL MASTER COMMAND ]

        /// <summary>
        /// Clears every logbook arrow and then raises only the tile whose SourceId matches, so at
        /// most one logbook shows an arrow. The AttachmentOutstanding arrow is left as it is here
        /// and is only cleared by SetDischargeArrowFlagsFalse. A null type throws.
        /// </summary>
        public void SetDischargeArrowFlagTrue(LandingPageDetails type)
        {
            // Set before any tile is changed, so IsHeaderSelected becomes true even when no tile
            // matches the type.
            IsHeaderSelected = true;
            if (ORBPartA != null)
            {
                ORBPartA.ArrowFlag = false;
            }
            if (ORBPartB != null)
            {
                ORBPartB.ArrowFlag = false;
            }
            if (WaterBallast != null)
            {
                WaterBallast.ArrowFlag = false;
            }
            if (Garbage != null)
            {
                Garbage.ArrowFlag = false;
            }
            if (Sewage != null)
            {
                Sewage.ArrowFlag = false;
            }
            if (ODSAnnexII != null)
            {
                ODSAnnexII.ArrowFlag = false;
            }
            if (ODSAnnexIII != null)
            {
                ODSAnnexIII.ArrowFlag = false;
            }

            // On a tile built from a record, SourceId is the record's AnnexureId when present and
            // otherwise its LogbookTypeId. The ODS checks below therefore compare annexure keys,
            // while the others compare logbook type keys. Placeholder tiles never have SourceId
            // set.
            if (type.SourceId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.PartA) && ORBPartA != null)
            {
                ORBPartA.ArrowFlag = true;
            }
            if (type.SourceId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.PartB) && ORBPartB != null)
            {
                ORBPartB.ArrowFlag = true;
            }
            if (type.SourceId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.WaterBallast) && WaterBallast != null)
            {
                WaterBallast.ArrowFlag = true;
            }
            // The Garbage tile is matched with the Food logbook type, the same type OnInitialised
            // uses when filling it.
            if (type.SourceId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.Food) && Garbage != null)
            {
                Garbage.ArrowFlag = true;
            }
            if (type.SourceId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.Sewage) && Sewage != null)
            {
                Sewage.ArrowFlag = true;
            }
            // ODSAnnexure.I is paired with ODSAnnexII and II with ODSAnnexIII, the same pairing
            // OnInitialised uses. Keep the two in step.
            if (type.SourceId == EnumsHelper.GetKeyValue(ODSAnnexure.I) && ODSAnnexII != null)
            {
                ODSAnnexII.ArrowFlag = true;
            }
            if (type.SourceId == EnumsHelper.GetKeyValue(ODSAnnexure.II) && ODSAnnexIII != null)
            {
                ODSAnnexIII.ArrowFlag = true;
            }
        }
        /// <summary>
        /// Drops IsHeaderSelected and clears all seven logbook arrows. Unlike
        /// SetDischargeArrowFlagTrue, it also clears the AttachmentOutstanding arrow. Emission and
        /// port-restriction tiles are not touched.
        /// </summary>
        public void SetDischargeArrowFlagsFalse()
        {
            IsHeaderSelected = false;
            if (ORBPartA != null)
            {
                ORBPartA.ArrowFlag = false;
            }
            if (ORBPartB != null)
            {
                ORBPartB.ArrowFlag = false;
            }
            if (WaterBallast != null)
            {
                WaterBallast.ArrowFlag = false;
            }
            if (Garbage != null)
            {
                Garbage.ArrowFlag = false;
            }
            if (Sewage != null)
            {
                Sewage.ArrowFlag = false;
            }
            if (ODSAnnexII != null)
            {
                ODSAnnexII.ArrowFlag = false;
            }
            if (ODSAnnexIII != null)
            {
                ODSAnnexIII.ArrowFlag = false;
            }
            if (AttachmentOutstanding != null)
            {
                AttachmentOutstanding.ArrowFlag = false;
            }

        }


        #region [ VESSEL MASTER METHOD ]

        /// <summary>
        /// Cancels any earlier lookup before starting, so only the newest request fills in the
        /// names. The busy marker is released in finally on every path.
        /// </summary>
        private async void GetVesselMaster()
        {
           
            // This AddIsBusy is matched by RemoveIsBusy in the finally block. The busy count stays
            // balanced whether the lookup finishes, is cancelled, is skipped or throws.
            base.AddIsBusy();
            base.ReleaseCurrentCancelationToken();
            // The token created here is the one handed to the service call; the next run of this
            // method releases it before making its own.
            var cancelToken = base.CreateCurrentCancelationToken();
           
            // Stays null when VesselId is blank or the call is cancelled, which sends control to
            // the else branch that clears both names.
            List<OnboardSeniorOfficer> seniorOfficer = null;
            // The try covers only the service call, so a cancellation is absorbed there and the
            // name assignments after the finally still run.
            try
            {
                // With no VesselId no call is made and both names are cleared.
                if (!string.IsNullOrWhiteSpace(this.VesselId))
                {
                    seniorOfficer = await base.VMService.DataService.VesselServiceCoreAPI.
                    GetVesselSeniorOfficer(this.VesselId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
               
            }
            finally
            {
                base.RemoveIsBusy();

               
            }
            // An empty list is handled like null: both names are cleared.
            if (seniorOfficer != null && seniorOfficer.Any())
            {
                // Picks the first officer of each rank. A rank with no one aboard gives a null
                // name.
                var master = seniorOfficer.FirstOrDefault(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.Master));
                VesselMasterName = master?.FullName;
                var chiefEngg = seniorOfficer.FirstOrDefault(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.ChiefEngineer));
                ChiefEnggName = chiefEngg?.FullName;
            }
            else
            {
                VesselMasterName = null; ChiefEnggName = null;
            }
        }
        #endregion [ VESSEL MASTER METHOD ]
        #endregion [ TRIGGERS ]

        #region [ ACTION METHOD ]
        /// <summary>
        /// Passes the tile on to whatever handler the owner assigned. When no handler is set,
        /// nothing happens.
        /// </summary>
        public void ActionMethod(EnvironmentLandingPageDetails details)
        {
            // Every tile built by this class stores this method as its EnvCommandData, so this is
            // the one point where tile actions reach the owner.
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod(details);
            }
        }
        #endregion [ ACTION METHOD ]

        #region [SET ACTION DETAILS]
        /// <summary>
        /// Builds one logbook tile. A null entity gives a placeholder with count 0 and Type None,
        /// not the type passed in. Only the electronic-logbook branch sets ValueDate, so in the
        /// other branch SetForeGroundColor always keeps its default colour.
        /// </summary>
        private EnvironmentLandingPageDetails SetLogbookStatsEntity(EnvironmentLogbookStatisticResponse entity, Enum type)
        {
            if (entity != null)
            {
                // The flag comes from the first logbook record only (see OnInitialised), so every
                // tile follows that one record.
                if(IsElectronicLogbookActivated!=null && (bool)(IsElectronicLogbookActivated))
                {
                    // Electronic branch: the verification date goes into ValueDate, which
                    // SetForeGroundColor ages. It also becomes text as a two-digit day,
                    // abbreviated month and four-digit year in the current culture. A null
                    // VerificationDate leaves both null.
                    return new EnvironmentLandingPageDetails
                    {
                        ValueDate = entity.VerificationDate,
                        ValueDateFormated = entity.VerificationDate?.ToString("dd MMM yyyy"),
                        ValueData = setInactiveLogbookCount(entity),
                        EnvCommandData = ActionMethod,
                        Description = entity.LogbookTypeHeader,
                        Type = type,
                        ParametersData = Paramters,
                        DetailsObject = new EnvironmentLogbookStatisticResponseViewModel(entity,base.NavigationContext,false) ,
                        SourceId = !string.IsNullOrWhiteSpace(entity.AnnexureId) ? entity.AnnexureId : entity.LogbookTypeId
                    };
                }
                else
                {
                    // Non-electronic branch: the tile carries ApprovalPendingDate in MinDate
                    // instead of a ValueDate. The count, description, details object and SourceId
                    // are built as in the electronic branch.
                    return new EnvironmentLandingPageDetails
                    {
                        ValueData=setInactiveLogbookCount(entity),
                        Description = entity.LogbookTypeHeader,
                        EnvCommandData = ActionMethod,
                        Type = type,
                        ParametersData = Paramters,
                        MinDate = entity.ApprovalPendingDate,
                        DetailsObject = new EnvironmentLogbookStatisticResponseViewModel(entity, base.NavigationContext, false),
                        SourceId = !string.IsNullOrWhiteSpace(entity.AnnexureId) ? entity.AnnexureId : entity.LogbookTypeId
                    };
                }
               

            }
            // Placeholder tile: it has ValueData 0, the shared dictionary and the handler, but no
            // Description, DetailsObject or SourceId.
            return new EnvironmentLandingPageDetails
            {
                ValueData = 0,
                EnvCommandData = ActionMethod,
                Type = EnvironmentalStatus.None,
                ParametersData = Paramters
            };
        }

        /// <summary>
        /// Returns the record's TotalEventCount, or 0 for a null record. Both calls in
        /// SetLogbookStatsEntity pass a non-null record, so the 0 path is not reached from there.
        /// </summary>
        private int setInactiveLogbookCount(EnvironmentLogbookStatisticResponse entity)
        {
            int count = 0;
            if (entity != null)
            {
                count = entity.TotalEventCount;
            }
            return count;
        }
        #endregion [SET ACTION DETAILS]

        #region [SET COLOR DETAILS]
        /// <summary>
        /// Recolours the seven logbook tiles, skipping any that is null. Ages are measured against
        /// the current time on each call, so a later call can move a tile to a later threshold. A
        /// null or empty list sets every present tile to the default colour.
        /// </summary>
        public void SetLogbookStatusColor(List<EnvironmentalManagerAttributeLookup> _logbookStatusColorList)
        {
            if (ORBPartA != null)
            {
                ORBPartA.ForeGroundColor = SetForeGroundColor(_logbookStatusColorList, ORBPartA);
            }
            if (ORBPartB != null)
            {
                ORBPartB.ForeGroundColor = SetForeGroundColor(_logbookStatusColorList, ORBPartB);
            }
            if (WaterBallast != null)
            {
                WaterBallast.ForeGroundColor = SetForeGroundColor(_logbookStatusColorList, WaterBallast);
            }
            if (Garbage != null)
            {
                Garbage.ForeGroundColor = SetForeGroundColor(_logbookStatusColorList, Garbage);
            }
            if (Sewage != null)
            {
                Sewage.ForeGroundColor = SetForeGroundColor(_logbookStatusColorList, Sewage);
            }
            if (ODSAnnexII != null)
            {
                ODSAnnexII.ForeGroundColor = SetForeGroundColor(_logbookStatusColorList, ODSAnnexII);
            }
            if (ODSAnnexIII != null)
            {
                ODSAnnexIII.ForeGroundColor = SetForeGroundColor(_logbookStatusColorList, ODSAnnexIII);
            }
        }

        /// <summary>
        /// Returns one tile's colour from the age of its ValueDate in whole days. It uses Param1 of
        /// the first list entry whose Description threshold is reached.
        /// </summary>
        private string SetForeGroundColor(List<EnvironmentalManagerAttributeLookup> logbookStatusColorList, EnvironmentLandingPageDetails details)
        {
            // Colour used when the list is empty or null, when no threshold is reached, or when
            // the tile has no ValueDate.
            string foreColor = "#FF2499CE";
            // details is checked for null as well, although SetLogbookStatusColor only passes
            // tiles it has already found non-null.
            if(logbookStatusColorList!=null && logbookStatusColorList.Any() && details!=null)
            {
                // Seconds and milliseconds are dropped, so a ValueDate in the current minute still
                // counts as not in the future.
                DateTime currentDateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, 0);
                // ForEach offers no early exit, so this flag turns every entry after the first
                // match into a no-op.
                bool colorset = false;
               // Entries are checked in list order, and the first one whose threshold is reached
               // wins. With thresholds 30 then 7 and a ValueDate 10 days ago, 30 fails and 7
               // matches. With 7 listed before 30, a date 40 days old would also stop at 7.
               logbookStatusColorList.ForEach((x) =>
                {
                    // Description is read as a whole number of days. A ValueDate in the future
                    // never matches. Days counts only whole days, so 6 days 23 hours gives 6.
                    // Convert.ToInt32 throws on non-numeric text and returns 0 for null, which
                    // makes that entry match any past date.
                    if(!colorset && details.ValueDate != null && details.ValueDate.Value <= currentDateTime && (currentDateTime-details.ValueDate.Value).Days >= Convert.ToInt32(x.Description))
                    {
                        // Param1 is returned as the colour value as it stands, in the same string
                        // form as the default above.
                        foreColor = x.Param1;
                        colorset = true;
                    }
                });
            }
            return foreColor;
        }
        #endregion [SET COLOR DETAILS]

        /// <summary>
        /// The parameters dictionary is cleared before it is dropped, so every tile still holding
        /// that shared instance sees it empty. AttachmentOutstanding is not disposed here.
        /// </summary>
        public override void Cleanup()
        {

            // Drops the owner's handler, so ActionMethod does nothing from here on even if some
            // tile still holds a reference to it.
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod = null;
            }
            if (Paramters != null)
            {
                Paramters.Clear();
                Paramters = null;
            }
            // Each tile is cleaned up and then set to null through its property, which raises a
            // change notification so bindings let go of it.
            if (Garbage != null)
            {
                Garbage.Cleanup();
                Garbage = null;
            }
            if (Sewage != null)
            {
                Sewage.Cleanup();
                Sewage = null;
            }
            if (ORBPartA != null)
            {
                ORBPartA.Cleanup();
                ORBPartA = null;
            }
            if (ORBPartB != null)
            {
                ORBPartB.Cleanup();
                ORBPartB = null;
            }
            if (WaterBallast != null)
            {
                WaterBallast.Cleanup();
                WaterBallast = null;
            }
            if (ODSAnnexII != null)
            {
                ODSAnnexII.Cleanup();
                ODSAnnexII = null;
            }
            if (ODSAnnexIII != null)
            {
                ODSAnnexIII.Cleanup();
                ODSAnnexIII = null;
            }
            if (CO2 != null)
            {
                CO2.Cleanup();
                CO2 = null;
            }
            if (EEOICons != null)
            {
                EEOICons.Cleanup();
                EEOICons = null;
            }
            if (SOx != null)
            {
                SOx.Cleanup();
                SOx = null;
            }
            if (NOx != null)
            {
                NOx.Cleanup();
                NOx = null;
            }
            if (PM != null)
            {
                PM.Cleanup();
                PM = null;
            }
            
            if (AdvancesNotification != null)
            {
                AdvancesNotification.Cleanup();
                AdvancesNotification = null;
            }
            if (Inadequacies != null)
            {
                Inadequacies.Cleanup();
                Inadequacies = null;
            }

            // Base cleanup runs last, after the child tiles have been released.
            base.Cleanup();
        }

        #region [ VESSEL BUILT DATE DATES ]
        /// <summary>
        /// Setting the same value again does not mark the model dirty, but it still raises
        /// PropertyChanged. With no Entity the setter does nothing.
        /// </summary>
        public DateTime? VesselBuiltDate { get { return this.Entity == null ? new DateTime?() : this.Entity.VesselBuiltDate; } set { if (this.Entity != null) { if (!object.Equals(this.Entity.VesselBuiltDate, value)) { this.Entity.VesselBuiltDate = value; base.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => VesselBuiltDate); } } }
        #endregion [ VESSEL BUILT DATE  ]

        /// <summary>
        /// Entity pass-through, like the properties that follow: reads give zero without an entity,
        /// writes are ignored then, and only a changed value marks the model dirty. The EEOICons
        /// tile copied this value in OnInitialised, so later changes here do not reach it.
        /// </summary>
        public System.Decimal EEOI { get { return this.Entity == null ? System.Decimal.Zero : this.Entity.EEOI; } set { if (this.Entity != null) { if (!object.Equals(this.Entity.EEOI, value)) { this.Entity.EEOI = value; base.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => EEOI); } } }
        /// <summary>
        /// Single-precision emission value. OnInitialised widens it to double and rounds it for the
        /// CO2 tile; later edits do not update that tile.
        /// </summary>
        public System.Single CoEmission { get { return this.Entity == null ? (float)0F : this.Entity.CoEmission; } set { if (this.Entity != null) { if (!object.Equals(this.Entity.CoEmission, value)) { this.Entity.CoEmission = value; base.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => CoEmission); } } }
        public System.Single NoEmission { get { return this.Entity == null ? (float)0F : this.Entity.NoEmission; } set { if (this.Entity != null) { if (!object.Equals(this.Entity.NoEmission, value)) { this.Entity.NoEmission = value; base.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => NoEmission); } } }
        public System.Single SoEmission { get { return this.Entity == null ? (float)0F : this.Entity.SoEmission; } set { if (this.Entity != null) { if (!object.Equals(this.Entity.SoEmission, value)) { this.Entity.SoEmission = value; base.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => SoEmission); } } }
        public System.Single PMEmission { get { return this.Entity == null ? (float)0F : this.Entity.PMEmission; } set { if (this.Entity != null) { if (!object.Equals(this.Entity.PMEmission, value)) { this.Entity.PMEmission = value; base.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => PMEmission); } } }

        /// <summary>
        /// Changing this value also raises BilgeWaterPercentage, because that property is derived
        /// from it. The same pairing applies to the sludge and slop setters.
        /// </summary>
        public System.Nullable<System.Single> BilgePercent { get { return this.Entity == null ? new System.Nullable<System.Single>() : this.Entity.BilgePercent; } set { if (this.Entity != null) { if (!object.Equals(this.Entity.BilgePercent, value)) { this.Entity.BilgePercent = value; base.AddConditionalIsDirty(); OnBilgePercentChanged(); } this.RaisePropertyChanged(() => BilgePercent); } } }
        public System.Nullable<System.Single> SludgePercent { get { return this.Entity == null ? new System.Nullable<System.Single>() : this.Entity.SludgePercent; } set { if (this.Entity != null) { if (!object.Equals(this.Entity.SludgePercent, value)) { this.Entity.SludgePercent = value; base.AddConditionalIsDirty(); OnSludgePercentChanged(); } this.RaisePropertyChanged(() => SludgePercent); } } }
        public System.Nullable<System.Single> SlopPercent { get { return this.Entity == null ? new System.Nullable<System.Single>() : this.Entity.SlopPercent; } set { if (this.Entity != null) { if (!object.Equals(this.Entity.SlopPercent, value)) { this.Entity.SlopPercent = value; base.AddConditionalIsDirty(); OnSlopPercentChanged(); } this.RaisePropertyChanged(() => SlopPercent); } } }
        /// <summary>
        /// Unlike the bilge, sludge and slop setters, this one has no derived property to raise.
        /// </summary>
        public System.Nullable<System.Single> SewagePercent { get { return this.Entity == null ? new System.Nullable<System.Single>() : this.Entity.SewagePercent; } set { if (this.Entity != null) { if (!object.Equals(this.Entity.SewagePercent, value)) { this.Entity.SewagePercent = value; base.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => SewagePercent); } } }


        #region [ METHODS ]

        /// <summary>
        /// Builds all derived state from the current Entity. The order matters: the shared
        /// dictionary must exist before any tile captures it, and IsElectronicLogbookActivated must
        /// be set before SetLogbookStatsEntity reads it to pick a branch. Properties changed
        /// afterwards are not copied into tiles that are already built.
        /// </summary>
        private void OnInitialised()
        {
            // Adds up outstanding attachments across all logbook records, for example 2 + 0 + 3 =
            // 5. It is 0 when the entity or its list is null.
            AttachmentOutstandingCount = Entity != null && Entity.LogbookDetail != null ? Entity.LogbookDetail.Sum(l => l.AttachmentOutstandingCount) : 0;

            VesselAge = SharedFunctions.CalculateVesselAge(VesselBuiltDate);
            // One dictionary is shared by reference with every tile and SEEMP item, so a change to
            // it shows in all of them.
            if (Paramters == null)
            {
                // A dictionary already assigned through the Paramters property is reused, not
                // replaced, and receives the entries below.
                Paramters = new Dictionary<string, object>();
            }
            // Dictionary.Add throws if a key is already present, so this method can run only once
            // for a given dictionary.
            Paramters.Add("VesselId", VesselId);
            Paramters.Add("VesselName", VesselName);
            Paramters.Add("IsVesselClickedKey", true);
            // The first SEEMP header is treated as the latest and the last as the previous one.
            // Previous is set only when there are at least two headers and is null otherwise,
            // while Latest is never null. Only the latest item gets the parameters.
            LatestSeempDetails = Entity != null && Entity.SeempHeaderDetail != null && Entity.SeempHeaderDetail.Any() ? new List<SEEMPDetailResponseViewModel> { new SEEMPDetailResponseViewModel(Entity.SeempHeaderDetail.FirstOrDefault(), NavigationContext, false){Paramters=Paramters} } : new List<SEEMPDetailResponseViewModel>();
            PreviousSeempDetails = Entity != null && Entity.SeempHeaderDetail != null && Entity.SeempHeaderDetail.Count() > 1 ? new List<SEEMPDetailResponseViewModel> { new SEEMPDetailResponseViewModel(Entity.SeempHeaderDetail.LastOrDefault(), NavigationContext, false) } : null;
            // Falls back to false, not null, when there are no logbook records.
            IsElectronicLogbookActivated = Entity != null && Entity.LogbookDetail != null && Entity.LogbookDetail.Any() ? Entity.LogbookDetail.FirstOrDefault().IsElectronicLogbookActivated : false;
            ActivationMessage = Entity != null && Entity.LogbookDetail != null && Entity.LogbookDetail.Any() ? Entity.LogbookDetail.FirstOrDefault().ActivationMessage : null;
            ActivationDescription = Entity != null && Entity.LogbookDetail != null && Entity.LogbookDetail.Any() ? Entity.LogbookDetail.FirstOrDefault().ActivationDescription : null;

            // Every logbook tile starts as a placeholder so the view always has an object to bind,
            // even when the entity has no record for that book.
            ORBPartA = SetLogbookStatsEntity(null, EnvironmentalManagerLogbookType.PartA);
            ORBPartB = SetLogbookStatsEntity(null, EnvironmentalManagerLogbookType.PartB);
            WaterBallast = SetLogbookStatsEntity(null, EnvironmentalManagerLogbookType.WaterBallast);
            Garbage = SetLogbookStatsEntity(null, EnvironmentalManagerLogbookType.Food);
            Sewage = SetLogbookStatsEntity(null, EnvironmentalManagerLogbookType.Sewage);
            ODSAnnexII = SetLogbookStatsEntity(null, ODSAnnexure.I);
            ODSAnnexIII = SetLogbookStatsEntity(null, ODSAnnexure.II);
            // Records only replace placeholders inside this block, so an entity with no logbook
            // records keeps all seven placeholders.
            if (Entity!=null && this.Entity.LogbookDetail != null && Entity.LogbookDetail.Any())
            {
                // If a logbook type appears more than once, only its first record is shown.
                if (this.Entity.LogbookDetail.Any(x => x.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.PartA)))
                {

                    // Any has already confirmed a match, so FirstOrDefault returns a record here
                    // and SetLogbookStatsEntity builds a full tile, not a placeholder.
                    ORBPartA = SetLogbookStatsEntity(this.Entity.LogbookDetail.Where(x => x.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.PartA)).FirstOrDefault(), EnvironmentalManagerLogbookType.PartA);
                }
                if (this.Entity.LogbookDetail.Any(x => x.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.PartB)))
                {
                    ORBPartB = SetLogbookStatsEntity(this.Entity.LogbookDetail.Where(x => x.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.PartB)).FirstOrDefault(), EnvironmentalManagerLogbookType.PartB);
                }
                if (this.Entity.LogbookDetail.Any(x => x.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.WaterBallast)))
                {
                    WaterBallast = SetLogbookStatsEntity(this.Entity.LogbookDetail.Where(x => x.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.WaterBallast)).FirstOrDefault(), EnvironmentalManagerLogbookType.WaterBallast);
                }
                if (this.Entity.LogbookDetail.Any(x => x.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.Food)))
                {
                    Garbage = SetLogbookStatsEntity(this.Entity.LogbookDetail.Where(x => x.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.Food)).FirstOrDefault(), EnvironmentalManagerLogbookType.Food);
                }
                if (this.Entity.LogbookDetail.Any(x => x.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.Sewage)))
                {
                    Sewage = SetLogbookStatsEntity(this.Entity.LogbookDetail.Where(x => x.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.Sewage)).FirstOrDefault(), EnvironmentalManagerLogbookType.Sewage);
                }
                // ODS books share one logbook type and are told apart by AnnexureId.
                if (this.Entity.LogbookDetail.Any(x => x.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ODS) && x.AnnexureId == EnumsHelper.GetKeyValue(ODSAnnexure.I)))
                {
                    // ODSAnnexure.I is passed as the Type of the ODSAnnexII tile, and the record's
                    // AnnexureId becomes its SourceId.
                    ODSAnnexII = SetLogbookStatsEntity(this.Entity.LogbookDetail.Where(x => x.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ODS) && x.AnnexureId == EnumsHelper.GetKeyValue(ODSAnnexure.I)).FirstOrDefault(), ODSAnnexure.I);
                }
                if (this.Entity.LogbookDetail.Any(x => x.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ODS) && x.AnnexureId == EnumsHelper.GetKeyValue(ODSAnnexure.II)))
                {
                    ODSAnnexIII = SetLogbookStatsEntity(this.Entity.LogbookDetail.Where(x => x.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ODS) && x.AnnexureId == EnumsHelper.GetKeyValue(ODSAnnexure.II)).FirstOrDefault(), ODSAnnexure.II);
                }
                
            }
            // The count tiles are built even without an entity; in that case their counts read as
            // 0.
            AdvancesNotification = new EnvironmentLandingPageDetails
            {
                ValueData = AdvancedNotificationCount, EnvCommandData = ActionMethod, Type = PortRestrictionsType.AdvancedNotifications,
                ParametersData = Paramters,
            };
            AttachmentOutstanding = new EnvironmentLandingPageDetails
            {
                ValueData = AttachmentOutstandingCount,
                EnvCommandData = ActionMethod,
                Type = EnvLAndingCountType.AttachmentOutstanding,
                ParametersData = Paramters
            };
            Inadequacies = new EnvironmentLandingPageDetails
            {
                ValueData = InadequaciesCount,
                EnvCommandData = ActionMethod,
                Type = PortRestrictionsType.Inadequacies,
                ParametersData = Paramters
            };
            // EEOI is a decimal, so it is converted to double before being rounded to four places;
            // 12.345678 becomes 12.3457.
            EEOICons = new EnvironmentLandingPageDetails
            {
                DecimalValue = Math.Round(Convert.ToDouble(EEOI),4),
                EnvCommandData = ActionMethod,
                Description = "EEOI",
                Type = EmissionType.EEOI,
                ParametersData = Paramters
            };
            // The float is widened to double before rounding, and the rounding also removes the
            // widening noise: 0.1F widens to about 0.100000001490116 and rounds back to 0.1.
            CO2 = new EnvironmentLandingPageDetails
            {
                DecimalValue = Math.Round((double)CoEmission, 4),
                EnvCommandData = ActionMethod,
                Description = "CO2",
                Type = EmissionType.CO2,
                ParametersData = Paramters
            };
            NOx = new EnvironmentLandingPageDetails
            {
                DecimalValue = Math.Round((double)NoEmission, 4),
                EnvCommandData = ActionMethod,
                Description = "NOx",
                Type = EmissionType.NOx,
                ParametersData = Paramters
            };
            SOx = new EnvironmentLandingPageDetails
            {
                DecimalValue = Math.Round((double)SoEmission, 4),
                EnvCommandData = ActionMethod,
                Description = "SOx",
                Type = EmissionType.SOx,
                ParametersData = Paramters
            };
            // Like the other emission tiles, PM gets a fixed Description label and an EmissionType
            // value as its Type.
            PM = new EnvironmentLandingPageDetails
            {
                DecimalValue = Math.Round((double)PMEmission, 4),
                EnvCommandData = ActionMethod,
                Description = "PM",
                Type = EmissionType.PM,
                ParametersData = Paramters
            };
            
        }

        /// <summary>
        /// Called from the BilgePercent setter only when the stored value actually changed, so
        /// bindings re-read the derived BilgeWaterPercentage.
        /// </summary>
        private void OnBilgePercentChanged()
        {
            RaisePropertyChanged(()=>BilgeWaterPercentage);
        }

        private void OnSludgePercentChanged()
        {
            RaisePropertyChanged(()=>SludgePercentage);
        }

        private void OnSlopPercentChanged()
        {
            RaisePropertyChanged(()=>SlopsPercentage);
        }

        #endregion


        /// <summary>
        /// Raises PropertyChanged on every assignment, even of the same instance. Assigning a new
        /// dictionary does not update tiles that already hold the old one.
        /// </summary>
        public Dictionary<string, object> Paramters
        {
            get { return _paramters; }
            set
            {
                _paramters = value;
                RaisePropertyChanged(() => Paramters);
            }
        }

        /// <summary>
        /// Set by OnInitialised. Changing it later does not update the AttachmentOutstanding tile,
        /// which keeps the copied value.
        /// </summary>
        public int AttachmentOutstandingCount
        {
            get { return _attachmentOutstandingCount; }
            set
            {
                _attachmentOutstandingCount = value;
                RaisePropertyChanged(() => AttachmentOutstandingCount);
            }
        }

        public List<SEEMPDetailResponseViewModel> PreviousSeempDetails
        {
            get { return _previousSeempDetails; }
            set
            {
                _previousSeempDetails = value;
                RaisePropertyChanged(() => PreviousSeempDetails);
            }
        }

        /// <summary>
        /// Raises only its own notification. IsDueDateCrossed is computed on each read, and no
        /// change is raised for it here.
        /// </summary>
        public DateTime DueDate
        {
            get { return _dueDate; }
            set
            {
                _dueDate = value;
                RaisePropertyChanged(() => DueDate);
            }
        }

        /// <summary>
        /// Hand-written notifying properties like this one raise PropertyChanged on every
        /// assignment, even when the value is unchanged.
        /// </summary>
        public EnvironmentLandingPageDetails Garbage
        {
            get { return _garbage; }
            set
            {
                _garbage = value;
                RaisePropertyChanged(() => Garbage);
            }
        }

        public EnvironmentLandingPageDetails Sewage
        {
            get { return _sewage; }
            set
            {
                _sewage = value;
                RaisePropertyChanged(() => Sewage);
            }
        }

        public EnvironmentLandingPageDetails WaterBallast
        {
            get { return _waterBallast; }
            set
            {
                _waterBallast = value;
                RaisePropertyChanged(() => WaterBallast);
            }
        }

        public bool IsHeaderSelected
        {
            get { return _isHeaderSelected; }
            set
            {
                _isHeaderSelected = value;
                RaisePropertyChanged(() => IsHeaderSelected);
            }
        }

        public EnvironmentLandingPageDetails Inadequacies
        {
            get { return _inadequacies; }
            set
            {
                _inadequacies = value;
                RaisePropertyChanged(() => Inadequacies);
            }
        }

        public EnvironmentLandingPageDetails AttachmentOutstanding
        {
            get { return _attachmentOutstanding; }
            set
            {
                _attachmentOutstanding = value;
                RaisePropertyChanged(() => AttachmentOutstanding);
            }
        }

        public double VesselAge
        {
            get { return _vesselAge; }
            set
            {
                _vesselAge = value;
                RaisePropertyChanged(() => VesselAge);
            }
        }

        public string VesselMasterName
        {
            get { return _vesselMasterName; }
            set
            {
                _vesselMasterName = value;
                RaisePropertyChanged(() => VesselMasterName);
            }
        }

        public string ChiefEnggName
        {
            get { return _chiefEnggName; }
            set
            {
                _chiefEnggName = value;
                RaisePropertyChanged(() => ChiefEnggName);
            }
        }

        /// <summary>
        /// Setting this after OnInitialised does not rebuild the logbook tiles, so they keep the
        /// branch chosen when they were built.
        /// </summary>
        public bool? IsElectronicLogbookActivated
        {
            get { return _isElectronicLogbookActivated; }
            set
            {
                _isElectronicLogbookActivated = value;
                RaisePropertyChanged(() => IsElectronicLogbookActivated);
            }
        }

        public string ActivationMessage
        {
            get { return _activationMessage; }
            set
            {
                _activationMessage = value;
                RaisePropertyChanged(() => ActivationMessage);
            }
        }

        public string ActivationDescription
        {
            get { return _activationDescription; }
            set
            {
                _activationDescription = value;
                RaisePropertyChanged(() => ActivationDescription);
            }
        }

        /// <summary>
        /// These properties use MvvmLight's Set, which raises PropertyChanged only when the new
        /// value differs from the stored one, unlike the hand-written setters above.
        /// </summary>
        public EnvironmentLandingPageDetails CO2
        {
            get { return _co2; }
            set { Set(() => CO2, ref _co2, value); }
        }

        public EnvironmentLandingPageDetails EEOICons
        {
            get { return _eeoiCons; }
            set { Set(() => EEOICons, ref _eeoiCons, value); }
        }

        public List<SEEMPDetailResponseViewModel> LatestSeempDetails
        {
            get { return _latestseempDetails; }
            set { Set(() => LatestSeempDetails, ref _latestseempDetails, value); }
        }

        public EnvironmentLandingPageDetails NOx
        {
            get { return _nox; }
            set { Set(() => NOx, ref _nox, value); }
        }

        public EnvironmentLandingPageDetails ODSAnnexII
        {
            get { return _odsAnnexII; }
            set { Set(() => ODSAnnexII, ref _odsAnnexII, value); }
        }

        public EnvironmentLandingPageDetails ODSAnnexIII
        {
            get { return _odsAnnexIII; }
            set { Set(() => ODSAnnexIII, ref _odsAnnexIII, value); }
        }

        public EnvironmentLandingPageDetails ORBPartA
        {
            get { return _orbPartA; }
            set { Set(() => ORBPartA, ref _orbPartA, value); }
        }

        public EnvironmentLandingPageDetails ORBPartB
        {
            get { return _orbPartB; }
            set { Set(() => ORBPartB, ref _orbPartB, value); }
        }

        public EnvironmentLandingPageDetails PM
        {
            get { return _pm; }
            set { Set(() => PM, ref _pm, value); }
        }

        public EnvironmentLandingPageDetails SOx
        {
            get { return _sox; }
            set { Set(() => SOx, ref _sox, value); }
        }

        /// <summary>
        /// Entity-backed, like VesselId below: reads give 0 without an entity, and writes are
        /// ignored then. The AdvancesNotification tile copied this value once in OnInitialised.
        /// </summary>
        public int AdvancedNotificationCount
        {
            get { return Entity != null ? Entity.AdvancedNotificationCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AdvancedNotificationCount, value))
                    {
                        Entity.AdvancedNotificationCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AdvancedNotificationCount);
                }
            }
        }

        /// <summary>
        /// Like AdvancedNotificationCount, it is entity-backed, reads 0 without an entity, and is
        /// copied once into the Inadequacies tile.
        /// </summary>
        public int InadequaciesCount
        {
            get { return Entity != null ? Entity.InadequaciesCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InadequaciesCount, value))
                    {
                        Entity.InadequaciesCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InadequaciesCount);
                }
            }
        }

        /// <summary>
        /// GetVesselMaster reads this on each run. The dictionary entry, however, was copied in
        /// OnInitialised and does not follow later changes.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Copied into the shared dictionary once by OnInitialised; later changes here are not
        /// carried into it.
        /// </summary>
        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// Backing field for the advance-notification count tile, which Cleanup releases along with
        /// the other tiles.
        /// </summary>
        private EnvironmentLandingPageDetails _advancesNotification;
        public EnvironmentLandingPageDetails AdvancesNotification
        {
            get { return _advancesNotification; }
            set { Set(() => AdvancesNotification, ref _advancesNotification, value); }
        }
    }
}
