// Stand-in for the DevExpress dashboard's client-side export data by item name.
using System.Collections.Generic;

namespace DevExpress.DashboardCommon.Native
{
    public class ClientExportInfoOwner
    {
        public ClientExportInfoOwner(Dictionary<string, ClientExportInfo> clientExportInfo)
        {
            ClientExportInfo = clientExportInfo;
        }

        public Dictionary<string, ClientExportInfo> ClientExportInfo { get; private set; }
    }
}
