/*
 * Holds a small table of paper sizes as parallel arrays, where one index gives a page's name,
 * length, width, direction, four margins and file name. The constructor fills five entries and
 * then sorts them. The sort puts the narrowest page first and reorders every array in step, so
 * each index still describes a single page.
 */
using System;

namespace PrivoNia
{
    public class TPageInform
    {
        /// <summary>
        /// Number of slots in use. The sort looks only at indices below this count, and the unused
        /// slots of the 45-slot arrays stay at their defaults.
        /// </summary>
        public short oPageNum;
        public string[] chPageNames = new string[45];
        public float[] fPageLengths = new float[45];
        public float[] fPageWidths = new float[45];
        /// <summary>
        /// Every entry sets this to 0, so here it decides nothing, but it is the last sort key.
        /// </summary>
        public sbyte[] chPageDirs = new sbyte[45];
        public float[] fPageRights = new float[45];
        public float[] fPageLefts = new float[45];
        public float[] fPageTops = new float[45];
        public float[] fPageBottoms = new float[45];
        /// <summary>
        /// The constructor never fills this, so it stays null. It is still swapped during the sort,
        /// which keeps any file names that are set lined up with their pages.
        /// </summary>
        public string[] pszPageFileName = new string[45];

        public TPageInform()
        {
            oPageNum = 5;
            chPageNames[0] = "A0";
            fPageLengths[0] = 1.189f;
            fPageWidths[0] = 0.841f;
            chPageDirs[0] = 0;
            // A0 uses 0.01 on all four sides, while the other entries widen the left and bottom
            // margins to 0.025.
            fPageRights[0] = fPageLefts[0] = fPageTops[0] = fPageBottoms[0] = 0.01f;

            chPageNames[1] = "A1";
            fPageLengths[1] = 0.841f;
            fPageWidths[1] = 0.594f;
            chPageDirs[1] = 0;
            fPageRights[1] = fPageTops[1] = 0.01f;
            fPageLefts[1] = fPageBottoms[1] = 0.025f;

            chPageNames[2] = "A1+1/2";
            fPageLengths[2] = 1.261f;
            fPageWidths[2] = 0.594f;
            chPageDirs[2] = 0;
            fPageRights[2] = fPageTops[2] = 0.01f;
            fPageLefts[2] = fPageBottoms[2] = 0.025f;

            chPageNames[3] = "A2";
            fPageLengths[3] = 0.594f;
            fPageWidths[3] = 0.42f;
            chPageDirs[3] = 0;
            fPageRights[3] = fPageTops[3] = 0.01f;
            fPageLefts[3] = fPageBottoms[3] = 0.025f;

            chPageNames[4] = "A3";
            fPageLengths[4] = 0.42f;
            fPageWidths[4] = 0.297f;
            chPageDirs[4] = 0;
            fPageRights[4] = fPageTops[4] = 0.01f;
            fPageLefts[4] = fPageBottoms[4] = 0.025f;

            // After the sort the order is A3, A2, A1, A1+1/2, A0. A1 and A1+1/2 share width 0.594,
            // so the shorter length (0.841 against 1.261) puts A1 first.
            SortPageValueFromSmallToLargePage();
        }

        public void SortPageValueFromSmallToLargePage()
        {
            // Exchange sort: each slot i is compared with every later slot j, and they are swapped
            // whenever i should come after j.
            for (short i = 0; i < oPageNum; i++)
            {
                for (short j = (short)(i + 1); j < oPageNum; j++)
                {
                    // The sort compares width first, then length, then direction. A difference
                    // under 0.01 counts as a tie and passes the decision to the next key.
                    if (fPageWidths[i] > fPageWidths[j] || Math.Abs(fPageWidths[i] - fPageWidths[j]) < 0.01f && fPageLengths[i] > fPageLengths[j] || Math.Abs(fPageWidths[i] - fPageWidths[j]) < 0.01f && Math.Abs(fPageLengths[i] - fPageLengths[j]) < 0.01f && chPageDirs[i] > chPageDirs[j])
                    {
                        // The swap covers all nine arrays, because a page's fields must stay at
                        // the same index.
                        string tmpName = chPageNames[i];
                        chPageNames[i] = chPageNames[j];
                        chPageNames[j] = tmpName;
                        tmpName = pszPageFileName[i];
                        pszPageFileName[i] = pszPageFileName[j];
                        pszPageFileName[j] = tmpName;
                        float tmpFloat = fPageLengths[i];
                        fPageLengths[i] = fPageLengths[j];
                        fPageLengths[j] = tmpFloat;
                        tmpFloat = fPageWidths[i];
                        fPageWidths[i] = fPageWidths[j];
                        fPageWidths[j] = tmpFloat;
                        sbyte tmpDir = chPageDirs[i];
                        chPageDirs[i] = chPageDirs[j];
                        chPageDirs[j] = tmpDir;
                        tmpFloat = fPageRights[i];
                        fPageRights[i] = fPageRights[j];
                        fPageRights[j] = tmpFloat;
                        tmpFloat = fPageLefts[i];
                        fPageLefts[i] = fPageLefts[j];
                        fPageLefts[j] = tmpFloat;
                        tmpFloat = fPageTops[i];
                        fPageTops[i] = fPageTops[j];
                        fPageTops[j] = tmpFloat;
                        tmpFloat = fPageBottoms[i];
                        fPageBottoms[i] = fPageBottoms[j];
                        fPageBottoms[j] = tmpFloat;
                    }
                }
            }
        }
    }
}
