using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using PrivoNiaTools;

namespace PrivoNia
{
	/// <summary>
	/// Dialog whose state is the two combo boxes, the parameter grid and the rename text box. Its
	/// methods read these controls directly rather than passing values between one another, so the
	/// selected indices and grid rows must be consistent whenever a handler runs.
	/// </summary>
	public class FormSectionInput2 : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.DataGridView dgViewSectParameter;
		private System.Windows.Forms.PictureBox pbxSection;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ComboBox cbxFamilySymbol;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.ComboBox cbxFamily;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;

		/// <summary>
		/// Chooses between the column and beam variants throughout: default family data, bundled
		/// library files, validation messages and the shaped-steel lookups.
		/// </summary>
		private bool m_bIsColumn = true;

		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox tbxParameterName;

		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnName;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnValue;

		/// <summary>
		/// Supplies the category type, the default browse directory and the record lookup that OK
		/// uses to detect a section already present in the table.
		/// </summary>
		private ParameterTable m_paramTable = null;

		/// <summary>
		/// True when the dialog edits an existing table row, false when it adds one; btnOk_Click
		/// uses it to decide between a replace prompt and a rejection for duplicates.
		/// </summary>
		private bool m_bModified = false;

		/// <summary>
		/// Derived once from the table type in the constructor; every document lookup, symbol
		/// creation and category check in this class filters by it.
		/// </summary>
		private Autodesk.Revit.DB.BuiltInCategory m_category;

		private System.Windows.Forms.Button btnSection;
		/// <summary>
		/// Name the dialog starts from. It may be a table parameter name rather than a family name,
		/// which is why FullFillFamilyAndSymbolComboBox maps it through
		/// GetFamilyNameFromParameterName before searching the list.
		/// </summary>
		private string m_lastFamilyName;

		/// <summary>
		/// Stays null unless OK succeeds; it is then set together with m_retFamilySymbolName just
		/// before the dialog closes with DialogResult.OK.
		/// </summary>
		public string m_retFamilyName = null;
		private string m_lastFamilySymbolName;
		public string m_retFamilySymbolName = null;

		#region 构造函数
		/// <summary>
		/// Only stores state and builds the controls; the combo boxes stay empty until the Load
		/// event calls FullFillFamilyAndSymbolComboBox, when the form's controls already exist.
		/// </summary>
		public FormSectionInput2(ParameterTable paramTable, string lastFamilyName, string lastFamilySymbolName, bool bIsColumn, bool bModified )
		{
			m_paramTable = paramTable;
			m_lastFamilyName = lastFamilyName;
			m_lastFamilySymbolName = lastFamilySymbolName;
			m_bModified = bModified;
			m_bIsColumn = bIsColumn;
			m_category = ParameterTable.GetBuiltInCategory(m_paramTable.Type);

			InitializeComponent();
		}
		#endregion

		/// <summary>
		/// Fills both lists and picks the starting selection. The handlers are detached while the
		/// lists are built so that Items.Clear and Items.Add do not trigger grid refreshes against
		/// half-filled lists. They are reattached before the final SelectedIndex assignments, so
		/// those assignments drive the normal family to type to grid chain.
		/// </summary>
		private void FullFillFamilyAndSymbolComboBox() 
		{
			cbxFamily.SelectedIndexChanged -= new EventHandler(cbxFamily_SelectedIndexChanged);
			cbxFamilySymbol.SelectedIndexChanged -= new EventHandler(cbxFamilySymbol_SelectedIndexChanged);

			GetFamilyNames();

			int curFamilyIndex;
			// Reads the first entry before any check, so at least one family must be in the list
			// at this point.
			string sCurrentFamldyName = (string)cbxFamily.Items[0];
			if ( m_lastFamilyName != null )//默认族名称
			{
				// The stored name is first mapped to a family name; if it cannot be found in the
				// list, the first family is used instead of failing.
				sCurrentFamldyName = this.GetFamilyNameFromParameterName(m_lastFamilyName);

				curFamilyIndex = FindFamilyInComboBox( sCurrentFamldyName );//族名称索引
				if (curFamilyIndex < 0)
				{
					curFamilyIndex = 0;
				}
			}
			else//默认列表中第一个族名称
			{
				curFamilyIndex = 0;
			}
			// Fills the type list ahead of time so the stored type name can be searched for; the
			// family handler refills it again when the selection is applied below.
			GetFamilySymbolNames( cbxFamily.Items[ curFamilyIndex ].ToString() );//默认族符号

			int curFamilySymbolIndex;
			// An empty type list leaves index 0, and a stored type name that is not found also
			// falls back to the first entry.
			if (cbxFamilySymbol.Items.Count == 0)
			{
				curFamilySymbolIndex = 0;
			}
			else
			{
				string sCurrentFamldySymbolName = (string)cbxFamilySymbol.Items[0];
				if ( m_lastFamilySymbolName != null )//默认组名称
				{
					sCurrentFamldySymbolName = m_lastFamilySymbolName;

					curFamilySymbolIndex = FindFamilySymbolInComboBox( sCurrentFamldySymbolName );//族符号名称索引
					if (curFamilySymbolIndex < 0)
					{
						curFamilySymbolIndex = 0;
					}
				}
				else//默认列表中第一个族符号名称
				{
					curFamilySymbolIndex = 0;
				}
			}

			// From here each assignment raises SelectedIndexChanged when the index actually
			// changes: the family handler refills the types and selects one, and the following
			// line then forces the index chosen here, which fills the grid.
			cbxFamily.SelectedIndexChanged += new EventHandler(cbxFamily_SelectedIndexChanged);
			cbxFamilySymbol.SelectedIndexChanged += new EventHandler(cbxFamilySymbol_SelectedIndexChanged);
			cbxFamily.SelectedIndex = curFamilyIndex;//更新组件1 SelectedIndexChanged
			cbxFamilySymbol.SelectedIndex = curFamilySymbolIndex;//更新组件2 SelectedIndexChanged
		}


		/// <summary>
		/// Exact, ordinal string equality over the current items; used to keep names from the
		/// several sources in GetFamilyNames from being listed twice.
		/// </summary>
		private bool HasSameFamilyName( string name )
		{
			for (int i= 0; i<cbxFamily.Items.Count; i++)
			{
				if ( (string)cbxFamily.Items[i] == name )
				{
					return true;
				}
			}
			return false;
		}

		private bool HasSameFamilySymbolName(string name)
		{
			for (int i = 0; i < cbxFamilySymbol.Items.Count; i++)
			{
				if ((string)cbxFamilySymbol.Items[i] == name)
				{
					return true;
				}
			}
			return false;
		}




		#region 获得族名称列表
		/// <summary>
		/// Builds the family list in a fixed order: entries from the default section data (added
		/// without a duplicate check), then the bundled library families for columns or beams, then
		/// every family of m_category in the document. Later sources only add names not already
		/// present, so a name found in several places appears once, at its earliest position.
		/// </summary>
		private void GetFamilyNames()
		{
			List<CDefaultSectionFamilyData> familyDatas = null;

			if (m_bIsColumn)
			{
                familyDatas = TGsGlobal.Application.DefaultSectionFamilyDataMangager.ColumnDatas;
			}
			else
			{
                familyDatas = TGsGlobal.Application.DefaultSectionFamilyDataMangager.BeamDatas;
			}

			// Clearing first makes the method rebuild the list from scratch on every call.
			cbxFamily.Items.Clear();//清空旧组件1名称列表
			foreach (CDefaultSectionFamilyData familyData in familyDatas)
			{
				cbxFamily.Items.Add(familyData.m_familyName);//添加族名称
			}

			// Columns get two library files and beams get three. Each is loaded into the document
			// if no family from that path is found there, so calling this method can change the
			// document.
			if (m_bIsColumn)//添加图库自带的钢柱族名称
			{
                string sFileGs1 = TGsGlobal.Application.FamilyLibDir + "\\钢结构\\门式刚架\\焊接变截面H型钢梁柱\\" + "GS-焊接变截面H型钢柱" + ".rfa";						//GS柱族文件
				Autodesk.Revit.DB.Family fGs1 = LoadDefaultBjmHSection(sFileGs1, Autodesk.Revit.DB.BuiltInCategory.OST_StructuralColumns);	//GS柱族,加载族
				if (fGs1 != null && !HasSameFamilyName(fGs1.Name) )
				{
					cbxFamily.Items.Add(fGs1.Name);//添加族名称
				}	
				
				string sFileGs2 = TGsGlobal.Application.FamilyLibDir + "\\钢结构\\门式刚架\\焊接变截面H型钢梁柱\\" + "GS-焊接变截面H型钢中柱" + ".rfa";						//GS中柱族文件
				Autodesk.Revit.DB.Family fGs2 = LoadDefaultBjmHSection(sFileGs2, Autodesk.Revit.DB.BuiltInCategory.OST_StructuralColumns);	//GS柱族,加载族
				if (fGs2 != null && !HasSameFamilyName(fGs2.Name))
				{
					cbxFamily.Items.Add(fGs2.Name);//添加族名称
				}
			}
			else//添加图库自带的钢梁族名称
			{
                string sFileGs1 = TGsGlobal.Application.FamilyLibDir + "\\钢结构\\门式刚架\\焊接变截面H型钢梁柱\\" + "GS-焊接变截面H型钢框架" + ".rfa";						//GS门框架族文件					
				Autodesk.Revit.DB.Family fGs1 = LoadDefaultBjmHSection(sFileGs1, Autodesk.Revit.DB.BuiltInCategory.OST_StructuralFraming );		//GS梁族,加载族
				if (fGs1 != null && !HasSameFamilyName(fGs1.Name))
				{
					cbxFamily.Items.Add(fGs1.Name);							//添加族名称
				}


				string sFileGs2 = TGsGlobal.Application.FamilyLibDir + "\\钢结构\\门式刚架\\焊接变截面H型钢梁柱\\" + "GS-焊接变截面H型钢边框架" + ".rfa";						//GS边门框架族文件
				Autodesk.Revit.DB.Family fGs2 = LoadDefaultBjmHSection(sFileGs2, Autodesk.Revit.DB.BuiltInCategory.OST_StructuralFraming);		//GS梁族,加载族
				if (fGs2 != null && !HasSameFamilyName(fGs2.Name))
				{
					cbxFamily.Items.Add(fGs2.Name);							//添加族名称
				}

				string sFileGs3 = TGsGlobal.Application.FamilyLibDir + "\\钢结构\\门式刚架\\焊接变截面H型钢梁柱\\" + "GS-楔形梁" + ".rfa";							//GS楔形梁族文件
				Autodesk.Revit.DB.Family fGs3 = LoadDefaultBjmHSection(sFileGs3, Autodesk.Revit.DB.BuiltInCategory.OST_StructuralFraming);		//GS梁族,加载族
				if (fGs3 != null && !HasSameFamilyName(fGs3.Name))
				{
					cbxFamily.Items.Add(fGs3.Name);							//添加族名称
				}
			}

			// Document families come last, so families already loaded by the steps above are
			// skipped by the duplicate check.
			List<Family> families = TGsGlobal.GetCurDocFamilys(m_category);
			foreach (Family family in families)
			{
				if ( !HasSameFamilyName(family.Name) )
				{
					cbxFamily.Items.Add(family.Name);
				}
			}
		}
		#endregion

		#region 获得族名称
		/// <summary>
		/// Falls back to returning the input unchanged when the default data has no mapping, so a
		/// plain family name passes through as is.
		/// </summary>
		public string GetFamilyNameFromParameterName(string parameterName)
		{
			string sFamilyName = TGsGlobal.Application.DefaultSectionFamilyDataMangager.GetDefaultFamilyName(m_bIsColumn, parameterName);
			if (sFamilyName == null)
			{
				return parameterName;
			}
			return sFamilyName;
		}
		#endregion

		#region 族名称查索引
		/// <summary>
		/// Returns the first index whose text equals the name, or -1. CompareTo uses a
		/// culture-sensitive comparison, unlike the ordinal == in HasSameFamilyName.
		/// </summary>
		private int FindFamilyInComboBox(string name)
		{
			int iIndex = -1;
			for ( int i=0; i<cbxFamily.Items.Count; i++ )
			{
				if ( cbxFamily.Items[i].ToString().CompareTo(name)==0 )
				{
					iIndex = i;
					break;
				}
			}
			return iIndex;
		}

		private int FindFamilySymbolInComboBox(string name)
		{
			int iIndex = -1;
			for ( int i=0; i<cbxFamilySymbol.Items.Count; i++ )
			{
				if ( cbxFamilySymbol.Items[i].ToString().CompareTo(name)==0 )
				{
					iIndex = i;
					break;
				}
			}
			return iIndex;
		}
		#endregion


		#region 获得族符号名称列表
		/// <summary>
		/// Rebuilds the type list for one family: the default type name first if the default data
		/// defines one, then the document's types for that family without duplicates. If both give
		/// nothing, a default type is created in the document so the list is not left empty when
		/// creation succeeds.
		/// </summary>
		private void GetFamilySymbolNames( string sFamilyName)
		{
			cbxFamilySymbol.Items.Clear();

			string name = TGsGlobal.Application.DefaultSectionFamilyDataMangager.GetDefalutFamilySymbolName(m_bIsColumn, sFamilyName);
			if (name != null)
			{
				cbxFamilySymbol.Items.Add(name);
			}

			List<FamilySymbol> curFamilySymbols = TGsGlobal.GetCurDocFamilySymbols(m_category, sFamilyName);
			foreach (FamilySymbol familySymbol in curFamilySymbols)
			{
				if ( !HasSameFamilySymbolName(familySymbol.Name)  )
				{
					cbxFamilySymbol.Items.Add(familySymbol.Name);
				}
			}

			if (cbxFamilySymbol.Items.Count == 0)
			{
				FamilySymbol newFamilySymbol = TGsGlobal.CreateDefaultFamilySymbol(m_category, sFamilyName, null);
				if (newFamilySymbol != null)
				{
					cbxFamilySymbol.Items.Add(newFamilySymbol.Name);
				}
			}
		}
		#endregion

		#region 添加一行参数
		/// <summary>
		/// Builds a two-cell row: the name cell is read-only and the value cell editable. When no
		/// value is passed, the value cell's Value stays null.
		/// </summary>
		private DataGridViewRow CreateAParamRow(string name, string value=null)
		{
			DataGridViewRow dala_grid_view_row = new DataGridViewRow();

			DataGridViewTextBoxCell cellName = new DataGridViewTextBoxCell();
			cellName.Value = name;

			DataGridViewTextBoxCell cellValue = new DataGridViewTextBoxCell();
			if (value != null)
			{
				cellValue.Value = value;
			}

			dala_grid_view_row.Cells.Add(cellName);
			dala_grid_view_row.Cells.Add(cellValue);

			cellName.ReadOnly = true;
			cellValue.ReadOnly = false;

			return dala_grid_view_row;
		}
		#endregion


		#region 设置截面缩略图
		/// <summary>
		/// Picks a section picture by section type and a bottom strip (bjm01 for _RECT__BJM_LINEAR,
		/// bjm00 otherwise) and stacks them on a white 286 by 260 bitmap: the section takes the top
		/// 200 pixels and the strip the lower 60. A type with no case leaves img null, and the
		/// method returns without changing the picture box.
		/// </summary>
		private void SetThumbnail(ESectionType sectType)
		{
			System.Drawing.Image img = null;
			switch (sectType)
			{
				case ESectionType._RECT://矩形
					img = Properties.Resources.sec001;
					break;
				case ESectionType._I://I型截面
					img = Properties.Resources.sec002;
					break;
				case ESectionType._CIRCLE://圆形管
					img = Properties.Resources.sec003;
					break;
				case ESectionType._POLYGON://正多边形管
					img = Properties.Resources.sec004;
					break;
				case ESectionType._TRANSMUTABLE_TROUGH://多变的槽型截面
					img = Properties.Resources.sec005;
					break;
				case ESectionType._CROSS://十字型截面
					img = Properties.Resources.sec006;
					break;
				case ESectionType._CASED://箱型管
					img = Properties.Resources.sec007;
					break;
				case ESectionType._CIRQUE://圆角矩形
					img = Properties.Resources.sec008;
					break;
				case ESectionType._TRANSMUTABLE_DOUBLE_TROUGH://多变的双槽型截面
					img = Properties.Resources.sec009;
					break;
				case ESectionType._PLUSCROSS://组合十字型钢截面
					img = Properties.Resources.sec010;
					break;
				case ESectionType._TRANSMUTABLE_TRAPEZIA://多变的梯形截面
					img = Properties.Resources.sec011;
					break;
				case ESectionType._PIPE_CONCRETE://钢管混凝土柱
					img = Properties.Resources.sec012;
					break;
				case ESectionType._SHAPED_CONCRETE_I:
					img = Properties.Resources.sec013;
					break;
				case ESectionType._SHAPED_CONCRETE_CASED:
					img = Properties.Resources.sec014;
					break;
				case ESectionType._SHAPED_CONCRETE_PLUSCROSS:
					img = Properties.Resources.sec015;
					break;
				case ESectionType._SHAPED_CONCRETE_CIRQUE:
					img = Properties.Resources.sec016;
					break;
				case ESectionType._CASED_CONCRETE:
					img = Properties.Resources.sec019;
					break;
				case ESectionType._YXZ_L:
					img = Properties.Resources.sec201;
					break;
				case ESectionType._YXZ_T:
					img = Properties.Resources.sec202;
					break;
				case ESectionType._YXZ_CROSS:
					img = Properties.Resources.sec203;
					break;
				case ESectionType._RECT__BJM_LINEAR:
					img = Properties.Resources.sec001;
					break;

			}


			System.Drawing.Image imgBjm = null;
			if (sectType == ESectionType._RECT__BJM_LINEAR)
			{
				imgBjm = Properties.Resources.bjm01;
			}
			else
			{
				imgBjm = Properties.Resources.bjm00;
			}

			if(img==null || imgBjm==null)
				return;

			// The picture box is 200 pixels wide with CenterImage, so the 286-pixel composite is
			// centred and about 43 pixels on each side fall outside the visible area.
			Bitmap newImg = new Bitmap( 286, 260 );
			Graphics g = Graphics.FromImage(newImg);
			g.FillRectangle(new SolidBrush(System.Drawing.Color.White), 0, 0, 286, 260);
			g.DrawImage(img, 0, 0, 286, 200);
			g.DrawImage(imgBjm, 0, 200, 286, 60);
			g.Dispose();

			pbxSection.Image = (System.Drawing.Image)newImg;	
			
		}
		#endregion

		#region 从型钢库设置截面缩略图
		/// <summary>
		/// Chooses a resource name by testing the family name against substrings in order, so the
		/// first match wins; names that match nothing, or a branch with an empty body, keep the
		/// default sec999.
		/// </summary>
		private void SetThumbnailByShapedLib(string familyName)
		{
			System.Drawing.Image img = null;
			string resName = "sec999";

			if (familyName.Contains("GS-热轧角钢柱"))
			{
				resName = "sec030";
			}
			else if (familyName.Contains("GS-热轧工字钢柱"))
			{
				resName = "sec031";
			}
			else if (familyName.Contains("GS-热轧槽钢柱"))
			{
				resName = "sec032";
			}
			else if (familyName.Contains("GS-热轧H型钢柱"))
			{
				resName = "sec033";
			}
			else if (familyName.Contains("GS-T型钢柱"))
			{
				resName = "sec034";
			}
			else if (familyName.Contains("GS-H焊接型钢柱"))
			{
				//使用默认缩略图
			}
			else if (familyName.Contains("GS-热轧双角钢柱"))
			{
				resName = "sec040";
			}
			else if (familyName.Contains("GS-热轧双槽钢】【组合柱"))
			{
				resName = "sec044";
			}
			else if (familyName.Contains("GS-热轧双槽钢【】组合柱"))
			{
				resName = "sec045";
			}
			else if (familyName.Contains("GS-薄壁角钢柱")
				|| familyName.Contains("GS-薄壁槽钢柱")
				|| familyName.Contains("GS-薄壁卷边Z形钢柱"))
			{
				//使用默认缩略图
			}
			else if (familyName.Contains("GS-薄壁矩形钢管柱"))
			{
				resName = "sec039";
			}
			else if (familyName.Contains("GS-薄壁方形钢管柱"))
			{
				resName = "sec039";
			}
			else if (familyName.Contains("GS-薄壁卷边槽钢柱")
				|| familyName.Contains("GS-薄壁几形钢柱")
				|| familyName.Contains("GS-薄壁圆形钢管柱"))
			{
				//使用默认缩略图
			}
			else if (familyName.Contains("GS-热轧角钢框架"))
			{
				resName = "sec030";
			}
			else if (familyName.Contains("GS-热轧工字钢框架"))
			{
				resName = "sec031";
			}
			else if (familyName.Contains("GS-热轧槽钢框架"))
			{
				resName = "sec032";
			}
			else if (familyName.Contains("GS-热轧H型钢框架"))
			{
				resName = "sec033";
			}
			else if (familyName.Contains("GS-T型钢框架"))
			{
				resName = "sec034";
			}
			else if (familyName.Contains("GS-H焊接型钢框架"))
			{
				//使用默认缩略图
			}
			else if (familyName.Contains("GS-热轧双角钢框架"))
			{
				resName = "sec040";
			}
			else if (familyName.Contains("GS-热轧双槽钢】【组合框架"))
			{
				resName = "sec044";
			}
			else if (familyName.Contains("GS-热轧双槽钢【】组合框架"))
			{
				resName = "sec045";
			}
			else if (familyName.Contains("GS-薄壁角钢框架")
				|| familyName.Contains("GS-薄壁槽钢框架")
				|| familyName.Contains("GS-薄壁卷边Z形钢框架")
				|| familyName.Contains("GS-薄壁斜卷边Z形钢框架"))
			{
				//使用默认缩略图
			}
			else if (familyName.Contains("GS-薄壁矩形钢管框架"))
			{
				resName = "sec039";
			}
			else if (familyName.Contains("GS-薄壁方形钢管框架"))
			{
				resName = "sec039";
			}



			// The resource is fetched by name at run time, so a resource name with no matching
			// entry gives null and leaves the picture box empty.
			img = (System.Drawing.Bitmap)Properties.Resources.ResourceManager.GetObject(resName, Properties.Resources.Culture);


			pbxSection.Image = (System.Drawing.Image)img;
		}
		#endregion

		#region 设置截面缩略图
		/// <summary>
		/// Uses the type's own preview at the picture box size; the type must exist in the
		/// document, since its result is used without a null check.
		/// </summary>
		private void SetThumbnailByFamily(string sFamilyName, string sFamilySymbolName)
		{
			FamilySymbol FamilySymbol = TGsGlobal.FindCurDocFamilySymbol(m_category, sFamilyName, sFamilySymbolName);
			pbxSection.Image = FamilySymbol.GetPreviewImage(new System.Drawing.Size(pbxSection.Width,  pbxSection.Height) );
		}
		#endregion


		#region 获得截面类型
		/// <summary>
		/// Returns the value column as text in row order; CheckData reads the list by position, so
		/// row order decides which value is B, H, U and so on.
		/// </summary>
		private List<string> GetSectionParameter()
		{
			List<string> listParameter = new List<string>();
			for (int i = 0; i < dgViewSectParameter.Rows.Count; i++)
			{
				listParameter.Add( dgViewSectParameter.Rows[i].Cells[1].Value.ToString() );
			}
			return listParameter;
		}
		#endregion



		#region 获得族参数数值
		/// <summary>
		/// Turns a parameter into the text shown in the grid. Doubles are converted from internal
		/// units to the display unit and printed with a fixed number of decimals per unit, one for
		/// millimetres for example, before TrimEndDecimal0. Unlisted units are converted the same
		/// way and printed in full. The result is never null: ElementId, None and a null string all give an
		/// empty string.
		/// </summary>
		private string GetFamilyParamValue(Autodesk.Revit.DB.Parameter parameter)
		{
			string value = null;
			switch (parameter.StorageType)
			{
				case StorageType.Integer:
					value = parameter.AsInteger().ToString();
					break;
				case StorageType.Double:
					{
						Double dValue = parameter.AsDouble();

						DisplayUnitType eType = parameter.DisplayUnitType;
						switch (eType)
						{
							case Autodesk.Revit.DB.DisplayUnitType.DUT_METERS:								//米
								dValue = RevitUnitConvert.CovertFromAPI( eType, dValue );
								value = string.Format("{0:0.0000}", dValue);
								break;
							case Autodesk.Revit.DB.DisplayUnitType.DUT_SQUARE_METERS:						//平方米
								dValue = RevitUnitConvert.CovertFromAPI(eType, dValue);
								value = string.Format("{0:0.000000}", dValue);
								break;
							case Autodesk.Revit.DB.DisplayUnitType.DUT_CUBIC_METERS:						//立方米
								dValue = RevitUnitConvert.CovertFromAPI(eType, dValue);
								value = string.Format("{0:0.000000}", dValue);
								break;
							case Autodesk.Revit.DB.DisplayUnitType.DUT_MILLIMETERS:							//毫米
								dValue = RevitUnitConvert.CovertFromAPI(eType, dValue);
								value = string.Format("{0:0.0}", dValue);
								break;
							case Autodesk.Revit.DB.DisplayUnitType.DUT_SQUARE_MILLIMETERS:					//平方毫米
								dValue = RevitUnitConvert.CovertFromAPI(eType, dValue);
								value = string.Format("{0:0.000000}", dValue);
								break;
							case Autodesk.Revit.DB.DisplayUnitType.DUT_CUBIC_MILLIMETERS:					//立方毫米
								dValue = RevitUnitConvert.CovertFromAPI(eType, dValue);
								value = string.Format("{0:0.000000}", dValue);
								break;
							case Autodesk.Revit.DB.DisplayUnitType.DUT_CENTIMETERS:							//厘米
								dValue = RevitUnitConvert.CovertFromAPI(eType, dValue);
								value = string.Format("{0:0.000}", dValue);
								break;
							case Autodesk.Revit.DB.DisplayUnitType.DUT_SQUARE_CENTIMETERS:					//平方厘米
								dValue = RevitUnitConvert.CovertFromAPI(eType, dValue);
								value = string.Format("{0:0.000000}", dValue);
								break;
							case Autodesk.Revit.DB.DisplayUnitType.DUT_CUBIC_CENTIMETERS:					//立方厘米
								dValue = RevitUnitConvert.CovertFromAPI(eType, dValue);
								value = string.Format("{0:0.000000}", dValue);
								break;
							case Autodesk.Revit.DB.DisplayUnitType.DUT_DECIMETERS:							//分米
								dValue = RevitUnitConvert.CovertFromAPI(eType, dValue);
								value = string.Format("{0:0.000}", dValue);
								break;
							case Autodesk.Revit.DB.DisplayUnitType.DUT_NEWTONS:
								dValue = RevitUnitConvert.CovertFromAPI(eType, dValue);
								value = string.Format("{0:0.000000}", dValue);
								break;
							case Autodesk.Revit.DB.DisplayUnitType.DUT_KILONEWTONS:
								dValue = RevitUnitConvert.CovertFromAPI(eType, dValue);
								value = string.Format("{0:0.000000}", dValue);
								break;
							case Autodesk.Revit.DB.DisplayUnitType.DUT_DECIMAL_DEGREES:						//十进制度
								dValue = RevitUnitConvert.CovertFromAPI(eType, dValue);
								value = string.Format("{0:0.000}", dValue);
								break;
							default:
								dValue = RevitUnitConvert.CovertFromAPI(eType, dValue);
								value = dValue.ToString();
								break;
						}

						value = CyriLin.String.TrimEndDecimal0(value);
					}
					break;
				case StorageType.String:
					value = parameter.AsString();
					break;
				case StorageType.ElementId:
					value = "";
					break;
				case StorageType.None:
					value = "";
					break;
			}
			if (value == null)
			{
				value = "";
			}
			return value;
		}
		#endregion


		#region 获得族符号值
		/// <summary>
		/// Fills the grid from a family type's own parameters. Only writable geometry parameters
		/// (plus the names A and W) that are not driven by a family formula are shown, sorted by
		/// name.
		/// </summary>
		private void GetParameterFromFamilySymbol(string sFamilyName, string sFamilySymbolName)
		{
			FamilySymbol familySymbol = TGsGlobal.FindCurDocFamilySymbol(m_category, sFamilyName, sFamilySymbolName);

			#region 获得类型公式
			// Formulas are read from the family so that formula-driven parameters can be left out;
			// a null result means no parameter is filtered for that reason.
			Dictionary<string, string> typeFormulas = 	RevitCommon.GetParameterFormula(
																TGsGlobal.Application.Document,
																familySymbol.Family,
																TGsGlobal.States.m_ptransAction
															);
			#endregion


			#region 获得族符号参数，并排序
			SortedDictionary<string, string> dicParamNameAndValue = new SortedDictionary<string, string>();//字典，有序(对应表)
			foreach (Autodesk.Revit.DB.Parameter parameter in familySymbol.Parameters)
			{
				if (parameter.Definition.ParameterGroup == Autodesk.Revit.DB.BuiltInParameterGroup.PG_GEOMETRY
					|| parameter.Definition.Name == "A"							//默认族，部分组件参数，工程量统计会提示尺寸错误，所以添加这样的过滤字段
					|| parameter.Definition.Name == "W")//20140213
				{
					if (!parameter.IsReadOnly)//可以修改
					{
						if (typeFormulas == null || !typeFormulas.ContainsKey(parameter.Definition.Name))//非公式参数
						{
							string sName = parameter.Definition.Name;
							string sValue = GetFamilyParamValue(parameter);
							// SortedDictionary.Add throws on a duplicate key, so two shown
							// parameters with the same name would stop the grid from filling.
							dicParamNameAndValue.Add(sName, sValue);//添加参数
						}
					}
				}
			}
			#endregion


			#region 添加行（名称，数值）
			// The grid is cleared only after all values are collected, so an exception while
			// reading parameters leaves the previous rows in place.
			dgViewSectParameter.Rows.Clear();
			foreach ( KeyValuePair<string, string> pair in dicParamNameAndValue )
			{
				dgViewSectParameter.Rows.Add( CreateAParamRow(pair.Key, pair.Value) );
			}
			#endregion
		}
		#endregion


		#region 默认截面从族符号获得参数数值
		/// <summary>
		/// Fills the grid for a default section type whose family type exists in the document. Rows
		/// follow the default parameter name list for that section type, not the type's own
		/// parameter order, and each value comes from the matching writable geometry parameter.
		/// </summary>
		private void GetParameterFromGsInnerFamilySymbol(ESectionType sectType, string sFamilyName, string sFamilySymbolName)
		{
			FamilySymbol fs = TGsGlobal.FindCurDocFamilySymbol(m_category, sFamilyName, sFamilySymbolName);			//当前界面族符号


			#region 族符号参数
			SortedDictionary<string, string> dicParamNameAndValue = new SortedDictionary<string, string>();			//字典，有序（对应表）
			foreach (Autodesk.Revit.DB.Parameter p in fs.Parameters)												//安装族符号参数
			{
				if (p.Definition.ParameterGroup == Autodesk.Revit.DB.BuiltInParameterGroup.PG_GEOMETRY 				//族符号几何尺寸参数
					&& !p.IsReadOnly																					//读写参数
				)
				{
					string sName = p.Definition.Name;
					string sValue = GetFamilyParamValue(p);

					dicParamNameAndValue.Add(sName, sValue);														//添加族符号、对应几何参数值，添加到字典中
				}
			}
			#endregion


			#region 属于截面构件默认族的，更新界面参数(默认截面参数清单
			dgViewSectParameter.Rows.Clear();																		//清空参数表

			List<string> sListParamNames = null;																	//模型依恋视图-共享参数-默认可见-截面构件-参数名称
			List<string> sListParamValues = null;																	//模型依恋视图-共享参数-默认可见-截面构件-参数数值

            // The default list fixes which rows appear; symbol parameters absent from it are not
            // shown, and a null list leaves the grid empty.
            TGsGlobal.Application.DefaultSectionFamilyDataMangager.GetDefaultParameterNameAndValue(sectType, m_bIsColumn, ref sListParamNames, ref sListParamValues);

			if (sListParamNames != null)
			{ 
				for (int i = 0; i < sListParamNames.Count; i++)
				{
					// A default name with no matching parameter on the type gets the text 0 rather
					// than being skipped, so the row count always equals the default list length.
					string sValue = "0";
					foreach (KeyValuePair<string, string> pair in dicParamNameAndValue)
					{
						if (pair.Key == sListParamNames[i])
						{
							sValue = pair.Value;
							break;
						}
					}
					dgViewSectParameter.Rows.Add(CreateAParamRow(sListParamNames[i], sValue));									//添加后续默认截面参数与数值
				}
			}
			#endregion
		}
		#endregion

		#region 获得默认截面类型的参数
		/// <summary>
		/// Used when no family type exists yet: rows come straight from the default names and
		/// values, so the values list must have at least as many entries as the names list.
		/// </summary>
		private void  GetDefaultSectionParameter( ESectionType sectType )
		{
			List<string> paramNames	= null;
			List<string> paramValues	= null;
            TGsGlobal.Application.DefaultSectionFamilyDataMangager.GetDefaultParameterNameAndValue(sectType, m_bIsColumn, ref paramNames, ref paramValues);

			dgViewSectParameter.Rows.Clear();
			if (paramNames != null)
			{
				for( int i=0; i<paramNames.Count; i++ )
				{
					dgViewSectParameter.Rows.Add( CreateAParamRow( paramNames[i], paramValues[i] ) );
				}
			}
		}
		#endregion


		#region 添加族
		/// <summary>
		/// Opens the chosen file as a separate document, checks that it is a family document of the
		/// dialog's category whose title is not already listed, and closes it without saving on
		/// every path after a successful open. It returns true only when all checks pass and the
		/// close succeeds.
		/// </summary>
		private bool FamilyFileIsValid(string sFilePath)//有效性验证
		{
			string sMsg = null;
			Autodesk.Revit.DB.Document document = null;

			// Closes without saving and disposes the document, then shows the message only if it
			// is non-empty; it returns false, skipping the dispose and the message, when Close
			// fails.
			Func<Autodesk.Revit.DB.Document, string, bool> closeDocumentAndShowMessage = (Autodesk.Revit.DB.Document _document, string message) =>
			{
				if (!_document.Close(false)) return false;
				_document.Dispose();
				_document = null;

				if (message != null && message.Length > 0)
				{
					System.Windows.Forms.MessageBox.Show(message);
				}
				return true;
			};

			#region 打开目标族文件，失败则返回
			try
			{
				// An exception from opening shows its message and ends validation; no document is
				// left open in that case.
				document = TGsGlobal.GetUIDocument().Application.Application.OpenDocumentFile(sFilePath);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message.ToString());
				if (document != null)
				{
					document.Dispose();
				}
				document = null;
				return false;
			}
			#endregion

			if (!document.IsFamilyDocument)//1--族文件,失败则返回
			{
				sMsg = "文件 \"" + sFilePath + "\" 不是族文件";
				closeDocumentAndShowMessage(document, sMsg);
				return false;
			}

			// The category is taken from the active document's settings and compared by Id with
			// the opened family's category.
			Autodesk.Revit.DB.Category category = TGsGlobal.GetDocument().Settings.Categories[m_category];
			if (category.Id != document.OwnerFamily.FamilyCategory.Id)//2--族类型文件,失败则返回
			{
				sMsg = "文件 \"" + sFilePath + "\" 不属于当前需要添加的" + category.Name + "类型，不能添加!";
				closeDocumentAndShowMessage(document, sMsg);
				return false;
			}

			// The extension is stripped from the title before the duplicate check, e.g. a title
			// Beam.rfa is searched as Beam.
			string fileName = document.Title;
			int n = fileName.LastIndexOf('.');
			if (n >= 0)
			{
				fileName = fileName.Substring(0, n);
			}

			if (FindFamilyInComboBox(fileName) >= 0)
			{
				sMsg = "族 \"" + fileName + "\" 已存在!";
				closeDocumentAndShowMessage(document, sMsg);
				return false;
			}
			// With every check passed the message is null, so this only closes the document and
			// returns whether the close succeeded.
			return closeDocumentAndShowMessage(document, sMsg);
		}
		#endregion

		#region 生成新类型参数名称
		/// <summary>
		/// Derives a new type name from the selected one: a trailing number after the last space is
		/// dropped to get a prefix, and the prefix gets one more than the largest number already
		/// used after it in the list. With items Type 1 and Type 3 and Type 3 selected, the prefix
		/// is Type and the result is Type 4.
		/// </summary>
		private string CreateNewFamilyTypeName()
		{
			string currentTypeName = (string)cbxFamilySymbol.Items[cbxFamilySymbol.SelectedIndex];

			int endIndex = currentTypeName.Length;
			// Only a name ending in a digit is cut; a name ending in a digit but containing no
			// space keeps its full length as the prefix.
			if (Char.IsDigit(currentTypeName[currentTypeName.Length - 1]))//截取类型名称前缀
			{
				endIndex = currentTypeName.Length;
				for (int i = currentTypeName.Length - 1; i >= 0; i--)
				{
					if (currentTypeName[i] == ' ')
					{
						endIndex = i;
						break;
					}
				}
			}

			string newName = currentTypeName.Substring(0, endIndex).Trim();				//类型名称前缀
			int n = 0;
			for (int i = 0; i < cbxFamilySymbol.Items.Count; i++)
			{
				string name = (string)cbxFamilySymbol.Items[i];
				// Matches the prefix anywhere in each item and parses whatever follows it; items
				// whose remainder is not an integer do not raise the counter.
				int k = name.IndexOf(newName);
				if (k >= 0)
				{
					string str = name.Substring(k + newName.Length).Trim();		//数值后缀
					int m = 0;
					if (Int32.TryParse(str, out m))
					{
						if (n < m)
						{
							n = m;
						}
					}
				}
			}
			// With no numbered items the counter stays 0, so the first generated name ends in 1.
			n++;																//自动添加数值后缀
			return newName + " " + n.ToString();
		}
		#endregion




		#region 截面类型
		/// <summary>
		/// Validates the grid for a section type before anything is written. It parses the values
		/// by position, scales lengths by 0.001, then applies range checks for columns or beams
		/// followed by shape-specific relations. The first failure shows a message and returns
		/// false; missing rows leave their values at 0.
		/// </summary>
		private bool CheckData(ESectionType eType)
		{
			List<string> listParameter = GetSectionParameter();

			// Every dimension starts at 0, so a grid with fewer rows than a section type uses is
			// checked as if the missing values were zero.
			double b = 0, h = 0, u = 0, t = 0, d = 0, f = 0, u1 = 0, t1 = 0, d1 = 0, f1 = 0, b2=0;
			int n = 0;

			#region 截面参数转换
			// These three types read their rows in the order b, h, d, f, u, t, unlike the B, H, U,
			// T, D, F order of the general branch.
			if (eType == ESectionType._YXZ_L || eType == ESectionType._YXZ_T || eType == ESectionType._YXZ_CROSS)
			{
				if (listParameter.Count > 0)
				{
					if (!double.TryParse(listParameter[0], out b))
					{
						System.Windows.Forms.MessageBox.Show("b值不是合法的数字");
						return false;
					}
					b *= 0.001;
				}

				if (listParameter.Count > 1)
				{
					if (!double.TryParse(listParameter[1], out h))
					{
						System.Windows.Forms.MessageBox.Show("h值不是合法的数字");
						return false;
					}
					h *= 0.001;
				}


				if (listParameter.Count > 2)
				{
					if (!double.TryParse(listParameter[2], out d))
					{
						System.Windows.Forms.MessageBox.Show("d值不是合法的数字");
						return false;
					}
					d *= 0.001;
				}

				if (listParameter.Count > 3)
				{
					if (!double.TryParse(listParameter[3], out f))
					{
						System.Windows.Forms.MessageBox.Show("f值不是合法的数字");
						return false;
					}
					f *= 0.001;
				}

				if (listParameter.Count > 4)
				{
					if (!double.TryParse(listParameter[4], out u))
					{
						System.Windows.Forms.MessageBox.Show("u值不是合法的数字");
						return false;
					}
					u *= 0.001;
				}

				if (listParameter.Count > 5)
				{
					if (!double.TryParse(listParameter[5], out t))
					{
						System.Windows.Forms.MessageBox.Show("t值不是合法的数字");
						return false;
					}
					t *= 0.001;
				}
			}
			else if (eType == ESectionType._RECT__BJM_LINEAR)
			{
				//B 截面宽度（建议设为柱底部厚度）
				if (listParameter.Count > 0)
				{
					// This type reads only three rows; the third value goes into b2.
					if (!double.TryParse(listParameter[0], out b))
					{
						System.Windows.Forms.MessageBox.Show("B值不是合法的数字");
						return false;
					}
					b *= 0.001;
				}

				//H 截面高度（建议设为柱起点高度）
				if (listParameter.Count > 1)
				{
					if (!double.TryParse(listParameter[1], out h))
					{
						System.Windows.Forms.MessageBox.Show("H值不是合法的数字");
						return false;
					}
					h *= 0.001;
				}

				//H2 截面高度（建议设为柱终点高度）
				if (listParameter.Count > 2)
				{
					if (!double.TryParse(listParameter[2], out b2))
					{
						System.Windows.Forms.MessageBox.Show("H2值不是合法的数字");
						return false;
					}
					b2 *= 0.001;
				}
			}
			else if (eType == ESectionType._POLYGON)//多边形截面
			{
				//B 截面宽度
				if (listParameter.Count > 0)
				{
					if (!double.TryParse(listParameter[0], out b))
					{
						System.Windows.Forms.MessageBox.Show("B值不是合法的数字");
						return false;
					}
					b *= 0.001;
				}

				//H 边数
				n = 0;
				if (listParameter.Count > 1)
				{
					if (!Int32.TryParse(listParameter[1], out n))
					{
						System.Windows.Forms.MessageBox.Show("H值不是合法的数字");
						return false;
					}
				}
				// For polygons the second row is a side count, not a length: it is parsed as an
				// integer, left unscaled and copied into h, so the H checks below see the count
				// itself.
				h = n;
			}
			else//其他截面
			{
				//B 截面宽度
				if (listParameter.Count > 0)
				{
					// General order: B, H, U, T, D, F, then U1, T1, D1, F1 for composite sections.
					// A grid entry of 300 becomes 0.3 after scaling, so the upper limit of 15 used
					// below corresponds to a grid value of 15000.
					if (!double.TryParse(listParameter[0], out b))
					{
						System.Windows.Forms.MessageBox.Show("B值不是合法的数字");
						return false;
					}
					b *= 0.001;
				}

				//H 截面高度
				if (listParameter.Count > 1)
				{
					if (!double.TryParse(listParameter[1], out h))
					{
						System.Windows.Forms.MessageBox.Show("H值不是合法的数字");
						return false;
					}
					h *= 0.001;
				}

				//U 截面腹板厚度
				if (listParameter.Count > 2)
				{
					if (!double.TryParse(listParameter[2], out u))
					{
						System.Windows.Forms.MessageBox.Show("U值不是合法的数字");
						return false;
					}
					u *= 0.001;
				}

				//T 截面翼板厚度
				if (listParameter.Count > 3)
				{
					if (!double.TryParse(listParameter[3], out t))
					{
						System.Windows.Forms.MessageBox.Show("T值不是合法的数字");
						return false;
					}
					t *= 0.001;
				}

				//D 截面腹板偏移
				if (listParameter.Count > 4)
				{
					if (!double.TryParse(listParameter[4], out d))
					{
						System.Windows.Forms.MessageBox.Show("D值不是合法的数字");
						return false;
					}
					d *= 0.001;
				}

				//F 截面翼板偏移
				if (listParameter.Count > 5)
				{
					if (!double.TryParse(listParameter[5], out f))
					{
						System.Windows.Forms.MessageBox.Show("F值不是合法的数字");
						return false;
					}
					f *= 0.001;
				}

				//U1 组合型钢腹板异侧外伸宽
				if (listParameter.Count > 6)
				{
					if (!double.TryParse(listParameter[6], out u1))
					{
						System.Windows.Forms.MessageBox.Show("U1值不是合法的数字");
						return false;
					}
					u1 *= 0.001;
				}

				//T1 组合型钢混凝土外伸宽
				if (listParameter.Count > 7)
				{
					if (!double.TryParse(listParameter[7], out t1))
					{
						System.Windows.Forms.MessageBox.Show("T1值不是合法的数字");
						return false;
					}
					t1 *= 0.001;
				}

				//D1 组合型钢混凝土微高差
				if (listParameter.Count > 8)
				{
					if (!double.TryParse(listParameter[8], out d1))
					{
						System.Windows.Forms.MessageBox.Show("D1值不是合法的数字");
						return false;
					}
					d1 *= 0.001;
				}

				//F1 组合型钢翼板异侧外伸宽
				if (listParameter.Count > 9)
				{
					if (!double.TryParse(listParameter[9], out f1))
					{
						System.Windows.Forms.MessageBox.Show("F1值不是合法的数字");
						return false;
					}
					f1 *= 0.001;
				}
			}
			#endregion



			#region 条件限制
			// Column and beam rules differ in their special cases: only columns have a _RECT
			// branch, and for most other types columns accept an H down to just below zero while
			// beams need H of at least 0.001.
			if (m_bIsColumn)//柱-注释对应Revit_Lib Default学习版.rvt本地文档内容
			{
				if (eType == ESectionType._RECT)
				{
					if (b < -0.000001 || b > 10000)
					{
						System.Windows.Forms.MessageBox.Show("B无效");
						return false;
					}
					if (h < -0.000001 || h > 10000)
					{
						System.Windows.Forms.MessageBox.Show("H无效");
						return false;
					}
				}
				else if (eType == ESectionType._PIPE_CONCRETE)
				{
					if (b < -0.000001 || b > 10000)
					{
						System.Windows.Forms.MessageBox.Show("B无效");
						return false;
					}
					if (h < -0.000001 || h > 10000 || h > 15)
					{
						System.Windows.Forms.MessageBox.Show("H无效");
						return false;
					}
					if (b < 0 || h < 0)
					{
						System.Windows.Forms.MessageBox.Show("钢管柱B>0,H>0");
						return false;
					}
					// For this type H must not exceed half of B, allowing 0.001 of slack: B = 0.4
					// allows H up to 0.201.
					if (0.5 * b < h - 0.001)
					{
						System.Windows.Forms.MessageBox.Show("钢管柱0.5*B>H");
						return false;
					}
				}
				else if (eType == ESectionType._CIRQUE)
				{
					if (b < -0.000001 || b > 10000)
					{
						System.Windows.Forms.MessageBox.Show("B无效");
						return false;
					}
					if (h < -0.000001 || h > 10000 || h > 15)
					{
						System.Windows.Forms.MessageBox.Show("H无效");
						return false;
					}
					if (b < 0 || h < 0)
					{
						System.Windows.Forms.MessageBox.Show("钢管柱B>0,H>0");
						return false;
					}
					if (b < h - 0.001)
					{
						System.Windows.Forms.MessageBox.Show("钢管柱B>H");
						return false;
					}
				}
				else
				{
					if (b < -0.000001 || b > 10000)
					{
						System.Windows.Forms.MessageBox.Show("B无效");
						return false;
					}

					// Circles skip the H check entirely, and polygons check their side count
					// against 0.9 to 40.1, which allows whole counts from 1 to 40 before the later
					// minimum of 5 applies.
					if (eType != ESectionType._CIRCLE)
					{
						if (eType == ESectionType._POLYGON)
						{
							if (h < 0.9 || h > 40.1)
							{
								System.Windows.Forms.MessageBox.Show("H无效");
								return false;
							}
						}
						else
						{
							if (h < -0.000001 || h > 10000 || h > 15)
							{
								System.Windows.Forms.MessageBox.Show("H无效");
								return false;
							}
						}
					}

					if (eType == ESectionType._SHAPED_CONCRETE_CIRQUE)
					{
						if (t < 0 || f < 0)
						{
							System.Windows.Forms.MessageBox.Show("型钢混凝土钢管柱t>0,f>0");
							return false;
						}
						if (0.5 * t < f - 0.001)
						{
							System.Windows.Forms.MessageBox.Show("型钢混凝土钢管柱0.5*t>f");
							return false;
						}
					}
				}
			}
			else//梁-注释对应Revit_Lib Default学习版.rvt本地文档内容
			{
				if (eType == ESectionType._PIPE_CONCRETE)
				{
					if (b < -0.000001 || b > 10000)
					{
						System.Windows.Forms.MessageBox.Show("B无效");
						return false;
					}
					if (h < -0.000001 || h > 10000 || h > 15)
					{
						System.Windows.Forms.MessageBox.Show("H无效");
						return false;
					}
					if (b < 0 || h < 0)
					{
						System.Windows.Forms.MessageBox.Show("钢管梁B>0,H>0");
						return false;
					}
					if (0.5 * b < h - 0.001)
					{
						System.Windows.Forms.MessageBox.Show("钢管梁0.5*B>H");
						return false;
					}
				}
				else if (eType == ESectionType._CIRQUE)
				{
					if (b < -0.000001 || b > 10000)
					{
						System.Windows.Forms.MessageBox.Show("B无效");
						return false;
					}
					if (h < -0.000001 || h > 10000 || h > 15)
					{
						System.Windows.Forms.MessageBox.Show("H无效");
						return false;
					}
					if (b < 0 || h < 0)
					{
						System.Windows.Forms.MessageBox.Show("钢管梁B>0,H>0");
						return false;
					}
					if (b < h - 0.001)
					{
						System.Windows.Forms.MessageBox.Show("钢管梁B>H");
						return false;
					}
				}
				else
				{
					if (b < -0.000001 || b > 10000)
					{
						System.Windows.Forms.MessageBox.Show("B无效");
						return false;
					}

					if (eType != ESectionType._CIRCLE)
					{
						if (eType == ESectionType._POLYGON)
						{
							if (h < 0.9 || h > 40.1)
							{
								System.Windows.Forms.MessageBox.Show("H无效");
								return false;
							}
						}
						else
						{
							if (h < .001 || h > 10000 || h > 15)
							{
								System.Windows.Forms.MessageBox.Show("H无效");
								return false;
							}
						}
					}

					if (eType == ESectionType._SHAPED_CONCRETE_CIRQUE)
					{
						if (t < 0 || f < 0)
						{
							System.Windows.Forms.MessageBox.Show("型钢混凝土钢管梁t>0,f>0");
							return false;
						}
						if (0.5 * t < f - 0.001)
						{
							System.Windows.Forms.MessageBox.Show("型钢混凝土钢管梁0.5*t>f");
							return false;
						}
					}
				}
			}



			// From here on the checks are shared by columns and beams and run in sequence, so one
			// section type may be subject to several of the blocks below.
			if (eType == ESectionType._I || eType == ESectionType._TRANSMUTABLE_TROUGH || eType == ESectionType._CROSS || eType == ESectionType._CASED|| eType == ESectionType._TRANSMUTABLE_DOUBLE_TROUGH
				|| eType == ESectionType._PLUSCROSS || eType == ESectionType._SHAPED_CONCRETE_I || eType == ESectionType._SHAPED_CONCRETE_CASED || eType == ESectionType._SHAPED_CONCRETE_PLUSCROSS
			)
			{
				if (t < 0.001)
				{
					System.Windows.Forms.MessageBox.Show("T>0");
					return false;
				}
			}
			if (eType == ESectionType._CROSS)
			{
				if (u < 0)
				{
					System.Windows.Forms.MessageBox.Show("U>=0");
					return false;
				}
			}
			if (eType == ESectionType._I || eType == ESectionType._CASED || eType == ESectionType._SHAPED_CONCRETE_I || eType == ESectionType._SHAPED_CONCRETE_CASED || eType == ESectionType._SHAPED_CONCRETE_PLUSCROSS)//gs_80906
			{
				if (u < 0.001)
				{
					System.Windows.Forms.MessageBox.Show("U>0");
					return false;
				}
			}
			if (eType == ESectionType._I || eType == ESectionType._CROSS || eType == ESectionType._CASED || eType == ESectionType._SHAPED_CONCRETE_I || eType == ESectionType._SHAPED_CONCRETE_CASED || eType == ESectionType._SHAPED_CONCRETE_PLUSCROSS)
			{
				if (d < 0.001)
				{
					System.Windows.Forms.MessageBox.Show("D>0");
					return false;
				}
			}


			if (eType == ESectionType._I || eType == ESectionType._TRANSMUTABLE_TROUGH || eType == ESectionType._CROSS || eType == ESectionType._CASED || eType == ESectionType._SHAPED_CONCRETE_I || eType == ESectionType._SHAPED_CONCRETE_CASED || eType == ESectionType._SHAPED_CONCRETE_PLUSCROSS)//gs_80906
			{
				if (f < 0.001)
				{
					System.Windows.Forms.MessageBox.Show("F>0");
					return false;
				}
			}
			if (eType == ESectionType._TRANSMUTABLE_DOUBLE_TROUGH)
			{
				if (f < 0)
				{
					System.Windows.Forms.MessageBox.Show("F>=0");
					return false;
				}
			}


			if (eType == ESectionType._I || eType == ESectionType._TRANSMUTABLE_TROUGH)
			{
				// The 0.001 margin turns a plain inequality into a strict one: with F = 10 and T =
				// 12 in the grid (0.01 and 0.012 after scaling), H must be at least 0.023, i.e.
				// 23.
				if (h < f + t + 0.001)//gs_120403
				{
					System.Windows.Forms.MessageBox.Show("H>F+T");
					return false;
				}
			}
			if (eType == ESectionType._I)
			{
				if (u < b + 0.001)
				{
					System.Windows.Forms.MessageBox.Show("U>B");
					return false;
				}
				if (d < b + 0.001)
				{
					System.Windows.Forms.MessageBox.Show("D>B");
					return false;
				}
			}
			// Together with the 0.9 to 40.1 range above this limits polygons to 5 to 40 sides.
			if (eType == ESectionType._POLYGON)
			{
				if (n < 5)
				{
					System.Windows.Forms.MessageBox.Show("H>=5");
					return false;
				}
			}

			// For the trough types U and D may be negative but must differ from zero by at least
			// 0.001.
			if (eType == ESectionType._TRANSMUTABLE_TROUGH || eType == ESectionType._TRANSMUTABLE_DOUBLE_TROUGH)
			{
				if (Math.Abs(d) < 0.001)
				{
					System.Windows.Forms.MessageBox.Show("D!=0");
					return false;
				}
				if (Math.Abs(u) < 0.001)
				{
					System.Windows.Forms.MessageBox.Show("U!=0");
					return false;
				}
			}
			if (eType == ESectionType._TRANSMUTABLE_TROUGH)
			{
				if (Math.Abs(u) > 15)
				{
					System.Windows.Forms.MessageBox.Show("U无效");
					return false;
				}
				if (Math.Abs(d) > 15)
				{
					System.Windows.Forms.MessageBox.Show("D无效");
					return false;
				}
			}
			if (eType == ESectionType._CROSS)
			{
				if (Math.Abs(f) < 0.001)
				{
					System.Windows.Forms.MessageBox.Show("F!=0");
					return false;
				}
				if (h < u + t + 0.001)
				{
					System.Windows.Forms.MessageBox.Show("H>U+T");
					return false;
				}
				if (d + b + f > 15)
				{
					System.Windows.Forms.MessageBox.Show("(D+B+F)过大");
					return false;
				}
			}
			if (eType == ESectionType._CASED)
			{
				if (h < d + u + 0.001)
				{
					System.Windows.Forms.MessageBox.Show("H>D+U");
					return false;
				}
				if (b < t + f + 0.001)
				{
					System.Windows.Forms.MessageBox.Show("B>T+F");
					return false;
				}
			}
			if (eType == ESectionType._CIRQUE || eType == ESectionType._PIPE_CONCRETE)
			{
				if (b < h + 0.001)
				{
					System.Windows.Forms.MessageBox.Show("B>H");
					return false;
				}
			}
			if (eType == ESectionType._TRANSMUTABLE_DOUBLE_TROUGH)
			{
				if (h < t + t + 0.001)
				{
					System.Windows.Forms.MessageBox.Show("H>2*T");
					return false;
				}

				// D and U enter through their absolute values, so the width limit holds whether
				// the offsets point left or right.
				if (Math.Abs(d + d) + b + b + f > 15)
				{
					System.Windows.Forms.MessageBox.Show("(|2*D|+2*B+F)过大");
					return false;
				}
				if (Math.Abs(u + u) + b + b + f > 15)
				{
					System.Windows.Forms.MessageBox.Show("(|2*U|+2*B+F)过大");
					return false;
				}
				// A negative product means one of the two offsets is negative and the other
				// positive; a zero product cannot reach this check, because both offsets were
				// already required to be non-zero.
				if (u * d < 0)
				{
					System.Windows.Forms.MessageBox.Show("U和D必须同号");
					return false;
				}
			}
			if (eType == ESectionType._PLUSCROSS)
			{
				if (h < f)
				{
					System.Windows.Forms.MessageBox.Show("H>F");
					return false;
				}

				if (f < b + 0.001)//20120303,T0302
				{
					System.Windows.Forms.MessageBox.Show("F>B");
					return false;
				}

				// Three parts stacked in H must fit: F plus two flange thicknesses, with the usual
				// 0.001 margin.
				if (Math.Abs(h) < f + 2 * t + 0.001)
				{
					System.Windows.Forms.MessageBox.Show("H>2T+F");
					return false;
				}
			}
			if (eType == ESectionType._TRANSMUTABLE_TRAPEZIA)//Gs_080219
			{
				if (b + Math.Abs(t) + Math.Abs(f) > 15)
				{
					System.Windows.Forms.MessageBox.Show("B+|T|+|F|过大");
					return false;
				}
			}
			if (eType == ESectionType._SHAPED_CONCRETE_I)//gs_80903
			{
				if (b < d)
				{
					System.Windows.Forms.MessageBox.Show("B>D");
					return false;
				}

				if (h < t)
				{
					System.Windows.Forms.MessageBox.Show("H>T");
					return false;
				}

				// T must exceed twice F, e.g. F = 0.1 requires T of at least 0.201.
				if (t < 2 * f + 0.001)
				{
					System.Windows.Forms.MessageBox.Show("T>2F");
					return false;
				}

				if (d < u + 0.001)//20120202
				{
					System.Windows.Forms.MessageBox.Show("D>U");
					return false;
				}
			}
			if (eType == ESectionType._SHAPED_CONCRETE_CASED)//gs_80903
			{
				if (b < u)
				{
					System.Windows.Forms.MessageBox.Show("B>U");
					return false;
				}

				if (h < t)
				{
					System.Windows.Forms.MessageBox.Show("H>T");
					return false;
				}
				if (t < 2 * d + 0.001)
				{
					System.Windows.Forms.MessageBox.Show("T>2D");
					return false;
				}
				if (u < 2 * f + 0.001)
				{
					System.Windows.Forms.MessageBox.Show("U>2F");
					return false;
				}
			}
			if (eType == ESectionType._SHAPED_CONCRETE_PLUSCROSS)//gs_80903
			{
				// The four extra dimensions of this composite type must each be at least 0.001
				// before the relations between them are checked.
				if (u1 < 0.001)//20120925，非要大于0
				{
					System.Windows.Forms.MessageBox.Show("U1>0");
					return false;
				}
				if (t1 < 0.001)
				{
					System.Windows.Forms.MessageBox.Show("T1>0");
					return false;
				}
				if (d1 < 0.001)//20120202
				{
					System.Windows.Forms.MessageBox.Show("D1>0");
					return false;
				}
				if (f1 < 0.001)
				{
					System.Windows.Forms.MessageBox.Show("F1>0");
					return false;
				}


				if (b < d)
				{
					System.Windows.Forms.MessageBox.Show("B>D");
					return false;
				}
				if (h < u)
				{
					System.Windows.Forms.MessageBox.Show("H>U");
					return false;
				}


				//Gs_80218
				if (d < t1 * 2 + d1 + 0.001)//gs_120402
				{
					System.Windows.Forms.MessageBox.Show("D>2T1+D1");
					return false;
				}
				if (u < t * 2 + u1 + 0.001)//gs_120402
				{
					System.Windows.Forms.MessageBox.Show("D>2T+U1");
					return false;
				}
				if (f < d1 + 0.001)//gs_120402
				{
					System.Windows.Forms.MessageBox.Show("F>D1");
					return false;
				}
				if (f1 < u1 + 0.001)//gs_120402
				{
					System.Windows.Forms.MessageBox.Show("F1>U1");
					return false;
				}
			}




			if (eType == ESectionType._SHAPED_CONCRETE_CIRQUE)//gs_80903
			{
				if (b < t + 0.001)
				{
					System.Windows.Forms.MessageBox.Show("B>T");
					return false;
				}
			}
			#endregion

			// Reached only when every check that applies to the type has passed.
			return true;
		}
		#endregion


		#region 参数与族类型是否相同
		private bool ParameterIsEqualFamilySymbol()
		{
			return true;
		}
		#endregion

		#region 保存数据到族符号
		/// <summary>
		/// Writes the dialog's values into the document. The section type is looked up from the
		/// selected family; for any type other than _SECTION the values are validated and the type
		/// name may be rebuilt. Then either the default family file is loaded and its first type
		/// renamed, or an existing, copied or newly created type receives the grid values. A false
		/// result leaves the dialog open.
		/// </summary>
		private bool SaveDataToFamilySymbol()
		{
			string sFamilyName = (string)cbxFamily.Items[cbxFamily.SelectedIndex];//族名称
			string sParameterName = tbxParameterName.Text;                        //参数名称

			// _SECTION marks a family with no default section type; such families skip validation
			// and renaming, and cannot be loaded from a default file.
			ESectionType eType = TGsGlobal.Application.DefaultSectionFamilyDataMangager.GetSectionType(m_bIsColumn, sFamilyName);//截面类型
			if (eType != ESectionType._SECTION)
			{
				if (!CheckData(eType))
				{
					return false;
				}

				string sPrefix, sPostfix, sParameterString;
				GetParameterStringAndAffixFromFamilySymbolName(sParameterName, out sPrefix, out sPostfix, out sParameterString);


				// When the numbers in the typed name no longer match the grid, a name is built
				// from the grid and also written to the text box, which btnOk_Click reads
				// afterwards. For example HW300x200 with grid values 300 and 250 becomes
				// HW300x250.
				if (!CheckDataIsEqualName(sParameterString))
				{
					sParameterName = CreateFamilySymbolNameByParameter(sPrefix, sPostfix);
				}
			}
	
			// A family not yet in the document can only come from the default file for its section
			// type; for _SECTION there is no such file, so saving fails.
			Family family = TGsGlobal.FindCurDocFamily(m_category, sFamilyName);
			if (family == null)//新族
			{
				if (eType == ESectionType._SECTION)
				{
					return false;
				}

				string filePath = TGsGlobal.Application.DefaultSectionFamilyDataMangager.GetDefaultFamilyFilePath(eType, m_bIsColumn);
				if (filePath == null)
				{
					return false;
				}
				TGsGlobal.GetDocument().LoadFamily(filePath, out family);//载入族
				if (family == null)
				{
					return false;
				}
				List<Autodesk.Revit.DB.FamilySymbol> curFamilySymbols = TGsGlobal.GetCurDocFamilySymbols(m_category, sFamilyName);
				if (curFamilySymbols.Count == 0)
				{
					return false;
				}
				// Loading puts the family's types in the document, and the first one is renamed to
				// the requested name instead of a new type being created.
				curFamilySymbols[0].Name = sParameterName;//创建族符号

				SaveDefaultSectionParameter(eType, curFamilySymbols[0]);//编辑族符号
			}
			else//旧族
			{
				#region 符号参数
				// An existing type with the requested name is overwritten in place; otherwise the
				// first type of the family is copied under the new name, or a default type is
				// created when the family has none.
				FamilySymbol fs = TGsGlobal.FindCurDocFamilySymbol(m_category, sFamilyName, sParameterName);
				if (fs == null)//新型号，以复制的方式创建族符号
				{
					List<FamilySymbol> curFamilySymbols = TGsGlobal.GetCurDocFamilySymbols(m_category, sFamilyName);
					if (curFamilySymbols.Count > 0)
					{
						fs = TGsGlobal.CopyAFamilySymbol(curFamilySymbols[0], sParameterName);
					}
					else
					{
						fs = TGsGlobal.CreateDefaultFamilySymbol(m_category, sFamilyName, sParameterName);
					}
				}
				#endregion

				#region 修改符号参数值
				if (fs == null)
				{
					return false;
				}
				if (eType == ESectionType._SECTION)
				{
					SaveParameter(fs);
				}
				else
				{
					SaveDefaultSectionParameter(eType, fs);
				}
				#endregion
			}
			return true;
		}
		#endregion


		#region 保存默认界面参数数值
		/// <summary>
		/// Writes each grid row to the parameter of the same name and skips rows with no matching
		/// parameter. Lengths go through MMToM_d and then MToFt_d, and text that does not parse is
		/// written as 0. It then sets the type's material parameter, when there is one, to a
		/// material looked up by name.
		/// </summary>
		private void SaveDefaultSectionParameter( ESectionType sectType, FamilySymbol familySymbol)
		{
			for (int i = 0; i < dgViewSectParameter.Rows.Count; i++)
			{
				string sParamName  = dgViewSectParameter.Rows[i].Cells[0].Value.ToString();
				string sParamValue = dgViewSectParameter.Rows[i].Cells[1].Value.ToString();

				// For polygons the row named h holds the side count, matching the integer parsing
				// in CheckData, so it is written as an integer without unit conversion.
				if (sectType == ESectionType._POLYGON)
				{
					if (sParamName == "h")
					{
						int v = 0;
						if (!Int32.TryParse(sParamValue, out v))
						{
							v = 0;
						}
						Autodesk.Revit.DB.Parameter param = TGsGlobal.FindParameter(familySymbol, sParamName);

						if (param != null)
						{
							param.Set(v);
						}
					}
					else
					{
						double v = 0;
						if (!double.TryParse(sParamValue, out v))
						{
							v = 0;
						}
						v = CyriLin.MToFt_d(CyriLin.MMToM_d(v));
						Autodesk.Revit.DB.Parameter param = TGsGlobal.FindParameter(familySymbol, sParamName);
						if (param != null)
						{
							param.Set(v);
						}
					}
				}
				else
				{
					double v = 0;
					if (!double.TryParse(sParamValue, out v))
					{
						v = 0;
					}
					v = CyriLin.MToFt_d(CyriLin.MMToM_d(v));
					Autodesk.Revit.DB.Parameter param = TGsGlobal.FindParameter(familySymbol, sParamName);

					if (param != null)
					{
						param.Set(v);
					}
				}
			}


			//设置钢材料
			IList<Parameter> parameters = familySymbol.GetParameters("材质");
			// Only the first parameter found under that name is set, and only when the named
			// material exists in the document.
			if (parameters.Count > 0 && parameters != null && parameters.Count > 0)
			{
				Material material = null;
				material = TGraphGroup.GetMaterial(TGsGlobal.GetDocument(), "混凝土，现场浇注灰色");
				if (material != null)
				{
					parameters[0].Set(material.Id);
				}
			}
		}
		#endregion

		#region 保存界面参数数值
		/// <summary>
		/// Used for _SECTION families: each row is written to the same-named parameter with its
		/// stored type deciding the conversion, and rows with no matching parameter are skipped.
		/// </summary>
		private void SaveParameter(FamilySymbol familySymbol)
		{
			for (int i = 0; i < dgViewSectParameter.Rows.Count; i++)
			{
				string sParamName  = dgViewSectParameter.Rows[i].Cells[0].Value.ToString();
				object sParamValue = dgViewSectParameter.Rows[i].Cells[1].Value;

				Autodesk.Revit.DB.Parameter parameter = TGsGlobal.FindParameter(familySymbol, sParamName);//匹配参数
				if (parameter != null)
				{ 
					SetFamilyParamValue(parameter, sParamValue);
				}
			}
		}
		#endregion

		#region 设置族参数值
		/// <summary>
		/// Inverse of GetFamilyParamValue: text is parsed according to the parameter's storage
		/// type, doubles are converted from the display unit into internal units, and unparseable
		/// numbers become 0.
		/// </summary>
		private void SetFamilyParamValue(Autodesk.Revit.DB.Parameter parameter, object value)
		{
			switch (parameter.StorageType)
			{
				case StorageType.Integer:
					Int32 data1 = 0;
					// The value is cast to string, so the cell is expected to hold text, which is
					// what the grid's text box cells hold after editing or after CreateAParamRow.
					if (!Int32.TryParse((string)value, out data1))
					{
						data1 = 0;
					}
					parameter.Set(data1);
					break;
				case StorageType.Double:
					Double data2 = 0;
					if (!Double.TryParse((string)value, out data2))
					{
						data2 = 0;
					}

					// Every unit case, including default, makes the same CovertToAPI call; the
					// separate cases only mirror the formatting table in GetFamilyParamValue.
					DisplayUnitType eType = parameter.DisplayUnitType;
					switch (eType)
					{
						case Autodesk.Revit.DB.DisplayUnitType.DUT_METERS:							//米
							data2 = RevitUnitConvert.CovertToAPI( data2, eType);
							break;
						case Autodesk.Revit.DB.DisplayUnitType.DUT_SQUARE_METERS:					//平方米
							data2 = RevitUnitConvert.CovertToAPI( data2, eType);
							break;
						case Autodesk.Revit.DB.DisplayUnitType.DUT_CUBIC_METERS:					//立方米
							data2 = RevitUnitConvert.CovertToAPI( data2, eType);
							break;
						case Autodesk.Revit.DB.DisplayUnitType.DUT_MILLIMETERS:						//毫米
							data2 = RevitUnitConvert.CovertToAPI(data2, eType);
							break;
						case Autodesk.Revit.DB.DisplayUnitType.DUT_SQUARE_MILLIMETERS:				//平方毫米
							data2 = RevitUnitConvert.CovertToAPI(data2, eType);
							break;
						case Autodesk.Revit.DB.DisplayUnitType.DUT_CUBIC_MILLIMETERS:				//立方毫米
							data2 = RevitUnitConvert.CovertToAPI(data2, eType);
							break;
						case Autodesk.Revit.DB.DisplayUnitType.DUT_CENTIMETERS:						//厘米
							data2 = RevitUnitConvert.CovertToAPI(data2, eType);
							break;
						case Autodesk.Revit.DB.DisplayUnitType.DUT_SQUARE_CENTIMETERS:				//平方厘米
							 data2 = RevitUnitConvert.CovertToAPI(data2, eType);
							break;
						case Autodesk.Revit.DB.DisplayUnitType.DUT_CUBIC_CENTIMETERS:				//立方厘米
							 data2 = RevitUnitConvert.CovertToAPI(data2, eType);
							break;
						case Autodesk.Revit.DB.DisplayUnitType.DUT_DECIMETERS:						//分米
							data2 = RevitUnitConvert.CovertToAPI(data2, eType);
							break;
						case Autodesk.Revit.DB.DisplayUnitType.DUT_NEWTONS:
							data2 = RevitUnitConvert.CovertToAPI(data2, eType);
							break;
						case Autodesk.Revit.DB.DisplayUnitType.DUT_KILONEWTONS:
							data2 = RevitUnitConvert.CovertToAPI(data2, eType);
							break;
						case Autodesk.Revit.DB.DisplayUnitType.DUT_DECIMAL_DEGREES:					//十进制度
							data2 = RevitUnitConvert.CovertToAPI(data2, eType);
							break;
						default:
							data2 = RevitUnitConvert.CovertToAPI(data2, eType);
							break;
					}

					parameter.Set(data2);
					break;
				case StorageType.String:
					parameter.Set((string)value);
					break;
				case StorageType.ElementId:
					parameter.Set((ElementId)value);
					break;
				case StorageType.None:
					parameter.Set((string)value);
					break;
			}
		}
		#endregion	




		#region 从截面族符号中，获得参数数值，生成族符号名称
		/// <summary>
		/// Splits a type name into a non-digit prefix, the span from the first digit to the last
		/// digit, and the remaining suffix. HW300x200x8x12 gives HW, 300x200x8x12 and an empty
		/// suffix; I300x150-A gives I, 300x150 and -A; a name without digits becomes the whole
		/// prefix with an empty middle and suffix.
		/// </summary>
		private void GetParameterStringAndAffixFromFamilySymbolName( string familySymbolName, 
																						out string sPrefix,		//前缀（不含数字）
																						out string sPostfix,		//后缀（不含数字）
																						out string sParameterString //参数，数字
																				)
		{
			sPrefix = sPostfix = "";	//前后缀
			sParameterString = familySymbolName;

			#region 数字参数
			int n = sParameterString.Length;
			for (int i = 0; i < sParameterString.Length; i++)//前缀
			{
				if (sParameterString[i] >= '0' && sParameterString[i] <= '9')
				{
					n = i;
					break;
				}
			}
			sPrefix = sParameterString.Substring(0, n);
			sParameterString = sParameterString.Substring(n);

			int n1 = 0;

			// Scans backwards within the part after the prefix, so digits inside the suffix would
			// be kept in the middle part rather than in the suffix.
			for (int i = sParameterString.Length - 1; i >= 0; i--)//后缀
			{
				if (sParameterString[i] >= '0' && sParameterString[i] <= '9')
				{
					n1 = i + 1;
					break;
				}
			}

			sPostfix = sParameterString.Substring(n1);

			sParameterString = sParameterString.Substring(0, n1);
			#endregion
		}
		#endregion




		#region 检查是否与界面数值相同
		/// <summary>
		/// Checks whether the x-separated numbers from a type name match the grid values row by
		/// row. Extra pieces beyond the row count are ignored, and too few pieces fail at once.
		/// </summary>
		private bool CheckDataIsEqualName(string sParameter)
		{
			string[] sParam = sParameter.Split(new char[] { 'x' });
			if (sParam.Length < dgViewSectParameter.Rows.Count)
			{
				return false;
			}

			for (int i = 0; i < dgViewSectParameter.Rows.Count; i++)
			{
				string sValue = dgViewSectParameter.Rows[i].Cells[1].Value.ToString();

				// Text that differs is compared numerically within 0.00001, so 200 and 200.0 count
				// as equal; text that does not parse counts as 0 on either side.
				if (sParam[i] != sValue)
				{
					double v1 = 0, v2 = 0;
					if (!double.TryParse(sParam[i], out v1))
					{
						v1 = 0;
					}
					if (!double.TryParse(sValue, out v2))
					{
						v2 = 0;
					}
					if (Math.Abs(v1 - v2) >= 0.00001)
					{
						return false;
					}
				}
			}
			return true;
		}
		#endregion

		#region 根据界面数值 编辑族符号
		/// <summary>
		/// Builds a type name as prefix + grid values joined by x + suffix, each value trimmed and
		/// passed through TrimEndDecimal0, and writes it to the text box as well. An empty grid
		/// gives an empty name, and the text box is cleared.
		/// </summary>
		private string CreateFamilySymbolNameByParameter(string sPrefix, string sPostfix)
		{
			string sFamilySymbolName = "";

			if (dgViewSectParameter.Rows.Count > 0)
			{ 
				sFamilySymbolName = sPrefix;

				// All rows but the last are followed by an x, and the last is appended separately
				// so the name does not end in a separator.
				for (int i = 0; i < dgViewSectParameter.Rows.Count - 1; i++)
				{
					sFamilySymbolName += CyriLin.String.TrimEndDecimal0( dgViewSectParameter.Rows[i].Cells[1].Value.ToString().Trim() );
					sFamilySymbolName += 'x';
				}
				sFamilySymbolName += CyriLin.String.TrimEndDecimal0( dgViewSectParameter.Rows[dgViewSectParameter.Rows.Count - 1].Cells[1].Value.ToString().Trim() );
				sFamilySymbolName += sPostfix;
			}

			tbxParameterName.Text = sFamilySymbolName;
			return sFamilySymbolName;
		}
		#endregion


		#region 截面族 框架梁 边框架梁 楔形变截面 80506
		/// <summary>
		/// Returns the family loaded from this path if the document already has it; otherwise loads
		/// the file and returns null when loading fails.
		/// </summary>
		private Family LoadDefaultBjmHSection(string filePath, BuiltInCategory builtInCategory)
		{
			Document document = TGsGlobal.GetDocument();
			Family family = RevitCommon.FindFamily(document, builtInCategory, filePath);
			if (family == null)
			{
				if (!document.LoadFamily(filePath, out family))
				{
					return null;
				}
			}
			return family;
		}
		#endregion



		private void FormSectionInput2_Load(object sender, EventArgs e)//参数初始值
		{
			FullFillFamilyAndSymbolComboBox();
		}

		/// <summary>
		/// Saves first, then checks the table for a record with the same family and type. Adding a
		/// duplicate is refused; editing to a different existing section asks for confirmation;
		/// keeping the original names passes silently. The document changes made by the save are
		/// already in place when the duplicate check or prompt runs.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e)
		{
			if (!SaveDataToFamilySymbol())
			{
				return;
			}

			string familyName = (string)cbxFamily.Items[cbxFamily.SelectedIndex];
			string familySymbolName = tbxParameterName.Text;
			// The table is keyed by its own parameter name, derived from the family name, rather
			// than by the family name itself.
			string tableParameterName = m_paramTable.GetParameterNameFromFamilyName(familyName);
			int index = this.m_paramTable.Find(tableParameterName, familySymbolName);
			if (index >= 0 && index < this.m_paramTable.GetRecordCount())
			{
				// When editing, only a change of family or type triggers the replace prompt;
				// saving the same names that the dialog opened with is accepted without one.
				if (m_bModified)
				{
					if (familyName != this.m_lastFamilyName || familySymbolName != this.m_lastFamilySymbolName)
					{
						string sInfo = "梁";
						if (m_bIsColumn)
						{
							sInfo = "柱";
						}
						if (
							MessageBox.Show("当前参数表中已存在这个截面，需要将参数表中当前选中行对应的" + sInfo + "实例截面全部替换为这个截面吗？\n如您选择[确定]，则除替换截面外，当前选中行将被删除。",
								"提示", MessageBoxButtons.OKCancel) != DialogResult.OK
						)
						{
							return;
						}
					}
				}
				else
				{
					MessageBox.Show("当前参数表中已存在这个截面，请修改!");
					return;
				}
			}
			// The return fields are set only on this path, so a caller sees non-null names only
			// after a successful OK.
			m_retFamilyName = familyName;
			m_retFamilySymbolName = familySymbolName;
			DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Leaves m_retFamilyName and m_retFamilySymbolName at null.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Refills the type list for the new family. When that family is the one the dialog opened
		/// with, the original type is preselected, otherwise the first. The assignment raises the
		/// type handler when the index changes, which refreshes the grid.
		/// </summary>
		private void cbxFamily_SelectedIndexChanged(object sender, EventArgs e)//截族名称框
		{
			string sFamilyName = (string)cbxFamily.Items[cbxFamily.SelectedIndex];

			GetFamilySymbolNames(sFamilyName);

			int curFamilySymbolIndex;
			// This compares with the stored name as given, without mapping it through
			// GetFamilyNameFromParameterName.
			if ( m_lastFamilyName != null	//属于不同类型
					&& sFamilyName == m_lastFamilyName
			)
			{ 
				curFamilySymbolIndex = FindFamilySymbolInComboBox( m_lastFamilySymbolName );
			}
			else
			{
				curFamilySymbolIndex = 0;
			}
			cbxFamilySymbol.SelectedIndex = curFamilySymbolIndex; //type_changed
		}

		/// <summary>
		/// Refreshes the grid, thumbnail and rename box for the current selection. _SECTION
		/// families and shaped-steel library families read their values from the family type.
		/// Default section types read them from the existing type, or from the default list when no
		/// type of that name exists yet, and show the composed section thumbnail.
		/// </summary>
		private void cbxFamilySymbol_SelectedIndexChanged(object sender, EventArgs e)//族类型名称框
		{
			string sFamilyName = (string)cbxFamily.Items[cbxFamily.SelectedIndex];			//族名称
			string sFamilySymbolName = (string)cbxFamilySymbol.Items[cbxFamilySymbol.SelectedIndex];//族符号名称

			// Both lists must have a selection when this runs, because the selected items are read
			// without an index check; btnSection_Click also calls it directly.
			ESectionType sectType = TGsGlobal.Application.DefaultSectionFamilyDataMangager.GetSectionType(m_bIsColumn, sFamilyName);


			if (sectType == ESectionType._SECTION)//从Revit库中获取参数数值
			{
				GetParameterFromFamilySymbol( sFamilyName, sFamilySymbolName );
				SetThumbnailByFamily( sFamilyName, sFamilySymbolName);
			}
			else if ( 
						(m_bIsColumn && TGsGlobal.States.GraphGroup.IsSteelShapedColLibFamily(sFamilyName)) ||							//是否钢柱型钢组合族
						(!m_bIsColumn && TGsGlobal.States.GraphGroup.IsSteelShapedBeamLibFamily(sFamilyName))			//是否钢梁型钢组合族
					)
			{
				GetParameterFromFamilySymbol(sFamilyName, sFamilySymbolName);
				SetThumbnailByShapedLib(sFamilyName);
			}
			else
			{
				if (TGsGlobal.FindCurDocFamilySymbol(m_category, sFamilyName, sFamilySymbolName) != null)					//当前界面族符号
				{
					GetParameterFromGsInnerFamilySymbol(sectType, sFamilyName, sFamilySymbolName);	//从族符号中获得参数数值(特例)
				}
				else
				{
					GetDefaultSectionParameter(sectType);													//获得默认族类型参数数值(新建)
				}
				SetThumbnail(sectType);																//截面类型缩略图
			}


			// The rename box is reset to the selected name, so any earlier edit of it is lost when
			// the selection changes.
			tbxParameterName.Text = sFamilySymbolName;
		}

		/// <summary>
		/// Lets the user pick a family file, validates it with FamilyFileIsValid, loads it into the
		/// document, adds its name to the list and selects it. The selection runs the normal family
		/// handler chain.
		/// </summary>
		private void btnBrowse_Click(object sender, EventArgs e)				//载入按钮
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.InitialDirectory = m_paramTable.DefaultfamilyDirectory;
			openFileDialog.Multiselect = false;
			openFileDialog.DefaultExt = "rfa";
			if (openFileDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			if( !FamilyFileIsValid(openFileDialog.FileName))							//加载族文件
			{
				return;
			}

			Family family = null;
			if ( !TGsGlobal.GetDocument().LoadFamily(openFileDialog.FileName, out family))
			{
				return;
			}

			// The added entry is the loaded family's Name, which may differ from the file title
			// used in the duplicate check.
			cbxFamily.Items.Add(family.Name);
			cbxFamily.SelectedIndex = cbxFamily.Items.Count - 1;
		}

		/// <summary>
		/// Opens the shaped-steel library below the button and, when a size is chosen, makes the
		/// matching family and type current. The handlers are detached while the lists are changed,
		/// and the grid is refreshed once by a direct call at the end. They are reattached after
		/// the try block, so they are restored even when an exception is caught.
		/// </summary>
		private void btnSection_Click(object sender, EventArgs e)				//型钢库按钮
		{
			//位置
			System.Drawing.Point p = btnSection.Location;
			// Places the library window just below the button, in the form's client coordinates.
			p.Y += btnSection.Height;

			//载入族符号或文件并添加到族符号中
			FormShapedLib formShapedLib = null;
			try
			{
                formShapedLib = new FormShapedLib(m_bIsColumn, this, true, p.X, p.Y);
			}
			catch (System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message + ex.StackTrace.ToString());
				return;
			}

			if (formShapedLib.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			string curLibName = formShapedLib.CurLibName;
			string curSizeName = formShapedLib.CurSizeName;
			cbxFamily.SelectedIndexChanged -= new EventHandler(this.cbxFamily_SelectedIndexChanged);
			cbxFamilySymbol.SelectedIndexChanged -= new EventHandler(this.cbxFamilySymbol_SelectedIndexChanged);

			try
			{
				string familyName;
				if (m_bIsColumn)
				{
					// Resolves the family name and, through the second call, makes sure the chosen
					// size exists as a type in the document before the type list is read.
					familyName = TGsGlobal.States.GraphGroup.GetSteelColFamilyName(curLibName, curSizeName);
					TGsGlobal.States.GraphGroup.GetSteelColFamilySymbol(curLibName, curSizeName, false);									//载入型钢允许异同参数
				}
				else
				{
					familyName = TGsGlobal.States.GraphGroup.GetSteelBeamFamilyName(curLibName, curSizeName);
					TGsGlobal.States.GraphGroup.GetSteelBeamFamilySymbol(curLibName, curSizeName, false);								//载入型钢允许异同参数
				}

                // Square brackets in the size name are swapped for their full-width forms, so the
                // resulting name matches the type names in the list.
                string familySymbolName = curSizeName.Replace("[", "【").Replace("]", "】");
				// IndexOf <= 0 appends the suffix when the marker is absent and also when it
				// stands at the very start of the name.
				if (curLibName.IndexOf( "普通" ) >= 0 && familySymbolName.IndexOf( "普" )<=0)
				{
					familySymbolName += ",普";
				}
				else if (curLibName.IndexOf("轻型工") >= 0 || curLibName.IndexOf("轻型槽") >= 0)
				{
					if (familySymbolName.IndexOf("轻") <= 0)
					{
						familySymbolName += ",轻";
					}
				}

				//更新组件
				{ 
					int index = -1;

					// With the handlers detached, changing the family selection does not refill
					// the types, which is why the type list is rebuilt by hand right after.
					if (!cbxFamily.Items.Contains(familyName))										//添加族名称
					{
						cbxFamily.Items.Add(familyName);
						cbxFamily.SelectedIndex = cbxFamily.Items.Count - 1;
					}
					else
					{
						index = cbxFamily.Items.IndexOf(familyName);
						if (index >= 0 && index != cbxFamily.SelectedIndex)
						{
							cbxFamily.SelectedIndex = index;
						}
					}

					// Unlike GetFamilySymbolNames, this rebuild takes only the document's types
					// and never adds a default name or creates a type.
					cbxFamilySymbol.Items.Clear();
					List<Autodesk.Revit.DB.FamilySymbol> curFamilySymbols = TGsGlobal.GetCurDocFamilySymbols(m_category, familyName);
					foreach (FamilySymbol familySymbol in curFamilySymbols)
					{
						if ( !HasSameFamilySymbolName(familySymbol.Name)  )
						{
							cbxFamilySymbol.Items.Add(familySymbol.Name);
						}
					}

					index = cbxFamilySymbol.Items.IndexOf(familySymbolName);							//选中族符号
					if (index >= 0 && index != cbxFamilySymbol.SelectedIndex)
					{
						cbxFamilySymbol.SelectedIndex = index;  
					}
				}
				// The direct call is needed because the handler is detached; it also runs when no
				// index change happened above.
				cbxFamilySymbol_SelectedIndexChanged(this, null);									//更新参数数值
			}
			catch (System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message + ex.StackTrace.ToString());
			}
			// Reattached in reverse order of detaching, after the try/catch, so the dialog's
			// normal selection behaviour returns whatever the outcome.
			cbxFamilySymbol.SelectedIndexChanged += new EventHandler(this.cbxFamilySymbol_SelectedIndexChanged);
			cbxFamily.SelectedIndexChanged += new EventHandler(this.cbxFamily_SelectedIndexChanged);
		}










		#region 代码块
		/// <summary>
		/// Disposes the designer container when disposing explicitly, then lets the base form
		/// release the controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates and lays out the controls and wires their events. The two combo box handlers are
		/// attached here, which is why the bulk-fill code detaches them. The picture box is fixed
		/// at 200 by 260 with CenterImage, the size the thumbnail code draws for.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrivoNia.FormSectionInput2));
			this.dgViewSectParameter = new System.Windows.Forms.DataGridView();
			this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.pbxSection = new System.Windows.Forms.PictureBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.cbxFamilySymbol = new System.Windows.Forms.ComboBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.cbxFamily = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.tbxParameterName = new System.Windows.Forms.TextBox();
			this.btnSection = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dgViewSectParameter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbxSection)).BeginInit();
			this.SuspendLayout();
			// 
			// dgViewSectParameter
			// 
			this.dgViewSectParameter.AllowUserToAddRows = false;
			this.dgViewSectParameter.AllowUserToDeleteRows = false;
			this.dgViewSectParameter.AllowUserToResizeColumns = false;
			this.dgViewSectParameter.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgViewSectParameter.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dgViewSectParameter.ColumnHeadersHeight = 26;
			this.dgViewSectParameter.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.dgViewSectParameter.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnName,
            this.ColumnValue});
			this.dgViewSectParameter.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.dgViewSectParameter.Location = new System.Drawing.Point(12, 104);
			this.dgViewSectParameter.MultiSelect = false;
			this.dgViewSectParameter.Name = "dgViewSectParameter";
			this.dgViewSectParameter.RowHeadersVisible = false;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dgViewSectParameter.RowsDefaultCellStyle = dataGridViewCellStyle2;
			this.dgViewSectParameter.RowTemplate.Height = 23;
			this.dgViewSectParameter.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dgViewSectParameter.Size = new System.Drawing.Size(213, 259);
			this.dgViewSectParameter.TabIndex = 6;
			// 
			// ColumnName
			// 
			this.ColumnName.HeaderText = "尺寸名称";
			this.ColumnName.Name = "ColumnName";
			this.ColumnName.ReadOnly = true;
			this.ColumnName.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.ColumnName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.ColumnName.Width = 79;
			// 
			// ColumnValue
			// 
			this.ColumnValue.HeaderText = "尺寸值";
			this.ColumnValue.Name = "ColumnValue";
			this.ColumnValue.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.ColumnValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.ColumnValue.Width = 130;
			// 
			// pbxSection
			// 
			this.pbxSection.Image = ((System.Drawing.Image)(resources.GetObject("pbxSection.Image")));
			this.pbxSection.Location = new System.Drawing.Point(231, 104);
			this.pbxSection.Name = "pbxSection";
			this.pbxSection.Size = new System.Drawing.Size(200, 260);
			this.pbxSection.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pbxSection.TabIndex = 2;
			this.pbxSection.TabStop = false;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(112, 379);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 9;
			this.btnOk.Text = "确定";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(257, 379);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 10;
			this.btnCancel.Text = "取消";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// cbxFamilySymbol
			// 
			this.cbxFamilySymbol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxFamilySymbol.FormattingEnabled = true;
			this.cbxFamilySymbol.Location = new System.Drawing.Point(113, 43);
			this.cbxFamilySymbol.Name = "cbxFamilySymbol";
			this.cbxFamilySymbol.Size = new System.Drawing.Size(234, 20);
			this.cbxFamilySymbol.TabIndex = 3;
			this.cbxFamilySymbol.SelectedIndexChanged += new System.EventHandler(this.cbxFamilySymbol_SelectedIndexChanged);
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(353, 10);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(78, 23);
			this.btnBrowse.TabIndex = 7;
			this.btnBrowse.Text = "载入(&L)...";
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// cbxFamily
			// 
			this.cbxFamily.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxFamily.FormattingEnabled = true;
			this.cbxFamily.Location = new System.Drawing.Point(113, 12);
			this.cbxFamily.Name = "cbxFamily";
			this.cbxFamily.Size = new System.Drawing.Size(234, 20);
			this.cbxFamily.TabIndex = 1;
			this.cbxFamily.SelectedIndexChanged += new System.EventHandler(this.cbxFamily_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 46);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(95, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "截面名称(类型):";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(83, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "截面类型(族):";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(12, 77);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(65, 12);
			this.label3.TabIndex = 4;
			this.label3.Text = "重命名为：";
			// 
			// tbxParameterName
			// 
			this.tbxParameterName.Location = new System.Drawing.Point(113, 74);
			this.tbxParameterName.Name = "tbxParameterName";
			this.tbxParameterName.Size = new System.Drawing.Size(234, 21);
			this.tbxParameterName.TabIndex = 5;
			// 
			// btnSection
			// 
			this.btnSection.Location = new System.Drawing.Point(353, 41);
			this.btnSection.Name = "btnSection";
			this.btnSection.Size = new System.Drawing.Size(78, 23);
			this.btnSection.TabIndex = 8;
			this.btnSection.Text = "型钢库...";
			this.btnSection.UseVisualStyleBackColor = true;
			this.btnSection.Click += new System.EventHandler(this.btnSection_Click);
			// 
			// FormSectionInput2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(442, 418);
			this.Controls.Add(this.btnSection);
			this.Controls.Add(this.tbxParameterName);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.cbxFamilySymbol);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.cbxFamily);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.pbxSection);
			this.Controls.Add(this.dgViewSectParameter);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSectionInput2";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "截面输入";
			this.Load += new System.EventHandler(this.FormSectionInput2_Load);
			((System.ComponentModel.ISupportInitialize)(this.dgViewSectParameter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbxSection)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
