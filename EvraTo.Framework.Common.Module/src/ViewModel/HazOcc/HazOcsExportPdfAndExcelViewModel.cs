/*
 * Backs an export-format chooser. Refresh fills a list of formats from a parameter dictionary and
 * selects the first one. Print passes the selected format to a caller-supplied callback and then
 * closes. The callback and the list come from the keys ActionToBePerformed and ReportTypeList, so
 * Refresh must run before Print.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using EvraTo.DataServices.Shared.Enumerations.Common;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using EvraTo.Framework.Resource;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using System.Windows.Controls;
using Microsoft.Win32;

namespace EvraTo.Framework.Common.Module.ViewModel.HazOcc
{
	public partial class HazOcsExportPdfAndExcelViewModel : BaseNavigationViewModel
    {


		#region [Properties]'s

		#region [Local Properties]

		/// <summary>
		/// Supplied through Refresh. When it is null, Print skips the callback but still closes.
		/// </summary>
		public Action<ReportExportTypes> PrintAction;

		private SpecialisedObservableCollection<ReportExportTypesViewModel> _reportExportTypesList;
		public SpecialisedObservableCollection<ReportExportTypesViewModel> ReportExportTypesList
		{
			get { return _reportExportTypesList; }
			set
			{
				Set(() => ReportExportTypesList, ref _reportExportTypesList, value);
			}
		}




		#endregion
		#endregion

		#region [Commands]  

		private RelayCommand _printCommand;
		public RelayCommand PrintCommand
		{
			get
			{
				return _printCommand ?? (_printCommand = new RelayCommand(Print));

			}
		}

		#endregion

		#region [Functions]  

		/// <summary>
		/// Hands the chosen format to the caller's print action and closes the dialog.
		/// </summary>
		private void Print()
		{
			RaisePrintAction();
			Close();
		}

		void RaisePrintAction()
        {
            if(PrintAction != null)
            {
				// Takes the first selected entry and relies on Refresh having marked one as
				// selected.
				PrintAction(this.ReportExportTypesList.FirstOrDefault(x=>x.IsSelected).ReportFormat);
            }
        }

		/// <summary>
		/// Creates the empty list once; each later Refresh appends to it.
		/// </summary>
		protected override void Initialise()
		{
			this.ReportExportTypesList = new SpecialisedObservableCollection<ReportExportTypesViewModel>(NavigationContext);
		}

        /// <summary>
        /// Each call appends the given formats to the existing list without clearing it and marks
        /// the first list entry as selected. A null parameter leaves everything unchanged.
        /// </summary>
        protected override void Refresh(object parameter)
		{
            if (parameter != null)
            {
                var parameters = (parameter as Dictionary<string, object>);

                List<ReportExportTypes> reportTypeList = (List<ReportExportTypes>)parameters["ReportTypeList"];
				this.PrintAction = parameters["ActionToBePerformed"] as Action<ReportExportTypes>;

				this.ReportExportTypesList.AddRange(reportTypeList.Select(x => new ReportExportTypesViewModel { ReportFormat = x }));
				this.ReportExportTypesList.FirstOrDefault().IsSelected = true;


			}
        }


        #endregion

        #region [Life Cycle Methods]

        /// <summary>
        /// Cleans up and drops the list and the cached command before base cleanup; PrintAction is
        /// left set.
        /// </summary>
        public override void Cleanup()
        {
            if (_reportExportTypesList != null)
            {
                _reportExportTypesList.Cleanup();
                _reportExportTypesList = null;
            }
            _printCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
