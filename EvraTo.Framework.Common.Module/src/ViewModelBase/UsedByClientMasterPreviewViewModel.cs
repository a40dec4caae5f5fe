/*
 * An empty class with no members; it derives only from object.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class UsedByClientMasterPreviewViewModel
    {
    }
}
