using System;
using System.Windows.Markup;

namespace EvraTo.Framework.Resource
{
    /// <summary>
    /// Markup extension giving the text of a work-and-rest translation key, e.g.
    /// {shell:TranslateWorkAndRest label.vesselName}.
    /// </summary>
    [MarkupExtensionReturnType(typeof(string))]
    public class TranslateWorkAndRestExtension : MarkupExtension
    {
        public TranslateWorkAndRestExtension()
        {
        }

        public TranslateWorkAndRestExtension(string key)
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
