/*
 * Base type for a drawing element. It holds a type code, a count, a layer name, an owning group
 * and a picked flag. Most members are virtual and by default do nothing or return a fixed value.
 * WriteForce and ReadForce store a force record as a fixed sequence of fields.
 */
using System.IO;
using PrivoNia;
using GsNetObjects;
using GsNetTools;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    public class TWGraph
    {
        public sbyte graphtype; //LINE,CIRCLE等类型,具体参见GraphTypes.h:101
        /// <summary>
        /// Starts at 1 unless a caller changes it.
        /// </summary>
        public short number = 1; //图形根数
        public string m_szGraphLayerName = "公共图层"; //定义属于哪个图层
        public TWGraphGroup m_pBlock;//组成该图形的基本单元--钢筋
        public bool picked;//control state	//选中和控制点已经取消

        public TWGraph()
        {

        }

        ~TWGraph()
        {

        }

        #region 图形 原 TWGraph.cpp
        public sbyte GetGraphType()
        {
            return graphtype;
        }
        public virtual void Write(BinaryWriter stream)
        { }
        /// <summary>
        /// The default reads nothing from the stream and always reports success.
        /// </summary>
        public virtual bool Read(BinaryReader stream)
        { return true; }
        /// <summary>
        /// Writes N, Mx, My, Vx, Vy, T and chType in this order. ReadForce must read them back in
        /// the same order, or every later value in the stream is misaligned.
        /// </summary>
        public void WriteForce(SFORCE cForce, BinaryWriter stream)
        {
            stream.Write(cForce.N);
            stream.Write(cForce.Mx);
            stream.Write(cForce.My);
            stream.Write(cForce.Vx);
            stream.Write(cForce.Vy);
            stream.Write(cForce.T);
            stream.Write(cForce.chType);
        }
        /// <summary>
        /// Reads six Single values and then one byte. It returns true whenever it finishes. If the
        /// stream is too short, BinaryReader throws EndOfStreamException instead of this returning
        /// false.
        /// </summary>
        public bool ReadForce(ref SFORCE cForce, BinaryReader stream)
        {
            cForce.N = stream.ReadSingle();
            cForce.Mx = stream.ReadSingle();
            cForce.My = stream.ReadSingle();
            cForce.Vx = stream.ReadSingle();
            cForce.Vy = stream.ReadSingle();
            cForce.T = stream.ReadSingle();
            cForce.chType = stream.ReadByte();
            return true;
        }
        public virtual void SizeToStates()
        {
            // 初始化内部成员, 以便在下次进入拾取状态后能得到正确的初始状态值 const function
        }//将实际长度赋给点的横纵坐标，在拾取时进行拖放动画时直接用
        public virtual void StatesToSize()
        {
            // 应根据拾取状态内部成员的状态值修改长度信息 const function
        }//在line和circle的拾取状态时 根据距离给长度赋值，拾取状态只用点的横坐标作变化量差值。

        public virtual void SetShow(sbyte s)
        { }
        /// <summary>
        /// By default the show state is 0.
        /// </summary>
        public virtual sbyte GetShow() { return 0; }
        /// <summary>
        /// The default never registers a hit at any point.
        /// </summary>
        public virtual bool OnGraph(float x, float y)
        { return false; }
        public virtual bool OverLap(TStrPos strpos, float x, float y, float h, float l, float cosangle, float sinangle) { return false; }
        public virtual bool OverLap1(TStrPos strpos, float x, float y, float h, float l, float cosangle, float sinangle) { return false; }
        #endregion

        #region TWGraph Add cpp
        /// <summary>
        /// The default ignores the slab, the coordinates and the list node.
        /// </summary>
        public virtual void OrderReinf(TWSlab pSlab, float xxx1, float yyy1, float xxx2, float yyy2, TLinkedListNode<TWGraph> temp, bool bOverReinf = true)
        { }
        public virtual void Order(sbyte chOverLap = 1)
        { }//在BeforeReinf报出变钢筋或筛筋的首尾筋的位置之后，对锁定的筋图元进行排序，并写入文件
        #endregion

        #region TWGraph Show cpp
        /// <summary>
        /// The default draws nothing, and the view may be null.
        /// </summary>
        public virtual void Show(Autodesk.Revit.DB.View pView = null, double dDeviceZ = 0)
        {

        }
        #endregion
    }
}
