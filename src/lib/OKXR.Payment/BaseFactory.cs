/*
 * Writes one row to the SysLogs table through the shared Database helper, passing each of the four
 * values as a typed parameter.
 */
using System.Data;
using OKXR.Common;

namespace OKXR.Payment
{
    public class BaseFactory
    {
        /// <summary>Appends a line to the system log (table SysLogs).</summary>
        public static void WriteLogs(string title, string source, string detail, string remark)
        {
            // Title and remark go as Unicode NVarChar capped at 200 and 500, source as non-Unicode
            // VarChar capped at 100, and detail as NText, the only field without a length.
            Database.ExecuteNonQuery(CommandType.Text, "INSERT INTO SysLogs (Title,Source,Detail,Remark) VALUES (@Title,@Source,@Detail,@Remark)",
                Database.MakeInParam("@Title", SqlDbType.NVarChar, 200, title),
                Database.MakeInParam("@Source", SqlDbType.VarChar, 100, source),
                Database.MakeInParam("@Detail", SqlDbType.NText, 0, detail),
                Database.MakeInParam("@Remark", SqlDbType.NVarChar, 500, remark));
        }
    }
}
