/*
 * Holds the certificates mapped to a job and lets the user remove selected ones after a Yes/No
 * confirmation. A selected certificate with a live mapping detail that has an id is flagged
 * deleted and stays in Items, and any other selected certificate is taken out of the collection.
 * After a delete, OnCertificateDeleted is raised and MappedCertificatesCount is recomputed from
 * the items not flagged deleted; AddRequiredCertificates recomputes it after adding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.CommonMapCertificateDocument;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class MappedCertificatesWithJobCollectionViewModel : BaseEntityCollection<CertificateDocumentForMappingResponseViewModel>
    {
        public MappedCertificatesWithJobCollectionViewModel(Services.INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        #region Callbacks

        /// <summary>
        /// Public delegate field invoked after a delete that had selected items; Cleanup sets it to
        /// null.
        /// </summary>
        public Action OnCertificateDeleted;
        #endregion

        #region Fields

        private int _mappedCertificatesCount;

        #endregion
        #region Properties

        public int MappedCertificatesCount
        {
            get => _mappedCertificatesCount;
            set => Set(() => MappedCertificatesCount, ref _mappedCertificatesCount, value);
        }
        #endregion
        #region Commands

        private RelayCommand _unmapCertificateCommand;
        /// <summary>
        /// Gets the UnmapCertificateCommand.
        /// </summary>
        public RelayCommand UnmapCertificateCommand
        {
            get { return _unmapCertificateCommand ?? (_unmapCertificateCommand = new RelayCommand(ConfirmUnmapCertificate, CanUnmapCertificate)); }
        }
        #endregion
        #region Voids
        protected override void RaiseCommandChanges()
        {
            // Checks the field rather than the property so that raising changes does not create
            // the command.
            if (_unmapCertificateCommand != null)
            {
                UnmapCertificateCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        private bool CanUnmapCertificate()
        {
            // Enabled only when the collection exists and at least one item is selected.
            return this.Items != null && SelectedItems != null && SelectedItems.Any();

        }

        private void ConfirmUnmapCertificate()
        {
            // The dialog's Closed callback carries the answer, so deletion happens there and not
            // here.
            DialogParameters dialogParameters = new DialogParameters
            {
                Content = "Are you sure you want to delete selected certificate(s)?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = OnConfirmDeleteClosed,
            };
            VMService.DialogService.Confirm(dialogParameters);

        }
        private void DeleteCertificates()
        {
            if (this.Items == null || SelectedItems == null) return;

            // The selection is copied to a list first, so the loop works on a fixed snapshot while
            // items are removed from the collection.
            List<CertificateDocumentForMappingResponseViewModel> items = SelectedItems.ToList();

            if (items != null && items.Any())
            {
                foreach (CertificateDocumentForMappingResponseViewModel certificateDocumentForMappingResponseViewModel in items)
                {
                    // Example: a certificate with one detail that has a CmdId and is not deleted,
                    // plus one blank detail, is flagged and both details are marked deleted; a
                    // certificate whose details all lack a CmdId or are already deleted is removed
                    // outright.
                    if (certificateDocumentForMappingResponseViewModel.CertificateMappingDetail != null &&
                        certificateDocumentForMappingResponseViewModel.CertificateMappingDetail.Any() &&
                        certificateDocumentForMappingResponseViewModel.CertificateMappingDetail.Any(x => !string.IsNullOrWhiteSpace(x.CmdId) && !x.IsDeleted))
                    {
                        certificateDocumentForMappingResponseViewModel.IsDeleted = true;
                        /// mark complete as deleted.
                        certificateDocumentForMappingResponseViewModel.CertificateMappingDetail.ForEach(x =>
                        {
                            x.IsDeleted = true;
                        });
                    }
                    else
                    {
                        this.Remove(certificateDocumentForMappingResponseViewModel);
                    }

                }

                RaiseOnCertificateDeleted();
            }
            // Recomputed even when nothing was selected.
            UpdateTotalCertificatesCount();

        }

        private void OnConfirmDeleteClosed(bool? shouldDelete)
        {
            // Null, when the dialog is dismissed, and false both leave the items untouched.
            if (Equals(shouldDelete, true))
            {
                DeleteCertificates();
            }
        }
        public void AddRequiredCertificates(List<CertificateDocumentForMappingResponseViewModel> requiredCertificateList)
        {
            // Null or empty input adds nothing but still refreshes the count.
            if (requiredCertificateList != null && requiredCertificateList.Any())
            {
                AddRange(requiredCertificateList);
            }
            UpdateTotalCertificatesCount();
        }

        private void UpdateTotalCertificatesCount()
        {
            // Example: four items of which one is flagged deleted give a count of 3; a null Items
            // gives 0.
            MappedCertificatesCount = Items != null ? Items.Count(x => !x.IsDeleted) : 0;
        }
        private void RaiseOnCertificateDeleted()
        {
            if (OnCertificateDeleted != null)
            {
                OnCertificateDeleted();
            }
        }

        #endregion
        public override void Cleanup()
        {
            // Drops the command and the callback so the subscriber is no longer referenced.
            _unmapCertificateCommand = null;
            OnCertificateDeleted = null;
            base.Cleanup();
        }
    }
}
