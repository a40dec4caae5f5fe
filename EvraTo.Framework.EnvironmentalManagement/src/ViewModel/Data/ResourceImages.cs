namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Data
{
    /// <summary>
    /// Names of the control library's icon geometries; a member's name is its resource key.
    /// </summary>
    public static class ResourceImages
    {
        public enum IconResourceKeys
        {
            DeactivateRiskAssessmentGeometry,
            AuthorisedGeometry,
            Tec01FormGeometry,
            AsyncCrewGeometry,
            AdvNotificationGeometry,
            InadequacyGeometry,
            PlusGeometry,
            ViewGeometry,
            SECAGeometry,
            RefreshGeometry,
            AtSeaGeometry,
            AtPortGeometry,
            AttachmentGeometry,
            ActivateRiskAssessmentGeometry
        }
    }
}
