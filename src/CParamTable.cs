/*
 * Resolves a table of named section specifications into section data and family types for
 * placement. Each TParamInform entry pairs a name with a dimension string. CreateSectParameter
 * picks which TSect members to fill by searching the name for keywords, and parses the numbers
 * from the dimension string. GetSectFamilySymbol looks for a family that matches the name, either
 * in the current model or as "<name>.rfa" loaded from the family library folder. It then asks the
 * graph group for a type that matches the parsed section. The index-based and "current" overloads
 * both go through m_curIndex or a caller's index into m_paramInfos.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;


namespace PrivoNia
{
    public class CParamTable
    {
        private String m_sName;
        public String Name
        {
            get { return m_sName; }
        }
        
        private string m_sFamilySymabolName;
        private BuiltInCategory m_familyCategory;

        /// <summary>
        /// Entries addressed by position, both by m_curIndex and by the index arguments below.
        /// </summary>
        public List<TParamInform> m_paramInfos = new List<TParamInform>();
        /// <summary>
        /// Not bounds-checked here: an out-of-range value gives a zeroed section or a null family
        /// type instead of an exception.
        /// </summary>
        public int m_curIndex;

        /// <summary>
        /// Private, so every table must be built with a name, a family type name and a category.
        /// </summary>
        CParamTable()
        {

        }
        public CParamTable(string sName, string sFamilySymabolName, BuiltInCategory familyCategory)
        {
            m_sName = sName;
            m_sFamilySymabolName = sFamilySymabolName;
            m_familyCategory = familyCategory;
        }


        public TSect GetSectionParameter(int index)
        {
            // Out-of-range indices, including an empty list, fall back to a section with all
            // members zero instead of throwing.
            if (index < 0 || index >= m_paramInfos.Count)
            {
                return new TSect { chSectType = 0, F = 0, D = 0, T = 0, U = 0, H = 0, B = 0, T2 = 0, T1 = 0, H1 = 0, B1 = 0 };//点
            }

            return CreateSectParameter(m_paramInfos[index].m_sName, m_paramInfos[index].m_sParam);
        }

        public TSect GetCurrentSectionParameter()
        {
            return GetSectionParameter(m_curIndex);
        }

        public TSect CreateSectParameter(String sName, String sParam)
        {
            TSect sect = new TSect();

            // Strips every trailing 'm', so "300,600mm" becomes "300,600" before parsing.
            sParam = sParam.TrimEnd('m');

            List<float> datas = new List<float>();

            // Values are split on commas in order, so position in the string decides which member
            // each value fills.
            CyriLin.String.ParseDatas<float>(sParam, ref datas, ","); 

            // Branch order matters: a name is tested for 柱 before 框架, and for 空心板 before 板. Names
            // containing 工形 or 空心板 leave the section at its defaults.
            if (sName.IndexOf("柱") >= 0)
            {
                if (sName.IndexOf("矩形柱") >= 0)   //矩形柱
                {
                    // Needs at least two parsed values; for "400,600mm" B becomes 400 and H
                    // becomes 600.
                    sect.B = datas[0];                 //b
                    sect.H = datas[1];                 //h

                }
                else if (sName.IndexOf("工形柱") >= 0)
                {

                }
            }
            else if (sName.IndexOf("框架") >= 0)
            {
                if (sName.IndexOf("矩形框架") >= 0)   //矩形框架
                {
                    sect.B = datas[0];                 //b
                    sect.H = datas[1];                 //h
                }
                else if (sName.IndexOf("工形框架") >= 0)
                {

                }
            }
            else if (sName.IndexOf("空心板") >= 0)
            {

            }
            else if ((sName.IndexOf("板") >= 0) || (sName.IndexOf("墙") >= 0))
            {
                // Only the first value is used; "200mm" sets T to 200.
                sect.T = datas[0];                 //板 or 墙
            }


            // Names matching no keyword come back as a default-constructed TSect.
            return sect;
        }

        public FamilySymbol GetSectFamilySymbol(int index)
        {
            if (index < 0 || index >= m_paramInfos.Count)
            {
                return null;
            }

            return GetSectFamilySymbol(m_paramInfos[index].m_sName, m_paramInfos[index].m_sParam);
        }

        public FamilySymbol GetCurrentSectFamilySymbol()
        {
            return GetSectFamilySymbol(m_curIndex);
        }


        public FamilySymbol GetSectFamilySymbol(String sName, String sParam)//查找族类型名，先从系统找，没有再从族目录下找其族文件，有得话加载族类型
        {
            //1. 先文件族是族名下获取很族的所有类型，如果该族不在内存，则先在内存中查找，有：hasLoad=true,无则通过族目录来搜寻，然后加载；
            //2. 将该族一一作为当前族文档，在当中搜寻族类型名，通过参数集、参数值来寻找对应截面参数的族类型；

            List<Family> families = new List<Family>(); //记录所有同名族！
            // A family already in the model is preferred, so library files are searched only when
            // this lookup returns null.
            Family family = (Family)TGsGlobal.States.GraphGroup.FindFamilyFromSystem(TGsGlobal.GetDocument(), sName, sParam);
            if(family != null)
            {
                families.Add(family);
            }
            else
            {
                string sFamilyFileName = (sName + ".rfa");//由族名查找，所有族名称与族类型名及截面参数是一一对应的关系
                List<string> sFamPaths = new List<string>();//族文件路径
                // Every matching file found is loaded, and each load that succeeds adds a
                // candidate family.
                CyriLin.OS.SearchFiles(TGsGlobal.Application.FamilyLibDir, sFamilyFileName, ref sFamPaths, false, true);//找到族文件，并加载
                foreach (string sFamPath in sFamPaths)
                {
                    if (TGsGlobal.GetDocument().LoadFamily(sFamPath, out family))//加载族
                    {
                        families.Add(family);
                    }
                }
            }

            if (families.Count == 0)
            {
                // When nothing is found, the user is shown the library folder and the name that
                // were searched, and the method returns null.
                MessageBox.Show("在族文件夹 " + TGsGlobal.Application.FamilyLibDir + "\n找不到族名为 " + sName + " 的族文件", "错误");
                return null;
            }
            
            // Parsed once and reused for every candidate; the first non-null type returned wins.
            TSect curSectParameter = CreateSectParameter(sName, sParam);
            foreach (var fam in families)
            {
                FamilySymbol symbol = TGsGlobal.States.GraphGroup.GetFamilySymbolByTypeAndName(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                                                                                    TGsGlobal.States.GraphGroup.m_commandData.Application,
                                                                                    m_sFamilySymabolName, sName, sParam,
                                                                                    curSectParameter,
                                                                                    m_familyCategory, true);
                if (symbol != null)
                {
                    return symbol;
                }
            }

            return null;
        }
    }
}
