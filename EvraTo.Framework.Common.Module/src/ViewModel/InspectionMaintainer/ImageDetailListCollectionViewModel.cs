/*
 * Holds the editable list of image detail rows for an inspection template sub section and tracks
 * how many rows are not flagged as deleted. Create builds a row typed as an image detail, and
 * ValidateItem rejects a row whose sequence number is shared. ExecuteDelete drops an unsaved row
 * locally, or flags a saved one and asks the marine API to delete it. UpdateCount refreshes
 * ImageDetailCount and, unless told otherwise, invokes the ExternalChange callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Constants;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Marine;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Contracts;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls.Navigation;
using EvraTo.Framework.Common.Model;
using Telerik.Windows.Controls;
using SD.LLBLGen.Pro.ORMSupportClasses;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight;
using CefSharp;
using EvraTo.Framework.Common.Model.Marine.Maintainer.InspectionTemplate;
using EvraTo.Framework.Common.Model.Marine.Maintainer.InspectionTypeMaintainer;

namespace EvraTo.Framework.Common.Module.ViewModel.InspectionMaintainer
{
    public class ImageDetailListCollectionViewModel : BaseEditableCollection<InspectionTemplateSubSectionDetailViewModel>
    {
        /// <summary>
        /// An empty image list in the given context.
        /// </summary>
        public ImageDetailListCollectionViewModel(EvraTo.Framework.Common.Services.INavigationContext context) : base(context)
        {
        }

        public ImageDetailListCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {

            }
        }

        private int _imageDetailCount;
        /// <summary>
        /// Has no change notification of its own; UpdateCount writes the backing field and raises
        /// the property change.
        /// </summary>
        public int ImageDetailCount
        {
            get
            {
                return _imageDetailCount;
            } set { _imageDetailCount = value; }
        }

        public override object Create()
        {
            // Recounts from the current Items and raises ExternalChange before the new row is
            // built, so the count reflects only the rows present at this point.
            UpdateCount();
            InspectionTemplateSubSectionDetailViewModel vm = new InspectionTemplateSubSectionDetailViewModel(NavigationContext)
            {
                Entity = new EvraTo.Contracts.Custom.Maintainer.InspectionTemplateSubSectionDetail
                {
                    IalIdType = EnumsHelper.GetKeyValue(SectionDetailType.Image),
                }
            };
            return vm;
        }

        protected override bool ValidateItem(InspectionTemplateSubSectionDetailViewModel item, IDictionary<string, object> oldValues)
        {
            bool isValid = true;
            isValid = isValid && item != null && item.Validate();

            // Counts every row in Items with the same sequence number, the row under validation
            // included, so a count of one is the row itself; two rows with sequence 3 give 2 and
            // fail.
            var x = Items.Count(y => y.SequenceNumber == item.SequenceNumber);
            isValid = isValid && x <= 1;

            if (x > 1)
            {
                // The warning is only shown; the failed check has already made isValid false, so
                // the row stays invalid.
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Sequence No already exist. Please add another sequence No.");
            }

            return isValid && base.ValidateItem(item, oldValues);
        }

        protected override void ExecuteDelete()
        {
            if (SelectedItem != null)
            {
                // Refuses the delete when exactly one live row remains: with two live rows one can
                // go, which still leaves one.
                if (Items != null && Items.Count(x => x.IsDeleted == false) == 1)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Photograph details should have atleast one item.");
                    return;
                }
                // A row with a server id is kept in Items but flagged deleted, so the count skips
                // it, and the server delete is started without awaiting; a row with no id was
                // never saved and is simply removed.
                if (!string.IsNullOrWhiteSpace(SelectedItem.SdlId))
                {
                    SelectedItem.IsDeleted = true;
                    _ = DeleteImageDetail();
                }
                else
                {
                    this.Remove(SelectedItem);
                }
            }

            // Passes false so a delete refreshes the count without invoking ExternalChange.
            UpdateCount(false);
        }

        /// <summary>
        /// Optional callback invoked by RaiseExternalChanges; when it is null, nobody is notified.
        /// </summary>
        public Action ExternalChange;

        public void UpdateCount(bool raiseExternalChange = true)
        {
            _imageDetailCount = Items.Count(x => x.IsDeleted == false);
            this.RaisePropertyChanged(() => ImageDetailCount);

            if (raiseExternalChange)
            {
                RaiseExternalChanges();
            }
        }

        private void RaiseExternalChanges()
        {
            if (ExternalChange != null)
            {
                ExternalChange();
            }
        }

        private async Task DeleteImageDetail()
        {
            if (SelectedItem != null)
            {
                // The selected row's dirty state is cleared before the delete request is sent.
                SelectedItem.ClearIsDirty();
            }
            AddIsBusy();
            var cancelToken = CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;
            DeleteInspectionTemplateSectionDetailRequest request = new DeleteInspectionTemplateSectionDetailRequest()
            {
                SectionId = SelectedItem?.SecId,
                SectionDetailId = SelectedItem?.SdlId
            };

            try
            {
                // A cancelled request leaves response null, so no message is shown; RemoveIsBusy
                // in finally balances AddIsBusy whether the call completes or throws.
                response = await VMService.DataService.SSMarineAPI.DeleteInspectionTemplateSectionDetail(request, cancelToken);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Selected Image detail is removed successfully.");
            }
        }
    }
}
