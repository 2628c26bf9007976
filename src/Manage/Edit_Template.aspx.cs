/*
 * Edits a text file under the /Template/ folder. GetTemplateFile turns the "file" request value
 * into a full path, returning null when that path leaves the folder. Page_Load loads the file into
 * the Content box on first view, and Submit_Click overwrites it with the box's text. Both read and
 * write with the system default encoding.
 */
using System;
using AdUnion.Web;
using System.Text;

namespace WebPay.Manage
{
    public partial class Edit_Template : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Encrypt.PayTimeout())
            {
                Response.Write("<script>alert('该网站授权已到期！');window.location='/';</script>");
            }
            else
            {
                Admin.chkAdmin(new int[] { 0 });

                if (!IsPostBack)
                {
                    Content.Attributes.Add("onblur", "className='colorblur';");
                    Content.Attributes.Add("onfocus", "className='colorfocus';");

                    string filepath = GetTemplateFile();
                    // Response.End stops the request here, so a missing or out-of-folder file gets
                    // no editor.
                    if (filepath == null || !System.IO.File.Exists(filepath))
                    {
                        Response.End();
                    }
                    else
                    {

                        using (System.IO.StreamReader sr = new System.IO.StreamReader(filepath, System.Text.Encoding.Default))
                        {
                            string line;
                            // 从文件读取并显示行，直到文件的末尾 
                            while ((line = sr.ReadLine()) != null)
                            {
                                // ReadLine drops line terminators, so each line is appended with a
                                // "\r" in its place.
                                Content.Text = Content.Text + line + "\r";
                            }
                            sr.Close();
                        }
                    }
                }
            }
        }
        protected void Submit_Click(object sender, EventArgs e)
        {
            string filepath = GetTemplateFile();
            System.IO.FileInfo f = filepath == null ? null : new System.IO.FileInfo(filepath);
            if (f != null && f.Exists)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(Content.Text);
                // Passing false for append overwrites the whole file. Using the same default
                // encoding as the read keeps the file's characters from changing.
                System.IO.StreamWriter wr = new System.IO.StreamWriter(f.FullName, false, System.Text.Encoding.Default);
                wr.Write(sb);
                wr.Close();
            }
            // The update notice is shown whether or not a file was written.
            msg_update.Visible = true;
        }

        private string GetTemplateFile()
        {
            // Appending a trailing separator makes the prefix check match whole folder names, so a
            // sibling such as /Template2/ does not pass for /Template/.
            string basePath = System.IO.Path.GetFullPath(Server.MapPath("/Template/"));
            if (!basePath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                basePath += System.IO.Path.DirectorySeparatorChar;
            }
            string fullPath = System.IO.Path.GetFullPath(basePath + OKXR.Utils.request.GetString("file"));
            // The path is resolved before the check, so a value like "../web.config" lands outside
            // the base folder and yields null. The comparison ignores case.
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase) ? fullPath : null;
        }
    }
}
