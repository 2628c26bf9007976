/*
 * Edits, deletes or pushes the configuration of one partition record owned by the logged-in user,
 * picked by the sid query value. On a first load the action query value chooses one branch: del
 * removes the record, edit fills the form and builds the _js script text, and jiazai sends a
 * comma-joined config string to the partition's server through TCPserver.SendConfig. Every branch
 * first compares the record's GM_ID with UserId and redirects to the manage page when they differ.
 * On postback btnok_Click rebuilds the record from the form, writing the pipe-delimited encourage
 * and pay strings in the same layouts the edit branch parses, and saves it with MD_edit.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using OKXR.Common;
using AdUnion.Web;
using OKXR.Utils;
using System.Data;
using System.Web.UI.WebControls;
using OKXR.Payment;
using System.Configuration;
using System.Text;

namespace WebPay.User
{
    public class MirDivision_Edit : UserBasePage
    {
        /// <summary>
        /// Counts the PayType values the edit branch emitted script for; it goes up by one per enum
        /// value.
        /// </summary>
        protected int count = 0;
        /// <summary>
        /// Script text built by the edit branch, two statements per PayType, that sets each bili
        /// input and Ischeckok box from the stored MD_Pay.
        /// </summary>
        protected string _js = string.Empty;
        protected string paylist = string.Empty;
        protected HtmlForm form1;
        protected DropDownList ddlmgroup;
        protected CheckBoxList chkList;
        protected DropDownList ddlgametype;
        protected TextBox txtgamename;
        protected TextBox txtgameip;
        protected TextBox txtgameduan;
        protected TextBox txtkey;
        protected TextBox txtenvir;
        protected TextBox txtbz;
        protected TextBox txtyb;
        protected TextBox txtTime;
        protected DropDownList ddlNpcFlag;
        protected HtmlGenericControl npctype;
        protected TextBox txtExtRatio;
        /// <summary>
        /// The boxes txt10 through txt2000 hold one encourage value per fixed amount; ShowEncourage
        /// fills them and btnok_Click joins them back in the same amount order.
        /// </summary>
        protected TextBox txt10;
        protected TextBox txt20;
        protected TextBox txt30;
        protected TextBox txt50;
        protected TextBox txt100;
        protected TextBox txt150;
        protected TextBox txt200;
        protected TextBox txt300;
        protected TextBox txt500;
        protected TextBox txt1000;
        protected TextBox txt1500;
        protected TextBox txt2000;
        protected Button btnok;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only first loads that carry an action are handled here; postbacks are handled by
            // btnok_Click.
            if (!Page.IsPostBack && Request["action"] != null)
            {
                string action = OKXRRequest.GetString("action");
                // Actions match by prefix, so any value starting with del counts, and a delete
                // also requires IsFromThisSite; edit and jiazai have no such origin check.
                if (action.StartsWith("del") && OKXRRequest.IsFromThisSite())
                {

                    // Response.Redirect with one argument ends the response, so the delete below
                    // runs only when the record belongs to the current user.
                    if (MirDivisionFactory.GetMDbyid(OKXRRequest.GetInt("sid", 0)).GM_ID != UserId)
                    {
                        Response.Redirect("MirDivisionManage.aspx");
                    }

                    MirDivisionFactory.DeleteMDbyid(OKXRRequest.GetInt("sid", 0));
                    Response.Write("<script>alert('删除分区成功！');location.href='MirDivisionManage.aspx';</script>");
                }
                else if (action.StartsWith("edit"))
                {
                    if (MirDivisionFactory.GetMDbyid(OKXRRequest.GetInt("sid", 0)).GM_ID != UserId)
                    {
                        Response.Redirect("MirDivisionManage.aspx");
                    }

                    AdUnion.Web.Mir_Group GroupInfo = new AdUnion.Web.Mir_Group();
                    // Only the current user's groups are loaded; the same rows fill the drop-down,
                    // after a placeholder item with value 0, and the checkbox list.
                    DataTable dt = GroupInfo.GetList("Uid=" + UserId).Tables[0];
                    ddlmgroup.Items.Add(new ListItem("选择分组", "0"));
                    foreach (DataRow dr in dt.Rows)
                    {
                        ddlmgroup.Items.Add(new ListItem(dr["G_Name"].ToString(), dr["G_ID"].ToString()));
                    }

                    foreach (DataRow dr in dt.Rows)
                    {
                        chkList.Items.Add(new ListItem(dr["G_Name"].ToString(), dr["G_ID"].ToString()));
                    }

                    // The fumoney setting is a pipe list of text,value pairs; for example A,1|B,2
                    // adds two items, and an item without a comma makes the [1] index throw.
                    string StrType = System.Configuration.ConfigurationManager.AppSettings["fumoney"];
                    foreach (var item in StrType.Split('|'))
                    {
                        ddlgametype.Items.Add(new ListItem(item.Split(',')[0], item.Split(',')[1]));
                    }

                    MirDivisionInfo GameInfo = MirDivisionFactory.GetMDbyid(OKXRRequest.GetInt("sid", 0));
                    // The record's G_ID must be one of the listed group values, because
                    // FindByValue returns null when no item matches.
                    ddlmgroup.Items.FindByValue(GameInfo.G_ID.ToString()).Selected = true;
                    txtgamename.Text = GameInfo.MD_Name;
                    txtgameip.Text = GameInfo.MD_IP;
                    txtgameduan.Text = GameInfo.MD_Port;
                    txtkey.Text = GameInfo.MD_PassWord;

                    // Setting Text on a DropDownList selects the item whose value equals the
                    // stored type.
                    ddlgametype.Text = GameInfo.MD_Type;
                    txtenvir.Text = GameInfo.MD_Envir;
                    txtyb.Text = GameInfo.MD_Bili.ToString();
                    txtbz.Text = GameInfo.MD_BZ;
                    txtTime.Text = GameInfo.MD_Time.ToString();
                    // Only the box whose value equals the record's single G_ID is ticked.
                    foreach (ListItem li in chkList.Items)
                    {
                        if (li.Value == GameInfo.G_ID.ToString())
                        {
                            li.Selected = true;
                        }
                    }
                    if (GameInfo.MD_Encourage != null && GameInfo.MD_Encourage != "")
                        ShowEncourage(GameInfo.MD_Encourage);

                    // MD_XY is stored as flag,ratio by btnok_Click; the empty catch absorbs a flag
                    // that ddlNpcFlag does not list and a value with no ratio part.
                    try
                    {
                        string[] typeArry = GameInfo.MD_XY.Split(',');
                        ddlNpcFlag.SelectedValue = typeArry[0];
                        // Only the jgs and jf flags show the npctype block and load the ratio; any
                        // other flag leaves that block as the markup sets it.
                        if (typeArry[0] == "jgs" || typeArry[0] == "jf")
                        {
                            npctype.Style.Add("display", "");
                            txtExtRatio.Text = typeArry[1].Trim();
                        }
                    }
                    catch (Exception)
                    {
                        
                    }
                    // MD_Pay is a pipe list of type,param,ratio,checked entries, the layout
                    // btnok_Click writes.
                    string StrPay = GameInfo.MD_Pay;
                    string[] paylist = StrPay.Split('|');

                    foreach (var x in paylist)
                    {
                        int Ischeckok = 0;
                        int.TryParse(x.Split(',')[3], out Ischeckok);
                    }

                    // For each PayType the last MD_Pay entry with that type wins, and a type with
                    // no entry gets an empty ratio and an unchecked box; for example the entry
                    // 3,0,10,1 sets bili3 to 10 and checks Ischeckok3.
                    foreach (int item in Enum.GetValues(typeof(PayMentFactory.PayType)))
                    {
                        string bl = string.Empty;
                        string Par = string.Empty;
                        string cks = string.Empty;
                        foreach (string pay in paylist)
                        {
                            if (int.Parse(pay.Split(',')[0]) == item)
                            {
                                Par = pay.Split(',')[1];
                                bl = pay.Split(',')[2];
                                cks = pay.Split(',')[3];
                            }
                        }
                        // The ratio is passed through JavaScriptStringEncode because it lands
                        // inside a double-quoted script literal.
                        this._js += "document.getElementById(\"bili" + item.ToString() + "\").value=\"" + HttpUtility.JavaScriptStringEncode(bl) + "\";";
                        this._js += "document.getElementsByName(\"Ischeckok" + item.ToString() + "\")[0].checked=" + (cks == "1" ? "true" : "false") + ";";
                        this.count++;
                    }
                }
                else if (action.StartsWith("jiazai"))
                {
                    MirDivisionInfo GameInfo = MirDivisionFactory.GetMDbyid(OKXRRequest.GetInt("sid", 0));
                    // The owner check happens before anything is sent to the game server.
                    if (GameInfo.GM_ID != UserId)
                    {
                        Response.Redirect("MirDivisionManage.aspx");
                    }
                    // The field order is fixed: envir, port, password, ratio, record id, type,
                    // then MD_XY, which itself supplies two comma-separated fields.
                    string payvalue = "Config," + GameInfo.MD_Envir + "," + GameInfo.MD_Port + "," + GameInfo.MD_PassWord + "," + GameInfo.MD_Bili + "," + GameInfo.MD_Id.ToString() + "," + GameInfo.MD_Type + "," + GameInfo.MD_XY;
                    try
                    {
                        // A non-numeric port makes int.Parse throw, which falls into the catch
                        // below together with any send exception; a result of -1 is reported as a
                        // failed load.
                        string error = TCPserver.SendConfig(GameInfo.MD_IP, int.Parse(GameInfo.MD_Port), payvalue);
                        if (error == "-1")
                        {
                            Response.Write("<script>alert('加载脚本失败，检查防火墙或网关是否开启！');location.href='MirDivisionManage.aspx';</script>");
                        }
                        else
                        {
                            Response.Write("<script>alert('加载脚本成功！');location.href='MirDivisionManage.aspx';</script>");
                        }
                    }
                    catch
                    {
                        Response.Write("<script>alert('加载脚本，请配置好服务器后进行修改！');location.href='MirDivisionManage.aspx';</script>");
                    }
                }
            }
        }
        protected void btnok_Click(object sender, EventArgs e)
        {
            int sid = OKXRRequest.GetInt("sid", 0);
            // With no sid in the query the click does nothing.
            if (sid != 0)
            {
                MirDivisionInfo mdInfo = new MirDivisionInfo();
                mdInfo = MirDivisionFactory.GetMDbyid(sid);
                // The owner check is repeated on save because sid comes from the query string and
                // can differ from the loaded page.
                if (mdInfo.GM_ID != UserId)
                {
                    Response.Redirect("MirDivisionManage.aspx");
                }
                mdInfo.GM_ID = UserId;
                mdInfo.MD_Name = txtgamename.Text;
                mdInfo.MD_IP = txtgameip.Text;
                mdInfo.MD_Port = txtgameduan.Text;
                mdInfo.MD_PassWord = txtkey.Text.Trim();
                //脚本区别根据ddlNpcFlag
                mdInfo.MD_XY = ddlNpcFlag.SelectedValue + ',' + txtExtRatio.Text.Trim();
                mdInfo.MD_NpcName = "短信元宝使者";
                mdInfo.MD_Envir = txtenvir.Text;
                // int.Parse needs whole-number text here; anything else throws before the record
                // is saved.
                mdInfo.MD_Bili = int.Parse(txtyb.Text);

                mdInfo.MD_BZ = txtbz.Text.Trim();
                mdInfo.MD_Url = "http://";
                mdInfo.G_ID = ddlmgroup.SelectedValue;

                // Builds the encourage string in fixed amount order, for example
                // 10,5|20,8|...|2000,9, which is the layout ShowEncourage reads back.
                StringBuilder sb = new StringBuilder();

                sb.Append("10," + txt10.Text.Trim() + "|");
                sb.Append("20," + txt20.Text.Trim() + "|");
                sb.Append("30," + txt30.Text.Trim() + "|");
                sb.Append("50," + txt50.Text.Trim() + "|");
                sb.Append("100," + txt100.Text.Trim() + "|");
                sb.Append("150," + txt150.Text.Trim() + "|");
                sb.Append("200," + txt200.Text.Trim() + "|");
                sb.Append("300," + txt300.Text.Trim() + "|");
                sb.Append("500," + txt500.Text.Trim() + "|");
                sb.Append("1000," + txt1000.Text.Trim() + "|");
                sb.Append("1500," + txt1500.Text.Trim() + "|");
                sb.Append("2000," + txt2000.Text.Trim());
                mdInfo.MD_Encourage = sb.ToString();
                string paylist = string.Empty;
                // Each PayType adds type,0,ratio,checked| from the posted bili and Ischeckok
                // fields; an unchecked box is missing from the form, so its field is empty and the
                // edit branch shows it unchecked.
                foreach (int item in Enum.GetValues(typeof(PayMentFactory.PayType)))
                {
                    paylist = paylist + item.ToString() + ",0," + Request.Form["bili" + item.ToString()] + "," + Request.Form["Ischeckok" + item.ToString()] + "|";
                }
                // Removes the trailing pipe left by the last loop pass.
                paylist = paylist.Substring(0, paylist.Length - 1);
                mdInfo.MD_Pay = paylist;

                mdInfo.MD_Straus = 1;
                // Convert.ToDateTime parses with the current culture and throws on empty or
                // unparseable text.
                mdInfo.MD_Time = Convert.ToDateTime(txtTime.Text);
                mdInfo.MD_Type = ddlgametype.Text;


                // MD_edit returns a value above 0 on success and -2 for a request error; any other
                // value is reported as a failure.
                int i = MirDivisionFactory.MD_edit(mdInfo);
                BaseFactory.WriteLogs(this.Session["UserId"] + "修改分区", "MirDivisionManage", "目录：" + txtenvir.Text + ":mdip=" + txtgameip.Text + ",获取ip:" + OKXRRequest.GetIP(), "");
                if (i > 0)
                {
                    Response.Write("<script>alert('修改分区成功！');location.href='MirDivisionManage.aspx';</script>");
                }
                else if (i == -2)
                {
                    Response.Write("<script>alert('分区请求异常。');location.href='MirDivisionManage.aspx';</script>");
                }
                else
                {
                    Response.Write("<script>alert('修改分区失败。');location.href='MirDivisionManage.aspx';</script>");
                }
            }
        }

        /// <summary>
        /// Splits amount,value pairs on the pipe and writes each value to the box for its amount;
        /// amounts with no box are ignored, and a pair with no comma makes pp[1] throw.
        /// </summary>
        protected void ShowEncourage(string StrEncourage)
        {
            string[] paylist = StrEncourage.Split('|');
            foreach (string pay in paylist)
            {
                string[] pp = pay.Split(',');
                switch (pp[0])
                {
                    case "10":
                        txt10.Text = pp[1];
                        break;
                    case "20":
                        txt20.Text = pp[1];
                        break;
                    case "30":
                        txt30.Text = pp[1];
                        break;
                    case "50":
                        txt50.Text = pp[1];
                        break;
                    case "100":
                        txt100.Text = pp[1];
                        break;
                    case "150":
                        txt150.Text = pp[1];
                        break;
                    case "200":
                        txt200.Text = pp[1];
                        break;
                    case "300":
                        txt300.Text = pp[1];
                        break;
                    case "500":
                        txt500.Text = pp[1];
                        break;
                    case "1000":
                        txt1000.Text = pp[1];
                        break;
                    case "1500":
                        txt1500.Text = pp[1];
                        break;
                    case "2000":
                        txt2000.Text = pp[1];
                        break;
                }
            }
        }
    }
}
