/*
 * Copies a drawing-habit file, which is INI-formatted text, into and out of several INI files.
 * These are steelize.ini and splot.ini in the Windows folder, their VirtualStore copies under the
 * user profile when the OS version is 6.1 or later, and the current project's .ini. Import reads
 * the file line by line and passes each section/key/value to WStates.WriteHabitToIni. It then
 * records the habit name, reloads the habit state and refreshes the form. Export saves the form
 * first, then copies habit sections and the WORKDRAWCTRL keys named by GetWorkDrawParamInSteelize
 * from each INI into the chosen file, with the project INI written last.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CyriLin;


namespace PrivoNia
{
		public partial class FormHabitSetting : System.Windows.Forms.Form
		{
			#region   图纸习惯设置

			#region   导入施工图习惯
			/// <summary>
			/// Imports a habit file that the user picks, then reloads the habit state so the title
			/// and controls show the new values.
			/// </summary>
			private void btnInHabit_Click(object sender, EventArgs e)
			{
				OpenFileDialog openFile1 = new OpenFileDialog();
				openFile1.Multiselect = false;
				openFile1.Title = "选择要导入的施工图习惯文件";
				openFile1.Filter = "所有文件(*.施工图习惯)|*.施工图习惯";
                string habitDir = TGsGlobal.Application.RenveVelDir + "\\gsplot\\施工图习惯";
                openFile1.InitialDirectory = habitDir;
                if (openFile1.ShowDialog() != DialogResult.OK)
					return;

				string HabitFile = openFile1.FileName;
				string iniPath = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
				string appdataSteelizeIni = iniPath + "\\steelize.ini";
				string appdataSplotIni = iniPath + "\\splot.ini";
				string winLocalSteelizeIni = "";
				string winLocalSplotIni = "";
				// VirtualStore paths are only built on OS version 6.1 or later; on older systems
				// they stay empty strings and are passed to WriteHabitToIni that way.
				if (Environment.OSVersion.Version >= new Version(6, 1))
				{
                    winLocalSteelizeIni = Environment.GetEnvironmentVariable("USERPROFILE");
					winLocalSteelizeIni = winLocalSteelizeIni + "\\AppData\\Local\\VirtualStore\\Windows\\steelize.ini";
					winLocalSplotIni = Environment.GetEnvironmentVariable("USERPROFILE");
					winLocalSplotIni = winLocalSplotIni + "\\AppData\\Local\\VirtualStore\\Windows\\splot.ini";
				}

                string projectIni = TGsGlobal.Application.GsPrjFullName() + ".ini";
				List<string> SplotHabitParams = new List<string> { "WORKDRAWCTRL", "DDWIDTH", "CDWIDTH", "SHOWFONT", "LAYERINFO" };
				List<string>  SteelizeHabitParams = new List<string> { "BSD", "SBSD", "SBSD", "COEF", "WSD", "CSD", "CHAO" };
				List<string> WorkDrawParamNames = GetWorkDrawParamInSteelize();
				string currentKey = "";
				// Encoding.Default is the system's default code page, so the Chinese section names
				// and values are read in that encoding.
				var SR = new StreamReader(HabitFile, Encoding.Default);
				string input = "";
				while ((input = SR.ReadLine()) !=null)
				{
					input = input.Trim();
					// Trimmed lines of two characters or fewer are skipped: blank lines are
					// dropped, and so is an entry like "x=" (length 2), while "[A]" or "x=1"
					// (length 3) pass.
					if (input.Length>2)
					{
						// A bracketed line sets the section used for every following key=value
						// line; pairs that come before any header go in with an empty section
						// name.
						if (input[0] == '[' && input[input.Length - 1] == ']')
							currentKey = input.Substring(1, input.Length - 2);
						else
						{
							// Splits at the first '=' only, so a value may itself contain '='.
							// Spaces around '=' are kept: "DDWIDTH = 5" gives key "DDWIDTH " and
							// value " 5". Lines without '=' are ignored.
							int i = input.IndexOf('=');
							if (i>=0)
							{
								string key = input.Substring(0, i);
								string Value = input.Substring(i + 1);
								TGsGlobal.WStates.WriteHabitToIni(currentKey, key, Value, SteelizeHabitParams, WorkDrawParamNames, appdataSteelizeIni, appdataSplotIni, winLocalSplotIni, winLocalSteelizeIni, projectIni);
							}
						}
					}
				}
				SR.Close();
				string habitname =	Path.GetFileNameWithoutExtension(HabitFile);
				// The habit name is the file name without extension, for example "标准" for
				// "标准.施工图习惯". It is stored in splot.ini before ReadHabitFromIni reloads the state
				// that the title reads.
				OS.SysGSWritePrivateProfileString("施工图习惯", "文件名", habitname, appdataSplotIni);
				TGsGlobal.WStates.ReadHabitFromIni();
				if (TGsGlobal.WStates.ShowParameter.sHabitName.Length==0)
					this.Text = "出图习惯设置";
				else
					this.Text = "出图习惯设置:" + TGsGlobal.WStates.ShowParameter.sHabitName;
				// Pushes the reloaded state back into the form's controls.
				ReadSetting();
				MessageBox.Show("导入施工图习惯\n" + HabitFile + "成功！", "提示");
			}
			#endregion


			#region   导出施工图习惯
			/// <summary>
			/// Exports the current settings to a habit file the user names.
			/// </summary>
			private void btnOutHabit_Click(object sender, EventArgs e)
			{
				// Settings are validated and written out by WriteSetting before any INI is read,
				// so the export reflects what the form shows.
				if (!CheckData())
					return;
				WriteSetting();
				SaveFileDialog saveFile1 = new SaveFileDialog();
				saveFile1.Title = "输入要导出的施工图习惯文件";
				saveFile1.Filter = "所有文件(*.施工图习惯)|*.施工图习惯";
                string habitDir = TGsGlobal.Application.RenveVelDir + "\\gsplot\\施工图习惯";
                saveFile1.InitialDirectory = habitDir;
                if (saveFile1.ShowDialog() != DialogResult.OK)
					return;
				string HabitFile = saveFile1.FileName;
				string iniPath = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
				string stpath = iniPath + "\\splot.ini";
				string stthpath = iniPath + "\\steelize.ini";
				List<string> SplotHabitParams = new List<string> { "WORKDRAWCTRL", "DDWIDTH", "CDWIDTH", "SHOWFONT", "LAYERINFO" };
				List<string>  SteelizeHabitParams = new List<string> { "BSD", "SBSD", "SBSD", "COEF", "WSD", "CSD", "CHAO" };
				// Writes empty values for these WorkDrawCtrl keys in splot.ini before that file is
				// copied into the habit file.
				OS.SysGSWritePrivateProfileString("WorkDrawCtrl", "SLABINTERSTRS", "", stpath);
				OS.SysGSWritePrivateProfileString("WorkDrawCtrl", "SLABDIAMSTRS", "", stpath);
				OS.SysGSWritePrivateProfileString("WorkDrawCtrl", "SLABTHICKS", "", stpath);
				OS.SysGSWritePrivateProfileString("WorkDrawCtrl", "SLABBOTTOMSTEELS", "", stpath);
				OS.SysGSWritePrivateProfileString("WorkDrawCtrl", "SLABHSFORFILL", "", stpath);
				OS.SysGSWritePrivateProfileString("WorkDrawCtrl", "SLABFILLS", "", stpath);
				OS.SysGSWritePrivateProfileString("WorkDrawCtrl", "SLABTSFORFILL", "", stpath);
				OS.SysGSWritePrivateProfileString("WorkDrawCtrl", "SLABTFILLS", "", stpath);
				OS.SysGSWritePrivateProfileString("WorkDrawCtrl", "MIRRORBEAMNO", "", stpath);
				OS.SysGSWritePrivateProfileString("WorkDrawCtrl", "MIRRORBEAMNOAFTER", "", stpath);
				OS.SysGSWritePrivateProfileString("WorkDrawCtrl", "DJMGCOLORSAMEAS", "", stpath);
				// SplotHabitParams lists the section names handed to WriteIniFileToHabit for
				// splot.ini.
				TGsGlobal.WStates.WriteIniFileToHabit(HabitFile, stpath, SplotHabitParams);
				// The same blanking and copy is repeated for the VirtualStore splot.ini; stpath is
				// reused for that path.
				if (Environment.OSVersion.Version >= new Version(6, 1))
				{
                    stpath = Environment.GetEnvironmentVariable("USERPROFILE");
					stpath = stpath + "\\AppData\\Local\\VirtualStore\\Windows\\splot.ini";
					OS.SysGSWritePrivateProfileString("WorkDrawCtrl", "SLABINTERSTRS", "", stpath);
					OS.SysGSWritePrivateProfileString("WorkDrawCtrl", "SLABDIAMSTRS", "", stpath);
					OS.SysGSWritePrivateProfileString("WorkDrawCtrl", "SLABTHICKS", "", stpath);
					OS.SysGSWritePrivateProfileString("WorkDrawCtrl", "SLABBOTTOMSTEELS", "", stpath);
					OS.SysGSWritePrivateProfileString("WorkDrawCtrl", "SLABHSFORFILL", "", stpath);
					OS.SysGSWritePrivateProfileString("WorkDrawCtrl", "SLABFILLS", "", stpath);
					OS.SysGSWritePrivateProfileString("WorkDrawCtrl", "SLABTSFORFILL", "", stpath);
					OS.SysGSWritePrivateProfileString("WorkDrawCtrl", "SLABTFILLS", "", stpath);
					OS.SysGSWritePrivateProfileString("WorkDrawCtrl", "MIRRORBEAMNO", "", stpath);
					OS.SysGSWritePrivateProfileString("WorkDrawCtrl", "MIRRORBEAMNOAFTER", "", stpath);
					OS.SysGSWritePrivateProfileString("WorkDrawCtrl", "DJMGCOLORSAMEAS", "", stpath);
					TGsGlobal.WStates.WriteIniFileToHabit(HabitFile, stpath, SplotHabitParams);
				}
				// steelize.ini is copied with the steelize section list after the splot sources.
				TGsGlobal.WStates.WriteIniFileToHabit(HabitFile, stthpath, SteelizeHabitParams);
				List<string> WorkDrawParamNames = GetWorkDrawParamInSteelize();
				// The buffer holds 255 characters and 254 is passed as its size. A return of 0
				// means the key is missing or its value is empty, so such keys are not written to
				// the habit file.
				StringBuilder b = new StringBuilder(255);
				foreach (string par in WorkDrawParamNames)
				{
					if (OS.SysGSGetPrivateProfileString("WORKDRAWCTRL", par, null, b, 254, stthpath) != 0)
						OS.SysGSWritePrivateProfileString("WORKDRAWCTRL", par, b.ToString(), HabitFile);
				}
				// The VirtualStore steelize.ini is read after the Windows-folder one. Any
				// WORKDRAWCTRL key it holds is written to the habit file again with its value.
				if (Environment.OSVersion.Version >= new Version(6, 1))
				{
					stthpath = Environment.GetEnvironmentVariable("USERPROFILE");
					stthpath = stthpath + "\\AppData\\Local\\VirtualStore\\Windows\\steelize.ini";
					TGsGlobal.WStates.WriteIniFileToHabit(HabitFile, stthpath, SteelizeHabitParams);
					foreach (string par in WorkDrawParamNames)
					{
						if (OS.SysGSGetPrivateProfileString("WORKDRAWCTRL", par, null, b, 254, stthpath) != 0)
							OS.SysGSWritePrivateProfileString("WORKDRAWCTRL", par, b.ToString(), HabitFile);
					}
				}

				// The project INI is the last source, so its WORKDRAWCTRL values are the final
				// ones written for the keys it contains.
				string prjpath = TGsGlobal.Application.GsPrjFullName() + ".ini";
				TGsGlobal.WStates.WriteIniFileToHabit(HabitFile, prjpath, SteelizeHabitParams);
				foreach (string par in WorkDrawParamNames)
				{
					if (OS.SysGSGetPrivateProfileString("WORKDRAWCTRL", par, null, b, 254, prjpath) != 0)
						OS.SysGSWritePrivateProfileString("WORKDRAWCTRL", par, b.ToString(), HabitFile);
				}
				MessageBox.Show("成功导出施工图习惯到\n" + HabitFile + "中！", "提示");
			}
			/// <summary>
			/// Returns a new list on each call naming the WORKDRAWCTRL keys. Export copies exactly
			/// these keys from each steelize-style source, and import passes the same list to
			/// WriteHabitToIni, so adding a name here affects both directions.
			/// </summary>
			private List<string> GetWorkDrawParamInSteelize()
			{
				List<string> result = new List<string> { "MAJORMINHOOP", "SECONDMINHOOP", "MINMAJORDIAM", "MAJORHOOPJM", "MAJORSAMEBOTTOMSTEELDIAM", "SECONDSAMEBOTTOMSTEELDIAM", "MGMINNUM", "MGMAXNUM", "MAXTOPDIAMFOR200WALL", "MAXBOTTOMDIAMFOR200WALL",
											 "FRAMEJMMAXINTERVAL", "DJMINDIAMETER", "MAJORTWOINTERVAL", "BEAMBOTTOMCRACKFOROTHER", "JUDGEXBLENDH", "JLSTEELDIAM", "XBDENSITYLINTERVAL", "SECONDONCOLWALLJM",  "MAJORDENSITYINTERVALINTEGER",
											 "BEAMDENSITYDIFF", "EDGEBEAMNWAIST", "SECONDTHROUGHMAXLEN",  "MERGEBEAMFORSECT", "BEAM300THREE", "BEAMSTEELTWOCLASS", "BEAM300DENSITYMINNUM",  "XBSECONDDENSITYINTERVAL",
											 "BEAM350THREE",  "COMPJJBEAMLA",  "XBLFIRSTROWMORETHANINNER", "DENSITYINTERFORMINDIAM",  "NoFlangeHornComp",  "JUDGESTRAITFORSATWEAPR",  "CROSSBEAMMODWALLLEN", "WALLHORNTODENSITY", "STRAITDENSITYFORWIDE300",
											 "NONSHADOWTOSHADOWLENGTH",   "IDENSITY",  "COLMINHOOP",  "COL200INTER",  "COLSTEELCLASSFORSAMESECT",  "COLDENSITYBRANCHDIST", "COLNONJMINTEGER",   "SLABEDGE",   "SLABBOTTOM",   "SIMPLEMINAG",   "SLABSREINLENFORL0",   "SLABEDGEBOUNDAUTOJUDGE",   "SLABDELTBOUNDAUTOJUDGE",
											 "EDGETHROUGHMINDIST",   "RECTSLABCOMPFORARANGE",   "SINGLESLABBREIN",   "MINSREINLEN",   "GZCOLMAXSIZE",   "DELTFORSIMPLE",   "MINSREINSTRETCHLEN",   "THICKSLABEDGEREINFTHROUGH",   "INCRBEAMSTEEL",   "INCRBEAMSTEELFORFLEX",   "COLTWOCLASSHOOP",
											 "JXYXCOL",   "COMPCOLNODE",   "SLABHEIGH",   "SLABTWOCLASSHOOP",   "MAXSLABEDGELEN",   "COMPSLABCRACKFLEX",   "THROUGHPROOF",   "SECONDTHROUGHMAXDIAM",   "MAXPROOFCRACK",
											 "MAXOTHERCRACK",   "SLABEDGELENSTEP", "ONLYONESREIN", "BEAMI6AS65",   "SLABI6AS65",  "COLI6AS65",  "WALLI6AS65",  "ACOLTWOAPULL",  "SLABREINFSORT",  "SATWEBEAMASFORPK", "COLNODOWNTOUPSORT", "COLNOLEFTTORIGHTSORT",
											 "WALLNODOWNTOUPSORT", "WALLNOLEFTTORIGHTSORT", "MAJORNODOWNTOUPSORT", "MAJORNOLEFTTORIGHTSORT", "SECONDNODOWNTOUPSORT", "SECONDNOLEFTTORIGHTSORT", "XYBEAMPRIORITY", "SLABNODOWNTOUPSORT", "SLABNOLEFTTORIGHTSORT", "XBLBOTTOMSTEEL",
											 "WAISTMINDIAM",   "BEAMHFORACOL",   "MAJORSTEELSAMEDIAM",   "SECONDSTEELSAMEDIAM", "THROUGHLARGESHORTSTEEL"
										   };
		 
		
				return result;
			}
			#endregion



			/// <summary>
			/// Standard form disposal: on an explicit Dispose the designer's components container
			/// is released, and base.Dispose runs in every case.
			/// </summary>
			protected override void Dispose(bool disposing)
			{
				if (disposing && (components != null))
				{
					components.Dispose();
				}
				base.Dispose(disposing);
			}
			#endregion
		}
}
