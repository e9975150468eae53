using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GsNetControlLibrary;
using GsNetTools;
using GsNetObjects;
using System.Reflection;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    /// <summary>
    /// 模块
    /// </summary>
    public class SSTemplate:ICloneable
    {
        /// <summary>
        /// 模块名
        /// </summary>
        public string Name { get; set; }
        public List<CMemberInfo> m_cSteelBarInfos;
        /// <summary>
        /// 模块编辑的基点：保存模块时，此点取值为(0,0,0)
        /// </summary>
        public CDouble3DPoint m_cTempBasePoint = new CDouble3DPoint(0,0,0);

        public SSTemplate()
        {
        }
        public object Clone()
        {
            // The base CloneTemplate returns null, so Clone yields null unless a subclass
            // overrides CloneTemplate.
            return CloneTemplate();
        }
        /// <summary>
        /// 拷贝框架模块
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        public virtual void Copy(SSTemplate src)
        {
            this.Name = src.Name;
            // CDouble3DPoint is assigned by reference, so both templates share one base point
            // object unless a subclass copies it. m_cSteelBarInfos is not copied here at all.
            this.m_cTempBasePoint = src.m_cTempBasePoint;
        }
        /// <summary>
        /// 克隆此框架模块
        /// </summary>
        public virtual SSTemplate CloneTemplate()
        {
            return null;    //请继承，实现此函数
        }
        /// <summary>
        /// 建立REVIT梁框架体系
        /// </summary>
        public void CreateRevitMember(Level downLevel, Level upLevel)
        {
            // m_cSteelBarInfos is never set in this class, so a subclass must fill it before this
            // is called or the loop throws NullReferenceException.
            foreach (CMemberInfo info in m_cSteelBarInfos)
            {
                CreateRevitMember(downLevel, upLevel, info);
            }
        }
        /// <summary>
        /// 建立REVIT梁体系 t对象不是引用，所有连接的对象不会删除
        /// </summary>
        public void CreateRevitMember(Level pUpLevel)

            {
        
            // The collectors hold the model's existing structural columns and framing for the
            // overload to use. They are built before the members are made, so elements created
            // during the loop are not in their results when those were already read.
            FilteredElementCollector collectorCol = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            collectorCol.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_StructuralColumns);

            FilteredElementCollector collectorBeam = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            collectorBeam.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_StructuralFraming);

            foreach (CMemberInfo info in m_cSteelBarInfos)
            {
                // The same level is passed for both bottom and top. The two collectors are built
                // once and shared by every member, so each member does not rebuild them.
                CreateRevitMember(pUpLevel, pUpLevel, info, collectorCol, collectorBeam);
            }
        }

        
        /// <summary>
        /// 建立REVIT梁框架体系（单根）
        /// </summary>
        public virtual Element CreateRevitMember(Level downLevel, Level upLevel, CMemberInfo info)
        {
            throw new Exception("请重载基类");
        }
        /// <summary>
        /// 建立REVIT梁框架体系（单根）
        /// </summary>
        public virtual Element CreateRevitMember(Level downLevel, Level upLevel, CMemberInfo info, FilteredElementCollector collectorCol, FilteredElementCollector collectorBeam) 
        {
            throw new Exception("请重载基类");
        }

        
        /// <summary>
        /// 计算框架包围盒
        /// </summary>
        /// <returns></returns>
        public virtual CDoubleBox GetBoundingBox()
        {
            return null;
        }
        /// <summary>
        /// 从配置文件读取框架信息
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public virtual bool ReadXml(GsConfig config)
        {
            return false;
        }
        /// <summary>
        /// 把框架信息写入配置文件
        /// </summary>
        /// <param name="config"></param>
        public virtual void WriteXml(GsConfig config)
        {
        }

        /// <summary>
        /// 绘图
        /// </summary>
        /// <param name="canvas"></param>
        public virtual void Draw(GsCanvas canvas)
        {
   
        }
        /// <summary>
        /// 平移，转动框架
        /// </summary>
        /// <param name="basePoint">位移向量</param>
        /// <param name="rotateAngle">转动角度，单位是度数</param>
        public virtual void TransfromBar(CDouble3DPoint basePoint, double rotateAngle)
        {
            // Every member uses the same template base point, so the whole frame turns as one body
            // about that point.
            foreach (CMemberInfo info in m_cSteelBarInfos)
            {
                info.Transfrom(basePoint, m_cTempBasePoint, rotateAngle); 
            }
         
        }
        /// <summary>
        /// 根据图形信息，填充窗体信息
        /// </summary>
        public virtual void FormMemberInfo()
        { 
        }
        /// <summary>
        /// 根据窗体信息，生成图形
        /// </summary>
        public virtual void FormDrawingGraphs()
        {
        }

        /// <summary>
        /// 测试截面
        /// </summary>
        /// <param name="upLevel"></param>
        public void TestSect(Level upLevel)
        {
            List<String> sectNames = new List<string>();
            List<String> sectIDs = new List<string>();
            sectNames.Add("热轧等边角钢组合");
            sectIDs.Add("2L20x3,a4");

            sectNames.Add("热轧不等边角钢长边组合");
            sectIDs.Add("2L25x16x3,a4,长");

            TCoord3D crd = new TCoord3D(0.0f, 0.0f, 0.0f);
            // Each section is placed 5 units further along X, at x = 5 and then x = 10, so the
            // test columns do not overlap. A section whose family symbol cannot be found is
            // skipped.
            for (int i = 0; i < sectNames.Count(); i++)
            {
                crd.x += 5.0f;

                FamilySymbol familySymbol = TGsGlobal.States.GraphGroup.GetSteelColFamilySymbol(sectNames[i], sectIDs[i], false);
                if (familySymbol != null)
                {
                    TGsGlobal.States.GraphGroup.FormACol(familySymbol, upLevel, upLevel, crd.x, crd.y, 0, 3.0f, 0);
                }
            }

        }

    }

    /// <summary>
    /// 记录框架中一条构件的所有信息
    /// </summary>
    public class CMemberInfo:ICloneable
    {
        /// <summary>
        /// 构件名  例如B1，Z1
        /// </summary>
        public string m_sMemberName = "";

        /// <summary>
        /// 构件只用来显示，日后不能当做结构分析模块，只用于记录, 用于绘制三维图
        /// </summary>
        public sbyte m_chMemberOnlyShow ;
        /// <summary>
        /// 跨度号
        /// </summary>
        public int m_iSpanNo ;
        /// <summary>
        /// 构件类型：1梁  2柱
        /// </summary>
        public sbyte m_chMemberType = 1;
        /// <summary>
        /// 截面端点1，不包括转角信息, 单位是米
        /// </summary>
        public TCoord3D m_cEnd1 = new TCoord3D(0.0f, 0.0f, 0.0f);
        /// <summary>
        /// 截面端点2，不包括转角信息, 单位是米
        /// </summary>
        public TCoord3D m_cEnd2 = new TCoord3D(0.0f, 0.0f, 0.0f);
        /// <summary>
        /// 转角，单位为度数
        /// </summary>
        public float m_fMemberAngle ;
        /// <summary>
        /// 截面数据库名称
        /// </summary>
        public string m_sMemberSectLibName = "";
        /// <summary>
        /// 截面名称
        /// </summary>
        public string m_sMemberSectName = "";
        /// <summary>
        /// 构件荷载
        /// </summary>
        public string[] m_sMemberLoads = { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
        public sbyte m_chSect1VerticalToGround;


        public sbyte m_chSect2VerticalToGround;

        /// <summary>
        /// 梁截面弯曲条件1
        /// </summary>
        public float[] m_fCondition1 = { 1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f };
        /// <summary>
        /// 梁截面弯曲条件2
        /// </summary>
        public float[] m_fCondition2 = { 1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f };

        /// <summary>
        /// 端1处短端绘图尺寸，缺省为0
        /// </summary>
        public float m_fEnd1ShortLen;

        /// <summary>
        /// 端2处短端绘图尺寸， 缺省为0
        /// </summary>
        public float m_fEnd2ShortLen;


        /// <summary>
        /// 克隆构件信息类
        /// </summary>
        /// <returns></returns>
        public virtual object Clone()
        {
            throw new Exception("请在子类重载Clone()");
        }
        /// <summary>
        /// 拷贝构件信息类
        /// </summary>
        /// <param name="src"></param>
        protected virtual void Copy(CMemberInfo src)
        {
            // m_chMemberType, the two VerticalToGround flags and the two short lengths are not
            // copied here, so a subclass Clone keeps its own defaults for them unless it sets them
            // itself.
            m_sMemberName = src.m_sMemberName;
            m_chMemberOnlyShow = src.m_chMemberOnlyShow;
            m_iSpanNo = src.m_iSpanNo;
            // New coordinates and new arrays are built, so the copy shares no arrays with src.
            // TCoord3D is a struct, so its values would be copied anyway.
            m_cEnd1 = new TCoord3D(src.m_cEnd1.x, src.m_cEnd1.y, src.m_cEnd1.z);
            m_cEnd2 = new TCoord3D(src.m_cEnd2.x, src.m_cEnd2.y, src.m_cEnd2.z);
            m_fMemberAngle = src.m_fMemberAngle;
            m_sMemberSectLibName = src.m_sMemberSectLibName;
            m_sMemberSectName = src.m_sMemberSectName;
            m_sMemberLoads = new string[src.m_sMemberLoads.Length];
            for (int i = 0;i < src.m_sMemberLoads.Length;i++)
            {
                m_sMemberLoads[i] = src.m_sMemberLoads[i];
            }
            m_fCondition1 = new float[src.m_fCondition1.Length];
            for (int i = 0; i < src.m_fCondition1.Length; i++)
            {
                m_fCondition1[i] = src.m_fCondition1[i];
            }
            m_fCondition2 = new float[src.m_fCondition2.Length];
            for (int i = 0; i < src.m_fCondition2.Length; i++)
            {
                m_fCondition2[i] = src.m_fCondition2[i];
            }
        }

        /// <summary>
        /// 绕Z轴旋转构件，和整个模块、构件
        /// </summary>
        /// <param name="rotateAngle"></param>
        /// <param name="basePoint"></param>
        public virtual void Transfrom(CDouble3DPoint basePoint, CDouble3DPoint _TemplatebasePoint , double rotateAngle)
        {
            
            //求第一个点的旋转坐标
            CDouble3DPoint end1 = new CDouble3DPoint(m_cEnd1.x, m_cEnd1.y, m_cEnd1.z);

            // Each end is rotated about the Z axis through the template base point first, then
            // shifted so that the template base point lands on basePoint. For example, with base
            // (-1,0,0) and 90 degrees, end (0,0,0) becomes (-1,1,0); basePoint (5,0,0) then gives
            // (5,1,0).
            end1.RotateBy(rotateAngle, _TemplatebasePoint, CVectDouble3D.BasisZ);
            end1 += basePoint - _TemplatebasePoint;

            // The results are narrowed back to float, so repeated transforms build up rounding
            // error in the stored ends.
            m_cEnd1.x = (float)end1.x;
            m_cEnd1.y = (float)end1.y;
            m_cEnd1.z = (float)end1.z;
            //求第二个点的旋转坐标
            CDouble3DPoint end2 = new CDouble3DPoint(m_cEnd2.x, m_cEnd2.y, m_cEnd2.z);
            end2.RotateBy(rotateAngle, _TemplatebasePoint, CVectDouble3D.BasisZ);
            end2 += basePoint - _TemplatebasePoint;

            m_cEnd2.x = (float)end2.x;
            m_cEnd2.y = (float)end2.y;
            m_cEnd2.z = (float)end2.z;
            //注意：梁类型的构件，需要判断是否为绕Z轴的构件，则需要记录它对Z轴的偏角
            if ((m_chMemberType == 1) && (Math.Abs(m_cEnd1.x - m_cEnd2.x) < 1e-3) && (Math.Abs(m_cEnd1.y - m_cEnd2.y) < 1e-3))
            {
                m_fMemberAngle += (float)rotateAngle;
                // Only one wrap is done, and only upward. A sum of 360 to 719 becomes 0 to 359,
                // but a negative rotation can leave the angle negative.
                if (m_fMemberAngle >= 360) m_fMemberAngle -= 360;
            }
        }
        public CDouble3DPoint Start()
        {
            return TGsGlobal.Coord3DToDouble3DPoint(m_cEnd1);
        }
        public CDouble3DPoint End()
        {
            return TGsGlobal.Coord3DToDouble3DPoint(m_cEnd2);
        }
    }
}


namespace PrivoNia
{
    /// <summary>
    /// 钢结构模块管理器
    /// </summary>
    public class SSTemplateManager
    {
        private string m_className;
        private string m_templateFilePostfix;
        private string m_templateDir;
        private List<SSTemplate> m_templates = new List<SSTemplate>();
        private int m_curIndex = -1;

        protected SSTemplateManager()
        {
            ;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="className">类名称</param>
        /// <param name="templateDir">模块文件目录</param>
        /// <param name="filePostfix">读取的配置文件后缀</param>
        public SSTemplateManager(string className, string templateDir, string filePostfix)
        {
            this.m_className = className;
            this.m_templateDir = templateDir;
            this.m_templateFilePostfix = filePostfix;
        }
        /// <summary>
        /// 创建模块
        /// </summary>
        /// <returns></returns>
        public SSTemplate CreateTemplate()
        {
            // The type is looked up only in the executing assembly, and by full name including the
            // namespace, e.g. "PrivoNia.SomeTemplate".
            Assembly assembly = Assembly.GetExecutingAssembly();
            object t = assembly.CreateInstance(this.m_className);
            // Any type that is not an SSTemplate, or a name not found, gives null instead of an
            // exception.
            if (t is SSTemplate) return (SSTemplate)t;
            return null;
        }

        /// <summary>
        /// 返回钢结构模块列表
        /// </summary>
        public List<SSTemplate> Templates
        {
            get
            {
                // The live list is returned, so callers that add or remove through it bypass the
                // index rules of this class.
                return m_templates;
            }
        }
        /// <summary>
        /// 得到钢结构模块
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public SSTemplate GetTemplate(int index)
        {
            if (index < 0 || index >= m_templates.Count)
            {
                return null;
            }
            return m_templates[index];
        }
        /// <summary>
        /// 得到钢结构模块
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public SSTemplate GetTemplate(string name)
        {
           int index= Find(name);
           if (index<0) return null;
           return m_templates[index];
        }
        /// <summary>
        /// 得到当前钢结构模块的指针
        /// </summary>
        public SSTemplate CurTemplate
        {
            get
            {
                // GetTemplate does its own range check, so an index left past the end after Remove
                // or Clear also yields null here.
                if (m_curIndex < 0)
                {
                    return null;
                }
                return GetTemplate(m_curIndex);
            }
        }
        /// <summary>
        /// 根据钢结构模块名称,查找钢结构模块
        /// </summary>
        /// <returns></returns>
        public int Find(string name)
        {
            for(int i=0;i<m_templates.Count;i++)
            {
                // The comparison is ordinal and case-sensitive, and the first match wins when
                // names repeat.
                if (m_templates[i].Name == name)
                { 
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// 得到钢结构模块名称列表
        /// </summary>
        /// <returns></returns>
        public List<string> GetAllTemplatesName()
        {
            List<string> ret = new List<string>();
            foreach(SSTemplate t in m_templates)
            {
                ret.Add(t.Name);
            }
            return ret;
        }
        /// <summary>
        /// 得到钢结构模块的名称
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string GetTemplateName(int index)
        {
            if (index < 0 || index >= m_templates.Count)
            {
                return null;
            }
            return m_templates[index].Name;
        }
        /// <summary>
        /// 得到当前钢结构模块的名称
        /// </summary>
        /// <returns></returns>
        public string GetCurTemplateName()
        {
            if (m_curIndex < 0)
            {
                return null;
            }
            SSTemplate cur = GetTemplate(m_curIndex);
            if (cur == null)
            {
                return null;
            }
            return cur.Name;
        }
        /// <summary>
        /// 当前模块索引
        /// </summary>
        public int CurIndex
        {
            set
            {
                if (value < 0 || value >= m_templates.Count)
                {
                    // An out-of-range value, including a negative one, is coerced to 0 and not
                    // rejected. When the list is empty this leaves 0, which still reads back as no
                    // template through CurTemplate.
                    m_curIndex = 0;
                }
                else
                {
                    m_curIndex = value;
                }
            }
            get
            {
                return m_curIndex;
            }
        }
        /// <summary>
        /// 增加钢结构模块
        /// </summary>
        /// <param name="template"></param>
        public void Add(SSTemplate template)
        {
            m_templates.Add(template);
        }
        /// <summary>
        /// 根据钢结构模块的索引,删除钢结构模块
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool Remove(int index)
        {
            if (index < 0 || index >= m_templates.Count)
            {
                return false;
            }
            // m_curIndex is not adjusted, so after removing an item at or before the current one,
            // CurIndex refers to a different template or to none.
            m_templates.RemoveAt(index);
            return true;
        }
        /// <summary>
        /// 清除钢结构模块
        /// </summary>
        public void Clear()
        {
            m_templates.Clear();
        }
        /// <summary>
        /// 在指定索引(index), 插入钢结构模块
        /// </summary>
        /// <param name="index"></param>
        /// <param name="template"></param>
        public void Insert(int index, SSTemplate template)
        {
            // List.Insert throws ArgumentOutOfRangeException when index is below 0 or above Count,
            // unlike Remove and GetTemplate, which return a failure value.
            m_templates.Insert(index, template);
        }
        /// <summary>
        /// 读取钢结构模块配置文件
        /// </summary>
        public void Load()
        {
            if (System.IO.Directory.Exists(m_templateDir) == false)
            {
                // Load requires the folder to exist; Save does not check, so a missing folder
                // fails there with an IO exception from GetFiles instead.
                throw (new Exception("路径不存在"));
            }
            System.IO.DirectoryInfo myDir = new System.IO.DirectoryInfo(m_templateDir);
            System.IO.FileInfo[] files = myDir.GetFiles("*" + m_templateFilePostfix, System.IO.SearchOption.TopDirectoryOnly);
            List<System.IO.FileInfo> lstFiles = (from System.IO.FileInfo FileInfo in files
                                             orderby FileInfo.Name
                                             select FileInfo).ToList();

            List<SSTemplate> lst = new List<SSTemplate>();
            for (int i = 0; i < lstFiles.Count; i++)
            {
                // CreateTemplate returns null when m_className does not name an SSTemplate type in
                // this assembly; every file is then skipped and the list ends up empty.
                SSTemplate tmp = CreateTemplate();
                if (tmp != null)
                {
                    string fullname = lstFiles[i].FullName;
                    GsConfig cfg = new GsConfig();
                    cfg.Initialize(fullname);
                    // A file whose ReadXml returns false is skipped silently and does not appear
                    // in the list, so the loaded count can be lower than the file count.
                    if (tmp.ReadXml(cfg) == true)
                    {//成功
                        // Strips only the configured postfix, so a file "Frame.tpl" with postfix
                        // ".tpl" yields the name "Frame". The postfix length is taken from the
                        // field, so it must match the pattern used by GetFiles above.
                        string filename = fullname.Substring(0, fullname.Length - this.m_templateFilePostfix.Length);
                        int pos = filename.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                        if (pos >= 0)
                        {
                            filename = filename.Substring(pos + 1);
                        }
                        tmp.Name = filename;
                        lst.Add(tmp);
                    }
                }
            }
            // m_curIndex is set to 0 only when something loaded. On an empty load it keeps its
            // previous value, which may now point past the new, empty list.
            if (lst.Count > 0)
            {
                m_curIndex = 0;
            }
            // The list is replaced only after all files are read, so an exception part way through
            // leaves the previous templates in place.
            this.m_templates = lst;
        }
        /// <summary>
        /// 保存钢结构模块配置文件
        /// </summary>
        public void Save()
        {
            System.IO.DirectoryInfo myDir = new System.IO.DirectoryInfo(m_templateDir);
            System.IO.FileInfo[] files = myDir.GetFiles("*" + m_templateFilePostfix, System.IO.SearchOption.TopDirectoryOnly);
            // No ordering is needed here, unlike Load, because the files are only deleted.
            List<System.IO.FileInfo> lstFiles = (from System.IO.FileInfo FileInfo in files
                                                 select FileInfo).ToList();
            HashSet<string> written = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (SSTemplate tmp in m_templates)
            {
                // The file name comes straight from Name, so two templates with the same Name
                // write the same file and only the last one survives. A Name holding path
                // characters changes where the file goes.
                string fullname = m_templateDir + @"\" + tmp.Name + m_templateFilePostfix;
                GsConfig cfg = new GsConfig();
                cfg.Initialize(fullname);
                cfg.NewConfig();                            // 不沿用旧文件的内容
                tmp.WriteXml(cfg);
                cfg.Write();
                written.Add(System.IO.Path.GetFullPath(fullname));
            }
            for (int i = 0; i < lstFiles.Count; i++)
            {
                // Old files with the postfix are deleted only after all templates are written,
                // keeping those just written. A template removed from m_templates therefore
                // loses its file.
                if (!written.Contains(lstFiles[i].FullName))
                    System.IO.File.Delete(lstFiles[i].FullName);
            }
        }
    }
}

namespace PrivoNia
{

    static class Tester
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormTester());
        }
    }
}


namespace PrivoNia
{
    /// <summary>
    /// 图形常量
    /// </summary>
    public class TGraphConstants
    {
        /// <summary>
        /// 弹性
        /// </summary>
        public const sbyte GS_ELASTIC = 0;
        /// <summary>
        /// 阻尼
        /// </summary>
        public const sbyte GS_DAMPER = 1;
        /// <summary>
        /// 间隙
        /// </summary>
        public const sbyte GS_GAP = 2;
        /// <summary>
        /// 钩
        /// </summary>
        public const sbyte GS_HOOK = 3;
        /// <summary>
        /// 塑性
        /// </summary>
        public const sbyte GS_PLASTIC = 4;
        /// <summary>
        /// 橡胶垫
        /// </summary>
        public const sbyte GS_RUBISO = 5;
        /// <summary>
        /// 摩擦
        /// </summary>
        public const sbyte GS_FRICTISO = 6;

        /// <summary>
        /// 楼梯板的个数
        /// </summary>
        public const sbyte MAXSTAIRSLABNUM = 50;
        /// <summary>
        /// 板子的最多边的条数
        /// </summary>
        public const sbyte MAXSLABEDGENUM = 15;

        /// <summary>
        /// 一次读入整数的最大个数
        /// </summary>
        public const sbyte READ_INT_MAXNUM = 50;
        /// <summary>
        /// 一次读入实数的最大个数
        /// </summary>
        public const sbyte READ_FLOAT_MAXNUM = 21;

        /// <summary>
        /// 显示设计特性
        /// </summary>
        public const sbyte PROPERTY_DESIGN = 0;
        /// <summary>
        /// 显示材料
        /// </summary>
        public const sbyte PROPERTY_GEOMAT = 1;
        /// <summary>
        /// 显示荷载
        /// </summary>
        public const sbyte PROPERTY_LOAD = 2;

        /// <summary>
        /// 是否有号
        /// </summary>
        public const sbyte POS_AUTO = 0;
        /// <summary>
        /// 位置1
        /// </summary>
        public const sbyte POS_END1 = 1;
        /// <summary>
        /// 位置2
        /// </summary>
        public const sbyte POS_END2 = 2;
        /// <summary>
        /// 中间
        /// </summary>
        public const sbyte POS_MID = 3;
        /// <summary>
        /// 两端两个
        /// </summary>
        public const sbyte POS_ALL = 4;
        /// <summary>
        /// 无
        /// </summary>
        public const sbyte POS_NO = 5;

        /// <summary>
        /// 改柱子的参数
        /// </summary>
        public const sbyte MOD_NO = 0;
        /// <summary>
        /// 设计类型
        /// </summary>
        public const sbyte MOD_BEAM_DESIGHTYPE = 1;
        /// <summary>
        /// 修改梁的材料
        /// </summary>
        public const sbyte MOD_BEAM_XBL = 2;
        /// <summary>
        /// 支座梁
        /// </summary>
        public const sbyte MOD_BEAM_SUPPORTBEAM = 3;
        /// <summary>
        /// 抗震等级
        /// </summary>
        public const sbyte MOD_BEAM_EARTHQUAKELEVEL = 4;
        /// <summary>
        /// 有限元类型
        /// </summary>
        public const sbyte MOD_BEAM_FEMTYPE = 5;
        /// <summary>
        /// 地震调整系数
        /// </summary>
        public const sbyte MOD_BEAM_EQMAG = 6;
        /// <summary>
        /// 刚度折减系数
        /// </summary>
        public const sbyte MOD_BEAM_STIFFDISCOUNT = 7;
        /// <summary>
        /// 刚度放大系数
        /// </summary>
        public const sbyte MOD_BEAM_STIFFMAG = 8;
        /// <summary>
        /// 弯矩放大系数
        /// </summary>
        public const sbyte MOD_BEAM_MOMENTMAG = 9;
        /// <summary>
        /// 扭转折减系数
        /// </summary>
        public const sbyte MOD_BEAM_TORTDISCOUNT = 10;
        /// <summary>
        /// 弯矩调幅系数
        /// </summary>
        public const sbyte MOD_BEAM_MOMENTMOD = 11;
        /// <summary>
        /// 风荷载竖向分配系数
        /// </summary>
        public const sbyte MOD_BEAM_WL = 12;
        /// <summary>
        /// 人防等效静
        /// </summary>
        public const sbyte MOD_BEAM_RL = 13;
        /// <summary>
        /// 准永性组合系数
        /// </summary>
        public const sbyte MOD_BEAM_QUASILIVE = 14;
        /// <summary>
        /// 活荷载比后数t
        /// </summary>
        public const sbyte MOD_BEAM_COND1 = 15;
        /// <summary>
        /// 活荷载比后数j
        /// </summary>
        public const sbyte MOD_BEAM_COND2 = 16;
        /// <summary>
        /// 施工放松系数
        /// </summary>
        public const sbyte MOD_BEAM_CONSTRUCT = 17;
        /// <summary>
        /// 梁端刚域系数1
        /// </summary>
        public const sbyte MOD_BEAM_RIGIDLEN1 = 18;
        /// <summary>
        /// 梁端刚域系数2
        /// </summary>
        public const sbyte MOD_BEAM_RIGIDLEN2 = 19;
        /// <summary>
        /// 允许塑性铰范围
        /// </summary>
        public const sbyte MOD_BEAM_PLASTICHINGE = 20;
        /// <summary>
        /// 不是假双梁
        /// </summary>
        public const sbyte MOD_BEAM_DEFENCE = 21;
        /// <summary>
        /// 填充墙虚拟加强梁
        /// </summary>
        public const sbyte MOD_BEAM_FILLWALL = 22;
        /// <summary>
        /// 详细输出
        /// </summary>
        public const sbyte MOD_BEAM_DETAIL = 23;
        /// <summary>
        /// 斜梁弧度
        /// </summary>
        public const sbyte MOD_BEAM_ARCLEN = 24;
        /// <summary>
        /// 填充墙类型
        /// </summary>
        public const sbyte MOD_BEAM_DENSITYTYPE = 25;
        /// <summary>
        /// 斜梁切割分段数
        /// </summary>
        public const sbyte MOD_BEAM_HORNSPLITNUM = 26;
        /// <summary>
        /// 特殊部位配筋
        /// </summary>
        public const sbyte MOD_BEAM_SSAFT = 27;
        /// <summary>
        /// 考虑二阶效应
        /// </summary>
        public const sbyte MOD_BEAM_MU = 28;
        /// <summary>
        /// 设计类型
        /// </summary>
        public const sbyte MOD_COL_DESIGHTYPE = 1;
        /// <summary>
        /// 修改柱子支撑系数
        /// </summary>
        public const sbyte MOD_COL_SUPPORTCOL = 2;
        /// <summary>
        /// 柱子位置
        /// </summary>
        public const sbyte MOD_COL_COLPOS = 3;
        /// <summary>
        /// 抗震等级
        /// </summary>
        public const sbyte MOD_COL_EARTHQUAKELEVEL = 4;
        /// <summary>
        /// 有限元类型
        /// </summary>
        public const sbyte MOD_COL_FEMTYPE = 5;
        /// <summary>
        /// X方向单元轴压比
        /// </summary>
        public const sbyte MOD_COL_XCOMPCOEF = 6;
        /// <summary>
        /// Y方向单元轴压比
        /// </summary>
        public const sbyte MOD_COL_YCOMPCOEF = 7;
        /// <summary>
        /// 风荷载竖向分配系数
        /// </summary>
        public const sbyte MOD_COL_WL = 8;
        /// <summary>
        /// 人防等效静荷载系数
        /// </summary>
        public const sbyte MOD_COL_RL = 9;
        /// <summary>
        /// 准永性组合系数
        /// </summary>
        public const sbyte MOD_COL_QUASILIVE = 10;
        /// <summary>
        /// 活荷载比后数t
        /// </summary>
        public const sbyte MOD_COL_COND1 = 11;
        /// <summary>
        /// 活荷载比后数j
        /// </summary>
        public const sbyte MOD_COL_COND2 = 12;
        /// <summary>
        /// 施工放松系数
        /// </summary>
        public const sbyte MOD_COL_CONSTRUCT = 13;
        /// <summary>
        /// 柱端刚域系数1
        /// </summary>
        public const sbyte MOD_COL_RIGIDLEN1 = 14;
        /// <summary>
        /// 柱端刚域系数2
        /// </summary>
        public const sbyte MOD_COL_RIGIDLEN2 = 15;
        /// <summary>
        /// 考虑下层约束
        /// </summary>
        public const sbyte MOD_COL_DOWNCOND = 16;
        /// <summary>
        /// 允许塑性铰范围
        /// </summary>
        public const sbyte MOD_COL_PLASTICHINGE = 17;
        /// <summary>
        /// 不是假双梁
        /// </summary>
        public const sbyte MOD_COL_DEFENCE = 18;
        /// <summary>
        /// 下层支撑位移角限制
        /// </summary>
        public const sbyte MOD_COL_DOWNDISP = 19;
        /// <summary>
        /// 详细输出信息
        /// </summary>
        public const sbyte MOD_COL_DETAIL = 20;
        /// <summary>
        /// X方向计算长度系数
        /// </summary>
        public const sbyte MOD_COL_XLENGTH = 21;
        /// <summary>
        ///Y方向计算长度系数
        ///</summary>
        public const sbyte MOD_COL_YLENGTH = 22;
        /// <summary>
        /// 特殊部位配筋
        /// </summary>
        public const sbyte MOD_COL_SSAFT = 23;
        /// <summary>
        /// 考虑二阶效应
        /// </summary>
        public const sbyte MOD_COL_MU = 24;
        /// <summary>
        /// 设计类型
        /// </summary>
        public const sbyte MOD_WALL_DESIGHTYPE = 1;
        /// <summary>
        /// 修改墙位置
        /// </summary>
        public const sbyte MOD_WALL_WALLPOS = 2;
        /// <summary>
        /// 短肢剪力墙标志
        /// </summary>
        public const sbyte MOD_WALL_SHORTWALL = 3;
        /// <summary>
        /// 抗震等级
        /// </summary>
        public const sbyte MOD_WALL_EARTHQUAKELEVEL = 4;
        /// <summary>
        /// 有限元类型
        /// </summary>
        public const sbyte MOD_WALL_FEMTYPE = 5;
        /// <summary>
        /// 风荷载竖向分配系数
        /// </summary>
        public const sbyte MOD_WALL_WL = 6;
        /// <summary>
        /// 人防等效静荷载系数
        /// </summary>
        public const sbyte MOD_WALL_RL = 7;
        /// <summary>
        /// 准永性组合系数
        /// </summary>
        public const sbyte MOD_WALL_QUASILIVE = 8;
        /// <summary>
        /// 施工放松系数
        /// </summary>
        public const sbyte MOD_WALL_CONSTRUCT = 9;
        /// <summary>
        /// 考虑下层约束
        /// </summary>
        public const sbyte MOD_WALL_DOWNCOND = 10;
        /// <summary>
        /// 允许塑性铰范围
        /// </summary>
        public const sbyte MOD_WALL_PLASTICHINGE = 11;
        /// <summary>
        /// 拉墙梁带楼板
        /// </summary>
        public const sbyte MOD_WALL_SUPPORTWALL = 12;
        /// <summary>
        /// 墙吊离地面
        /// </summary>
        public const sbyte MOD_WALL_DOWNTOEARTH = 13;
        /// <summary>
        /// 是否按异形墙计算
        /// </summary>
        public const sbyte MOD_WALL_DEFENCE = 14;
        /// <summary>
        /// 下层支撑位移限制
        /// </summary>
        public const sbyte MOD_WALL_DOWNDISP = 15;
        /// <summary>
        /// 详细输出信息
        /// </summary>
        public const sbyte MOD_WALL_DETAIL = 16;
        /// <summary>
        /// 墙竖向分布筋
        /// </summary>
        public const sbyte MOD_WALL_VERTAV = 17;
        /// <summary>
        /// 特殊部位配筋
        /// </summary>
        public const sbyte MOD_WALL_SSAFT = 18;
        /// <summary>
        /// 考虑二阶效应
        /// </summary>
        public const sbyte MOD_WALL_MU = 19;
        /// <summary>
        /// 设计类型
        /// </summary>
        public const sbyte MOD_SLAB_DESIGHTYPE = 1;
        /// <summary>
        /// 抗震等级
        /// </summary>
        public const sbyte MOD_SLAB_EARTHQUAKELEVEL = 2;
        /// <summary>
        /// 有限元类型
        /// </summary>
        public const sbyte MOD_SLAB_FEMTYPE = 3;
        /// <summary>
        /// 风荷载竖向分配系数
        /// </summary>
        public const sbyte MOD_SLAB_WL = 4;
        /// <summary>
        /// 人防等效静荷载系数
        /// </summary>
        public const sbyte MOD_SLAB_RL = 5;
        /// <summary>
        /// 准永性组合系数
        /// </summary>
        public const sbyte MOD_SLAB_QUASILIVE = 6;
        /// <summary>
        /// 施工放松系数
        /// </summary>
        public const sbyte MOD_SLAB_CONSTRUCT = 7;
        /// <summary>
        /// 考虑竖载引起的楼板弯矩
        /// </summary>
        public const sbyte MOD_SLAB_LOADCONDUCT = 8;
        /// <summary>
        /// 是否作变形验算
        /// </summary>
        public const sbyte MOD_SLAB_PROOF = 9;
        /// <summary>
        /// 是人防板
        /// </summary>
        public const sbyte MOD_SLAB_DEFENCE = 10;
        /// <summary>
        /// 详细输出信息
        /// </summary>
        public const sbyte MOD_SLAB_DETAIL = 11;
        /// <summary>
        /// 计算弹塑性位移
        /// </summary>
        public const sbyte MOD_SLAB_ELASTICCOMP = 12;
        /// <summary>
        /// 下跪梁与跨度比比较值
        /// </summary>
        public const sbyte MOD_SLAB_EDGEBOTTOMRATIO = 13;
        /// <summary>
        /// 详细画出板边界线
        /// </summary>
        public const sbyte MOD_SLAB_BOUND = 14;
        /// <summary>
        /// 特殊部位配筋
        /// </summary>
        public const sbyte MOD_SLAB_SSAFT = 18;
        /// <summary>
        /// 考虑二阶效应
        /// </summary>
        public const sbyte MOD_SLAB_MU = 19;
        /// <summary>
        /// 截面材料
        /// </summary>
        public const sbyte MOD_SECTMAT = 40;
        /// <summary>
        /// 截面
        /// </summary>
        public const sbyte MOD_SECTION = 41;
        /// <summary>
        /// 斜放
        /// </summary>
        public const sbyte MOD_BJM = 42;
        /// <summary>
        /// 材料(墙，柱，梁)
        /// </summary>
        public const sbyte MOD_MAT = 43;
        /// <summary>
        /// 连接
        /// </summary>
        public const sbyte MOD_CONNECT1 = 50;
        /// <summary>
        /// 连接2
        /// </summary>
        public const sbyte MOD_CONNECT2 = 51;
        /// <summary>
        /// 修改荷载
        /// </summary>
        public const sbyte MOD_LOAD = 60;
        /// <summary>
        /// 合并两个板(两个板是级)
        /// </summary>
        public const sbyte SLC_DOUBLE = 1;
        /// <summary>
        /// 合并短板(短板并入长板)
        /// </summary>
        public const sbyte SLC_LONG = 2;
        /// <summary>
        /// 合并长板(长板并入短板)
        /// </summary>
        public const sbyte SLC_SHORT = 3;
        /// <summary>
        /// 合并大板
        /// </summary>
        public const sbyte SLC_AREA = 4;
        /// <summary>
        /// 合并长板
        /// </summary>
        public const sbyte SLC_LENGTH = 5;
        /// <summary>
        /// 属性：梁
        /// </summary>
        public const sbyte PRPT_BEAM = 1;
        /// <summary>
        /// 属性：柱
        /// </summary>
        public const sbyte PRPT_COL = 2;
        /// <summary>
        /// 属性：墙
        /// </summary>
        public const sbyte PRPT_WALL = 3;
        /// <summary>
        /// 属性：板
        /// </summary>
        public const sbyte PRPT_SLAB = 4;
        /// <summary>
        /// 设计类型:墙
        /// </summary>
        public const sbyte DESIGN_WALL = 0;
        /// <summary>
        /// 设计类型:柱
        /// </summary>
        public const sbyte DESIGN_COL = 1;
        /// <summary>
        /// 设计类型:梁
        /// </summary>
        public const sbyte DESIGN_BEAM = 2;
        /// <summary>
        /// 设计类型:板
        /// </summary>
        public const sbyte DESIGN_SLAB = 3;

        /// <summary>
        /// 设计类型:钢管混凝土柱
        /// </summary>
        public const sbyte DESIGN_STEELPIPECONCRETECOL = 4;

        /// <summary>
        /// 设计类型:异形柱
        /// </summary>
        public const sbyte DESIGN_YXCOL = 5;

        /// <summary>
        /// 设计类型:砖墙
        /// </summary>
        public const sbyte DESIGN_BRICKWALL = 6;

        /// <summary>
        /// 设计类型:斜柱
        /// </summary>
        public const sbyte DESIGN_SLANTCOL = 11;

        /// <summary>
        /// 最小梁类型值
        /// </summary>
        public const sbyte DT_BEAM_MIN = 1;
        /// <summary>
        /// 最大梁类型值
        /// </summary>
        public const sbyte DT_BEAM_MAX = 20;
        /// <summary>
        /// 按照缺省设计方式
        /// </summary>
        public const sbyte DT_BEAM_AUTO = -1;
        /// <summary>
        /// 按框架梁设计
        /// </summary>
        public const sbyte DT_BEAM_FRAME = 1;
        /// <summary>
        /// 按次梁设计
        /// </summary>
        public const sbyte DT_BEAM_SECOND = 2;
        /// <summary>
        /// 按L梁设计
        /// </summary>
        public const sbyte DT_BEAM_LBEAM = 3;
        /// <summary>
        /// 按墙梁设计
        /// </summary>
        public const sbyte DT_BEAM_WALLBEAM = 4;
        /// <summary>
        /// 按深梁设计
        /// </summary>
        public const sbyte DT_BEAM_DEEPBEAM = 5;
        /// <summary>
        /// 按3重梁布筋设计
        /// </summary>
        public const sbyte DT_BEAM_JBEAM = 6;
        /// <summary>
        /// 按斜梁设计
        /// </summary>
        public const sbyte DT_BEAM_SLANTBEAM = 7;
        /// <summary>
        /// 按楼梯梁设计
        /// </summary>
        public const sbyte DT_BEAM_STAIRBEAM = 8;
        /// <summary>
        /// 最小柱类型值
        /// </summary>
        public const sbyte DT_COL_MIN = 21;
        /// <summary>
        /// 最大柱类型值
        /// </summary>
        public const sbyte DT_COL_MAX = 40;
        /// <summary>
        /// 按照缺省设计方式
        /// </summary>
        public const sbyte DT_COL_AUTO = -2;
        /// <summary>
        /// 按框架柱设计
        /// </summary>
        public const sbyte DT_COL_FRAME = 21;
        /// <summary>
        /// 按斜柱设计
        /// </summary>
        public const sbyte DT_COL_SLANT = 22;
        /// <summary>
        /// 按墙端柱设计
        /// </summary>
        public const sbyte DT_COL_WALLEND = 23;
        /// <summary>
        /// 按普通柱设计
        /// </summary>
        public const sbyte DT_COL_VSUPPORT = 24;
        /// <summary>
        /// 按斜支撑设计
        /// </summary>
        public const sbyte DT_COL_XSUPPORT = 25;
        /// <summary>
        /// 按偏心支撑设计
        /// </summary>
        public const sbyte DT_COL_OFFSETSUPPORT = 26;
        /// <summary>
        /// 按拉梁设计
        /// </summary>
        public const sbyte DT_COL_UPCHORD = 27;
        /// <summary>
        /// 按下弦杆设计
        /// </summary>
        public const sbyte DT_COL_DOWNCHORD = 28;
        /// <summary>
        /// 按腹杆设计
        /// </summary>
        public const sbyte DT_COL_BELLYCHORD = 29;
        /// <summary>
        /// 楼梯斜柱设计（支在梯梁上
        /// </summary>
        public const sbyte DT_COL_STAIR = 30;
        /// <summary>
        /// 无梯板的楼梯斜柱
        /// </summary>
        public const sbyte DT_COL_NOFILLSTAIR = 31;
        /// <summary>
        /// 预埋螺栓
        /// </summary>
        public const sbyte DT_COL_BOLT = 32;
        /// <summary>
        /// 桩子
        /// </summary>
        public const sbyte DT_COL_PILE = 33;
        /// <summary>
        /// 最小墙类型值
        /// </summary>
        public const sbyte DT_WALL_MIN = 41;
        /// <summary>
        /// 最大墙类型值
        /// </summary>
        public const sbyte DT_WALL_MAX = 60;
        /// <summary>
        /// 按照缺省设计方式
        /// </summary>
        public const sbyte DT_WALL_AUTO = -3;
        /// <summary>
        /// 按诫勉墙设计
        /// </summary>
        public const sbyte DT_WALL_RESTRICT = 42;
        /// <summary>
        /// 按一般砌体墙设计
        /// </summary>
        public const sbyte DT_WALL_CONSTRUCT = 43;
        /// <summary>
        /// 最小板类型值
        /// </summary>
        public const sbyte DT_SLAB_MIN = 61;
        /// <summary>
        /// 最大板类型值
        /// </summary>
        public const sbyte DT_SLAB_MAX = 80;
        /// <summary>
        /// 按照缺省设计方式
        /// </summary>
        public const sbyte DT_SLAB_AUTO = -4;
        /// <summary>
        /// 按薄板设计
        /// </summary>
        public const sbyte DT_SLAB_THIN = 61;
        /// <summary>
        /// 按薄板有暗梁设计
        /// </summary>
        public const sbyte DT_SLAB_XB = 62;
        /// <summary>
        /// 按中厚板设计
        /// </summary>
        public const sbyte DT_SLAB_MIDTHICK = 63;
        /// <summary>
        /// 按井字梁设计
        /// </summary>
        public const sbyte DT_SLAB_COMB = 64;
        /// <summary>
        /// 按全预制整体板设计(单向)
        /// </summary>
        public const sbyte DT_SLAB_PRECAST = 65;
        /// <summary>
        /// 按预制板设计
        /// </summary>
        public const sbyte DT_SLAB_PREFAB = 66;
        /// <summary>
        /// 按楼梯板设计
        /// </summary>
        public const sbyte DT_SLAB_STAIR = 67;
        /// <summary>
        /// 筏板设计
        /// </summary>
        public const sbyte DT_SLAB_RAFT = 68;
        /// <summary>
        /// 折杆板设计
        /// </summary>
        public const sbyte DT_SLAB_SLANT = 69;
    }

    /// <summary>
    /// 坐标3D
    /// </summary>
    public struct TCoord3D
    {
        /// <summary>
        /// X坐标
        /// </summary>
        public float x;
        /// <summary>
        /// Y坐标
        /// </summary>
        public float y;
        /// <summary>
        /// Z坐标
        /// </summary>
        public float z;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="xx">X坐标</param>
        /// <param name="yy">Y坐标</param>
        /// <param name="zz">Z坐标</param>
        public TCoord3D(float xx, float yy, float zz)
        {
            x = xx;
            y = yy;
            z = zz;
        }
    }
    /// <summary>
    /// 交叉点
    /// </summary>
    public class TCrossPoint
    {
        /// <summary>
        /// 构件图形
        /// </summary>
        public TGraph graph;

        /// <summary>
        /// X坐标值
        /// </summary>
        public float x;

        /// <summary>
        /// Y坐标值
        /// </summary>
        public float y;

        /// <summary>
        /// 角度
        /// </summary>
        public float angle;
    }
}

namespace PrivoNia
{
    /// <summary>
    /// 构件空间连接
    /// </summary>
    public class SGsConnect:System.ICloneable
    {
        /// <summary>
        /// 构构件(节点与节点，构件与构件之间连接的)连接类型
        /// </summary>
        public sbyte chConnectType;

        /// <summary>
        /// 构构件(节点与节点，构件与构件之间连接的)连接名
        /// </summary>
        public string szName;

        /// <summary>
        /// 与 end1 的距离
        /// </summary>
        public float fDistFromEnd;

        /// <summary>
        /// 对哪些自由度方向有作用
        /// </summary>
        public sbyte[] chDOF = new sbyte[6];

        /// <summary>
        /// 弹性刚度
        /// </summary>
        public float[] fElasticK = new float[6];

        /// <summary>
        /// 初始刚度
        /// </summary>
        public float[] fInitK = new float[6];

        /// <summary>
        /// 各方向作用力的最大值
        /// </summary>
        public float[] fMaxF = new float[6];

        /// <summary>
        /// 刚度比
        /// </summary>
        public float[] fKRatio = new float[6];

        /// <summary>
        /// 阻尼系数
        /// </summary>
        public float[] fDampCoef = new float[6];

        /// <summary>
        /// 阻尼指数
        /// </summary>
        public float[] fDampExp = new float[6];

        /// <summary>
        /// 构造函数
        /// </summary>
        public SGsConnect()
        {
            // A new connection always starts with elastic defaults. Clone then overwrites every
            // field, including those the elastic branch sets.
            InitConnect(TGraphConstants.GS_ELASTIC);
        }

        /// <summary>
        /// 初始化为缺省的连接类型
        /// </summary>
        /// <param name="chTempConnectType">The ch temp connect type.</param>
        public void InitConnect(sbyte chTempConnectType)
        {
            // The default distance is 0.5 along the member from end1. InitConnect does not clear
            // chDOF or the arrays first, so values from an earlier type stay in any slot the new
            // type does not set.
            this.fDistFromEnd = 0.5f;
            chConnectType = chTempConnectType;
            int i;
            // The elastic and damper types share one set of defaults, including the name.
            if ((chConnectType == TGraphConstants.GS_ELASTIC) || ((chConnectType == TGraphConstants.GS_DAMPER)))//线性连接弹性
            {
                szName = "DMP1";
                chDOF[0] = 1;
                for (i = 0; i < 6; i++)
                {
                    fElasticK[i] = 1000;
                    fInitK[i] = 1000;
                    fMaxF[i] = 100;
                    fKRatio[i] = (float)0.1;
                    fDampCoef[i] = 500;
                    fDampExp[i] = 1;
                }
                return;
            }
            if ((chConnectType == TGraphConstants.GS_GAP) || (chConnectType == TGraphConstants.GS_HOOK))//非线性情况
            {
                if (chConnectType == TGraphConstants.GS_GAP)//非线性的 Gap 连接
                {
                    szName = "TGraphConstants.GAP1";
                }
                else
                {
                    szName = "TGraphConstants.HOOK1";
                }
                chDOF[0] = 1;
                for (i = 0; i < 6; i++)
                {
                    fElasticK[i] = 1000;
                    fInitK[i] = 1000;
                    fMaxF[i] = 100;
                    fKRatio[i] = 1;
                    fDampCoef[i] = 0;
                    fDampExp[i] = 0;
                }
                return;

            }
            if (chConnectType == TGraphConstants.GS_PLASTIC)//Plastic (Wen)
            {
                szName = "TGraphConstants.PLS1";
                chDOF[0] = 1;
                for (i = 0; i < 6; i++)
                {
                    fElasticK[i] = 1000;
                    fInitK[i] = 1000;
                    fMaxF[i] = 100;
                    fKRatio[i] = (float)0.1;
                    // fDampExp is left as it was for the plastic type, not reset.
                    fDampCoef[i] = 0;
                }
                return;
            }
            if (chConnectType == TGraphConstants.GS_RUBISO)//隔震橡胶垫
            {
                szName = "ISO1";
                // Isolator types act on the first three directions: axial in slot 0 and shear in
                // slots 1 and 2. Slots 3 to 5 are given large rotational stiffness.
                chDOF[0] = 1; chDOF[1] = 1; chDOF[2] = 1;
                fElasticK[0] = 10000000; fInitK[0] = 10000000;//轴向
                fElasticK[1] = 1000; fInitK[1] = 1000;//剪切
                fMaxF[1] = 100; fKRatio[1] = (float)0.1; fDampCoef[1] = 0;
                fElasticK[2] = 1000; fInitK[2] = 1000;//剪切
                fMaxF[2] = 100; fKRatio[2] = (float)0.1; fDampCoef[2] = 0;
                for (i = 3; i < 6; i++)//转动，对隔震橡胶垫认为飘心要比平面外抗弯刚度大1000倍。
                {
                    fElasticK[i] = 1000000; fInitK[i] = 1000000;
                    fMaxF[i] = 100; fKRatio[i] = 1; fDampCoef[i] = 0;
                }
                return;
            }
            if (chConnectType == TGraphConstants.GS_FRICTISO)//摩擦摆
            {
                szName = "ISO2";
                chDOF[0] = 1; chDOF[1] = 1; chDOF[2] = 1;
                fElasticK[0] = 10000000; fInitK[0] = 10000000;//轴向
                fElasticK[1] = 1000; fInitK[1] = 1000;//剪切
                // The friction type uses a small force limit of 0.1 with a stiffness ratio of 0.2
                // on the shear directions, unlike the rubber type's 100 and 0.1.
                fMaxF[1] = (float)0.1; fKRatio[1] = (float)0.2; fDampCoef[1] = 1; fDampExp[1] = 1;
                fElasticK[2] = 1000; fInitK[2] = 1000;//剪切
                fMaxF[2] = (float)0.1; fKRatio[2] = (float)0.2; fDampCoef[2] = 1; fDampExp[2] = 1;
                for (i = 3; i < 6; i++)//转动，对隔震橡胶垫认为飘心要比平面外抗弯刚度大1000倍。
                {
                    fElasticK[i] = 1000000; fInitK[i] = 1000000;
                    fMaxF[i] = 100; fKRatio[i] = 1; fDampCoef[i] = 0;
                }
                return;
            }
        }


        /// <summary>
        /// 克隆构件空间连接类
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            SGsConnect tGsConnect = new SGsConnect();
            tGsConnect.chConnectType = this.chConnectType;
            tGsConnect.szName = this.szName;
            tGsConnect.fDistFromEnd = this.fDistFromEnd;
            // The loop copies exactly six entries into the fresh arrays of the new object, so the
            // source arrays must have at least six.
            for (int i = 0; i < 6; i++)
            {
                tGsConnect.chDOF[i] = chDOF[i];
                tGsConnect.fElasticK[i] = fElasticK[i];
                tGsConnect.fInitK[i] = fInitK[i];
                tGsConnect.fMaxF[i] = fMaxF[i];
                tGsConnect.fKRatio[i] = fKRatio[i];
                tGsConnect.fDampCoef[i] = fDampCoef[i];
                tGsConnect.fDampExp[i] = fDampExp[i];
            }
            return tGsConnect;
        }
    }
}

namespace PrivoNia
{
    /// <summary>
    /// 工程构件的设计信息
    /// </summary>
    public class SStructDesignInfo:System.ICloneable
    {
        /// <summary>
        /// 属性显示窗口
        /// </summary>
        protected CTagSyncPropertyManager m_propertys = new CTagSyncPropertyManager();

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public virtual object _Clone()
        {
            // Subclasses must override this; otherwise Clone returns null.
            return null;    //请继承，实现此函数
        }
        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            return _Clone();
        }
        /// <summary>
        /// 设置属性窗口的属性数据
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        public virtual void FillPropertyTable(System.Windows.Forms.PropertyGrid grid)
        {
            // The base version only clears the property list and puts nothing on the grid.
            m_propertys.Clear();
        }
        /// <summary>
        /// 判断构件的属性连接数据是否存在
        /// </summary>
        /// <param name="pEle"></param>
        /// <returns></returns>
        public virtual bool IsPropertySet(Element pEle)
        {
            return false;
        }

    }
}
