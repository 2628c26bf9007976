/*
 * Backs up the database through the pay_beifen procedure after the license check and chkAdmin with
 * level 9. The procedure receives the folder box text joined with the file name box. On first load
 * the page suggests a file name made of the host plus a timestamp.
 */
using System;
using System.Data;
using OKXR.Common;
using System.Data.SqlClient;

namespace WebPay.Manage
{
    public partial class Data_bei : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!AdUnion.Web.Encrypt.PayTimeout())
            {
                Response.Write("<script>alert('该网站授权已到期！');window.location='/';</script>");
            }
            else
            {
                AdUnion.Web.Admin.chkAdmin(new int[] { 9 });
                if (!IsPostBack)
                {
                    // The format "yyyyMMddHHmmssff" gives 16 digits down to hundredths of a
                    // second, so suggested names from the same host differ unless two loads fall
                    // in the same hundredth.
                    txtfilname.Text = OKXRRequest.GetHost() + DateTime.Now.ToString("yyyyMMddHHmmssff") + ".bak";
                }
            }
        }
        protected void bt_sub_Click(object sender, EventArgs e)
        {
            if (!AdUnion.Web.Encrypt.PayTimeout())
            {
                Response.Write("<script>alert('该网站授权已到期！');window.location='/';</script>");
            }
            else
            {

                // The folder and file name are joined by plain concatenation, so the folder has to
                // end with a separator. For example, "D:\bak\" plus "a.bak" gives "D:\bak\a.bak",
                // but "D:\bak" would give "D:\baka.bak".
                string filepath = txtfilepath.Text;

                if (!System.IO.Directory.Exists(filepath))
                {
                    // CreateDirectory also creates any missing parent folders on the web server.
                    System.IO.Directory.CreateDirectory(filepath);
                }

                try
                {
                    SqlParameter[] param ={
                                       Database.MakeInParam("@datapath",SqlDbType.VarChar,200,filepath + txtfilname.Text),
                                       };

                    Database.ExecuteNonQuery(CommandType.StoredProcedure, "pay_beifen", param);
                    lbmsg.Text = "备份成功！";
                }
                catch (Exception ex)
                {
                    // The full exception text, including its stack trace, goes into the message
                    // label.
                    lbmsg.Text = "备份失败！" + ex;

                }
            }
        }
    }
}
