namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew.Enums
{
    /// <summary>
    /// Who owns a crew document template: the system's own templates can't be edited.
    /// </summary>
    public enum DocumentTemplateType
    {
        System,
        Custom
    }
}
