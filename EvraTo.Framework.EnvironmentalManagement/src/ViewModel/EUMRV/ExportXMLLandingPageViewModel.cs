/*
 * Lets the user pick a year and generates EU MRV XML files for the vessels passed in at
 * navigation. Refresh stores the "VesselId" entry. Changing SelectedYear marks the page dirty, and
 * OnIsDirtyChanged then re-evaluates GenerateXmlCommand. GenerateXML validates and starts
 * GetXmlData. GetXmlData requests data for 1 January to 31 December of the chosen year, writes
 * each returned document into the user's Downloads folder, opens each saved file and then closes
 * the page.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;

using System.Xml;
using System.IO;
using System.Diagnostics;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV
{
    public class ExportXMLLandingPageViewModel : BaseNavigationViewModel
    {
        #region Variables

        /// <summary>
        /// Holds the navigation's "VesselId" value; it is sent as VesselIds, and when blank no
        /// request is made.
        /// </summary>
        private string _vessels;

        private DateTime? _selectedYear;
        public DateTime? SelectedYear
        {
            get
            {
                return _selectedYear;
            }
            set
            {
                if (Set(() => SelectedYear, ref _selectedYear, value))
                {
                    // The first change of year marks the page dirty, which is what enables
                    // GenerateXmlCommand.
                    if (!IsDirty)
                    {
                        AddIsDirty();
                    }
                }
            }
        }

        #endregion

        #region Constructors
        public ExportXMLLandingPageViewModel() : base("Generate XML", "Generate XML", null)
        {
            if (IsInDesignMode)
            {
                // Just set up a quick mock up for display purposes
                SelectedYear = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);
            }
        }

        #endregion

        #region Methods

        protected override void Refresh(object parameter)
        {
            Dictionary<string, object> lastNavParameter = parameter as Dictionary<string, object>;
            if (lastNavParameter != null)
            {
                // The dictionary indexer throws if the "VesselId" key is absent; a non-string
                // value yields null.
                _vessels = lastNavParameter["VesselId"] as String;
            }
        }

        /// <summary>
        /// Re-evaluating commands here keeps the generate button in step with the dirty flag.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            RaiseCommandChanges();
            base.OnIsDirtyChanged();
        }

        public override void RaiseCommandChanges()
        {
            if (_generateXmlCommand != null)
            {
                _generateXmlCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        public override bool CanClose()
        {
            // Blocks closing while a request is in progress.
            return !IsBusy;
        }

        private void CreateValidations()
        {
            AddPropertyValidation(() => SelectedYear,
                () => SelectedYear == null ? "Year cannot be blank." : null);
        }

        #endregion

        #region Commands

        private RelayCommand _generateXmlCommand;
        public RelayCommand GenerateXmlCommand
        {
            get { return _generateXmlCommand ?? (_generateXmlCommand = new RelayCommand(GenerateXML, CanGenerateXML)); }
        }

        #endregion

        #region Command Methods

        private bool CanGenerateXML()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private void GenerateXML()
        {
            // If validation fails, no request is sent and the page stays open.
            if (this.Validate())
            {
                Task task = GetXmlData();
            }
        }

        private async Task GetXmlData()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
           
            List<ExportEumrvXMLResponse> data = null;

            ExportEumrvXMLRequest request = new ExportEumrvXMLRequest
            {
                VesselIds = _vessels,
                FromDate = new DateTime(Convert.ToInt16(SelectedYear.Value.Year), 1, 1),
                ToDate = new DateTime(Convert.ToInt16(SelectedYear.Value.Year), 12, 31),
                XmlType = new List<EumrvXMLEnum> { EumrvXMLEnum.DescriptionAttribute }
            };
            try
            {
                // With blank vessel ids the service is not called and data stays null, so no files
                // are written but the page still closes.
                if (request != null && (!string.IsNullOrWhiteSpace(request.VesselIds)))
                {
                    data = await this.VMService.DataService.VesselEUMRVService.GetEumrvXmlData(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (data != null && data.Any())
            {
                string userRoot = Environment.GetEnvironmentVariable("USERPROFILE");
                // Files go to the Downloads folder under the USERPROFILE path.
                string downloadFolder = Path.Combine(userRoot, @"Downloads\");
                string fileName = null;
                // Numbering restarts for each XmlName group. Two documents of one type for 2018
                // become "<description>18_1.xml" and "<description>18_2.xml", and Save overwrites
                // any existing file with the same name.
                var groupedData = data.GroupBy(x => x.XmlName);
                foreach (var group in groupedData)
                {
                    int count = 0;
                    foreach (var item in group)
                    {
                        count = count + 1;
                        fileName = downloadFolder + EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(item.XmlName) + SelectedYear.Value.ToString("yy") + "_" + count.ToString() + ".xml";
                        XmlDocument xmlDoc = new XmlDocument();
                        // A null resolver stops LoadXml from fetching external DTDs or entities
                        // referenced by the returned XML.
                        xmlDoc.XmlResolver = null;
                        xmlDoc.LoadXml(item.XmlData);
                        if (xmlDoc != null)
                        {
                            xmlDoc.Save(fileName);
                        }
                        if (File.Exists(fileName))
                        {
                            // Each saved file is passed to Process.Start so it opens as soon as it
                            // is written.
                            Process.Start(fileName);
                        }
                    }
                }
            }
           
            // Runs whether or not any data came back, including after a cancelled request.
            CloseAfterSave();
        }

        public override void Cleanup()
        {
            // Dropping the command lets a later access build a fresh one.
            _generateXmlCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
