namespace EvraTo.DataServices.Shared.Enumerations.Document
{
    public enum ImageType
    {
        Bitmap,
    }
}
