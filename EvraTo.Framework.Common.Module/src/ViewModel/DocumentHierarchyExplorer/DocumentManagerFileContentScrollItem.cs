/*
 * Builds the label columns shown for one document-content row. SetColumnList copies the caller's
 * column definitions into new LabelsAdditionalColumn objects. For each column it then collects the
 * matched document's labels whose key equals the column's SubCategoryName. Each label takes its
 * colours from the tags of the label detail with the same name, and the column stores the
 * resulting list, its count and its first entry. Cleanup releases the columns before the base
 * cleanup runs.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Company.NodeJs;
using EvraTo.Framework.Common.Model.Marine.NodeJs.DocumentManager;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Common.Module.ViewModel.DocumentHierarchyExplorer
{
	public class DocumentManagerFileContentScrollItem : BaseScrollItem<DocumentManagerFileContent>
	{
		public DocumentManagerFileContentScrollItem(DocumentManagerFileContent entity, Services.INavigationContext navigationContext)
			: base(entity, navigationContext)
		{
		}

		/// <summary>
		/// Owned by this item: SetColumnList replaces the whole collection, cleaning up the
		/// previous one first, and Cleanup releases it.
		/// </summary>
		private SpecialisedObservableCollection<LabelsAdditionalColumn> _columns;
		public SpecialisedObservableCollection<LabelsAdditionalColumn> Columns
		{
			get
			{
				return _columns;
			}
			set
			{
				Set(() => Columns, ref _columns, value);
			}
		}

		/// <summary>
		/// When columnList is null or empty, nothing changes and the existing Columns stay. When
		/// the document has no labels, the new columns keep their default CellValue, Count and
		/// FirstLabel.
		/// </summary>
		public void SetColumnList(SpecialisedObservableCollection<LabelsAdditionalColumn> columnList, VettingDocumentMetaDataResponse matchedDocument, List<SearchLabelResponseDto> labelDetailsList)
		{
			if (columnList != null && columnList.Any())
			{
				// Clean up the old Colums
				Columns?.Cleanup();

				// Only Identifier, SubCategoryId, SubCategoryName, Header and ContentTemplate are
				// copied into the new instances; ParentLabelId and CellStyle start at their
				// defaults.
				Columns = new SpecialisedObservableCollection<LabelsAdditionalColumn>
					(
						NavigationContext,
						columnList.Select(
								(x) => new LabelsAdditionalColumn(NavigationContext) { Identifier = x.Identifier, SubCategoryId = x.SubCategoryId, SubCategoryName = x.SubCategoryName, Header = x.Header, ContentTemplate = x.ContentTemplate }
							)
					);

				if (matchedDocument != null && matchedDocument.labels != null && matchedDocument.labels.Any())
				{

					foreach (var item in Columns)
					{
						List<LabelMetaDataDetails> labelMetaDataDetails = new List<LabelMetaDataDetails>();
						// Matching uses exact, case-sensitive string equality on key. Example:
						// column SubCategoryName "Status" and labels {key "Status", value "Open"}
						// and {key "Type", value "X"} yield one entry with LabelName "Open".
						labelMetaDataDetails.AddRange(matchedDocument.labels.Where(x => x.key == item.SubCategoryName).Select(x => new LabelMetaDataDetails() { LabelName = x.value, SubCategoryName = item.SubCategoryName }));
						foreach (var label in labelMetaDataDetails)
						{
							// Only the first detail whose LabelName matches supplies colours. A
							// label with no matching detail keeps null colour strings.
							if (labelDetailsList != null && labelDetailsList.Any(l => l.LabelName == label.LabelName))
							{
								SearchLabelResponseDto matchedLabel = labelDetailsList.FirstOrDefault(l => l.LabelName == label.LabelName);
								if (matchedLabel.Tags != null && matchedLabel.Tags.Any())
								{
									// Each colour key is looked up on its own, so any subset of
									// the three may be set. If a key repeats, the first tag with
									// that key wins.
									if (matchedLabel.Tags.Any(t => t.key == "BGCOLOR"))
									{
										label.LabelBackgroundColor = matchedLabel.Tags.FirstOrDefault(t => t.key == "BGCOLOR").value;
									}
									if (matchedLabel.Tags.Any(t => t.key == "FGCOLOR"))
									{
										label.LabelForegroundColor = matchedLabel.Tags.FirstOrDefault(t => t.key == "FGCOLOR").value;
									}
									if (matchedLabel.Tags.Any(t => t.key == "OUTLINECOLOR"))
									{
										label.LabelOutlineColor = matchedLabel.Tags.FirstOrDefault(t => t.key == "OUTLINECOLOR").value;
									}
								}
							}
						}
						// A column with no matching labels gets an empty list, Count 0 and a null
						// FirstLabel.
						item.CellValue = labelMetaDataDetails;
						item.Count = labelMetaDataDetails.Count;
						item.FirstLabel = labelMetaDataDetails.FirstOrDefault();
					}

				}

			}
		}

		/// <summary>
		/// The field is cleared directly, bypassing the Columns setter, after the collection's own
		/// cleanup has run.
		/// </summary>
		public override void Cleanup()
		{
			if (_columns != null)
			{
				_columns.Cleanup();
				_columns = null;
			}
			base.Cleanup();
		}
	}


	/// <summary>
	/// Holds one column's definition together with the labels computed for a single row by
	/// SetColumnList.
	/// </summary>
	public class LabelsAdditionalColumn : GenericColumn
	{
		public LabelsAdditionalColumn()
		{
		}

		/// <summary>
		/// A label column in the given navigation context.
		/// </summary>
		public LabelsAdditionalColumn(Services.INavigationContext navigationContext)
			: base(navigationContext)
		{
		}

		#region Props

		private int _subCategoryId;
		private string _subCategoryName;
		private int _parentLabelId;
		private string _cellStyle;

		private List<LabelMetaDataDetails> _cellValue;
		public List<LabelMetaDataDetails> CellValue
		{
			get
			{
				return _cellValue;
			}
			set
			{
				Set(() => CellValue, ref _cellValue, value);
			}
		}

		private LabelMetaDataDetails _firstLabel;
		public LabelMetaDataDetails FirstLabel
		{
			get
			{
				return _firstLabel;
			}
			set
			{
				Set(() => FirstLabel, ref _firstLabel, value);
			}
		}

		private int _count;
		public int Count
		{
			get
			{
				return _count;
			}
			set
			{
				Set(() => Count, ref _count, value);
			}
		}



		/// <summary>
		/// Gets or sets SubCategoryId
		/// </summary>
		public int SubCategoryId
		{
			get
			{
				return _subCategoryId;
			}
			set
			{
				Set(() => SubCategoryId, ref _subCategoryId, value);
			}
		}

		/// <summary>
		/// Gets or sets SubCategoryName
		/// </summary>
		public string SubCategoryName
		{
			get
			{
				return _subCategoryName;
			}
			set
			{
				Set(() => SubCategoryName, ref _subCategoryName, value);
			}
		}

		/// <summary>
		/// Gets or sets ParentLabelId
		/// </summary>
		public int ParentLabelId
		{
			get
			{
				return _parentLabelId;
			}
			set
			{
				Set(() => ParentLabelId, ref _parentLabelId, value);
			}
		}

		/// <summary>
		/// Gets or sets CellStyle
		/// </summary>
		public string CellStyle
		{
			get
			{
				return _cellStyle;
			}
			set
			{
				Set(() => CellStyle, ref _cellStyle, value);
			}
		}

		#endregion Props
		/// <summary>
		/// Only the reference to the label list is dropped; the LabelMetaDataDetails objects
		/// themselves are not cleaned up.
		/// </summary>
		public override void Cleanup()
		{
			if (CellValue != null)
			{
				CellValue = null;
			}
			base.Cleanup();
		}
	}

	/// <summary>
	/// One label value placed in a column cell. In SetColumnList only LabelName, SubCategoryName
	/// and the three colour strings, taken verbatim from tag values, are filled in.
	/// </summary>
	public class LabelMetaDataDetails : BaseViewModel
	{

		private int _subCategoryId;
		private string _subCategoryName;
		private int _parentLabelId;
		private int _labelId;
		private string _labelName;
		private string _labelForegroundColor;
		private string _labelBackgroundColor;
		private string _labelOutlineColor;

		/// <summary>
		/// Gets or sets SubCategoryId
		/// </summary>
		public int SubCategoryId
		{
			get
			{
				return _subCategoryId;
			}
			set
			{
				Set(() => SubCategoryId, ref _subCategoryId, value);
			}
		}
		/// <summary>
		/// Gets or sets SubCategoryName
		/// </summary>
		public string SubCategoryName
		{
			get
			{
				return _subCategoryName;
			}
			set
			{
				Set(() => SubCategoryName, ref _subCategoryName, value);
			}
		}
		/// <summary>
		/// Gets or sets ParentLabelId
		/// </summary>
		public int ParentLabelId
		{
			get
			{
				return _parentLabelId;
			}
			set
			{
				Set(() => ParentLabelId, ref _parentLabelId, value);
			}
		}
		/// <summary>
		/// Gets or sets LabelId
		/// </summary>
		public int LabelId
		{
			get
			{
				return _labelId;
			}
			set
			{
				Set(() => LabelId, ref _labelId, value);
			}
		}
		/// <summary>
		/// Gets or sets LabelName
		/// </summary>
		public string LabelName
		{
			get
			{
				return _labelName;
			}
			set
			{
				Set(() => LabelName, ref _labelName, value);
			}
		}
		/// <summary>
		/// Gets or sets LabelForegroundColor
		/// </summary>
		public string LabelForegroundColor
		{
			get
			{
				return _labelForegroundColor;
			}
			set
			{
				Set(() => LabelForegroundColor, ref _labelForegroundColor, value);
			}
		}
		/// <summary>
		/// Gets or sets LabelBackgroundColor
		/// </summary>
		public string LabelBackgroundColor
		{
			get
			{
				return _labelBackgroundColor;
			}
			set
			{
				Set(() => LabelBackgroundColor, ref _labelBackgroundColor, value);
			}
		}
		/// <summary>
		/// Gets or sets LabelOutlineColor
		/// </summary>
		public string LabelOutlineColor
		{
			get
			{
				return _labelOutlineColor;
			}
			set
			{
				Set(() => LabelOutlineColor, ref _labelOutlineColor, value);
			}
		}
	}
}
