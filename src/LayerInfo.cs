/*
 * Bundles layer names, a check flag, a z value, a height and sTopLayerName; the strings are null
 * until they are set.
 */
namespace PrivoNia
{
    public struct LayerInfo
    {
        public string sLayerName;

        public string sStdLayerName;

        public bool bChecked;

        public float fLayerZ;

        public float fLayerHeight;

        public string sTopLayerName;
    }
}
