/*
 * Lists the kinds of discharge, waste and record-book entries. Each one is tagged with an
 * EnumValueData key that is its declaration position written as text, from "0" for Garbage to
 * "320" for ServiceResumeEvent. No member sets an explicit number, so the underlying integer and
 * the key match: key "47" and the integer 47 both name Reception. Declaration order is the rule
 * that keeps this working, because a stored key means whichever member sits at that position. New
 * members must go after the last one, and no member may be removed, moved or inserted between
 * others without renumbering every key that follows it.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// The kind of a discharge, waste or record-book entry. The key is the member's number written
    /// as a string.
    /// </summary>
    public enum DischargeType
    {
        /// <summary>
        /// Garbage is position 0, so it is also default(DischargeType). A field that was never set
        /// reads as Garbage, not as None, whose key is 41.
        /// </summary>
        [EnumValueData(KeyValue = "0")]
        Garbage,
        [EnumValueData(KeyValue = "1")]
        AccidentalOrExceptionalDischarge,
        [EnumValueData(KeyValue = "2")]
        SlopCollectionTankWaste,
        [EnumValueData(KeyValue = "3")]
        OilyMixtureTanks,
        [EnumValueData(KeyValue = "4")]
        Waste_Oil,
        [EnumValueData(KeyValue = "5")]
        BallastingandCleaning,
        [EnumValueData(KeyValue = "6")]
        CargoWaste,
        [EnumValueData(KeyValue = "7")]
        EquipmentMaintenance,
        [EnumValueData(KeyValue = "8")]
        AdditionalOperationalEvent,
        [EnumValueData(KeyValue = "9")]
        OzoneSubstances,
        [EnumValueData(KeyValue = "10")]
        SewageDischarge,
        [EnumValueData(KeyValue = "11")]
        AnnexfleetA,
        [EnumValueData(KeyValue = "12")]
        OilRecord,
        [EnumValueData(KeyValue = "13")]
        RechargeRepairDetail,
        [EnumValueData(KeyValue = "14")]
        WasteDischarged,
        [EnumValueData(KeyValue = "15")]
        BlackWater,
        [EnumValueData(KeyValue = "16")]
        CargoResidue,
        [EnumValueData(KeyValue = "17")]
        DischargeMatrix,
        [EnumValueData(KeyValue = "18")]
        MixedSewage,
        [EnumValueData(KeyValue = "19")]
        ODSGasShipSupplyLog,
        [EnumValueData(KeyValue = "20")]
        ProtestLog,
        [EnumValueData(KeyValue = "21")]
        Ballast,
        /// <summary>
        /// Bilge (22) and BILGE (99) differ only in letter case, yet they are separate members with
        /// separate keys. Any lookup by name must therefore respect case, or one of them becomes
        /// unreachable.
        /// </summary>
        [EnumValueData(KeyValue = "22")]
        Bilge,
        /// <summary>
        /// DischargetoAtmosphere here (23) and DischargeToAtmosphere (33) differ only by the case
        /// of one letter and carry different keys, so a stored 23 and a stored 33 are different
        /// entries.
        /// </summary>
        [EnumValueData(KeyValue = "23")]
        DischargetoAtmosphere,
        [EnumValueData(KeyValue = "24")]
        IncineratorLog,
        [EnumValueData(KeyValue = "25")]
        ListBallastingDedicatedCleanBallastTank,
        [EnumValueData(KeyValue = "26")]
        Sludge,
        /// <summary>
        /// The names from Barge (27) to SludgeWaste (51) run in alphabetical order, but each key is
        /// still set by position. Inserting a new name at its alphabetical place in this run would
        /// shift every later key by one, so an existing stored "28" would then name a different
        /// member.
        /// </summary>
        [EnumValueData(KeyValue = "27")]
        Barge,
        [EnumValueData(KeyValue = "28")]
        BilgeProcessing,
        [EnumValueData(KeyValue = "29")]
        BungkerReceipt,
        [EnumValueData(KeyValue = "30")]
        Cargo,
        [EnumValueData(KeyValue = "31")]
        CargoTankCleaning,
        [EnumValueData(KeyValue = "32")]
        DAMLog,
        [EnumValueData(KeyValue = "33")]
        DischargeToAtmosphere,
        [EnumValueData(KeyValue = "34")]
        EquipmentMaintenanceLog,
        [EnumValueData(KeyValue = "35")]
        FreshWater,
        [EnumValueData(KeyValue = "36")]
        GarbageRoutineInspection,
        [EnumValueData(KeyValue = "37")]
        GreyWater,
        [EnumValueData(KeyValue = "38")]
        InboundGarbageLog,
        [EnumValueData(KeyValue = "39")]
        JobReport,
        [EnumValueData(KeyValue = "40")]
        LandBasedReceipt,
        /// <summary>
        /// None is an ordinary member at 41, not zero. A zero check therefore finds Garbage, and
        /// code meaning "no type" has to compare against 41.
        /// </summary>
        [EnumValueData(KeyValue = "41")]
        None,
        [EnumValueData(KeyValue = "42")]
        OilGas,
        [EnumValueData(KeyValue = "43")]
        OilTestingProcedures,
        [EnumValueData(KeyValue = "44")]
        OilyWaste,
        [EnumValueData(KeyValue = "45")]
        OutgoingGarbageLog,
        [EnumValueData(KeyValue = "46")]
        OzoneDepletingSubstances,
        [EnumValueData(KeyValue = "47")]
        Reception,
        /// <summary>
        /// Reception2 gets 48, one above Reception's 47, only because it is declared next; nothing
        /// in the name sets its key.
        /// </summary>
        [EnumValueData(KeyValue = "48")]
        Reception2,
        [EnumValueData(KeyValue = "49")]
        ServiceMonitoring,
        [EnumValueData(KeyValue = "50")]
        SludgeLog,
        [EnumValueData(KeyValue = "51")]
        SludgeWaste,
        /// <summary>
        /// A second alphabetical run starts here at 52 and ends with VoyageWeeklyRODB at 82. Here
        /// too the position, not the name, decides the key.
        /// </summary>
        [EnumValueData(KeyValue = "52")]
        AHBVGeBunkering,
        [EnumValueData(KeyValue = "53")]
        AHBVMEBunkering,
        [EnumValueData(KeyValue = "54")]
        AIRCC,
        [EnumValueData(KeyValue = "55")]
        BallastWater,
        [EnumValueData(KeyValue = "56")]
        Bunkering,
        [EnumValueData(KeyValue = "57")]
        Debunkering,
        [EnumValueData(KeyValue = "58")]
        Departed,
        [EnumValueData(KeyValue = "59")]
        DirtyBallast,
        [EnumValueData(KeyValue = "60")]
        EMISSION,
        [EnumValueData(KeyValue = "61")]
        EquipmentRechargeRepairLog,
        /// <summary>
        /// Failure (62) and FailureEvent (319) are separate members, so an entry stored with "62"
        /// never reads back as FailureEvent.
        /// </summary>
        [EnumValueData(KeyValue = "62")]
        Failure,
        /// <summary>
        /// GARBAGE (63) is distinct from Garbage (0). A value stored as 63 maps back to this
        /// member, not to the first one in the list.
        /// </summary>
        [EnumValueData(KeyValue = "63")]
        GARBAGE,
        [EnumValueData(KeyValue = "64")]
        GarbageDisposedAsCargoResidueOutsideSeca,
        [EnumValueData(KeyValue = "65")]
        GarbageFlagStateVisit,
        [EnumValueData(KeyValue = "66")]
        GarbageOutsideSECA,
        /// <summary>
        /// GasSupplys (67) and GasSupply (183) are separate members, and each carries its own key.
        /// </summary>
        [EnumValueData(KeyValue = "67")]
        GasSupplys,
        [EnumValueData(KeyValue = "68")]
        MARPOL_VIOLATION,
        [EnumValueData(KeyValue = "69")]
        ManualAllowed,
        [EnumValueData(KeyValue = "70")]
        MixedGreyWaste,
        [EnumValueData(KeyValue = "71")]
        Monitor_Control,
        [EnumValueData(KeyValue = "72")]
        ODS,
        [EnumValueData(KeyValue = "73")]
        ODSGasSupplyLog,
        /// <summary>
        /// ODSLanding (74) and ODSLandingForm (215) share a prefix but not a key, so prefix
        /// matching on names would conflate them.
        /// </summary>
        [EnumValueData(KeyValue = "74")]
        ODSLanding,
        [EnumValueData(KeyValue = "75")]
        SeaWaterDischargeShortCode,
        [EnumValueData(KeyValue = "76")]
        ServiceMonitoringControlFailure,
        [EnumValueData(KeyValue = "77")]
        SewageGreyWater,
        [EnumValueData(KeyValue = "78")]
        ShipSureAllowed,
        [EnumValueData(KeyValue = "79")]
        SludgeWeeklyROBReport,
        [EnumValueData(KeyValue = "80")]
        SoWAehFailureServiced,
        /// <summary>
        /// VoyageWeeklyROBReport (81), VoyageWeeklyRODB (82), VoyageWeeklyRob (310),
        /// VoyageWeeklyRobs (311) and VoyageWeeklyRobsSludge (312) are five distinct members, each
        /// with its own key.
        /// </summary>
        [EnumValueData(KeyValue = "81")]
        VoyageWeeklyROBReport,
        [EnumValueData(KeyValue = "82")]
        VoyageWeeklyRODB,
        /// <summary>
        /// From AIRPOLLUTION (83) to peb (318), the names follow ordinal sort order, in which every
        /// upper-case letter sorts before any lower-case one. That is why AIRPOLLUTION comes before
        /// AccidentalOrExceptionalEmmisions here.
        /// </summary>
        [EnumValueData(KeyValue = "83")]
        AIRPOLLUTION,
        [EnumValueData(KeyValue = "84")]
        AccidentalOrExceptionalEmmisions,
        [EnumValueData(KeyValue = "85")]
        AccidentallyOilDischarge,
        [EnumValueData(KeyValue = "86")]
        AddCargoOrChemicalWaste,
        [EnumValueData(KeyValue = "87")]
        AdditionalBallastingwhileLoading,
        [EnumValueData(KeyValue = "88")]
        AdditionalOil,
        [EnumValueData(KeyValue = "89")]
        AdditionalOperationalDetails,
        [EnumValueData(KeyValue = "90")]
        AdditionalOperationalProcedure,
        [EnumValueData(KeyValue = "91")]
        AdditionalOperationalProceduresAndGeneralRemarks,
        [EnumValueData(KeyValue = "92")]
        AdditionalOperationalProceduresCME,
        [EnumValueData(KeyValue = "93")]
        AdditionalOperationalProceduresOngoing,
        [EnumValueData(KeyValue = "94")]
        AdditionalOperations,
        [EnumValueData(KeyValue = "95")]
        AddtionUnderwaterDischargesOfPolluntants,
        [EnumValueData(KeyValue = "96")]
        Arrived,
        [EnumValueData(KeyValue = "97")]
        AuxiliaryMachinery,
        [EnumValueData(KeyValue = "98")]
        BALLAST_TREATMENT,
        /// <summary>
        /// BILGE sits at 99 inside the sorted run. Its upper-case spelling places it between
        /// BALLAST_TREATMENT and BSOX_BALLAST, because in ordinal order the letter after B decides:
        /// A, then I, then S.
        /// </summary>
        [EnumValueData(KeyValue = "99")]
        BILGE,
        [EnumValueData(KeyValue = "100")]
        BSOX_BALLAST,
        [EnumValueData(KeyValue = "101")]
        BWM,
        [EnumValueData(KeyValue = "102")]
        BWMV,
        [EnumValueData(KeyValue = "103")]
        BWP,
        [EnumValueData(KeyValue = "104")]
        BWT,
        [EnumValueData(KeyValue = "105")]
        BWTS_FLUSHING,
        [EnumValueData(KeyValue = "106")]
        BWTS_INTERNALBALLASTONLY,
        [EnumValueData(KeyValue = "107")]
        BWTS_OTHER,
        [EnumValueData(KeyValue = "108")]
        BWTS_REMOVAL,
        [EnumValueData(KeyValue = "109")]
        BWTS_SCM,
        /// <summary>
        /// BWdischarge (110) sorts after BWTS_SCM (109) and before BallastDischargeOutWard (111),
        /// because lower-case d comes after upper-case T, while W comes before lower-case a.
        /// </summary>
        [EnumValueData(KeyValue = "110")]
        BWdischarge,
        [EnumValueData(KeyValue = "111")]
        BallastDischargeOutWard,
        [EnumValueData(KeyValue = "112")]
        BallastDischargeShortCode,
        [EnumValueData(KeyValue = "113")]
        BallastWaterLogbookAdminEntry,
        [EnumValueData(KeyValue = "114")]
        BallastWaterManagement,
        [EnumValueData(KeyValue = "115")]
        Ballasting,
        [EnumValueData(KeyValue = "116")]
        BallastingCleaning,
        [EnumValueData(KeyValue = "117")]
        BallastingOfDedicatedCleanBallastTanks,
        [EnumValueData(KeyValue = "118")]
        BallastingOperation,
        [EnumValueData(KeyValue = "119")]
        BilgeSystem,
        [EnumValueData(KeyValue = "120")]
        BilgeWater,
        [EnumValueData(KeyValue = "121")]
        BilgeWaterDischargeShortCode,
        [EnumValueData(KeyValue = "122")]
        BilgeWaterWaterLogbookAdminEntry,
        [EnumValueData(KeyValue = "123")]
        BlackOrGreyWaterDischarge,
        [EnumValueData(KeyValue = "124")]
        BlackWaterDischarge,
        [EnumValueData(KeyValue = "125")]
        BlackWaterTreated,
        [EnumValueData(KeyValue = "126")]
        BunkerSoundingPortDept,
        [EnumValueData(KeyValue = "127")]
        BunkeringOfFuel,
        [EnumValueData(KeyValue = "128")]
        BunkeringOfFuelCME,
        [EnumValueData(KeyValue = "129")]
        CLEAN_BALLAST,
        [EnumValueData(KeyValue = "130")]
        CargoPump,
        [EnumValueData(KeyValue = "131")]
        ChangeOver,
        [EnumValueData(KeyValue = "132")]
        ChangeOverHSFOToMDO,
        [EnumValueData(KeyValue = "133")]
        ChemicalTanker,
        [EnumValueData(KeyValue = "134")]
        CleanglassPolishing,
        [EnumValueData(KeyValue = "135")]
        CleaningOfCargoTanks,
        [EnumValueData(KeyValue = "136")]
        CleaningOfCargoTanksCME,
        [EnumValueData(KeyValue = "137")]
        CleaningShipTanksandBallastTanks,
        [EnumValueData(KeyValue = "138")]
        CleaningTanks,
        [EnumValueData(KeyValue = "139")]
        ClosedLoop,
        [EnumValueData(KeyValue = "140")]
        CollectionPointToCollectionPoint,
        [EnumValueData(KeyValue = "141")]
        CompleteCounterflooding,
        [EnumValueData(KeyValue = "142")]
        CompleteDischargePort,
        [EnumValueData(KeyValue = "143")]
        CompleteDischargePortBallastTankData,
        [EnumValueData(KeyValue = "144")]
        CompleteDischargePortLoadTankData,
        [EnumValueData(KeyValue = "145")]
        CompleteLoadingPort,
        /// <summary>
        /// CompleteLoadingPortBallastTankData (146) and LoadingPortBallastTankData (195) are
        /// different members; the keys, not the shared words, tell stored entries apart.
        /// </summary>
        [EnumValueData(KeyValue = "146")]
        CompleteLoadingPortBallastTankData,
        [EnumValueData(KeyValue = "147")]
        CompleteLoadingPortLoadTankData,
        [EnumValueData(KeyValue = "148")]
        DefaultCategory,
        [EnumValueData(KeyValue = "149")]
        DirtyBallastManagement,
        [EnumValueData(KeyValue = "150")]
        DischargeBallast,
        [EnumValueData(KeyValue = "151")]
        DischargeOfBallastFromCleanTank,
        [EnumValueData(KeyValue = "152")]
        DischargeOfDirtyBallast,
        [EnumValueData(KeyValue = "153")]
        DischargePortBallastTankData,
        [EnumValueData(KeyValue = "154")]
        DischargePortLoadTankData,
        [EnumValueData(KeyValue = "155")]
        DischargeTo3rdParty,
        [EnumValueData(KeyValue = "156")]
        DischargeToTank,
        /// <summary>
        /// Disposal is also a member name in DischargeMethod. The code does not link the two enums,
        /// and here its key is "157".
        /// </summary>
        [EnumValueData(KeyValue = "157")]
        Disposal,
        [EnumValueData(KeyValue = "158")]
        EEDI,
        [EnumValueData(KeyValue = "159")]
        EEDIDeclarationForm,
        [EnumValueData(KeyValue = "160")]
        EEOI,
        [EnumValueData(KeyValue = "161")]
        EGA_LIST,
        [EnumValueData(KeyValue = "162")]
        EMFailure,
        [EnumValueData(KeyValue = "163")]
        ENGINEROOMBILGE,
        [EnumValueData(KeyValue = "164")]
        EguipmentStorage,
        [EnumValueData(KeyValue = "165")]
        EquipRechargeRepair,
        [EnumValueData(KeyValue = "166")]
        FailureMonitoring,
        [EnumValueData(KeyValue = "167")]
        FailureMonitoringControl,
        [EnumValueData(KeyValue = "168")]
        FailureMonitoringSummery,
        [EnumValueData(KeyValue = "169")]
        FailureOfEquipmentMonitoringControl,
        [EnumValueData(KeyValue = "170")]
        FailureOfEquipmentMonitoringControlAccidental,
        [EnumValueData(KeyValue = "171")]
        FailureOfEquipmentMonitoringControlOngoing,
        [EnumValueData(KeyValue = "172")]
        Food,
        [EnumValueData(KeyValue = "173")]
        FuelConsumed,
        [EnumValueData(KeyValue = "174")]
        FuelOilTransfer,
        [EnumValueData(KeyValue = "175")]
        GAS_BUNKERING_TANK,
        [EnumValueData(KeyValue = "176")]
        GTG,
        [EnumValueData(KeyValue = "177")]
        GarbageDischarged,
        [EnumValueData(KeyValue = "178")]
        GarbageDisposed,
        [EnumValueData(KeyValue = "179")]
        GarbageLogbookAdminEntry,
        [EnumValueData(KeyValue = "180")]
        GarbageReceipt,
        [EnumValueData(KeyValue = "181")]
        GarbageWasteDetails,
        [EnumValueData(KeyValue = "182")]
        GasLanding,
        [EnumValueData(KeyValue = "183")]
        GasSupply,
        /// <summary>
        /// GrayWater (184) and GreyWater (37) are separate members with different keys, despite the
        /// spelling difference being a single letter.
        /// </summary>
        [EnumValueData(KeyValue = "184")]
        GrayWater,
        [EnumValueData(KeyValue = "185")]
        GreyWaterDischarge,
        [EnumValueData(KeyValue = "186")]
        IGG,
        [EnumValueData(KeyValue = "187")]
        IMO_RENTEVIA,
        [EnumValueData(KeyValue = "188")]
        INVENTORY,
        [EnumValueData(KeyValue = "189")]
        INVENTORY_CHANGE,
        [EnumValueData(KeyValue = "190")]
        InWardBallast,
        /// <summary>
        /// Incinerator (191) is a separate member from IncineratorLog (24), and an Incinerator
        /// member also exists in DischargeMethod, which does not share these keys.
        /// </summary>
        [EnumValueData(KeyValue = "191")]
        Incinerator,
        [EnumValueData(KeyValue = "192")]
        InternalTransfer,
        [EnumValueData(KeyValue = "193")]
        InternalTransferOfCargoAndBallast,
        [EnumValueData(KeyValue = "194")]
        InternalTransfers,
        [EnumValueData(KeyValue = "195")]
        LoadingPortBallastTankData,
        [EnumValueData(KeyValue = "196")]
        LoadingPortLoadTankData,
        [EnumValueData(KeyValue = "197")]
        MARPOLTOTALRETENTIONDISCHARGE,
        [EnumValueData(KeyValue = "198")]
        MARPOL_CARGO_RESIDUE,
        [EnumValueData(KeyValue = "199")]
        MARPOL_DOMESTIC_GARBAGE,
        [EnumValueData(KeyValue = "200")]
        MARPOL_FOOD_GARBAGE,
        [EnumValueData(KeyValue = "201")]
        MARPOL_GARBAGE,
        [EnumValueData(KeyValue = "202")]
        MARPOL_INCINERATOR_ASH,
        [EnumValueData(KeyValue = "203")]
        MARPOL_PLASTIC,
        [EnumValueData(KeyValue = "204")]
        MGPS,
        [EnumValueData(KeyValue = "205")]
        MachinerySpaceBilge,
        [EnumValueData(KeyValue = "206")]
        MachinerySpaceOilWaterDischargeMonitoring,
        [EnumValueData(KeyValue = "207")]
        MachinerySpaceOilWaterDischargeMonitoringAccidental,
        [EnumValueData(KeyValue = "208")]
        MineDrainback,
        [EnumValueData(KeyValue = "209")]
        MonitoringControl,
        [EnumValueData(KeyValue = "210")]
        NavigationLog,
        [EnumValueData(KeyValue = "211")]
        NoDischarge,
        [EnumValueData(KeyValue = "212")]
        ODSAtmosphere,
        [EnumValueData(KeyValue = "213")]
        ODSGasLandingLog,
        [EnumValueData(KeyValue = "214")]
        ODSGasSupply,
        [EnumValueData(KeyValue = "215")]
        ODSLandingForm,
        [EnumValueData(KeyValue = "216")]
        ODSOfflandingLog,
        [EnumValueData(KeyValue = "217")]
        ODSRauh,
        [EnumValueData(KeyValue = "218")]
        OILY_BALLAST,
        [EnumValueData(KeyValue = "219")]
        OILY_WATER_RESIDUE,
        [EnumValueData(KeyValue = "220")]
        OMSA,
        [EnumValueData(KeyValue = "221")]
        OTHERGASESVENTING,
        /// <summary>
        /// OWS here has key "222". DischargeMethod also declares an OWS member, but nothing shown
        /// maps one to the other.
        /// </summary>
        [EnumValueData(KeyValue = "222")]
        OWS,
        [EnumValueData(KeyValue = "223")]
        OWS_BUNKERTRANSFER,
        [EnumValueData(KeyValue = "224")]
        OWS_CARGOTANK_BILGES,
        [EnumValueData(KeyValue = "225")]
        OWS_DEBALLASTING,
        [EnumValueData(KeyValue = "226")]
        OWS_DRYDOCK,
        [EnumValueData(KeyValue = "227")]
        OWS_HYDROCARBONS,
        [EnumValueData(KeyValue = "228")]
        OWS_OTHER,
        [EnumValueData(KeyValue = "229")]
        OWS_RETURNREGISTRATION,
        [EnumValueData(KeyValue = "230")]
        OWS_SLUDGE,
        [EnumValueData(KeyValue = "231")]
        OWS_TANKBOTTOMSTRIP,
        [EnumValueData(KeyValue = "232")]
        OZONE_DEPLETING_SUBSTANCES,
        [EnumValueData(KeyValue = "233")]
        Oil,
        [EnumValueData(KeyValue = "234")]
        OilyBilgeWater,
        [EnumValueData(KeyValue = "235")]
        OilyDischargeMonitoring,
        [EnumValueData(KeyValue = "236")]
        OilyDischargeMonitoringControl,
        [EnumValueData(KeyValue = "237")]
        OilyMixtureROB,
        [EnumValueData(KeyValue = "238")]
        OilyWasteDetails,
        [EnumValueData(KeyValue = "239")]
        OilyWaterSeparator,
        [EnumValueData(KeyValue = "240")]
        OrbPartBEvent,
        /// <summary>
        /// OverBoardDischarge also appears in DischargeMethod. Here it sits at 241, right after
        /// OilyWaterSeparator and OrbPartBEvent in the sorted run.
        /// </summary>
        [EnumValueData(KeyValue = "241")]
        OverBoardDischarge,
        [EnumValueData(KeyValue = "242")]
        OverboardDischargeOfGarbage,
        [EnumValueData(KeyValue = "243")]
        OzoneDepletingForm,
        [EnumValueData(KeyValue = "244")]
        PlantMaintenanceLog,
        [EnumValueData(KeyValue = "245")]
        PlantRechargeRepairLog,
        [EnumValueData(KeyValue = "246")]
        PollutionSeaDischargeApproval,
        [EnumValueData(KeyValue = "247")]
        PortWasteOrFisingGear,
        [EnumValueData(KeyValue = "248")]
        PreArrivalDischarge,
        [EnumValueData(KeyValue = "249")]
        PreArrivalDischargeRegeneration,
        [EnumValueData(KeyValue = "250")]
        PreArrivalDischargeSlop,
        [EnumValueData(KeyValue = "251")]
        RUBBISH_INCINERATOR,
        [EnumValueData(KeyValue = "252")]
        RainWater,
        [EnumValueData(KeyValue = "253")]
        Regeneration,
        [EnumValueData(KeyValue = "254")]
        RobReport,
        [EnumValueData(KeyValue = "255")]
        SBM,
        /// <summary>
        /// SEWAGE (256) and Sewage (269) differ only in case. SEWAGE comes first because in ordinal
        /// order upper-case E sorts before lower-case e.
        /// </summary>
        [EnumValueData(KeyValue = "256")]
        SEWAGE,
        [EnumValueData(KeyValue = "257")]
        SHIP_RECYCLE,
        [EnumValueData(KeyValue = "258")]
        SLUDGE_WASTE_RESIDUE,
        [EnumValueData(KeyValue = "259")]
        SOx,
        [EnumValueData(KeyValue = "260")]
        SOxLogbookAdminEntry,
        [EnumValueData(KeyValue = "261")]
        SSPVIRON,
        [EnumValueData(KeyValue = "262")]
        STPSanitaryWaste,
        [EnumValueData(KeyValue = "263")]
        SWaCC,
        [EnumValueData(KeyValue = "264")]
        ScrubberDrain,
        [EnumValueData(KeyValue = "265")]
        SeaWaterLogbookAdminEntry,
        [EnumValueData(KeyValue = "266")]
        ServiceOfEquipmentMonitoringControl,
        [EnumValueData(KeyValue = "267")]
        ServiceOfEquipmentMonitoringControlAccidental,
        [EnumValueData(KeyValue = "268")]
        ServiceOfEquipmentMonitoringControlOngoing,
        [EnumValueData(KeyValue = "269")]
        Sewage,
        [EnumValueData(KeyValue = "270")]
        SewageBlackAndGreyWater,
        [EnumValueData(KeyValue = "271")]
        SewageBlackWater,
        [EnumValueData(KeyValue = "272")]
        SewageDischarged,
        [EnumValueData(KeyValue = "273")]
        SewagePolluting,
        [EnumValueData(KeyValue = "274")]
        SewageRecord,
        [EnumValueData(KeyValue = "275")]
        SewageTreatmentPlant,
        [EnumValueData(KeyValue = "276")]
        SewageWasteDetails,
        [EnumValueData(KeyValue = "277")]
        ShoreDisposal,
        [EnumValueData(KeyValue = "278")]
        SludgeHandling,
        [EnumValueData(KeyValue = "279")]
        SludgeOilBilgeOil,
        [EnumValueData(KeyValue = "280")]
        SludgeOilGarbageLogbookAdminEntry,
        [EnumValueData(KeyValue = "281")]
        SludgeTransfer,
        [EnumValueData(KeyValue = "282")]
        SludgeWasteTanks,
        [EnumValueData(KeyValue = "283")]
        SluggedGarbage,
        [EnumValueData(KeyValue = "284")]
        SoWAehAdditionalFieldPhotoTaken,
        [EnumValueData(KeyValue = "285")]
        SoWAehComment,
        [EnumValueData(KeyValue = "286")]
        SoWAehDamageClaimSurveyCommentOnShore,
        [EnumValueData(KeyValue = "287")]
        SoWAehDirtyBallastDischarge,
        [EnumValueData(KeyValue = "288")]
        SoWAehDirtyFreshWaterDischarge,
        [EnumValueData(KeyValue = "289")]
        SoWAehDiscoverDirtyFreshWater,
        [EnumValueData(KeyValue = "290")]
        SoWAehEquipmentRepair,
        [EnumValueData(KeyValue = "291")]
        SoWAehLowSulphurHSFOBunkering,
        [EnumValueData(KeyValue = "292")]
        SoWAehMDOBunkering,
        [EnumValueData(KeyValue = "293")]
        SoWAehMissingDirtyFreshWater,
        [EnumValueData(KeyValue = "294")]
        SoWAehOnboardIncineration,
        [EnumValueData(KeyValue = "295")]
        SoWAehOnlyLowSulphurMDOBunkering,
        [EnumValueData(KeyValue = "296")]
        SoWAehPhotoTaken,
        [EnumValueData(KeyValue = "297")]
        SoWAehProcedureCommiteeCommentDischargeAction,
        [EnumValueData(KeyValue = "298")]
        SoWAehVesselInspectionCommentOnShore,
        [EnumValueData(KeyValue = "299")]
        SoWAehVesselInternalInspectionComment,
        [EnumValueData(KeyValue = "300")]
        SoWAehWasteOilOnShoreFacility,
        [EnumValueData(KeyValue = "301")]
        SoWAehWasteOilOutsideEmirates,
        [EnumValueData(KeyValue = "302")]
        Spentchemical,
        [EnumValueData(KeyValue = "303")]
        StartLoadingPort,
        [EnumValueData(KeyValue = "304")]
        StartOfDischarging,
        [EnumValueData(KeyValue = "305")]
        TakingonBallastingWaterCounterflooding,
        [EnumValueData(KeyValue = "306")]
        TankCleaning,
        [EnumValueData(KeyValue = "307")]
        UWD,
        [EnumValueData(KeyValue = "308")]
        UnderwayRobReport,
        [EnumValueData(KeyValue = "309")]
        VoluntarilyAdditionalUnderwaterDischargesOfPolluntants,
        [EnumValueData(KeyValue = "310")]
        VoyageWeeklyRob,
        [EnumValueData(KeyValue = "311")]
        VoyageWeeklyRobs,
        [EnumValueData(KeyValue = "312")]
        VoyageWeeklyRobsSludge,
        [EnumValueData(KeyValue = "313")]
        WELINE,
        [EnumValueData(KeyValue = "314")]
        WeeklyCollectiveTankSpaceROB,
        /// <summary>
        /// WeeklyRoBReport (315) and WeeklyRobReportCME (316) spell Rob with different cases. They
        /// sit next to each other only through the ordinal sort, and their keys differ by one.
        /// </summary>
        [EnumValueData(KeyValue = "315")]
        WeeklyRoBReport,
        [EnumValueData(KeyValue = "316")]
        WeeklyRobReportCME,
        /// <summary>
        /// inter_admin_Ship_mgmt_Company_Manager (317) and peb (318) end the sorted run, because
        /// names starting with a lower-case letter sort after all upper-case ones.
        /// </summary>
        [EnumValueData(KeyValue = "317")]
        inter_admin_Ship_mgmt_Company_Manager,
        [EnumValueData(KeyValue = "318")]
        peb,
        /// <summary>
        /// FailureEvent (319) and ServiceResumeEvent (320) break the name order and sit after the
        /// sorted run. Placing them at the end leaves every earlier key unchanged; putting them at
        /// their alphabetical places would have shifted dozens of keys.
        /// </summary>
        [EnumValueData(KeyValue = "319")]
        FailureEvent,
        /// <summary>
        /// ServiceResumeEvent is the last member, so the highest key is "320" and the enum has 321
        /// members. A cast integer below 0 or above 320 names no member, and the next member added
        /// should take "321".
        /// </summary>
        [EnumValueData(KeyValue = "320")]
        ServiceResumeEvent,
    }
}
