/*
 * Gathers forty-seven named parameter fields, nearly all named after their types, plus the float
 * offsets deltx and delty. A struct is copied on assignment, so passing TParameter by value copies
 * every field value. Changes made to that copy do not reach the caller unless it is passed by ref.
 */
using Autodesk.Revit.DB;

namespace PrivoNia
{
    public partial struct TParameter
    {
        public TSteel Steel;

        public TDensity Density;

        public TTwoRowSteel TwoRowSteel;

        public TPlusTwoRow PlusTwoRow;

        public TPlusThreeRow PlusThreeRow;

        public TUpDownSteel UpDownSteel;

        public TRowSteel RowSteel;

        public TMyString MyString;

        public TInteger Integer;

        public TMajorNum MajorNum;

        public TWMajorNum WMajorNum;

        public TJKMajorNum JKMajorNum;

        public TBranchNum BranchNum;

        public TWSect WSect;

        public TConcreteLevel ConcreteLevel;

        public TColumnNum ColumnNum;

        public TLayers Layers;

        public TDiameter Diameter;

        public TSecondNum SecondNum;

        public TWSecondNum WSecondNum;

        public TJKSecondNum JKSecondNum;

        public THeigh Heigh;

        public TFractor Fractor;

        /// <summary>
        /// Brein and Srein are shortened from their type names TBreinforce and TSreinforce, so
        /// callers must use these field names.
        /// </summary>
        public TBreinforce Brein;

        public TSreinforce Srein;

        public TPlusSteel PlusSteel;

        public TPlusSteels PlusSteels;

        public TDiff Diff;

        public TWLineSeg WLineSeg;

        public TWArcSeg WArcSeg;

        public TWCircle WCircle;

        public TWLineInterval WLineInterval;

        public TConForce ConForce;

        public TModel1BeamLoad Model1BeamLoad;

        public TModel2BeamLoad Model2BeamLoad;

        public TModel3BeamLoad Model3BeamLoad;

        public TModel4BeamLoad Model4BeamLoad;

        public TModel5BeamLoad Model5BeamLoad;

        public TModel6BeamLoad Model6BeamLoad;

        public TSlabHeigh SlabHeigh;

        public TSlabThick SlabThick;

        public TNatNum NatNum;

        public TEarthMat EarthMat;

        /// <summary>
        /// Named JBeamBH although its type is TBH, unlike neighbouring fields whose names repeat
        /// their type names.
        /// </summary>
        public TBH JBeamBH;

        public CFemUniForce pFemUniForce;

        public TPilePar PilePar;

        public TWallPilePar WallPilePar;

        /// <summary>
        /// deltx and delty are the only fields of built-in type here, and both default to 0.
        /// </summary>
        public float deltx;

        public float delty;
    }
}
