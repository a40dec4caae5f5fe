namespace EvraTo.Framework.DefectManager
{
    /// <summary>
    ///     Messages for Defect manage.
    /// </summary>
    public class Messages
    {
        /// <summary>
        ///     RemoveLinkedRequisitionConfirmMessage.
        /// </summary>
        public const string RemoveLinkedRequisitionConfirmMessage = "Are you sure to remove the selected requisition(s)?";

        /// <summary>
        ///     TitleIsMandatory.
        /// </summary>
        public const string TitleIsMandatory = "Title cannot be blank.";

        /// <summary>
        ///     TotalManHoursCannotBeZeroMessage.
        /// </summary>
        public const string TotalManHoursCannotBeZeroMessage = "Total man hours cannot be zero.";

        /// <summary>
        ///     File Is Large Multiple.
        /// </summary>
        public const string FileIsLargeMultiple = "File {0} is greater than 2 MB!";

        /// <summary>
        ///     File Not Correct Multiple.
        /// </summary>
        public const string FileNotCorrectMultiple = "File {0} is not a acceptable type!";

        /// <summary>
        ///     FileIs0SizeMultiple.
        /// </summary>
        public const string FileIs0SizeMultiple = "File {0} is a 0 byte file!";

        /// <summary>
        ///     FileWithInvalidExtension.
        /// </summary>
        public const string FileWithInvalidExtension = "Cannot select file. Extension not valid!";

        /// <summary>
        ///     CannotViewDocumentFileDoesNotExist.
        /// </summary>
        public const string CannotViewDocumentFileDoesNotExist = "Cannot view document. File does not exist.";

        /// <summary>
        ///     DocumentAddSuccess.
        /// </summary>
        public const string DocumentAddSuccess = "Document added.";

        /// <summary>
        ///     DocumentSaveSuccess.
        /// </summary>
        public const string DocumentSaveSuccess = "Document(s) saved successfully.";

        /// <summary>
        ///     ReportWorkDoneConfirmMessage.
        /// </summary>
        public const string ReportWorkDoneConfirmMessage = "Do you want to report work order?";

        /// <summary>
        ///     LocationWithSameConditionExists.
        /// </summary>
        public const string LocationWithSameConditionExists = "Location with same condition is already added.";

        /// <summary>
        ///     Delete Alert Message
        /// </summary>
        public const string DeleteAlertMessage = "Are you sure you want to delete selected item?";

        /// <summary>
        ///     DefectMapTaskSucessMessage.
        /// </summary>
        public const string DefectMapTaskSuccessMessage = "Selected defects are mapped to task list successfully.";

        /// <summary>
        ///     DefectDeleteSuccessMessage.
        /// </summary>
        public const string DefectDeleteSuccessMessage = "Selected defect is deleted successfully.";

        /// <summary>
        ///     DefectTaskListDeleteSuccessMessage.
        /// </summary>
        public const string DefectTaskListDeleteSuccessMessage = "Selected task list deleted successfully.";

        /// <summary>
        ///     DefectDeleteConfirmMessage.
        /// </summary>
        public const string DefectDeleteConfirmMessage =
            "The selected defect will be removed from the Task List. \nDo you want to remove the selected defect from Task List?";

        /// <summary>
        ///     DefectTaskListDeleteConfirmMessage
        /// </summary>
        public const string DefectTaskListDeleteConfirmMessage =
            "Do you want to delete the selected task list? \nThis will remove all associated tasks.";

        /// <summary>
        ///     SpareServiceReceivedDateBlankMessage
        /// </summary>
        public const string SpareServiceReceivedDateBlankMessage =
            "Either Spares received or Services received date is mandatory for approved claims.";

        /// <summary>
        ///     GuaranteeClaimReportWorkDoneSuccess
        /// </summary>
        public const string GuaranteeClaimReportWorkDoneSuccess =
           "Guarantee claim report work done details saved successfully.";

        /// <summary>
        ///     AdjustInventoryAlertMessage
        /// </summary>
        public const string AdjustInventoryAlertMessage = "Kindly update ROB for spares from spares maintainer.";

        /// <summary>
        ///     CloseDefectBasketWorkOrderConfirmMessage
        /// </summary>
        public const string CloseDefectBasketWorkOrderConfirmMessage = "Close work order(s).";

        /// <summary>
        ///     JSAMOCApprovedStatusMandatory
        /// </summary>
        public const string JSAMOCApprovedStatusMandatory = "Only approved MOC and JSA numbers can be added in defect report work done.";

        /// <summary>
        ///     No record found message
        /// </summary>
        public const string NoDetailsFound = "No details found.";

        /// <summary>
        ///     Requisition successfully mapped to defect
        /// </summary>
        public const string RequisitionMapToDefectSuccessMessages = "Requisition successfully mapped to defect.";

        /// <summary>
        ///     Remarks and findings below four characters
        /// </summary>
        public const string RemarksAndFindingsBelowFourCharactersMessage =
            "Remarks and findings should be of atleast 4 characters.";

        /// <summary>
        ///     Defect Reject success message
        /// </summary>
        public const string DefectWorkOrderRejectSuccessMessages = "Defect rejected successfully.";

        /// <summary>
        ///     Defect Reject failed messages
        /// </summary>
        public const string DefectWorkOrderRejectFailMessages = "Defect rejected failed.";

        /// <summary>
        ///     Comment blank message in guarantee claim accept or reject.
        /// </summary>
        public const string CommentBlankMessage = "Comment cannot be blank.";

        /// <summary>
        ///     Defect add to purchase basket
        /// </summary>
        public const string SparesAddedToPurchaseBasketMessage = "Spares added to Purchase Basket successfully.";

        /// <summary>
        ///     Defect add to purchase basket or close work order message
        /// </summary>
        public const string AddToPurchaseBasketOrCloseMessage =
            "If any spares are marked for order it will go in purchase basket";

        /// <summary>
        ///     Unlink message
        /// </summary>
        public const string UnlinkInsuranceClaimConfirmMessage = "Are you sure , you want to unlink the Insurance Claim?";

        /// <summary>
        ///     InsurancClaimLinked message
        /// </summary>
        public const string InsuranceClaimLinkedSuccessfully = "Insurance Claim linked successfully.";

        /// <summary>
        ///     InsurancClaimUnlink message
        /// </summary>
        public const string InsuranceClaimUnlinkSuccessfully = "Insurance Claim Unlinked successfully.";

        /// <summary>
        ///     Re-Open Success message
        /// </summary>
        public const string ReopenWorkOrderSuccess = "Defect Work order Re-Opened successfully.";

        /// <summary>
        /// Links updated success message
        /// </summary>
        public const string LinkedUpdatedSuccessMessage = "Links Updated successfully";

        /// <summary>
        /// Approval document required message
        /// </summary>
        public const string ApprovalDocumentRequiredMessage = "{0} approval document required.";

        /// <summary>
        /// At least one approval document required message
        /// </summary>
        public const string AtLeastOneApprovalDocumentRequiredMessage =
            "At least one attachment is required on {0} expiry date change.";

        /// <summary>
        /// Risk assessment mapping required message
        /// </summary>
        public const string VOILessThanThreeAndRiskNotMappedMessage = "Risk assessment Or additional hazard is \nmandatory when defect VOI rating is less than 3.";

        /// <summary>
        ///     Approve reschedule for drydock message
        /// </summary>
        public const string DefectApproveRescheduleForDrydockMessage = "The selected defect will be reported during the Drydock period. Once the reschedule request is approved, the 'Planned For' field will be updated to 'Drydock'.";

        /// <summary>
        /// defect update success message
        /// </summary>
        public const string DefectUpdateSuccessMessage = "Defect details updated successfully.";

        /// <summary>
        /// When restricted person view the defect manager report without any access to any defects
        /// </summary>
        public const string ReportDetailsNotFound = "Report details not found.";
    }
}
