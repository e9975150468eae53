/*
 * Reads and writes a brick wall graphic as binary data, on top of the base beam format. The order
 * is the beam data, the wall thickness as one signed byte, the hole list, and then the optional
 * block group. Read must consume fields in exactly the order Write produces them. If any step is
 * reordered or resized, every later field in the file is misread.
 */
using System.IO;

namespace PrivoNia
{
    /// <summary>
    /// 砖墙绘图类
    /// </summary>
	public partial class TBrickWall : TMajorBeam
	{
        //墙厚
        public sbyte girth;
        //洞口链表头节点
        public TLinkedList<TWallHole> HoleHead;

        public TBrickWall()
        {
            graphtype = 11;
        }
        ~TBrickWall()
        {
        }
        #region 图元的文件读写操作
        //保存文件到文件
        public override void Write(BinaryWriter stream)
        {
            WriteBeam(stream);
			stream.Write(girth);
            //写入洞口列表
            WriteHole(stream);
            // With no block, an INVALID_GRAPH type byte is written in its place, so Read finds a
            // type that is not WALLBLOCK_GRAPH and reads no block data.
            if (m_pBlock == null)
            {
                sbyte type = (sbyte)emGraphType.INVALID_GRAPH;
                stream.Write(type);
            }
            else
            {
                m_pBlock.Write(stream);
            }
        }
        //读文件到文件
        public override bool Read(BinaryReader stream)
        {
            if (ReadBeam(stream) == false)
                return false;
			girth = stream.ReadSByte();
            //读入洞口列表
            ReadHole(stream);
            // Any type other than WALLBLOCK_GRAPH means no block data follows, and m_pBlock keeps
            // whatever value it already had.
            sbyte type = stream.ReadSByte();
            if (type == (sbyte)emGraphType.WALLBLOCK_GRAPH)
            {
                m_pBlock = new TWGraphGroup();
                m_pBlock.Read(stream);
            }
            return true;
        }
		//保存洞口链表
        public void WriteHole(BinaryWriter stream)
        {
            // The count is written even when the list is null, as 0, so ReadHole can always read a
            // count first.
            short nNum = 0;
            if (HoleHead != null)
            {
                nNum = (short)HoleHead.Count;
            }
            stream.Write(nNum);
            if (HoleHead != null)
            {
                TWallHole ptr;
                foreach (TWallHole pHole in HoleHead)
                {
                    ptr = pHole;
                    // Each hole takes nine single-precision values, and they must be written in
                    // the same order that ReadHole reads them.
                    stream.Write(ptr.X);
                    stream.Write(ptr.Y);
                    stream.Write(ptr.B);
                    stream.Write(ptr.H);
                    stream.Write(ptr.x1);
                    stream.Write(ptr.y1);
                    stream.Write(ptr.x2);
                    stream.Write(ptr.y2);
                    stream.Write(ptr.thick);
                }
            }
        }
		/// <summary>
		/// 读取洞口列表
		/// </summary>
        public bool ReadHole(BinaryReader stream)
        {
            // Holes are appended to HoleHead; the list is created here if it does not exist yet.
            short nNum = stream.ReadInt16();
            // The list is only created when the count is positive. A wall read with no holes
            // therefore keeps HoleHead null, and a later WriteHole writes 0 for it.
            if (HoleHead == null && nNum > 0)
                HoleHead = new TLinkedList<TWallHole>();
            for (short i = 0; i < nNum; i++)
            {
                TWallHole pHole = new TWallHole();
                pHole.X = stream.ReadSingle();
                pHole.Y = stream.ReadSingle();
                pHole.B = stream.ReadSingle();
                pHole.H = stream.ReadSingle();
                pHole.x1 = stream.ReadSingle();
                pHole.y1 = stream.ReadSingle();
                pHole.x2 = stream.ReadSingle();
                pHole.y2 = stream.ReadSingle();
                pHole.thick = stream.ReadSingle();
                HoleHead.AddLast(pHole);
            }
            // This always returns true, and a short stream shows up as an exception from
            // BinaryReader instead.
            return true;
        }
        #endregion
    }
}
