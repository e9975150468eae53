/*
 * Works out a minimum ratio for a column and the concrete strength that feeds into it. The ratio
 * starts from two values. One is a base value chosen by eq. The other is a band value read from
 * Apr thresholds that depend on eq and numline (2, 3 or 4). Both are then adjusted by JKB and kzz.
 * The column's concrete class comes from the global ColConcreteClass floor table using geolayer,
 * and a divisor is picked from coldensity. The method returns the larger of the base value and
 * by*fcj/dulen*100. GetFc turns a class number into a strength by interpolating the global fFc
 * table.
 */
using Autodesk.Revit.DB;

namespace PrivoNia
{
    public partial class TGBColumn
    {
        /// <summary>
        /// numline picks the threshold row and eq picks the table. The parameter flag is not read
        /// here.
        /// </summary>
        public float GetYXColMinUv(int numline, bool flag, float Apr, short geolayer, float JKB, sbyte kzz, sbyte eq)
        {
            // These defaults survive when eq falls outside 0..4 or numline is not 2, 3 or 4. In
            // those cases by stays 0, so the strength term at the end is 0 and uv alone decides
            // the result.
            float uv = 0.1f, by = 0f;
            // As eq rises, the base uv falls (0.9, 0.8, 0.6, 0.5). The Apr bands also extend
            // higher, with more steps before the top value.
            switch (eq)
            {
                case 0:
                case 1:
                    uv = 0.9f;
                    if (numline == 2)
                    {
                        // Only the first band includes its edge (<=). Every later band uses <, so
                        // Apr 0.301 gets 0.17 and Apr 0.35 gets 0.19.
                        if (Apr <= 0.301f) by = 0.17f;
                        else if (Apr < 0.351f) by = 0.19f;
                        else if (Apr < 0.401f) by = 0.21f;
                        else by = 0.23f;
                    }
                    else if (numline == 3)
                    {
                        if (Apr <= 0.301f) by = 0.16f;
                        else if (Apr < 0.351f) by = 0.18f;
                        else if (Apr < 0.401f) by = 0.20f;
                        else if (Apr < 0.451f) by = 0.22f;
                        else by = 0.24f;
                    }
                    else if (numline == 4)
                    {
                        if (Apr <= 0.301f) by = 0.15f;
                        else if (Apr < 0.351f) by = 0.17f;
                        else if (Apr < 0.401f) by = 0.18f;
                        else if (Apr < 0.451f) by = 0.20f;
                        else if (Apr < 0.501f) by = 0.23f;
                        else by = 0.25f;
                    }
                    break;
                // Eq 0 and 1 share the table above. From here on each eq value has its own table.
                case 2:
                    uv = 0.8f;
                    if (numline == 2)
                    {
                        if (Apr <= 0.301f) by = 0.12f;
                        else if (Apr < 0.351f) by = 0.14f;
                        else if (Apr < 0.401f) by = 0.16f;
                        else if (Apr < 0.451f) by = 0.18f;
                        else if (Apr < 0.501f) by = 0.21f;
                        else by = 0.23f;
                    }
                    else if (numline == 3)
                    {
                        if (Apr <= 0.301f) by = 0.11f;
                        else if (Apr < 0.351f) by = 0.13f;
                        else if (Apr < 0.401f) by = 0.15f;
                        else if (Apr < 0.451f) by = 0.17f;
                        else if (Apr < 0.501f) by = 0.20f;
                        else if (Apr < 0.551f) by = 0.22f;
                        else by = 0.24f;
                    }
                    else if (numline == 4)
                    {
                        if (Apr <= 0.301f) by = 0.10f;
                        else if (Apr < 0.351f) by = 0.12f;
                        else if (Apr < 0.401f) by = 0.14f;
                        else if (Apr < 0.451f) by = 0.16f;
                        else if (Apr < 0.501f) by = 0.18f;
                        else if (Apr < 0.551f) by = 0.20f;
                        else if (Apr < 0.601f) by = 0.23f;
                        else by = 0.25f;
                    }
                    break;
                case 3:
                    uv = 0.6f;
                    if (numline == 2)
                    {
                        if (Apr <= 0.301f) by = 0.10f;
                        else if (Apr < 0.351f) by = 0.12f;
                        else if (Apr < 0.401f) by = 0.13f;
                        else if (Apr < 0.451f) by = 0.15f;
                        else if (Apr < 0.501f) by = 0.17f;
                        else if (Apr < 0.551f) by = 0.19f;
                        else if (Apr < 0.601f) by = 0.21f;
                        else by = 0.23f;
                    }
                    else if (numline == 3)
                    {
                        if (Apr <= 0.301f) by = 0.09f;
                        else if (Apr < 0.351f) by = 0.11f;
                        else if (Apr < 0.401f) by = 0.12f;
                        else if (Apr < 0.451f) by = 0.14f;
                        else if (Apr < 0.501f) by = 0.16f;
                        else if (Apr < 0.551f) by = 0.18f;
                        else if (Apr < 0.601f) by = 0.20f;
                        else if (Apr < 0.651f) by = 0.22f;
                        else by = 0.24f;
                    }
                    else if (numline == 4)
                    {
                        if (Apr <= 0.301f) by = 0.08f;
                        else if (Apr < 0.351f) by = 0.10f;
                        else if (Apr < 0.401f) by = 0.11f;
                        else if (Apr < 0.451f) by = 0.13f;
                        else if (Apr < 0.501f) by = 0.15f;
                        else if (Apr < 0.551f) by = 0.17f;
                        else if (Apr < 0.601f) by = 0.19f;
                        else if (Apr < 0.651f) by = 0.21f;
                        else if (Apr < 0.701f) by = 0.23f;
                        else by = 0.25f;
                    }
                    break;
                case 4:
                    uv = 0.5f;
                    if (numline == 2)
                    {
                        if (Apr <= 0.301f) by = 0.09f;
                        else if (Apr < 0.351f) by = 0.10f;
                        else if (Apr < 0.401f) by = 0.11f;
                        else if (Apr < 0.451f) by = 0.12f;
                        else if (Apr < 0.501f) by = 0.13f;
                        else if (Apr < 0.551f) by = 0.15f;
                        else if (Apr < 0.601f) by = 0.17f;
                        else if (Apr < 0.651f) by = 0.19f;
                        else if (Apr < 0.701f) by = 0.21f;
                        else by = 0.23f;
                    }
                    else if (numline == 3)
                    {
                        if (Apr <= 0.301f) by = 0.08f;
                        else if (Apr < 0.351f) by = 0.09f;
                        else if (Apr < 0.401f) by = 0.10f;
                        else if (Apr < 0.451f) by = 0.11f;
                        else if (Apr < 0.501f) by = 0.13f;
                        else if (Apr < 0.551f) by = 0.14f;
                        else if (Apr < 0.601f) by = 0.16f;
                        else if (Apr < 0.651f) by = 0.18f;
                        else if (Apr < 0.701f) by = 0.20f;
                        else if (Apr < 0.751f) by = 0.22f;
                        else by = 0.24f;
                    }
                    else if (numline == 4)
                    {
                        if (Apr <= 0.301f) by = 0.07f;
                        else if (Apr < 0.351f) by = 0.08f;
                        else if (Apr < 0.401f) by = 0.09f;
                        else if (Apr < 0.451f) by = 0.10f;
                        else if (Apr < 0.501f) by = 0.12f;
                        else if (Apr < 0.551f) by = 0.13f;
                        else if (Apr < 0.601f) by = 0.15f;
                        else if (Apr < 0.651f) by = 0.17f;
                        else if (Apr < 0.701f) by = 0.19f;
                        else if (Apr < 0.751f) by = 0.21f;
                        else if (Apr < 0.801f) by = 0.23f;
                        else by = 0.25f;
                    }
                    break;
            }

            // Because eq is signed, negative values also pass this test. They still have by = 0.
            if(eq <= 4)
            {
                // A JKB below 2.01 replaces the base value with 1.2.
                if (JKB < 2.01f) uv = 1.2f;
                // The kzz check comes after the JKB check, so kzz == 1 forces uv to 1.5 even when
                // JKB has set 1.2. The +0.02 applies only when by is above 0.10, so 0.10 itself
                // stays unchanged.
                if (kzz == 1)
                {
                    if (by > 0.10f) by += 0.02f;
                    uv = 1.5f;
                }
            }

            // The scan stops at the first floor table entry whose floornum is at least geolayer.
            // If no entry matches, bx ends equal to number and that index is used.
            sbyte blc; short bx = 0;
            for (; bx < TGsGlobal.WStates.GeneralInform.ColConcreteClass.number; bx++)
                if (geolayer <= TGsGlobal.WStates.GeneralInform.ColConcreteClass.floornum[bx]) break;
            blc = TGsGlobal.WStates.GeneralInform.ColConcreteClass.concreteclass[bx];
            float fcj;
            // Classes up to 35 use the fixed 16.7 and do not call GetFc.
            if (blc <= 35) fcj = 16.7f;
            else fcj = GetFc(blc);

            float dulen;
            // Densities below 5.5 map to fixed divisors in steps. From 5.5 upward, the density
            // value itself becomes the divisor.
            if (TGsGlobal.WStates.GeneralInform.coldensity < 1.5f) dulen = 270.0f;
            else if (TGsGlobal.WStates.GeneralInform.coldensity < 2.5f) dulen = 300.0f;
            else if (TGsGlobal.WStates.GeneralInform.coldensity < 3.5f) dulen = 360.0f;
            else if (TGsGlobal.WStates.GeneralInform.coldensity < 4.5f) dulen = 360.0f;
            else if (TGsGlobal.WStates.GeneralInform.coldensity < 5.5f) dulen = 435.0f;
            else dulen = TGsGlobal.WStates.GeneralInform.coldensity;
            // The strength term can only raise uv, never lower it. For example, eq 2, numline 3,
            // Apr 0.42 gives by 0.17 and uv 0.8. With class 30 (fcj 16.7) and density 2 (dulen
            // 300), the term is 0.17*16.7/300*100 ≈ 0.946, so the method returns 0.946.
            if (uv < by * fcj / dulen * 100.0f) uv = by * fcj / dulen * 100.0f;
            return uv;
        }

        /// <summary>
        /// fFc is read as a table with one entry per 5 class units, starting at 15. The result is
        /// scaled by 0.001.
        /// </summary>
        public float GetFc(sbyte Cnum)
        {
            float fcj;
            // Adding 0.99 before the int cast rounds up to the next table step. Class 40 gives
            // 25/5+0.99 = 5.99, so J is 5. Class 42 gives 6.39, so J is 6. Classes at or below 15
            // give J of 0 or less.
            int J = (int)((Cnum - 15) / 5f + 0.99f);
            if (J < 0) J = 0;
            // Clamping J at 13 means classes above 80 extrapolate along the fFc[12]–fFc[13]
            // segment. Class 85 gives J 14, which is clamped to 13, so the result lies two steps'
            // worth beyond fFc[12].
            if (J > 13) J = 13;
            // The else branch interpolates linearly inside the step. Class 42 gives fFc[5] +
            // 2*(fFc[6]-fFc[5])/5, and class 40 lands exactly on fFc[5].
            if (J == 0) fcj = TGsGlobal.WStates.cConcreteMat.fFc[0];
            else fcj = TGsGlobal.WStates.cConcreteMat.fFc[J - 1] + (Cnum - 5 * (J - 1) - 15) * (TGsGlobal.WStates.cConcreteMat.fFc[J] - TGsGlobal.WStates.cConcreteMat.fFc[J - 1]) / 5;
            return fcj * (float)0.001;
        }
    }
}
