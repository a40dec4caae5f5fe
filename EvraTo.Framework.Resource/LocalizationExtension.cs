using System;
using System.Windows.Markup;

namespace EvraTo.Framework.Resource
{
    /// <summary>
    /// Markup extension giving the display text of a localization key, e.g. {mien:Localization PleaseWait}.
    /// </summary>
    [MarkupExtensionReturnType(typeof(string))]
    public class LocalizationExtension : MarkupExtension
    {
        public LocalizationExtension()
        {
        }

        public LocalizationExtension(string key)
        {
            Key = key;
        }

        [ConstructorArgument("key")]
        public string Key { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return Translator.Translate(Key);
        }
    }
}
