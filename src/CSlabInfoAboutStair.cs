/*
 * Holds the outline corners, thickness, concrete and steel settings, loads and an axis direction
 * of a slab tied to a stair, as public fields with defaults; the constructor and finalizer do
 * nothing.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using GsNetTools;
using PrivoNia;
using PrivoNiaTools;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace PrivoNia
{
    public class CSlabInfoAboutStair
    {
        public List<CFloat3DPoint> pCorners = new List<CFloat3DPoint>();
        public float m_fThick = 0.1f;
        /// <summary>
        /// This field and the ones through the thermal expansion coefficient start at -1 rather
        /// than a real value.
        /// </summary>
        public SByte m_chConcreteClass = -1;       //混凝土等级
        public float m_fMainSteel = -1;       //原料钢筋级别
        public float m_fHoopSteel = -1;       //箍筋钢筋级别
        public float m_fProtectThick = -1;       //保护层厚度
        public float m_fConcreteRou = -1;       //混凝土容重kN/m3
        public float m_fConcreteThermalDilatation = -1;       //线膨胀系数
        public float m_fStairDeadLoad = 1.5f;       //楼梯恒载活载
        public float m_fStairLiveLoad = 2;
        /// <summary>
        /// Defaults to the X unit vector (1, 0).
        /// </summary>
        public CFloat2DPoint m_cAxis1Vect = new CFloat2DPoint(1, 0);

        public CSlabInfoAboutStair()
        {
        }

        ~CSlabInfoAboutStair()
        {
        }
    }
}
