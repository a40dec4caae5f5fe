namespace EvraTo.Framework.HotelDefectManager
{
    /// <summary>
    /// Class Messages.
    /// </summary>
    public static class Messages
    {
        #region Hotel Defect Messages

        /// <summary>
        /// The location cannot map to top level
        /// </summary>
        public const string LocationCannotMapToTopLevel = "Select a vessel location group to add a new location.";

        /// <summary>
        /// The spare already mapped message
        /// </summary>
        public const string SpareAlreadyMappedMessage = "Selected spare is already mapped.";
        /// <summary>
        /// The Job Component blank message
        /// </summary>
        public const string ComponentsBlankMessage = "Component cannot be blank.";
        /// <summary>
        /// The At least two counter Required message
        /// </summary>
        public const string AtleastTwoCounterRequiredMessage = "At least two counter values should be filled";

        /// <summary>
        /// The  Running hours from message
        /// </summary>
        public const string RunningHoursFromBlankMessage = "Running hours from cannot be blank.";
        /// <summary>
        /// The  Running hours to message
        /// </summary>
        public const string RunningHoursToBlankMessage = "Running hours to cannot be blank.";

        /// <summary>
        /// The  Running hours InvalidMessage Message
        /// </summary>
        public const string RunningHoursFromInvalidMessage = "Running hours from should be greater than zero.";
        /// <summary>
        /// The  Running hours from to Message
        /// </summary>
        public const string RunningHoursFromRangeMessage = "Running hours from should be between 1 and {0}.";
        /// <summary>
        /// The  Running hours InvalidMessage Message
        /// </summary>
        public const string RunningHoursToInvalidMessage = "Running hours to should be greater than zero.";

        /// <summary>
        /// The  Running hours must be greater than one message
        /// </summary>
        public const string RunningHoursToGreaterThanOneMessage = "Running hours to should be greater than 1.";
        /// <summary>
        /// The  Running hours to to Message
        /// </summary>
        public const string RunningHoursToRangeMessage = "Running hours to should be between 2 to 99,999";

        /// <summary>
        /// The  calendar value InvalidMessage Message
        /// </summary>
        public const string CalendarValueInvalidMessage = "Calendar value should be greater than zero.";

        /// <summary>
        /// The  counter value InvalidMessage Message
        /// </summary>
        public const string CounterValueInvalidMessage = "Counter value should be greater than zero.";
        /// <summary>
        /// The  months range  Message
        /// </summary>
        public const string CalendarMonthsRangeMessage = "Months should be between 1 to {0}.";
        /// <summary>
        /// The  weeks range Message
        /// </summary>
        public const string CalendarWeeksRangeMessage = "Weeks should be between 1 to 6.";
        /// <summary>
        /// The  calendar Mandatory Message
        /// </summary>
        public const string CalendarMandatoryMessage = "Calendar cannot be blank.";

        /// <summary>
        /// The Counter Mandatory Message
        /// </summary>
        public const string CounterMandatoryMessage = "Counters cannot be blank.";
        /// <summary>
        /// The Calendar Greater than zero message
        /// </summary>
        public const string CalendarGreaterThanZeroMessage = "Calendar should be greater than zero.";
        /// <summary>
        /// Counter Greater than zero message
        /// </summary>
        public const string CounterGreaterThanZeroMessage = "Counter should be greater than zero.";
        /// <summary>
        /// The description of event blank message
        /// </summary>
        public const string DescriptionOfEventBlankMessage = "Description of event cannot be blank.";
        /// <summary>
        /// The  hours InvalidMessage Message
        /// </summary>
        public const string HoursGreaterThanZeroMessage = "Hours should be greater than zero.";
        /// <summary>
        /// The  hours range message
        /// </summary>
        public const string HoursRangeMessage = "Hours should be between 1 to 99,999.";
        /// <summary>
        /// The  Revolution InvalidMessage Message
        /// </summary>
        public const string RevolutionGreaterThanZeroMessage = "Revolution should be greater than zero.";
        /// <summary>
        /// The  Revolution range message
        /// </summary>
        public const string RevolutionRangeMessage = "Revolution should be between 1 to 999,999,999.";
        /// <summary>
        /// The  Event InvalidMessage Message
        /// </summary>
        public const string EventsGreaterThanZeroMessage = "Event should be greater than zero.";

        /// <summary>
        /// The  Event range message
        /// </summary>
        public const string EventsRangeMessage = "Events should be between 1 to 9,999.";

        /// <summary>
        /// The cannot add job to top level message
        /// </summary>
        public const string JobCannotBeAddedToTopLevelMessage = "Job cannot be added to the top level.";

        /// <summary>
        /// The mandatory details must be filled message
        /// </summary>
        public const string MandatoryDetailsMustBeFilledMessage = "Select/Enter all mandatory details.";

        /// <summary>
        /// The system area job update message
        /// </summary>
        public const string SystemAreaJobUpdateMessage = "System area of the selected job updated successfully.";

        /// <summary>
        /// The confirm Edit mode message
        /// </summary>
        public const string ConfirmEditModeMessage = "Do you want to switch to edit mode?";

        /// <summary>
        /// The invalid component selected message
        /// </summary>
        public const string InvalidComponentSelectedMessage = "One or more component counter type does not match with job interval counter type. Select another component.";

        /// <summary>
        /// Shown when an inactive component is picked for mapping; only active components may be
        /// mapped.
        /// </summary>
        public const string InActiveComponentSelectedMessage = "Inactive component cannot be mapped.";

        /// <summary>
        /// The remove component confirmation message
        /// </summary>
        public const string RemoveComponentConfirmation = "Are you sure you want to unmap selected component?";

        /// <summary>
        /// The hotel defects without responsibility message
        /// </summary>
        public const string HotelDefectsWithoutResponsibilityMessage = "Hotel defects without assigned responsibility cannot be reported.";
        /// <summary>
        /// The HotelDefectsResponsibilityBlankMessage
        /// </summary>
        public const string HotelDefectsResponsibilityBlankMessage = "Responsibility cannot be blank.";

        /// <summary>
        /// The HotelDefectsResponsibilitySuccessMessage
        /// </summary>
        public const string HotelDefectsResponsibilitySuccessMessage = "Responsibility assigned successfully.";
        /// <summary>
        /// The HotelDefectsChangeResponsibilitySuccessMessage
        /// </summary>
        public const string HotelDefectsChangeResponsibilitySuccessMessage = "Responsibility changed successfully.";

        /// <summary>
        /// The DefectDeleteConfirmMessage
        /// </summary>
        public const string DefectDeleteConfirmMessage = "Do want to delete selected defect?";

        /// <summary>
        /// Plain text with no format placeholders, so it can be shown as it stands without
        /// string.Format.
        /// </summary>
        public const string DataExportedSuccessfullyMessage = "Data exported succesfully";
        /// <summary>
        /// The DefectTaskListDeleteConfirmMessage
        /// </summary>
        public const string DefectTaskListDeleteConfirmMessage = "Do want to delete selected task list? \nDeleting task list will delete all defects mapped to it.";

        /// <summary>
        /// The UnmappedSparesMessage
        /// </summary>
        public const string UnmappedSparesMessage = "Are you sure you want to unmap the spare?";

        /// <summary>
        /// The CannotUnmapSelectedSpareMessage
        /// </summary>
        public const string CannotUnmapSelectedSpareMessage = "Selected Spare cannot be unmapped as it is mapped to only one component and will become a lone spare.";

        /// <summary>
        /// The AtleastOneWorkOrderShouldBeSelected
        /// </summary>
        public const string AtleastOneWorkOrderShouldBeSelected = "Atleast one work order should be selected with remark and findings.";

        /// <summary>
        /// The SelectCategoryMessage
        /// </summary>
        public const string SelectCategoryMessage = "Select category";
        /// <summary>
        /// The SelectEquipementMessage
        /// </summary>
        public const string SelectEquipementMessage = "Select equipement";
        /// <summary>
        /// The EnterDefectTitleMesage
        /// </summary>
        public const string EnterDefectTitleMesage = "Enter defect title";
        /// <summary>
        /// The SelectDefectTypeMessage
        /// </summary>
        public const string SelectDefectTypeMessage = "Select defect type";
        /// <summary>
        /// The EnterDescriptionMessage
        /// </summary>
        public const string EnterDescriptionMessage = "Enter description";
        /// <summary>
        /// The DuplicateSpare
        /// </summary>
        public const string DuplicateSpare = "Same spare part(s) cannot be selected more than once.";

        /// <summary>
        /// RemoveCrewMessage
        /// </summary>
        public const string RemoveCrewMessage = "Are you sure to remove the selected crew ?";

        /// <summary>
        /// StepDescriptionMandatoryMessage
        /// </summary>
        public const string StepDescriptionMandatoryMessage = "Step description can not be blank";

        /// <summary>
        /// CompletionDateMandatoryMessage
        /// </summary>
        public const string CompletionDateMandatoryMessage = "Completion date can not be blank.";

        /// <summary>
        /// CrewMandatoryMessage
        /// </summary>
        public const string CrewMandatoryMessage = "Crew can not be blank";

        /// <summary>
        /// RejectConfirmation
        /// </summary>
        public const string RejectConfirmation = "Are you sure you want to reject selected defect?";
        /// <summary>
        /// ReopenConfirmation
        /// </summary>
        public const string ReopenConfirmation = "Are you sure you want to reopen selected defect?";
        /// <summary>
        /// CompleteConfirmation
        /// </summary>
        public const string CompleteConfirmation = "Are you sure you want to complete selected defect?";
        /// <summary>
        /// CloseConfirmation
        /// </summary>
        public const string CloseConfirmation = "Are you sure you want to close selected defect?";
        /// <summary>
        /// The DeleteConfirmation
        /// </summary>
        public const string DeleteConfirmation = "Are you sure you want to delete selected defect?";
        /// <summary>
        /// The DeleteJobConfirmation
        /// </summary>
        public const string DeleteJobConfirmation = "Are you sure you want to delete selected job?";
        /// <summary>
        /// The DeleteSuccess
        /// </summary>
        public const string DeleteSuccess = "Defect deleted successfully.";
        /// <summary>
        /// CompleteWOSuccess
        /// </summary>
        public const string CompleteWOSuccess = "Defect completed successfully.";
        /// <summary>
        /// CloseWOSuccess
        /// </summary>
        public const string CloseWOSuccess = "Defect closed successfully.";
        /// <summary>
        /// Hierarchy List Saved Successfully.
        /// </summary>
        public const string HierarchyListSavedSuccess = "Alternate hierarchy names saved successfully.";
        /// <summary>
        /// ReopenWOSuccess
        /// </summary>
        public const string ReopenWOSuccess = "Defect reopened successfully.";

        /// <summary>
        /// The DeleteJobSuccess
        /// </summary>
        public const string DeleteJobSuccess = "Job deleted successfully.";

        /// <summary>
        /// RejectSuccess
        /// </summary>
        public const string RejectSuccess = "Defect rejected successfully.";

        /// <summary>
        /// The ChangeResponsibilityConfirmation
        /// </summary>
        public const string ChangeResponsibilityConfirmation = "These changes will be applied for this as well as future work orders.\nDo you wish to continue?";

        /// <summary>
        /// The TaskDeletedMessage
        /// </summary>
        public const string TaskDeletedMessage = "Task deleted successfully.";
        /// <summary>
        /// The CannotRemoveTaskAlertMessage
        /// </summary>
        public const string CannotRemoveTaskAlertMessage = "There should be at least one task for the job";
        /// <summary>
        /// The Component Category Not Selected
        /// </summary>
        public const string ComponentCategoryNotSelected = "Please select a category for component.";
        /// <summary>
        /// The ComponentCanBeAddedToSystemAreaMessage
        /// </summary>
        public const string ComponentCanBeAddedToSystemAreaMessage = "Component can be added only to a sub level system area.";

        /// <summary>
        /// The ComponentCannotBeAddedAtTopLevelMessage
        /// </summary>
        public const string ComponentCannotBeAddedAtTopLevelMessage = "Component cannot be added to the top level.";
        /// <summary>
        /// The SameSystemAreaInvalidMessage
        /// </summary>
        public const string SameSystemAreaInvalidMessage = "Select different system area.";

        /// <summary>
        /// The parameters reset message
        /// </summary>
        public const string ParametersResetMessage = "Paramters will get reset, Do you still want to continue?.";

        /// <summary>
        /// The DeleteSparesConfirmationMessage
        /// </summary>
        public const string DeleteSparesConfirmationMessage = "Are you sure you want to delete selected spare(s)?";

        /// <summary>
        /// The UnmapJobConfirmationMessage
        /// </summary>
        public const string UnmapJobConfirmationMessage = "Are you sure you want to unmap selected job?";

        /// <summary>
        /// ManHoursInvalidMessage
        /// </summary>
        public const string ManHoursInvalidMessage = "Man hours should be greater than zero.";

        /// <summary>
        /// RanksAlreadyMappedErrorMessage
        /// </summary>
        public const string RanksAlreadyMappedErrorMessage = "Selected Rank(s) are already added to the staff. ";

        /// <summary>
        /// SelectedCabinBlankMessage
        /// </summary>
        public const string SelectedCabinBlankMessage = "Cabin cannot be blank. ";

        /// <summary>
        /// SelectedSectionBlankMessage
        /// </summary>
        public const string SelectedSectionBlankMessage = "Area cannot be blank. ";
        /// <summary>
        /// Component Blank Message
        /// </summary>
        public const string SelectedComponentBlankMessage = "Component cannot be blank. ";

        /// <summary>
        /// The mapped components clear message
        /// </summary>
        public const string MappedComponentsClearConfirmMessage = "All data for mapped components will be removed and will be required to be updated on the  Schedule Task level. Would you like to continue with Job type change?";

        /// <summary>
        /// The ShoreStaffReportRequired
        /// </summary>
        public const string ShoreStaffReportRequired = "Adding Shore staff report is recommended. Do you want to continue without attachments?";

        /// <summary>
        /// The AttachmentRequiredMessage
        /// </summary>
        public const string AttachmentRequiredMessage = "Adding attachments is recommended. Do you want to continue without attachments?";

        /// <summary>
        /// The ReportFormMandatory
        /// </summary>
        public const string ReportFormMandatory = "Form has incomplete data, please fill all the details.";

        /// <summary>
        /// The ReportWorkDoneConfirmMessage
        /// </summary>
        public const string ReportWorkDoneConfirmMessage = "Do you want to report work order?";
        /// <summary>
        /// The ReportWorkDoneSuccessMessage
        /// </summary>
        public const string ReportWorkDoneSuccessMessage = "Report work done edited successfully.";

        /// <summary>
        /// The ReportFormSaveSuccess
        /// </summary>
        public const string ReportFormSaveSuccess = "Report forms saved successfully.";

        /// <summary>
        /// The DocumentSaveSuccess
        /// </summary>
        public const string DocumentSaveSuccess = "Document(s) saved successfully.";

        /// <summary>
        /// The Counter Reading InBetween
        /// </summary>
        public const string CounterReadingInBetween = "Counter reading should be between {0} and  {1}.";
        /// <summary>
        /// The Counter Reading Less Than Previous Reading
        /// </summary>
        public const string CounterReadingLessThanPreviousReading = "Counter reading should be greater than or equal to {0}.";
        /// <summary>
        /// The Counter Reading Greater Than Most Recent Reading
        /// </summary>
        public const string CounterReadingGreaterThanMostRecentReading = "Counter reading should be less than or equal to {0}.";
        /// <summary>
        /// The Invalid Counter Reading
        /// </summary>
        public const string InvalidCounterReading = "Invalid counter reading.";

        /// <summary>
        /// The RemarksAndFindingsBelowFourCharactersMessage
        /// </summary>
        public const string RemarksAndFindingsBelowFourCharactersMessage = "Remarks and findings should be of atleast 4 characters.";
        /// <summary>
        /// The CommentsForChangeInTimelineBelowFourMessages
        /// </summary>
        public const string CommentsForChangeInTimelineBelowFourMessages = "Comments for change in timeline should be of atleast 4 characters.";

        /// <summary>
        /// The ResetCounterDetailsConfirmMessage
        /// </summary>
        public const string ResetCounterDetailsConfirmMessage = "Do you want to reset counter readings?";

        /// <summary>
        /// The QuantityRequiredEmptyMessage
        /// </summary>
        public const string QuantityRequiredEmptyMessage = "Quantity required cannot be blank.";
        /// <summary>
        /// The SelectTypeMessage
        /// </summary>
        public const string SelectTypeMessage = "Select type.";

        /// <summary>
        /// The SelectComponentMessage
        /// </summary>
        public const string SelectComponentMessage = "Select component.";
        /// <summary>
        /// The SelectCounterType Message
        /// </summary>
        public const string SelectCounterTypeMessage = "Select counter type.";
        /// <summary>
        /// The SelectCalendarType Message
        /// </summary>
        public const string SelectCalendarTypeMessage = "Select calender type.";

        /// <summary>
        /// The Select Interval Type Message
        /// </summary>
        public const string SelectIntervalTypeMessage = "Select interval type.";

        /// <summary>
        /// The AddEditWarning
        /// </summary>
        public const string AddEditWarning = "Are you sure you want to navigate away from the tab? You will lose any unsaved data";

        /// <summary>
        /// The NoDetailsFound
        /// </summary>
        public const string NoDetailsFound = "No details found.";
        /// <summary>
        /// The CloseWorkOrderConfirmMessage
        /// </summary>
        public const string CloseWorkOrderConfirmMessage = "Do you want to close work order?";
        /// <summary>
        /// The ComponentCounterNotUpdated
        /// </summary>
        public const string ComponentCounterNotUpdated = "Component counter is not updated. Update the counters before doing report work done.";
        /// <summary>
        /// The CompleteWorkOrderConfirmMessage
        /// </summary>
        public const string CompleteWorkOrderConfirmMessage = "Do you want to complete work order?";
        /// <summary>
        /// The CannotRescheduleWOWithIntervalLessThan4Weeks
        /// </summary>
        public const string CannotRescheduleWOWithIntervalLessThan4Weeks = "Cannot reschedule work order whose interval is less than 1 month/4 Weeks.";
        /// <summary>
        /// The QuantityRequiredValidateMessage
        /// </summary>
        public const string QuantityRequiredValidateMessage = "Quantity required cannot be blank.";
        /// <summary>
        /// The QuantityRequiredGreaterthanZero
        /// </summary>
        public const string QuantityRequiredGreaterthanZero = "Quantity Required should be greater than zero.";
        /// <summary>
        /// The ReorderQuantityValidateMessage
        /// </summary>
        public const string ReorderQuantityValidateMessage = "Order quantity cannot be blank and should be greater than zero.";

        /// <summary>
        /// The RemarkBlankMessage
        /// </summary>
        public const string RemarkBlankMessage = "Remark cannot be blank";
        /// <summary>
        /// The ReopenCommentBlankMessage
        /// </summary>
        public const string ReopenCommentBlankMessage = "Reopen comment cannot be blank";

        /// <summary>
        /// The RequiredSparesSavedSuccessfully
        /// </summary>
        public const string RequiredSparesSavedSuccessfully = "Required spares saved successfully.";

        /// <summary>
        /// The PurchaseBasketSaveSuccess
        /// </summary>
        public const string PurchaseBasketSaveSuccess = "Parts marked for order added to Purchase Basket successfully.";

        /// <summary>
        /// The CannotViewDocumentFileDoesNotExist
        /// </summary>
        public const string CannotViewDocumentFileDoesNotExist = "Cannot view document. File does not exist.";

        /// <summary>
        /// The File Not Correct
        /// </summary>
        public const string FileNotCorrectMultiple = "File {0} is not a acceptable type!";

        /// <summary>
        /// The File Large message
        /// </summary>
        public const string FileIsLargeMultiple = "File {0} is greater than 2 MB!";

        /// <summary>
        /// The File Is 0 Size
        /// </summary>
        public const string FileIs0SizeMultiple = "File {0} is a 0 byte file!";

        /// <summary>
        /// The TitleCanNotBlank
        /// </summary>
        public const string TitleCanNotBlank = "Title cannot be blank.";

        /// <summary>
        /// The ComponentDeleteSuccess
        /// </summary>
        public const string ComponentDeleteSuccess = "Component deleted successfully.";
        /// <summary>
        /// The UpdatedVesselJobDescriptionMessage
        /// </summary>
        public const string UpdatedVesselJobDescriptionMessage = "Vessel job description updated successfully.";

        /// <summary>
        /// The Auto Assign Department messages pair up as save and delete success, then save and
        /// delete failure, so each outcome has its own text; none of them take format arguments.
        /// </summary>
        public const string AutoAssignDepartmentSaveSuccessfully = "Auto Assign Department save successfully.";
        public const string AutoAssignDepartmentDeletedSuccessfully = "Auto Assign Department deleted successfully.";
        public const string AutoAssignDepartmentFailure = "Error occured while saving Auto Assign Department details.";
        public const string AutoAssignDepartmentDeleteFailure = "Error occured while deleting Auto Assign Department details.";
        /// <summary>
        /// Contains a newline, so the question about changing the department appears on its own
        /// line in the dialog, below the note that a department is already assigned.
        /// </summary>
        public const string AutoAssignDepartmentConfirmationMessage = "A new department is assigned for this combination of area, group and defect type.\nWould you like to change the department?";

        /// <summary>
        /// The Regenerate Count Success
        /// </summary>
        public const string RegenerateCountSuccess = "The component count for the Hierarchy Explorer regenerated successfully.";

        /// <summary>
        /// Reports only that regeneration has started; RegenerateCountSuccess is the separate text
        /// for when the component count has been rebuilt.
        /// </summary>
        public const string RegenerateCountStartedMessage = "Regeneration process for Hierarchy Component count started";
        /// <summary>
        /// The Hotel Defect Type Message
        /// </summary>
        public const string HotelDefectTypeMandatory = "Defect type cannot be blank.";
        /// <summary>
        /// The HDMCopyCompoentsSuccessMessage
        /// </summary>
        public const string HDMCopyCompoentsSuccessMessage = "Components copied successfully.";

        /// <summary>
        /// The HDMCopyCompoentsFailureMessage
        /// </summary>
        public const string HDMCopyCompoentsFailureMessage = "Failed to copy components.";
        /// <summary>
        /// The Remove components across cabin area Success message
        /// </summary>
        public const string RemoveComponentsAcrossCabinAreaSuccess = "Components removed successfully";
        /// <summary>
        /// The Remove components across cabin area Failure message
        /// </summary>
        public const string RemoveComponentsAcrossCabinAreaaFailed = "Components  removal failed";

        /// <summary>
        /// The RemoveLinkedRequisitionConfirmMessage
        /// </summary>
        public const string RemoveLinkedRequisitionConfirmMessage = "Are you sure to remove the selected requisition(s)?";
        /// <summary>
        /// RequisitionMapToDefectSuccessMessage
        /// </summary>
        public const string RequisitionMapToDefectSuccessMessages = "Requisition successfully mapped to defect.";

        /// <summary>
        /// The from and to date messages cover both blank dates; InvalidToDate covers a To date
        /// earlier than the From date, so equal dates pass.
        /// </summary>
        public const string FromDateMessage = "From date cannot be blank";
        public const string ToDateMessage = "To date cannot be blank";
        /// <summary>
        /// This text rejects equal values as well as a From value above the To value, so a range
        /// where from equals to is refused, unlike the date check below.
        /// </summary>
        public const string FromValueCannotBeGreaterThanToValue = "From value cannot be greater than or equal to To value.";
        /// <summary>
        /// Equal From and To dates pass, so a single-day range is allowed, while
        /// FromValueCannotBeGreaterThanToValue rejects equal values.
        /// </summary>
        public const string InvalidToDate = "To Date should be greater than or equal to From Date";

        /// <summary>
        /// LinkedUpdatedSuccessMesage
        /// </summary>
        public const string LinkedUpdatedSuccessMessage = "Links Updated successfully";
        #endregion
    }
}
