using PrivoNia;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
namespace PrivoNia
{
	public partial class FormWriteRENVEVELTunnel : System.Windows.Forms.Form
	{
		public FormWriteRENVEVELTunnel()
		{
			this.InitializeComponent();
		}

		private bool GetCurrentGsPrjPath(ref string sFileName)
		{
			try
			{
				StreamReader reader = new StreamReader("c:\\renvevel\\renvevel.pat", Encoding.Default);
				if (reader == null)
				{
					sFileName = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\GSProject\\TunnelProject1.prj";
				}
				else
				{
					sFileName = reader.ReadLine();
				}
				reader.Close();
			}
			catch (Exception)
			{
				sFileName = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\GSProject\\TunnelProject1.prj";
			}
			bool result;
			if (string.IsNullOrWhiteSpace(sFileName))
			{
				sFileName = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\GSProject\\TunnelProject1.prj";
			}
			if (!File.Exists(sFileName))
			{
				Directory.CreateDirectory(Path.GetDirectoryName(sFileName));
				CssCadInterface.InitRENVEVEL(sFileName);
			}
			result = true;
			return result;
		}

		public bool Initialize()
		{
			bool result;
			if (!this.GetCurrentGsPrjPath(ref this.m_sPrjFileName))
			{
				result = false;
			}
			else if (!this.GetTunnelLayerInfoFromRevitProject() && !this.GetMetroSationLayerInfoFromRevit())
			{
				result = false;
			}
			else
			{
				this.TorneNoSectDataByFamilyInfo();
				this.AddFamilyTreeViewInfo();
				this.InitTabParas();
				result = true;
			}
			return result;
		}

		private bool TorneNoSectDataByFamilyInfo()
		{
			bool result = false;
			GsSectData currentGsSectData = default(GsSectData);
			this.m_BeamGsSectData.RemoveRange(0, this.m_BeamGsSectData.Count<GsSectData>());
			this.m_ColGsSectData.RemoveRange(0, this.m_ColGsSectData.Count<GsSectData>());
			for (int i = 0; i < this.m_BeamFamilySymbolsList.Count<FamilySymbol>(); i++)
			{
				currentGsSectData = this.GetGsSectDataFromINIByFamSym(ref result, this.m_BeamFamilySymbolsList[i]);
				if (result)
				{
					this.m_BeamGsSectData.Add(currentGsSectData);
				}
				else
				{
					currentGsSectData = this.GetGSSectDataFromFamSym(this.m_BeamFamilySymbolsList[i]);
					this.m_BeamGsSectData.Add(currentGsSectData);
				}
			}
			for (int j = 0; j < this.m_ColFamilySymbolsList.Count<FamilySymbol>(); j++)
			{
				currentGsSectData = this.GetGsSectDataFromINIByFamSym(ref result, this.m_ColFamilySymbolsList[j]);
				if (result)
				{
					this.m_ColGsSectData.Add(currentGsSectData);
				}
				else
				{
					currentGsSectData = this.GetGSSectDataFromFamSym(this.m_ColFamilySymbolsList[j]);
					this.m_ColGsSectData.Add(currentGsSectData);
				}
			}
			return true;
		}

		private ArrayList GetParamNameFromFamSym(FamilySymbol familySym)
		{
			ArrayList arrayList = new ArrayList();
			familySym.Family.Name.ToString();
			familySym.Name.ToString();
			ParameterSetIterator parameterSetIterator = familySym.Parameters.ForwardIterator();
			while (parameterSetIterator.MoveNext())
			{
				Parameter parameter = parameterSetIterator.Current as Parameter;
				if (!parameter.Definition.Name.Equals("注释记号") && !parameter.Definition.Name.Equals("型号") && !parameter.Definition.Name.Equals("制造商") && !parameter.Definition.Name.Equals("类型注释") && !parameter.Definition.Name.Equals("URL") && !parameter.Definition.Name.Equals("说明") && !parameter.Definition.Name.Equals("部件代码") && !parameter.Definition.Name.Equals("类型标记") && !parameter.Definition.Name.Equals("成本") && !parameter.Definition.Name.Equals("部件说明") && !parameter.Definition.Name.Equals("OmniClass 编号") && !parameter.Definition.Name.Equals("OmniClass 标题"))
				{
					arrayList.Add(parameter.Definition.Name.Trim());
				}
			}
			return arrayList;
		}

		private GsSectData GetGsSectDataFromINIByFamSym(ref bool bForm, FamilySymbol familySym)
		{
			bForm = false;
			string lppName = familySym.Family.Name.ToString();
			string lpKeyName = familySym.Name.ToString();
			int nSize = 10;
			StringBuilder sbReturn = new StringBuilder(nSize);
			GsSectData result = default(GsSectData);
			CyriLin.OS.SysGSGetPrivateProfileString(lppName + lpKeyName, "b", "", sbReturn, nSize, "C:/Windows/PrivoNiaSect.ini");
			if (sbReturn != null && sbReturn.ToString() != "")
			{
				bForm = true;
				result.fB = float.Parse(sbReturn.ToString());
			}
			CyriLin.OS.SysGSGetPrivateProfileString(lppName + lpKeyName, "h", "", sbReturn, nSize, "C:/Windows/PrivoNiaSect.ini");
			if (sbReturn != null && sbReturn.ToString() != "")
			{
				bForm = true;
				result.fH = float.Parse(sbReturn.ToString());
			}
			CyriLin.OS.SysGSGetPrivateProfileString(lppName + lpKeyName, "u", "", sbReturn, nSize, "C:/Windows/PrivoNiaSect.ini");
			if (sbReturn != null && sbReturn.ToString() != "")
			{
				bForm = true;
				result.fU = float.Parse(sbReturn.ToString());
			}
			CyriLin.OS.SysGSGetPrivateProfileString(lppName + lpKeyName, "d", "", sbReturn, nSize, "C:/Windows/PrivoNiaSect.ini");
			if (sbReturn != null && sbReturn.ToString() != "")
			{
				bForm = true;
				result.fD = float.Parse(sbReturn.ToString());
			}
			CyriLin.OS.SysGSGetPrivateProfileString(lppName + lpKeyName, "f", "", sbReturn, nSize, "C:/Windows/PrivoNiaSect.ini");
			if (sbReturn != null && sbReturn.ToString() != "")
			{
				bForm = true;
				result.fF = float.Parse(sbReturn.ToString());
			}
			CyriLin.OS.SysGSGetPrivateProfileString(lppName + lpKeyName, "t", "", sbReturn, nSize, "C:/Windows/PrivoNiaSect.ini");
			if (sbReturn != null && sbReturn.ToString() != "")
			{
				bForm = true;
				result.fT = float.Parse(sbReturn.ToString());
			}
			CyriLin.OS.SysGSGetPrivateProfileString(lppName + lpKeyName, "u1", "", sbReturn, nSize, "C:/Windows/PrivoNiaSect.ini");
			if (sbReturn != null && sbReturn.ToString() != "")
			{
				bForm = true;
				result.fU1 = float.Parse(sbReturn.ToString());
			}
			CyriLin.OS.SysGSGetPrivateProfileString(lppName + lpKeyName, "d1", "", sbReturn, nSize, "C:/Windows/PrivoNiaSect.ini");
			if (sbReturn != null && sbReturn.ToString() != "")
			{
				bForm = true;
				result.fD1 = float.Parse(sbReturn.ToString());
			}
			CyriLin.OS.SysGSGetPrivateProfileString(lppName + lpKeyName, "f1", "", sbReturn, nSize, "C:/Windows/PrivoNiaSect.ini");
			if (sbReturn != null && sbReturn.ToString() != "")
			{
				bForm = true;
				result.fF1 = float.Parse(sbReturn.ToString());
			}
			CyriLin.OS.SysGSGetPrivateProfileString(lppName + lpKeyName, "t1", "", sbReturn, nSize, "C:/Windows/PrivoNiaSect.ini");
			if (sbReturn != null && sbReturn.ToString() != "")
			{
				bForm = true;
				result.fT1 = float.Parse(sbReturn.ToString());
			}
			CyriLin.OS.SysGSGetPrivateProfileString(lppName + lpKeyName, "fAngle", "", sbReturn, nSize, "C:/Windows/PrivoNiaSect.ini");
			if (sbReturn != null && sbReturn.ToString() != "")
			{
				bForm = true;
				result.fAngle = float.Parse(sbReturn.ToString());
			}
			CyriLin.OS.SysGSGetPrivateProfileString(lppName + lpKeyName, "chSectType", "", sbReturn, nSize, "C:/Windows/PrivoNiaSect.ini");
			if (sbReturn != null && sbReturn.ToString() != "")
			{
				bForm = true;
				result.chSectType = (byte)int.Parse(sbReturn.ToString());
			}
			return result;
		}

		public string m_sPrjFileName = "";

		public float m_fLayerZ;

		public int m_iLayerNo = 1;

		public int m_iNumJian = 1;

		private TreeNode[] m_tNBeamFamily;

		private TreeNode[] m_tNBeamFamilySymbols;

		private TreeNode[] m_tNColFamily;

		private TreeNode[] m_tNColFamilySymbols;

		public UIApplication m_revit;

		public Document m_Doc;

		public List<Family> m_ColFamilysList;

		public List<Family> m_BeamFamilysList;

		public List<FamilySymbol> m_ColFamilySymbolsList;

		public List<FamilySymbol> m_BeamFamilySymbolsList;

		public List<GsSectData> m_ColGsSectData;

		public List<GsSectData> m_BeamGsSectData;

		public List<LayerInfo> m_LayerInfos = new List<LayerInfo>();

		public bool m_bReadCol = true;

		public bool m_bReadBeam = true;

		public bool m_bReadAxis = true;

		public bool m_bReadWall = true;

		public bool m_bReadWallHole = true;

		public bool m_bReadSlab = true;

		private DataTable m_ComboxData = new DataTable();

		private ArrayList m_ArrComboxItems = new ArrayList();

		private GsSectData m_currentGsSectData;

		private string m_currentArrComboxValue;

		private int m_iCurentIndex;

		private int m_iGJType;

		private bool m_bOn = true;

		private ArrayList m_arrParaName = new ArrayList();

		public string m_sParameterName = "注释";

		private float m_fTopHeight;

		public TunnelExportGsModelParameter tunnelParameters;

		private string[] fileds = new string[]
		{
			"Kd",
			"Ner",
			"Nf",
			"Nw",
			"Nbase",
			"Nfix",
			"Mear"
		};

		private readonly Guid schemaId = new Guid("154F02C5-FACB-4311-960B-7450536D0604");

		private int nbase;

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Button btn_Cancel;

		private System.Windows.Forms.Button btn_OK;

		private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;

		private System.Windows.Forms.ContextMenuStrip contextMenuStrip_DbGrid;

		private System.Windows.Forms.ToolStripMenuItem 全选ToolStripMenuItem;

		private System.Windows.Forms.ToolStripMenuItem 全清ToolStripMenuItem;

		private System.Windows.Forms.ToolStripMenuItem 单数选ToolStripMenuItem;

		private System.Windows.Forms.ToolStripMenuItem 双数选ToolStripMenuItem;

		private System.Windows.Forms.ToolStripMenuItem 范围选ToolStripMenuItem;

		private System.Windows.Forms.ToolStripMenuItem 删除ToolStripMenuItem;

		private System.Windows.Forms.TabPage 截面匹配;

		private System.Windows.Forms.GroupBox groupBox7;

		private System.Windows.Forms.PictureBox pictureBox2;

		private System.Windows.Forms.GroupBox groupBox6;

		private System.Windows.Forms.PictureBox pictureBox1;

		private System.Windows.Forms.GroupBox groupBox5;

		private System.Windows.Forms.ComboBox materialCombox;

		private System.Windows.Forms.ComboBox sectComboBox;

		private System.Windows.Forms.DataGridView dataGridView2;

		private System.Windows.Forms.GroupBox groupBox4;

		private System.Windows.Forms.DataGridView dataGridView3;

		private System.Windows.Forms.GroupBox groupBox2;

		private System.Windows.Forms.TreeView treeView1;

		private System.Windows.Forms.TabPage 导出设置;

		private System.Windows.Forms.ProgressBar ProgressBarInfo;

		private System.Windows.Forms.Label LabProcessInfo;

		private System.Windows.Forms.GroupBox groupBox3;

		private System.Windows.Forms.Label label5;

		private System.Windows.Forms.DataGridView dgvLayerInfo;

		private System.Windows.Forms.GroupBox 导出构件;

		private System.Windows.Forms.CheckBox cbxGraphSlab;

		private System.Windows.Forms.CheckBox cbxGraphWallHole;

		private System.Windows.Forms.CheckBox cbxGraphWall;

		private System.Windows.Forms.CheckBox cbxGraphBeam;

		private System.Windows.Forms.CheckBox cbxGraphCol;

		private System.Windows.Forms.CheckBox cbxGraphAxis;

		private System.Windows.Forms.GroupBox groupBox1;

		private System.Windows.Forms.Button BtnBrowse;

		private System.Windows.Forms.Label label1;

		private System.Windows.Forms.TextBox tbxPrjFileName;

		private System.Windows.Forms.TabControl tabControl1;

		private System.Windows.Forms.TabPage tabParameters;

		private System.Windows.Forms.GroupBox groupBox11;

		private System.Windows.Forms.TextBox tbfMuz;

		private System.Windows.Forms.TextBox tbfMuy;

		private System.Windows.Forms.TextBox tbfMux;

		private System.Windows.Forms.Label label18;

		private System.Windows.Forms.Label label17;

		private System.Windows.Forms.Label label16;

		private System.Windows.Forms.GroupBox groupBox10;

		private System.Windows.Forms.GroupBox groupBox9;

		private System.Windows.Forms.TextBox tbfSlabSteel;

		private System.Windows.Forms.TextBox tbFJw;

		private System.Windows.Forms.TextBox tbFJwh;

		private System.Windows.Forms.TextBox tbFIw;

		private System.Windows.Forms.TextBox tbFJc;

		private System.Windows.Forms.TextBox tbFIc;

		private System.Windows.Forms.TextBox tbFJb;

		private System.Windows.Forms.TextBox tbFIb;

		private System.Windows.Forms.Label label10;

		private System.Windows.Forms.Label label9;

		private System.Windows.Forms.Label label15;

		private System.Windows.Forms.Label label14;

		private System.Windows.Forms.Label label13;

		private System.Windows.Forms.Label label12;

		private System.Windows.Forms.Label label11;

		private System.Windows.Forms.Label label8;

		private System.Windows.Forms.Label label7;

		private System.Windows.Forms.Label label6;

		private System.Windows.Forms.Label label4;

		private System.Windows.Forms.Label label19;

		private System.Windows.Forms.TextBox tbWaterHeight;

		private System.Windows.Forms.TextBox tbFloorLoad;

		private System.Windows.Forms.Label label3;

		private System.Windows.Forms.Label label2;

		private System.Windows.Forms.TextBox tbEarthHeight;

		private System.Windows.Forms.Label label20;

		private System.Windows.Forms.ToolTip toolTip1;

		private System.Windows.Forms.Label label21;

		private System.Windows.Forms.TextBox tbNw;

		private System.Windows.Forms.TextBox tbNf;

		private System.Windows.Forms.TextBox tbNer;

		private System.Windows.Forms.TextBox tbKd;

		private System.Windows.Forms.TextBox tbNaf;

		private System.Windows.Forms.Label label23;

		private System.Windows.Forms.Label label22;

		private System.Windows.Forms.TextBox tbEs;

		private System.Windows.Forms.TextBox tbEarthThick;

		private System.Windows.Forms.TextBox tbBaseMaxPress;

		private System.Windows.Forms.Label label24;

		private System.Windows.Forms.DataGridViewCheckBoxColumn 楼层选择;

		private System.Windows.Forms.DataGridViewTextBoxColumn 楼层名称;

		private System.Windows.Forms.DataGridViewTextBoxColumn 标准层号;

		private System.Windows.Forms.DataGridViewTextBoxColumn 层高;

		private System.Windows.Forms.DataGridViewTextBoxColumn 层底标高;

		private System.Windows.Forms.TextBox tbMear;

		private System.Windows.Forms.Label label25;

		private System.Windows.Forms.TextBox tbEarthSelfWeight;

		private System.Windows.Forms.Label label26;

		private System.Windows.Forms.TextBox tbWallGuardLoad;

		private System.Windows.Forms.TextBox tbInnerWallLiveLoad;

		private System.Windows.Forms.TextBox tbOutWallFloorLoad;

		private System.Windows.Forms.TextBox tbSlabGuardLoad;

		private System.Windows.Forms.TextBox tbLiveLoadOnTunnelTop;

		private System.Windows.Forms.TextBox tbLiveLoadOnTunnelBottom;

		private System.Windows.Forms.Label label32;

		private System.Windows.Forms.Label label31;

		private System.Windows.Forms.Label label30;

		private System.Windows.Forms.Label label29;

		private System.Windows.Forms.Label label28;

		private System.Windows.Forms.Label label27;

		private System.Windows.Forms.DataGridViewTextBoxColumn Column3;

		private System.Windows.Forms.DataGridViewTextBoxColumn Column4;

		private System.Windows.Forms.DataGridViewTextBoxColumn Column1;

		private System.Windows.Forms.DataGridViewComboBoxColumn parameterValue;
	}
}
