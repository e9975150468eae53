/*
 * Describes a layer by its name, show and lock flags, and integer color, line width, line type and
 * index settings.
 */
namespace PrivoNia
{
    public struct SGraphLayer
    {
        public string pszName;

        public bool bShow;

        public bool bLock;

        public int nColor;

        public int nLineWidth;

        public int nLineType;

        public int nTypeIndex;

        public int m_iDWGOutNumber;
    }
}
