/*
 * Sets up structural members in Revit from an internal graph model. It writes section dimensions
 * and a material into family types, sets a hook length on every symbol of a family, and cuts walls
 * and beams where they meet columns, walls or beams. It also finds the list node that wraps a
 * Revit element, and stores a use type or a tag angle on elements through extensible storage so
 * tags can be collected by them. The two break passes for walls and beams create an empty
 * m_pCrossHead on the global TGsGlobal.States.GraphGroup before their loop and set it back to null
 * afterwards. For each member, GetCrossMajorColWall2 fills that list with sorted, de-duplicated
 * cross points, DisassembleForMajor consumes them, and the list is cleared before the next member.
 * GetCrossMajorColWall2 appends to m_pCrossHead without creating it, so it only works while such a
 * pass has the list in place.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI.Events;
using PrivoNia.Tools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// 新的柱子族型转换
        /// </summary>
        /// <param name="newFamilyType"></param>
        /// <param name="category">族类型</param>
        /// <param name="pParam">配置参数</param>
        /// <param name="Doc">文档对象</param>
        public void SetParamsOfFamilySym2(ElementType newFamilyType, BuiltInCategory category, TSect pParam, Document Doc)
        {
            // Every dimension starts at zero, and any value a branch below leaves unset is written
            // to the type as zero. If the section is none of the angle types and the category is
            // neither framing nor columns, every dimension stays zero.
            float fL = 0f;
            float fB, fH, fBwidth, fBThick, fHthick, fRoundSideThick, fFlangeThick, fWebThick;
            fHthick = fRoundSideThick = fFlangeThick = fWebThick = fBwidth = fBThick = fH = fB = fL;
            // The three angle section types are tested before the category, so their mapping
            // applies whatever category is passed.
            if (pParam.chSectType == (char)TSectType.SectType_DuoAngle)//对角钢
            {
                fB = pParam.B;
                fH = pParam.H;
                // d is H1 less B: with H1 = 0.16 and B = 0.10, d becomes 0.06, while f takes B1
                // unchanged.
                fBwidth = pParam.H1 - pParam.B;
                fBThick = pParam.B1;
            }
            else if (pParam.chSectType == (char)TSectType.SectType_DuoAngle2)//对角钢－短肢在内
            {
                fB = pParam.B;
                fH = pParam.H;
                // Unlike the first double-angle type, d takes H1 as it is, with no subtraction of
                // B.
                fBwidth = pParam.H1;
                fBThick = pParam.B1;
            }
            else if (pParam.chSectType == (char)TSectType.SectType_ZAngle)//Z型
            {
                fB = pParam.B;
                fH = pParam.H;
                // Two sizes are subtracted here. With H1 = 0.30, B = 0.10 and T2 = 0.01, d = 0.19.
                // On the next lines u = H - B1 - T1, so H = 0.40, B1 = 0.05 and T1 = 0.01 give u =
                // 0.34.
                fBwidth = pParam.H1 - pParam.B - pParam.T2;
                fBThick = pParam.T2;
                fRoundSideThick = pParam.H - pParam.B1 - pParam.T1;
                fFlangeThick = pParam.B1;
            }
            else if (category == BuiltInCategory.OST_StructuralFraming)
            {
                fB = pParam.B;
                fH = pParam.H;

                fRoundSideThick = pParam.U;
                fBwidth = pParam.D;
                fFlangeThick = pParam.T;
                fBThick = pParam.F;


                if (pParam.chSectType == (char)TSectType.SectType_Tri1) //正三角形――不等边三角形?
                {
                    // h copies b, so both written sizes are equal for this triangle type.
                    fH = fB;
                }
                else if (pParam.chSectType == (char)TSectType.SectType_Circle || pParam.chSectType == (char)TSectType.SectType_Ellipse) //"圆管"
                {
                    // The inline comment gives B as the diameter and H as the wall thickness, so h
                    // becomes B less two thicknesses: B = 0.5 and H = 0.02 give h = 0.46.
                    fH = fB - fH * 2;//H表示厚度，B直径
                }
                else if (pParam.chSectType == (char)TSectType.SectType_Trapzium) //梯形ｅ
                {
                    // A trapezium moves H into d and B into u. It copies f and t into the two
                    // extra values that are written to u1 and t1 further down.
                    fBwidth = fH;
                    fRoundSideThick = fB;
                    fWebThick = fBThick;
                    fHthick = fFlangeThick;
                }
                else if (pParam.chSectType == (char)TSectType.SectType_BevelEqualAngle) //倾斜等边角钢
                {
                    fHthick = pParam.U1;
                    fWebThick = pParam.T1;
                }
                else if (pParam.chSectType == (char)TSectType.SectType_Tri2)//正三角形L
                {
                    // u becomes t less twice f: t = 0.30 and f = 0.05 give u = 0.20.
                    fRoundSideThick = fFlangeThick - 2 * fBThick;
                }
            }
            else if (category == BuiltInCategory.OST_StructuralColumns)
            {
                // The column branch repeats the framing mapping and shape overrides exactly, so a
                // change to one usually needs the same change in the other.
                fB = pParam.B;
                fH = pParam.H;

                fRoundSideThick = pParam.U;
                fBwidth = pParam.D;
                fFlangeThick = pParam.T;
                fBThick = pParam.F;

                if (pParam.chSectType == (char)TSectType.SectType_Tri1) //正三角形――不等边三角形?
                {
                    fH = fB;
                }
                else if (pParam.chSectType == (char)TSectType.SectType_Circle || pParam.chSectType == (char)TSectType.SectType_Ellipse) //"圆管"
                {
                    // Same inner-size rule as in the framing branch: B = 0.6 and H = 0.03 give h =
                    // 0.54.
                    fH = fB - 2 * fH;//H表示厚度，B直径
                }
                else if (pParam.chSectType == (char)TSectType.SectType_Trapzium) //梯形ｅ
                {
                    // Same trapezium remapping as in the framing branch; the values copied into
                    // the extra fields are written to u1 and t1 below.
                    fBwidth = fH;
                    fRoundSideThick = fB;
                    fWebThick = fBThick;
                    fHthick = fFlangeThick;
                }
                else if (pParam.chSectType == (char)TSectType.SectType_BevelEqualAngle) //倾斜等边角钢
                {
                    fHthick = pParam.U1;
                    fWebThick = pParam.T1;
                }
                else if (pParam.chSectType == (char)TSectType.SectType_Tri2)//正三角形L
                {
                    fRoundSideThick = fFlangeThick - 2 * fBThick;
                }
            }

            // GetParameters returns every parameter with the given name, and only the first one is
            // set. A type without that parameter is left unchanged. Each value is converted with
            // Utils.mToFeet before Set. The same pattern repeats for h, d, f, u and t.
            IList<Parameter> pIList = newFamilyType.GetParameters("b");
            if (pIList.Count > 0)
            {
                Parameter pParameter = pIList[0];
                if (pParameter != null)
                {
                    pParameter.Set(Utils.mToFeet(Convert.ToDouble(fB)));
                }
            }
            // h receives the value a section branch may have changed, such as the inner size for
            // circles or the copy of b for the first triangle type.
            pIList = newFamilyType.GetParameters("h");
            if (pIList.Count > 0)
            {
                Parameter pParameter = pIList[0];
                if (pParameter != null)
                {
                    pParameter.Set(Utils.mToFeet(Convert.ToDouble(fH)));
                }
            }
            // The d parameter receives the width value fBwidth, which the shape branches above
            // derive in different ways.
            pIList = newFamilyType.GetParameters("d");
            if (pIList.Count > 0)
            {
                Parameter pParameter = pIList[0];
                if (pParameter != null)
                {
                    pParameter.Set(Utils.mToFeet(Convert.ToDouble(fBwidth)));
                }
            }
            // The f parameter receives fBThick, which holds B1 for the angle types and F for
            // framing and columns.
            pIList = newFamilyType.GetParameters("f");
            if (pIList.Count > 0)
            {
                Parameter pParameter = pIList[0];
                if (pParameter != null)
                {
                    pParameter.Set(Utils.mToFeet(Convert.ToDouble(fBThick)));
                }
            }
            // The u parameter receives fRoundSideThick, which is zero for the double-angle types
            // because they never set it.
            pIList = newFamilyType.GetParameters("u");
            if (pIList.Count > 0)
            {
                Parameter pParameter = pIList[0];
                if (pParameter != null)
                {
                    pParameter.Set(Utils.mToFeet(Convert.ToDouble(fRoundSideThick)));
                }
            }
            // The t parameter receives fFlangeThick; for the Z section this is B1 rather than a T
            // value.
            pIList = newFamilyType.GetParameters("t");
            if (pIList.Count > 0)
            {
                Parameter pParameter = pIList[0];
                if (pParameter != null)
                {
                    pParameter.Set(Utils.mToFeet(Convert.ToDouble(fFlangeThick)));
                }
            }

            //梯形
            if (category == BuiltInCategory.OST_StructuralColumns)
            {
                // u1 and t1 are written only for trapezium columns. They carry the t and f values
                // that the trapezium branch copied.
                if (pParam.chSectType == (char)TSectType.SectType_Trapzium)//梯形 ｅ
                {
                    pIList = newFamilyType.GetParameters("u1");
                    if (pIList.Count > 0)
                    {
                        Parameter pParameter = pIList[0];
                        if (pParameter != null)
                        {
                            pParameter.Set(Utils.mToFeet(Convert.ToDouble(fHthick)));
                        }
                    }
                    pIList = newFamilyType.GetParameters("t1");
                    if (pIList.Count > 0)
                    {
                        Parameter pParameter = pIList[0];
                        if (pParameter != null)
                        {
                            pParameter.Set(Utils.mToFeet(Convert.ToDouble(fWebThick)));
                        }
                    }
                }
            }
            else if (category == BuiltInCategory.OST_StructuralFraming)
            {
                // The framing category repeats the column rule: only trapezium sections write u1
                // and t1.
                if (pParam.chSectType == (char)TSectType.SectType_Trapzium)
                {
                    pIList = newFamilyType.GetParameters("u1");
                    if (pIList.Count > 0)
                    {
                        Parameter pParameter = pIList[0];
                        if (pParameter != null)
                        {
                            pParameter.Set(Utils.mToFeet(Convert.ToDouble(fHthick)));
                        }
                    }
                    pIList = newFamilyType.GetParameters("t1");
                    if (pIList.Count > 0)
                    {
                        Parameter pParameter = pIList[0];
                        if (pParameter != null)
                        {
                            pParameter.Set(Utils.mToFeet(Convert.ToDouble(fWebThick)));
                        }
                    }
                }
            }

            // The material parameter is set to the material GetMaterial finds under a fixed name.
            // If the lookup returns null, the parameter keeps its current material.
            pIList = newFamilyType.GetParameters("材质");
            if (pIList.Count > 0)
            {
                Parameter pParameter = pIList[0];
                if (pParameter != null)
                {
                    Autodesk.Revit.DB.Material material = null;
                    material = GetMaterial(Doc, "混凝土，现场浇注灰色");
                    if (material != null)
                    {
                        pParameter.Set(material.Id);
                    }
                }
            }
        }

        /// <summary>
        /// 根据角度旋转构件标记
        /// </summary>
        /// <param name="Doc"></param>
        /// <param name="fy"></param>
        /// <param name="fAn"></param>
        public void RotTagFamily(Document Doc, Family fy, float fAn)
        {
        }


        /// <summary>
        /// 设置板的钢筋参数
        /// </summary>
        /// <param name="Doc"></param>
        /// <param name="fy"></param>
        public void SetParamsOfSlabBreinFamily(Document Doc, Family fy)
        {
        }

        /// <summary>
        /// Writes fLen, converted by Utils.mToFeet, into the first "直钩长度" parameter of every type
        /// in the family. Ids that do not resolve to a FamilySymbol are skipped, as are symbols
        /// that lack the parameter.
        /// </summary>
        public void ModSreinHookLen(Document Doc, Family fy, float fLen)
        {
            ISet<ElementId> set = fy.GetFamilySymbolIds();
            FamilySymbol fSym = null;
            foreach (ElementId id in set)
            {
                fSym = Doc.GetElement(id) as FamilySymbol;
                if (fSym != null)
                {
                    IList<Parameter> pIList = fSym.GetParameters("直钩长度");
                    if (pIList.Count > 0)
                    {
                        Parameter pParameter = pIList[0];
                        if (pParameter != null)
                        {
                            pParameter.Set(Utils.mToFeet(Convert.ToDouble(fLen)));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 设置板的钢筋参数
        /// </summary>
        /// <param name="Doc"></param>
        /// <param name="fy"></param>
        /// <param name="sSymbolName"></param>
        public void SetParamsOfSlabSreinFamily(Document Doc, Family fy, string sSymbolName)
        {
        }
        #region
        /// <summary>
        /// 将柱和墙间的墙或梁都剪断
        /// </summary>
        public void BreakWallAndBeamForAllColumn(Level uplevel, TLinkedList<TCoord3D> pCornerpoint = null)
        {
            // An empty or missing column list makes the pass do nothing.
            if (m_pColHead != null && m_pColHead.First != null)
            {
                TLinkedListNode<TGraph> pColNode = m_pColHead.First;
                do
                {
                    // Only columns on the given level are processed. When pCornerpoint is
                    // supplied, its first two points are the opposite corners of the selection
                    // rectangle, so it must hold at least two points.
                    if (pColNode.Value.IsLayerGraph(uplevel))
                    {
                        if (pCornerpoint == null ||
                            pColNode.Value.InRect(pCornerpoint.First.Value.x, pCornerpoint.First.Value.y,
                            pCornerpoint.First.Next.Value.x, pCornerpoint.First.Next.Value.y, true))
                        {
                            // For each column, beams are cut before walls. The cast assumes every
                            // node in the column list holds a TColumn.
                            BreakBeamForCol((TColumn)pColNode.Value);    //截梁
                            BreakWallForCol((TColumn)pColNode.Value);    //截墙
                        }
                    }
                    pColNode = pColNode.Next;
                } while (pColNode != null);
            }
        }
        #endregion


        /// <summary>
        /// 将墙和墙,墙和梁间的墙或梁都剪断
        /// </summary>
        public void BreakWallAndBeamForAllWall(Level uplevel, TLinkedList<TCoord3D> pCornerpoint = null)
        {
            if (m_pWallHead != null && m_pWallHead.First != null)
            {
                // The cross-point list is created on the global group, not on this instance,
                // because GetCrossMajorColWall2 and DisassembleForMajor run there and append to it
                // without creating it.
                TGsGlobal.States.GraphGroup.m_pCrossHead = new TLinkedList<TCrossPoint>();
                TLinkedListNode<TGraph> pWallNode = m_pWallHead.First;
                do
                {
                    if (pWallNode.Value.IsLayerGraph(uplevel))
                    {
                        if (pCornerpoint == null ||
                            pWallNode.Value.InRect(pCornerpoint.First.Value.x, pCornerpoint.First.Value.y,
                            pCornerpoint.First.Next.Value.x, pCornerpoint.First.Next.Value.y, true))
                        {
                            // StretchLen reaches half the wall width past each end, and
                            // StretchLen2 the full width, each plus 0.001. A wall with GetB() =
                            // 0.2 gives 0.101 and 0.201.
                            float StretchLen = 0.5f * pWallNode.Value.GetB() + 0.001f;
                            float StretchLen2 = pWallNode.Value.GetB() + 0.001f;


                            if (!pWallNode.Value.IsArc())  //是直线墙
                            {
                                TLineWall pLineWall = (TLineWall)pWallNode.Value;
                                // Straight walls are measured along their upper end coordinates.
                                float x1 = pLineWall.m_cUpCoord1.x;
                                float y1 = pLineWall.m_cUpCoord1.y;
                                float x2 = pLineWall.m_cUpCoord2.x;
                                float y2 = pLineWall.m_cUpCoord2.y;
                                TGsGlobal.States.GraphGroup.GetCrossMajorColWall2(x1, y1, x2, y2, uplevel,
                                StretchLen, pWallNode.Value);   //截墙						
                            }
                            else                           //是弧墙
                            {
                                // Arc walls pass centre, radius and the two angles in degrees; the
                                // arc overload derives the end points itself.
                                TArcWall pArcWall = (TArcWall)pWallNode.Value;
                                float xcen = pArcWall.m_fCenterX;
                                float ycen = pArcWall.m_fCenterY;
                                float r = pArcWall.m_fRadius;
                                float a1 = pArcWall.m_fAngle1;
                                float a2 = pArcWall.m_fAngle2;
                                TGsGlobal.States.GraphGroup.GetCrossMajorColWall2(xcen, ycen, r, a1, a2, uplevel,
                                     StretchLen, pWallNode.Value);   //截墙
                            }
                            // DisassembleForMajor consumes this wall's cross points. Clearing
                            // afterwards keeps one wall's crossings from leaking into the next.
                            // The last argument is true here and false in the beam pass.
                            TGsGlobal.States.GraphGroup.DisassembleForMajor(true, StretchLen2, true, true);
                            TGsGlobal.States.GraphGroup.m_pCrossHead.Clear();
                        }
                    }
                    pWallNode = pWallNode.Next;
                } while (pWallNode != null);

                // The list is set back to null so no later call sees stale crossings; any further
                // GetCrossMajorColWall2 call needs a new list first.
                TGsGlobal.States.GraphGroup.m_pCrossHead = null;
            }
        }



        /// <summary>
        /// 将梁和梁,梁和墙间的墙或梁都剪断
        /// </summary>
        public void BreakBeamAndBeamForAllBeam(Level uplevel, TLinkedList<TCoord3D> pCornerpoint = null)
        {
            if (m_pBeamHead != null && m_pBeamHead.First != null)
            {
                // Same set-up as the wall pass: the global group's cross list exists only while
                // this loop runs.
                TGsGlobal.States.GraphGroup.m_pCrossHead = new TLinkedList<TCrossPoint>();
                TLinkedListNode<TGraph> pBeamNode;
                // This starting value is overwritten for every beam that passes the level and
                // rectangle tests before it is used.
                float StretchLen = 0.001f;
                pBeamNode = m_pBeamHead.First;
                do
                {
                    if (pBeamNode.Value.IsLayerGraph(uplevel))
                    {
                        if (pCornerpoint == null ||
                            pBeamNode.Value.InRect(pCornerpoint.First.Value.x, pCornerpoint.First.Value.y,
                            pCornerpoint.First.Next.Value.x, pCornerpoint.First.Next.Value.y, true))
                        {
                            // Same stretch rule as walls: a beam 0.3 wide gives 0.151 for the
                            // crossing search and 0.301 for DisassembleForMajor.
                            StretchLen = 0.5f * pBeamNode.Value.GetB() + 0.001f;
                            float StretchLen2 = pBeamNode.Value.GetB() + 0.001f;

                            if (!pBeamNode.Value.IsArc()) //是直线梁
                            {
                                TLineBeam pLineBeam = (TLineBeam)pBeamNode.Value;
                                // Straight beams use their two end points m_End1 and m_End2.
                                float x1 = pLineBeam.m_End1.x;
                                float y1 = pLineBeam.m_End1.y;
                                float x2 = pLineBeam.m_End2.x;
                                float y2 = pLineBeam.m_End2.y;
                                TGsGlobal.States.GraphGroup.GetCrossMajorColWall2(x1, y1, x2, y2, uplevel,
                                StretchLen, pBeamNode.Value);   //截梁
                            }
                            else                           //是弧梁
                            {
                                TArcBeam pArcBeam = (TArcBeam)pBeamNode.Value;
                                float xcen = pArcBeam.m_fCenterX;
                                float ycen = pArcBeam.m_fCenterY;
                                float r = pArcBeam.m_fRadius;
                                float a1 = pArcBeam.m_fAngle1;
                                float a2 = pArcBeam.m_fAngle2;
                                TGsGlobal.States.GraphGroup.GetCrossMajorColWall2(xcen, ycen, r, a1, a2, uplevel,
                                         StretchLen, pBeamNode.Value);   //截梁
                            }
                            // Differs from the wall pass only in the last DisassembleForMajor
                            // flag, which is false here.
                            TGsGlobal.States.GraphGroup.DisassembleForMajor(true, StretchLen2, true, false);
                            TGsGlobal.States.GraphGroup.m_pCrossHead.Clear();
                        }
                    }
                    pBeamNode = pBeamNode.Next;
                } while (pBeamNode != null);

                TGsGlobal.States.GraphGroup.m_pCrossHead = null;
            }
        }

        /// <param name="fStretchLen">主头向次头延长的长度</param>
        public void GetCrossMajorColWall2(float x1, float y1, float x2, float y2, Level uplevel, float fStretchLen = 0.1f, TGraph cb = null)
        {
            // tempx and tempy receive the crossing computed by GetCrossPointForEnd when an end
            // point is moved onto a beam.
            float tempx, tempy;
            tempx = tempy = 0f;



            // fL is the distance passed to NearInnerpoint when two close cross points compete. It
            // is 0.21 unless a member is given, in which case it is that member's width.
            float fL = 0.21f;
            if (cb != null)//是墙或者梁
            {
                fL = cb.GetB();
            }
            TGraph pStartGra = null;
            TGraph pEndGra = null;
            // a is the segment direction in degrees, used to tell whether a beam met at an end
            // runs parallel to this segment.
            float a = TGsGlobal.GetAngle(x1, y1, x2, y2);
            TCrossPoint pCrossPoint;


            TLinkedListNode<TGraph> pNode;
            TLinkedListNode<TGraph> pNode2;
            // An end lying on a column gets no cross point. An end on a wall is recorded at its
            // own position. An end on a beam is recorded too, possibly moved to the crossing.
            if ((pNode = OnColumn(x1, y1, uplevel)) == null)
            {
                if ((pNode = OnWall(x1, y1, uplevel, cb)) != null)
                {
                    pStartGra = pNode.Value;
                }
                else if ((pNode2 = OnBeam(x1, y1, uplevel, cb)) != null)
                {
                    // A difference within 2° of 0, 180 or 360 counts as collinear, and the end
                    // point is kept. For example, a = 90 and a beam angle of 270 give 180, so the
                    // end is kept. Arc beams or crossing beams instead move the end to the
                    // crossing point.
                    float ang = (float)Math.Abs(a - ((TBeam)pNode2.Value).GetAngle());
                    if (((TBeam)pNode2.Value).IsArc() || !(ang < 2f || Math.Abs(ang - 180f) < 2f || Math.Abs(ang - 360f) < 2f))
                    {
                        ((TBeam)pNode2.Value).GetCrossPointForEnd(x1, y1, x2, y2, ref tempx, ref tempy);
                        x1 = tempx;
                        y1 = tempy;
                    }
                    pStartGra = pNode2.Value;
                }
            }

            // The second end repeats the test with the end points swapped, so the crossing is
            // sought from the x2, y2 side.
            if ((pNode = OnColumn(x2, y2, uplevel)) == null)
            {
                if ((pNode = OnWall(x2, y2, uplevel, cb)) != null)
                {
                    pEndGra = pNode.Value;
                }
                else if ((pNode2 = OnBeam(x2, y2, uplevel, cb)) != null)
                {
                    float ang = (float)Math.Abs(a - ((TBeam)pNode2.Value).GetAngle());
                    if (((TBeam)pNode2.Value).IsArc() || !(ang < 2f || Math.Abs(ang - 180f) < 2f || Math.Abs(ang - 360f) < 2f))
                    {
                        ((TBeam)pNode2.Value).GetCrossPointForEnd(x2, y2, x1, y1, ref tempx, ref tempy);
                        x2 = tempx;
                        y2 = tempy;
                    }
                    pEndGra = pNode2.Value;
                }
            }

            // The end points are recorded with the member they touch before the segment is
            // extended, so they keep the unextended, possibly moved, coordinates.
            if (pStartGra != null)
            {
                pCrossPoint = new TCrossPoint();
                if (pCrossPoint == null)
                {
                    System.Windows.Forms.MessageBox.Show("内存不够!");
                    return;
                }
                pCrossPoint.graph = pStartGra;
                pCrossPoint.x = x1;
                pCrossPoint.y = y1;
                m_pCrossHead.AddLast(pCrossPoint);
            }
            if (pEndGra != null)
            {
                pCrossPoint = new TCrossPoint();
                if (pCrossPoint == null)
                {
                    System.Windows.Forms.MessageBox.Show("内存不够!");
                    return;
                }
                pCrossPoint.graph = pEndGra;
                pCrossPoint.x = x2;
                pCrossPoint.y = y2;
                m_pCrossHead.AddLast(pCrossPoint);
            }

            // The segment is extended by fStretchLen at both ends along its own direction. From
            // (0,0) to (4,0) with fStretchLen = 0.101, the search runs from (-0.101,0) to
            // (4.101,0).
            float ag = TGsGlobal.GetAngle(x1, y1, x2, y2) * 3.1415925f / 180f;
            float StretchLenx = fStretchLen * (float)Math.Cos(ag);
            float StretchLeny = fStretchLen * (float)Math.Sin(ag);
            x1 -= StretchLenx;
            y1 -= StretchLeny;
            x2 += StretchLenx;
            y2 += StretchLeny;
            // GetCrossWall and GetCrossBeam search the extended segment and add crossings to the
            // same list. The member itself is passed as both trailing arguments.
            this.GetCrossWall(x1, y1, x2, y2, uplevel, fStretchLen, cb, cb);
            //拿墙

            this.GetCrossBeam(x1, y1, x2, y2, uplevel, fStretchLen, cb, cb);
            //拿梁

            SortCrossPoint(x1, y1, x2, y2);

            if (m_pCrossHead != null && m_pCrossHead.First != null)
            {
                // This merge pass walks neighbouring cross points and collapses each cluster of
                // close points into one survivor.
                TLinkedListNode<TCrossPoint> pCrossNode = m_pCrossHead.First;
                while (pCrossNode != m_pCrossHead.Last)
                {
                    TLinkedListNode<TCrossPoint> pNext;
                    bool IsNear = false;
                    double disx = Math.Sqrt((pCrossNode.Value.x - pCrossNode.Next.Value.x) * (pCrossNode.Value.x - pCrossNode.Next.Value.x) +
                        (pCrossNode.Value.y - pCrossNode.Next.Value.y) * (pCrossNode.Value.y - pCrossNode.Next.Value.y));
                    // Neighbours no more than about 0.2001 apart are treated as the same crossing.
                    if (disx <= 0.20010000467300415)
                    {
                        IsNear = true;
                    }

                    if (IsNear)
                    {
                        bool IsExchange = false;
                        // The next point wins in two cases. The first is when the current point
                        // has no member and the next has one. The second is when the current
                        // point's member reports NearInnerpoint at that spot within fL and the
                        // next point's member does not. In every other case, the current point
                        // survives.
                        if (pCrossNode.Value.graph == null && pCrossNode.Next.Value.graph != null)
                        {
                            IsExchange = true;
                        }
                        else
                        {
                            if (pCrossNode.Value.graph != null && pCrossNode.Next.Value.graph != null)
                            {
                                if (pCrossNode.Value.graph.NearInnerpoint(pCrossNode.Value.x,
                                    pCrossNode.Value.y, fL) && !pCrossNode.Next.Value.graph.NearInnerpoint(pCrossNode.Value.x,
                                    pCrossNode.Value.y, fL))
                                {
                                    IsExchange = true;
                                }
                            }
                        }

                        if (IsExchange)
                        {
                            // The winner is moved in front of the current node and becomes
                            // current, so the node removed just after it is the old current.
                            pNext = pCrossNode.Next;
                            m_pCrossHead.Remove(pNext);
                            m_pCrossHead.AddBefore(pCrossNode, pNext);
                            pCrossNode = pNext;
                        }

                        // The current node is not advanced after a removal, so it is compared with
                        // its new neighbour and a whole run of close points shrinks to one. The
                        // loop stops once the removed node was the last one, because the current
                        // node is then the last.
                        if (pCrossNode.Next != m_pCrossHead.Last)
                        {
                            m_pCrossHead.Remove(pCrossNode.Next);
                        }
                        else
                        {
                            m_pCrossHead.Remove(pCrossNode.Next);
                            break;
                        }
                    }
                    else
                    {
                        // The pass advances only when two neighbours are far enough apart.
                        pCrossNode = pCrossNode.Next;
                    }
                }
            }
        }


        /// <param name="fStretchLen">主头向次头延长的长度</param>
        public void GetCrossMajorColWall2(float xcen, float ycen, float r, float a1, float a2, Level uplevel, float fStretchLen = 0.1f, TGraph cb = null)
        {
            // The arc end points come from the centre, the radius and the two angles, which are in
            // degrees.
            float x1 = xcen + r * (float)Math.Cos(a1 * 3.1415925f / 180f);
            float y1 = ycen + r * (float)Math.Sin(a1 * 3.1415925f / 180f);
            float x2 = xcen + r * (float)Math.Cos(a2 * 3.1415925f / 180f);
            float y2 = ycen + r * (float)Math.Sin(a2 * 3.1415925f / 180f);

            float tempx, tempy;
            tempx = tempy = 0f;

            float fL = 0.21f;
            if (cb != null)//是墙或者梁
            {
                fL = cb.GetB();
            }
            TGraph pStartGra = null;
            TGraph pEndGra = null;
            TCrossPoint pCrossPoint;

            TLinkedListNode<TGraph> pNode;
            TLinkedListNode<TGraph> pNode2;
            // Unlike the straight overload, an end on a beam is always moved to the crossing, with
            // no parallel test.
            if ((pNode = OnColumn(x1, y1, uplevel)) == null)
            {
                if ((pNode = OnWall(x1, y1, uplevel, cb)) != null)
                {
                    pStartGra = pNode.Value;
                }
                else if ((pNode2 = OnBeam(x1, y1, uplevel, cb)) != null)
                {
                    ((TBeam)pNode2.Value).GetCrossPointForEnd(x1, y1, x2, y2, ref tempx, ref tempy);
                    x1 = tempx;
                    y1 = tempy;
                    pStartGra = pNode2.Value;
                }
            }

            if ((pNode = OnColumn(x2, y2, uplevel)) == null)
            {
                if ((pNode = OnWall(x2, y2, uplevel, cb)) != null)
                {
                    pEndGra = pNode.Value;
                }
                else if ((pNode2 = OnBeam(x2, y2, uplevel, cb)) != null)
                {
                    ((TBeam)pNode2.Value).GetCrossPointForEnd(x2, y2, x1, y1, ref tempx, ref tempy);
                    x2 = tempx;
                    y2 = tempy;
                    pEndGra = pNode2.Value;
                }
            }
            // The end points are recorded before the arc is extended, exactly as in the straight
            // overload.
            if (pStartGra != null)
            {
                pCrossPoint = new TCrossPoint();
                if (pCrossPoint == null)
                {
                    System.Windows.Forms.MessageBox.Show("内存不够!");
                    return;
                }
                pCrossPoint.graph = pStartGra;
                pCrossPoint.x = x1;
                pCrossPoint.y = y1;
                m_pCrossHead.AddLast(pCrossPoint);
            }

            if (pEndGra != null)
            {
                pCrossPoint = new TCrossPoint();
                if (pCrossPoint == null)
                {
                    System.Windows.Forms.MessageBox.Show("内存不够!");
                    return;
                }
                pCrossPoint.graph = pEndGra;
                pCrossPoint.x = x2;
                pCrossPoint.y = y2;
                m_pCrossHead.AddLast(pCrossPoint);
            }



            // The stretch length is turned into an angle by dividing arc length by radius:
            // fStretchLen = 0.101 and r = 5 give 0.0202 rad, about 1.157°.
            float tanAngle = fStretchLen / r * 180f / 3.1415925f;   //extend  fall angle

            // Angle becomes the part of the circle the arc does not cover. For a1 = 10 and a2 =
            // 350, the sweep is 340, so Angle is 20.
            float Angle = a2 - a1;
            if (Angle < 0)
            {
                Angle = Angle + 360;
            }
            Angle = 360 - Angle;
            // Each end may grow by at most 30% of that gap, so the two extended ends cannot meet.
            // In the example above, the cap is 6°.
            if (tanAngle > 0.3f * Angle)
            {
                tanAngle = 0.3f * Angle;
            }


            // Both angles are wrapped back into the 0–360 range after the extension.
            if ((a1 = a1 - tanAngle) < 0)
            {
                a1 = a1 + 360;
            }
            if ((a2 = a2 + tanAngle) >= 360)
            {
                a2 = a2 - 360;
            }

            // Walls and beams are searched along the extended arc, and their crossings are added
            // to the list.
            this.GetCrossWall(xcen, ycen, r, a1, a2, uplevel, fStretchLen, cb, cb);
            //拿墙

            this.GetCrossBeam(xcen, ycen, r, a1, a2, uplevel, fStretchLen, cb, cb);
            //拿梁  

            if (m_pCrossHead != null && m_pCrossHead.First != null)
            {
                TLinkedListNode<TCrossPoint> pCrossNode = m_pCrossHead.First;
                do
                {
                    // Each point's angle is stored relative to the extended start a1. Angles at or
                    // below a1 - tanAngle wrap by 360: with a1 = 350, a point at 20° gets 360 + 20
                    // - 350 = 30.
                    pCrossNode.Value.angle = TGsGlobal.GetAngle(xcen, ycen, pCrossNode.Value.x, pCrossNode.Value.y);
                    if (pCrossNode.Value.angle > (a1 - tanAngle))
                    {
                        pCrossNode.Value.angle -= a1;
                    }
                    else
                    {
                        pCrossNode.Value.angle = 360f + pCrossNode.Value.angle - a1;
                    }
                    pCrossNode = pCrossNode.Next;
                } while (pCrossNode != null);
            }

            // The parameterless sort runs after the relative angles are filled in.
            SortCrossPoint();


            //处理这些交点
            if (m_pCrossHead != null && m_pCrossHead.First != null)
            {
                TLinkedListNode<TCrossPoint> pCrossNode = m_pCrossHead.First;
                // The merge rules are those of the straight overload; only the nearness distance
                // differs.
                while (pCrossNode != m_pCrossHead.Last)
                {
                    TLinkedListNode<TCrossPoint> pNext;
                    bool IsNear = false;
                    double disx = Math.Sqrt((pCrossNode.Value.x - pCrossNode.Next.Value.x) * (pCrossNode.Value.x - pCrossNode.Next.Value.x) +
                        (pCrossNode.Value.y - pCrossNode.Next.Value.y) * (pCrossNode.Value.y - pCrossNode.Next.Value.y));
                    // Arcs use a wider nearness distance, about 0.2901.
                    if (disx <= 0.29009997844696045)
                    {
                        IsNear = true;
                    }

                    if (IsNear)
                    {
                        bool IsExchange = false;
                        if (pCrossNode.Value.graph == null && pCrossNode.Next.Value.graph != null)
                        {
                            IsExchange = true;
                        }
                        else
                        {
                            if (pCrossNode.Value.graph != null && pCrossNode.Next.Value.graph != null)
                            {
                                if (pCrossNode.Value.graph.NearInnerpoint(pCrossNode.Value.x,
                                    pCrossNode.Value.y, fL) && !pCrossNode.Next.Value.graph.NearInnerpoint(pCrossNode.Value.x,
                                    pCrossNode.Value.y, fL))
                                {
                                    IsExchange = true;
                                }
                            }
                        }

                        if (IsExchange)
                        {
                            pNext = pCrossNode.Next;
                            m_pCrossHead.Remove(pNext);
                            m_pCrossHead.AddBefore(pCrossNode, pNext);
                            pCrossNode = pNext;
                        }

                        if (pCrossNode.Next != m_pCrossHead.Last)
                        {
                            m_pCrossHead.Remove(pCrossNode.Next);
                        }
                        else
                        {
                            m_pCrossHead.Remove(pCrossNode.Next);
                            break;
                        }
                    }
                    else
                    {
                        pCrossNode = pCrossNode.Next;
                    }
                }
            }
        }

        /// <summary>
        /// 返回板节点
        /// </summary>
        public TLinkedListNode<TGraph> GetSlabNodeForEle(Element ele)
        {
            // Linear search by element Id that returns the first matching node, or null for an
            // empty list or no match.
            if (m_pSlabHead != null && m_pSlabHead.First != null)
            {
                TLinkedListNode<TGraph> pNode = m_pSlabHead.First;
                do
                {
                    if (pNode.Value.m_ele.Id == ele.Id)
                    {
                        return pNode;
                    }
                    pNode = pNode.Next;
                } while (pNode != null);
            }
            return null;
        }

        /// <summary>
        /// 返回柱子、墙或梁节点
        /// </summary>
        public TLinkedListNode<TGraph> GetBeamNodeForEle(Element ele)
        {
            // Although the summary also names columns and walls, this method searches only the
            // beam list.
            if (m_pBeamHead != null && m_pBeamHead.First != null)
            {
                TLinkedListNode<TGraph> pNode = m_pBeamHead.First;
                do
                {
                    if (pNode.Value.m_ele.Id == ele.Id)
                    {
                        return pNode;
                    }
                    pNode = pNode.Next;
                } while (pNode != null);
            }
            return null;
        }

        /// <summary>
        /// 返回柱子、墙或梁节点
        /// </summary>
        public TLinkedListNode<TGraph> GetColNodeForEle(Element ele)
        {
            // Searches only the column list, matching on element Id.
            if (m_pColHead != null && m_pColHead.First != null)
            {
                TLinkedListNode<TGraph> pNode = m_pColHead.First;
                do
                {
                    if (pNode.Value.m_ele.Id == ele.Id)
                    {
                        return pNode;
                    }
                    pNode = pNode.Next;
                } while (pNode != null);
            }
            return null;
        }

        /// <summary>
        /// 返回柱子、墙或梁节点
        /// </summary>
        public TLinkedListNode<TGraph> GetWallNodeForEle(Element ele)
        {
            // Searches only the wall list, matching on element Id.
            if (m_pWallHead != null && m_pWallHead.First != null)
            {
                TLinkedListNode<TGraph> pNode = m_pWallHead.First;
                do
                {
                    if (pNode.Value.m_ele.Id == ele.Id)
                    {
                        return pNode;
                    }
                    pNode = pNode.Next;
                } while (pNode != null);
            }
            return null;
        }

        #region 标签及其属性操作

        /// <summary>
        /// 设置某一构件使用类型
        /// </summary>
        /// <param name="pElement"></param>
        /// <param name="iUserType"></param>
        public void SetEleUseType(Element pElement, int iUserType)
        {
            // The schema is created on first use with public read and write access and a single
            // int field. Later calls find it through Lookup.
            Schema schema = Schema.Lookup(m_UserTypeschemaId);
            if (schema == null)
            {
                SchemaBuilder schemaBuilder = new SchemaBuilder(m_UserTypeschemaId);
                schemaBuilder.SetReadAccessLevel(AccessLevel.Public);
                schemaBuilder.SetWriteAccessLevel(AccessLevel.Public);
                schemaBuilder.AddSimpleField("EleUserType", typeof(int)).SetDocumentation("A stored UserType in a ele.");
                schemaBuilder.SetSchemaName("EleUserType");
                schema = schemaBuilder.Finish();
            }

            // Any existing entity of this schema is deleted before the new one is set.
            // DeleteEntity and SetEntity change the element, so the caller must have a transaction
            // open.
            Entity entity = new Entity(schema);
            Field field = schema.GetField("EleUserType");
            entity.Set<int>(field, iUserType);

            if (pElement.GetEntity(schema).IsValid())
            {
                pElement.DeleteEntity(schema);
            }
            pElement.SetEntity(entity);
            return;
        }

        //获取构件使用类型
        public int GetEleUseType(Element pElement)
        {
            Schema schema = Schema.Lookup(m_UserTypeschemaId);
            if (schema == null)
            {
                // 0 is returned when the schema does not exist yet or the element has no entity,
                // so it cannot be told apart from a stored 0.
                return 0; //Not defination
            }
            Entity entity = pElement.GetEntity(schema);
            int iUserType = 0;
            if (entity.IsValid())
            {
                iUserType = entity.Get<int>(schema.GetField("EleUserType"));
            }
            return iUserType;
        }

        /// <summary>
        /// 设置某一构件标签角度
        /// </summary>
        /// <param name="pElement"></param>
        /// <param name="fAngle"></param>
        public void SetEleAngle(Element pElement, float fAngle)
        {
            Schema schema = Schema.Lookup(m_TagAngleschemaId);
            if (schema == null)
            {
                SchemaBuilder schemaBuilder = new SchemaBuilder(m_TagAngleschemaId);
                schemaBuilder.SetReadAccessLevel(AccessLevel.Public);
                schemaBuilder.SetWriteAccessLevel(AccessLevel.Public);
                FieldBuilder pFieldBuilder = schemaBuilder.AddSimpleField("EleTagAngle", typeof(float));
                // The float field is given a custom unit type, which is why both Set and Get pass
                // DUT_CUSTOM; reading with another display unit would not match.
                pFieldBuilder.SetUnitType(UnitType.UT_Custom);
                pFieldBuilder.SetDocumentation("A stored TagAngle in a ele.");
                schemaBuilder.SetSchemaName("EleTagAngle");
                schema = schemaBuilder.Finish();
            }

            Entity entity = new Entity(schema);
            Field field = schema.GetField("EleTagAngle");
            // As with the use type, the old entity is replaced rather than edited, and the call
            // needs an open transaction.
            entity.Set<float>(field, fAngle, DisplayUnitType.DUT_CUSTOM);
            if (pElement.GetEntity(schema).IsValid())
            {
                pElement.DeleteEntity(schema);
            }
            pElement.SetEntity(entity);
            return;
        }

        //获取构件标签角度
        public float GetEleAngle(Element pElement)
        {
            Schema schema = Schema.Lookup(m_TagAngleschemaId);
            if (schema == null)
            {
                // 0 is returned when no angle was ever stored, which is the same value as a stored
                // angle of 0.
                return 0; //Not defination
            }
            Entity entity = pElement.GetEntity(schema);
            float fAngle = 0;
            if (entity.IsValid())
            {
                fAngle = entity.Get<float>(schema.GetField("EleTagAngle"), DisplayUnitType.DUT_CUSTOM);
            }
            return fAngle;
        }

        /// <summary>
        /// 获取某图形对应的标签
        /// </summary>
        /// <param name="pTagHead"></param>
        /// <param name="pHostEle"></param>
        /// <returns></returns>
        public IndependentTag GetTagForGraph(TLinkedList<IndependentTag> pTagHead, Element pHostEle, View pView = null)
        {
            // Returns the first tag whose tagged host element is pHostEle and, when pView is
            // given, that is owned by that view; otherwise null.
            if (pTagHead != null && pTagHead.First != null)
            {
                TLinkedListNode<IndependentTag> pNode = pTagHead.First;
                do
                {
                    if (pNode.Value.TaggedElementId.HostElementId == pHostEle.Id)
                    {
                        if (pView == null || pView.Id == pNode.Value.OwnerViewId)//一个图可能被多个视图所有，但只是其中的一个视图可见
                        {
                            return pNode.Value;
                        }
                    }
                    pNode = pNode.Next;
                } while (pNode != null);
            }
            return null;
        }

        /// <summary>
        /// 获取所有的标签
        /// </summary>
        public TLinkedList<IndependentTag> GetAllTag(BuiltInCategory category, int iUserType)
        {
            TLinkedList<IndependentTag> pTagHead1 = null;
            // Without an active UI document, null is returned. Otherwise a list is returned, which
            // is empty when nothing matches.
            if (TGsGlobal.States.GraphGroup.m_activeUIDocument != null)
            {
                FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                collector.OfClass(typeof(IndependentTag)).OfCategory(category);

                pTagHead1 = new TLinkedList<IndependentTag>();

                foreach (Element ele in collector.ToElements())
                {
                    // The use type is read from the tag element itself, so only tags that had
                    // SetEleUseType called on them can match a non-zero type.
                    if (TGsGlobal.States.GraphGroup.GetEleUseType(ele) == iUserType)
                    {
                        IndependentTag pTag = (IndependentTag)ele;
                        pTagHead1.AddLast(pTag);
                    }
                }
            }
            return pTagHead1;
        }

        /// <summary>
        /// 获取所有的标签
        /// </summary>
        /// <param name="category"></param>
        /// <param name="iUserType"></param>
        /// <returns></returns>
        public TLinkedList<ElementId> GetAllTagId(BuiltInCategory category, int iUserType, View pView = null)
        {
            // Same collection as GetAllTag by use type, but it returns Ids and can also restrict
            // the tags to those owned by pView.
            TLinkedList<ElementId> pTagHead1 = null;
            if (TGsGlobal.States.GraphGroup.m_activeUIDocument != null)
            {
                FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                collector.OfClass(typeof(IndependentTag)).OfCategory(category);

                pTagHead1 = new TLinkedList<ElementId>();

                foreach (Element ele in collector.ToElements())
                {
                    // With iUserType = 0, tags that never had a use type stored also match,
                    // because GetEleUseType returns 0 for them.
                    if (TGsGlobal.States.GraphGroup.GetEleUseType(ele) == iUserType)
                    {
                        IndependentTag pTag = (IndependentTag)ele;
                        if (pView == null || pView.Id == pTag.OwnerViewId)//一个图可能被多个视图所有，但只是其中的一个视图可见
                        {
                            pTagHead1.AddLast(pTag.Id);
                        }
                    }
                }
            }
            return pTagHead1;
        }

        /// <summary>
        /// 获取所有的标签
        /// </summary>
        /// <param name="category"></param>
        /// <param name="sTagName"></param>
        /// <returns></returns>
        public TLinkedList<IndependentTag> GetAllTag(BuiltInCategory category, string sTagName, View pView = null)
        {
            // Returns null without an active UI document, otherwise a list that may be empty.
            TLinkedList<IndependentTag> pTagHead1 = null;
            if (TGsGlobal.States.GraphGroup.m_activeUIDocument != null)
            {
                FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                collector.OfClass(typeof(IndependentTag)).OfCategory(category);

                pTagHead1 = new TLinkedList<IndependentTag>();

                foreach (IndependentTag pTag in collector.ToElements())
                {
                    // This matches on the name of the tag's Revit type.
                    Element pTagType = pTag.Document.GetElement(pTag.GetTypeId());
                    // The match is a case-sensitive substring test, so an sTagName found anywhere
                    // in the type name selects the tag.
                    if (pTagType != null && pTagType.Name.Contains(sTagName))
                    {
                        if (pView == null || pView.Id == pTag.OwnerViewId)//一个图可能被多个视图所有，但只是其中的一个视图可见
                        {
                            pTagHead1.AddLast(pTag);
                        }
                    }
                }
            }
            return pTagHead1;
        }
        #endregion
    }
}
