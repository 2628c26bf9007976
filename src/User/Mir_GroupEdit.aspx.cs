/*
 * Adds a group for the current user, or edits one of their groups when the gid query value is
 * positive. On a first load an existing group is loaded into the three text boxes, but only if its
 * Uid equals UserId. On submit both paths require all three fields and show the gathered messages
 * if any field is empty. Otherwise the edit path checks ownership again and updates the group, the
 * add path creates a new one, and both then redirect to the group list.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using OKXR.Common;
using AdUnion.Web;
using OKXR.Payment;
using OKXR.Utils;
using System.Web.UI.WebControls;

namespace WebPay.User
{
    public class Mir_GroupEdit : UserBasePage
    {
        protected HtmlForm form1;
        protected TextBox txtG_Name;
        protected TextBox txtG_WebName;
        protected TextBox txtG_Url;
        protected Button btnok;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // A gid of 0 or none at all means a new group, so nothing is loaded.
                if (OKXRRequest.GetInt("gid", 0) > 0)
                {
                    AdUnion.Web.Mir_Group GroupInfo = new AdUnion.Web.Mir_Group();
                    // GetModel fills the same instance it is called on, so its fields are read
                    // from GroupInfo afterwards.
                    GroupInfo.GetModel(OKXRRequest.GetInt("gid", 0));
                    // The one-argument Redirect ends the response, so another user's group is
                    // never shown.
                    if (GroupInfo.Uid != UserId)
                    {
                        Response.Redirect("Mir_Group.aspx");
                    }

                    txtG_Name.Text = GroupInfo.G_Name;
                    txtG_Url.Text = GroupInfo.G_Url;
                    txtG_WebName.Text = GroupInfo.G_WebName;
                }
            }
        }
        protected void btnok_Click(object sender, EventArgs e)
        {
            if (OKXRRequest.GetInt("gid", 0) > 0)
            {
                string sb = "";

                // Messages build up in one string, and the doubled backslash puts a literal \n
                // between them.
                if (txtG_Name.Text == "")
                {
                    sb += "G_Name不能为空！\\n";
                }
                if (txtG_Url.Text == "")
                {
                    sb += "G_Url不能为空！\\n";
                }
                if (txtG_WebName.Text == "")
                {
                    sb += "G_WebName不能为空！\\n";
                }
                if (sb != "")
                {
                    MessageObject.Show(sb);
                }
                else
                {
                    //根据表单类型，读取表单输入值
                    int G_ID = OKXRRequest.GetInt("gid", 0);
                    string G_Name = txtG_Name.Text;
                    string G_Url = txtG_Url.Text;
                    string G_WebName = txtG_WebName.Text;
                    DateTime G_AddTime = DateTime.Now;



                    AdUnion.Web.Mir_Group _Group = new AdUnion.Web.Mir_Group();
                    // Ownership is checked again at save time because gid comes from the query
                    // string and is not tied to the loaded page.
                    _Group.GetModel(G_ID);
                    if (_Group.Uid != UserId)
                    {
                        Response.Redirect("Mir_Group.aspx");
                    }
                    _Group.G_ID = G_ID;
                    _Group.G_Name = G_Name;
                    _Group.Uid = UserId;
                    _Group.G_Url = G_Url;
                    _Group.G_WebName = G_WebName;
                    // G_AddTime is reset to the current time on every edit as well as on add.
                    _Group.G_AddTime = G_AddTime;

                    _Group.Update();

                    Response.Redirect("Mir_Group.aspx");
                }
            }
            else
            {
                string sb = "";

                if (txtG_Name.Text == "")
                {
                    sb += "G_Name不能为空！\\n";
                }
                if (txtG_Url.Text == "")
                {
                    sb += "G_Url不能为空！\\n";
                }
                if (txtG_WebName.Text == "")
                {
                    sb += "G_WebName不能为空！\\n";
                }
                if (sb != "")
                {
                    MessageObject.Show(sb);
                }
                else
                {
                    //根据表单类型，读取表单输入值
                    string G_Name = txtG_Name.Text;
                    // The new group is always assigned to the current user, whatever the form
                    // contains.
                    int Uid = UserId;
                    string G_Url = txtG_Url.Text;
                    string G_WebName = txtG_WebName.Text;
                    DateTime G_AddTime = DateTime.Now;



                    AdUnion.Web.Mir_Group _Group = new AdUnion.Web.Mir_Group();
                    _Group.G_Name = G_Name;
                    _Group.Uid = Uid;
                    _Group.G_Url = G_Url;
                    _Group.G_WebName = G_WebName;
                    _Group.G_AddTime = G_AddTime;

                    _Group.Add();

                    Response.Redirect("Mir_Group.aspx");
                }
            }
        }
    }
}
