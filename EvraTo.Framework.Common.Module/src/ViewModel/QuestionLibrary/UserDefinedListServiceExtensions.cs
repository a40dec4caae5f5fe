using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.QuestionLibrary
{
    /// <summary>
    /// Loads a user-defined list and its values through the vessel service and wraps them for the list's editor.
    /// </summary>
    public static class UserDefinedListServiceExtensions
    {
        /// <summary>
        /// Gets the list with the given id, wrapped in the navigation context; saveExecuted is told of its saves.
        /// Null when the service finds no list.
        /// </summary>
        public static async Task<UserDefinedListLibraryResponseViewModel> GetQuestionUserListDetails(this IVesselServiceCoreAPI service, Guid value, INavigationContext navigationContext, EventHandler<EventArgs<bool>> saveExecuted, CancellationToken cancellationToken)
        {
            var entity = await service.GetQuestionUserListDetails(value, cancellationToken);
            if (entity == null)
            {
                return null;
            }

            var detail = new UserDefinedListLibraryResponseViewModel(entity, navigationContext, false);
            detail.SaveExecuted += saveExecuted;
            return detail;
        }

        /// <summary>
        /// Gets the values of the list with the given id as an editable collection in the navigation context.
        /// </summary>
        public static async Task<UserDefinedListEditableCollection> GetUserListValues(this IVesselServiceCoreAPI service, Guid value, INavigationContext navigationContext, CancellationToken cancellationToken)
        {
            var values = await service.GetUserListValues(value, cancellationToken);
            return new UserDefinedListEditableCollection(navigationContext, values, null, null);
        }
    }
}
