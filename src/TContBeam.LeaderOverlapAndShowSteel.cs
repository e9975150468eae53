/*
 * Decides whether a continuous beam's number label would collide with other drawing content, finds
 * a beam running in a given direction, and draws all beam steel. Both overlap tests get the label
 * segment from GetBeamNoLine and turn it into a length and a unit direction. They pick simnumpos
 * or connumpos by numshow and set that position's m_chLineNum to 1 only for the collision query,
 * restoring it before every return. ShowAllSteel draws the numbers first with LINEOFF at zero,
 * then restores it and draws each beam's steel.
 */
using System;

namespace PrivoNia
{
    /// <summary>
    /// 连梁绘图类
    /// </summary>
	public partial class TContBeam : TWGraph
	{
        /// <summary>
        /// 搭接梁双边法边交验
        /// </summary>
        /// <param name="pContBeam">需要验证的连梁</param>
        public bool BeamNoLineOverLap(TContBeam pContBeam, float x, float y,sbyte chType)
        {
             //是否进行标注重叠判断
            if (TGsGlobal.WStates.bJudgeBeamNoLineOverLap == false)
                return false;
            float x1 = 0, y1 = 0, x2 = 0, y2 = 0, dist, dx, dy;
			sbyte chNum;
			TStrPos ptr;
            // The test only runs when GetBeamNoLine returns 1; any other result counts as no
            // overlap.
            if (GetBeamNoLine(x, y, ref x1, ref y1, ref x2, ref y2) == 1)
            {
				//连梁的长度
                dist = (float)Math.Sqrt((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));
                // Converts degrees to radians. For example, 90 degrees gives about 1.5708, so dx
                // is about 0 and dy is about 1.
                float fDeg = TGsGlobal.GetAngle(x1, y1, x2, y2) * 3.1415925f / 180f;
				//连梁旋转的角度
                dx = (float)Math.Cos(fDeg);
                dy = (float)Math.Sin(fDeg);
				if(numshow == 0)
                	ptr = simnumpos;
                else
		            ptr = connumpos;
                //强制设置图层号
                chNum = ptr.m_chLineNum;
                // The original layer number is kept in chNum and put back on each exit path,
                // otherwise the label would stay on layer 1 after the check.
                ptr.m_chLineNum = 1;
				//碰撞检测
                if (TGsGlobal.WStates.GraphGroup.ConcentrateOverLap(pContBeam, ptr, 0.5f * (x1 + x2), 0.5f * (y1 + y2), 0.01f, dist,
                    dx, dy, 4, chType))
                {
                    ptr.m_chLineNum = chNum;
                    return true;
                }                                     
                //剪力墙上开连梁包含联梁检查
                if (TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall == 1)
                {
                    // The wall-opening check is optional and uses a wider tolerance (0.02) than
                    // the first collision test (0.01).
                    if (TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(ptr, 0.5f * (x1 + x2), 0.5f * (y1 + y2), 0.02f, dist,
                    dx, dy, 4))
                    {
                        ptr.m_chLineNum = chNum;
                        return true;
                    }
                }
                ptr.m_chLineNum = chNum;
            }
            return false;
        }
    /// <summary>
    /// 搭接梁和梁对接的情况
    /// </summary>
        public bool BeamNoLineAbutOverLap(float x, float y)
        {
            // This test is gated by NeedJudgeOverLap with a window of 10 by 10 around the point,
            // and returns false when that says no check is needed.
            if (NeedJudgeOverLap(x, y, 10, 10) == false)
                return false;
            //是否进行标注重叠判断
            float x1 = 0, y1 = 0, x2 = 0, y2 = 0, dist, dx, dy;
            sbyte chNum;
            TStrPos ptr;
            if (GetBeamNoLine(x, y, ref x1, ref y1, ref x2, ref y2) == 1)
            {
				//连梁的长度
                dist = (float)Math.Sqrt((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));
                float fDeg = TGsGlobal.GetAngle(x1, y1, x2, y2) * 3.1415925f / 180f;
				//连梁旋转的角度
                dx = (float)Math.Cos(fDeg);
                dy = (float)Math.Sin(fDeg);
				if(numshow == 0)
                	ptr = simnumpos;
                else
			        ptr = connumpos;
                //强制设置图层号
                chNum = ptr.m_chLineNum;
                ptr.m_chLineNum = 1;
                // The collision box is centered on the midpoint of the label segment and aligned
                // with its direction.
                if (TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(ptr, 0.5f * (x1 + x2), 0.5f * (y1 + y2), 0.02f, dist,
                    dx, dy, 4))
                {
                    ptr.m_chLineNum = chNum;
                    return true;
                }
                ptr.m_chLineNum = chNum; 
                return false;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 寻找同方向的梁
        /// </summary>
		public TLinkedListNode<TWBeam> OnSameDirBeam(float x, float y,float fAn)
        {
            if (BeamHead != null && BeamHead.First != null)
            {
                TLinkedListNode<TWBeam> ptr = BeamHead.First;
                do
                {
                    // Only beams that contain the point (x, y) are considered, and the first one
                    // that matches is returned.
                    if (ptr.Value.OnGraph(x, y))
                    {
                       float fn = ptr.Value.GetBeamAngle();
                        fn = (float)Math.Abs(fAn - fn);
                        // Angles within 5 degrees of parallel count as the same direction,
                        // including opposite headings. For example, fAn 10 and beam 188 give a
                        // difference of 178, which matches, while beam 185 gives 175, which does
                        // not.
                        if (fn < 5 || Math.Abs(fn - 180) < 5 || Math.Abs(fn - 360) < 5)
                        {
                            return ptr;
                        }
                    }
                    ptr = ptr.Next;
                }
                while (ptr != null);
            }
            return null;
        }
		public void ShowAllSteel()
        {
            if (BeamHead != null && BeamHead.First != null)
            {
                //先整体显示梁号
                float LineOff = TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF;
                // LINEOFF is zeroed only around ShowNumber and restored before the steel is drawn.
                TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF = 0;
                ShowNumber(null,null);
                TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF = LineOff;
                foreach (TWBeam pWBeam in BeamHead)
                {
                    pWBeam.ShowSteel(null,null,null);
                }
            }
        }
	}
}
