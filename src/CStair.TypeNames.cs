/*
 * Supplies CStair with one shared static list of twelve stair type display names, written in
 * Chinese.
 */
using System;
using System.Collections.Generic;
using PrivoNiaTools;
namespace PrivoNia
{
    public partial class CStair : ICloneable
    {

		public static List<string> m_typeNames = new List<string>
		{
			"单跑直楼梯","双跑直楼梯","平行两跑楼梯", 
			"平行三跑楼梯","平行四跑楼梯","双跑转角楼梯",
			"三跑转角楼梯","四跑转角楼梯", "双分平行楼梯1",
			"双分平行楼梯2", "双分转角楼梯1","双分转角楼梯2"
		};
		
    }
}
