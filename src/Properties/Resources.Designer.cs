#pragma warning disable 1591

namespace PrivoNia.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PrivoNia.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static global::System.Drawing.Bitmap _3drot {
            get {
                object obj = ResourceManager.GetObject("_3drot", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap AxisRibbonLarge {
            get {
                object obj = ResourceManager.GetObject("AxisRibbonLarge", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap AxisRibbonSmall {
            get {
                object obj = ResourceManager.GetObject("AxisRibbonSmall", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap A型箍筋 {
            get {
                object obj = ResourceManager.GetObject("A型箍筋", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap bjm00 {
            get {
                object obj = ResourceManager.GetObject("bjm00", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap bjm01 {
            get {
                object obj = ResourceManager.GetObject("bjm01", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Btn_LineLoad_Broken {
            get {
                object obj = ResourceManager.GetObject("Btn_LineLoad_Broken", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Btn_LineLoad_Con {
            get {
                object obj = ResourceManager.GetObject("Btn_LineLoad_Con", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Btn_LineLoad_ConM {
            get {
                object obj = ResourceManager.GetObject("Btn_LineLoad_ConM", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Btn_LineLoad_DeltT {
            get {
                object obj = ResourceManager.GetObject("Btn_LineLoad_DeltT", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Btn_LineLoad_GradT {
            get {
                object obj = ResourceManager.GetObject("Btn_LineLoad_GradT", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Btn_LineLoad_Parabola {
            get {
                object obj = ResourceManager.GetObject("Btn_LineLoad_Parabola", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Btn_LineLoad_Trape {
            get {
                object obj = ResourceManager.GetObject("Btn_LineLoad_Trape", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Btn_LineLoad_Uni {
            get {
                object obj = ResourceManager.GetObject("Btn_LineLoad_Uni", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Btn_LineLoad_UniM {
            get {
                object obj = ResourceManager.GetObject("Btn_LineLoad_UniM", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Btn_LineLoad_Wind_Uni {
            get {
                object obj = ResourceManager.GetObject("Btn_LineLoad_Wind_Uni", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Btn_PlainLoad_DeltT {
            get {
                object obj = ResourceManager.GetObject("Btn_PlainLoad_DeltT", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Btn_PlainLoad_GradT {
            get {
                object obj = ResourceManager.GetObject("Btn_PlainLoad_GradT", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Btn_PlainLoad_Line_Con {
            get {
                object obj = ResourceManager.GetObject("Btn_PlainLoad_Line_Con", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Btn_PlainLoad_Line_Uni {
            get {
                object obj = ResourceManager.GetObject("Btn_PlainLoad_Line_Uni", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Btn_PlainLoad_Trape {
            get {
                object obj = ResourceManager.GetObject("Btn_PlainLoad_Trape", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Btn_PlainLoad_Uni {
            get {
                object obj = ResourceManager.GetObject("Btn_PlainLoad_Uni", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Btn_PlainLoad_Wind_Uni {
            get {
                object obj = ResourceManager.GetObject("Btn_PlainLoad_Wind_Uni", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap B型箍筋 {
            get {
                object obj = ResourceManager.GetObject("B型箍筋", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ColSupport_DoorType {
            get {
                object obj = ResourceManager.GetObject("ColSupport_DoorType", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ColSupport_DoubleCross1 {
            get {
                object obj = ResourceManager.GetObject("ColSupport_DoubleCross1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ColSupport_DoubleCross2 {
            get {
                object obj = ResourceManager.GetObject("ColSupport_DoubleCross2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ColSupport_DoubleCross3 {
            get {
                object obj = ResourceManager.GetObject("ColSupport_DoubleCross3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ColSupport_MultiCross {
            get {
                object obj = ResourceManager.GetObject("ColSupport_MultiCross", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ColSupport_SingleCross {
            get {
                object obj = ResourceManager.GetObject("ColSupport_SingleCross", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap CommonSection {
            get {
                object obj = ResourceManager.GetObject("CommonSection", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap C型箍筋 {
            get {
                object obj = ResourceManager.GetObject("C型箍筋", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap GenInformRibbonLarge {
            get {
                object obj = ResourceManager.GetObject("GenInformRibbonLarge", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap GenInformRibbonSmall {
            get {
                object obj = ResourceManager.GetObject("GenInformRibbonSmall", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap GJBarTypeWindow {
            get {
                object obj = ResourceManager.GetObject("GJBarTypeWindow", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap GJCommonWindow {
            get {
                object obj = ResourceManager.GetObject("GJCommonWindow", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap GJDoor {
            get {
                object obj = ResourceManager.GetObject("GJDoor", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap GJDoubleSlopeTemplate_FourSpans {
            get {
                object obj = ResourceManager.GetObject("GJDoubleSlopeTemplate_FourSpans", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap GJDoubleSlopeTemplate_ThreeSpans {
            get {
                object obj = ResourceManager.GetObject("GJDoubleSlopeTemplate_ThreeSpans", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap GJDoubleSlopeTemplate_TwoSpans {
            get {
                object obj = ResourceManager.GetObject("GJDoubleSlopeTemplate_TwoSpans", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap GJInterLayer_Filled {
            get {
                object obj = ResourceManager.GetObject("GJInterLayer_Filled", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap GJInterLayer_LeftAndRight {
            get {
                object obj = ResourceManager.GetObject("GJInterLayer_LeftAndRight", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap GJInterLayer_LeftOnly {
            get {
                object obj = ResourceManager.GetObject("GJInterLayer_LeftOnly", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap GJInterLayer_RightOnly {
            get {
                object obj = ResourceManager.GetObject("GJInterLayer_RightOnly", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap GJKneeBracing1 {
            get {
                object obj = ResourceManager.GetObject("GJKneeBracing1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap GJKneeBracing2 {
            get {
                object obj = ResourceManager.GetObject("GJKneeBracing2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap GJKneeBracing3 {
            get {
                object obj = ResourceManager.GetObject("GJKneeBracing3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap GJKneeBracingHolesArrangement {
            get {
                object obj = ResourceManager.GetObject("GJKneeBracingHolesArrangement", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap GJParapetWallColumn {
            get {
                object obj = ResourceManager.GetObject("GJParapetWallColumn", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap GJSkyLight_NoSupport {
            get {
                object obj = ResourceManager.GetObject("GJSkyLight_NoSupport", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap GJSkyLight_ThreeRigidDisk {
            get {
                object obj = ResourceManager.GetObject("GJSkyLight_ThreeRigidDisk", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap GJSkyLight_TwoRigidDisk {
            get {
                object obj = ResourceManager.GetObject("GJSkyLight_TwoRigidDisk", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap GJSuspensionBeam_Left {
            get {
                object obj = ResourceManager.GetObject("GJSuspensionBeam_Left", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap GJSuspensionBeam_Right {
            get {
                object obj = ResourceManager.GetObject("GJSuspensionBeam_Right", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap GJWallPurlin {
            get {
                object obj = ResourceManager.GetObject("GJWallPurlin", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap LineLoad_Broken_12In {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Broken_12In", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Broken_13In {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Broken_13In", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_Broken_31In {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_Broken_31In", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_Broken_32In {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_Broken_32In", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_Con_1 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_Con_1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_Con_2 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_Con_2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_Con_3 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_Con_3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_Con_X {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_Con_X", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_Con_Y {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_Con_Y", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_Con_Z {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_Con_Z", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_ConM_1 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_ConM_1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_ConM_2 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_ConM_2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_ConM_3 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_ConM_3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_ConM_X {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_ConM_X", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_ConM_Y {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_ConM_Y", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_ConM_Z {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_ConM_Z", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_DeltT_123 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_DeltT_123", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_DeltT_XYZ {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_DeltT_XYZ", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_GradT_1 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_GradT_1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_GradT_2 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_GradT_2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_GradT_3 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_GradT_3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_GradT_X {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_GradT_X", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_GradT_Y {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_GradT_Y", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_GradT_Z {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_GradT_Z", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_Parabola_31In {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_Parabola_31In", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_Parabola_32In {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_Parabola_32In", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_Trape_1 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_Trape_1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_Trape_2 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_Trape_2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_Trape_3 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_Trape_3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_Trape_X {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_Trape_X", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_Trape_Y {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_Trape_Y", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_Trape_Z {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_Trape_Z", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_Uni_1 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_Uni_1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_Uni_2 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_Uni_2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_Uni_3 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_Uni_3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_Uni_X {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_Uni_X", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_Uni_Y {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_Uni_Y", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_Uni_Z {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_Uni_Z", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_UniM_1 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_UniM_1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_UniM_2 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_UniM_2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_UniM_3 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_UniM_3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_UniM_X {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_UniM_X", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_UniM_Y {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_UniM_Y", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_UniM_Z {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_UniM_Z", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_Wind_Uni_123 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_Wind_Uni_123", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Column_Wind_Uni_XYZ {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Column_Wind_Uni_XYZ", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Con_1 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Con_1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Con_2 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Con_2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Con_3 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Con_3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Con_X {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Con_X", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Con_Y {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Con_Y", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Con_Z {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Con_Z", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_ConM_1 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_ConM_1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_ConM_2 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_ConM_2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_ConM_3 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_ConM_3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_ConM_X {
            get {
                object obj = ResourceManager.GetObject("LineLoad_ConM_X", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_ConM_Y {
            get {
                object obj = ResourceManager.GetObject("LineLoad_ConM_Y", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_ConM_Z {
            get {
                object obj = ResourceManager.GetObject("LineLoad_ConM_Z", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_DeltT_123 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_DeltT_123", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_DeltT_XYZ {
            get {
                object obj = ResourceManager.GetObject("LineLoad_DeltT_XYZ", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_GradT_1 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_GradT_1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_GradT_2 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_GradT_2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_GradT_3 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_GradT_3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_GradT_X {
            get {
                object obj = ResourceManager.GetObject("LineLoad_GradT_X", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_GradT_Y {
            get {
                object obj = ResourceManager.GetObject("LineLoad_GradT_Y", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_GradT_Z {
            get {
                object obj = ResourceManager.GetObject("LineLoad_GradT_Z", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Parabola_12In {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Parabola_12In", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Parabola_13In {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Parabola_13In", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Trape_1 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Trape_1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Trape_2 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Trape_2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Trape_3 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Trape_3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Trape_X {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Trape_X", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Trape_Y {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Trape_Y", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Trape_Z {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Trape_Z", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Uni_1 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Uni_1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Uni_2 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Uni_2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Uni_3 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Uni_3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Uni_X {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Uni_X", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Uni_Y {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Uni_Y", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Uni_Z {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Uni_Z", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_UniM_1 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_UniM_1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_UniM_2 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_UniM_2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_UniM_3 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_UniM_3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_UniM_X {
            get {
                object obj = ResourceManager.GetObject("LineLoad_UniM_X", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_UniM_Y {
            get {
                object obj = ResourceManager.GetObject("LineLoad_UniM_Y", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_UniM_Z {
            get {
                object obj = ResourceManager.GetObject("LineLoad_UniM_Z", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Wind_Uni_123 {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Wind_Uni_123", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LineLoad_Wind_Uni_XYZ {
            get {
                object obj = ResourceManager.GetObject("LineLoad_Wind_Uni_XYZ", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LoadInputRibbonLarge {
            get {
                object obj = ResourceManager.GetObject("LoadInputRibbonLarge", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LoadInputRibbonSmall {
            get {
                object obj = ResourceManager.GetObject("LoadInputRibbonSmall", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ModelInputRibbonLarge {
            get {
                object obj = ResourceManager.GetObject("ModelInputRibbonLarge", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ModelInputRibbonSmall {
            get {
                object obj = ResourceManager.GetObject("ModelInputRibbonSmall", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ModelOutputRibbonLarge {
            get {
                object obj = ResourceManager.GetObject("ModelOutputRibbonLarge", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ModelOutputRibbonSmall {
            get {
                object obj = ResourceManager.GetObject("ModelOutputRibbonSmall", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap pan {
            get {
                object obj = ResourceManager.GetObject("pan", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Parameter_Change {
            get {
                object obj = ResourceManager.GetObject("Parameter_Change", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_DeltT_123 {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_DeltT_123", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_GradT_1 {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_GradT_1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_GradT_2 {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_GradT_2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_GradT_3 {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_GradT_3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_GradT_X {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_GradT_X", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_GradT_Y {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_GradT_Y", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_GradT_Z {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_GradT_Z", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_LineUni_1 {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_LineUni_1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_LineUni_2 {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_LineUni_2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_LineUni_3 {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_LineUni_3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_LineUni_X {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_LineUni_X", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_LineUni_Y {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_LineUni_Y", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_LineUni_Z {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_LineUni_Z", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Uni_1 {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Uni_1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Uni_2 {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Uni_2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Uni_3 {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Uni_3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Uni_X {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Uni_X", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Uni_Y {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Uni_Y", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Uni_Z {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Uni_Z", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Wall_DeltT_123 {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Wall_DeltT_123", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Wall_GradT_1 {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Wall_GradT_1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Wall_GradT_2 {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Wall_GradT_2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Wall_GradT_3 {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Wall_GradT_3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Wall_GradT_X {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Wall_GradT_X", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Wall_GradT_Y {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Wall_GradT_Y", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Wall_GradT_Z {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Wall_GradT_Z", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Wall_Line_3_Con_1 {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Wall_Line_3_Con_1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Wall_Line_3_Con_2 {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Wall_Line_3_Con_2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Wall_Line_3_Con_3 {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Wall_Line_3_Con_3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Wall_Line_3_Con_X {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Wall_Line_3_Con_X", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Wall_Line_3_Con_Y {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Wall_Line_3_Con_Y", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Wall_Line_3_Con_Z {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Wall_Line_3_Con_Z", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Wall_Line_3_Uni_1 {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Wall_Line_3_Uni_1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Wall_Line_3_Uni_2 {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Wall_Line_3_Uni_2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Wall_Line_3_Uni_3 {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Wall_Line_3_Uni_3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Wall_Line_3_Uni_X {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Wall_Line_3_Uni_X", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Wall_Line_3_Uni_Y {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Wall_Line_3_Uni_Y", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Wall_Line_3_Uni_Z {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Wall_Line_3_Uni_Z", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Wall_Trape_1 {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Wall_Trape_1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Wall_Trape_2 {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Wall_Trape_2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Wall_Trape_3 {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Wall_Trape_3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Wall_Trape_X {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Wall_Trape_X", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Wall_Trape_Y {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Wall_Trape_Y", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Wall_Trape_Z {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Wall_Trape_Z", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Wall_Uni_1 {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Wall_Uni_1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Wall_Uni_2 {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Wall_Uni_2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Wall_Uni_3 {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Wall_Uni_3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Wall_Uni_X {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Wall_Uni_X", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Wall_Uni_Y {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Wall_Uni_Y", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Wall_Uni_Z {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Wall_Uni_Z", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Wall_Wind_Uni_123 {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Wall_Wind_Uni_123", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlainLoad_Wind_Uni_123 {
            get {
                object obj = ResourceManager.GetObject("PlainLoad_Wind_Uni_123", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PrecastRibbonLarge {
            get {
                object obj = ResourceManager.GetObject("PrecastRibbonLarge", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PrecastRibbonSmall {
            get {
                object obj = ResourceManager.GetObject("PrecastRibbonSmall", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ReadPKPMFlow {
            get {
                object obj = ResourceManager.GetObject("ReadPKPMFlow", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap RoofSupport_0eq {
            get {
                object obj = ResourceManager.GetObject("RoofSupport_0eq", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap RoofSupport_Neq1 {
            get {
                object obj = ResourceManager.GetObject("RoofSupport_Neq1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap RoofSupport_Ngt1 {
            get {
                object obj = ResourceManager.GetObject("RoofSupport_Ngt1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap RoofSupport_UpperGapL1 {
            get {
                object obj = ResourceManager.GetObject("RoofSupport_UpperGapL1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap RoofSupport_UpperGapL5 {
            get {
                object obj = ResourceManager.GetObject("RoofSupport_UpperGapL5", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec001 {
            get {
                object obj = ResourceManager.GetObject("sec001", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec002 {
            get {
                object obj = ResourceManager.GetObject("sec002", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec003 {
            get {
                object obj = ResourceManager.GetObject("sec003", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec004 {
            get {
                object obj = ResourceManager.GetObject("sec004", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec005 {
            get {
                object obj = ResourceManager.GetObject("sec005", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec006 {
            get {
                object obj = ResourceManager.GetObject("sec006", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec007 {
            get {
                object obj = ResourceManager.GetObject("sec007", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec008 {
            get {
                object obj = ResourceManager.GetObject("sec008", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec009 {
            get {
                object obj = ResourceManager.GetObject("sec009", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec010 {
            get {
                object obj = ResourceManager.GetObject("sec010", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec011 {
            get {
                object obj = ResourceManager.GetObject("sec011", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec012 {
            get {
                object obj = ResourceManager.GetObject("sec012", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec013 {
            get {
                object obj = ResourceManager.GetObject("sec013", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec014 {
            get {
                object obj = ResourceManager.GetObject("sec014", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec015 {
            get {
                object obj = ResourceManager.GetObject("sec015", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec016 {
            get {
                object obj = ResourceManager.GetObject("sec016", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec019 {
            get {
                object obj = ResourceManager.GetObject("sec019", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec021 {
            get {
                object obj = ResourceManager.GetObject("sec021", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec030 {
            get {
                object obj = ResourceManager.GetObject("sec030", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec031 {
            get {
                object obj = ResourceManager.GetObject("sec031", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec032 {
            get {
                object obj = ResourceManager.GetObject("sec032", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec033 {
            get {
                object obj = ResourceManager.GetObject("sec033", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec034 {
            get {
                object obj = ResourceManager.GetObject("sec034", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec035 {
            get {
                object obj = ResourceManager.GetObject("sec035", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec036 {
            get {
                object obj = ResourceManager.GetObject("sec036", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec037 {
            get {
                object obj = ResourceManager.GetObject("sec037", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec037_2 {
            get {
                object obj = ResourceManager.GetObject("sec037_2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec038 {
            get {
                object obj = ResourceManager.GetObject("sec038", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec038_2 {
            get {
                object obj = ResourceManager.GetObject("sec038_2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec039 {
            get {
                object obj = ResourceManager.GetObject("sec039", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec040 {
            get {
                object obj = ResourceManager.GetObject("sec040", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec041 {
            get {
                object obj = ResourceManager.GetObject("sec041", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec042 {
            get {
                object obj = ResourceManager.GetObject("sec042", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec043 {
            get {
                object obj = ResourceManager.GetObject("sec043", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec044 {
            get {
                object obj = ResourceManager.GetObject("sec044", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec045 {
            get {
                object obj = ResourceManager.GetObject("sec045", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec046 {
            get {
                object obj = ResourceManager.GetObject("sec046", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec047 {
            get {
                object obj = ResourceManager.GetObject("sec047", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec048 {
            get {
                object obj = ResourceManager.GetObject("sec048", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec060 {
            get {
                object obj = ResourceManager.GetObject("sec060", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec061 {
            get {
                object obj = ResourceManager.GetObject("sec061", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec201 {
            get {
                object obj = ResourceManager.GetObject("sec201", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec202 {
            get {
                object obj = ResourceManager.GetObject("sec202", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec203 {
            get {
                object obj = ResourceManager.GetObject("sec203", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sec999 {
            get {
                object obj = ResourceManager.GetObject("sec999", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap StructureRibbonLarge {
            get {
                object obj = ResourceManager.GetObject("StructureRibbonLarge", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap StructureRibbonSmall {
            get {
                object obj = ResourceManager.GetObject("StructureRibbonSmall", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap WorkdrawRibbonSmall {
            get {
                object obj = ResourceManager.GetObject("WorkdrawRibbonSmall", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap WorkrawRibbonLarge {
            get {
                object obj = ResourceManager.GetObject("WorkrawRibbonLarge", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap 桁架规格示意图 {
            get {
                object obj = ResourceManager.GetObject("桁架规格示意图", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
#pragma warning restore 1591
