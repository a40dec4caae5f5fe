namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// The attributes an inspection report type carries; the key is the member name.
    /// </summary>
    public enum InspectionReportAttribute
    {
        CAMERA_SURVEY,
        CoverPhotoAttachment,
        InspectionReport,
        TankerInspectionReport,
        UploadPhotoAttachment,
    }
}
