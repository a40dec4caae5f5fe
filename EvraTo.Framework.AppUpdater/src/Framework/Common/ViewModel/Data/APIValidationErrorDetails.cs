namespace EvraTo.Framework.Common.ViewModel.Data
{
    public class APIValidationErrorDetails
    {
        public string ErrorMessage { get; set; }

        public Detail[] Detail { get; set; }
    }

    public class Detail
    {
        public string PropertyName { get; set; }

        public string ErrorMessage { get; set; }

        public string AttemptedValue { get; set; }

        public string Severity { get; set; }

        public string ErrorCode { get; set; }

        public Formattedmessageplaceholdervalues FormattedMessagePlaceholderValues { get; set; }
    }

    public class Formattedmessageplaceholdervalues
    {
        public object PropertyName { get; set; }

        public string PropertyValue { get; set; }
    }
}
