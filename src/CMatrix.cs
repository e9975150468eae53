/*
 * Stores a dense matrix in a two-dimensional array that starts at zero. Transpose and product each
 * return a new matrix and leave their operands unchanged.
 */
namespace PrivoNia
{
    /// <summary>行列式存放的双精度矩阵，新建时全为0</summary>
    public class CMatrix
    {
        private double[,] m_dValues;

        public CMatrix(int nRows, int nCols) { m_dValues = new double[nRows, nCols]; }

        public double this[int iRow, int iCol]
        {
            get { return m_dValues[iRow, iCol]; }
            set { m_dValues[iRow, iCol] = value; }
        }

        public static CMatrix transpose(CMatrix m)
        {
            // The transpose swaps the dimensions, so a 2x3 matrix gives a 3x2 one with t[j,i] =
            // m[i,j].
            int nRows = m.m_dValues.GetLength(0), nCols = m.m_dValues.GetLength(1);
            CMatrix t = new CMatrix(nCols, nRows);
            for (int i = 0; i < nRows; i++)
                for (int j = 0; j < nCols; j++)
                    t[j, i] = m[i, j];
            return t;
        }

        /// <summary>矩阵乘积（新对象），a的列数须等于b的行数</summary>
        public static CMatrix operator *(CMatrix a, CMatrix b)
        {
            int n = a.m_dValues.GetLength(0), k = a.m_dValues.GetLength(1), m = b.m_dValues.GetLength(1);
            // The result starts at zero, so each cell sums its k products directly. For example, a
            // 2x3 times a 3x4 gives a 2x4 result.
            CMatrix c = new CMatrix(n, m);
            for (int i = 0; i < n; i++)
                for (int j = 0; j < m; j++)
                    for (int l = 0; l < k; l++)
                        c.m_dValues[i, j] += a.m_dValues[i, l] * b.m_dValues[l, j];
            return c;
        }
    }
}
