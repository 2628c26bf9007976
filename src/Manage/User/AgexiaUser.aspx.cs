/*
 * Admin list of the users registered under the promotion id given in the proid query value, with
 * optional filters for status and for user id or user name. Each row gets action links back to
 * this page that carry cmd and ID. Page_Load applies that command to the user record and redirects
 * before any list is built.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using OKXR.Common;
using AdUnion.Web;
using System.Data;
using System.Security;

namespace WebPay.Manage.User
{
    public class AgexiaUser : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.DropDownList StatusList;
        protected System.Web.UI.WebControls.DropDownList SeachType;
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.WebControls.Button Button2;
        protected System.Web.UI.WebControls.Repeater Repeater1;

        protected void Page_Load(object sender, EventArgs e)
        {    
            Admin.chkAdmin(0);
            if(!IsPostBack)
            {
                // A command runs only when cmd is present, ID is positive and IsFromThisSite
                // returns true. The user is then loaded, changed according to cmd, saved, and the
                // browser is sent to AgeUser.aspx.
                if(OKXRRequest.GetString("cmd")!=null && OKXRRequest.GetInt("ID",0)>0 && OKXRRequest.IsFromThisSite())
                {
                    UserInfo info = UserFactory.GetUserInfoById(OKXRRequest.GetInt("ID",0));

                    // ok sets Status to 1, del sets Status to 2, pok sets U_Group to 2 and pdel
                    // sets U_Group to 0. Any other cmd saves the record unchanged.
                    if(OKXRRequest.GetString("cmd")=="ok")
                    {
                        info.Status=1;
                    }
                    else if(OKXRRequest.GetString("cmd")=="del")
                    {
                        info.Status=2;
                    }
                    else if(OKXRRequest.GetString("cmd")=="pok")
                    {
                        info.U_Group=2;
                    }
                    else if(OKXRRequest.GetString("cmd")=="pdel")
                    {
                        info.U_Group=0;
                    }
                    UserFactory.UpdateUserInfo(info);
                    // Response.Redirect ends the response by default, so BindData is not reached
                    // after a command.
                    Response.Redirect("AgeUser.aspx");
                }


                BindData();
            }
        }

        private void BindData()
        {
            int selvalue = 0;
            string sqlwhere = "";
            string username = "";
            // The value 999 in either dropdown means no filter on that field.
            if(StatusList.SelectedValue!="999")
            {
                selvalue = Int32.Parse(StatusList.SelectedValue);
                sqlwhere += " and ADUser.Status = " + selvalue;
            }

            if(SeachType.SelectedValue!="999")
            {
                if(SeachType.SelectedValue=="Uid")
                {
                    // The search text is read from the posted TextBox1 field, and the id condition
                    // is added only for a positive integer.
                    int key=OKXRRequest.GetInt("TextBox1",0);
                    if (key > 0) sqlwhere += " and ADUser.ID = " + key;
                }
                else if(SeachType.SelectedValue=="UserName")
                {
                    username=OKXRRequest.GetString("TextBox1");
                    // The name is sent through the @UserName parameter. That parameter is passed
                    // to the query even when this condition is not added.
                    if (username != "") sqlwhere += " and ADUser.UserName = @UserName";
                }
                
            }

            DataTable dt=null;
            // Rows come only from a join with PromotionUser where PID equals the positive proid
            // value, narrowed by the conditions collected above.
            if(OKXRRequest.GetInt("proid",0)>0)
            {
                dt=Database.ExecuteDataset(CommandType.Text,"SELECT ADUser.* FROM ADUser inner join PromotionUser on ADUser.ID = PromotionUser.RegId where PromotionUser.PID ="+OKXRRequest.GetInt("proid",0)+sqlwhere,Database.MakeInParam("@UserName",SqlDbType.NVarChar,50,username)).Tables[0];
            }

            dt.Columns.Add("StatusText");
            dt.Columns.Add("Mystr");
            dt.Columns.Add("GroupText");
            dt.Columns.Add("Mername");

            foreach(DataRow dr in dt.Rows)//创建选项框样式
            {
                // Labels are the enum member names for the stored integers; a value with no member
                // gives null.
                dr["MerName"]=Enum.GetName(typeof(MemberType),(int)dr["Member_Type"]);
                dr["GroupText"]=Enum.GetName(typeof(UserType),(int)dr["U_Group"]);
                dr["StatusText"]=Enum.GetName(typeof(UserStatusEnum),(int)dr["Status"]);
                // ToExamine rows get an approve link (cmd=ok) and a lock link (cmd=del). Enable
                // rows get a lock link, Disable rows get a restore link using cmd=ok, and other
                // statuses get none.
                if((int)dr["Status"]==(int)UserStatusEnum.ToExamine)
                    dr["Mystr"]="<a onclick=\"return confirm('你确定要通过该用户吗？')\" href=\"?cmd=ok&ID="+dr["ID"].ToString()+"\" style=\"color:Green;\">通过</a>"+
                        " <a onclick=\"return confirm('你确定要锁定该用户吗？')\" href=\"?cmd=del&ID="+dr["ID"].ToString()+"\" style=\"color:red;\">锁定</a>";
                else 
                {
                    if((int)dr["Status"]==(int)UserStatusEnum.Enable)
                        dr["Mystr"]="<a onclick=\"return confirm('你确定要锁定该用户吗？')\" href=\"?cmd=del&ID="+dr["ID"].ToString()+"\" style=\"color:red;\">锁定</a>";
                    else if((int)dr["Status"]==(int)UserStatusEnum.Disable)
                        dr["Mystr"]="<a onclick=\"return confirm('你确定要恢复该用户吗？')\" href=\"?cmd=ok&ID="+dr["ID"].ToString()+"\">恢复</a>";
                    else
                        dr["Mystr"]="";				
                }
            }

            Repeater1.DataSource=dt.DefaultView;
            Repeater1.DataBind();
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            BindData();
        }
    }
}
