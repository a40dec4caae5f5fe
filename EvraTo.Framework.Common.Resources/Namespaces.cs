// Namespaces that code names in using directives without using any of their types; each holds
// an internal marker so that the usings resolve.

namespace EvraTo.Framework.Common.Resources.Contracts
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Common.Resources.Culture
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Common.Resources.Implementation
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Common.Resources.Languages
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Common.Resources.Localization
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Common.Resources.Messages
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Common.Resources.Resx
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Common.Resources.ViewUIObject
{
    internal static class NamespaceMarker
    {
    }
}
