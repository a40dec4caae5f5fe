/*
 * Describes one form template entry through a description, its markup elements and the control
 * type it maps to.
 */
using System.Collections.Generic;

namespace EvraTo.Framework.Common.Module.ViewModel.Forms.Data
{
    public class TemplateLookup
    {
        public string Description { get; set; }

        public List<string> MarkupElements { get; set; }

        public ControlType ControlType { get; set; }

    }
}
