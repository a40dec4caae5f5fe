/*
 * Backs a dialog titled Duplicate Spares Exists that lists existing spare parts clashing with the
 * one being saved and shows a fixed warning. The caller supplies the list of duplicate rows as the
 * Refresh parameter. Refresh stores that list and sets the message, and Cleanup empties and
 * releases it. In design mode the constructor fills in two sample rows instead.
 */
using GalaSoft.MvvmLight.Threading;
using Spire.Pdf.Exporting.XPS.Schema;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Spares
{
    public class DuplicateSpareDetailViewModel : BaseNavigationViewModel
    {
        #region fields
        private List<DuplicateSpareDetailResponseViewModel> _duplicateSpareDetail;
        private string _alertMessage;
        #endregion

        #region properties
        /// <summary>
        /// Replacing the list raises PropertyChanged through Set, but adding to or removing from
        /// the same list does not notify the view.
        /// </summary>
        public List<DuplicateSpareDetailResponseViewModel>  DuplicateSpareDetail
        {
            get { return _duplicateSpareDetail; }
            set { Set(() => DuplicateSpareDetail, ref _duplicateSpareDetail, value); }
        }        

        public string AlertMessage
        {
            get { return _alertMessage; }
            set { Set(() => AlertMessage, ref _alertMessage, value); }
        }
        #endregion

        #region constructor
        public DuplicateSpareDetailViewModel()
            : base("Duplicate Spares Exists", "Duplicate Spares Exists", null)
        {
            // Sample rows are for the designer only; at run time the list stays null until Refresh
            // supplies one.
            if (IsInDesignMode)
            {
                var context = Services.Default.NavigationContext.DesignContext();
                DuplicateSpareDetail = new List<DuplicateSpareDetailResponseViewModel>()
                {
                    new DuplicateSpareDetailResponseViewModel(
                        new Contracts.Custom.PlannedMaintenance.DuplicateSpareDetailResponse()
                        {
                            PartName = "Spare 1",
                            MakerReferenceNumber = "Spare 1",
                            PlateSheetNumber = "123",
                            DrawingPosition = "123",
                            MappedComponentName = "* Component 1",
                        }, context),
                    new DuplicateSpareDetailResponseViewModel(
                        new Contracts.Custom.PlannedMaintenance.DuplicateSpareDetailResponse()
                        {
                            PartName = "Spare 1",
                            MakerReferenceNumber = "Spare 1",
                            PlateSheetNumber = "123",
                            DrawingPosition = "123",
                            MappedComponentName = "* Component 1",
                        }, context)
                };
            }
        }
        #endregion

        #region overrides
        
        protected override void Refresh(object parameter)
        {
            // Any other parameter type, including null, sets the list to null, so the dialog shows
            // no rows.
            DuplicateSpareDetail = parameter as List<DuplicateSpareDetailResponseViewModel>;
            // The message is the same on every refresh and does not depend on the rows passed in.
            AlertMessage = string.Concat("A duplicate part name and Makers reference number combination already exists in vessel inventory mapped to the following components,\n\n",
                "Kindly delete or rename the duplicate parts prior to saving any changes to this part.");
        }
        #endregion
        #region IDisposable Implementation
        public override void Cleanup()
        {
            if (DuplicateSpareDetail != null)
            {
                // This is the same list object the caller passed to Refresh, so Clear empties it
                // for the caller too; the null assignment then goes through the setter and
                // notifies bindings.
                DuplicateSpareDetail.Clear();
                DuplicateSpareDetail = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
