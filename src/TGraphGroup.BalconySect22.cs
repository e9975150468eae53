/*
 * Builds the 2-2 section drawing of a precast balcony: it reads the balcony's overall and edge
 * sizes, creates a section view cropped around the part, then adds dimension chains and
 * surface-finish symbols inside that view. Every position is first worked out in part-local user
 * coordinates and converted with UserToDevice. Points are then mapped into the model by the
 * instance transform. The canvas window's proportion and m_pView are shared state: the scale is
 * set before any coordinate conversion, and the view is attached before dimensioning and cleared
 * at the end. Model-changing calls such as NewFamilyInstance need an open Revit transaction
 * supplied by the caller.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PrivoNiaTools;
namespace PrivoNia
{
    /// <summary>
    /// 部品图
    /// </summary>
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// 绘制构件2—2剖面图
        /// </summary>
        /// <param name="pEle">构件</param>
        public void DrawBalconySect22(Element pEle)
        {
            //获取是不是预制阳台
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                // The comparison is on the exact runtime type, so subclasses of FamilyInstance are
                // rejected as well, and the method exits before touching any canvas or view state.
                return;
            }
            FamilyInstance fi = (FamilyInstance)pEle;

            //获取预制阳台大小
            float width = 0.0f, height = 0.0f, depth = 0.0f;
            // Both size lookups must succeed. On failure the method returns before the canvas
            // scale or view is changed, so no partial drawing is started.
            if (!TGsGlobal.States.GraphGroup.GetPreBalconySize(fi, ref width, ref height, ref depth))
            {
                return;
            }
            //获取预制阳台凸阳台边大小
            float balconyEdgeThick = 0.2f, noBalconyEdgeThick = 0.2f, balconyEdgeHeight = 0.5f, balconyEdgeDepth = 0.11f,
                noBalconyEdgeDepth = 0.33f;
            // The literals are starting values passed by ref. The getter may overwrite them, and
            // they only matter for any value it leaves unchanged.
            if (!TGsGlobal.States.GraphGroup.GetPreBalconyEdgeSize(fi, ref balconyEdgeThick, ref noBalconyEdgeThick,
                ref balconyEdgeHeight, ref balconyEdgeDepth, ref noBalconyEdgeDepth))
            {
                return;
            }
            //variables
            string viewNO = "";
            //变量初始化
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            viewNO = "2";

            //3.声明视图变换对象，计算视图中心点
            BoundingBoxXYZ viewRange = new BoundingBoxXYZ();
            // The instance transform maps part-local coordinates into the model and is reused for
            // every point placed below.
            Transform transPart = fi.GetTransform();
            Transform trans = Transform.Identity;
            // The section frame takes the part's Y as view direction (Z), the part's Z as view up
            // (Y) and the negated part X as view X. Negating X keeps X cross Y equal to Z after Y
            // and Z swap, so the frame stays right-handed, and part-local +x points toward the
            // view's -X.
            trans.BasisZ = new XYZ(transPart.BasisY.X, transPart.BasisY.Y, transPart.BasisY.Z);
            trans.BasisY = new XYZ(transPart.BasisZ.X, transPart.BasisZ.Y, transPart.BasisZ.Z);
            trans.BasisX = new XYZ(-transPart.BasisX.X, -transPart.BasisX.Y, -transPart.BasisX.Z);
            double xOfUser, yOfUser, zOfUser;
            zOfUser = xOfUser = yOfUser = 0;
            XYZ basePnt;
            float heightOfUser = 0.0f;
            // The height terms cancel, so heightOfUser is half of balconyEdgeHeight, 0.25 with the
            // default 0.5. It is the part-local y of the view origin and of every dimension point.
            heightOfUser = 0.5f * (-0.5f * height + balconyEdgeHeight + 0.5f * height);
            // The origin is the part-local point (0, heightOfUser, 0), converted to device units
            // and then mapped into the model by transPart.
            UserToDevice(0, heightOfUser, ref xOfUser, ref yOfUser);
            basePnt = new XYZ(xOfUser, yOfUser, 0);
            if (transPart != null)
            { basePnt = transPart.OfPoint(basePnt); }
            // viewRange gets the finished frame before Min and Max are set, and those corners are
            // read in this frame's coordinates.
            trans.Origin = basePnt;
            viewRange.Transform = trans;
            // This is one spacing unit for offsets. At proportion 20 it is 0.001 * 20 = 0.02, so
            // 10 units give a 0.2 margin and the 6-unit dimension offsets are 0.12.
            float heightOfModelViewPort = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // These are the half-extents of the crop box: x is half the width plus the margin, and
            // z is half of (height - balconyEdgeHeight - 0.3).
            UserToDevice(0.5f * width + 10 * heightOfModelViewPort, 0.5f * (height - balconyEdgeHeight - 0.3f), ref xOfUser, ref zOfUser);
            // The y half-extent must cover the larger depth on either side of z = 0. With
            // balconyEdgeDepth 0.11 and depth 0.2, the sum 0.31 is below noBalconyEdgeDepth 0.33,
            // so 0.33 is used, giving 0.53 with the margin.
            float aaa = balconyEdgeDepth + depth;
            if (aaa < noBalconyEdgeDepth)
            {
                aaa = noBalconyEdgeDepth;
            }
            UserToDevice(aaa + 10 * heightOfModelViewPort, ref yOfUser);

            // Min is the negation of Max, so the crop box is symmetric about the origin computed
            // above.
            viewRange.Min = new XYZ(-xOfUser, -yOfUser, -zOfUser);
            viewRange.Max = new XYZ(xOfUser, yOfUser, zOfUser);

            //获取部品剖面图
            View partView = TGsGlobal.States.GraphGroup.FormPartSectView("预制阳台剖面图", viewNO, viewRange);
            // The new view becomes the canvas's current view before any dimension is drawn, and it
            // stays attached until the last line of the method.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = partView;
            // The title parameter may be missing, so the "2-2" label is written only when it
            // exists.
            Parameter parameter = partView.get_Parameter(BuiltInParameter.VIEWER_TITLE);
            if (parameter != null)
            {
                parameter.Set("2-2");
            }
            partView.DisplayStyle = DisplayStyle.HLR;
            this.SetSteelShowInView(pEle, partView, false);

            #region 尺寸标注
            //水平尺寸
            float x11, y11, z11, x21, y21, z21;
            // The overall depth dimension runs along part-local z from -noBalconyEdgeDepth to
            // balconyEdgeDepth + depth. It sits 5 units (0.1) beyond -width/2 and is drawn 6 units
            // further out in -x. The y of every dimension stays at heightOfUser.
            x11 = -(0.5f * width + 5 * heightOfModelViewPort);
            y11 = heightOfUser;
            z11 = -noBalconyEdgeDepth;
            x21 = x11;
            y21 = y11;
            z21 = balconyEdgeDepth + depth;
            MarkInter(transPart, pEle, x11, y11, z11, x21, y21, z21,
                x11 - 6 * heightOfModelViewPort, y11, z11, x21 - 6 * heightOfModelViewPort, y21, z21, null);
            //线1
            x11 = -(0.5f * width + heightOfModelViewPort);
            // The chain of three segments sits closer to the part, one unit beyond -width/2, and
            // splits the same span at z = 0 and z = depth.
            x21 = x11;
            z11 = -noBalconyEdgeDepth;
            z21 = 0;
            MarkInter(transPart, pEle, x11, y11, z11, x21, y21, z21,
                x11 - 6 * heightOfModelViewPort, y11, z11, x21 - 6 * heightOfModelViewPort, y21, z21, null);
            //线2
            z11 = z21;
            // Each segment starts where the previous one ended, because z11 takes the old z21. The
            // pieces therefore add up to the overall dimension: with 0.33, 0.2 and 0.11 they total
            // 0.64.
            z21 = depth;
            MarkInter(transPart, pEle, x11, y11, z11, x21, y21, z21,
                x11 - 6 * heightOfModelViewPort, y11, z11, x21 - 6 * heightOfModelViewPort, y21, z21, null);
            //线3
            z11 = z21;
            z21 = balconyEdgeDepth + depth;
            MarkInter(transPart, pEle, x11, y11, z11, x21, y21, z21,
                x11 - 6 * heightOfModelViewPort, y11, z11, x21 - 6 * heightOfModelViewPort, y21, z21, null);
            //最小外包线
            z11 = balconyEdgeDepth + depth + heightOfModelViewPort;
            // The width dimension runs along x from +width/2 to -width/2, one unit past the
            // outermost z face, and is offset 6 units in +z rather than -x.
            z21 = z11;
            x11 = 0.5f * width;
            x21 = -0.5f * width;
            MarkInter(transPart, pEle, x11, y11, z11, x21, y21, z21,
                x11, y11, z11 + 6 * heightOfModelViewPort, x21, y21, z21 + 6 * heightOfModelViewPort, null);

            #endregion 尺寸标注

            #region 认识符码
            FamilyInstance tagSection;
            // symbolBlack starts as the 光面 symbol and symbolRough as the 粗面 one. symbolBlack is
            // reassigned further down, so its name does not follow the symbol it holds.
            FamilySymbol symbolBlack = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents, "\\装配", "GS-部品特殊面符号", "GS-光面符号");
            FamilySymbol symbolRough = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents, "\\装配", "GS-部品特殊面符号", "GS-粗面符号");
            //左视图外边缘线符号
            UserToDevice(-0.5f * width - 0.07f, heightOfUser, ref xOfUser, ref yOfUser);
            // The z of the outer-edge symbols is the middle of the span from -noBalconyEdgeDepth
            // to balconyEdgeDepth + depth. With 0.11, 0.2 and 0.33 it is 0.5 * (0.31 - 0.33) =
            // -0.01.
            UserToDevice(0.5f * (balconyEdgeDepth + depth - noBalconyEdgeDepth), ref zOfUser);
            basePnt = new XYZ(xOfUser, yOfUser, zOfUser);
            if (transPart != null)
            { basePnt = transPart.OfPoint(basePnt); }
            // The 光面 symbol is used when more than 0.05 of height remains after balconyEdgeThick
            // and balconyEdgeHeight; otherwise the 粗面 one is used. For example, height 0.9 with
            // 0.2 and 0.5 leaves 0.2, but height 0.7 leaves 0.
            if (height - balconyEdgeThick - balconyEdgeHeight > 0.05f)
            {
                tagSection = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(basePnt, symbolBlack, partView);
            }
            else
            {
                tagSection = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(basePnt, symbolRough, partView);
            }
            // After each placement, exactly one of the four direction flags is set true to choose
            // the symbol's orientation; here it is -90 degrees.
            TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "90度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "180度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "0度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "-90度方向", true);

            // This group is gated by the noBalconyEdgeThick test, and each symbol inside also
            // needs its own depth to exceed 0.05.
            if (height - noBalconyEdgeThick - balconyEdgeHeight > 0.05f)
            {
                if (balconyEdgeDepth > 0.05f)
                {
                    //左视图顶部外边缘线面顶部
                    UserToDevice(0.5f * width - balconyEdgeHeight - 0.07f, heightOfUser, ref xOfUser, ref yOfUser);
                    // The z is the middle of the band from depth to depth + balconyEdgeDepth, and
                    // the x is 0.07 beyond balconyEdgeHeight inside +width/2.
                    UserToDevice(depth + 0.5f * balconyEdgeDepth, ref zOfUser);
                    basePnt = new XYZ(xOfUser, yOfUser, zOfUser);
                    if (transPart != null)
                    { basePnt = transPart.OfPoint(basePnt); }
                    tagSection = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(basePnt, symbolBlack, partView);
                    TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "90度方向", false);
                    TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "180度方向", false);
                    TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "0度方向", false);
                    TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "-90度方向", true);
                }
                if (noBalconyEdgeDepth > 0.05f)
                {
                    //左视图顶部阳台板垂直面底部
                    UserToDevice(0.5f * width - balconyEdgeHeight - 0.07f, heightOfUser, ref xOfUser, ref yOfUser);
                    // The z is the middle of the band from -noBalconyEdgeDepth to 0.
                    UserToDevice(-0.5f * noBalconyEdgeDepth, ref zOfUser);
                    basePnt = new XYZ(xOfUser, yOfUser, zOfUser);
                    if (transPart != null)
                    { basePnt = transPart.OfPoint(basePnt); }
                    tagSection = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(basePnt, symbolBlack, partView);
                    TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "90度方向", false);
                    TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "180度方向", false);
                    TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "0度方向", false);
                    TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "-90度方向", true);
                    //左视图中阳台板心线
                    UserToDevice(0.5f * width - 0.5f * balconyEdgeHeight, heightOfUser, ref xOfUser, ref yOfUser);
                    // This symbol sits 0.07 beyond -noBalconyEdgeDepth at half of
                    // balconyEdgeHeight inside +width/2, and it points at 0 degrees instead of
                    // -90.
                    UserToDevice(-noBalconyEdgeDepth - 0.07f, ref zOfUser);
                    basePnt = new XYZ(xOfUser, yOfUser, zOfUser);
                    if (transPart != null)
                    { basePnt = transPart.OfPoint(basePnt); }
                    tagSection = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(basePnt, symbolBlack, partView);
                    TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "90度方向", false);
                    TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "180度方向", false);
                    TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "0度方向", true);
                    TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "-90度方向", false);
                }
            }

            //右视图外边缘线符号
            UserToDevice(0.5f * width + 0.07f, heightOfUser, ref xOfUser, ref yOfUser);
            // The second outer symbol mirrors the first about x = 0 and points at 90 degrees, but
            // its 光面/粗面 choice uses noBalconyEdgeThick.
            UserToDevice(0.5f * (balconyEdgeDepth + depth - noBalconyEdgeDepth), ref zOfUser);
            basePnt = new XYZ(xOfUser, yOfUser, zOfUser);
            if (transPart != null)
            { basePnt = transPart.OfPoint(basePnt); }
            if (height - noBalconyEdgeThick - balconyEdgeHeight > 0.05f)
            {
                tagSection = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(basePnt, symbolBlack, partView);
            }
            else
            {
                tagSection = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(basePnt, symbolRough, partView);
            }
            TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "90度方向", true);
            TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "180度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "0度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "-90度方向", false);

            // The mirrored group uses balconyEdgeThick, the test used for the first outer symbol.
            // Its x values are the negation of those in the group above, and it uses 90 degrees
            // where that group used -90.
            if (height - balconyEdgeThick - balconyEdgeHeight > 0.05f)
            {
                if (balconyEdgeDepth > 0.05f)
                {
                    //右视图顶部外边缘线面顶部
                    UserToDevice(-0.5f * width + balconyEdgeHeight + 0.07f, heightOfUser, ref xOfUser, ref yOfUser);
                    UserToDevice(depth + 0.5f * balconyEdgeDepth, ref zOfUser);
                    basePnt = new XYZ(xOfUser, yOfUser, zOfUser);
                    if (transPart != null)
                    { basePnt = transPart.OfPoint(basePnt); }
                    tagSection = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(basePnt, symbolBlack, partView);
                    TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "90度方向", true);
                    TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "180度方向", false);
                    TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "0度方向", false);
                    TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "-90度方向", false);
                }
                if (noBalconyEdgeDepth > 0.05f)
                {
                    //右视图顶部阳台板垂直面底部
                    UserToDevice(-0.5f * width + balconyEdgeHeight + 0.07f, heightOfUser, ref xOfUser, ref yOfUser);
                    UserToDevice(-0.5f * noBalconyEdgeDepth, ref zOfUser);
                    basePnt = new XYZ(xOfUser, yOfUser, zOfUser);
                    if (transPart != null)
                    { basePnt = transPart.OfPoint(basePnt); }
                    tagSection = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(basePnt, symbolBlack, partView);
                    TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "90度方向", true);
                    TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "180度方向", false);
                    TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "0度方向", false);
                    TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "-90度方向", false);
                    //右视图中阳台板心线
                    UserToDevice(-0.5f * width + 0.5f * balconyEdgeHeight, heightOfUser, ref xOfUser, ref yOfUser);
                    UserToDevice(-noBalconyEdgeDepth - 0.07f, ref zOfUser);
                    basePnt = new XYZ(xOfUser, yOfUser, zOfUser);
                    if (transPart != null)
                    { basePnt = transPart.OfPoint(basePnt); }
                    tagSection = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(basePnt, symbolBlack, partView);
                    TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "90度方向", false);
                    TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "180度方向", false);
                    TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "0度方向", true);
                    TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "-90度方向", false);
                }
            }

            //平面外边缘线在阳台板顶部符号
            UserToDevice(0, 0, ref xOfUser, ref yOfUser);
            // This symbol and the next sit on x = 0 at y = 0 rather than at heightOfUser. This one
            // is 0.07 on the negative side of z = 0 and points at 0 degrees.
            UserToDevice(-0.07f, ref zOfUser);
            basePnt = new XYZ(xOfUser, yOfUser, zOfUser);
            if (transPart != null)
            { basePnt = transPart.OfPoint(basePnt); }
            tagSection = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(basePnt, symbolBlack, partView);
            TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "90度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "180度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "0度方向", true);
            TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "-90度方向", false);

            //平面外边缘线在阳台板底部符号
            symbolBlack = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents, "\\装配", "GS-部品特殊面符号", "GS-粗面符号");
            UserToDevice(0, 0, ref xOfUser, ref yOfUser);
            // It is placed 0.07 past z = depth and points at 180 degrees.
            UserToDevice(depth + 0.07f, ref zOfUser);
            basePnt = new XYZ(xOfUser, yOfUser, zOfUser);
            if (transPart != null)
            { basePnt = transPart.OfPoint(basePnt); }
            tagSection = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(basePnt, symbolBlack, partView);
            TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "90度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "180度方向", true);
            TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "0度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "-90度方向", false);
            // From here, symbolBlack holds the 压光面 symbol used by the two conditional tags that
            // follow.
            symbolBlack = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents, "\\装配", "GS-部品特殊面符号", "GS-压光面符号");
            // Both tags sit 0.07 past the outermost face at balconyEdgeDepth + depth, half of
            // balconyEdgeHeight inside each side, and each has its own thickness test.
            if (height - balconyEdgeThick - balconyEdgeHeight > 0.05f)
            {
                //顶部外边缘线面底部符号
                UserToDevice(-0.5f * width + 0.5f * balconyEdgeHeight, 0, ref xOfUser, ref yOfUser);
                UserToDevice(balconyEdgeDepth + depth + 0.07f, ref zOfUser);
                basePnt = new XYZ(xOfUser, yOfUser, zOfUser);
                if (transPart != null)
                { basePnt = transPart.OfPoint(basePnt); }
                tagSection = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(basePnt, symbolBlack, partView);
                TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "90度方向", false);
                TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "180度方向", true);
                TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "0度方向", false);
                TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "-90度方向", false);
            }
            if (height - noBalconyEdgeThick - balconyEdgeHeight > 0.05f)
            {
                //顶部外边缘线面底部符号
                UserToDevice(0.5f * width - 0.5f * balconyEdgeHeight, 0, ref xOfUser, ref yOfUser);
                UserToDevice(balconyEdgeDepth + depth + 0.07f, ref zOfUser);
                basePnt = new XYZ(xOfUser, yOfUser, zOfUser);
                if (transPart != null)
                { basePnt = transPart.OfPoint(basePnt); }
                tagSection = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(basePnt, symbolBlack, partView);
                TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "90度方向", false);
                TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "180度方向", true);
                TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "0度方向", false);
                TGsGlobal.States.GraphGroup.ModEleProperty(tagSection, "-90度方向", false);
            }

            // This detach runs only on normal completion, after every dimension and symbol has
            // been placed in the view.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
            #endregion 认识符码
        }
    }
}
