/*
 * Holds one drawing group's element tables: continuous beams, columns, walls, slabs, forces and
 * titles, each kept in its own linked list. It converts coordinates between model units and Revit
 * internal units through a shared scale and offsets. It reads and writes the project-wide
 * information file (.PFD) into the global TGsGlobal.WStates. LoadGraph loads the per-layer wall,
 * work-drawing, beam and column files in a fixed order, then links the loaded items together.
 * Every load failure calls DeleteAll, so a partly loaded group is discarded.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PrivoNiaTools;
using System;
using System.IO;
using System.Windows.Forms;

namespace PrivoNia
{
	public partial class TWGraphGroup : TWGraph
	{
		/// <summary>
		/// Revit command context and active document; the finalizer clears the document reference.
		/// </summary>
		public ExternalCommandData m_commandData;
		public UIDocument m_activeUIDocument;
		public short m_iPorportion;
		public float m_fMaxsizeX;
		public float m_fMaxsizeY;
		public float m_fMinsizeX;
		public float m_fMinsizeY;
		/// <summary>
		/// Main and secondary continuous-beam tables, filled by LoadBeamTable from the two sections
		/// of a layer's .L file.
		/// </summary>
		public TLinkedList<TGBContBeam> MajorTableHead;
		public TLinkedList<TGBContBeam> SecondTableHead;
		/// <summary>
		/// Continuous-column table filled by LoadColTable from the .PCT file; GetGBColumn searches
		/// it.
		/// </summary>
		public TLinkedList<TGBContColumn> ColumnTableHead;
		public TLinkedList<TGBACol> GBAColHead;
		public TLinkedList<TGBBranch> GBBranchHead;
		public TLinkedList<TContBeam> ContBeamHead;
		public TLinkedList<TColumnWall> ColWallHead;
		public TLinkedList<TContSlab> ContSlabHead;
		public TLinkedList<TWGraph> GraphHead;
		public TLinkedList<TWGraph> OrigAxisHead;
		public TLinkedList<TWGraph> WCPGraphHead;
		public TLinkedList<TColForce> ColForceHead;
		public TLinkedList<TWallForce> WallForceHead;
		public TLinkedList<TCrossPoint> CrossHead;
		public sbyte m_chCrossMode;
		public TDrawTitle DrawWorkTitle;
		public TDrawTitle WCPTitle;
		public TDrawTitle ColTableTitle;
		public TDrawTitle DetailDrawTitle;
		public TDrawTitle NatTableTitle;
		/// <summary>
		/// NatTableHead, DetailDrawHead, FColWallHead and BandTableHead are not allocated by this
		/// constructor, unlike the lists above.
		/// </summary>
		public TLinkedList<TGBNat> NatTableHead;
		public TLinkedList<TGBDD> DetailDrawHead;
		public TLinkedList<TFColumnWall> FColWallHead;
		public TLinkedList<TGBBrickBand> BandTableHead;
		public bool m_bHaveSteelBeam;
		public bool m_bHaveSteelCol;
		public short slabheigh;
		public short slabthick;
		public float slabdeltheigh;
		public sbyte mgnum;
		public sbyte mgtype;
		public sbyte mgdiameter;
		public sbyte djnum;
		public sbyte djtype;
		public sbyte djdiameter;
		public TLinkedList<SGraphLayer> m_pGraphLayerMan;
		public float m_fMomentRatio;
		public float xrot;
		public float yrot;
		public float arot;
		public float delxrot;
		public float delyrot;
		public float xmirror;
		public float ymirror;
		public float amirror;
		public sbyte m_chBeamType;
		/// <summary>
		/// Revit views kept for the beam and slab steel drawings, split into main and secondary
		/// beams along X and Y.
		/// </summary>
		public Autodesk.Revit.DB.View m_pBeamSteelView;
		public Autodesk.Revit.DB.View m_pMajorXBeamSteelView;
		public Autodesk.Revit.DB.View m_pMajorYBeamSteelView;
		public Autodesk.Revit.DB.View m_pSecondXBeamSteelView;
		public Autodesk.Revit.DB.View m_pSecondYBeamSteelView;
		public Autodesk.Revit.DB.View m_pSlabteelView;
		/// <summary>
		/// Offsets in Revit internal units. UserToDevice subtracts them after scaling, and
		/// DeviceToUser adds them back before unscaling.
		/// </summary>
		public double m_fOffsetX;
		public double m_fOffsetY;
		public double m_fOffsetZ;
		public TStrPos rightdowndes = new TStrPos();
		public TStrPos middowndes = new TStrPos();
		private string szCompSoft = "";
		public sbyte m_chFormWallSteelSize = 1;
		public bool m_bReDraw = true;
		public bool m_bTipReDraw = true;
		/// <summary>
		/// Number of Revit decimal feet in one meter (about 3.28084), used to scale every model
		/// coordinate into Revit internal units.
		/// </summary>
		public double m_fScaler = UnitUtils.Convert(1.0, DisplayUnitType.DUT_METERS, DisplayUnitType.DUT_DECIMAL_FEET);
		/// <summary>
		/// Sets graph type 22 and creates the element lists and titles, so the loaders and Set*
		/// passes can append and iterate without creating them first.
		/// </summary>
		public TWGraphGroup()
		{
			this.graphtype = 22;
			this.MajorTableHead = new TLinkedList<TGBContBeam>();
			this.SecondTableHead = new TLinkedList<TGBContBeam>();
			this.ColumnTableHead = new TLinkedList<TGBContColumn>();
			this.GBAColHead = new TLinkedList<TGBACol>();
			this.GBBranchHead = new TLinkedList<TGBBranch>();
			this.ContBeamHead = new TLinkedList<TContBeam>();
			this.ColWallHead = new TLinkedList<TColumnWall>();
			this.ContSlabHead = new TLinkedList<TContSlab>();
			this.GraphHead = new TLinkedList<TWGraph>();
			this.OrigAxisHead = new TLinkedList<TWGraph>();
			this.WCPGraphHead = new TLinkedList<TWGraph>();
			this.ColForceHead = new TLinkedList<TColForce>();
			this.WallForceHead = new TLinkedList<TWallForce>();
			this.CrossHead = new TLinkedList<TCrossPoint>();
			this.m_pGraphLayerMan = new TLinkedList<SGraphLayer>();
			this.DrawWorkTitle = new TDrawTitle();
			this.WCPTitle = new TDrawTitle();
			this.ColTableTitle = new TDrawTitle();
			this.DetailDrawTitle = new TDrawTitle();
			this.NatTableTitle = new TDrawTitle();
		}
		/// <summary>
		/// Runs on the garbage collector's finalizer thread: it drops the UI document reference and
		/// then calls DeleteAll.
		/// </summary>
		~TWGraphGroup()
		{
			this.m_activeUIDocument = null;
			this.DeleteAll();
		}
		/// <summary>
		/// Scales a model point into Revit feet and shifts it by the X/Y offsets. Example: with
		/// zero offsets, (2, 3) becomes about (6.562, 9.843).
		/// </summary>
		public void UserToDevice(float x, float y, ref double xx, ref double yy)
		{
			xx = (double)x * this.m_fScaler - this.m_fOffsetX;
			yy = (double)y * this.m_fScaler - this.m_fOffsetY;
		}
		/// <summary>
		/// Z counterpart of the point overload, using m_fOffsetZ.
		/// </summary>
		public void UserToDevice(float z, ref double zz)
		{
			zz = (double)z * this.m_fScaler - this.m_fOffsetZ;
		}
		/// <summary>
		/// Exact inverse of UserToDevice: adds the offsets back, then multiplies by 1/m_fScaler.
		/// The cast to float can lose precision on large coordinates.
		/// </summary>
		public void DeviceToUser(ref float x, ref float y, double xx, double yy)
		{
			double num = 1.0 / this.m_fScaler;
			x = (float)((xx + this.m_fOffsetX) * num);
			y = (float)((yy + this.m_fOffsetY) * num);
		}
		/// <summary>
		/// Inverse of the Z overload of UserToDevice.
		/// </summary>
		public void DeviceToUser(ref float z, double zz)
		{
			double num = 1.0 / this.m_fScaler;
			z = (float)((zz + this.m_fOffsetZ) * num);
		}
		/// <summary>
		/// Gets the current project file name from a fixed path file. It returns false after
		/// showing a message box when that file cannot be opened or when the path it holds does not
		/// exist.
		/// </summary>
		public bool GetCurrentGsPrjPath(ref string sFileName)
		{
			StreamReader streamReader = null;
			try
			{
				// Any exception from opening the reader, not only a missing file, goes to the same
				// message and a false result.
				streamReader = new StreamReader("c:\\renvevel\\renvevel.pat", System.Text.Encoding.Default);
			}
			catch (Exception)
			{
				MessageBox.Show("工程路径:c:\\renvevel\\renvevel.pat不存在，请先打开广厦主菜单并选择工程");
				return false;
			}
			// The whole file content, exactly as read, becomes the project file name.
			sFileName = streamReader.ReadToEnd();
			streamReader.Close();
			if (!File.Exists(sFileName))
			{
				MessageBox.Show("工程路径:" + sFileName + "不存在");
				return false;
			}
			return true;
		}
		/// <summary>
		/// Builds the .PFD name from the global project path and loads it with ReadInform. It
		/// returns false silently when the path is empty or has no dot. When the .PFD file is
		/// missing it shows a message box and returns false.
		/// </summary>
		public bool ReadAnInform()
		{
			string text = TGsGlobal.WStates.Path.FileName;
			if (text.Length == 0)
			{
				return false;
			}
			// Cuts at the last dot and replaces the extension, e.g. "D:\p\a.prj" becomes
			// "D:\p\a.PFD".
			int num = text.LastIndexOf(".");
			if (num < 0)
			{
				return false;
			}
			text = text.Substring(0, num);
			text += ".PFD";
			if (!File.Exists(text))
			{
				MessageBox.Show("工程路径:" + text + "不存在,请在平法配筋生成施工图");
				return false;
			}
			return this.ReadInform(text);
		}
		/// <summary>
		/// Reads the .PFD layout written by WriteInform, field by field in the same order and with
		/// the same binary types, into the global state. The stream is opened before the try, so an
		/// open failure reaches the caller as an exception. Any read error after that shows its
		/// message and returns false.
		/// </summary>
		public bool ReadInform(string sFileName)
		{
			FileStream fileStream = new FileStream(sFileName, FileMode.Open, FileAccess.Read);
			BinaryReader binaryReader = new BinaryReader(fileStream);
			try
			{
				// Skips the 30-byte header string written by WriteInform; its content is not
				// checked.
				CyriLin.ReadString(binaryReader, 30, null);
				TGsGlobal.WStates.GeneralInform.totalfloornum = binaryReader.ReadInt16();
				TGsGlobal.WStates.GeneralInform.x_minsize = binaryReader.ReadSingle();
				TGsGlobal.WStates.GeneralInform.y_minsize = binaryReader.ReadSingle();
				TGsGlobal.WStates.GeneralInform.x_maxsize = binaryReader.ReadSingle();
				TGsGlobal.WStates.GeneralInform.y_maxsize = binaryReader.ReadSingle();
				// Floor count sizes every per-floor array allocated below. The later counts index
				// these arrays, so a count above totalfloornum throws and ends in the catch.
				TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor = new short[(int)TGsGlobal.WStates.GeneralInform.totalfloornum];
				TGsGlobal.WStates.GeneralInform.BeamTable.geostdfloor = new short[(int)TGsGlobal.WStates.GeneralInform.totalfloornum];
				TGsGlobal.WStates.GeneralInform.WCP.geostdfloor = new short[(int)TGsGlobal.WStates.GeneralInform.totalfloornum];
				TGsGlobal.WStates.GeneralInform.ColSteel.geostdfloor = new short[(int)TGsGlobal.WStates.GeneralInform.totalfloornum];
				TGsGlobal.WStates.JJRelation = new TJJRelation[(int)TGsGlobal.WStates.GeneralInform.totalfloornum];
				TGsGlobal.WStates.GeneralInform.StdFloor.number = binaryReader.ReadInt16();
				// Each table below is stored as a short count followed by that many entries; a
				// zero or negative count reads no entries.
				short num = 0;
				while ((int)num < TGsGlobal.WStates.GeneralInform.StdFloor.number)
				{
					TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor[(int)num] = binaryReader.ReadInt16();
					num += 1;
				}
				TGsGlobal.WStates.GeneralInform.BeamTable.number = binaryReader.ReadInt16();
				num = 0;
				while ((int)num < TGsGlobal.WStates.GeneralInform.BeamTable.number)
				{
					TGsGlobal.WStates.GeneralInform.BeamTable.geostdfloor[(int)num] = binaryReader.ReadInt16();
					num += 1;
				}
				TGsGlobal.WStates.GeneralInform.WCP.number = binaryReader.ReadInt16();
				num = 0;
				while ((int)num < TGsGlobal.WStates.GeneralInform.WCP.number)
				{
					TGsGlobal.WStates.GeneralInform.WCP.geostdfloor[(int)num] = binaryReader.ReadInt16();
					num += 1;
				}
				TGsGlobal.WStates.GeneralInform.ColSteel.number = binaryReader.ReadInt16();
				num = 0;
				while ((int)num < TGsGlobal.WStates.GeneralInform.ColSteel.number)
				{
					TGsGlobal.WStates.GeneralInform.ColSteel.geostdfloor[(int)num] = binaryReader.ReadInt16();
					num += 1;
				}
				TGsGlobal.WStates.WorkDrawCtrl.sscad = binaryReader.ReadInt16();
				// The base flag is one signed byte: 1 means true, and any other value means false.
				if (binaryReader.ReadSByte() == 1)
				{
					TGsGlobal.WStates.WorkDrawCtrl.bBase = true;
				}
				else
				{
					TGsGlobal.WStates.WorkDrawCtrl.bBase = false;
				}
				// The jian values for all floors come first, then the tower values for all floors,
				// in two separate passes. WriteInform uses the same order.
				num = 0;
				while ((int)num < TGsGlobal.WStates.GeneralInform.totalfloornum)
				{
					TGsGlobal.WStates.JJRelation[(int)num].jian = binaryReader.ReadInt16();
					num += 1;
				}
				num = 0;
				while ((int)num < TGsGlobal.WStates.GeneralInform.totalfloornum)
				{
					TGsGlobal.WStates.JJRelation[(int)num].tower = binaryReader.ReadInt16();
					num += 1;
				}
				// jianheigh has room for totalfloornum entries, but only the numjian heights that
				// follow are read.
				TGsGlobal.WStates.jianheigh = new float[(int)TGsGlobal.WStates.GeneralInform.totalfloornum];
				TGsGlobal.WStates.numjian = binaryReader.ReadInt16();
				num = 0;
				while ((int)num < TGsGlobal.WStates.numjian)
				{
					TGsGlobal.WStates.jianheigh[(int)num] = binaryReader.ReadSingle();
					num += 1;
				}
				TGsGlobal.WStates.heighshow = binaryReader.ReadSByte();
				TGsGlobal.WStates.GeneralInform.frameantiquakelevel = binaryReader.ReadSByte();
				TGsGlobal.WStates.GeneralInform.discountcoef = binaryReader.ReadSingle();
				TGsGlobal.WStates.GeneralInform.beammainsteel = binaryReader.ReadInt16();
				TGsGlobal.WStates.GeneralInform.colmainsteel = binaryReader.ReadInt16();
				TGsGlobal.WStates.GeneralInform.wallmainsteel = binaryReader.ReadInt16();
				TGsGlobal.WStates.GeneralInform.beamdensity = binaryReader.ReadInt16();
				TGsGlobal.WStates.GeneralInform.coldensity = binaryReader.ReadInt16();
				TGsGlobal.WStates.GeneralInform.walldistribute = binaryReader.ReadInt16();
				TGsGlobal.WStates.GeneralInform.slabsteelclass = binaryReader.ReadInt16();
				TGsGlobal.WStates.GeneralInform.steelno = binaryReader.ReadInt16();
				TGsGlobal.WStates.GeneralInform.steelreinforcedno = binaryReader.ReadInt16();
				TGsGlobal.WStates.WorkDrawCtrl.colminhoop = binaryReader.ReadSByte();
				TGsGlobal.WStates.WorkDrawCtrl.coltwoclasshoop = binaryReader.ReadSByte();
				TGsGlobal.WStates.WorkDrawCtrl.bottomh = binaryReader.ReadSingle();
				TGsGlobal.WStates.WorkDrawCtrl.IDensity = binaryReader.ReadSByte();
				TGsGlobal.WStates.WorkDrawCtrl.oAColMaxSteelDist = binaryReader.ReadInt16();
				TGsGlobal.WStates.GeneralInform.chStructType = binaryReader.ReadSByte();
				// oThroughLayerNos and the three through-steel arrays are not allocated here, so
				// they must already exist in WorkDrawCtrl and be large enough for the counts read.
				TGsGlobal.WStates.WorkDrawCtrl.oSlabThroughLayerNum = binaryReader.ReadInt16();
				num = 0;
				while ((int)num < TGsGlobal.WStates.WorkDrawCtrl.oSlabThroughLayerNum)
				{
					TGsGlobal.WStates.WorkDrawCtrl.oThroughLayerNos[(int)num] = binaryReader.ReadInt16();
					num += 1;
				}
				TGsGlobal.WStates.WorkDrawCtrl.oThroughNum = binaryReader.ReadInt16();
				num = 0;
				// Each through-steel record is a type byte, a diameter byte and a short interval,
				// read in that order.
				while ((int)num < TGsGlobal.WStates.WorkDrawCtrl.oThroughNum)
				{
					TGsGlobal.WStates.WorkDrawCtrl.chThroughTypes[(int)num] = binaryReader.ReadSByte();
					TGsGlobal.WStates.WorkDrawCtrl.chThroughDiams[(int)num] = binaryReader.ReadSByte();
					TGsGlobal.WStates.WorkDrawCtrl.oThroughIntervals[(int)num] = binaryReader.ReadInt16();
					num += 1;
				}
				TGsGlobal.WStates.WorkDrawCtrl.chSlabI6As65 = binaryReader.ReadSByte();
				TGsGlobal.WStates.WorkDrawCtrl.chBeamI6As65 = binaryReader.ReadSByte();
				TGsGlobal.WStates.WorkDrawCtrl.chWallI6As65 = binaryReader.ReadSByte();
				TGsGlobal.WStates.WorkDrawCtrl.chColI6As65 = binaryReader.ReadSByte();
				// The concrete, mortar and brick tables are reallocated to totalfloornum entries
				// before their counts are read. Each entry pairs a floor number with a class
				// value.
				TGsGlobal.WStates.GeneralInform.ColConcreteClass.floornum = new short[(int)TGsGlobal.WStates.GeneralInform.totalfloornum];
				TGsGlobal.WStates.GeneralInform.ColConcreteClass.concreteclass = new sbyte[(int)TGsGlobal.WStates.GeneralInform.totalfloornum];
				TGsGlobal.WStates.GeneralInform.BeamConcreteClass.floornum = new short[(int)TGsGlobal.WStates.GeneralInform.totalfloornum];
				TGsGlobal.WStates.GeneralInform.BeamConcreteClass.concreteclass = new sbyte[(int)TGsGlobal.WStates.GeneralInform.totalfloornum];
				TGsGlobal.WStates.GeneralInform.SlabConcreteClass.floornum = new short[(int)TGsGlobal.WStates.GeneralInform.totalfloornum];
				TGsGlobal.WStates.GeneralInform.SlabConcreteClass.concreteclass = new sbyte[(int)TGsGlobal.WStates.GeneralInform.totalfloornum];
				TGsGlobal.WStates.GeneralInform.Mortar.floornum = new short[(int)TGsGlobal.WStates.GeneralInform.totalfloornum];
				TGsGlobal.WStates.GeneralInform.Mortar.intensityclass = new float[(int)TGsGlobal.WStates.GeneralInform.totalfloornum];
				TGsGlobal.WStates.GeneralInform.Brick.floornum = new short[(int)TGsGlobal.WStates.GeneralInform.totalfloornum];
				TGsGlobal.WStates.GeneralInform.Brick.intensityclass = new float[(int)TGsGlobal.WStates.GeneralInform.totalfloornum];
				TGsGlobal.WStates.GeneralInform.ColConcreteClass.number = binaryReader.ReadInt16();
				num = 0;
				while ((int)num < TGsGlobal.WStates.GeneralInform.ColConcreteClass.number)
				{
					TGsGlobal.WStates.GeneralInform.ColConcreteClass.floornum[(int)num] = binaryReader.ReadInt16();
					TGsGlobal.WStates.GeneralInform.ColConcreteClass.concreteclass[(int)num] = binaryReader.ReadSByte();
					num += 1;
				}
				TGsGlobal.WStates.GeneralInform.BeamConcreteClass.number = binaryReader.ReadInt16();
				num = 0;
				while ((int)num < TGsGlobal.WStates.GeneralInform.BeamConcreteClass.number)
				{
					TGsGlobal.WStates.GeneralInform.BeamConcreteClass.floornum[(int)num] = binaryReader.ReadInt16();
					TGsGlobal.WStates.GeneralInform.BeamConcreteClass.concreteclass[(int)num] = binaryReader.ReadSByte();
					num += 1;
				}
				TGsGlobal.WStates.GeneralInform.SlabConcreteClass.number = binaryReader.ReadInt16();
				num = 0;
				while ((int)num < TGsGlobal.WStates.GeneralInform.SlabConcreteClass.number)
				{
					TGsGlobal.WStates.GeneralInform.SlabConcreteClass.floornum[(int)num] = binaryReader.ReadInt16();
					TGsGlobal.WStates.GeneralInform.SlabConcreteClass.concreteclass[(int)num] = binaryReader.ReadSByte();
					num += 1;
				}
				TGsGlobal.WStates.GeneralInform.Mortar.number = binaryReader.ReadInt16();
				num = 0;
				while ((int)num < TGsGlobal.WStates.GeneralInform.Mortar.number)
				{
					TGsGlobal.WStates.GeneralInform.Mortar.floornum[(int)num] = binaryReader.ReadInt16();
					TGsGlobal.WStates.GeneralInform.Mortar.intensityclass[(int)num] = binaryReader.ReadSingle();
					num += 1;
				}
				TGsGlobal.WStates.GeneralInform.Brick.number = binaryReader.ReadInt16();
				num = 0;
				while ((int)num < TGsGlobal.WStates.GeneralInform.Brick.number)
				{
					TGsGlobal.WStates.GeneralInform.Brick.floornum[(int)num] = binaryReader.ReadInt16();
					TGsGlobal.WStates.GeneralInform.Brick.intensityclass[(int)num] = binaryReader.ReadSingle();
					num += 1;
				}
			}
			catch (Exception ex)
			{
				string message = ex.Message;
				binaryReader.Close();
				fileStream.Close();
				MessageBox.Show(message);
				return false;
			}
			binaryReader.Close();
			fileStream.Close();
			return true;
		}
		/// <summary>
		/// Writes the global state to the .PFD file named as in ReadAnInform, in exactly the order
		/// ReadInform expects. BinaryWriter picks each overload from the field's declared type, so
		/// changing a field's type changes the file layout.
		/// </summary>
		public bool WriteInform()
		{
			string text = TGsGlobal.WStates.Path.FileName;
			if (text.Length == 0)
			{
				return false;
			}
			int num = text.LastIndexOf(".");
			if (num < 0)
			{
				return false;
			}
			text = text.Substring(0, num);
			text += ".PFD";
			FileStream fileStream = new FileStream(text, FileMode.OpenOrCreate, FileAccess.Write);
			BinaryWriter binaryWriter = new BinaryWriter(fileStream);
			try
			{
				// Fixed 30-byte header string, which ReadInform reads and skips.
				CyriLin.WriteString(binaryWriter, "RENVEVEL10.0 2004.08.26", 30, null);
				binaryWriter.Write(TGsGlobal.WStates.GeneralInform.totalfloornum);
				binaryWriter.Write(TGsGlobal.WStates.GeneralInform.x_minsize);
				binaryWriter.Write(TGsGlobal.WStates.GeneralInform.y_minsize);
				binaryWriter.Write(TGsGlobal.WStates.GeneralInform.x_maxsize);
				binaryWriter.Write(TGsGlobal.WStates.GeneralInform.y_maxsize);
				// Every table is written as its count followed by that many entries, matching the
				// count-then-loop reads in ReadInform.
				binaryWriter.Write(TGsGlobal.WStates.GeneralInform.StdFloor.number);
				short num2 = 0;
				while ((int)num2 < TGsGlobal.WStates.GeneralInform.StdFloor.number)
				{
					binaryWriter.Write(TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor[(int)num2]);
					num2 += 1;
				}
				binaryWriter.Write(TGsGlobal.WStates.GeneralInform.BeamTable.number);
				num2 = 0;
				while ((int)num2 < TGsGlobal.WStates.GeneralInform.BeamTable.number)
				{
					binaryWriter.Write(TGsGlobal.WStates.GeneralInform.BeamTable.geostdfloor[(int)num2]);
					num2 += 1;
				}
				binaryWriter.Write(TGsGlobal.WStates.GeneralInform.WCP.number);
				num2 = 0;
				while ((int)num2 < TGsGlobal.WStates.GeneralInform.WCP.number)
				{
					binaryWriter.Write(TGsGlobal.WStates.GeneralInform.WCP.geostdfloor[(int)num2]);
					num2 += 1;
				}
				binaryWriter.Write(TGsGlobal.WStates.GeneralInform.ColSteel.number);
				num2 = 0;
				while ((int)num2 < TGsGlobal.WStates.GeneralInform.ColSteel.number)
				{
					binaryWriter.Write(TGsGlobal.WStates.GeneralInform.ColSteel.geostdfloor[(int)num2]);
					num2 += 1;
				}
				binaryWriter.Write(TGsGlobal.WStates.WorkDrawCtrl.sscad);
				// Held in an sbyte so that exactly one byte is written, matching ReadSByte in
				// ReadInform.
				sbyte baseFlag;
				if (TGsGlobal.WStates.WorkDrawCtrl.bBase)
				{
					baseFlag = 1;
				}
				else
				{
					baseFlag = 0;
				}
				binaryWriter.Write(baseFlag);
				// Writes jian for every floor and then tower for every floor, so JJRelation must
				// have at least totalfloornum entries.
				num2 = 0;
				while ((int)num2 < TGsGlobal.WStates.GeneralInform.totalfloornum)
				{
					binaryWriter.Write(TGsGlobal.WStates.JJRelation[(int)num2].jian);
					num2 += 1;
				}
				num2 = 0;
				while ((int)num2 < TGsGlobal.WStates.GeneralInform.totalfloornum)
				{
					binaryWriter.Write(TGsGlobal.WStates.JJRelation[(int)num2].tower);
					num2 += 1;
				}
				binaryWriter.Write(TGsGlobal.WStates.numjian);
				num2 = 0;
				// Only the first numjian heights are written, matching the read side.
				while ((int)num2 < TGsGlobal.WStates.numjian)
				{
					binaryWriter.Write(TGsGlobal.WStates.jianheigh[(int)num2]);
					num2 += 1;
				}
				binaryWriter.Write(TGsGlobal.WStates.heighshow);
				binaryWriter.Write(TGsGlobal.WStates.GeneralInform.frameantiquakelevel);
				binaryWriter.Write(TGsGlobal.WStates.GeneralInform.discountcoef);
				binaryWriter.Write(TGsGlobal.WStates.GeneralInform.beammainsteel);
				binaryWriter.Write(TGsGlobal.WStates.GeneralInform.colmainsteel);
				binaryWriter.Write(TGsGlobal.WStates.GeneralInform.wallmainsteel);
				binaryWriter.Write(TGsGlobal.WStates.GeneralInform.beamdensity);
				binaryWriter.Write(TGsGlobal.WStates.GeneralInform.coldensity);
				binaryWriter.Write(TGsGlobal.WStates.GeneralInform.walldistribute);
				binaryWriter.Write(TGsGlobal.WStates.GeneralInform.slabsteelclass);
				binaryWriter.Write(TGsGlobal.WStates.GeneralInform.steelno);
				binaryWriter.Write(TGsGlobal.WStates.GeneralInform.steelreinforcedno);
				binaryWriter.Write(TGsGlobal.WStates.WorkDrawCtrl.colminhoop);
				binaryWriter.Write(TGsGlobal.WStates.WorkDrawCtrl.coltwoclasshoop);
				binaryWriter.Write(TGsGlobal.WStates.WorkDrawCtrl.bottomh);
				binaryWriter.Write(TGsGlobal.WStates.WorkDrawCtrl.IDensity);
				binaryWriter.Write(TGsGlobal.WStates.WorkDrawCtrl.oAColMaxSteelDist);
				binaryWriter.Write(TGsGlobal.WStates.GeneralInform.chStructType);
				binaryWriter.Write(TGsGlobal.WStates.WorkDrawCtrl.oSlabThroughLayerNum);
				num2 = 0;
				while ((int)num2 < TGsGlobal.WStates.WorkDrawCtrl.oSlabThroughLayerNum)
				{
					binaryWriter.Write(TGsGlobal.WStates.WorkDrawCtrl.oThroughLayerNos[(int)num2]);
					num2 += 1;
				}
				binaryWriter.Write(TGsGlobal.WStates.WorkDrawCtrl.oThroughNum);
				num2 = 0;
				// Type, diameter and interval are written per record in the order ReadInform reads
				// them back.
				while ((int)num2 < TGsGlobal.WStates.WorkDrawCtrl.oThroughNum)
				{
					binaryWriter.Write(TGsGlobal.WStates.WorkDrawCtrl.chThroughTypes[(int)num2]);
					binaryWriter.Write(TGsGlobal.WStates.WorkDrawCtrl.chThroughDiams[(int)num2]);
					binaryWriter.Write(TGsGlobal.WStates.WorkDrawCtrl.oThroughIntervals[(int)num2]);
					num2 += 1;
				}
				binaryWriter.Write(TGsGlobal.WStates.WorkDrawCtrl.chSlabI6As65);
				binaryWriter.Write(TGsGlobal.WStates.WorkDrawCtrl.chBeamI6As65);
				binaryWriter.Write(TGsGlobal.WStates.WorkDrawCtrl.chWallI6As65);
				binaryWriter.Write(TGsGlobal.WStates.WorkDrawCtrl.chColI6As65);
				// Each concrete table writes a short floor number and an sbyte class per entry;
				// mortar and brick write a short and a float.
				binaryWriter.Write(TGsGlobal.WStates.GeneralInform.ColConcreteClass.number);
				num2 = 0;
				while ((int)num2 < TGsGlobal.WStates.GeneralInform.ColConcreteClass.number)
				{
					binaryWriter.Write(TGsGlobal.WStates.GeneralInform.ColConcreteClass.floornum[(int)num2]);
					binaryWriter.Write(TGsGlobal.WStates.GeneralInform.ColConcreteClass.concreteclass[(int)num2]);
					num2 += 1;
				}
				binaryWriter.Write(TGsGlobal.WStates.GeneralInform.BeamConcreteClass.number);
				num2 = 0;
				while ((int)num2 < TGsGlobal.WStates.GeneralInform.BeamConcreteClass.number)
				{
					binaryWriter.Write(TGsGlobal.WStates.GeneralInform.BeamConcreteClass.floornum[(int)num2]);
					binaryWriter.Write(TGsGlobal.WStates.GeneralInform.BeamConcreteClass.concreteclass[(int)num2]);
					num2 += 1;
				}
				binaryWriter.Write(TGsGlobal.WStates.GeneralInform.SlabConcreteClass.number);
				num2 = 0;
				while ((int)num2 < TGsGlobal.WStates.GeneralInform.SlabConcreteClass.number)
				{
					binaryWriter.Write(TGsGlobal.WStates.GeneralInform.SlabConcreteClass.floornum[(int)num2]);
					binaryWriter.Write(TGsGlobal.WStates.GeneralInform.SlabConcreteClass.concreteclass[(int)num2]);
					num2 += 1;
				}
				binaryWriter.Write(TGsGlobal.WStates.GeneralInform.Mortar.number);
				num2 = 0;
				while ((int)num2 < TGsGlobal.WStates.GeneralInform.Mortar.number)
				{
					binaryWriter.Write(TGsGlobal.WStates.GeneralInform.Mortar.floornum[(int)num2]);
					binaryWriter.Write(TGsGlobal.WStates.GeneralInform.Mortar.intensityclass[(int)num2]);
					num2 += 1;
				}
				binaryWriter.Write(TGsGlobal.WStates.GeneralInform.Brick.number);
				num2 = 0;
				while ((int)num2 < TGsGlobal.WStates.GeneralInform.Brick.number)
				{
					binaryWriter.Write(TGsGlobal.WStates.GeneralInform.Brick.floornum[(int)num2]);
					binaryWriter.Write(TGsGlobal.WStates.GeneralInform.Brick.intensityclass[(int)num2]);
					num2 += 1;
				}
			}
			catch (Exception ex)
			{
				string message = ex.Message;
				binaryWriter.Close();
				fileStream.Close();
				MessageBox.Show(message);
				return false;
			}
			binaryWriter.Close();
			fileStream.Close();
			return true;
		}
		/// <summary>
		/// Loads one layer's data. Layer 0 reads only the work drawing and runs the beam-table
		/// linking pass, so wall, beam and column tables are skipped. Positive layers go through
		/// the whole sequence, and any failure clears the group through DeleteAll.
		/// </summary>
		public bool LoadGraph(short layer)
		{
			// ReadWallTable returns 0 only on failure; 1 (nothing to load) and 2 (loaded) both
			// continue.
			if (layer > 0 && this.ReadWallTable(layer) == 0)
			{
				this.DeleteAll();
				return false;
			}
			if (!this.ReadWorkDraw(layer))
			{
				this.DeleteAll();
				return false;
			}
			if (layer > 0)
			{
				// Slabs and continuous beams are linked before the beam table is read, and
				// SetGBBeamForOrder runs after both are present.
				this.SetContSlab();
				this.SetContBeam();
				if (!this.ReadBeamTable(layer))
				{
					this.DeleteAll();
					return false;
				}
				this.SetGBBeamForOrder();
			}
			// Runs for every layer; on layer 0 it goes over whatever the beam tables already hold.
			this.SetGBContBeam();
			if (layer > 0)
			{
				// The column table is read before SetGBColWall and SetGBContColumn, which depend
				// on it; as with walls, only 0 from ReadColTable counts as failure.
				if (this.ReadColTable() == 0)
				{
					this.DeleteAll();
					return false;
				}
				this.SetGBColWall();
				this.SetGBContColumn();
			}
			return true;
		}
		/// <summary>
		/// Passes each continuous column to its own SetGBContColumn. It returns at once when the
		/// list is null or empty.
		/// </summary>
		public void SetGBContColumn()
		{
			if (this.ColumnTableHead == null || this.ColumnTableHead.First == null)
			{
				return;
			}
			foreach (TGBContColumn current in this.ColumnTableHead)
			{
				current.SetGBContColumn(current);
			}
		}
		/// <summary>
		/// Runs SetGBColWall on every column wall in ColWallHead; a null or empty list does
		/// nothing.
		/// </summary>
		public void SetGBColWall()
		{
			if (this.ColWallHead == null || this.ColWallHead.First == null)
			{
				return;
			}
			foreach (TColumnWall current in this.ColWallHead)
			{
				current.SetGBColWall();
			}
		}
		/// <summary>
		/// Asks each continuous column in list order for the column numbered numb. It returns the
		/// first non-null match, or null when the list is empty or nothing matches.
		/// </summary>
		public TGBColumn GetGBColumn(short numb)
		{
			if (this.ColumnTableHead == null || this.ColumnTableHead.First == null)
			{
				return null;
			}
			foreach (TGBContColumn current in this.ColumnTableHead)
			{
				TGBColumn gBColumn;
				if ((gBColumn = current.GetGBColumn(numb)) != null)
				{
					return gBColumn;
				}
			}
			return null;
		}
		/// <summary>
		/// Returns 1 when there is nothing to read (empty project path or no .PCT file) and 0 when
		/// the path has no dot or loading fails. It returns 2 when the column table loaded.
		/// LoadGraph treats only 0 as failure.
		/// </summary>
		public sbyte ReadColTable()
		{
			string text = TGsGlobal.WStates.Path.FileName;
			if (text.Length == 0)
			{
				return 1;
			}
			int num = text.LastIndexOf(".");
			if (num < 0)
			{
				return 0;
			}
			text = text.Substring(0, num);
			text += ".PCT";
			if (!File.Exists(text))
			{
				return 1;
			}
			// Reader and stream are closed after LoadColTable returns; an exception thrown inside
			// it skips these closes.
			FileStream fileStream = new FileStream(text, FileMode.Open, FileAccess.Read);
			BinaryReader binaryReader = new BinaryReader(fileStream);
			bool flag = this.LoadColTable(binaryReader);
			binaryReader.Close();
			fileStream.Close();
			if (flag)
			{
				return 2;
			}
			return 0;
		}
		/// <summary>
		/// Skips a 20-byte header, reads a short count and then that many continuous columns, and
		/// finally reads the column-table title.
		/// </summary>
		public bool LoadColTable(BinaryReader stream)
		{
			CyriLin.ReadString(stream, 20, null);
			short num = stream.ReadInt16();
			short num2 = 0;
			while ((int)num2 < num)
			{
				TGBContColumn tGBContColumn = new TGBContColumn();
				// Stops at the first column that fails to read; columns already appended stay in
				// ColumnTableHead.
				if (!tGBContColumn.Read(stream))
				{
					return false;
				}
				this.ColumnTableHead.AddLast(tGBContColumn);
				num2 += 1;
			}
			return this.ColTableTitle.Read(stream);
		}
		/// <summary>
		/// Links every main-beam entry and then every secondary-beam entry to itself. There is no
		/// null check, so it relies on the lists created by the constructor.
		/// </summary>
		public void SetGBContBeam()
		{
			foreach (TGBContBeam current in this.MajorTableHead)
			{
				current.SetGBContBeam(current);
			}
			foreach (TGBContBeam current2 in this.SecondTableHead)
			{
				current2.SetGBContBeam(current2);
			}
		}
		/// <summary>
		/// Orders each continuous beam's beams. LoadGraph calls it only after the beam table has
		/// been read.
		/// </summary>
		public void SetGBBeamForOrder()
		{
			foreach (TContBeam current in this.ContBeamHead)
			{
				current.SetGBBeamForOrder();
			}
		}
		/// <summary>
		/// Reads the beam table for one standard layer from the project name plus ".L" and the
		/// layer number, e.g. "a.prj" and layer 3 give "a.L3". An empty path or a missing file
		/// returns true because there is nothing to load; a path with no dot returns false.
		/// </summary>
		public bool ReadBeamTable(short stdlayer)
		{
			string text = TGsGlobal.WStates.Path.FileName;
			if (text.Length == 0)
			{
				return true;
			}
			int num = text.LastIndexOf(".");
			if (num < 0)
			{
				return false;
			}
			text = text.Substring(0, num);
			text += ".L";
			text += stdlayer.ToString();
			if (!File.Exists(text))
			{
				return true;
			}
			FileStream fileStream = new FileStream(text, FileMode.Open, FileAccess.Read);
			BinaryReader binaryReader = new BinaryReader(fileStream);
			bool result = this.LoadBeamTable(binaryReader);
			binaryReader.Close();
			fileStream.Close();
			return result;
		}
		/// <summary>
		/// The file has two sections, main then secondary, each opened by a 20-byte marker string.
		/// When the marker holds the no-table text, no count or records follow for that section.
		/// </summary>
		public bool LoadBeamTable(BinaryReader stream)
		{
			string text = CyriLin.ReadString(stream, 20, null);
			if (!text.Contains("NO FRAME TABLE"))
			{
				short num = stream.ReadInt16();
				short num2 = 0;
				while ((int)num2 < num)
				{
					TGBContBeam tGBContBeam = new TGBContBeam();
					if (!tGBContBeam.Read(stream))
					{
						return false;
					}
					this.MajorTableHead.AddLast(tGBContBeam);
					num2 += 1;
				}
			}
			// The second marker is read right after the main section, or right after the first
			// marker when there is no main table.
			text = CyriLin.ReadString(stream, 20, null);
			if (text.Contains("NO SECOND TABLE"))
			{
				return true;
			}
			short num3 = stream.ReadInt16();
			short num4 = 0;
			while ((int)num4 < num3)
			{
				// As with the main table, reading stops at the first entry that fails, and earlier
				// entries stay in SecondTableHead.
				TGBContBeam tGBContBeam2 = new TGBContBeam();
				if (!tGBContBeam2.Read(stream))
				{
					return false;
				}
				this.SecondTableHead.AddLast(tGBContBeam2);
				num4 += 1;
			}
			return true;
		}
		/// <summary>
		/// Runs SetContSlab on each continuous slab, passing the slab itself; a null or empty list
		/// does nothing.
		/// </summary>
		public void SetContSlab()
		{
			if (this.ContSlabHead == null || this.ContSlabHead.First == null)
			{
				return;
			}
			foreach (TContSlab current in this.ContSlabHead)
			{
				current.SetContSlab(current);
			}
		}
		/// <summary>
		/// Runs SetContBeam on each continuous beam, passing the beam itself; a null or empty list
		/// does nothing.
		/// </summary>
		public void SetContBeam()
		{
			if (this.ContBeamHead == null || this.ContBeamHead.First == null)
			{
				return;
			}
			foreach (TContBeam current in this.ContBeamHead)
			{
				current.SetContBeam(current);
			}
		}
		/// <summary>
		/// Reads the wall table from the project name plus ".Q" and the layer number. It returns
		/// the same 1/0/2 codes as ReadColTable.
		/// </summary>
		public sbyte ReadWallTable(short stdlayer)
		{
			string text = TGsGlobal.WStates.Path.FileName;
			if (text.Length == 0)
			{
				return 1;
			}
			int num = text.LastIndexOf(".");
			if (num < 0)
			{
				return 0;
			}
			text = text.Substring(0, num);
			text += ".Q";
			text += stdlayer.ToString();
			if (!File.Exists(text))
			{
				return 1;
			}
			FileStream fileStream = new FileStream(text, FileMode.Open, FileAccess.Read);
			BinaryReader binaryReader = new BinaryReader(fileStream);
			bool flag = this.LoadWallTable(binaryReader);
			binaryReader.Close();
			fileStream.Close();
			if (flag)
			{
				return 2;
			}
			// A failed load still returns 1 when the global graph group's GBAColHead is empty;
			// this checks TGsGlobal.WStates.GraphGroup, not this instance.
			if (TGsGlobal.WStates.GraphGroup.GBAColHead.Count == 0)
			{
				return 1;
			}
			return 0;
		}
	}
}
