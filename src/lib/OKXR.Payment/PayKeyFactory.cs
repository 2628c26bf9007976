/*
 * Loads and saves one payment gateway's settings in the PayKey table, keyed by the public ptype
 * field. A caller sets ptype first, then calls GetModel to fill the other fields or Update to
 * write them back. GetList returns the raw rows for a condition the caller builds.
 */
using System.Data;
using System.Data.SqlClient;
using OKXR.Common;

namespace OKXR.Payment
{
    /// <summary>A payment gateway's merchant id, key, account name and post addresses (table PayKey, keyed by ptype).</summary>
    public class PayKeyFactory
    {
        /// <summary>
        /// This is the key for both GetModel and Update, so it must be set before either is called;
        /// it is 0 until then.
        /// </summary>
        public int ptype;
        /// <summary>
        /// These start as empty strings, so a gateway that is never found still leaves non-null
        /// values.
        /// </summary>
        public string puserid = "", puserkey = "", pusername = "", postBankUrl = "", postCardUrl = "", postSmsUrl = "";

        /// <summary>The gateways matching the given SQL condition.</summary>
        public DataTable GetList(string strWhere)
        {
            return Database.ExecuteDataset(CommandType.Text, "SELECT * FROM PayKey WHERE " + strWhere + " ORDER BY ptype").Tables[0];
        }

        /// <summary>Loads gateway ptype into this object.</summary>
        public void GetModel()
        {
            DataTable dt = Database.ExecuteDataset(CommandType.Text, "SELECT * FROM PayKey WHERE ptype=@ptype",
                Database.MakeInParam("@ptype", SqlDbType.Int, 4, ptype)).Tables[0];
            // With no matching row, the fields keep whatever values they held before; they are not
            // cleared.
            if (dt.Rows.Count == 0) return;
            DataRow r = dt.Rows[0];
            // ToString turns a database NULL into an empty string, so every field stays non-null
            // after a load.
            puserid = r["puserid"].ToString();
            puserkey = r["puserkey"].ToString();
            pusername = r["pusername"].ToString();
            postBankUrl = r["postBankUrl"].ToString();
            postCardUrl = r["postCardUrl"].ToString();
            postSmsUrl = r["postSmsUrl"].ToString();
        }

        /// <summary>Saves this object's id, key, account name and addresses for gateway ptype.</summary>
        public bool Update()
        {
            // Gives true when at least one row changed. A ptype with no row gives false, and no
            // row is inserted.
            return Database.ExecuteNonQuery(CommandType.Text,
                "UPDATE PayKey SET puserid=@puserid,puserkey=@puserkey,pusername=@pusername,postBankUrl=@postBankUrl,postCardUrl=@postCardUrl,postSmsUrl=@postSmsUrl WHERE ptype=@ptype",
                Database.MakeInParam("@puserid", SqlDbType.VarChar, 100, puserid),
                Database.MakeInParam("@puserkey", SqlDbType.VarChar, 500, puserkey),
                Database.MakeInParam("@pusername", SqlDbType.VarChar, 100, pusername),
                Database.MakeInParam("@postBankUrl", SqlDbType.VarChar, 200, postBankUrl),
                Database.MakeInParam("@postCardUrl", SqlDbType.VarChar, 200, postCardUrl),
                Database.MakeInParam("@postSmsUrl", SqlDbType.VarChar, 200, postSmsUrl),
                Database.MakeInParam("@ptype", SqlDbType.Int, 4, ptype)) > 0;
        }
    }
}
