/*
 * Admin page that saves an uploaded file as a logo named after the domain typed into the form.
 * Load first calls Encrypt.PayTimeout; when that returns false, the page shows an alert and
 * returns before the admin check runs. On click, the handler builds the target name, rejects empty
 * or invalid names and any path that resolves outside the Logo folder, and saves the file.
 */
using System;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using OKXR.Common;
using AdUnion.Web;

namespace WebPay.Manage
{
    /// <summary>
    /// Logoup 的摘要说明。
    /// </summary>
    public class Logoup : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected TextBox txtDomain;
        protected FileUpload FileUpload1;
        protected Button Button1;
        protected Label lbpath;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!Encrypt.PayTimeout())
            {
                Response.Write("<script>alert('该网站授权已到期！');window.location='/';</script>");
                return;
            }
            Admin.chkAdmin(0, 1);
        }


        protected void Button1_Click(object sender, System.EventArgs e)
        {
            string filePath = FileUpload1.PostedFile.FileName;//获取上传文件的file 
            string localFilename = filePath.Substring(filePath.LastIndexOf("\\") + 1);//获取用户的文件名 
            string fileext = filePath.Substring(filePath.LastIndexOf(".") + 1);//获取扩展名 



            string fileId = this.txtDomain.Text.Trim().ToLower();
            // The stored name always ends in .gif whatever the uploaded extension is; for example,
            // domain "Example.COM" becomes "example.com.gif".
            string newname = fileId + ".gif";
            string logoDir = Path.GetFullPath(Server.MapPath("/Logo/"));
            // The trailing separator makes the later folder comparison match the Logo directory
            // exactly.
            if (!logoDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                logoDir += Path.DirectorySeparatorChar;
            }
            if (fileId.Length == 0 || newname.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                lbpath.Text = "上传失败，域名无效。";
                return;
            }
            string savePath = Path.GetFullPath(Path.Combine(logoDir, newname));
            // The resolved file's folder, plus a separator, must equal the Logo folder
            // (case-insensitive), so names that resolve anywhere else are refused.
            if (!string.Equals(Path.GetDirectoryName(savePath) + Path.DirectorySeparatorChar, logoDir, StringComparison.OrdinalIgnoreCase))
            {
                lbpath.Text = "上传失败，域名无效。";
                return;
            }
            FileUpload1.SaveAs(savePath);

            lbpath.Text = "上传成功。地址:  /Logo/" + newname;

        }
    }
}
