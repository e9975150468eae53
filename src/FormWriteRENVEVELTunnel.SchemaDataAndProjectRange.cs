/*
 * Stores the tunnel model parameters in Revit extensible storage on the project information
 * element, reads them back, and measures the model's extents. SaveData turns each public property
 * of tunnelParameters into a string map. SetSchemaData writes that map inside a transaction,
 * replacing any existing entity. GetSchemaData reads the map back, and GetData parses it into
 * tunnelParameters using the same per-property rules as SaveData. GetProjectRange and GetZMinsize
 * combine the active-view bounding boxes of floors, or of walls when there are no floors, and
 * convert the results through Utils.FeetTom.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace PrivoNia
{
    public partial class FormWriteRENVEVELTunnel : Form
    {
        private void SetSchemaData()
        {
            var element = m_Doc.ProjectInformation;
            // Deleting and setting an entity change the document, so Revit needs these calls
            // inside a started transaction.
            var trans = new Transaction(m_Doc, "WriteData");
            try
            {
                trans.Start();
                //创建Schema类
                var schema = Schema.Lookup(schemaId);
                // Schema.Lookup finds a schema already registered under schemaId. Only when none
                // is registered is one built, with a single string-to-string map field.
                if (schema == null)
                {
                    var schemaBuilder = new SchemaBuilder(schemaId);
                    schemaBuilder.SetSchemaName("TunnelGS");
                    schemaBuilder.SetVendorId("ADSK"); //这是一个固定的参数
                    schemaBuilder.AddMapField("GsParameters", typeof(string), typeof(string)); //这里采用Map形式存储
                    schema = schemaBuilder.Finish();
                }
                //创建Entity类
                var field = schema.GetField("GsParameters");
                var entity = new Entity(schema);//创建Entity
                // SaveData runs at this point, so the stored map reflects tunnelParameters as they
                // are at the moment of saving.
                entity.Set<IDictionary<string, string>>(field, SaveData());//将数据存储到Entity中
                //如果Entity已创建，先删掉
                if (element.GetEntity(schema).IsValid())
                    element.DeleteEntity(schema);
                // Any valid entity of this schema is deleted just above, so the element ends up
                // holding only the new map.
                element.SetEntity(entity);
                trans.Commit();
            }
            catch (Exception)
            {
                // On any failure the transaction is rolled back, so nothing partial is written.
                // The exception goes no further, and the caller receives no result.
                trans.RollBack();
            }
        }

        /// <summary>
        /// 将模型参数存到字典
        /// </summary>
        private Dictionary<string, string> SaveData()
        {
            var dic = new Dictionary<string, string>();
            foreach (var item in typeof(TunnelExportGsModelParameter).GetProperties())
            {
                if (fileds.Contains(item.Name))//判断属性中是否有开关
                {
                    // Properties named in fileds are cast to int before formatting, so their
                    // values must be boxed ints; a value of 1 is stored as "1".
                    dic.Add(item.Name, ((int)item.GetValue(tunnelParameters, null)).ToString());
                }
                else if (item.Name == "EarthThick")//种类厚度字符串特殊处理
                {
                    dic.Add(item.Name, GetFloatArrayStringK((float[])item.GetValue(tunnelParameters, null)));
                }
                else if (item.Name == "Es")//变形模量数组特殊处理
                {
                    dic.Add(item.Name, GetFloatArrayString((float[])item.GetValue(tunnelParameters, null)));
                }
                else
                {
                    // Every other property is stored with ToString. GetData's last branch reads
                    // these back as floats, so they must hold numeric text.
                    dic.Add(item.Name, item.GetValue(tunnelParameters, null).ToString());
                }
            }
            return dic;
        }
  
        /// <summary>
        /// 从存储字典到模型参数
        /// </summary>
        private bool GetData(IDictionary<string, string> dic)
        {
            try
            {
                if (dic == null)
                {
                    return false;
                }
                foreach (var item in typeof(TunnelExportGsModelParameter).GetProperties())
                {
                    // A property whose name is not a key in the map keeps its current value, so a
                    // map with fewer keys still loads.
                    if (dic.Keys.Contains(item.Name))
                    {
                        if (fileds.Contains(item.Name))
                        {
                            item.SetValue(tunnelParameters, Convert.ToInt32(dic[item.Name]), null);
                        }
                        else if (item.Name == "EarthThick")
                        {
                            item.SetValue(tunnelParameters, GetTextBoxDataFloatArrayK(dic[item.Name]), null);
                        }
                        else if (item.Name == "Es")
                        {
                            item.SetValue(tunnelParameters, GetTextBoxDataFloatArray(dic[item.Name]), null);
                        }
                        else
                        {
                            // The text is parsed as a double and then narrowed to float; for
                            // example, "2.5" becomes 2.5f.
                            item.SetValue(tunnelParameters, (float)Convert.ToDouble(dic[item.Name]), null);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // A parse failure partway through returns false, but properties set before the
                // failure keep their new values.
                return false;
            }
            return true;
        }

        /// <summary>
        /// 从ProjectInformation获取SchemaData
        /// </summary>
        private IDictionary<string, string> GetSchemaData()
        {
            try
            {
                //查找projectinfo中是否存在schemaId
                var schema = Schema.Lookup(schemaId);
                if (schema == null)
                {
                    return null;
                }
                // Any exception while reading the entity or its field yields null, the same as
                // when the schema is missing.
                return m_Doc.ProjectInformation.GetEntity(schema).Get<IDictionary<string, string>>("GsParameters");
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// 获取整个模型的范围
        /// </summary>
        private void GetProjectRange()
        {
            XYZ p1 = null, p2 = null;
            //楼板
            FilteredElementCollector it = new FilteredElementCollector(m_Doc);
            var floors = it.OfClass(typeof(Floor)).OfCategory(BuiltInCategory.OST_Floors).ToElements().ToList();
            // Walls are read only when the collector finds no floors at all. If floors exist but
            // none has a bounding box in the active view, p1 stays null and the method returns
            // early.
            GetElementsRange(floors, ref p1, ref p2);
            //如果楼板不够，加上墙体
            if (floors.Count < 1)
            {
                it = new FilteredElementCollector(m_Doc);
                var walls = it.OfClass(typeof(Wall)).OfCategory(BuiltInCategory.OST_Walls).ToElements().ToList();
                GetElementsRange(walls, ref p1, ref p2);
            }
            // With no box found the extents keep the values they hold.
            if (p1 == null)
            {
                return;
            }
            // p2 is non-null whenever p1 is, because both are set in the same loop iteration.
            tunnelParameters.X_Minsize = (float)Utils.FeetTom(p1.X);
            tunnelParameters.Y_Minsize = (float)Utils.FeetTom(p1.Y);
            tunnelParameters.X_Maxsize = (float)Utils.FeetTom(p2.X);
            tunnelParameters.Y_Maxsize = (float)Utils.FeetTom(p2.Y);
            tunnelParameters.Z_Minsize = (float)Utils.FeetTom(p1.Z);
            tunnelParameters.Z_Maxsize = (float)Utils.FeetTom(p2.Z);
        }


        private float GetZMinsize()
        {
            XYZ p1 = null, p2 = null;
            //楼板
            FilteredElementCollector it = new FilteredElementCollector(m_Doc);
            var floors = it.OfClass(typeof(Floor)).OfCategory(BuiltInCategory.OST_Floors).ToElements().ToList();
            // This uses the same floor-then-wall fallback as GetProjectRange.
            GetElementsRange(floors, ref p1, ref p2);
            //如果楼板不够，加上墙体
            if (floors.Count < 1)
            {
                it = new FilteredElementCollector(m_Doc);
                var walls = it.OfClass(typeof(Wall)).OfCategory(BuiltInCategory.OST_Walls).ToElements().ToList();
                GetElementsRange(walls, ref p1, ref p2);
            }
            // This collects the same elements as GetProjectRange but keeps only the lowest Z, 0
            // when no box is found.
            return p1 == null ? 0 : (float)Utils.FeetTom(p1.Z);
        }

        /// <summary>
        /// 得到特定图元集合的范围
        /// </summary>
        private void GetElementsRange(List<Element> elems, ref XYZ minPoint, ref XYZ maxPoint)
        {
            foreach (var item in elems)
            {
                // A bounding box is taken in the active view, so an element with no box in that
                // view is skipped and does not widen the range.
                var b = item.get_BoundingBox(m_Doc.ActiveView);
                if (b == null)
                    continue;
                minPoint = GetMinPoint(minPoint, b.Min);
                maxPoint = GetMaxPoint(maxPoint, b.Max);
            }
        }

        /// <summary>
        /// The first box seeds the running minimum as it is. After that, each axis keeps the
        /// smaller value; for example, (0,5,2) and (3,1,4) give (0,1,2).
        /// </summary>
        private XYZ GetMinPoint(XYZ p1, XYZ p2)
        {
            if (p1 != null)
            {
                return new XYZ(GetMin(p1.X, p2.X), GetMin(p1.Y, p2.Y), GetMin(p1.Z, p2.Z));
            }
            return p2;
        }

        /// <summary>
        /// This mirrors GetMinPoint but keeps the larger value on each axis; the same two points
        /// give (3,5,4).
        /// </summary>
        private XYZ GetMaxPoint(XYZ p1, XYZ p2)
        {
            if (p1 != null)
            {
                return new XYZ(GetMax(p1.X, p2.X), GetMax(p1.Y, p2.Y), GetMax(p1.Z, p2.Z));
            }
            return p2;
        }

        private double GetMin(double d1, double d2)
        {
            return (d1 < d2) ? d1 : d2;
        }

        private double GetMax(double d1, double d2)
        {
            return (d1 > d2) ? d1 : d2;
        }

        /// <summary>
        /// 判断某个数是否在最大和最小数之间,
        /// 闭区间
        /// </summary>
        private bool ValueInRange(double value, double maxValue, double minValue)
        {
            // The maximum comes before the minimum in the argument order; for example, a value of
            // 5 with a maximum of 5 and a minimum of 0 returns true.
            return value >= minValue && value <= maxValue;
        }


        /// <summary>
        /// The designer components are disposed only when disposing is true, meaning an explicit
        /// Dispose call rather than finalization, before the base form releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
