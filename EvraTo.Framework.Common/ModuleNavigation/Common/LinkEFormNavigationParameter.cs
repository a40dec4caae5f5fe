using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Marine;

namespace EvraTo.Framework.Common.ModuleNavigation.Common
{
    /// <summary>
    /// The values the dialog that links e-forms to a record is opened with.
    /// </summary>
    public class LinkEFormNavigationParameter
    {
        /// <summary>
        /// Gets or sets the vessel.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets the vessel's name.
        /// </summary>
        public string VesselName { get; set; }

        /// <summary>
        /// Gets or sets the ids of the forms already linked.
        /// </summary>
        public List<string> ExistingIds { get; set; }

        /// <summary>
        /// Gets or sets the module association of the record.
        /// </summary>
        public VesModuleAssociationDetail VesModuleAssociation { get; set; }

        /// <summary>
        /// Gets or sets whether the dialog only shows the links.
        /// </summary>
        public bool IsViewMode { get; set; }

        /// <summary>
        /// Gets or sets whether linking saves at once.
        /// </summary>
        public bool IsFinalSave { get; set; }

        /// <summary>
        /// Gets or sets the action called with each form mapped.
        /// </summary>
        public Delegate OnAfterMapped { get; set; }

        /// <summary>
        /// Gets or sets the action called when linking ends, with whether it succeeded.
        /// </summary>
        public Action<bool> OnFormLinked { get; set; }
    }
}
