using System;
using System.Windows.Markup;

namespace EvraTo.Framework.Resource
{
    /// <summary>
    /// Markup extension giving the text of a translation key, e.g. {shell:Translate button.print}.
    /// </summary>
    [MarkupExtensionReturnType(typeof(string))]
    public class TranslateExtension : MarkupExtension
    {
        public TranslateExtension()
        {
        }

        public TranslateExtension(string key)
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
