using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using OKXR.Common;

namespace OKXR.Payment
{
    /// <summary>The Pay_Price rows (one rate row per member type Pri_Type).</summary>
    public class Pay_PriceFactory
    {
        /// <summary>One tier: Pri_Type, its name and its rate (a fraction, as text) per pay channel.</summary>
        public int Pri_Type;
        public string Pay_Name, Pay_100, Pay_101, Pay_102, Pay_103, Pay_104, Pay_105, Pay_106, Pay_107, Pay_108, Pay_109, Pay_110, Pay_111, Pay_112, Pay_113, Pay_114, Pay_300;

        static readonly string[] Rates = { "Pay_100", "Pay_101", "Pay_102", "Pay_103", "Pay_104", "Pay_105", "Pay_106", "Pay_107", "Pay_108", "Pay_109", "Pay_110", "Pay_111", "Pay_112", "Pay_113", "Pay_114", "Pay_300" };

        /// <summary>The rows matching the given SQL condition (which may carry its own ORDER BY), by Pri_Type.</summary>
        public DataSet GetList(string strWhere)
        {
            return Database.ExecuteDataset(CommandType.Text, "SELECT * FROM Pay_Price WHERE " + strWhere + (strWhere.ToLower().Contains("order by") ? "" : " ORDER BY Pri_Type"));
        }

        /// <summary>Loads tier priType into this object (its fields stay as they are when there is none).</summary>
        public void GetModel(int priType)
        {
            DataTable dt = Database.ExecuteDataset(CommandType.Text, "SELECT * FROM Pay_Price WHERE Pri_Type=@Pri_Type",
                Database.MakeInParam("@Pri_Type", SqlDbType.Int, 4, priType)).Tables[0];
            if (dt.Rows.Count == 0) return;
            Pri_Type = priType;
            Pay_Name = dt.Rows[0]["Pay_Name"].ToString();
            foreach (string c in Rates)
                GetType().GetField(c).SetValue(this, dt.Rows[0][c].ToString());
        }

        /// <summary>Saves the rates (and the name, when it is set) of tier Pri_Type.</summary>
        public bool Update()
        {
            List<SqlParameter> parms = new List<SqlParameter>();
            parms.Add(Database.MakeInParam("@Pri_Type", SqlDbType.Int, 4, Pri_Type));
            parms.Add(Database.MakeInParam("@Pay_Name", SqlDbType.NVarChar, 50, Pay_Name));
            string set = "Pay_Name=COALESCE(@Pay_Name,Pay_Name)";
            foreach (string c in Rates)
            {
                set += "," + c + "=@" + c;
                parms.Add(Database.MakeInParam("@" + c, SqlDbType.Decimal, 9, GetType().GetField(c).GetValue(this)));
            }
            return Database.ExecuteNonQuery(CommandType.Text, "UPDATE Pay_Price SET " + set + " WHERE Pri_Type=@Pri_Type", parms.ToArray()) > 0;
        }
    }
}
