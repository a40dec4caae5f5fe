// Stand-in for the DevExpress MVVM library's PropertyGridEditor attribute: names the editor template of a property.
using System;

namespace DevExpress.Mvvm.DataAnnotations
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PropertyGridEditorAttribute : Attribute
    {
        public string TemplateKey { get; set; }
    }
}
