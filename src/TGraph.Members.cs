namespace PrivoNia
{
    public partial class TGraph
    {
        //按当前导图组的比例和偏移, 由用户坐标(米)换算到Revit坐标
        public static void UserToDevice(float x, float y, ref double xx, ref double yy)
        {
            TGsGlobal.States.GraphGroup.UserToDevice(x, y, ref xx, ref yy);
        }

        public static void UserToDevice(float z, ref double zz)
        {
            TGsGlobal.States.GraphGroup.UserToDevice(z, ref zz);
        }
    }
}
