using System.Collections.Generic;

namespace Sdcontracts.Enums.Common
{
    public interface IRegionManager
    {
        List<object> Regions { get; set; }
    }
}
