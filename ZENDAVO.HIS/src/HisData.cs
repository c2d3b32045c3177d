/*
 * Stores the HIS download field settings. Para round-trips a THisData struct through HisData.xml
 * in the data directory via GFunVar.GToXml, and THisData.Create supplies the all-empty default
 * passed to GetData. FieldExist and Equal both walk the struct's public fields by reflection, so
 * any public string field added to THisData is covered by both without further changes.
 */
using System;
using System.Reflection;
using ZENDAVO.DrameTia;

namespace ZENDAVO.HIS
{
    /// <summary>
    /// HIS下载字段设置(HIS列名或表达式)，保存于Data\HisData.xml
    /// </summary>
    public class HisData
    {
        #region 实际调用
        /// <summary>
        /// HIS下载字段设置，每次读取都从文件重新读出，赋值即写入文件
        /// </summary>
        public static THisData Para
        {
            set
            {
                GFunVar.GToXml.SetData(GFun.GetDataDir() + "HisData.xml", value);
            }
            get
            {
                // Each get rereads the file and returns a struct copy. Changing a field of that
                // copy saves nothing until the whole struct is assigned back to Para.
                return (THisData)GFunVar.GToXml.GetData(GFun.GetDataDir() + "HisData.xml", THisData.Create());
            }
        }

        /// <summary>
        /// 该字段是否设置了HIS列
        /// </summary>
        /// <param name="info">字段设置</param>
        /// <param name="FieldName">字段名</param>
        public static bool FieldExist(THisData info, string FieldName)
        {
            bool Result = false;
            try
            {
                FieldInfo fInfo = info.GetType().GetField(FieldName);
                // An unknown name gives a null FieldInfo and so false. A field holding null or an
                // empty string, as Create leaves it, also gives false. For example,
                // FieldExist(info, "BedNo") is true only when BedNo has text.
                Result = (fInfo != null) && !string.IsNullOrEmpty(Convert.ToString(fInfo.GetValue(info)));
            }
            catch (Exception exp)
            {
                Excp.WriterExcp(exp);
            }
            return Result;
        }
        #endregion

        #region 数据结构
        /// <summary>
        /// HIS下载字段：每个字段保存HIS中的列名或表达式
        /// </summary>
        public struct THisData
        {
            //住院号
            public string PatID;
            //姓名
            public string PatName;
            //性别
            public string PatSex;
            //年龄(出生日期)
            public string PatAge;
            //护理级别
            public string NurseLevel;
            //入院时间
            public string InTime;
            //费别
            public string Insurance;
            //医生
            public string DoctorName;
            //护士
            public string NurseName;
            //过滤条件
            public string Filter;
            //表/视图名
            public string TableName;
            //床位号
            public string BedNo;
            //饮食
            public string DietType;
            //诊断
            public string Diagnosis;
            //过敏
            public string DrugAllergy;

            public static THisData Create()
            {
                THisData info = new THisData();
                // Boxed once so every SetValue changes the same boxed copy. Passing info directly
                // would box a fresh copy on each call and leave every field null.
                object item = (object)info;
                foreach (FieldInfo fInfo in info.GetType().GetFields())
                    fInfo.SetValue(item, string.Empty);
                return (THisData)item;
            }

            public bool Equal(THisData info)
            {
                FieldInfo[] fields = info.GetType().GetFields();
                foreach (FieldInfo field in fields)
                {
                    // Fields are matched by name and compared with object.Equals, so a null field
                    // and an empty-string field count as different.
                    if (!Equals(field.GetValue(info), GetType().GetField(field.Name).GetValue(this)))
                        return false;
                }
                return true;
            }
        }
        #endregion
    }
}
