/*
 * Defines the numeric codes the program tags its elements and data with: element kinds,
 * coordinate-system choices, two separate load-type numberings, a family of NU_ codes, and a few
 * size limits. Every member is a public const, so C# copies each value into the calling code at
 * compile time, and changing one here means rebuilding every assembly that reads it. The groups
 * reuse the same small numbers, so a code only has meaning alongside the group it was read
 * against. For example, 1 is GT_COLUMN, CT_LOCAL1, LT_WEIGHTDEAD and NU_COLLOAD at once.
 */
namespace PrivoNia
{
    public class TConstants
    {

        //数学常量

        public const float PIA = 3.1415925f;

        public const int SLABMAXEDGENUM = 15;

        // 构件类型
        public const sbyte GT_COLUMN = (sbyte)(1);         //柱

        public const sbyte GT_LINEWALL = (sbyte)(2);       //线性墙

        public const sbyte GT_ARCWALL = (sbyte)(3);        //弧形墙

        public const sbyte GT_LINEBEAM = (sbyte)(4);       //线性梁

        public const sbyte GT_ARCBEAM = (sbyte)(5);        //弧形梁

        public const sbyte GT_SLAB = (sbyte)(6);           //板 

        /// <summary>
        /// Element-kind codes are not contiguous: after 1 to 6 come 9, 14 and 21, so a range test
        /// such as 1 to 6 leaves out the segment and floor kinds.
        /// </summary>
        public const sbyte GT_LINESEG = (sbyte)(9);       //线性分段    

        public const sbyte GT_ARCSEG = (sbyte)(14);       //弧型分段    

        public const sbyte GT_LAYERINFORM = (sbyte)(21);   //楼层
        //----------------------------------------------------------------------------------------------
        // 角度
        public const float LINEANGLE = 5.0f;
        //----------------------------------------------------------------------------------------------

        public const sbyte CT_LOCAL1 = (sbyte)(1);

        /// <summary>
        /// Coordinate-system codes put the three local-named choices at 1 to 3 and the global X, Y
        /// and Z choices at 4 to 6, so a value above 3 picks a global axis.
        /// </summary>
        public const sbyte CT_LOCAL2 = (sbyte)(2);

        public const sbyte CT_LOCAL3 = (sbyte)(3);

        public const sbyte CT_GLOBALX = (sbyte)(4);

        public const sbyte CT_GLOBALY = (sbyte)(5);

        public const sbyte CT_GLOBALZ = (sbyte)(6);


        // 符号常量宏

        //-------------------------------------------------
        public const int LT_BROKEN = (int)(24);  //折线


        public const int LT_PARABOLA = (int)(25);  //抛物线

        //荷重类型  
        //---------------------

        // 荷载类型
        public const int LT_UNIFORCE = (int)(41);  //均布力
        /// <summary>
        /// Following the existing comments, the int load codes group by tens digit: 4x are line
        /// loads, 5x surface loads, 6x three-dimensional loads, 7x point loads, and 81 is the
        /// temperature gradient; for example, LT_PLAINWINDUNI is 53, inside the surface group.
        /// </summary>
        public const int LT_CONFORCE = (int)(42);  //集中力
        public const int LT_LOCTRIFORCE = (int)(43); //局部三角形分布力
        public const int LT_LOCTRAPEFORCE = (int)(44);  //局部梯形分布力
        public const int LT_TRAPEFORCE = (int)(45); //梯形分布力
        public const int LT_UNIMOMMENT = (int)(46);  //均布力矩
        public const int LT_CONMOMENT = (int)(47);  //集中力矩
        public const int LT_LINEWINDUNI = (int)(48);  //线形风均布

        public const int LT_PLAINUNIFORCE = (int)(51);   //面均布力 
        public const int LT_PLAINDISFORCE = (int)(52);  //面不均分布力
        public const int LT_PLAINWINDUNI = (int)(53);  //面形风均布
        public const int LT_PLAINLINEUNI = (int)(54);  //线均布

        public const int LT_CUBEUNIFORCE = (int)(61);  //三维均布力
        public const int LT_CUBEDISFORCE = (int)(62);   //三维不均布力

        public const int LT_POINTFORCE = (int)(71);   //点力荷载
        public const int LT_POINTMOMENT = (int)(72);   //点力矩荷载

        /// <summary>
        /// LT_DELTT sits outside that tens pattern at 10, below even the 24 and 25 curve codes. It
        /// shares its value with LT_SNOW in the sbyte group below, so the two can only be told
        /// apart by which group is expected.
        /// </summary>
        public const int LT_DELTT = (int)(10);

        public const int LT_GRADT = (int)(81);   //温度梯度


        // 荷载类型(moloader或sap2000荷载类型)
        public const sbyte LT_WEIGHTDEAD = (sbyte)(1);       //自重
        /// <summary>
        /// A second, independent load numbering, held in sbyte and running 1 to 13 with no gaps,
        /// unlike the int load codes above.
        /// </summary>
        public const sbyte LT_NONWEIGHTDEAD = (sbyte)(2);        //恒载(不含自重)
        public const sbyte LT_WEIGHTLIVE = (sbyte)(3);       //活荷载    
        public const sbyte LT_CRANE = (sbyte)(4);        //吊车
        public const sbyte LT_WIND = (sbyte)(5);     //风载   
        public const sbyte LT_TEMPRATURE = (sbyte)(6);      //温度
        public const sbyte LT_HORNQUAKE = (sbyte)(7);    //水平地震   
        public const sbyte LT_VERTQUAKE = (sbyte)(8);    //竖直地震
        public const sbyte LT_GUARD = (sbyte)(9);        //护栏
        public const sbyte LT_SNOW = (sbyte)(10);        //雪载
        public const sbyte LT_BUILD = (sbyte)(11);       //施工荷载
        public const sbyte LT_CROSSWIND = (sbyte)(12);   //横向风荷载
        public const sbyte LT_FIRE = (sbyte)(13);    //火灾作用


        /// <summary>
        /// The NU_ codes from 1 to 54 encode two things: the units digit picks the element (1
        /// column, 2 wall, 3 beam, 4 slab) and the tens digit picks the attribute group. For
        /// example, NU_BEAMSIZE is 40 + 3 = 43 and NU_WALLH is 50 + 2 = 52, so code % 10 and code /
        /// 10 recover the two parts.
        /// </summary>
        public const int NU_COLLOAD = (int)(1);
        public const int NU_WALLLOAD = (int)(2);
        public const int NU_BEAMLOAD = (int)(3);
        public const int NU_SLABLOAD = (int)(4);

        public const int NU_COLLOCALCOORD = (int)(11);
        public const int NU_WALLLOCALCOORD = (int)(12);
        public const int NU_BEAMLOCALCOORD = (int)(13);
        public const int NU_SLABLOCALCOORD = (int)(14);


        public const int NU_COLPROPERTY = (int)(21);
        public const int NU_WALLPROPERTY = (int)(22);
        public const int NU_BEAMPROPERTY = (int)(23);
        public const int NU_SLABPROPERTY = (int)(24);


        public const int NU_COLNUM = (int)(31);
        public const int NU_WALLNUM = (int)(32);
        public const int NU_BEAMNUM = (int)(33);
        public const int NU_SLABNUM = (int)(34);

        public const int NU_COLSIZE = (int)(41);
        public const int NU_WALLSIZE = (int)(42);
        public const int NU_BEAMSIZE = (int)(43);
        public const int NU_SLABSIZE = (int)(44);

        public const int NU_COLH = (int)(51);
        public const int NU_WALLH = (int)(52);
        public const int NU_BEAMH = (int)(53);
        public const int NU_SLABH = (int)(54);

        /// <summary>
        /// From 100 upward the hundreds digit picks the family: 1xx slab, 2xx beam, 3xx column, 4xx
        /// wall branch, and 5xx the ACOL and GBACOL codes, while 600, 700, 800 and 810 each stand
        /// alone.
        /// </summary>
        public const int NU_REIN_SLABNUM = (int)(100);
        public const int NU_REIN_SLABTHICK = (int)(101);
        public const int NU_REIN_SLABHEIGH = (int)(102);
        public const int NU_REIN_SLABCON = (int)(103);


        public const int NU_REIN_BEAMSIMCON1 = (int)(200);
        public const int NU_REIN_BEAMSIMCON2 = (int)(201);
        public const int NU_REIN_BEAMSIMCON3 = (int)(202);
        public const int NU_REIN_BEAMSIMCON4 = (int)(203);

        /// <summary>
        /// Inside the beam block the tens digit splits subgroups: 200 to 203 hold the SIMCON set,
        /// 210 to 213 the CON set, and 220 to 230 eleven single codes.
        /// </summary>
        public const int NU_REIN_BEAMCON1 = (int)(210);
        public const int NU_REIN_BEAMCON2 = (int)(211);
        public const int NU_REIN_BEAMCON3 = (int)(212);
        public const int NU_REIN_BEAMCON4 = (int)(213);
        public const int NU_REIN_BEAMLEFT = (int)(220);
        public const int NU_REIN_BEAMMID = (int)(221);
        public const int NU_REIN_BEAMRIGHT = (int)(222);
        public const int NU_REIN_BEAMBOTTOM = (int)(223);
        public const int NU_REIN_BEAMWAIST = (int)(224);
        public const int NU_REIN_BEAMSECT = (int)(225);
        public const int NU_REIN_BEAMHEIGH = (int)(226);
        public const int NU_REIN_BEAMDENSITY = (int)(227);
        public const int NU_REIN_BEAMDENSITYLEFT = (int)(228);
        public const int NU_REIN_BEAMDENSITYRIGHT = (int)(229);
        public const int NU_REIN_BEAMYZNO = (int)(230);


        public const int NU_REIN_COLSIMCON = (int)(300);
        public const int NU_REIN_COLCON = (int)(310);
        public const int NU_REIN_COLBSTEEL = (int)(320);
        public const int NU_REIN_COLHSTEEL = (int)(321);
        public const int NU_REIN_COLALLSTEEL = (int)(322);
        public const int NU_REIN_GBCOLNUM = (int)(330);
        public const int NU_REIN_GBCOLHEIGH = (int)(331);
        public const int NU_REIN_GBCOLDENSITY = (int)(332);
        /// <summary>
        /// No constant takes 333: GBCOLDENSITY is 332 and GBCOLBSTEEL jumps to 334.
        /// </summary>
        public const int NU_REIN_GBCOLBSTEEL = (int)(334);
        public const int NU_REIN_GBCOLHSTEEL = (int)(335);

        public const int NU_REIN_WALLBRANCHSIMCON = (int)(400);
        public const int NU_REIN_WALLBRANCHCON = (int)(410);

        public const int NU_REIN_WALLACOLSIMCON = (int)(500);
        public const int NU_REIN_WALLACOLCON = (int)(510);
        public const int NU_REIN_GBACOLNUM = (int)(520);
        public const int NU_REIN_GBACOLHEIGH = (int)(521);
        public const int NU_REIN_GBACOLSTEEL = (int)(522);
        public const int NU_REIN_GBACOLDENSITY = (int)(523);
        public const int NU_REVISIONCLOUD_TAG = (int)(600);
        public const int NU_REIN_PRECASTNO = (int)(700);
        public const int NU_MUTIL_NOTES = (int)(800);
        public const int NU_REBAR_NO = (int)(810);

        /// <summary>
        /// These last four are plain limits rather than codes and belong to no numbered group;
        /// NUMMESS equals NU_REIN_WALLACOLSIMCON at 500, though nothing in this file links the two.
        /// </summary>
        public const int NUMMESS = 500;

        public const int MAXWARNNUM = 50;

        public const int STEELSTRLEN = 100;

        public const int MAXSTAIRSLABNUM = 50;


    }//end TConstants

}//end namespace
