/*
 * An internal enum of office categories with explicit values 0 to 2.
 */
namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.OfficeInspectionsOD.Enumerations
{
    enum OfficeCategoryType
    {
        Moto = 0,
        Moco=1,
        NSOffice=2
}
}
