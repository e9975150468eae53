/* 构件类型 */

namespace PrivoNia
{
    /*墙身布筋*/
    public class TGBBranch
    {
        public short number;            /* 编号 */
        public float m_fFromHeigh;
        public float m_fToHeigh;
        public short m_oBranchNum;
        public TCell[] Cell;
        public int m_iGLDELementID;     /*横墙元素ID, 暂未启用*/
        public string m_chYZNames = ""; /*原钢筋标识的字符*/

        public TGBBranch()
        {
            Cell = new TCell[4];
        }
        ~TGBBranch()
        {
            Cell = null;
        }

        /// <summary>
        /// Writes the number, then the name in a 64-wide field, then the four cells in slot order,
        /// so Read must consume them in this same order.
        /// </summary>
        public void Write(System.IO.BinaryWriter stream)
        {
            stream.Write(number);
            CyriLin.WriteString(stream, m_chYZNames, 64);

            short i;
            // A null slot is written as this single signed byte -1 instead of a cell record,
            // keeping all four slots present in the stream.
            sbyte n = -1;
            for (i = 0; i < 4; ++i)
            {
                if (Cell[i] != null)
                {
                    Cell[i].Write(stream);
                }
                else
                {
                    stream.Write(n); //存 -1 表明为空
                }
            }

        }

        /// <summary>
        /// Returns false as soon as any cell fails to read; the fields and slots read up to that
        /// point stay filled, and later slots keep their old values.
        /// </summary>
        public bool Read(System.IO.BinaryReader stream)
        {
            TCell tmpCell = null;
            number = stream.ReadInt16();
            m_chYZNames = CyriLin.ReadString(stream, 64); 
            
            // Exactly four slots are read, matching Write, so each slot in Cell lines up with the
            // slot it was written from.
            for (short i = 0; i < 4; ++i)
            {
                if (!TGsGlobal.WStates.GraphGroup.ReadACell(stream, ref tmpCell))
                    return false;

                // The same tmpCell variable is passed by ref for every slot, so each slot takes
                // whatever ReadACell leaves in it for that read.
                Cell[i] = tmpCell;
            }

            return true;
        }

        /// <summary>
        /// Returns Cell[1]'s integer value scaled by 0.001 when that cell is of type 1, and 0.2
        /// otherwise; for example, an integer cell holding 250 gives 0.25.
        /// </summary>
        public float GetB()
        {
            float B = 0.2f;
            if (Cell[1] != null && Cell[1].GetCellType() == 1)
                B = ((TInteger)Cell[1]).i * 0.001f;
            return B;
        }

        //给墙身加共享参数
        public void FillShareParam(Autodesk.Revit.DB.Element pEle)
        {
            if (pEle == null)
                return;

            string s;
            // A stored name wins; otherwise the number is formatted with or without a hyphen, so
            // number 5 becomes "Q-5" when chBranchNoAddHeng is 1 and "Q5" otherwise.
            if (m_chYZNames.Length > 0)
                s = m_chYZNames;
            else if (TGsGlobal.WStates.ShowParameter.chBranchNoAddHeng == 1)
                s = string.Format("Q-{0}", number);
            else
                s = string.Format("Q{0}", number);

            TGsGlobal.States.GraphGroup.ModEleProperty(pEle, "墙身编号", s, "");

            sbyte nBranchNum;
            // For a type-9 cell, SizeToStates is called first so that Density.number holds that
            // cell's value before it is read on the next line.
            if (Cell[1] != null && Cell[1].GetCellType() == 9)
            {
                Cell[1].SizeToStates();
                nBranchNum = TGsGlobal.WStates.Parameter.Density.number;
                // The row count is clamped to at least 2, so a density of 1 still writes "2排",
                // while 3 writes "3排".
                if (nBranchNum < 2) nBranchNum = 2;
            }
            else
            {
                nBranchNum = 2;
            }
            s = string.Format("{0}排", nBranchNum);
            TGsGlobal.States.GraphGroup.ModEleProperty(pEle, "墙身分布筋排数", s, "");

            // Heights are written with three decimals, for example 0 and 3.6 give "0.000~3.600".
            s = string.Format("{0:F3}~{1:F3}", m_fFromHeigh, m_fToHeigh);
            TGsGlobal.States.GraphGroup.ModEleProperty(pEle, "墙身标高", s, "");

            //厚度、水平横向布筋、垂直纵向布筋、拉筋
            if (Cell[0] != null)
            {
                //厚度好像没有用，厚度是用了墙的定义，但为了该参数有效，加在这里
                s = Cell[0].GetCellStr(false);          
                TGsGlobal.States.GraphGroup.ModEleProperty(pEle, "墙身厚", s, "");
            }

            if (Cell[1] != null)
            {
                s = Cell[1].GetCellStr(false);
                TGsGlobal.States.GraphGroup.ModEleProperty(pEle, "墙身水平分布筋", s, "");
            }

            if (Cell[2] != null)
            {
                s = Cell[2].GetCellStr(false);
                TGsGlobal.States.GraphGroup.ModEleProperty(pEle, "墙身垂直分布筋", s, "");
            }

            if (Cell[3] != null)
            {
                s = Cell[3].GetCellStr(false);
                TGsGlobal.States.GraphGroup.ModEleProperty(pEle, "墙身拉筋", s, "");
            }
        }

    }

    /*暗梁配筋*/
    public class TGBNat : TGBFound
    {
        public TCell[] Cell; /*构件钢筋项*/

        /*平面图中用左上右下坐标*/
        public float m_fShowUpLeftX;    /* 界面中的左上标 */
        public float m_fShowUpLeftY;
        public float m_fShowDownRightX; /* 界面中的右下标 */
        public float m_fShowDownRightY; 

        //绘图比例在原点的位移
        public float scaler;
        public float offset_x;
        public float offset_y;

        public TGBNat()
        {
            // Holds 32 slots, but Write and Read only visit the first NTWidth.numcell of them, so
            // that count must not exceed 32.
            Cell = new TCell[32];
        }
        ~TGBNat()
        {
            Cell = null;
        }

        public override void Write(System.IO.BinaryWriter stream)
        {
            int i;
            sbyte n = -1;
            // The slot count is not stored in the stream, so NTWidth.numcell must have the same
            // value when the data is read as when it was written.
            for (i = 0; i < TGsGlobal.WStates.Width.NTWidth.numcell; ++i)
            {
                if (Cell[i] != null)
                {
                    Cell[i].Write(stream);
                }
                else
                {
                    stream.Write(n); //存 -1 表明为空
                }
            }
        }

        public override bool Read(System.IO.BinaryReader stream)
        {

            TCell tmpCell = null;

            // Reads the same NTWidth.numcell slots that Write wrote; any slots beyond that count
            // are left as they were.
            for (int i = 0; i < TGsGlobal.WStates.Width.NTWidth.numcell; ++i)
            {
                if (!TGsGlobal.WStates.GraphGroup.ReadACell(stream, ref tmpCell))
                    return false;

                Cell[i] = tmpCell;
            }

            return true;

        }
    }

    /*暗柱配筋*/
    public class TGBDD : TGBFound
    {

        public short numpile;                    /*桩 -- 暂时无用*/
        public short numcol;                     /*法兰*/
        public float scaler;                   /*比例系数*/
        public float offset_x;                 /*位移量x*/
        public float offset_y;                 /*位移量y*/
        /// <summary>
        /// Twenty slots, of which only the first NFDDWidth.numcell are serialized.
        /// </summary>
        public TCell[] Cell;         /*格子空间*/
        

        /*下面属性是多ZhuZi的区域*/
        public float x_maxsize; /*需要的x方向最大尺寸*/
        public float y_maxsize; /*需要的y方向最大尺寸*/
        public float m_fShowUpLeftX;    /* 界面中的左上标 */
        public float m_fShowUpLeftY;
        public float m_fShowDownRightX; /* 界面中的右下标 */
        public float m_fShowDownRightY;

        public TGBDD()
        {
            Cell = new TCell[20];
        }
        ~TGBDD()
        {
            Cell = null;
        }

        public override void Write(System.IO.BinaryWriter stream)
        {
            int i;
            sbyte n = -1;
            // As in the hidden-beam data, the loop count comes from shared state rather than from
            // the stream, so NFDDWidth.numcell must stay the same between writing and reading, and
            // it must not exceed 20.
            for (i = 0; i < TGsGlobal.WStates.Width.NFDDWidth.numcell; ++i)
            {
                if (Cell[i] != null)
                {
                    Cell[i].Write(stream);
                }
                else
                {
                    stream.Write(n); //存 -1 表明为空
                }
            }
        }

        public override bool Read(System.IO.BinaryReader stream)
        {

            TCell tmpCell = null;

            // Stops at the first cell that fails to read and returns false.
            for (int i = 0; i < TGsGlobal.WStates.Width.NFDDWidth.numcell; ++i)
            {
                if (!TGsGlobal.WStates.GraphGroup.ReadACell(stream, ref tmpCell))
                    return false;

                Cell[i] = tmpCell;
            }

            return true;

        }
    }

    /* 墙身布筋条幅 */
    public class TGBBrickBand
    {
        public short number;
        /// <summary>
        /// Always 25 slots, and both Write and Read walk all of them, unlike the classes whose
        /// counts come from shared width settings.
        /// </summary>
        public TCell[] Cell;

        /*平面图中用左上右下坐标*/
        public float m_fShowUpLeftX;    /* 界面中的左上标 */
        public float m_fShowUpLeftY;
        public float m_fShowDownRightX; /* 界面中的右下标 */
        public float m_fShowDownRightY;
        
        public TGBBrickBand()
        {
            Cell = new TCell[25];
        }

        ~TGBBrickBand()
        {
            Cell = null;
        }

        /// <summary>
        /// Writes the number first and then all 25 slots, with -1 standing in for each empty one,
        /// so the record's layout does not depend on any shared settings.
        /// </summary>
        public void Write(System.IO.BinaryWriter stream)
        {
            stream.Write(number);

            short i;
            sbyte n = -1;
            for (i = 0; i < 25; ++i)
            {
                if (Cell[i] != null)
                {
                    Cell[i].Write(stream);
                }
                else
                {
                    stream.Write(n); //存 -1 表明为空
                }
            }
        }

        /// <summary>
        /// Reads the number, then 25 cells in the same order Write uses, and returns false on the
        /// first cell that fails to read.
        /// </summary>
        public bool Read(System.IO.BinaryReader stream)
        {
            number = stream.ReadInt16();

            TCell tmpCell = null;
            for (int i = 0; i < 25; ++i)
            {
                if (!TGsGlobal.WStates.GraphGroup.ReadACell(stream, ref tmpCell))
                    return false;

                Cell[i] = tmpCell;
            }

            return true;
        }
    }
}
