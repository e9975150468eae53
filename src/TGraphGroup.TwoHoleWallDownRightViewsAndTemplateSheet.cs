/*
 * Draws two dimensioned section views of a wall panel that has two openings, and builds a drawing
 * sheet that gathers views by name. Each drawing method reads the panel, side-extension and
 * opening sizes through TGsGlobal.States.GraphGroup, then puts the two openings in left-to-right
 * order. It then builds a section box from the instance transform, creates the view with
 * FormPartSectView and places chains of dimensions with MarkInter in instance-local coordinates.
 * Both drawing methods set the canvas proportion to 20 and keep the new view in CanvasWin.m_pView
 * while drawing, clearing it to null at the end. FormPreWallJGTemplateForTwoHole replaces the
 * sheet numbered for the instance's type and places views it finds by exact name, so a view that
 * does not exist under its name is simply left off the sheet.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

using System.IO;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using System.Linq;



using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using View = Autodesk.Revit.DB.View;
using Autodesk.Revit;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Builds the top-down section view. On one face it adds a length chain through both
        /// openings and the side extensions. On the other face it dimensions the distances from the
        /// panel ends to two points placed symmetrically about the centroid of the face with the
        /// openings removed. It also tags up to two TEleSteelWall.m_pMJ1s elements near those
        /// points.
        /// </summary>
        public void DrawWallDownViewForTwoHole( Element pEle )
        {
            // The exact-type test rejects any element whose runtime type is not FamilyInstance,
            // derived types included, and nothing is drawn.
            if( pEle.GetType() != typeof( FamilyInstance ) )
            {
                return;
            }

            FamilyInstance pFam = ( FamilyInstance ) pEle;

            float fPreWallLen = 0f, fPreWallWidth = 0f, fPreWallHeight = 0f;
            // The out parameters are width, length and height in that order; when the size can't
            // be read the method returns before any view is created.
            if( false == TGsGlobal.States.GraphGroup.GetPreWallSize( pFam, ref fPreWallWidth, ref fPreWallLen, ref fPreWallHeight ) )
            {
                return;
            }

            float fOutWallLeftDis = 0f, fOutWallRightDis = 0f;
            float fOutWallLen = 0f, fOutWallOutWidth = 0f, fOutWallInWidth = 0f;
            float fOutWallHeight = 0f, fOutWallLenA = 0f;
            // The return value picks which side-extension lengths are dimensioned later: the
            // left/right distances read here when true, or TEleSteelWall.m_fLeftRightLen on both
            // sides when false. The other outputs are used either way, including for the box size.
            bool bType = TGsGlobal.States.GraphGroup.GetPreOutWallSize( pFam,
                ref fOutWallLen, ref fOutWallOutWidth, ref fOutWallInWidth, ref fOutWallHeight, ref fOutWallLenA, ref fOutWallLeftDis, ref fOutWallRightDis );

            float fWallHoleLen = 0f, fWallHoleHeight = 0f;
            float fWallHoleHorDis = 0f, fWallHoleVerDis = 0f;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize( pFam,
                ref fWallHoleHorDis, ref fWallHoleVerDis, ref fWallHoleLen, ref fWallHoleHeight );

            float fWallEleHoleLen = 0f, fWallEleHoleHeight = 0f;
            float fWallEleHoleHorDis = 0f, fWallEleHoleVerDis = 0f;
            TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize( pFam,
                ref fWallEleHoleHorDis, ref fWallEleHoleVerDis, ref fWallEleHoleLen, ref fWallEleHoleHeight );

            // Orders the openings so the first one ends farther left: when its right edge
            // (horizontal distance plus length) lies beyond the second's, all four values are
            // swapped. The length chain and the centroid placement below rely on this order.
            // Example: openings ending at 2.6 and 1.4 are swapped so the one ending at 1.4 comes
            // first.
            if( fWallHoleHorDis + fWallHoleLen > fWallEleHoleHorDis + fWallEleHoleLen )
            {
                float fTempVal = 0f;
                fTempVal = fWallHoleHorDis; //A
                fWallHoleHorDis = fWallEleHoleHorDis;
                fWallEleHoleHorDis = fTempVal;

                fTempVal = fWallHoleVerDis; //B
                fWallHoleVerDis = fWallEleHoleVerDis;
                fWallEleHoleVerDis = fTempVal;

                fTempVal = fWallHoleLen; //c
                fWallHoleLen = fWallEleHoleLen;
                fWallEleHoleLen = fTempVal;

                fTempVal = fWallHoleHeight; //d
                fWallHoleHeight = fWallEleHoleHeight;
                fWallEleHoleHeight = fTempVal;
            }
            string strViewName = "";
            // Sets the shared canvas scale; fBoxOffset below is derived from it, so with 20 every
            // spacing unit is 0.001 × 20 = 0.02.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            strViewName = "俯视图";

            BoundingBoxXYZ pBox = new BoundingBoxXYZ();
            Transform pOldTransform = pFam.GetTransform();
            Transform pNewTransform = Transform.Identity;
            // Copies the instance axes into the box transform, negating Y when not mirrored and X
            // when mirrored; Z is negated in both cases, so the box's Z axis points opposite to
            // the instance's.
            if( false == pFam.Mirrored )//不镜像
            {
                pNewTransform.BasisX = new XYZ( pOldTransform.BasisX.X, pOldTransform.BasisX.Y, pOldTransform.BasisX.Z );
                pNewTransform.BasisY = new XYZ( -pOldTransform.BasisY.X, -pOldTransform.BasisY.Y, -pOldTransform.BasisY.Z );
            }
            else
            {
                pNewTransform.BasisX = new XYZ( -pOldTransform.BasisX.X, -pOldTransform.BasisX.Y, -pOldTransform.BasisX.Z );
                pNewTransform.BasisY = new XYZ( pOldTransform.BasisY.X, pOldTransform.BasisY.Y, pOldTransform.BasisY.Z );
            }
            pNewTransform.BasisZ = new XYZ( -pOldTransform.BasisZ.X, -pOldTransform.BasisZ.Y, -pOldTransform.BasisZ.Z );

            float fUsrX = 0, fUsrY = 0, fUsrZ = 0;
            fUsrX = fUsrY = 0;
            // The box origin sits 0.05 below the panel top in instance-local coordinates; it is
            // converted with UserToDevice and then moved into model space by the instance
            // transform.
            fUsrZ = fPreWallHeight - 0.05f;
            double dUsrX = 0, dUsrY = 0, dUsrZ = 0;
            UserToDevice( fUsrZ, ref dUsrZ );
            XYZ pOriginPt = new XYZ( dUsrX, dUsrY, dUsrZ );
            if( null != pOldTransform )
            {
                pOriginPt = pOldTransform.OfPoint( pOriginPt );
            }
            pNewTransform.Origin = pOriginPt;
            pBox.Transform = pNewTransform;

            float fBoxOffset = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The X half-extent must cover the largest of the side-extension values, so an
            // extension on either end stays inside the box.
            float fMaxLeftRightLen = TEleSteelWall.m_fLeftRightLen;
            if( fMaxLeftRightLen < fOutWallOutWidth ) { fMaxLeftRightLen = fOutWallOutWidth; }
            if( fMaxLeftRightLen < fOutWallInWidth ) { fMaxLeftRightLen = fOutWallInWidth; }
            if( fMaxLeftRightLen < fOutWallLeftDis ) { fMaxLeftRightLen = fOutWallLeftDis; }
            if( fMaxLeftRightLen < fOutWallRightDis ) { fMaxLeftRightLen = fOutWallRightDis; }

            // Half-extents, for example: for a 3.0 long panel whose largest side value is 0.2, X
            // is 1.5 + 0.2 + 0.1 = 1.8 before conversion. Y covers half the thickness, both
            // extension lengths and 0.12. The depth is ±0.045 around the origin.
            UserToDevice( 0.5f * fPreWallLen + fMaxLeftRightLen + 5f * fBoxOffset, 0.5f * fPreWallWidth + fOutWallLen + fOutWallLenA + 6f * fBoxOffset, ref dUsrX, ref dUsrY );
            UserToDevice( 0.045f, ref dUsrZ );
            pBox.Min = new XYZ( -dUsrX, -dUsrY, -dUsrZ );
            pBox.Max = new XYZ( dUsrX, dUsrY, dUsrZ );

            View pView = TGsGlobal.States.GraphGroup.FormPartSectView( "预制墙剖面图", strViewName, pBox );
            // The new view stays in the canvas state while the marks below are drawn and is
            // cleared at the end of the method.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            pView.DisplayStyle = DisplayStyle.HLR;
            // The subtitle is written only when the view exposes that parameter.
            Parameter pSubPPt = pView.get_Parameter( BuiltInParameter.VIEWER_SUBTITLE_TEXT );
            if( null != pSubPPt )
            {
                pSubPPt.Set( "俯视图" );
            }
            SetSteelShowInView( pEle, pView, false );

            float fPosX = 0, fPosY = 0, fPosZ = 0, fEndX = 0, fEndY = 0, fEndZ = 0;
            //窗1边际标注
            fPosX = -0.5f * fPreWallLen;
            // All marks in this view are drawn at fUsrZ, the height of the box origin, so they lie
            // in the cut plane.
            fPosZ = fUsrZ;
            fPosY = 0.5f * fPreWallWidth + fBoxOffset;
            fEndY = fPosY;
            fEndZ = fPosZ;
            fEndX = 0.5f * fPreWallLen;
            // Overall length line, placed one spacing unit beyond the panel face. Every
            // MarkInter call in this method passes points in instance-local coordinates together
            // with the instance transform, followed by the offset witness-line points.
            MarkInter( pOldTransform, pFam,
                fPosX, fPosY, fPosZ, fEndX, fEndY, fEndZ, fPosX, fPosY + 6f * fBoxOffset, fPosZ, fEndX, fEndY + 6f * fBoxOffset, fEndZ, null );

            //窗1水平尺寸
            fPosX = -0.5f * fPreWallLen;
            // Second row, placed beyond both extension lengths: a five-segment chain from the left
            // end to the right end. Example with length 3.0, first opening at 0.5 long 0.9, second
            // at 1.8 long 0.8: −1.5→−1.0, −1.0→−0.1, −0.1→0.3, 0.3→1.1, 1.1→1.5, summing to 3.0.
            fPosY = 0.5f * fPreWallWidth + fOutWallLen + fOutWallLenA + fBoxOffset;
            fEndY = fPosY;
            fPosZ = fEndZ = fUsrZ;
            fEndX = -0.5f * fPreWallLen + fWallHoleHorDis;
            MarkInter( pOldTransform, pFam,
                fPosX, fPosY, fPosZ, fEndX, fEndY, fEndZ, fPosX, fPosY + 6f * fBoxOffset, fPosZ, fEndX, fEndY + 6f * fBoxOffset, fEndZ, null );
            // Each following segment starts where the previous one ended, so the chain stays
            // continuous.
            fPosX = fEndX;
            fEndX += fWallHoleLen;
            MarkInter( pOldTransform, pFam,
                fPosX, fPosY, fPosZ, fEndX, fEndY, fEndZ, fPosX, fPosY + 6f * fBoxOffset, fPosZ, fEndX, fEndY + 6f * fBoxOffset, fEndZ, null );

            fPosX = fEndX;
            fEndX = -0.5f * fPreWallLen + fWallEleHoleHorDis;
            MarkInter( pOldTransform, pFam,
                fPosX, fPosY, fPosZ, fEndX, fEndY, fEndZ, fPosX, fPosY + 6f * fBoxOffset, fPosZ, fEndX, fEndY + 6f * fBoxOffset, fEndZ, null );
            fPosX = fEndX;
            fEndX += fWallEleHoleLen;
            MarkInter( pOldTransform, pFam,
                fPosX, fPosY, fPosZ, fEndX, fEndY, fEndZ, fPosX, fPosY + 6f * fBoxOffset, fPosZ, fEndX, fEndY + 6f * fBoxOffset, fEndZ, null );

            fPosX = fEndX;
            fEndX = 0.5f * fPreWallLen;
            MarkInter( pOldTransform, pFam,
                fPosX, fPosY, fPosZ, fEndX, fEndY, fEndZ, fPosX, fPosY + 6f * fBoxOffset, fPosZ, fEndX, fEndY + 6f * fBoxOffset, fEndZ, null );

            // Adds two segments on the same row outside the panel ends, continuing the chain to
            // the left and to the right.
            if( bType )//外伸，按照注解
            {
                fPosX = -0.5f * fPreWallLen - fOutWallLeftDis;
                fEndX = -0.5f * fPreWallLen;
                MarkInter( pOldTransform, pFam,
                    fPosX, fPosY, fPosZ, fEndX, fEndY, fEndZ, fPosX, fPosY + 6f * fBoxOffset, fPosZ, fEndX, fEndY + 6f * fBoxOffset, fEndZ, null );
                fPosX = 0.5f * fPreWallLen;
                fEndX = 0.5f * fPreWallLen + fOutWallRightDis;
                MarkInter( pOldTransform, pFam,
                    fPosX, fPosY, fPosZ, fEndX, fEndY, fEndZ, fPosX, fPosY + 6f * fBoxOffset, fPosZ, fEndX, fEndY + 6f * fBoxOffset, fEndZ, null );
            }
            else
            {
                fPosX = -0.5f * fPreWallLen - TEleSteelWall.m_fLeftRightLen;
                fEndX = -0.5f * fPreWallLen;
                MarkInter( pOldTransform, pFam,
                    fPosX, fPosY, fPosZ, fEndX, fEndY, fEndZ, fPosX, fPosY + 6f * fBoxOffset, fPosZ, fEndX, fEndY + 6f * fBoxOffset, fEndZ, null );
                fPosX = 0.5f * fPreWallLen;
                fEndX = 0.5f * fPreWallLen + TEleSteelWall.m_fLeftRightLen;
                MarkInter( pOldTransform, pFam,
                    fPosX, fPosY, fPosZ, fEndX, fEndY, fEndZ, fPosX, fPosY + 6f * fBoxOffset, fPosZ, fEndX, fEndY + 6f * fBoxOffset, fEndZ, null );
            }
            //根据条件，计算补足两个门窗口之间的空间，
            float fAddPos = (-fWallHoleHeight * fWallHoleLen * ( -0.5f * fPreWallLen + fWallHoleHorDis + 0.5f * fWallHoleLen) - fWallEleHoleHeight * fWallEleHoleLen * ( -0.5f * fPreWallLen + fWallEleHoleHorDis + 0.5f * fWallEleHoleLen) ) / ( fPreWallLen * fPreWallHeight - fWallHoleLen * fWallHoleHeight - fWallEleHoleLen * fWallEleHoleHeight );
            // fAddPos is the X of the centroid of the panel face (length × height, centered on 0)
            // minus both openings. It is the negated sum of each opening's area times its center
            // X, divided by the remaining area. Example: length 3.0, height 2.8, openings 0.9×2.0
            // centered at −0.55 and 0.8×1.2 centered at 0.7 give 0.318 / 5.64 ≈ 0.056. The first
            // branch runs only when the left margin exceeds 0.2 and the centroid is not right of
            // 0.001.
            if( fWallHoleHorDis > 0.2f && fAddPos < 0.001f )
            {
                // The left point is fixed first, halfway across the left margin. fEndY then holds
                // an X offset from the second opening's right edge, chosen so the right point
                // mirrors the left one about fAddPos.
                fPosX = 0.5f * fWallHoleHorDis;
                ModPosAvoidWallSteel( ref fPosX ); //位置修正
                fEndY = 2f * fAddPos - ( -0.5f * fPreWallLen + fWallHoleHorDis - fPosX ) - ( -0.5f * fPreWallLen + fWallEleHoleHorDis + fWallEleHoleLen );
                ModPosAvoidWallSteel( ref fEndY ); //位置修正
            }
            else
            {
                // Here the right point is fixed first, halfway across the right margin, and fPosX
                // becomes the offset back from the first opening's left edge that mirrors it about
                // fAddPos. In the example the right margin is 0.4, so the right point is 1.3 and
                // the left point 2 × 0.056 − 1.3 ≈ −1.19, before any ModPosAvoidWallSteel change.
                fEndY = 0.5f * ( fPreWallLen - fWallEleHoleHorDis - fWallEleHoleLen );
                ModPosAvoidWallSteel( ref fEndY ); //位置修正
                fPosX = -( 2f * fAddPos - ( -0.5f * fPreWallLen + fWallEleHoleHorDis + fWallEleHoleLen + fEndY ) - ( -0.5f * fPreWallLen + fWallHoleHorDis ) );
                ModPosAvoidWallSteel( ref fPosX ); //位置修正
            }
            // Turns both offsets into panel X coordinates. In each branch the second
            // ModPosAvoidWallSteel call runs after the mirrored value is computed, so the pair is
            // symmetric about fAddPos only when that call leaves the value unchanged.
            fPosX = -0.5f * fPreWallLen + fWallHoleHorDis - fPosX;
            fEndY = -0.5f * fPreWallLen + fWallEleHoleHorDis + fWallEleHoleLen + fEndY;
            // Distances from the left and right panel ends to the two points; in the example about
            // 0.31 and 0.2.
            float fDis = fPosX - ( -0.5f * fPreWallLen );
            float fDisR = 0.5f * fPreWallLen - fEndY;

            //预制墙长标注
            fPosX = -0.5f * fPreWallLen;
            // These two dimensions sit on the opposite face, one spacing unit out, with witness
            // points moved a further 6 units in −Y.
            fPosY = -0.5f * fPreWallWidth - fBoxOffset;
            fEndY = fPosY;
            fEndZ = fUsrZ;
            fPosZ = fUsrZ;
            fEndX = fPosX + fDis;
            MarkInter( pOldTransform, pFam,
                fPosX, fPosY, fPosZ, fEndX, fEndY, fEndZ, fPosX, fPosY - 6f * fBoxOffset, fPosZ, fEndX, fEndY - 6f * fBoxOffset, fEndZ, null );
            fPosX = 0.5f * fPreWallLen - fDisR;
            fEndX = 0.5f * fPreWallLen;
            MarkInter( pOldTransform, pFam,
                fPosX, fPosY, fPosZ, fEndX, fEndY, fEndZ, fPosX, fPosY - 6f * fBoxOffset, fPosZ, fEndX, fEndY - 6f * fBoxOffset, fEndZ, null );
            //预制墙宽度标注
            fPosX = 0.5f * fPreWallLen + fBoxOffset + 0.5f * TEleSteelWall.m_fLeftRightLen;
            // Thickness dimension to the right of the panel, half a side-extension length out; its
            // witness points move a further 5 spacing units plus half that length in +X.
            fPosY = -0.5f * fPreWallWidth;
            fPosZ = fUsrZ;
            fEndY = 0.5f * fPreWallWidth;
            fEndX = fPosX;
            fEndZ = fPosZ;
            MarkInter( pOldTransform, pFam,
                fPosX, fPosY, fPosZ, fEndX, fEndY, fEndZ, fPosX + 5f * fBoxOffset + 0.5f * TEleSteelWall.m_fLeftRightLen, fPosY, fPosZ, fEndX + 5f * fBoxOffset + 0.5f * TEleSteelWall.m_fLeftRightLen, fEndY, fEndZ, null );
            //半截预制墙长度
            fPosX = -0.5f * fPreWallLen - TEleSteelWall.m_fLeftRightLen;
            // Vertical dimension one side-extension length left of the panel. It runs from the
            // back face to 0.035 past the middle line when there is an extension, otherwise to the
            // middle line.
            fPosY = -0.5f * fPreWallWidth;
            fPosZ = fUsrZ;
            fEndX = fPosX;
            if( bType )
                fEndY = 0.035f;
            else
                fEndY = 0;
            fEndZ = fPosZ;
            MarkInter( pOldTransform, pFam,
                fPosX, fPosY, fPosZ, fEndX, fEndY, fEndZ, fPosX - 6f * fBoxOffset, fPosY, fPosZ, fEndX - 6f * fBoxOffset, fEndY, fEndZ, null );

            // Each tag is drawn only if its element slot is filled. The tags sit three spacing
            // units beyond the back face, 0.15 inside the left and right points respectively.
            if( null != TEleSteelWall.m_pMJ1s[0] )
            {
                fPosX = -0.5f * fPreWallLen + fDis + 0.15f;
                fPosY = -0.5f * fPreWallWidth - 3f * fBoxOffset;
                AddATag( pOldTransform, pView, TEleSteelWall.m_pMJ1s[0], fPosX, fPosY, fUsrZ, 800 );
            }

            if( null != TEleSteelWall.m_pMJ1s[1] )
            {
                // The negation gives L/2 − fDisR − 0.15, which is the right point minus 0.15.
                fPosX = -( -0.5f * fPreWallLen + fDisR + 0.15f );
                fPosY = -0.5f * fPreWallWidth - 3f * fBoxOffset;
                AddATag( pOldTransform, pView, TEleSteelWall.m_pMJ1s[1], fPosX, fPosY, fUsrZ, 800 );
            }
            // Clearing the canvas view ends the drawing pass that began when the view was
            // assigned.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        /// <summary>
        /// Builds the side section view near the right end of the panel. It dimensions the
        /// thickness and extension lengths, the height, the vertical position of the opening that
        /// ends farther right, and the total height.
        /// </summary>
        public void DrawWallRightViewForTwoHole(Element pEle)
        {
            // Same guard and size reads as DrawWallDownViewForTwoHole; a failed size read stops
            // the method before any view is created.
            if( pEle.GetType() != typeof( FamilyInstance ) )
            {
                return;
            }

            FamilyInstance pFam = ( FamilyInstance ) pEle;

            float fPreWallLen = 0f, fPreWallWidth = 0f, fPreWallHeight = 0f;
            if( false == TGsGlobal.States.GraphGroup.GetPreWallSize( pFam, ref fPreWallWidth, ref fPreWallLen, ref fPreWallHeight ) )
            {
                return;
            }

            float fOutWallLeftDis = 0f, fOutWallRightDis = 0f;
            float fOutWallLen = 0f, fOutWallOutWidth = 0f, fOutWallInWidth = 0f;
            float fOutWallHeight = 0f, fOutWallLenA = 0f;
            bool bType = TGsGlobal.States.GraphGroup.GetPreOutWallSize( pFam,
                ref fOutWallLen, ref fOutWallOutWidth, ref fOutWallInWidth, ref fOutWallHeight, ref fOutWallLenA, ref fOutWallLeftDis, ref fOutWallRightDis );

            float fWallHoleLen = 0f, fWallHoleHeight = 0f;
            float fWallHoleHorDis = 0f, fWallHoleVerDis = 0f;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize( pFam,
                ref fWallHoleHorDis, ref fWallHoleVerDis, ref fWallHoleLen, ref fWallHoleHeight );

            float fWallEleHoleLen = 0f, fWallEleHoleHeight = 0f; float fWallEleHoleHorDis = 0f, fWallEleHoleVerDis = 0f;
            TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize( pFam,
                ref fWallEleHoleHorDis, ref fWallEleHoleVerDis, ref fWallEleHoleLen, ref fWallEleHoleHeight );

            // Same left-to-right ordering as in the top view; afterwards the second opening is the
            // one ending farther right, and only it is dimensioned vertically below.
            if( fWallHoleHorDis + fWallHoleLen > fWallEleHoleHorDis + fWallEleHoleLen )
            {
                float fTempVal = 0f;
                fTempVal = fWallHoleHorDis; //a
                fWallHoleHorDis = fWallEleHoleHorDis;
                fWallEleHoleHorDis = fTempVal;

                fTempVal = fWallHoleVerDis; //B
                fWallHoleVerDis = fWallEleHoleVerDis;
                fWallEleHoleVerDis = fTempVal;

                fTempVal = fWallHoleLen; //c
                fWallHoleLen = fWallEleHoleLen;
                fWallEleHoleLen = fTempVal;

                fTempVal = fWallHoleHeight; //d
                fWallHoleHeight = fWallEleHoleHeight;
                fWallEleHoleHeight = fTempVal;
            }

            string strViewName = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;

            strViewName = "右视图";

            BoundingBoxXYZ pBox = new BoundingBoxXYZ();
            Transform pOldTransform = pFam.GetTransform();
            Transform pNewTransform = Transform.Identity;
            // Maps instance axes so the box looks along the instance X axis: its Z is −X and its X
            // is −Y when not mirrored, or +X and +Y when mirrored. Its Y is the instance Z in both
            // cases, so the panel height runs up the view.
            if( false == pFam.Mirrored )//  //不镜像
            {
                pNewTransform.BasisZ = new XYZ( -pOldTransform.BasisX.X, -pOldTransform.BasisX.Y, -pOldTransform.BasisX.Z );
                pNewTransform.BasisX = new XYZ( -pOldTransform.BasisY.X, -pOldTransform.BasisY.Y, -pOldTransform.BasisY.Z );

                pNewTransform.BasisY = new XYZ( pOldTransform.BasisZ.X, pOldTransform.BasisZ.Y, pOldTransform.BasisZ.Z );
            }
            else
            {
                pNewTransform.BasisZ = new XYZ( pOldTransform.BasisX.X, pOldTransform.BasisX.Y, pOldTransform.BasisX.Z );
                pNewTransform.BasisX = new XYZ( pOldTransform.BasisY.X, pOldTransform.BasisY.Y, pOldTransform.BasisY.Z );

                pNewTransform.BasisY = new XYZ( pOldTransform.BasisZ.X, pOldTransform.BasisZ.Y, pOldTransform.BasisZ.Z );
            }

            float fUsrX = 0, fUsrY = 0, fUsrZ = 0;
            // The origin is 0.3 in from the right end, at mid height of the panel height plus
            // TEleSteelWall.m_fUpLen, in instance-local coordinates.
            fUsrX = 0.5f * fPreWallLen - 0.3f;
            fUsrY = 0.0f;
            fUsrZ = 0.5f * ( fPreWallHeight + TEleSteelWall.m_fUpLen );
            double dUsrX = 0, dUsrY = 0, dUsrZ = 0;
            UserToDevice( fUsrX, fUsrY, ref dUsrX, ref dUsrY );
            UserToDevice( fUsrZ, ref dUsrZ );
            XYZ pOriginPt = new XYZ( dUsrX, dUsrY, dUsrZ );
            if( null != pOldTransform )
            {
                pOriginPt = pOldTransform.OfPoint( pOriginPt );
            }
            pNewTransform.Origin = pOriginPt;
            pBox.Transform = pNewTransform;

            float fUpLen = TEleSteelWall.m_fUpLen;
            float fBoxOffset = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The outputs go to dUsrZ then dUsrX: the depth along the view direction is
            // m_fLeftRightLen + 0.4, and the horizontal half-width covers half the thickness, both
            // extension lengths and 0.2. Example: with m_fLeftRightLen 0.2 the depth is ±0.6
            // around the origin, reaching from 0.9 inside the right end to 0.3 beyond it.
            UserToDevice( TEleSteelWall.m_fLeftRightLen + 0.3f + 5f * fBoxOffset,
                0.5f * fPreWallWidth + fOutWallLen + fOutWallLenA + 10f * fBoxOffset, ref dUsrZ, ref dUsrX );
            // With the origin at mid height, the box spans from 0.1 below the base to 0.1 above
            // panel height plus m_fUpLen.
            UserToDevice( 0.5f * ( fPreWallHeight + fUpLen ) + 5f * fBoxOffset, ref dUsrY );
            pBox.Min = new XYZ( -dUsrX, -dUsrY, -dUsrZ );
            pBox.Max = new XYZ( dUsrX, dUsrY, dUsrZ );

            View pView = TGsGlobal.States.GraphGroup.FormPartSectView( "预制墙剖面图", strViewName, pBox );
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            Parameter pSubPPt = pView.get_Parameter( BuiltInParameter.VIEWER_SUBTITLE_TEXT );
            if( null != pSubPPt )
            {
                pSubPPt.Set( "右视图" );
            }
            pView.DisplayStyle = DisplayStyle.HLR;
            SetSteelShowInView( pEle, pView, false );

            float fPosX = 0, fPosY = 0, fPosZ = 0, fEndX = 0, fEndY = 0, fEndZ = 0;

            //墙厚标注
            fPosX = fUsrX;
            // Every dimension in this view lies in the plane X = fUsrX through the box origin. The
            // thickness sits one spacing unit below the base with witness points 6 units lower;
            // with an extension it continues as a chain through both extension lengths.
            fPosY = -0.5f * fPreWallWidth;
            fPosZ = -fBoxOffset;
            fEndX = fPosX;
            fEndY = 0.5f * fPreWallWidth;
            fEndZ = fPosZ;
            MarkInter( pOldTransform, pFam,
                fPosX, fPosY, fPosZ, fEndX, fEndY, fEndZ, fPosX, fPosY, fPosZ - 6f * fBoxOffset, fEndX, fEndY, fEndZ - 6f * fBoxOffset, null );
            if( bType )
            {
                fPosY = fEndY;
                fEndY = fPosY + fOutWallLen;
                MarkInter( pOldTransform, pFam,
                    fPosX, fPosY, fPosZ, fEndX, fEndY, fEndZ, fPosX, fPosY, fPosZ - 6f * fBoxOffset, fEndX, fEndY, fEndZ - 6f * fBoxOffset, null );
                fPosY = fEndY;
                fEndY = fPosY + fOutWallLenA;
                MarkInter( pOldTransform, pFam,
                    fPosX, fPosY, fPosZ, fEndX, fEndY, fEndZ, fPosX, fPosY, fPosZ - 6f * fBoxOffset, fEndX, fEndY, fEndZ - 6f * fBoxOffset, null );
            }

            //墙高标注
            fPosX = fUsrX;
            // Height dimensions are placed beyond both extension lengths in +Y, with witness
            // points 6 spacing units further out.
            fPosY = 0.5f * fPreWallWidth + fOutWallLen + fOutWallLenA + fBoxOffset;
            fEndX = fPosX;
            fEndY = 0.5f * fPreWallWidth + fOutWallLen + fOutWallLenA + fBoxOffset;
            if( bType )
            {
                // When the family name contains the given substring, the height is split at panel
                // height minus extension height. Otherwise the chain runs from −0.035 to panel
                // height plus extension height, with its last 0.035 as a separate segment. Example
                // for height 2.8 and extension height 0.2: 0→2.6→2.8, or −0.035→2.965→3.0.
                if( pFam.Symbol.FamilyName.Contains( "门洞" ) )
                {
                    fPosZ = 0f;
                    fEndZ = fPreWallHeight - fOutWallHeight;
                    MarkInter( pOldTransform, pFam,
                        fPosX, fPosY, fPosZ, fEndX, fEndY, fEndZ, fPosX, fPosY + 6f * fBoxOffset, fPosZ, fEndX, fEndY + 6f * fBoxOffset, fEndZ, null );
                    fPosZ = fEndZ;
                    fEndZ = fPreWallHeight;
                    MarkInter( pOldTransform, pFam,
                        fPosX, fPosY, fPosZ, fEndX, fEndY, fEndZ, fPosX, fPosY + 6f * fBoxOffset, fPosZ, fEndX, fEndY + 6f * fBoxOffset, fEndZ, null );
                }
                else
                {
                    fPosZ = -0.035f;
                    fEndZ = fPreWallHeight + fOutWallHeight - 0.035f;
                    MarkInter( pOldTransform, pFam,
                        fPosX, fPosY, fPosZ, fEndX, fEndY, fEndZ, fPosX, fPosY + 6f * fBoxOffset, fPosZ, fEndX, fEndY + 6f * fBoxOffset, fEndZ, null );
                    fPosZ = fEndZ;
                    fEndZ = fPreWallHeight + fOutWallHeight;
                    MarkInter( pOldTransform, pFam,
                        fPosX, fPosY, fPosZ, fEndX, fEndY, fEndZ, fPosX, fPosY + 6f * fBoxOffset, fPosZ, fEndX, fEndY + 6f * fBoxOffset, fEndZ, null );
                }
            }
            else
            {
                // Without an extension a single dimension spans the panel height.
                fPosZ = 0f;
                fEndZ = fPreWallHeight;
                MarkInter( pOldTransform, pFam,
                    fPosX, fPosY, fPosZ, fEndX, fEndY, fEndZ, fPosX, fPosY + 6f * fBoxOffset, fPosZ, fEndX, fEndY + 6f * fBoxOffset, fEndZ, null );
            }

            //洞口竖向尺寸
            fPosX = fUsrX;
            // Vertical chain on the back side for the second opening: base to opening bottom,
            // opening height, opening top to panel top, then 0.02 below the base and 0.14 above
            // the top. Example for an opening at 0.9, 1.2 high, on a 2.8 panel: 0→0.9→2.1→2.8,
            // −0.02→0, 2.8→2.94.
            fPosY = -0.5f * fPreWallWidth - fBoxOffset;
            fPosZ = 0f;
            fEndX = fPosX;
            fEndY = -0.5f * fPreWallWidth - fBoxOffset;
            fEndZ = fWallEleHoleVerDis;
            MarkInter( pOldTransform, pFam,
                fPosX, fPosY, fPosZ, fEndX, fEndY, fEndZ, fPosX, fPosY - 6f * fBoxOffset, fPosZ, fEndX, fEndY - 6f * fBoxOffset, fEndZ, null );
            fPosZ = fEndZ;
            fEndZ = fWallEleHoleVerDis + fWallEleHoleHeight;
            MarkInter( pOldTransform, pFam,
                fPosX, fPosY, fPosZ, fEndX, fEndY, fEndZ, fPosX, fPosY - 6f * fBoxOffset, fPosZ, fEndX, fEndY - 6f * fBoxOffset, fEndZ, null );
            fPosZ = fEndZ;
            fEndZ = fPreWallHeight;
            MarkInter( pOldTransform, pFam,
                fPosX, fPosY, fPosZ, fEndX, fEndY, fEndZ, fPosX, fPosY - 6f * fBoxOffset, fPosZ, fEndX, fEndY - 6f * fBoxOffset, fEndZ, null );
            fPosZ = -0.02f;
            fEndZ = 0f;
            MarkInter( pOldTransform, pFam,
                fPosX, fPosY, fPosZ, fEndX, fEndY, fEndZ, fPosX, fPosY - 6f * fBoxOffset, fPosZ, fEndX, fEndY - 6f * fBoxOffset, fEndZ, null );
            fPosZ = fPreWallHeight;
            fEndZ = fPreWallHeight + 0.14f;
            MarkInter( pOldTransform, pFam,
                fPosX, fPosY, fPosZ, fEndX, fEndY, fEndZ, fPosX, fPosY - 6f * fBoxOffset, fPosZ, fEndX, fEndY - 6f * fBoxOffset, fEndZ, null );

            //总高标注
            fPosY = -0.5f * fPreWallWidth - 6f * fBoxOffset;
            fEndY = fPosY;
            fPosZ = -0.02f;
            fEndZ = fPreWallHeight + 0.14f;
            MarkInter( pOldTransform, pFam,
                fPosX, fPosY, fPosZ, fEndX, fEndY, fEndZ, fPosX, fPosY - 6f * fBoxOffset, fPosZ, fEndX, fEndY - 6f * fBoxOffset, fEndZ, null );

            // Releases the canvas view as at the end of the top view.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        /// <summary>
        /// Rebuilds the template sheet numbered "1." plus the type name. Any older sheet with that
        /// number is deleted first, and then the named section views, the 3D view and the
        /// parts schedule are placed on the new sheet.
        /// </summary>
        public void FormPreWallJGTemplateForTwoHole(Element pEle)
        {
            if( pEle.GetType() != typeof( FamilyInstance ) )
            {
                return;
            }

            FamilyInstance pFam = ( FamilyInstance ) pEle;

            // Stops before any sheet work when the wall size can't be read.
            float fPreWallLen = 0f, fPreWallWidth = 0f, fPreWallHeight = 0f;
            if( false == TGsGlobal.States.GraphGroup.GetPreWallSize( pFam, ref fPreWallLen, ref fPreWallWidth, ref fPreWallHeight ) )
            {
                return;
            }


            string strName = "";
            {
                strName = "预制墙模板图";
                // Scans every sheet in the document for the number this method is about to assign
                // to the new sheet.
                FilteredElementCollector reCollector = new FilteredElementCollector( TGsGlobal.States.GraphGroup.m_activeUIDocument.Document );
                reCollector.OfClass( typeof( ViewSheet ) );
                IList<Element> reSheetList = reCollector.ToElements();
                foreach( Element pSheetEl in reSheetList )
                {
                    ViewSheet pSheet = pSheetEl as ViewSheet;
                    // Sheet numbers must be unique in a Revit document, so the old sheet with this
                    // number is removed, whatever its name, before the new one is created with it.
                    if( pSheet.SheetNumber.Equals( "1." + pFam.Symbol.Name ) )
                    {
                        // The active view can't be changed while a transaction is open. So the
                        // current transaction is committed, the first non-template plan view is
                        // made active, and a transaction with the same name is started again. This
                        // lets the sheet be deleted even when it was the active view.
                        if( TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ActiveView.Id == pSheet.Id )
                        {
                            FilteredElementCollector reCollector1 = new FilteredElementCollector( TGsGlobal.States.GraphGroup.m_activeUIDocument.Document );
                            reCollector1.OfClass( typeof( ViewPlan ) );
                            foreach( Element pViewEl in reCollector1.ToElements() )
                            {
                                ViewPlan pViewPlan = pViewEl as ViewPlan;
                                if( false == pViewPlan.IsTemplate )
                                {
                                    if( pSheet.Id != pViewPlan.Id )
                                    {
                                        string strEvent = TGsGlobal.States.m_ptransAction.GetName();
                                        TGsGlobal.States.m_ptransAction.Commit();
                                        m_activeUIDocument.ActiveView = pViewPlan;
                                        TGsGlobal.States.Start( strEvent, false );
                                        break;
                                    }
                                }
                            }
                        }

                        // Deleting the sheet also removes its viewports, which frees the named
                        // views to be placed on the new sheet.
                        TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete( pSheet.Id );
                    }
                }
            }

            // Passing InvalidElementId creates the sheet without a title block; the number and
            // name are set right after.
            ViewSheet pViewSheet = ViewSheet.Create( TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ElementId.InvalidElementId );
            pViewSheet.SheetNumber = "1." + pFam.Symbol.Name;
            pViewSheet.Name = strName;

            // pCentUV is half the outline's width and height. Every placement below is relative to
            // it, using dUsrX and dUsrY from UserToDevice(0.5, 0.39999998) as the horizontal and
            // vertical steps.
            UV pCentUV = new UV( ( pViewSheet.Outline.Max.U - pViewSheet.Outline.Min.U ) / 2, ( pViewSheet.Outline.Max.V - pViewSheet.Outline.Min.V ) / 2 );
            float fUsrX = 0.5f, fUsrY = 0.39999998f;
            double dUsrX = 0, dUsrY = 0;
            UserToDevice( fUsrX, fUsrY, ref dUsrX, ref dUsrY );

            XYZ xSectPos = new XYZ( 0, 0, 0 );
            Transform pTransform = pFam.GetTransform();
            if( null != pTransform )
            {
                xSectPos = pTransform.OfPoint( xSectPos );
            }

            // All section views are matched by exact name. For each name only the first match in
            // collector order is placed, and a name with no match is skipped without error.
            FilteredElementCollector collector12 = new FilteredElementCollector( TGsGlobal.States.GraphGroup.m_activeUIDocument.Document );
            collector12.OfClass( typeof( ViewSection ) );
            IList<Element> pSectViews = collector12.ToElements();

            // Placed 0.25 × dUsrX left of center at center height; its section is also passed to
            // HideSectionInView with a name string.
            strName = "主视图";
            foreach( Element pSectView in pSectViews )
            {
                if( pSectView.Name.Equals( strName ) )
                {
                    Viewport pView = Viewport.Create( TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pViewSheet.Id, pSectView.Id, new XYZ( pCentUV.U - 0.25 * dUsrX, pCentUV.V , 0 ) );
                    TGsGlobal.ReplaceViewPortLabelToGs( TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pView, "GS-视图名称+视图比例" );

                    ViewSection pSedction = pSectView as ViewSection;
                    HideSectionInView( "配筋图", pSedction );
                    break;
                }
            }
            // Same column as the previous view, 0.3 × dUsrY below center.
            strName = "仰视图";
            foreach( Element pSectView in pSectViews )
            {
                if( pSectView.Name.Equals( strName ) )
                {
                    Viewport pView = Viewport.Create( TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pViewSheet.Id, pSectView.Id, new XYZ( pCentUV.U - 0.25 * dUsrX , pCentUV.V - 0.3 * dUsrY, 0 ) );
                    TGsGlobal.ReplaceViewPortLabelToGs( TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pView, "GS-视图名称+视图比例" );
                    break;
                }
            }
            // Same column, 0.3 × dUsrY above center; this is the name DrawWallDownViewForTwoHole
            // passes to FormPartSectView.
            strName = "俯视图";
            foreach( Element pSectView in pSectViews )
            {
                if( pSectView.Name.Equals( strName ) )
                {
                    Viewport pView = Viewport.Create( TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pViewSheet.Id, pSectView.Id, new XYZ( pCentUV.U - 0.25 * dUsrX, pCentUV.V + 0.3 * dUsrY, 0 ) );
                    TGsGlobal.ReplaceViewPortLabelToGs( TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pView, "GS-视图名称+视图比例" );
                    break;
                }
            }
            // Placed 0.07 × dUsrX right of center at center height; this is the name
            // DrawWallRightViewForTwoHole passes to FormPartSectView.
            strName = "右视图";
            foreach( Element pSectView in pSectViews )
            {
                if( pSectView.Name.Equals( strName ) )
                {
                    Viewport pView = Viewport.Create( TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pViewSheet.Id, pSectView.Id, new XYZ( pCentUV.U + 0.07 * dUsrX, pCentUV.V, 0 ) );
                    TGsGlobal.ReplaceViewPortLabelToGs( TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pView, "GS-视图名称+视图比例" );
                    break;
                }
            }
            // The 3D view is found by the type name plus a fixed suffix and gets a label type
            // without the scale.
            FilteredElementCollector collector3D = new FilteredElementCollector( TGsGlobal.States.GraphGroup.m_activeUIDocument.Document );
            collector3D.OfClass( typeof( View3D ) );
            pSectViews = collector3D.ToElements();
            strName = pFam.Symbol.Name + "墙三维示意图";
            foreach( Element pSectView in pSectViews )
            {
                if( pSectView.Name.Equals( strName ) )
                {
                    Viewport pView = Viewport.Create( TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pViewSheet.Id, pSectView.Id, new XYZ( pCentUV.U + 0.35 * dUsrX, pCentUV.V + 0.1 * dUsrY, 0 ) );
                    TGsGlobal.ReplaceViewPortLabelToGs( TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pView, "GS-视图名称" );
                    break;
                }
            }

            // The schedule is placed through ScheduleSheetInstance rather than Viewport, and no
            // label replacement is made for it.
            FilteredElementCollector collector11 = new FilteredElementCollector( TGsGlobal.States.GraphGroup.m_activeUIDocument.Document );
            collector11.OfClass( typeof( ViewSchedule ) );
            pSectViews = collector11.ToElements();
            strName = "预埋配件明细表";
            foreach( Element pSectView in pSectViews )
            {
                if( pSectView.Name.Equals( strName ) )
                {
                    ScheduleSheetInstance pView = ScheduleSheetInstance.Create( TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pViewSheet.Id, pSectView.Id, new XYZ( pCentUV.U + 0.15 * dUsrX, pCentUV.V - 0.2 * dUsrY, 0 ) );
                    break;
                }
            }
        }

    }
}
