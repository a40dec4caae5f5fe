/*
 * Holds this assembly's user-facing text as compile-time string constants: confirmation questions,
 * success and failure notices, and field validation errors. The class holds no checks, so the code
 * that shows a text must keep the rule it states, and the two must change together. Validation
 * texts mostly come in families for each field: a blank text, an at-or-below-zero text and a pair
 * for start/end ordering. A few are composite format templates whose {0} placeholder the caller
 * fills, for example with string.Format. The rest are shown as they stand.
 */
using System;

namespace EvraTo.Framework.VesselsIntoMang
{
    /// <summary>
    /// Internal, so only code in this assembly can reach these members. Const fields are read
    /// through the type name with no instance, and their values are copied into the using code when
    /// it compiles.
    /// </summary>
    internal class Messages
    {
        public const string NoDetailsFound = "No details found.";
        /// <summary>
        /// Phrased as a question, like the Delete and Detach texts, so it fits a yes/no prompt
        /// rather than a plain notice.
        /// </summary>
        public const string GeneratorChangeConfirmMessage = "Some parameters will get affected .Do you want to change?";
        public const string DataExportedSuccessfullyMessage = "Data exported succesfully";
        public const string DeleteEquipmentConfirmationMessage = "Do you want to delete the selected equipment";
        public const string DeleteAgreementConfirmationMessage = "Do you want to delete the selected union?";
        /// <summary>
        /// Success and failure texts come in pairs for one operation, and the caller picks one by
        /// the outcome. The same pattern recurs for trials, tanks, slop, cranes, holds, dry dock,
        /// equipment and Eforms.
        /// </summary>
        public const string COBConfigurationSuccessMessage = "COB configuration updated successfully.";
        public const string COBConfigurationFailureMessage = "COB configuration update failure.";
        public const string DeleteAgreementSuccessMessage = "Union deleted successfully.";
        public const string GeneratorBlankMessage = "Generator cannot be blank.";
        public const string RPMEngineBlankMessage = "RPM engine cannot be blank.";
        /// <summary>
        /// Despite the GreaterThanZero name, the text names the rejected case: zero fails along
        /// with negatives. So 0 and -3 both draw this message, while 0.5 does not. The other
        /// GreaterThanZero and Zero texts below state the same rule for their own fields.
        /// </summary>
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
        public const string StartTimeHoursBlankMessage = "Start time hours cannot be blank.";
        /// <summary>
        /// As worded, equal start and end hours are allowed; only a start hour later than the end
        /// hour is rejected. For example, 10 to 10 passes this text and 11 to 10 does not.
        /// </summary>
        public const string StartTimeHoursInvalidMessage = "Start time hours cannot be greater than end time hours.";
        public const string EndTimeHoursInvalidMessage = "End time hours cannot be less than start time hours.";
        /// <summary>
        /// Minutes are stricter than hours: equal start and end minutes are rejected. So 10:30 to
        /// 10:30 fails, while 10:30 to 10:45 passes.
        /// </summary>
        public const string StartTimeMinutesInvalidMessage = "Start time minutes cannot be greater than or equal to end time minutes.";
        public const string EndTimeMinutesInvalidMessage = "End time minutes cannot be less than or equal to start time minutes.";
        public const string StartTimeMinutesBlankMessage = "Start time minutes cannot be blank.";
        public const string EndTimeHoursBlankMessage = "End time hours cannot be blank.";
        public const string EndTimeMinutesBlankMessage = "End time minutes cannot be blank.";
        public const string StartMassFlowMeterReadingBlankMessage = "Start mass flow meter reading cannot be blank.";
        /// <summary>
        /// Each meter reading must be above zero, and the start must be strictly below the end.
        /// Start 1200 with end 1200 draws both Invalid texts, while start 1200 with end 1350 draws
        /// none.
        /// </summary>
        public const string StartMassFlowMeterReadingZeroMessage = "Start mass flow meter reading cannot be less than or equal to zero.";
        public const string StartMassFlowMeterReadingInvalidMessage = "Start mass flow meter reading cannot be greater than or equal to end mass flow meter.";
        public const string EndMassFlowMeterReadingZeroMessage = "End mass flow meter reading cannot be less than or equal to zero.";
        /// <summary>
        /// Mirrors the start-side text, stating the same ordering from the end reading, so the
        /// message can sit on whichever of the two fields is at fault. The revolution counter texts
        /// below follow the same pairing.
        /// </summary>
        public const string EndMassFlowMeterReadingInvalidMessage = "End mass flow meter reading cannot be less than or equal to start mass flow meter.";
        public const string EndMassFlowMeterReadingBlankMessage = "End mass flow meter reading cannot be blank.";
        public const string StartRevolutionBlankMessage = "Start revolution counter reading cannot be blank.";
        public const string StartRevolutionZeroMessage = "Start revolution counter reading cannot be less than or equal to zero.";
        public const string StartRevolutionInvalidMessage = "Start revolution counter reading cannot be greater than or equal to end revolution counter reading.";
        public const string EndRevolutionZeroMessage = "End revolution counter reading cannot be less than or equal to zero.";
        public const string EndRevolutionInvalidMessage = "End revolution counter reading cannot be less than or equal to start revolution counter reading.";
        public const string EndRevolutionBlankMessage = "End revolution counter reading cannot be blank.";
        /// <summary>
        /// Caps the total at 1.2 times MCR kW. With an MCR of 8,000 kW, totals up to 9,600 kW fit
        /// the text and 9,601 kW does not.
        /// </summary>
        public const string IndicativePowerInvalidMessage = "Total indicative power can be upto 120% of MCR kW.";
        public const string MandatoryGridDetailsMessage = "Enter mandatory details.";
        public const string EngineRPMBlankMessage = "Engine RPM cannot be blank.";
        public const string WaterLevelBlankMessage = "Water Level cannot be blank.";
        public const string WaterLevelZeroMessage = "Water level cannot be less than or equal to zero.";
        public const string FuelOilConsumptionBlankMessage = "Fuel oil consumption cannot be blank.";
        public const string FuelOilConsumptionZeroMessage = "Fuel oil consumption cannot be less than or equal to zero.";
        public const string FuelOilDensityBlankMessage = "Density of fuel oil cannot be blank.";
        public const string FuelOilDensityZeroMessage = "Density of fuel oil cannot be less than or equal to zero.";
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
        public const string ScavAirTempBlankMessage = "Scav air temperature cannot be blank.";
        public const string CylinderOilConsumpBlankMessage = "Cylinder oil consumption cannot be blank.";
        public const string CylinderOilConsumpZeroMessage = "Cylinder oil consumption cannot be less than or equal to zero.";
        public const string ScavAirTempZeroMessage = "Scav air temperature cannot be less than or equal to zero.";
        public const string SpringConstantBlankMessage = "Spring constant cannot be blank.";
        public const string SpringConstantZeroMessage = "Spring constant cannot be less than or equal to zero.";
        public const string LowerCalorificValueBlankMessage = "Lower calorific value of fuel cannot be blank.";
        public const string LowerCalorificValueZeroMessage = "Lower calorific value of fuel cannot be less than or equal to zero.";
        public const string EngineRPMZeroMessage = "Engine RPM cannot be less than or equal to zero.";
        public const string DeleteTrialConfirmMessage = "Do you want to delete the selected trial?";
        public const string TrialDeleteSuccessMessage = "Trial deleted succesfully!";
        public const string TrialDeleteFailureMessage = "Trial delete failed!";

        /// <summary>
        /// The accepted date bounds are fixed literals in the text, so a change to the date check
        /// needs a matching edit here.
        /// </summary>
        public const string DateNotValidMessage = "Please enter the date between 01-01-1753 to 12-12-9999";
        public const string TanksDetailsSaveSuccess = "Tank details saved successfully.";
        public const string ManagementDetailsSaveSuccess = "Management details saved successfully.";
        public const string ManageFleetsSaveSuccess = "Fleets managed successfully.";
        /// <summary>
        /// A refusal notice rather than a question, unlike the delete confirmation that follows it.
        /// </summary>
        public const string CantDeletePrimaryCommunication = "Primary communication cannot be deleted.";
        public const string DeleteCommunicationConfirmation = "Delete selected communication detail?";
        public const string ManagementTypeBlank = "Management type cannot be blank.";
        public const string ManagementStartDateBlank = "Management start date cannot be blank.";
        public const string VesselManagementNameBlank = "Vessel management name cannot be blank.";
       

        /// <summary>
        /// The start date must be strictly before the end date. A start and end on the same day
        /// break both texts, while an end a day or more later satisfies them.
        /// </summary>
        public const string ManagementStartDateValidation = "Management start date cannot be greater than or equal to management end date.";
        public const string ManagementEndDateValidation = "Management end date cannot be less than or equal to management start date.";
        public const string DetachSupplierConfirmation = "Are you sure to detach selected supplier?";
        public const string DetachSupplierSuccess = "Supplier detached successfully.";
        public const string SaveVesselPerformanceTrialSuccess = "Vessel performance trial details saved successfully.";
        public const string SaveCargoDetailSuccess = "Cargo details saved successfully.";
        public const string UpdateVesselPerformanceTrialSuccess = "Vessel performance trial details updated successfully.";
        /// <summary>
        /// Together, the load point texts ask for at least one load point, a percentage above zero
        /// on each applicable point, no two points with the same percentage, and a run chosen for
        /// each point.
        /// </summary>
        public const string LoadPointPercentageGreaterThanZero = "Percentage cannot be less than or equal to zero for applicable load points.";
        /// <summary>
        /// Composite format template: string.Format(RunNotSelectedMessage, 75) gives "Load point
        /// 75% has no run selected.", and the % sign after the placeholder is literal text.
        /// </summary>
        public const string RunNotSelectedMessage = "Load point {0}% has no run selected.";
        public const string LoadPointPercentageMultiple = "Load % cannot be the same across load points";
        public const string AtLeastSingleLoadPointRequired = "At least single load point required";
        public const string ServiceCompanyBlank = "Company cannot be blank.";
        public const string ResponsibilityUserNameBlank = "Username cannot be blank.";
        public const string OfficeLimitBlank = "Office limit cannot be blank.";
        /// <summary>
        /// The limits form a strict chain: office limit above 0, level 1 above the larger of the
        /// vessel and office limits, level 2 above level 1, and level 3 above level 2. With vessel
        /// 500 and office 800, level 1 must exceed 800 (e.g. 1000), so level 2 must exceed 1000.
        /// </summary>
        public const string OfficeLimitGreaterThanZero = "Office limit cannot be less than or equal to 0";
        public const string Level1LimitBlank = "Level 1 limit cannot be blank.";
        public const string Level1LimitLessValue = "Level 1 limit cannot be less than or equal to maximum of vessel limit and office limit.";
        public const string Level2LimitBlank = "Level 2 limit cannot be blank.";
        public const string Level2LimitGreaterValue = "Level 2 limit cannot be less than or equal to level 1 limit.";
        public const string Level3LimitGreaterValue = "Level 3 limit cannot be less than or equal to level 2 limit.";
        /// <summary>
        /// Duplicate texts: one user can hold a given responsibility once, and a service may pair
        /// with a company only once.
        /// </summary>
        public const string ResponsibilityDuplicate = "Responsibility has already assigned to this user.";
        public const string ServiceCombinationExists = "Service and company combination is already exists.";             
        public const string NoMainGeneratorFound = "No main generator found.";
        public const string BlankGeneratorSelection = "Select the generator for trial.";
        /// <summary>
        /// Numeric parameters reject both zero and blank, while the string variant on the next line
        /// rejects only blank.
        /// </summary>
        public const string ParameterValueInvalidMessage = "Value cannot be zero or blank";
        public const string ParameterStringInvalidMessage = "Value cannot be blank";
        /// <summary>
        /// These three texts state the logo file limits: at most 50 KB, more than 0 bytes, and a
        /// file name of at most 30 characters counting the extension, so "logo.png" counts as 8.
        /// </summary>
        public const string MaximumComponentImageSizeMessage = "Maximum logo size allowed is 50 KB";
        public const string ZeroComponentImageSizeMessage = "Logo file size has to be greater than zero byte";
        public const string MaximumComponentImageNameMessage = "Maximum logo file name length (with file extension) allowed is 30";
        public const string InvalidFileMessage = "Invalid file selected";
        public const string AttachedDocumentDeleteConfirmation = "Are you sure you want to delete selected document?";
        public const string CannotViewDocumentFileDoesNotExist = "Cannot view document. File does not exist.";
        /// <summary>
        /// Each file template takes the file name as {0}. Together they state a 2 MB ceiling, an
        /// accepted-type check and a 0-byte refusal for the named file.
        /// </summary>
        public const string FileIsLargeMultiple = "File {0} is greater than 2 MB!";
        public const string FileNotCorrectMultiple = "File {0} is not a acceptable type!";
        public const string FileIs0SizeMultiple = "File {0} is a 0 byte file!";
        public const string TitleCanNotBlank = "Title cannot be blank.";
      


        public const string DocumentSaveSuccess = "Document(s) saved successfully in GA & Drawings.";
        public const string DocumentDeleted = "Document(s) deleted successfully.";
        public const string MaintainerSuccessMessage = "Maintainer details saved successfully";
        public const string SaveTankCapacitiesSuccess = "Tank capacities saved successfully.";
        public const string SaveSlopDetailsSuccess = "Slop details saved successfully.";
        public const string SaveTankCapacitiesFailed = "Tank capacities saved failed.";
        public const string SaveSlopDetailsFailed = "Slop details saved failed.";
        /// <summary>
        /// The 15-tank cap is written into the text, so changing the cargo tank limit also means
        /// editing this string. Slop tanks are named as still allowed past it.
        /// </summary>
        public const string MaxLimitForCargoTankExceeded = "You reached max limit (15) for adding cargo tanks.You can add Slop tanks only.";
        /// <summary>
        /// The currency cap of 5 is likewise fixed in the text.
        /// </summary>
        public const string MaxLimitForCurrenciesMessage = "You cannot select more than 5 currencies.";
        public const string SaveTankDimensionCapacitiesSuccess = "Cargo Capacity and Dimensions saved successfully.";
        public const string SaveTankDimensionCapacitiesFailed = "Cargo Capacity and Dimensions saved failed.";
       
        public const string SaveCargoCraneDetailSuccess = "Cargo crane detail saved successfully.";
        public const string SaveCargoCraneDetailFailed = "Cargo crane detail saved Failed.";
      
        public const string SaveContainerHoldsListSuccess = "Container holds saved successfully.";
        public const string SaveContainerHoldsListFailed = "Container holds saved failed.";


        /// <summary>
        /// {0} is filled by the caller. The Eform texts below pair save, copy and delete with
        /// success and failure notices.
        /// </summary>
        public const string NoEformTemplates = "Cannot locate Eform Templates {0}";
        public const string EformSaveSuccess = "Eform successfully saved";
        public const string EformSaveFail = "Cannot save Eform";
        public const string EformCopySuccess = "Eform successfully copied";
        public const string EformCopyFail = "Cannot copy Eform";
        public const string EformDeleteSuccess = "Eform successfully deleted";
        public const string EformDeleteFail = "Cannot delete Eform";
        public const string EformVesselNotSelected = "Please select a vessel";
        /// <summary>
        /// {0} takes the error detail from the failed PDF load.
        /// </summary>
        public const string CannotLoadPDFDocument = "Error when loading PDF document: {0}";
        public const string PrintSuccess = "Your document has been sent to your default printer";

        public const string VesselNotFound = "Cannot locate vessel details";
        public const string DryDockDetailsSaveSuccessMessage = "IWS/Dry Dock details saved successfully.";
        public const string DryDockDetailsSaveFailedMessage = "IWS/Dry Dock details save failed.";

        /// <summary>
        /// Unlike the fixed 50 KB logo text, the vessel image ceiling is passed in as {0}, so the
        /// same text fits any limit the caller applies. For example, 200 gives "Maximum image size
        /// allowed is 200 KB".
        /// </summary>
        public const string VesselImageMaxSizeMessage = "Maximum image size allowed is {0} KB";
        public const string VesselImageSelectionMessage = "Select Vessel Image";
        public const string ZeroVesselImageSizeMessage = "Vessel image file size has to be greater than zero byte";
        public const string MaximumVesselImageNameMessage = "Maximum vessel image file name length (with file extension) allowed is 30";

        public const string EquipmentSavedSuccessfullyMessage = "Equipment detail have been saved successfully.";
        public const string EquipmentSavedFailedMessage = "Error while saving equipment detail.";
        public const string TypeCannotBeBlankMessage = "Type cannot be blank";
        /// <summary>
        /// States that a component may appear only once in the ODS equipment list.
        /// </summary>
        public const string ComponentIsAlreadyAddedForOdsMessage = "Selected component already added in the ODS equipment containing list.";

        public const string SelectVesselAlert = "Select a vessel to continue";
        /// <summary>
        /// Confirmation shown before unlocking an Eform; its text warns that another user's changes
        /// are lost. The two texts after it report the outcome.
        /// </summary>
        public const string UnlockEformAlert = "Are you sure you want to unlock? Other user's changes will not be saved";
        public const string UnlockEformSuccess = "Eform successfuly unlocked";
        public const string UnlockEformFailure = "Eform unlock failed";
        
    }
}
