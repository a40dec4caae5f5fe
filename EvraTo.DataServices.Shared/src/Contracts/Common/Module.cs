/*
 * Plain class describing one module: identity, file name and path, default view, navigator text,
 * image and tooltip, availability and display flags, and Web API key settings.
 */
using System;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    public class Module
    {
        public Guid ModuleId { get; set; }

        public string ModuleName { get; set; }

        public string ModuleType { get; set; }

        public string ModuleFilename { get; set; }

        public string ModulePath { get; set; }

        public string DefaultView { get; set; }

        public string NavigatorText { get; set; }

        public string NavigatorImage { get; set; }

        public string NavigatorTooltip { get; set; }

        public bool IsAvailable { get; set; }

        public bool IsShown { get; set; }

        public bool LoadMode { get; set; }

        public string WebApiKey { get; set; }

        public bool IsWebApiKeyRequired { get; set; }

    }
}
