/*
 * Holds the certificates mapped to a job, keeps MappedCertificatesCount equal to the number of
 * entries not flagged IsDeleted, and unmaps the selected certificates after the user confirms in a
 * dialog. A certificate with at least one saved, undeleted mapping detail is soft-deleted, meaning
 * it and all of its mapping details are flagged IsDeleted and it stays in Items. Any other
 * certificate is removed from the collection. The count is recomputed after adds, range changes
 * and deletions, and OnCertificateDeleted tells the owner that a confirmed batch was processed.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.BaseContracts;
using EvraTo.Framework.Common.Module.ViewModel.CommonMapCertificateDocument;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class MappedCertificatesWithJobCollectionViewModel : BaseEntityCollection<CertificateDocumentForMappingResponseViewModel>
    {
        #region Properties

        /// <summary>
        /// Called once per confirmed unmap, after every selected certificate has been handled, and
        /// only when the selection was non-empty.
        /// </summary>
        public Action OnCertificateDeleted;
        #endregion

        #region Private Variable

        /// <summary>
        /// Counts only entries not flagged IsDeleted, so it can be lower than Items.Count while
        /// soft-deleted certificates stay in the list.
        /// </summary>
        private int _mappedCertificatesCount;
        private RelayCommand _unmapCertificateCommand;

        #endregion

        #region Public Properties
        public int MappedCertificatesCount
        {
            get
            {
                return _mappedCertificatesCount;
            }
            set
            {
                Set(() => MappedCertificatesCount, ref _mappedCertificatesCount, value);
            }
        }
        /// <summary>
        /// Created on first read; executable only while at least one certificate is selected.
        /// </summary>
        public RelayCommand UnmapCertificateCommand
        {
            get
            {
                return _unmapCertificateCommand ?? (_unmapCertificateCommand = new RelayCommand(ConfirmUnmapCertificate, CanUnmapCertificate));
            }
        }
        #endregion
        #region Constructor
        public MappedCertificatesWithJobCollectionViewModel(Common.Services.INavigationContext context)
            : base(context)
        {

        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Every range change recomputes the count and command state before the base class handles
        /// the change.
        /// </summary>
        protected override void OnCollectionRangeChanged(NotifyCollectionChangedAction action, List<CertificateDocumentForMappingResponseViewModel> items)
        {
            UpdateTotalCertificatesCount();
            RaiseCommandChanges();
            base.OnCollectionRangeChanged(action, items);
        }
        protected override void OnSelectedItemsChanged(IEnumerable items)
        {
            RaiseCommandChanges();
            base.OnSelectedItemsChanged(items);
        }
        /// <summary>
        /// Checks the field rather than the property, so the command is not created just to be
        /// notified.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (_unmapCertificateCommand != null)
            {
                UnmapCertificateCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        private bool CanUnmapCertificate()
        {
            return Items != null && SelectedItems != null && SelectedItems.Any();
        }

        
        /// <summary>
        /// The deletion runs later, from the dialog's Closed callback, and only when the user
        /// answers Yes.
        /// </summary>
        private void ConfirmUnmapCertificate()
        {
            Common.Model.DialogParameters messageDialog = new Common.Model.DialogParameters
            {
                Content = "Are you sure you want to delete selected certificate(s)?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = OnConfirmDeleteClosed
            };
            VMService.DialogService.Confirm(messageDialog);
        }
        private void DeleteCertificates()
        {
            if (Items == null || SelectedItems == null) return;
            // ToList copies the selection, so Remove inside the loop does not alter the sequence
            // being enumerated.
            var SelectedCertificates = SelectedItems.ToList();
            if (SelectedCertificates != null && SelectedCertificates.Any() )
            {
                //if certificate need to delete
                
                foreach (var item in SelectedCertificates)
                {
                    //current behaviour shows that only one certificate is mapped to one job but considering the case of multiple certificate mapped to one job
                    //incase when we have to map multiple certificate to one job mapping list need to add ismapped flag and need to delete based on that
                    if (item.CertificateMappingDetail != null && item.CertificateMappingDetail.Any() && item.CertificateMappingDetail.Any(x => !string.IsNullOrWhiteSpace(x.CmdId) && !x.IsDeleted))
                    {
                        item.IsDeleted = true ;
                        item.CertificateMappingDetail.ForEach(x=> { x.IsDeleted = true; } );
                    }
                    else
                    {
                        Remove(item);
                    }
                }
                RaiseOnCertificateDeleted();
            }
            UpdateTotalCertificatesCount();
        }
        /// <summary>
        /// object.Equals treats a null result, such as a dismissed dialog, the same as No.
        /// </summary>
        private void OnConfirmDeleteClosed(bool? shouldDelete)
        {
            if (object.Equals(shouldDelete, true))
            {
                DeleteCertificates();
            }
        }
        #endregion

        /// <summary>
        /// A null or empty list adds nothing, but the count is still recomputed.
        /// </summary>
        public void AddRequiredCertificates(List<CertificateDocumentForMappingResponseViewModel> requiredCertificateList)
        {
            if (requiredCertificateList != null && requiredCertificateList.Any())
            {
                AddRange(requiredCertificateList);
            }
            UpdateTotalCertificatesCount();
        }
        public void AddCertificate(CertificateDocumentForMappingResponseViewModel mappedCertificate)
        {
            Add(mappedCertificate);
            UpdateTotalCertificatesCount();
        }
        /// <summary>
        /// With a null Items collection the count is 0.
        /// </summary>
        private void UpdateTotalCertificatesCount()
        {
            MappedCertificatesCount = Items != null ? Items.Count<CertificateDocumentForMappingResponseViewModel>(x => !x.IsDeleted) : 0;
        }
        private void RaiseOnCertificateDeleted()
        {
            if (OnCertificateDeleted != null)
            {
                OnCertificateDeleted();
            }
        }
        /// <summary>
        /// Drops the command and the deletion callback before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            _unmapCertificateCommand = null;
            OnCertificateDeleted = null;
            base.Cleanup();

        }
    }
}
