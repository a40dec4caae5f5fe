/*
 * Holds every user-facing text of the vessel module as compile-time string constants, grouped
 * loosely by screen or feature: prompts, success and failure notices, and field validation texts.
 * The constants hold no logic; each states a rule that some check elsewhere applies. Most texts
 * are fixed, but some carry composite-format placeholders such as {0} and {1}, which must be
 * filled through string.Format or an equivalent call before display. Because they are const, their
 * values are copied into each call site at compile time.
 */
namespace EvraTo.Framework.Vessel
{
    /// <summary>
    /// Internal, so only code in this assembly can reach these texts, and the values are inlined
    /// wherever they are used, so a change takes effect only after the using code is rebuilt.
    /// </summary>
    internal class Messages
    {        
        /// <summary>
        /// A fixed text with no placeholder, so it can be shown as it stands for any empty result.
        /// </summary>
        public const string NoDetailsFound = "No details found.";
        /// <summary>
        /// A yes/no confirmation text; it only asks the question, and whatever parameters are
        /// affected is decided by the code that shows it.
        /// </summary>
        public const string GeneratorChangeConfirmMessage = "Some parameters will get affected .Do you want to change?";
        public const string DataExportedSuccessfullyMessage = "Data exported succesfully";
        public const string DeleteEquipmentConfirmationMessage = "Do you want to delete the selected equipment";
        public const string DeleteAgreementConfirmationMessage = "Do you want to delete the selected union?";
        public const string DeleteSurveyAndServicesMessage = "Do you want to delete the selected survey and service?";
        /// <summary>
        /// The text warns that removing the office also removes its mapped fleets; the constant
        /// performs nothing itself, so the text stays accurate only while the removal code keeps
        /// doing that.
        /// </summary>
        public const string RemoveTEchOfficeConfirmationMessage = "Removing Technical Office will remove all mapped fleets. Do you want to continue?";
        public const string COBConfigurationSuccessMessage = "COB configuration updated successfully.";
        public const string COBConfigurationFailureMessage = "COB configuration update failure.";        
        public const string DeleteAgreementSuccessMessage = "Union deleted successfully.";

        /// <summary>
        /// From here the measured quantities mostly come in pairs: a Blank text for a missing value
        /// and a GreaterThanZero or Zero text whose wording rejects values less than or equal to
        /// zero, so the accepted range is strictly above zero (0 is rejected, 0.01 is accepted).
        /// </summary>
        public const string GeneratorBlankMessage = "Generator cannot be blank.";

        public const string RPMEngineBlankMessage = "RPM engine cannot be blank.";
        public const string RPMEngineGreaterThanZeroMessage = "RPM engine cannot be less than or equal to zero.";

        public const string GovernorOutputBlankMessage = "Governor output cannot be blank.";
        public const string GovernorOutputGreaterThanZeroMessage = "Governor output cannot be less than or equal to zero.";

        public const string FuelConsumptionBlankMessage = "Fuel consumption cannot be blank.";
        public const string FuelConsumptionGreaterThanZeroMessage = "Fuel consumption cannot be less than or equal to zero.";

        public const string SulphurContentofFuelBlankMessage = "Sulphur content of fuel cannot be blank.";
        public const string SulphurContentofFuelGreaterThanZeroMessage = "Sulphur content of fuel cannot be less than or equal to zero.";

        public const string ReactiveLoadBlankMessage = "Reactive load cannot be blank.";
        public const string ReactiveLoadGreaterThanZeroMessage = "Reactive load cannot be less than or equal to zero.";

        public const string CurrentBlankMessage = "Current cannot be blank.";
        public const string CurrentGreaterThanZeroMessage = "Current cannot be less than or equal to zero.";

        public const string CurrentMaxOperatingLoadBlankMessage = "Current max operating load cannot be blank.";
        public const string CurrentMaxOperatingLoadGreaterThanZeroMessage = "Current max operating load cannot be less than or equal to zero.";

        public const string FrequencyBlankMessage = "Frequency cannot be blank.";
        public const string FrequencyGreaterThanZeroMessage = "Frequency cannot be less than or equal to zero.";

        /// <summary>
        /// The hour texts reject a start hour greater than the end hour, so equal hours are
        /// allowed; the minute texts below also reject equal minutes, so 10:30 to 10:30 fails only
        /// on minutes.
        /// </summary>
        public const string StartTimeHoursBlankMessage = "Start time hours cannot be blank.";
        public const string StartTimeHoursInvalidMessage = "Start time hours cannot be greater than end time hours.";
        public const string EndTimeHoursInvalidMessage = "End time hours cannot be less than start time hours.";

        /// <summary>
        /// Stricter than the hour rule: start minutes must be strictly below end minutes (30 to 45
        /// passes, 45 to 45 fails), and the start and end texts state the same rule from each side.
        /// </summary>
        public const string StartTimeMinutesInvalidMessage = "Start time minutes cannot be greater than or equal to end time minutes.";
        public const string EndTimeMinutesInvalidMessage = "End time minutes cannot be less than or equal to start time minutes.";

        public const string StartTimeMinutesBlankMessage = "Start time minutes cannot be blank.";
        public const string EndTimeHoursBlankMessage = "End time hours cannot be blank.";
        public const string EndTimeMinutesBlankMessage = "End time minutes cannot be blank.";

        /// <summary>
        /// Mass flow meter readings follow three rules in these texts: present, above zero, and
        /// start strictly below end, so start 1200 with end 1200 is rejected by both the start and
        /// the end wording.
        /// </summary>
        public const string StartMassFlowMeterReadingBlankMessage = "Start mass flow meter reading cannot be blank.";
        public const string StartMassFlowMeterReadingZeroMessage = "Start mass flow meter reading cannot be less than or equal to zero.";
        public const string StartMassFlowMeterReadingInvalidMessage = "Start mass flow meter reading cannot be greater than or equal to end mass flow meter.";

        public const string EndMassFlowMeterReadingZeroMessage = "End mass flow meter reading cannot be less than or equal to zero.";
        public const string EndMassFlowMeterReadingInvalidMessage = "End mass flow meter reading cannot be less than or equal to start mass flow meter.";
        public const string EndMassFlowMeterReadingBlankMessage = "End mass flow meter reading cannot be blank.";

        /// <summary>
        /// The revolution counter texts repeat the meter pattern: present, above zero, and start
        /// strictly less than end.
        /// </summary>
        public const string StartRevolutionBlankMessage = "Start revolution counter reading cannot be blank.";
        public const string StartRevolutionZeroMessage = "Start revolution counter reading cannot be less than or equal to zero.";
        public const string StartRevolutionInvalidMessage = "Start revolution counter reading cannot be greater than or equal to end revolution counter reading.";

        public const string EndRevolutionZeroMessage = "End revolution counter reading cannot be less than or equal to zero.";
        public const string EndRevolutionInvalidMessage = "End revolution counter reading cannot be less than or equal to start revolution counter reading.";
        public const string EndRevolutionBlankMessage = "End revolution counter reading cannot be blank.";

        /// <summary>
        /// The cap is fixed in the text at 120% of MCR kW; for an MCR of 10000 kW the stated
        /// ceiling is 12000 kW, and a change to that percentage is not reflected here unless the
        /// string is edited.
        /// </summary>
        public const string IndicativePowerInvalidMessage = "Total indicative power can be upto 120% of MCR kW.";

        /// <summary>
        /// A generic text with no field name, for grids where several required cells are checked
        /// together.
        /// </summary>
        public const string MandatoryGridDetailsMessage = "Enter mandatory details.";

        /// <summary>
        /// The positive-value rule for engine RPM is further down, in EngineRPMZeroMessage, not
        /// next to this text.
        /// </summary>
        public const string EngineRPMBlankMessage = "Engine RPM cannot be blank.";

        public const string WaterLevelBlankMessage = "Water Level cannot be blank.";
        public const string WaterLevelZeroMessage = "Water level cannot be less than or equal to zero.";

        public const string FuelOilConsumptionBlankMessage = "Fuel oil consumption cannot be blank.";
        public const string FuelOilConsumptionZeroMessage = "Fuel oil consumption cannot be less than or equal to zero.";

        public const string FuelOilDensityBlankMessage = "Density of fuel oil cannot be blank.";
        public const string FuelOilDensityZeroMessage = "Density of fuel oil cannot be less than or equal to zero.";

        /// <summary>
        /// The temperature, density and consumption texts below use the same blank and
        /// greater-than-zero pairing as the generator fields.
        /// </summary>
        public const string FuelOilTempratureZeroMessage = "Fuel oil temprature cannot be less than or equal to zero.";
        public const string FuelOilTempratureBlankMessage = "Fuel oil temprature shouldnot be blank.";

        public const string SeaWaterTempBlankMessage = "Sea water temprature cannot be blank.";
        public const string SeaWaterTempZeroMessage = "Sea water temprature cannot be less than or equal to zero.";
        public const string EngineRoomTempBlankMessage = "Engine room temprature cannot be blank.";
        public const string EngineRoomTempZeroMessage = "Engine room temprature cannot be less than or equal to zero.";

        public const string SpecficCylOilConsumptionBlankMessage = "Specfic cylinder oil consumption cannot be blank.";
        public const string SpecficCylOilConsumptionZeroMessage = "Specfic cylinder oil consumption cannot be less than or equal to zero.";

        public const string ScavAirPressureBlankMessage = "Scav air pressure cannot be blank.";
        public const string ScavAirPressureZeroMessage = "Scav air pressure cannot be less than or equal to zero.";

        /// <summary>
        /// The scav air temperature pair is split: its zero text comes after the cylinder oil pair,
        /// so matching texts cannot be found by position alone.
        /// </summary>
        public const string ScavAirTempBlankMessage = "Scav air temperature cannot be blank.";
        public const string CylinderOilConsumpBlankMessage = "Cylinder oil consumption cannot be blank.";
        public const string CylinderOilConsumpZeroMessage = "Cylinder oil consumption cannot be less than or equal to zero.";
        public const string ScavAirTempZeroMessage = "Scav air temperature cannot be less than or equal to zero.";

        /// <summary>
        /// Spring constant and lower calorific value use the same pair pattern; both must be
        /// present and strictly positive.
        /// </summary>
        public const string SpringConstantBlankMessage = "Spring constant cannot be blank.";
        public const string SpringConstantZeroMessage = "Spring constant cannot be less than or equal to zero.";

        public const string LowerCalorificValueBlankMessage = "Lower calorific value of fuel cannot be blank.";
        public const string LowerCalorificValueZeroMessage = "Lower calorific value of fuel cannot be less than or equal to zero.";

        public const string EngineRPMZeroMessage = "Engine RPM cannot be less than or equal to zero.";

        /// <summary>
        /// The confirm, success and failure texts for deleting a trial form one set, used at each
        /// stage of the delete.
        /// </summary>
        public const string DeleteTrialConfirmMessage = "Do you want to delete the selected trial?";
        public const string TrialDeleteSuccessMessage = "Trial deleted succesfully!";
        public const string TrialDeleteFailureMessage = "Trial delete failed!";
        /// <summary>
        /// The accepted date range is written literally into the text in day-month-year form and is
        /// not derived from any value in this class.
        /// </summary>
        public const string DateNotValidMessage = "Please enter the date between 01-01-1753 to 12-12-9999";

        //Vessel details
        public const string TanksDetailsSaveSuccess = "Tank details saved successfully.";
        /// <summary>
        /// Save confirmations for the vessel details screens; each is a fixed sentence with no
        /// placeholder.
        /// </summary>
        public const string ManagementDetailsSaveSuccess = "Management details saved successfully.";
        public const string ManageFleetsSaveSuccess = "Fleets managed successfully.";
        /// <summary>
        /// The text states that the primary communication entry cannot be deleted; the check that
        /// enforces this is separate.
        /// </summary>
        public const string CantDeletePrimaryCommunication = "Primary communication cannot be deleted.";
        public const string DeleteCommunicationConfirmation = "Delete selected communication detail?";
        public const string ManagementTypeBlank = "Management type cannot be blank.";
        public const string ManagementStartDateBlank = "Management start date cannot be blank.";
        public const string VesselManagementNameBlank = "Vessel management name cannot be blank.";
        /// <summary>
        /// Management dates must differ: start must be strictly before end, so a start and end on
        /// the same day are rejected by both wordings.
        /// </summary>
        public const string ManagementStartDateValidation = "Management start date cannot be greater than or equal to management end date.";
        public const string ManagementEndDateValidation = "Management end date cannot be less than or equal to management start date.";

        //Performance trial
        public const string DetachSupplierConfirmation = "Are you sure to detach selected supplier?";
        public const string DetachSupplierSuccess = "Supplier detached successfully.";
        public const string SaveVesselPerformanceTrialSuccess = "Vessel performance trial details saved successfully.";
        public const string SaveCargoDetailSuccess = "Cargo details saved successfully.";
        public const string UpdateVesselPerformanceTrialSuccess = "Vessel performance trial details updated successfully.";
        /// <summary>
        /// Load point percentages must be above zero, different from one another and at least one
        /// in number, per the three texts that follow.
        /// </summary>
        public const string LoadPointPercentageGreaterThanZero = "Percentage cannot be less than or equal to zero for applicable load points.";
        /// <summary>
        /// {0} is followed by a literal percent sign, so the caller passes the bare number; 75
        /// gives "Load point 75% has no run selected.", and passing "75%" would give "75%%".
        /// </summary>
        public const string RunNotSelectedMessage = "Load point {0}% has no run selected.";
        public const string LoadPointPercentageMultiple = "Load % cannot be the same across load points";
        public const string AtLeastSingleLoadPointRequired = "At least single load point required";

        public const string ServiceCompanyBlank = "Company cannot be blank.";
        public const string ResponsibilityUserNameBlank = "Username cannot be blank.";
        public const string OfficeLimitBlank = "Office limit cannot be blank.";
        /// <summary>
        /// The office limit uses a "0" digit and no final full stop, unlike the other zero texts in
        /// this group.
        /// </summary>
        public const string OfficeLimitGreaterThanZero = "Office limit cannot be less than or equal to 0";
        public const string Level1LimitBlank = "Level 1 limit cannot be blank.";
        /// <summary>
        /// The limit texts describe a strictly rising chain: with vessel limit 500 and office limit
        /// 800, level 1 must exceed 800, level 2 must exceed level 1, and level 3 must exceed level
        /// 2.
        /// </summary>
        public const string Level1LimitLessValue = "Level 1 limit cannot be less than or equal to maximum of vessel limit and office limit.";
        public const string Level2LimitBlank = "Level 2 limit cannot be blank.";
        public const string Level2LimitGreaterValue = "Level 2 limit cannot be less than or equal to level 1 limit.";
        public const string Level3LimitGreaterValue = "Level 3 limit cannot be less than or equal to level 2 limit.";
        /// <summary>
        /// Duplicate texts for a responsibility already given to the same user and for a service
        /// and company pair that already exists.
        /// </summary>
        public const string ResponsibilityDuplicate = "Responsibility has already assigned to this user.";
        public const string ServiceCombinationExists = "Service and company combination already exists.";
        //Generator Trials
        public const string NoMainGeneratorFound = "No main generator found.";
        public const string BlankGeneratorSelection = "Select the generator for trial.";
        /// <summary>
        /// Two generic parameter texts: the first for numeric values, where zero and blank are both
        /// rejected, the second for text values, where only blank is rejected.
        /// </summary>
        public const string ParameterValueInvalidMessage = "Value cannot be zero or blank";
        public const string ParameterStringInvalidMessage = "Value cannot be blank";

        //Logo
        public const string MaximumComponentImageSizeMessage = "Maximum logo size allowed is 50 KB";
        /// <summary>
        /// Logo rules in these texts: size 50 KB at most and above zero bytes, and a file name of
        /// at most 30 characters counting the extension, so "logo.png" counts as 8.
        /// </summary>
        public const string ZeroComponentImageSizeMessage = "Logo file size has to be greater than zero byte";
        public const string MaximumComponentImageNameMessage = "Maximum logo file name length (with file extension) allowed is 30";
        public const string InvalidFileMessage = "Invalid file selected";

        /// <summary>
        /// Confirmation before deleting an attached document, and the text shown when the stored
        /// file for a document is missing.
        /// </summary>
        public const string AttachedDocumentDeleteConfirmation = "Are you sure you want to delete selected document?";
        public const string CannotViewDocumentFileDoesNotExist = "Cannot view document. File does not exist.";

        //Attached Document
        public const string FileIsLargeMultiple = "File {0} is greater than 2 MB!";
        /// <summary>
        /// {0} in these file texts takes the offending file name, so that each rejected file in a
        /// multiple selection can be reported on its own; the 2 MB limit is fixed in the text.
        /// </summary>
        public const string FileNotCorrectMultiple = "File {0} is not a acceptable type!";
        public const string FileIs0SizeMultiple = "File {0} is a 0 byte file!";
        public const string TitleCanNotBlank = "Title cannot be blank.";
        /// <summary>
        /// The success text names GA &amp; Drawings as the place the documents are saved to.
        /// </summary>
        public const string DocumentSaveSuccess = "Document(s) saved successfully in GA & Drawings.";
        public const string DocumentDeleted = "Document(s) deleted successfully.";

        public const string MaintainerSuccessMessage = "Maintainer details saved successfully";

        /// <summary>
        /// Success and failure texts for tank capacities and slop details come in matching pairs.
        /// </summary>
        public const string SaveTankCapacitiesSuccess = "Tank capacities saved successfully.";
        public const string SaveSlopDetailsSuccess = "Slop details saved successfully.";
        public const string SaveTankCapacitiesFailed = "Tank capacities saved failed.";
        public const string SaveSlopDetailsFailed = "Slop details saved failed.";
        /// <summary>
        /// The cargo tank limit of 15 is literal text, as is the 5 currency limit below; neither is
        /// taken from a setting.
        /// </summary>
        public const string MaxLimitForCargoTankExceeded = "You reached max limit (15) for adding cargo tanks.You can add Slop tanks only.";
        
        public const string MaxLimitForCurrenciesMessage = "You cannot select more than 5 currencies.";
        public const string SaveTankDimensionCapacitiesSuccess = "Cargo Capacity and Dimensions saved successfully.";
        public const string SaveTankDimensionCapacitiesFailed = "Cargo Capacity and Dimensions saved failed.";

        /// <summary>
        /// Crane and container hold save texts, again paired as success and failure.
        /// </summary>
        public const string SaveCargoCraneDetailSuccess = "Cargo crane detail saved successfully.";
        public const string SaveCargoCraneDetailFailed = "Cargo crane detail saved Failed.";
        public const string SaveContainerHoldsListSuccess = "Container holds saved successfully.";
        public const string SaveContainerHoldsListFailed = "Container holds saved failed.";

        //Eform
        public const string NoEformTemplates = "Cannot locate Eform Templates {0}";
        /// <summary>
        /// Eform save, copy and delete each have a success and a failure text; NoEformTemplates
        /// above them and CannotLoadPDFDocument below take a single {0} argument.
        /// </summary>
        public const string EformSaveSuccess = "Eform successfully saved";
        public const string EformSaveFail = "Cannot save Eform";
        public const string EformCopySuccess = "Eform successfully copied";
        public const string EformCopyFail = "Cannot copy Eform";
        public const string EformDeleteSuccess = "Eform successfully deleted";
        public const string EformDeleteFail = "Cannot delete Eform";
        public const string EformVesselNotSelected = "Please select a vessel";
        public const string EformAllHistoryCouldNotLoad = "History could not be loaded.";
        public const string EformSomeHistoryCouldNotLoad = "Some history records could not be loaded.";
        /// <summary>
        /// {0} is meant for the error detail, for example an exception message, appended after the
        /// colon.
        /// </summary>
        public const string CannotLoadPDFDocument = "Error when loading PDF document: {0}";
        public const string PrintSuccess = "Your document has been sent to your default printer";
        public const string VesselNotFound = "Cannot locate vessel details";

        /// <summary>
        /// IWS/Dry Dock texts for save and delete, each as success and failure.
        /// </summary>
        public const string DryDockDetailsSaveSuccessMessage = "IWS/Dry Dock details saved successfully.";
        public const string DryDockDetailsDeletedSuccessMessage = "IWS/Dry Dock deleted successfully.";
        public const string DryDockDetailsSaveFailedMessage = "IWS/Dry Dock details save failed.";
        public const string DryDockDetailsDeleteFailedMessage = "IWS/Dry Dock delete failed.";

        //vessel image
        public const string VesselImageMaxSizeMessage = "Maximum image size allowed is {0} KB";
        /// <summary>
        /// Unlike the image size text just above, which takes the KB limit as {0}, the vessel image
        /// texts that follow are fixed, and the 30 character name limit counts the extension as for
        /// logos.
        /// </summary>
        public const string VesselImageSelectionMessage = "Select Vessel Image";
        public const string ZeroVesselImageSizeMessage = "Vessel image file size has to be greater than zero byte";
        public const string MaximumVesselImageNameMessage = "Maximum vessel image file name length (with file extension) allowed is 30";

        //Equipments
        public const string EquipmentSavedSuccessfullyMessage = "Equipment detail have been saved successfully.";
        /// <summary>
        /// Equipment save texts and a duplicate check text for components already in the ODS
        /// equipment list.
        /// </summary>
        public const string EquipmentSavedFailedMessage = "Error while saving equipment detail.";
        public const string TypeCannotBeBlankMessage = "Type cannot be blank";
        public const string ComponentIsAlreadyAddedForOdsMessage = "Selected component already added in the ODS equipment containing list.";

        //Select Vessel first
        public const string SelectVesselAlert = "Select a vessel to continue";
        
        /// <summary>
        /// The unlock prompt warns that another user's unsaved changes are lost; the success and
        /// failure texts report the result.
        /// </summary>
        public const string UnlockEformAlert = "Are you sure you want to unlock? Other user's changes will not be saved";
        public const string UnlockEformSuccess = "Eform successfuly unlocked";
        public const string UnlockEformFailure = "Eform unlock failed";        

        public const string SaveCarDeckLoadAndDeckAreaListSuccess = "Car deck load & deck area details saved successfully.";
        public const string SaveCarDeckLoadAndDeckAreaListFailure = "Failed to save car deck load & deck area details.";
        /// <summary>
        /// Attachment prerequisites: one RSQ2 document before a management start date, all joining
        /// documents for the start date and all leaving documents for the end date.
        /// </summary>
        public const string NeedAtleastOneAttachment = "Kindly attach RSQ2 document in order to add management start date.";
        public const string NeedJoiningAttachment = "Kindly attach all joining documents in order to add management start date.";
        public const string NeedLeavingAttachment = "Kindly attach all leaving documents in order to add management end date.";
        /// <summary>
        /// The office transfer prompt is followed by its need for a from date and by the fallback
        /// text asking for the office to be updated directly.
        /// </summary>
        public const string TransferToOfficeConfirmMessage = "Do you want to Transfer Office?";
        public const string FromDateRequiredForTransferToOfficeMessage = "Please enter from date to transfer office.";
        public const string UpdateOfficeDirectlyMessage = "Please update office directly.";
        public const string ShowRollingPoAlert = "Please select Account,Supplier and currency before proceed.";
        public const string BunkerFuelTypesAdded = "Bunkering Fuels Added Successfully.";
        public const string DeleteSelectedFuelTypeConfirmation = "Are you sure you want to remove this fuel?";
        public const string BunkerFuelTypeDeletedSuccessfully = "Bunkering Fuel type deleted Successfully.";
        public const string ReportGeneratedSuccessfullyMessage = "Report generated Successfully.";
        public const string MaxPressureBlankFailureMessage = "Max. Pressure cannot be blank.";
        public const string CommentBlankMessage = "Comment cannot be blank.";

        /// <summary>
        /// Generic templates where {0} is a field name or limit; ValueBlankMessage with "Frequency"
        /// gives "Frequency cannot be blank.", the same text as FrequencyBlankMessage.
        /// </summary>
        public const string ParameterValueExceedsLimitMessage = "Value exceeds {0}.";
        /// <summary>
        /// This template allows zero and rejects only negative values, while
        /// ValueCannotBeLessThanEqualToZero below also rejects zero.
        /// </summary>
        public const string ValueCannotBeLessThanZeroMessage = "{0} cannot be less than zero.";
        public const string StartTimeBlankMessage = "Start time cannot be blank.";
        public const string EndTimeBlankMessage = "End time cannot be blank.";
        /// <summary>
        /// Start and end times may be equal in these texts; only a start later than the end is
        /// rejected.
        /// </summary>
        public const string StartTimeInvalidMessage = "Start time cannot be greater than end time.";
        public const string EndTimeInvalidMessage = "End time cannot be lesser than start time.";
        public const string ValueBlankMessage = "{0} cannot be blank.";
        public const string ValueCannotBeLessThanEqualToZero = "{0} cannot be less than or equal to zero.";
        /// <summary>
        /// Navigation guards for the ISO corrected values tab: unsaved changes must be saved, and
        /// the required details must exist first.
        /// </summary>
        public const string SaveDetailsBeforeISOTabNavigationMessage = "Kindly save changes before navigating to ISO Corrected Values Tab.";
        public const string SaveRequiredDetailsToViewISOValuesNavigationMessage = "Kindly save required details to view ISO Corrected Values.";
        public const string MonthlyPerformanceISOCorrectedSavedSuccessMessage = "Monthly Performance ISO Corrected saved successfully.";
        public const string MainEngineTrialsISOCorrectedSavedSuccessMessage = "Main Engine Trials ISO Corrected saved successfully.";
        public const string AtLeastOneEngineRequiredMessage = "At least one engine is required.";

        //Craft Trasnfer
        public const string EnterAllMandatoryFieldsForMessage = "Enter all mandatory fields for {0}";
        /// <summary>
        /// Craft transfer texts; {0} in the mandatory fields text and in the selection text takes
        /// the name of the missing item.
        /// </summary>
        public const string StartDateCannotBeBlank = "Start Date cannot be blank.";
        public const string MotherVesselOrWorkshpMustBeSelected = "You must select a {0}.";
        public const string AtleastOneUnassignedCraftMustBeSelected = "Atleast one unassigned craft must be selected.";
        public const string DaughterCraftsMappedSuccessfully = "Daughter Craft(s) mapped successfully.";
        public const string EndDateCannotBeBlank = "End Date cannot be blank.";
        public const string MovementReasonCannotBeBlank = "Reason for movement must be selected.";
        public const string RemarksCannotBeBlank = "Remarks cannot be blank.";
        public const string DaughterCraftMovementUpdateSuccessfully = "Daughter Craft Movement updated successfully.";
        public const string VesselNotAvailableInReplication = "The assigned vessel is not available in replication.";
        /// <summary>
        /// Location dates allow equality ("greater than or equal"), unlike the management dates,
        /// which must differ.
        /// </summary>
        public const string EndDateGreaterThanCurrentLocationStartDate = "End Date must be greater than or equal to current location Start Date.";
        public const string NewStartDateGreaterThanCurrentLocationEndDate = "New Location Start Date must be greater than or equal to current location End Date.";
        /// <summary>
        /// {0} takes the maximum torsion meter power, which the text appends after the dash.
        /// </summary>
        public const string TorsionMeterPowerExceedsMaxTorsionMeterPowerMessage = "Shaft Power cannot exceed Max Torsion Meter Power - {0}";
        public const string TechnicalOfficeSelect = "Atleast one technical office is required in Management details";
        public const string TechnicalFleetMandatory = "Atleast one technical fleet/group is required in Management details";

        /// <summary>
        /// The text gives an inclusive range of 1 to 30 days.
        /// </summary>
        public const string DayNotValidMessage = "Number of days to activate Crew user name on vessel should be between 1 to 30";
        public const string CreateUserDaysBlankMessage = "Create User (Days Before Sign-On) cannot be blank.";
        public const string ActivateUserDaysBlankMessage = "Activate User (Days Before Sign-On) cannot be blank.";
        /// <summary>
        /// Activate days must not exceed create days: create 10 with activate 12 is rejected, and
        /// 10 with 10 passes.
        /// </summary>
        public const string ActivateUserDaysGreaterMessage = "Activate user (before sign on days) cannot be greater than Create user (before sign on days).";

        public const string VesselDetailsSaveSuccessMessage = "Vessel details saved successfully.";
        public const string VesselDetailsSaveFailureMessage = "Failed to save vessel details.";

        /// <summary>
        /// Needs two arguments, the selected version as {0} and the latest version as {1};
        /// string.Format throws FormatException if only one is supplied, and the embedded \r\n
        /// splits the text into two lines.
        /// </summary>
        public const string VersionMismatchCopyAlertMessage = "The selected E-form version {0} is not the latest and cannot be copied.\r\nClick New to create and complete the form in the latest version {1}.";

        /// <summary>
        /// The text tells the user the PDF goes to the download folder.
        /// </summary>
        public const string EFormPrintSuccessfullMessage = "EForm downloaded successfully. Kindly check download folder for the PDF.";
    }
}
