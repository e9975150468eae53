/*
 * Keeps a tunnel model's numeric settings, each with a default, behind plain get/set properties,
 * and converts 27 of them to and from a list of byte arrays. SaveData turns each chosen value into
 * its text and then into UTF-16 bytes in a fixed order, and LoadData reads the same positions back
 * through the setters, so the two index lists form the shared contract. Mear, the load fields
 * other than FloorLoad, EarthSelfWeight, BaseMaxPress and the EarthThick and Es arrays are outside
 * that list and keep whatever value the object already holds after LoadData.
 */
using System;
using System.Collections.Generic;
namespace PrivoNia
{
    public class TunnelExportGsModelParameter
    {
        /// <summary>
        /// Field initializers are the values an object starts with, and they stay in place for
        /// every field LoadData does not overwrite, and for all fields whenever it returns early.
        /// </summary>
        private float fFloorLoad = 10.0f;
        private float x_minsize = 0;
        private float x_maxsize = 100.0f;
        private float y_minsize = 0;
        private float y_maxsize = 100.0f;
        private float z_minsize = 0.0f;
        private float z_maxsize = 100.0f;
        private int nbase = 0;
        private int nfix = 0;
        private float naf = 7.0f;
        private int kd = 2;
        private int ner = 1;
        private int nf = 2;
        private int nw = 2;
        private float fIb = 360.0f;
        private float fJb = 360.0f;
        private float fIc = 360.0f;
        private float fJc = 360.0f;
        private float fIw = 360.0f;
        private float fJwh = 360.0f;
        private float fJw = 360.0f;
        private float fSlabSteel = 360.0f;
        private float fMux = 10000.0f;
        private float fMuy = 10000.0f;
        private float fMuz = 10000.0f;
        /// <summary>
        /// Both arrays start with ten entries, but their setters accept an array of any length.
        /// </summary>
        private float[] fEarthThick ={3.0f,3.0f,3.0f,3.0f,3.0f,3.0f,3.0f,3.0f,3.0f,3.0f};
        private float[] fEs = {4.0f, 4.0f, 4.0f, 4.0f, 4.0f, 4.0f, 4.0f, 4.0f, 4.0f, 4.0f};
        private float fBaseMaxPress = 180.0f;

        /// <summary>
        /// Stored as double but only written through float setters and read through float getters,
        /// so the value held always fits a float.
        /// </summary>
        private double fSolidLevel = 0;
        private double dWaterLevel = 0;
        private int mear = 0;
        private float fLiveLoadOnTunnelBottom = 6.0f;
        private float fLiveLoadOnTunnelTop = 0.0f;
        private float fSlabGuardLoad = 0.0f;
        private float fOutWallFloorLoad = 3.5f;
        private float fInnerWallLiveLoad = 4.0f;
        private float fWallGuardLoad = 0.0f;
        private float fEarthSelfWeight = 18.0f;
        public int Mear
        {
            get { return mear; }
            set { mear = value; }
        }
        public float LiveLoadOnTunnelBottom
        {
            get { return fLiveLoadOnTunnelBottom;}
            set{fLiveLoadOnTunnelBottom = value;}
        }
        public float LiveLoadOnTunnelTop
        {
            get { return fLiveLoadOnTunnelTop;}
            set{fLiveLoadOnTunnelTop = value;}
        }
        public float SlabGuardLoad
        {
            get {return fSlabGuardLoad; }
            set { fSlabGuardLoad = value; }
        }
        public float OutWallFloorLoad
        {
            get {return fOutWallFloorLoad;}
            set {fOutWallFloorLoad = value;}
        }
        public float InnerWallLiveLoad
        {
            get {return fInnerWallLiveLoad;}
            set {fInnerWallLiveLoad= value;}

        }
        public float WallGuardLoad
        {
            get {return fWallGuardLoad;}
            set { fWallGuardLoad = value;}
        }
        public float EarthSelfWeight
        {
            get { return fEarthSelfWeight;}
            set { fEarthSelfWeight = value;}
        }
        /// <summary>
        /// The getter hands out the stored array itself, so a caller writing into it changes this
        /// object's values, and the setter keeps the caller's array rather than a copy.
        /// </summary>
        public float[]EarthThick
        {
            get { return fEarthThick; }
            set{fEarthThick=value;}
        }
        public float[] Es
        {
            get { return fEs; }
            set { fEs = value; }
        }
        public float BaseMaxPress
        {
            get { return fBaseMaxPress; }
            set{fBaseMaxPress = value;}
        }
        public float FloorLoad
        {
            get { return fFloorLoad; }
            set { fFloorLoad = value; }
        }
      
        /// <summary>
        /// EarthHeight reads and writes fSolidLevel and WaterHeight reads and writes dWaterLevel;
        /// SaveData puts them at indexes 23 and 24.
        /// </summary>
        public float EarthHeight
        {
            get { return (float)fSolidLevel; }
            set { fSolidLevel = value; }
        }
        public float WaterHeight
        {
            get { return (float)dWaterLevel; }
            set { dWaterLevel = value; }
        }
        /// <summary>
        /// No setter compares a minimum with its maximum, so an X, Y or Z range can be stored
        /// reversed or with zero width.
        /// </summary>
        public float X_Maxsize
        {
            get { return x_maxsize; }
            set { x_maxsize = value; }
        }
        public float X_Minsize
        {
            get { return x_minsize; }
            set { x_minsize = value; }
        }
        public float Y_Minsize
        {
            get { return y_minsize; }
            set { y_minsize = value; }
        }
        public float Y_Maxsize
        {
            get { return y_maxsize; }
            set { y_maxsize = value; }
        }
        public float Z_Maxsize
        {
            get { return z_maxsize; }
            set { z_maxsize = value; }
        }
        public float Z_Minsize
        {
            get { return z_minsize; }
            set { z_minsize = value; }
        }
        public int Nbase
        {
            get { return nbase; }
            set { nbase = value; }
        }
        public int Nfix
        {
            get { return nfix; }
            set { nfix = value; }
        }
        public float Naf
        {
            get { return naf; }
            set { naf = value; }
        }
        public int Kd
        {
            get { return kd; }
            set { kd = value; }
        }
        public int Ner
        {
            get { return ner; }
            set { ner = value; }
        }
        public int Nf
        {
            get { return nf; }
            set { nf = value; }
        }
        public int Nw
        {
            get { return nw; }
            set { nw = value; }
        }
        public float FIb
        {
            get { return fIb; }
            set { fIb = value; }
        }
        public float FJb
        {
            get { return fJb; }
            set { fJb = value; }
        }
        public float FIc
        {
            get { return fIc; }
            set { fIc = value; }
        }
        public float FJc
        {
            get { return fJc; }
            set { fJc = value; }
        }
        public float FIw
        {
            get { return fIw; }
            set { fIw = value; }
        }
        public float FJwh
        {
            get { return fJwh; }
            set { fJwh = value; }
        }
        public float FJw
        {
            get { return fJw; }
            set { fJw = value; }
        }
        public float FSlabSteel
        {
            get { return fSlabSteel; }
            set { fSlabSteel = value; }
        }
        public float FMux
        {
            get { return fMux; }
            set { fMux = value; }
        }
        public float FMuy
        {
            get { return fMuy; }
            set { fMuy = value; }
        }
        public float FMuz
        {
            get { return fMuz; }
            set { fMuz = value; }
        }
        /// <summary>
        /// Writes 27 blocks, each a UTF-16 string of one value; the position in the list is the
        /// only key, so the order must match LoadData index for index.
        /// </summary>
        public List<byte[]> SaveData()
        {
            // Each value goes through its default ToString, which follows the current culture,
            // then through Encoding.Unicode; for example the default Naf of 7.0f becomes the text
            // "7", one character and so a 2-byte block.
            return new List<byte[]>() {
                System.Text.Encoding.Unicode.GetBytes(X_Minsize.ToString()),
                System.Text.Encoding.Unicode.GetBytes(X_Maxsize.ToString()),
                System.Text.Encoding.Unicode.GetBytes(Y_Minsize.ToString()),
                System.Text.Encoding.Unicode.GetBytes(Y_Maxsize.ToString()),
                System.Text.Encoding.Unicode.GetBytes(Nbase.ToString()),
                System.Text.Encoding.Unicode.GetBytes(Nfix.ToString()),
                System.Text.Encoding.Unicode.GetBytes(Naf.ToString()),
                System.Text.Encoding.Unicode.GetBytes(Kd.ToString()),
                System.Text.Encoding.Unicode.GetBytes(Ner.ToString()),
                System.Text.Encoding.Unicode.GetBytes(Nf.ToString()),
                System.Text.Encoding.Unicode.GetBytes(Nw.ToString()),
                System.Text.Encoding.Unicode.GetBytes(FIb.ToString()),
                System.Text.Encoding.Unicode.GetBytes(FJb.ToString()),
                System.Text.Encoding.Unicode.GetBytes(FIc.ToString()),
                System.Text.Encoding.Unicode.GetBytes(FJc.ToString()),
                System.Text.Encoding.Unicode.GetBytes(FIw.ToString()),
                System.Text.Encoding.Unicode.GetBytes(FJwh.ToString()),
                System.Text.Encoding.Unicode.GetBytes(FSlabSteel.ToString()),
                System.Text.Encoding.Unicode.GetBytes(FMux.ToString()),
                System.Text.Encoding.Unicode.GetBytes(FMuy.ToString()),
                System.Text.Encoding.Unicode.GetBytes(FMuz.ToString()),
                System.Text.Encoding.Unicode.GetBytes(FJw.ToString()),
                System.Text.Encoding.Unicode.GetBytes(FloorLoad.ToString()),
                System.Text.Encoding.Unicode.GetBytes(EarthHeight.ToString()),
                System.Text.Encoding.Unicode.GetBytes(WaterHeight.ToString()),
                System.Text.Encoding.Unicode.GetBytes(Z_Minsize.ToString()),
                System.Text.Encoding.Unicode.GetBytes(Z_Maxsize.ToString()),
            };
        }
        public void LoadData(List<byte[]> datas)
        {
            // Any list that is null or not exactly 27 long is ignored and every value keeps its
            // current setting, so adding a field to SaveData requires changing this count too.
            if (datas == null || datas.Count != 27)
            {
                // Returning here leaves the object exactly as it was, so a caller can tell an
                // ignored list from a loaded one only by the values.
                return;
            }
            X_Minsize = (float)System.Convert.ToDouble(System.Text.Encoding.Unicode.GetString(datas[0]));
            X_Maxsize = (float)System.Convert.ToDouble(System.Text.Encoding.Unicode.GetString(datas[1]));
            Y_Minsize = (float)System.Convert.ToDouble(System.Text.Encoding.Unicode.GetString(datas[2]));
            Y_Maxsize = (float)System.Convert.ToDouble(System.Text.Encoding.Unicode.GetString(datas[3]));
            // Integer fields go through Convert.ToInt32, which rejects text with a decimal part,
            // so these indexes must hold what int.ToString wrote, such as "0" for the default
            // Nbase.
            Nbase = System.Convert.ToInt32(System.Text.Encoding.Unicode.GetString(datas[4]));
            Nfix = System.Convert.ToInt32(System.Text.Encoding.Unicode.GetString(datas[5]));
            Naf = (float)System.Convert.ToDouble(System.Text.Encoding.Unicode.GetString(datas[6]));
            Kd = System.Convert.ToInt32(System.Text.Encoding.Unicode.GetString(datas[7]));
            Ner = System.Convert.ToInt32(System.Text.Encoding.Unicode.GetString(datas[8]));
            Nf = System.Convert.ToInt32(System.Text.Encoding.Unicode.GetString(datas[9]));
            Nw = System.Convert.ToInt32(System.Text.Encoding.Unicode.GetString(datas[10]));
            // Float fields are parsed as double first and then cast, so a number beyond float's
            // range becomes infinity here rather than failing.
            FIb = (float)System.Convert.ToDouble(System.Text.Encoding.Unicode.GetString(datas[11]));
            FJb = (float)System.Convert.ToDouble(System.Text.Encoding.Unicode.GetString(datas[12]));
            FIc = (float)System.Convert.ToDouble(System.Text.Encoding.Unicode.GetString(datas[13]));
            FJc = (float)System.Convert.ToDouble(System.Text.Encoding.Unicode.GetString(datas[14]));
            FIw = (float)System.Convert.ToDouble(System.Text.Encoding.Unicode.GetString(datas[15]));
            FJwh = (float)System.Convert.ToDouble(System.Text.Encoding.Unicode.GetString(datas[16]));
            FSlabSteel = (float)System.Convert.ToDouble(System.Text.Encoding.Unicode.GetString(datas[17]));
            FMux = (float)System.Convert.ToDouble(System.Text.Encoding.Unicode.GetString(datas[18]));
            FMuy = (float)System.Convert.ToDouble(System.Text.Encoding.Unicode.GetString(datas[19]));
            FMuz = (float)System.Convert.ToDouble(System.Text.Encoding.Unicode.GetString(datas[20]));
            // FJw is read from index 21, after FMuz rather than beside FJwh, because SaveData
            // writes it in that slot.
            FJw = (float)System.Convert.ToDouble(System.Text.Encoding.Unicode.GetString(datas[21]));
            FloorLoad = (float)System.Convert.ToDouble(System.Text.Encoding.Unicode.GetString(datas[22]));
            // EarthHeight and WaterHeight store into their double fields through the float
            // setters, so the parsed double is narrowed to float and widened back, keeping only
            // float precision.
            EarthHeight = (float)System.Convert.ToDouble(System.Text.Encoding.Unicode.GetString(datas[23]));
            WaterHeight = (float)System.Convert.ToDouble(System.Text.Encoding.Unicode.GetString(datas[24]));
            Z_Minsize = (float)System.Convert.ToDouble(System.Text.Encoding.Unicode.GetString(datas[25]));
            // Z_Minsize and Z_Maxsize fill the last two slots, 25 and 26; a value appended to
            // SaveData would take index 27 here and raise the count checked at the top.
            Z_Maxsize = (float)System.Convert.ToDouble(System.Text.Encoding.Unicode.GetString(datas[26]));
        }
    }
}
