using System.Collections.Generic;

namespace EvraTo.Framework.Common.Module.ViewModel.Port
{
    /// <summary>
    /// The entries the port services dialog reads from its parameter dictionary; callers name the
    /// dictionary keys after these properties.
    /// </summary>
    public class PortServicesParameter
    {
        public string ParentId { get; set; }

        public string PortId { get; set; }

        public string VesselId { get; set; }

        public bool HasAlertTab { get; set; }

        public bool HasCompaniesTab { get; set; }

        public bool HasAgentTab { get; set; }

        public bool HasServiceTab { get; set; }

        public bool IsVesselView { get; set; }

        public List<string> PosIdList { get; set; }
    }
}
