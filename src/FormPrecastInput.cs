/*
 * Dialog for picking a Generic Model family and type for one precast entry of a parameter table,
 * editing its size values, and writing them into the active Revit document. The constructor only
 * stores the table, the previous selection and the edit flag; the Load event fills the family list
 * from preset data plus families already in the document. Choosing a family refills the type list,
 * and choosing a type fills the name/value grid, the rename box and the preview image. OK checks
 * the table for a duplicate entry, writes the grid into a family type (loading a preset family or
 * creating a type when needed), then returns the chosen names. Browse loads an external family
 * file after checking it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI.Selection;

using CyriLin;
using PrivoNiaTools;
using GsNetObjects;
using GsNetTools;
using GsNetControlLibrary;


namespace PrivoNia
{
    /// <summary>
    /// Modal dialog whose combo boxes, grid and rename box hold all working state; the save path
    /// reads the grid and the rename box directly rather than a separate model.
    /// </summary>
    public class FormPrecastInput : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;                            //必须要有
        private System.Windows.Forms.DataGridView dgViewPrecastParameter;

        private ImageList              m_imgListCommonPrecast = new ImageList();
        private System.Windows.Forms.PictureBox pbxPrecast;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ComboBox cbxFamilySymbol;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.ComboBox cbxFamily;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbxParameterName;

        private DataGridViewTextBoxColumn         ColumnName;
        private DataGridViewTextBoxColumn         ColumnValue;

        /// <summary>
        /// Parameter table being edited. Its Type selects the preset data used everywhere below,
        /// and btnOk_Click searches it for duplicate entries.
        /// </summary>
        private ParameterTable m_paramTable;
        /// <summary>
        /// True when an existing table row is being edited rather than a new one added; btnOk_Click
        /// uses it to choose between asking to replace and refusing a duplicate.
        /// </summary>
        private bool m_bModified;

        /// <summary>
        /// Set once in the constructor from the table type; read only by GetPrecastFamily to choose
        /// the keyword that filters document families.
        /// </summary>
        private string m_familyName;

        //最后选择的族名和族类型名
        private string m_lastFamilyName;
        /// <summary>
        /// Either may be null for a new entry. On load the family value is first mapped through
        /// GetFamilyNameFromParameterName, but cbxFamily_SelectedIndexChanged and btnOk_Click
        /// compare it as given.
        /// </summary>
        private string m_lastFamilySymbolName;

        //返回选择的族名和族类型名
        public string m_retFamilyName;
        /// <summary>
        /// btnOk_Click fills both just before closing with DialogResult.OK; after Cancel they keep
        /// whatever value they had.
        /// </summary>
        public string m_retFamilySymbolName;


        /// <summary>
        /// lastFamilyName and lastFamilySymbolName preselect the combo boxes when the form loads;
        /// nothing is read from the document until then.
        /// </summary>
        public FormPrecastInput(ParameterTable paramTable, 
            string lastFamilyName,
            string lastFamilySymbolName,
            bool bModified)
        {
            m_paramTable           = paramTable;
            m_lastFamilyName       = lastFamilyName;
            m_lastFamilySymbolName = lastFamilySymbolName;
            m_bModified            = bModified;

            // Table types not tested below keep the slab family name, so they also search for slab
            // families.
            m_familyName          = "GS-叠合底板";
            if( paramTable.Type == EParameterTableType.DBSlab )
            {
                m_familyName = "GS-叠合底板";
            }
            else if( paramTable.Type == EParameterTableType.PreBeam )
            {
                m_familyName = "GS-预制梁";
            }
            else if (paramTable.Type == EParameterTableType.PreWall)
            {
                m_familyName = "GS-无洞口预制墙内墙板";
            }
            else if (paramTable.Type == EParameterTableType.PreCol)
            {
                m_familyName = "GS-预制柱";
            }


            // Controls are only created here; they are filled later, in FormPrecastInput_Load.
            InitializeComponent();
        }

        /// <summary>
        /// Fills both combo boxes and picks the starting selection: the previous family and type
        /// when they are still listed, otherwise index 0 of each.
        /// </summary>
        private void FullFillFamilyAndSymbolComboBox()
        {
            // Handlers are detached while the lists are rebuilt, so clearing and adding items
            // cannot start a grid refresh against a half-filled list.
            cbxFamily.SelectedIndexChanged -= new System.EventHandler(this.cbxFamily_SelectedIndexChanged);
            cbxFamilySymbol.SelectedIndexChanged -= new System.EventHandler(this.cbxFamilySymbol_SelectedIndexChanged);

            GetFamilyNames();

            int iFamily, iFamilySymbol;
            if (cbxFamily.Items.Count == 0)
            {
                iFamily = 0;
            }
            else
            {
                string firstFamily = (string)cbxFamily.Items[0];
                if (m_lastFamilyName != null)
                {
                    // The stored name may be a table parameter name; mapping it gives the preset
                    // family name shown in the combo, and an unknown name falls back to the first
                    // family.
                    firstFamily = this.GetFamilyNameFromParameterName(m_lastFamilyName);
                    iFamily = FindFamilyInComboBox(firstFamily);
                    if (iFamily < 0)
                    {
                        iFamily = 0;
                    }
                }
                else
                {
                    iFamily = 0;
                }
            }

            if (cbxFamily.Items.Count == 0)
            {
                iFamilySymbol = 0;
            }
            else
            {
                // The type list must be built for the chosen family before the previous type name
                // can be searched in it.
                GetFamilySymbolNames((string)cbxFamily.Items[iFamily]);
                if (cbxFamilySymbol.Items.Count == 0)
                {
                    iFamilySymbol = 0;
                }
                else
                {
                    string firstFamilySymbol = (string)cbxFamilySymbol.Items[0];
                    if (m_lastFamilySymbolName != null)
                    {
                        firstFamilySymbol = m_lastFamilySymbolName;
                        iFamilySymbol = FindFamilySymbolInComboBox(firstFamilySymbol);
                        if (iFamilySymbol < 0)
                        {
                            iFamilySymbol = 0;
                        }
                    }
                    else
                    {
                        iFamilySymbol = 0;
                    }
                }
            }


            // Handlers are attached again before the indexes are set, so the assignments below
            // raise SelectedIndexChanged and fill the grid, rename box and preview.
            cbxFamily.SelectedIndexChanged       += new System.EventHandler(this.cbxFamily_SelectedIndexChanged);
            cbxFamilySymbol.SelectedIndexChanged += new System.EventHandler(this.cbxFamilySymbol_SelectedIndexChanged);

            if (cbxFamily.Items.Count > 0)
            {
                // This raises cbxFamily_SelectedIndexChanged, which rebuilds the type list and
                // selects a type itself.
                cbxFamily.SelectedIndex = iFamily;
            }

            if (cbxFamilySymbol.Items.Count > 0)
            {
                // Sets the type index again after the family handler; the WinForms setter raises
                // the event only when the index actually changes.
                cbxFamilySymbol.SelectedIndex = iFamilySymbol;
            }
        }

        /// <summary>
        /// Exact, case-sensitive match against the family list; used to keep names from being added
        /// twice.
        /// </summary>
        private bool HasSameFamilyName(string name)
        {
            for (int i = 0; i < cbxFamily.Items.Count; i++)
            {
                if (((string)cbxFamily.Items[i]) == name)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same exact match as HasSameFamilyName, but over the type list.
        /// </summary>
        private bool HasSameFamilySymbolName(string name)
        {
            for (int i = 0; i < cbxFamilySymbol.Items.Count; i++)
            {
                if (((string)cbxFamilySymbol.Items[i]) == name)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns each document family whose name contains the keyword for this table type, once
        /// per family, in the order the collector yields them; callers sort.
        /// </summary>
        public List<Family> GetPrecastFamily()
        {
			// Wall is the fallback keyword; the slab, beam and column family names switch it to
			// their own keyword.
			string sKey = "墙";
			if (m_familyName == "GS-叠合底板") 
			{
				sKey = "板";
			} else if (m_familyName == "GS-预制梁") {
				sKey = "预制梁";
			} else if (m_familyName == "GS-预制柱") {
				sKey = "预制柱";
			}
			
            // Collects family types (symbols), not families, in the Generic Model category, so one
            // family appears once for each of its types.
            FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            collector.OfClass(typeof(FamilySymbol));
            collector.OfCategory(BuiltInCategory.OST_GenericModel);
            IList<Element> familyList   = collector.ToElements();
            List<Family> resultFamily   = new List<Family>();
            foreach (Element element in familyList)
            {
                FamilySymbol familySymbol = element as FamilySymbol;
                // Names containing the excluded marker are skipped even when they match the
                // keyword.
                if (familySymbol.Family.Name.IndexOf(sKey) >= 0 && !familySymbol.Family.Name.Contains("可拖动"))
                { 
                    // Several symbols share one Family, so a linear name check keeps one entry per
                    // family.
                    bool bExist = false;
                    for (int i = 0; i < resultFamily.Count; i++)
                    {
                        if (resultFamily[i].Name == familySymbol.Family.Name)
                        {
                            bExist = true;
                            break;
                        }
                    }
                    if (!bExist)
                    {
                        resultFamily.Add(familySymbol.Family);
                    }
                }
            }

            return resultFamily;
        }

        /// <summary>
        /// Builds the family list: preset names first in the manager's order, then matching
        /// document families sorted by name, with names already listed skipped.
        /// </summary>
        private void GetFamilyNames()
        {
            List<CDefaultPrecastParamFamilyData> params1 = TGsGlobal.Application.DefaultPrecastParamFamilyDataMangager.GetDefaultDatas(m_paramTable.Type);
            cbxFamily.Items.Clear();
            foreach (CDefaultPrecastParamFamilyData data in params1)
            {
                cbxFamily.Items.Add(data.m_familyName);
            }

            // A document family whose name equals a preset name is not listed a second time.
            List<Family> families = this.GetPrecastFamily().OrderBy(_family => _family.Name).ToList();
            foreach (Family family in families)
            {
                if (!HasSameFamilyName(family.Name))
                {
                    cbxFamily.Items.Add(family.Name);
                }
            }
        }

        /// <summary>
        /// Used when the form loads, to turn the stored previous selection into a name that can be
        /// found in the family list.
        /// </summary>
        public string GetFamilyNameFromParameterName(string parameterName)
        {
            //是否存在与参数名对应的预置族名称，如果有，说明是系统预置的，则返回预置的族名
            //如果没有，说明是用户自己创建的族名，直接返回参数名
            string familyName = TGsGlobal.Application.DefaultPrecastParamFamilyDataMangager.GetDefaultFamilyName(m_paramTable.Type, parameterName);
            if (familyName == null)
            {
                return parameterName;
            }
            else
            {
                return familyName;
            }
        }

        //通过名字查找族族位置
        private int FindFamilyInComboBox(string name)
        {
            int i = -1;
            for (i = 0; i < cbxFamily.Items.Count; i++)
            {
                if (((string)cbxFamily.Items[i]).CompareTo(name) == 0)
                {
                    break;
                }
            }

            // When no item matched, the loop ends with i equal to Count; e.g. three items and no
            // match leave i == 3, which becomes -1.
            if (i == cbxFamily.Items.Count)
            {
                i = -1;
            }
            return i;
        }

        //通过名字查找族类型位置
        private int FindFamilySymbolInComboBox(string name)
        {
            int i = -1;
            for (i = 0; i < cbxFamilySymbol.Items.Count; i++)
            {
                if (((string)cbxFamilySymbol.Items[i]).CompareTo(name) == 0)
                {
                    break;
                }
            }

            // Same not-found rule as FindFamilyInComboBox: an index equal to Count becomes -1.
            if (i == cbxFamilySymbol.Items.Count)
            {
                i = -1;
            }
            
            return i;
        }

        /// <summary>
        /// Builds the type list for one family: the preset default type name if the manager has
        /// one, then the document's types of that family, skipping repeats.
        /// </summary>
        private void GetFamilySymbolNames(string sFamilyName)
        {
            cbxFamilySymbol.Items.Clear();

            string defaultFamilySymbolName = TGsGlobal.Application.DefaultPrecastParamFamilyDataMangager.GetDefalutFamilySymbolName(m_paramTable.Type, sFamilyName);
            if (defaultFamilySymbolName != null)
            {
                cbxFamilySymbol.Items.Add(defaultFamilySymbolName);
            }

            // A document type with the same name as the preset default is not added again.
            List<FamilySymbol> familySymbols = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel, sFamilyName);
            foreach (FamilySymbol symbol in familySymbols)
            {
                if (!HasSameFamilySymbolName(symbol.Name))
                {
                    cbxFamilySymbol.Items.Add(symbol.Name);
                }
            }

            // When neither the preset data nor the document gives a type,
            // TGsGlobal.CreateDefaultFamilySymbol is asked for one and its name is listed if it
            // returns a symbol.
            if (cbxFamilySymbol.Items.Count == 0)
            {
                FamilySymbol defaultFamilySymbol = TGsGlobal.CreateDefaultFamilySymbol(BuiltInCategory.OST_GenericModel, sFamilyName, null);
                if (defaultFamilySymbol != null)
                {
                    cbxFamilySymbol.Items.Add(defaultFamilySymbol.Name);
                }
            }
        }

        /// <summary>
        /// Makes one grid row: a read-only name cell and an editable value cell; with value null
        /// the value cell is left without a value.
        /// </summary>
        private DataGridViewRow CreateAParamRow(string name, string value=null)
        {
            DataGridViewRow row = new DataGridViewRow();

            DataGridViewTextBoxCell nameCell = new DataGridViewTextBoxCell();
            nameCell.Value = name;

            DataGridViewTextBoxCell valueCell = new DataGridViewTextBoxCell();
            if (value != null)
            {
                valueCell.Value = value;
            }

            row.Cells.Add(nameCell);
            row.Cells.Add(valueCell);
            nameCell.ReadOnly = true;
            valueCell.ReadOnly = false;
            return row;
        }

        /// <summary>
        /// Shows the type's preview image sized to the picture box; when the type is not in the
        /// document the image is set to null, clearing the box.
        /// </summary>
        private void SetThumbnail(string sFamilyName, string sFamilySymbolName)
        {
            Image image = null;
            FamilySymbol familySymbol = TGsGlobal.FindCurDocFamilySymbol(BuiltInCategory.OST_GenericModel, sFamilyName, sFamilySymbolName);
            if (familySymbol != null)
            {
                image = familySymbol.GetPreviewImage(new System.Drawing.Size(pbxPrecast.Width, pbxPrecast.Height));
            }
            pbxPrecast.Image = image;
        }

        /// <summary>
        /// Returns the value column as strings, in grid row order.
        /// </summary>
        private List<string> GetPrecastParameter()
        {
            List<string> paramValue = new List<string>();
            for (int i = 0; i < dgViewPrecastParameter.Rows.Count; i++)
            {
                paramValue.Add(dgViewPrecastParameter.Rows[i].Cells[1].Value.ToString());
            }

            return paramValue;
        }

        /// <summary>
        /// Turns a parameter's stored value into display text. Integers and strings are taken as
        /// is; ElementId, None and a null string all give an empty string.
        /// </summary>
        private string GetFamilyParamValue(Parameter parameter)
        {
            string paramValue = null;

            StorageType storageType = parameter.StorageType;
            switch (storageType)
            {
            case StorageType.Integer:
                paramValue = parameter.AsInteger().ToString();
                break;

            case StorageType.Double:
                double paramDoubleValue = parameter.AsDouble();

                // Doubles are converted from the internal value to the parameter's display unit,
                // then given a fixed number of decimals: four for metres, one for millimetres,
                // three for centimetres and degrees, six for areas and volumes.
                switch (parameter.DisplayUnitType)
                {
                case DisplayUnitType.DUT_METERS:
                    paramDoubleValue = PrivoNiaTools.RevitUnitConvert.CovertFromAPI(parameter.DisplayUnitType, paramDoubleValue);
                    paramValue = string.Format("{0:0.0000}", paramDoubleValue);
                    break;

                case DisplayUnitType.DUT_SQUARE_METERS:
                    paramDoubleValue = PrivoNiaTools.RevitUnitConvert.CovertFromAPI(parameter.DisplayUnitType, paramDoubleValue);
                    paramValue = string.Format("{0:0.000000}", paramDoubleValue);
                    break;

                case DisplayUnitType.DUT_CUBIC_METERS:
                    paramDoubleValue = PrivoNiaTools.RevitUnitConvert.CovertFromAPI(parameter.DisplayUnitType, paramDoubleValue);
                    paramValue = string.Format("{0:0.000000}", paramDoubleValue);
                    break;

                case DisplayUnitType.DUT_MILLIMETERS:
                    paramDoubleValue = PrivoNiaTools.RevitUnitConvert.CovertFromAPI(parameter.DisplayUnitType, paramDoubleValue);
                    paramValue = string.Format("{0:0.0}", paramDoubleValue);
                    break;


                case DisplayUnitType.DUT_SQUARE_MILLIMETERS:
                    paramDoubleValue = PrivoNiaTools.RevitUnitConvert.CovertFromAPI(parameter.DisplayUnitType, paramDoubleValue);
                    paramValue = string.Format("{0:0.000000}", paramDoubleValue);
                    break;

                case DisplayUnitType.DUT_CUBIC_MILLIMETERS:
                    paramDoubleValue = PrivoNiaTools.RevitUnitConvert.CovertFromAPI(parameter.DisplayUnitType, paramDoubleValue);
                    paramValue = string.Format("{0:0.000000}", paramDoubleValue);
                    break;

                case DisplayUnitType.DUT_CENTIMETERS:
                    paramDoubleValue = PrivoNiaTools.RevitUnitConvert.CovertFromAPI(parameter.DisplayUnitType, paramDoubleValue);
                    paramValue = string.Format("{0:0.000}", paramDoubleValue);
                    break;

                case DisplayUnitType.DUT_SQUARE_CENTIMETERS:
                    paramDoubleValue = PrivoNiaTools.RevitUnitConvert.CovertFromAPI(parameter.DisplayUnitType, paramDoubleValue);
                    paramValue = string.Format("{0:0.000000}", paramDoubleValue);
                    break;

                case DisplayUnitType.DUT_CUBIC_CENTIMETERS:
                    paramDoubleValue = PrivoNiaTools.RevitUnitConvert.CovertFromAPI(parameter.DisplayUnitType, paramDoubleValue);
                    paramValue = string.Format("{0:0.000000}", paramDoubleValue);
                    break;

                // Three units are matched by raw enum value; each still goes through the same
                // conversion and only picks the number of decimals.
                case (DisplayUnitType)236:
                    paramDoubleValue = PrivoNiaTools.RevitUnitConvert.CovertFromAPI(parameter.DisplayUnitType, paramDoubleValue);
                    paramValue = string.Format("{0:0.000}", paramDoubleValue);
                    break;

                case (DisplayUnitType)87:
                    paramDoubleValue = PrivoNiaTools.RevitUnitConvert.CovertFromAPI(parameter.DisplayUnitType, paramDoubleValue);
                    paramValue = string.Format("{0:0.000000}", paramDoubleValue);
                    break;

                case (DisplayUnitType)89:
                    paramDoubleValue = PrivoNiaTools.RevitUnitConvert.CovertFromAPI(parameter.DisplayUnitType, paramDoubleValue);
                    paramValue = string.Format("{0:0.000000}", paramDoubleValue);
                    break;

                case DisplayUnitType.DUT_DECIMAL_DEGREES:
                    paramDoubleValue = PrivoNiaTools.RevitUnitConvert.CovertFromAPI(parameter.DisplayUnitType, paramDoubleValue);
                    paramValue = string.Format("{0:0.000}", paramDoubleValue);
                    break;

                // Units not listed are converted the same way but use the default double
                // formatting instead of a fixed pattern.
                default:
                    paramDoubleValue = PrivoNiaTools.RevitUnitConvert.CovertFromAPI(parameter.DisplayUnitType, paramDoubleValue);
                    paramValue = paramDoubleValue.ToString();
                    break;
                }
                // Every double result, whatever its unit, passes through TrimEndDecimal0 before it
                // is returned.
                paramValue = CyriLin.String.TrimEndDecimal0(paramValue);
                break;

            case StorageType.String:
                paramValue = parameter.AsString();
                break;

            case StorageType.ElementId:
                {
                    paramValue = "";
                }
                break;
            case StorageType.None:
                paramValue = "";
                break;


            }

            if (paramValue == null)
            {
                paramValue = "";
            }

            return paramValue;
        }
        
        //是从族类型获取参数名和参数
        private void GetParameterFromFamilySymbol(string sFamilyName, string sFamilySymbolName)
        {
            //需要获取一些必须的参数

            FamilySymbol familySymbol = TGsGlobal.FindCurDocFamilySymbol(BuiltInCategory.OST_GenericModel, sFamilyName, sFamilySymbolName);

            // Keyed by parameter name, so rows come out sorted by name; two parameters with the
            // same name would make Add throw.
            SortedDictionary<string, string> tableSorted = new SortedDictionary<string, string>();

            foreach (Parameter parameter in familySymbol.Parameters)
            {
                // Only writable, non-shared parameters in the text group become editable rows for
                // a non-preset family.
                if (parameter.Definition.ParameterGroup == BuiltInParameterGroup.PG_TEXT
                    && parameter.IsReadOnly == false
                    && parameter.IsShared == false
                    )
                {
                    string sParameterName = parameter.Definition.Name;
                    string sParameterValue = GetFamilyParamValue(parameter);
                    tableSorted.Add(sParameterName, sParameterValue);
                }
            }

            // The grid is cleared only after all values are read, so a lookup failure leaves the
            // previous rows in place.
            dgViewPrecastParameter.Rows.Clear();
            foreach (KeyValuePair<string, string> kvp in tableSorted)
            {
                dgViewPrecastParameter.Rows.Add(this.CreateAParamRow(kvp.Key, kvp.Value));
            }
        }
		
		//从族类型获取参数名和参数
		private void GetParameterFromGsInnerFamilySymbol(EGSPrecastParamType paramType, string sFamilyName, string sFamilySymbolName)
		{
            //需要获取一些必须的参数

			FamilySymbol familySymbol = TGsGlobal.FindCurDocFamilySymbol(BuiltInCategory.OST_GenericModel, sFamilyName, sFamilySymbolName);

            // Unlike GetParameterFromFamilySymbol, shared parameters are kept here, since preset
            // families are matched against the preset name list below.
            SortedDictionary<string, string> tableSorted = new SortedDictionary<string, string>();

			foreach( Parameter parameter in familySymbol.Parameters )
			{
                if (parameter.Definition.ParameterGroup == BuiltInParameterGroup.PG_TEXT
                    && parameter.IsReadOnly == false
                    )
                { 
					string sParameterName  = parameter.Definition.Name;
					string sParameterValue = GetFamilyParamValue(parameter);
                    tableSorted.Add(sParameterName, sParameterValue);
				}
			}

            dgViewPrecastParameter.Rows.Clear();
            List<string> paramNameList = null;
            List<string> paramValueList = null;
            // The preset name list sets both which rows appear and their order; the value list
            // from the manager is not used here.
            TGsGlobal.Application.DefaultPrecastParamFamilyDataMangager.GetDefaultParameterNameAndValue(paramType, m_paramTable.Type, ref paramNameList, ref paramValueList);
            if (paramNameList != null)
            {
                for (int i = 0; i < paramNameList.Count; i++)
                {
                    // A preset name the type does not carry is shown as "0"; e.g. names [b, h]
                    // with only b=200 on the type give rows b=200 and h=0.
                    string paramValue = "0";
                    foreach (KeyValuePair<string, string> kvp in tableSorted)
                    {
                        if (kvp.Key == paramNameList[i])
                        {
                            paramValue = kvp.Value;
                            break;
                        }
                    }
                    dgViewPrecastParameter.Rows.Add(this.CreateAParamRow(paramNameList[i], paramValue));
                }
            }
		}
		
        /// <summary>
        /// Fills the grid purely from preset names and values, for a preset family whose type is
        /// not yet in the document; the value list must be at least as long as the name list.
        /// </summary>
        private void GetDefaultSectionParameter(EGSPrecastParamType paramType)
		{
			List<string> paramNameList  = null;
			List<string> paramValueList = null;

            TGsGlobal.Application.DefaultPrecastParamFamilyDataMangager.GetDefaultParameterNameAndValue(paramType, m_paramTable.Type, ref paramNameList, ref paramValueList);
			dgViewPrecastParameter.Rows.Clear();
			if( paramNameList != null )
			{
				for( int i = 0; i < paramNameList.Count; i++)
				{
                    dgViewPrecastParameter.Rows.Add(this.CreateAParamRow(paramNameList[i], paramValueList[i]));
                }
			}
		}
		
        /// <summary>
        /// Opens the chosen file as a separate document only to check it, then closes it without
        /// saving. It returns false when the file cannot be opened, is not a family, is not a
        /// Generic Model family, or has a name already in the family list.
        /// </summary>
        private bool FamilyFileIsValid(string sFilePath)
        {
            string sMemo = null;
            Document document = null;

            // Closes without saving, disposes, then shows the message if there is one; it returns
            // false when Close fails, and in that case no message is shown.
            Func<Document, string, bool> closefunc = (_document, _message) =>
            {
                if (!_document.Close(false))
                {
                    return false;
                }

                _document.Dispose();
                _document = null;

                if (_message != null && _message.Length > 0)
                {
                    MessageBox.Show(_message);
                }

                return true;
            };

            try
            {
                // Opening goes through the Revit application object, so the file becomes a second
                // open document until closefunc closes it.
                document = TGsGlobal.GetUIDocument().Application.Application.OpenDocumentFile(sFilePath);
            }
            catch (Exception except)
            {
                MessageBox.Show(except.Message.ToString());
                if (document != null)
                {
                    document.Dispose();
                }
                document = null;
                return false;
            }

            // A project file opens without error but is not a family document, so it is rejected
            // here.
            if (!document.IsFamilyDocument)
            {
                sMemo = "文件 \"" + sFilePath + "\" 不是族文件";
                closefunc(document, sMemo);
                return false;
            }

            // The family's category is compared by Id with the active document's Generic Model
            // category.
            Category category = TGsGlobal.GetDocument().Settings.Categories.get_Item(BuiltInCategory.OST_GenericModel);
            if (document.OwnerFamily.FamilyCategory.Id != category.Id)
            {
                sMemo = "文件 \"" + sFilePath + "\" 不属于当前需要添加的" + category.Name + "类型，不能添加!";
                closefunc(document, sMemo);
                return false;
            }

            // The document title includes the extension; e.g. "Beam.rfa" becomes "Beam" before the
            // duplicate check against the family list.
            string sFamilyName   = document.Title;
            int    lastDotIndex = sFamilyName.LastIndexOf('.');
            if (lastDotIndex >= 0)
            {
                sFamilyName = sFamilyName.Substring(0, lastDotIndex);
            }
            if (FindFamilyInComboBox(sFamilyName) >= 0)
            {
                sMemo = "族 \"" + sFamilyName + "\" 已存在!";
                closefunc(document, sMemo);
                return false;
            }

            // Reached only when every check passed, so the result is true exactly when closing the
            // checked document succeeds.
            return closefunc(document, sMemo); ;
        }
		
		//创建新的族类型名
		private string CreateNewFamilyTypeName()
		{
			// Needs a type selected and a non-empty name, because the last character is read
			// directly.
			string sOld = (string)cbxFamilySymbol.Items[cbxFamilySymbol.SelectedIndex];
			
			// By default the whole name is the prefix; it is cut only when the name ends with a
			// digit and contains a space.
			int tailPos = sOld.Length;    //指向第一个数字之前
			
			//如果最后一个字符是个数字 ，去掉后面的数字部分
			if( Char.IsDigit(sOld[sOld.Length-1]) )
			{
				tailPos = sOld.Length;
				// Scans back for the last space; e.g. "Type 3" cuts at index 4, giving prefix
				// "Type". A name like "T200" has no space, so the prefix stays "T200".
				for( int i = sOld.Length-1; i >= 0; i-- )
				{
					if( sOld[i] == ' ' )
					{
						tailPos = i;
						break;
                    }
                }
			}
			
			//找子数字部分
			string sPrefix = sOld.Substring(0, tailPos).Trim();
			
			//在ComboBox里面找同名的
			int newTail = 0;
			// Finds the largest number that follows the prefix in any listed type, so the new name
			// is one above the current maximum.
			for( int i = 0; i < cbxFamilySymbol.Items.Count; i++ )
			{
				string sOld2 = (string)(cbxFamilySymbol.Items[i]);
				
				int ipos = sOld2.IndexOf(sPrefix);
				if( ipos >= 0 )
				{
					// e.g. prefix "Type" with items "Type 1" and "Type 3" gives tails "1" and "3";
					// an item that is just the prefix has an empty tail, which does not parse and
					// is ignored.
					string sTail = sOld2.Substring(ipos + sPrefix.Length).Trim();
					int    iNum  = 0;
					if( int.TryParse(sTail, out iNum) )
					{
						if( newTail < iNum )
						{
							newTail = iNum;
						}
					}					
				}
			}
			
			// e.g. the maximum 3 gives "Type 4"; with no numbered match newTail goes from 0 to 1,
			// so "Standard" gives "Standard 1".
			newTail++;
			
			return sPrefix + " " + newTail.ToString();
		}

        private bool ParameterIsEqualFamilySymbol()
        {
            return true;
        }
		
		//对于自定义族如果配置信息改变，保存后需要创建新的族类型，否则就只修改配置信息对应的尺寸参数
        private bool SaveDataToFamilySymbol()
        {
            // The family comes from the combo box but the type name from the rename box, so a
            // renamed entry is saved under the typed name.
            String familyName     = (string)cbxFamily.Items[cbxFamily.SelectedIndex];
            String familyTypeName = tbxParameterName.Text;

            // An _UNKNOWN result means the family is not one of the presets for this table type.
            EGSPrecastParamType paramType = TGsGlobal.Application.DefaultPrecastParamFamilyDataMangager.GetSectionType(m_paramTable.Type, familyName);
            //检查是否存在这个family，如果不存在，需要
            Family family = TGsGlobal.FindCurDocFamily(BuiltInCategory.OST_GenericModel, familyName);
            // A family not yet in the document can only be supplied when it is a preset, by
            // loading its file from the preset path.
            if (family == null)
            {
                if (paramType == EGSPrecastParamType._UNKNOWN)
                {
                    return false;
                }
                string filePath = TGsGlobal.Application.DefaultPrecastParamFamilyDataMangager.GetDefaultFamilyFilePath(paramType, m_paramTable.Type);

                if (filePath == null)
                {
                    return false;
                }
				
				// LoadFamily's bool result is not checked; the null test on the out family covers
				// a failed load.
				TGsGlobal.GetDocument().LoadFamily(filePath, out family);
                if (family == null)
                {
                    return false;
                }

                List<FamilySymbol> familySymbols = TGsGlobal.GetCurDocFamilySymbols(BuiltInCategory.OST_GenericModel, familyName);
                if (familySymbols.Count == 0)
                {
                    return false;
                }

                // The first type of the newly loaded family is renamed to the typed name instead
                // of creating a new one.
                familySymbols[0].Name = familyTypeName;

                SaveDefaultSectionParameter(paramType, familySymbols[0]);
            }
            else
            {
                // Looks the typed name up first, so saving with an unchanged name writes into the
                // existing type.
                FamilySymbol familySymbol = TGsGlobal.FindCurDocFamilySymbol(BuiltInCategory.OST_GenericModel, familyName, familyTypeName);
                if (familySymbol == null)   //如果存在familySymbol，但类型名改变，需要创建新的族类型 
                {
                    /*有可能已经装过一个类型了，应该从当前名和type里面找一个存在的，再复制,原来的代码性能低，在选中当前族父类型时
                     * 仍然创建同名的新类型、尤其是对于梁类型样式比较复杂，要创建32个之多，会在装载截面类型时形成明显的第2次等待
                     */
                    List<FamilySymbol> typeExistFamilySymbolList = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel, familyName);
                    if (typeExistFamilySymbolList.Count > 0)
                    {
                        // Copying an existing type of the family keeps its other settings;
                        // CreateDefaultFamilySymbol is used only when the family has no types.
                        familySymbol = TGsGlobal.CopyAFamilySymbol(typeExistFamilySymbolList[0], familyTypeName);
                    }
                    else
                    {
                        familySymbol = TGsGlobal.CreateDefaultFamilySymbol(BuiltInCategory.OST_GenericModel, familyName, familyTypeName);
                    }
                }

                if (familySymbol == null)
                {
                    return false;
                }
                // Non-preset families write each value by its storage type; preset families write
                // every row as a millimetre length.
                if (paramType == EGSPrecastParamType._UNKNOWN)
                {
                    this.SaveParameter(familySymbol);
                }
                else
                {
                    SaveDefaultSectionParameter(paramType, familySymbol);
                }
            }

            return true;
        }

        //如果是预置族类型，则保存参数时，需要将单位变化考虑进来，原来族类型参数单位需要毫米
        private void SaveDefaultSectionParameter(EGSPrecastParamType paramType, FamilySymbol familySymbol)
        {
            // Rows are matched to parameters by the name in column 0; names with no parameter on
            // the type are skipped.
            for (int i = 0; i < dgViewPrecastParameter.Rows.Count; i++)
            {
                string sParameterName = dgViewPrecastParameter.Rows[i].Cells[0].Value.ToString();
                string sParameterValue = dgViewPrecastParameter.Rows[i].Cells[1].Value.ToString();
                double dParameterValue = 0.0;
                // A value that is not a number is written as 0 rather than stopping the save.
                if (!double.TryParse(sParameterValue, out dParameterValue))
                {
                    dParameterValue = 0.0;
                }
                // Grid values are taken as millimetres and converted to metres and then to feet,
                // Revit's internal length unit; e.g. 300 gives 0.3 m, about 0.984 ft.
                dParameterValue = CyriLin.MToFt_d(CyriLin.MMToM_d(dParameterValue));
                Parameter parameter = TGsGlobal.FindParameter(familySymbol, sParameterName);
                if(parameter != null)
                {
                    parameter.Set(dParameterValue);
                    string sTest = parameter.AsValueString();
                }
            }
        }

        /// <summary>
        /// Writes each grid row into the parameter of the same name, leaving the conversion to
        /// SetFamilyParamValue.
        /// </summary>
        private void SaveParameter(FamilySymbol familySymbol)
        {
            for (int i = 0; i < dgViewPrecastParameter.Rows.Count; i++)
            {
                string sParameterName = dgViewPrecastParameter.Rows[i].Cells[0].Value.ToString();
                object sParameterValue = dgViewPrecastParameter.Rows[i].Cells[1].Value;
                Parameter parameter = TGsGlobal.FindParameter(familySymbol, sParameterName);
                if (parameter != null)
                {
                    SetFamilyParamValue(parameter, sParameterValue);
                }
            }
        }

        /// <summary>
        /// Writes one grid value back by storage type; the cell value is cast to string for
        /// text-based types.
        /// </summary>
        private void SetFamilyParamValue(Parameter parameter, object value)
        {
            StorageType storageType = parameter.StorageType;
            switch (storageType)
            {
            case StorageType.Integer:
                int paramIntValue = 0;
                // Non-numeric text becomes 0 for integer parameters.
                if (!int.TryParse((string)value, out paramIntValue))
                {
                    paramIntValue = 0;
                }
                parameter.Set(paramIntValue);
                break;

            case StorageType.Double:
                double paramDoubleValue = 0;
                if (!double.TryParse((string)value, out paramDoubleValue))
                {
                    paramDoubleValue = 0.0;
                }

                // Every branch, default included, makes the same call, so the value is always
                // converted from the display unit to the internal unit before Set.
                switch (parameter.DisplayUnitType)
                {
                case DisplayUnitType.DUT_METERS:
                    paramDoubleValue = PrivoNiaTools.RevitUnitConvert.CovertToAPI(paramDoubleValue, parameter.DisplayUnitType);
                    break;
                case DisplayUnitType.DUT_SQUARE_METERS:
                    paramDoubleValue = PrivoNiaTools.RevitUnitConvert.CovertToAPI(paramDoubleValue, parameter.DisplayUnitType);
                    break;
                case DisplayUnitType.DUT_CUBIC_METERS:
                    paramDoubleValue = PrivoNiaTools.RevitUnitConvert.CovertToAPI(paramDoubleValue, parameter.DisplayUnitType);
                    break;
                case DisplayUnitType.DUT_MILLIMETERS:
                    paramDoubleValue = PrivoNiaTools.RevitUnitConvert.CovertToAPI(paramDoubleValue, parameter.DisplayUnitType);
                    break;
                case DisplayUnitType.DUT_SQUARE_MILLIMETERS:
                    paramDoubleValue = PrivoNiaTools.RevitUnitConvert.CovertToAPI(paramDoubleValue, parameter.DisplayUnitType);
                    break;
                case DisplayUnitType.DUT_CUBIC_MILLIMETERS:
                    paramDoubleValue = PrivoNiaTools.RevitUnitConvert.CovertToAPI(paramDoubleValue, parameter.DisplayUnitType);
                    break;
                case DisplayUnitType.DUT_CENTIMETERS:
                    paramDoubleValue = PrivoNiaTools.RevitUnitConvert.CovertToAPI(paramDoubleValue, parameter.DisplayUnitType);
                    break;
                case DisplayUnitType.DUT_SQUARE_CENTIMETERS:
                    paramDoubleValue = PrivoNiaTools.RevitUnitConvert.CovertToAPI(paramDoubleValue, parameter.DisplayUnitType);
                    break;
                case DisplayUnitType.DUT_CUBIC_CENTIMETERS:
                    paramDoubleValue = PrivoNiaTools.RevitUnitConvert.CovertToAPI(paramDoubleValue, parameter.DisplayUnitType);
                    break;
                case (DisplayUnitType)236:
                    paramDoubleValue = PrivoNiaTools.RevitUnitConvert.CovertToAPI(paramDoubleValue, parameter.DisplayUnitType);
                    break;
                case (DisplayUnitType)87:
                    paramDoubleValue = PrivoNiaTools.RevitUnitConvert.CovertToAPI(paramDoubleValue, parameter.DisplayUnitType);
                    break;
                case (DisplayUnitType)89:
                    paramDoubleValue = PrivoNiaTools.RevitUnitConvert.CovertToAPI(paramDoubleValue, parameter.DisplayUnitType);
                    break;
                case DisplayUnitType.DUT_DECIMAL_DEGREES:
                    paramDoubleValue = PrivoNiaTools.RevitUnitConvert.CovertToAPI(paramDoubleValue, parameter.DisplayUnitType);
                    break;
                default:
                    paramDoubleValue = PrivoNiaTools.RevitUnitConvert.CovertToAPI(paramDoubleValue, parameter.DisplayUnitType);
                    break;

                }
                parameter.Set(paramDoubleValue);
                break;

            // Strings are written unchanged, including empty text.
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
		
		/// <summary>
		/// Splits a type name into text before the first digit, the span from the first digit to
		/// the last digit, and the text after it.
		/// </summary>
		private void GetParameterStringAndAffixFromFamilySymbolName(string familySymbolName, out string sPrefix,  out string sPostfix, out string sParameterString)
		{
			sPrefix = sPostfix = "";
			
			sParameterString = familySymbolName;
				
			int  firstNumberIndex = 0;
			for( int i = 0; i < sParameterString.Length; i++)
			{
				if( sParameterString[i] >= '0' && sParameterString[i] <= '9' )
				{
					firstNumberIndex = i;
					break;
				}
			}

			// e.g. "B200x400A" gives prefix "B" and leaves "200x400A" to split further.
			sPrefix = sParameterString.Substring(0, firstNumberIndex);
			sParameterString = sParameterString.Substring(firstNumberIndex);

			int lastNumberIndex = sParameterString.LastIndexOf(' ');
			lastNumberIndex = sParameterString.Length - 1;
			// The scan finds the last digit and cuts after it; for "200x400A" the last digit is at
			// index 6, so the cut is at 7.
			for( int i = sParameterString.Length - 1; i >= 0; i-- )
			{
				if( sParameterString[i] >= '0' && sParameterString[i] <= '9' )
				{
					lastNumberIndex = i+1;
					break;
				}
			}
			
			// Continuing the example, the postfix is "A" and the parameter string is "200x400".
			sPostfix = sParameterString.Substring(lastNumberIndex);
			sParameterString = sParameterString.Substring(0, lastNumberIndex);
		}
		
        /// <summary>
        /// Checks whether a size string such as "200x400" matches the grid values row by row; extra
        /// parts beyond the row count are ignored.
        /// </summary>
        private bool CheckDataIsEqualName(string sParameter)
        {
            // Splits on lowercase 'x' only, so "200X400" stays one part.
            string[] parameterArray = sParameter.Split('x');

            // Fewer parts than rows cannot match, so the result is false.
            if ( parameterArray.Length < dgViewPrecastParameter.Rows.Count)
            {
                return false;
            }

            //与对话框中修改的结果一致
            for (int i = 0; i < dgViewPrecastParameter.Rows.Count; i++)
            {
                string sDataInDlg = dgViewPrecastParameter.Rows[i].Cells[1].Value.ToString();
                // Text that differs is compared again as numbers; e.g. "200" and "200.0" both give
                // 200 and count as equal.
                if (parameterArray[i] != sDataInDlg)
                {
                    double tmp1 = 0;
                    if (!double.TryParse(parameterArray[i], out tmp1))
                    {
                        tmp1 = 0;
                    }
                    double tmp2 = 0;
                    if (!double.TryParse(sDataInDlg, out tmp2))
                    {
                        tmp2 = 0;
                    }
                    // Parts that do not parse count as 0, so two non-numeric values compare equal
                    // here.
                    if (Math.Abs(tmp1 - tmp2) >= 0.00001)
                    {
                        return false;
                    }
                }
            }

            return true;
        }
		
		/// <summary>
		/// Builds a type name from the grid values joined by 'x' between prefix and postfix, and
		/// also writes it into the rename box.
		/// </summary>
		private string CreateFamilySymbolNameByParameter(string sPrefix,  string sPostfix)
		{
			string sNewParameter = "";
			if( dgViewPrecastParameter.Rows.Count > 0 )
			{
				sNewParameter = sPrefix;
				// All rows but the last are followed by 'x'; e.g. prefix "B", rows 200 and 400,
				// postfix "A" give "B200x400A".
				for( int i = 0; i < dgViewPrecastParameter.Rows.Count-1; i++ )
				{
                    sNewParameter += CyriLin.String.TrimEndDecimal0(dgViewPrecastParameter.Rows[i].Cells[1].Value.ToString().Trim());
					sNewParameter += "x";
				}
                sNewParameter += CyriLin.String.TrimEndDecimal0(dgViewPrecastParameter.Rows[dgViewPrecastParameter.Rows.Count - 1].Cells[1].Value.ToString().Trim());

                sNewParameter += sPostfix;
			}

            // With an empty grid the rename box is cleared and the prefix and postfix are dropped.
            tbxParameterName.Text = sNewParameter;
            return sNewParameter;
        }


        //加载事件
        private void FormPrecastInput_Load(object sender, EventArgs e)
        {
            // The combo boxes are filled here instead of in the constructor, so the handlers run
            // on controls that already exist.
            FullFillFamilyAndSymbolComboBox();
        }
		
		//替换按钮
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Needs a family selected; with no item selected this index lookup throws.
            String familyName     = (string)cbxFamily.Items[cbxFamily.SelectedIndex];

            String familyTypeName = tbxParameterName.Text;

            // The table stores a parameter name per family; the pair of parameter name and type
            // name identifies an existing entry.
            string parameterName = m_paramTable.GetParameterNameFromFamilyName(familyName);
            int    paramSectIndex = m_paramTable.Find(parameterName, familyTypeName);
            if (paramSectIndex >= 0 && paramSectIndex < m_paramTable.GetRecordCount())
            {
                // A match counts as a duplicate only when it is a valid record index.
                if (m_bModified)
                {
                    // When editing and the pair is unchanged from the original, the match is the
                    // row being edited, so saving continues without asking.
                    if (familyName != this.m_lastFamilyName || familyTypeName != this.m_lastFamilySymbolName)
                    {
                        DialogResult dialogResult = MessageBox.Show("当前参数表中已存在这个参数，需要将参数表中当前选中行对应的装配式实例全部替换为这个吗？\n如您选择[确定]，则除替换外，当前选中行将被删除。", "提示", MessageBoxButtons.OKCancel);
                        if (dialogResult != System.Windows.Forms.DialogResult.OK)
                        {
                            return;
                        }
                    }
                }
                else
                {
                    // When adding a new entry, any existing pair blocks it and the dialog stays
                    // open for another name.
                    MessageBox.Show("当前参数表中已存在这个参数，请修改!");
                    return;
                }
            }

            // The type is written to the document only once the entry is accepted, so a refused
            // entry leaves the document's types as they were.
            bool bRes = SaveDataToFamilySymbol();

            // On a failed save the dialog stays open and the return fields are not set.
            if (!bRes)
            {
                return;
            }
          
            // The family name is returned as listed in the combo; the caller gets no parameter
            // name here.
            this.m_retFamilyName = familyName;
			this.m_retFamilySymbolName = familyTypeName;

            // Setting DialogResult on a modal form already ends it; Close follows.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;


            this.Close();
        }

        /// <summary>
        /// Returns Cancel without touching the document or the return fields.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            //取消改变
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

		//改变族，即类型
        private void cbxFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
			// Rebuilding the type list clears its selection, so the index assignment below always
			// sets a new one.
			string sFamilyName = (string)cbxFamily.Items[cbxFamily.SelectedIndex];
			GetFamilySymbolNames(sFamilyName);

            int iIndex;
            //如果是最初是原来那个家族,选定之前的类型，否则就选从头开始的类型id
            if (m_lastFamilyName != null && sFamilyName == this.m_lastFamilyName)
            {
                // Returns to the original type only when the original family is chosen again; any
                // other family starts at its first type.
                iIndex = FindFamilySymbolInComboBox(m_lastFamilySymbolName);
            }
            else
            {
                iIndex = 0;
            }
            cbxFamilySymbol.SelectedIndex = iIndex;
        }
		
		//改变族类型，如果是预置族，需要设置截面控制单位
        private void cbxFamilySymbol_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The table type and family decide where grid rows come from: the type itself, preset
            // names with the type's values, or preset defaults.
            string sFamilyName       = (string)cbxFamily.Items[cbxFamily.SelectedIndex];
			string sFamilySymbolName = (string)cbxFamilySymbol.Items[cbxFamilySymbol.SelectedIndex];


            EGSPrecastParamType paramType = TGsGlobal.Application.DefaultPrecastParamFamilyDataMangager.GetSectionType(m_paramTable.Type, sFamilyName);
            if (paramType == EGSPrecastParamType._UNKNOWN)
            {
                // A non-preset family must already be in the document for its parameters to be
                // read.
                GetParameterFromFamilySymbol(sFamilyName, sFamilySymbolName);
            }
            else
            {
                FamilySymbol familySymbol = TGsGlobal.FindCurDocFamilySymbol(BuiltInCategory.OST_GenericModel, sFamilyName, sFamilySymbolName);
                if (familySymbol != null)
                {
                    this.GetParameterFromGsInnerFamilySymbol(paramType, sFamilyName, sFamilySymbolName);
                }
                else
                {
                    // A preset whose type is not loaded yet shows the preset defaults;
                    // SaveDataToFamilySymbol loads the family when OK is pressed.
                    GetDefaultSectionParameter(paramType);
                }
            }

            // Replaces anything typed in the rename box with the selected type's name.
            tbxParameterName.Text = sFamilySymbolName;
			SetThumbnail(sFamilyName, sFamilySymbolName);
        }
		
		//载入族
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // The dialog starts in the table's default family folder.
            OpenFileDialog openFileDialog            = new OpenFileDialog();
            openFileDialog.InitialDirectory          = m_paramTable.DefaultfamilyDirectory;
            openFileDialog.Multiselect               = false;
            // With no Filter set, any file can be picked; FamilyFileIsValid is what rejects files
            // that are not Generic Model families.
            openFileDialog.DefaultExt                = "rfa";

            if (openFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // The check runs before loading, so a rejected file leaves the active document
            // unchanged.
            if (!this.FamilyFileIsValid(openFileDialog.FileName))
            {
                return;
            }

			Family family = null;
			// When loading fails the lists stay as they were and nothing is shown.
			if( TGsGlobal.GetDocument().LoadFamily(openFileDialog.FileName, out family) == false )
			{
				//载入族失败
				return;
			}

            //将新增的族加到搜索列表中
            cbxFamily.Items.Add(family.Name);
            // Selecting the new item raises cbxFamily_SelectedIndexChanged, which fills the type
            // list, grid and preview for the loaded family.
            cbxFamily.SelectedIndex = cbxFamily.Items.Count-1;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Frees designer components, then lets the base form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        { //必须要有

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        //必须要有

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPrecastInput));
            this.dgViewPrecastParameter = new System.Windows.Forms.DataGridView();
            this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pbxPrecast = new System.Windows.Forms.PictureBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.cbxFamilySymbol = new System.Windows.Forms.ComboBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.cbxFamily = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tbxParameterName = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.dgViewPrecastParameter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxPrecast)).BeginInit();
            this.SuspendLayout();
            // 
            // dgViewPrecastParameter
            // 
            this.dgViewPrecastParameter.AllowUserToAddRows = false;
            this.dgViewPrecastParameter.AllowUserToDeleteRows = false;
            this.dgViewPrecastParameter.AllowUserToResizeColumns = false;
            this.dgViewPrecastParameter.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgViewPrecastParameter.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgViewPrecastParameter.ColumnHeadersHeight = 26;
            this.dgViewPrecastParameter.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgViewPrecastParameter.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnName,
            this.ColumnValue});
            this.dgViewPrecastParameter.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgViewPrecastParameter.Location = new System.Drawing.Point(12, 104);
            this.dgViewPrecastParameter.MultiSelect = false;
            this.dgViewPrecastParameter.Name = "dgViewSectParameter";
            this.dgViewPrecastParameter.RowHeadersVisible = false;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgViewPrecastParameter.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dgViewPrecastParameter.RowTemplate.Height = 23;
            this.dgViewPrecastParameter.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgViewPrecastParameter.Size = new System.Drawing.Size(213, 259);
            this.dgViewPrecastParameter.TabIndex = 4;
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
            // pbxPrecast
            // 
            this.pbxPrecast.Image = ((System.Drawing.Image)(resources.GetObject("pbxSection.Image")));
            this.pbxPrecast.Location = new System.Drawing.Point(231, 104);
            this.pbxPrecast.Name = "pbxSection";
            this.pbxPrecast.Size = new System.Drawing.Size(200, 260);
            this.pbxPrecast.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbxPrecast.TabIndex = 2;
            this.pbxPrecast.TabStop = false;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(97, 379);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 9;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(242, 379);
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
            this.btnBrowse.TabIndex = 6;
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
            this.label2.Size = new System.Drawing.Size(71, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "名称(类型):";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "类型(族):";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 77);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 11;
            this.label3.Text = "重命名为：";
            // 
            // tbxParameterName
            // 
            this.tbxParameterName.Location = new System.Drawing.Point(113, 74);
            this.tbxParameterName.Name = "tbxParameterName";
            this.tbxParameterName.Size = new System.Drawing.Size(234, 21);
            this.tbxParameterName.TabIndex = 12;
            // 
            // FormPrecastInput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(442, 418);
            this.Controls.Add(this.tbxParameterName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbxFamilySymbol);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.cbxFamily);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.pbxPrecast);
            this.Controls.Add(this.dgViewPrecastParameter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPrecastInput";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "装配式参数输入";
            this.Load += new System.EventHandler(this.FormPrecastInput_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgViewPrecastParameter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxPrecast)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
