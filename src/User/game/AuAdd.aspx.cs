/*
 * Add and edit page for a user's game zone record (MirDivisionInfo), and also the endpoint for
 * actions on that record. On first load it fills the group list and the default IP, then acts on
 * the action query value. Copy or edit fills the form from the record given by sid, del removes
 * it, and jiance sends its stored settings to the zone server over TCP, each after checking the
 * record's GM_ID against UserId. btnok_Click saves the form through MD_edit or MD_add, then
 * mmsqladd reloads the record and pushes its settings to the zone server.
 */
using System;
using System.Data;
using System.Collections;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AdUnion.Web;
using OKXR.Common;
using OKXR.Utils;
using OKXR.Payment;

namespace WebPay.User.game
{
    public class AuAdd : UserBasePage
    {
        /// <summary>
        /// Script text built in copy or edit mode that sets each payment type's ratio input and
        /// checkbox on the client.
        /// </summary>
        protected string _js = string.Empty;//js充值方式操作
        protected string paylist = String.Empty;
        /// <summary>
        /// Number of values in PayMentFactory.PayType, counted during the first load.
        /// </summary>
        protected int count = 0;
        protected string vipok = string.Empty;
        protected HtmlForm form1;
        protected DropDownList ddlmgroup;
        protected TextBox txtgamename;
        protected TextBox txtgameip;
        protected TextBox txtgameduan;
        protected TextBox txtkey;
        protected TextBox txtyb;
        protected RadioButtonList rdtypelist;
        protected TextBox txtbz;
        protected TextBox txtdbname;
        protected TextBox txtdbjsname;
        protected TextBox dbgonggao;
        protected TextBox ggjftable;
        protected TextBox ggjfzd;
        protected TextBox txtdbport;
        protected TextBox txtdbuser;
        protected TextBox txtdbpwd;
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
            if (!IsPostBack)
            {
                //ddlgamelist
                DataTable dt = GameModelFactory.GetList(" gamestatus = 1").Tables[0];
                //分区分组
                AdUnion.Web.Mir_Group group = new AdUnion.Web.Mir_Group();
                // Only groups whose Uid is this user are offered, after a placeholder entry whose
                // value is 0.
                DataTable groupdt = group.GetList("Uid=" + UserId).Tables[0];
                this.ddlmgroup.Items.Add(new ListItem("选择分组", "0"));
                foreach (DataRow row in groupdt.Rows)
                {
                    this.ddlmgroup.Items.Add(new ListItem(row["G_Name"].ToString(), row["G_ID"].ToString()));
                }

                // New zones default to the requesting client's IP address; copy and edit overwrite
                // it with the stored MD_IP.
                txtgameip.Text = OKXRRequest.GetIP();
                //生成checkbox
                System.Collections.IEnumerator payTypes = Enum.GetValues(typeof(PayMentFactory.PayType)).GetEnumerator();
                int payType;
                while (payTypes.MoveNext())
                {
                    payType = (int)payTypes.Current;
                    count++;
                }
                //修改
                if (OKXRRequest.GetString("action") == "copy" || OKXRRequest.GetString("action") == "edit")
                {
                    // Copy and edit both load the record given by sid into the form. Because
                    // btnok_Click treats only action edit as an update, saving a copied form
                    // creates a new record.
                    MirDivisionInfo mdinfo = MirDivisionFactory.GetMDbyid(OKXRRequest.GetInt("sid", 0));
                    // A record owned by another GM_ID sends the user back to the list.
                    // Response.Redirect ends the response, so the form is never filled from that
                    // record.
                    if (mdinfo.GM_ID != UserId)
                    {
                        Response.Redirect("aulist.aspx");
                    }
                    // Selects the stored group by value; IndexOf returns -1 when that G_ID is not
                    // among this user's groups.
                    this.ddlmgroup.SelectedIndex = this.ddlmgroup.Items.IndexOf(this.ddlmgroup.Items.FindByValue(mdinfo.G_ID.ToString()));
                    txtgamename.Text = mdinfo.MD_Name;
                    txtgameduan.Text = mdinfo.MD_Port;
                    txtkey.Text = mdinfo.MD_PassWord;
                    txtgameip.Text = mdinfo.MD_IP;
                    txtyb.Text = mdinfo.MD_Bili.ToString();
                    // Setting SelectedValue to a value that rdtypelist does not contain throws
                    // ArgumentOutOfRangeException.
                    rdtypelist.SelectedValue = mdinfo.MD_XY;

                    txtbz.Text = mdinfo.MD_BZ;
                    if (mdinfo.MD_Encourage != null && mdinfo.MD_Encourage != "")
                        ShowEncourage(mdinfo.MD_Encourage);

                    // MD_Envir holds eight comma-separated settings in the order the boxes below
                    // are filled. If it has fewer than eight parts or is null, the exception is
                    // caught and all eight boxes take the fixed defaults, including boxes already
                    // filled from it.
                    try
                    {
                        string[] envir = mdinfo.MD_Envir.Split(',');
                        txtdbname.Text = envir[0];
                        txtdbjsname.Text = envir[1];
                        dbgonggao.Text = envir[2];
                        ggjftable.Text = envir[3];
                        ggjfzd.Text = envir[4];
                        txtdbport.Text = envir[5];
                        txtdbuser.Text = envir[6];
                        txtdbpwd.Text = envir[7];
                    }
                    catch (Exception)
                    {
                        txtdbname.Text = "audition";
                        txtdbjsname.Text = "itemdb";
                        dbgonggao.Text = "gonggao";
                        ggjftable.Text = "rudolf_mark_jifen";
                        ggjfzd.Text = "JiFen";
                        txtdbport.Text = "3306";
                        txtdbuser.Text = "root";
                        txtdbpwd.Text = "root";
                    }


                    //修改读取  充值方式
                    string[] strlist = mdinfo.MD_Pay.Split('|');
                    foreach (string a in strlist)
                    {
                        int type = 0;
                        int.TryParse(a.Split(',')[3], out type);
                    }
                    // For every payment type, looks for an MD_Pay entry of the form
                    // type,bank,ratio,checked whose first field matches; the last match wins. A
                    // type without an entry gets an empty ratio and an unchecked box. For entry
                    // 3,0,95,1 the script sets bili3 to 95 and checks Ischeckok3, and int.Parse
                    // throws if an entry's first field is not a number.
                    foreach (int i in Enum.GetValues(typeof(PayMentFactory.PayType)))
                    {
                        string ppbank = string.Empty;
                        string bili = string.Empty; //比例
                        string Ischeck = string.Empty;
                        foreach (string s in strlist)
                        {
                            if (int.Parse(s.Split(',')[0]) == i)
                            {
                                ppbank = s.Split(',')[1];
                                bili = s.Split(',')[2];
                                Ischeck = s.Split(',')[3];
                            }
                        }
                        // The ratio goes through JavaScriptStringEncode so that quotes or
                        // backslashes in the stored text stay inside the generated script string.
                        _js = _js + "document.getElementById(\"bili" + i + "\").value=\"" + HttpUtility.JavaScriptStringEncode(bili) + "\";";
                        _js = _js + "document.getElementsByName(\"Ischeckok" + i + "\")[0].checked=" + (Ischeck == "1" ? "true" : "false") + ";";
                    }
                }
                else if (OKXRRequest.GetString("action") == "del" && OKXRRequest.IsFromThisSite())
                {
                    // Deletion runs only when OKXRRequest.IsFromThisSite allows it, and only after
                    // the same ownership check as edit.
                    MirDivisionInfo mdinfo = MirDivisionFactory.GetMDbyid(OKXRRequest.GetInt("sid", 0));
                    if (mdinfo.GM_ID != UserId)
                    {
                        Response.Redirect("aulist.aspx");
                    }
                    MirDivisionFactory.DeleteMDbyid(OKXRRequest.GetInt("sid", 0));
                    MessageObject.ShowRedirect("删除成功", "aulist.aspx");
                }
                else if (OKXRRequest.GetString("action") == "jiance")//检测是否已经做成功
                {
                    MirDivisionInfo mdinfo = MirDivisionFactory.GetMDbyid(OKXRRequest.GetInt("sid", 0));
                    if (mdinfo.GM_ID != UserId)
                    {
                        Response.Redirect("aulist.aspx");
                    }
                    string sendbb = "Config" + "," + mdinfo.MD_PassWord + ",";
                    string sendstr = sendbb + mdinfo.MD_Envir;
                    // The message joins Config, the zone password and the MD_Envir fields with
                    // commas, as in Config,pw,a,b and so on. A reply of -1 counts as failure and
                    // anything else as success, and int.Parse throws if the stored port is not a
                    // number.
                    string reply = TCPserver.SendConfig(mdinfo.MD_IP, int.Parse(mdinfo.MD_Port), sendstr);
                    if (reply == "-1")
                    {
                        MessageObject.ShowRedirect("加载失败。", "aulist.aspx");
                    }
                    else
                    {
                        MessageObject.ShowRedirect("加载成功。", "aulist.aspx");
                    }
                }
            }
        }
        protected void btnok_Click(object sender, EventArgs e)
        {
            // Only action edit updates an existing record; copy, no action or any other value
            // falls through to the add branch.
            if (OKXRRequest.GetString("action") == "edit")
            {
                MirDivisionInfo md = new MirDivisionInfo();
                md = MirDivisionFactory.GetMDbyid(OKXRRequest.GetInt("sid", 0));
                if (md.GM_ID != UserId)
                {
                    Response.Redirect("aulist.aspx");
                    return;
                }

                // The loaded record is overwritten field by field, so fields the form does not set
                // keep their stored values for MD_edit.
                md.GM_ID = UserId;
                md.MD_Name = txtgamename.Text;//分区名字
                md.MD_IP = txtgameip.Text;//分区IP
                md.MD_Port = txtgameduan.Text;
                md.MD_PassWord = txtkey.Text.Trim();
                md.MD_XY = rdtypelist.SelectedValue;
                md.MD_Type = "au";
                md.MD_NpcName = "短信元宝使者";
                // int.Parse throws FormatException when the ratio box is empty or does not hold a
                // whole number.
                md.MD_Bili = int.Parse(txtyb.Text);
                md.MD_Url = "http://";
                md.G_ID = ddlmgroup.SelectedValue;
                //充值比例 新增BankName
                string str = string.Empty;//比例字符串
                foreach (int i in Enum.GetValues(typeof(PayMentFactory.PayType)))
                {
                    // Builds MD_Pay with one type,0,ratio,checked entry per PayType value, with
                    // the bank field fixed at 0, from the posted bili and Ischeckok fields that
                    // _js targets. An unchecked box posts nothing, which concatenates as empty.
                    // With types 1 and 2, bili1 = 90 checked with value 1 and bili2 empty, the
                    // trimmed result is 1,0,90,1|2,0,,.
                    str = str + i.ToString() + ",0," + Request.Form["bili" + i.ToString()] + "," + Request.Form["Ischeckok" + i.ToString()] + "|";
                }
                str = str.Substring(0, str.Length - 1);//去掉最后一个|
                md.MD_Pay = str;
                md.MD_Straus = 1;
                md.MD_BZ = txtbz.Text;

                md.MD_Time = DateTime.Now;
                // Written in the same eight-field order that Page_Load splits back into the boxes,
                // so each box value must be free of commas for the split to line up.
                md.MD_Envir = txtdbname.Text.Trim() + "," + txtdbjsname.Text.Trim() + "," + dbgonggao.Text.Trim() + "," +
                    ggjftable.Text.Trim() + "," + ggjfzd.Text.Trim() + "," + txtdbport.Text.Trim() + "," + txtdbuser.Text.Trim() + "," +
                    txtdbpwd.Text.Trim();
                // MD_Encourage stores twelve fixed amount tiers as amount,value pairs joined by a
                // pipe, as in 10,5|20,12|…|2000,300, which is the format ShowEncourage reads back.
                StringBuilder pvalues = new StringBuilder();
                pvalues.Append("10," + txt10.Text.Trim() + "|");
                pvalues.Append("20," + txt20.Text.Trim() + "|");
                pvalues.Append("30," + txt30.Text.Trim() + "|");
                pvalues.Append("50," + txt50.Text.Trim() + "|");
                pvalues.Append("100," + txt100.Text.Trim() + "|");
                pvalues.Append("150," + txt150.Text.Trim() + "|");
                pvalues.Append("200," + txt200.Text.Trim() + "|");
                pvalues.Append("300," + txt300.Text.Trim() + "|");
                pvalues.Append("500," + txt500.Text.Trim() + "|");
                pvalues.Append("1000," + txt1000.Text.Trim() + "|");
                pvalues.Append("1500," + txt1500.Text.Trim() + "|");
                pvalues.Append("2000," + txt2000.Text.Trim());
                md.MD_Encourage = pvalues.ToString();

                // MD_edit's result picks the outcome. A value above 0 pushes the saved settings
                // through mmsqladd for the same sid, -2 shows a request-error alert, and any other
                // value shows a failure alert before returning to the list.
                int msg = MirDivisionFactory.MD_edit(md);
                if (msg > 0)
                {
                    mmsqladd(OKXRRequest.GetInt("sid", 0));
                }
                else if (msg == -2)
                {
                    Response.Write("<script>alert('分区请求异常。');location.href='aulist.aspx';</script>");
                }
                else
                {
                    Response.Write("<script>alert('添加分区失败。');location.href='aulist.aspx';</script>");
                }
            }
            else
            {
                // Add branch, also reached by copy: builds a new record from the form with the
                // same fields as the edit branch, without loading an existing one.
                MirDivisionInfo md = new MirDivisionInfo();
                md.GM_ID = UserId;
                md.MD_Name = txtgamename.Text;//分区名字
                md.MD_IP = txtgameip.Text;//分区IP
                md.MD_Port = txtgameduan.Text;
                md.MD_PassWord = txtkey.Text.Trim();
                md.MD_XY = rdtypelist.SelectedValue;
                md.MD_Type = "au";
                md.MD_NpcName = "短信元宝使者";
                md.MD_Bili = int.Parse(txtyb.Text);
                md.MD_Url = "http://";
                md.G_ID = ddlmgroup.SelectedValue;

                md.MD_Envir = txtdbname.Text.Trim() + "," + txtdbjsname.Text.Trim() + "," + dbgonggao.Text.Trim() + "," +
                    ggjftable.Text.Trim() + "," + ggjfzd.Text.Trim() + "," + txtdbport.Text.Trim() + "," + txtdbuser.Text.Trim() + "," +
                    txtdbpwd.Text.Trim();
                StringBuilder pvalues = new StringBuilder();
                pvalues.Append("10," + txt10.Text.Trim() + "|");
                pvalues.Append("20," + txt20.Text.Trim() + "|");
                pvalues.Append("30," + txt30.Text.Trim() + "|");
                pvalues.Append("50," + txt50.Text.Trim() + "|");
                pvalues.Append("100," + txt100.Text.Trim() + "|");
                pvalues.Append("150," + txt150.Text.Trim() + "|");
                pvalues.Append("200," + txt200.Text.Trim() + "|");
                pvalues.Append("300," + txt300.Text.Trim() + "|");
                pvalues.Append("500," + txt500.Text.Trim() + "|");
                pvalues.Append("1000," + txt1000.Text.Trim() + "|");
                pvalues.Append("1500," + txt1500.Text.Trim() + "|");
                pvalues.Append("2000," + txt2000.Text.Trim());
                md.MD_Encourage = pvalues.ToString();
                //充值比例 新增BankName
                string str = string.Empty;//比例字符串
                foreach (int i in Enum.GetValues(typeof(PayMentFactory.PayType)))
                {
                    str = str + i.ToString() + ",0," + Request.Form["bili" + i.ToString()] + "," + Request.Form["Ischeckok" + i.ToString()] + "|";
                }
                str = str.Substring(0, str.Length - 1);//去掉最后一个|
                md.MD_Pay = str;
                md.MD_Straus = 1;
                md.MD_BZ = txtbz.Text;

                md.MD_Time = DateTime.Now;
                // A positive result from MD_add is passed to mmsqladd as the id of the new record
                // to reload.
                int msg = MirDivisionFactory.MD_add(md);
                if (msg > 0)
                {
                    mmsqladd(msg);
                }
                else if (msg == -2)
                {
                    Response.Write("<script>alert('分区请求异常。');location.href='aulist.aspx';</script>");
                }
                else
                {

                    Response.Write("<script>alert('添加分区失败。');location.href='aulist.aspx';</script>");
                }
            }
        }
        /// <summary>
        /// Reloads the saved record by sid, so the zone server receives what was stored, and sends
        /// the same Config,password,settings message as jiance. On a -1 reply, the message tells
        /// the user to look at the payment gateway information.
        /// </summary>
        private void mmsqladd(int sid)
        {
            MirDivisionInfo mdinfo = MirDivisionFactory.GetMDbyid(sid);
            string sendbb = "Config" + "," + mdinfo.MD_PassWord + ",";
            string sendstr = sendbb + mdinfo.MD_Envir;
            string reply = TCPserver.SendConfig(mdinfo.MD_IP, int.Parse(mdinfo.MD_Port), sendstr);
            if (reply == "-1")
            {
                MessageObject.ShowRedirect("加载失败，查看充值网关信息", "aulist.aspx");
            }
            else
            {
                MessageObject.ShowRedirect("提交成功", "aulist.aspx");
            }
        }

        /// <summary>
        /// Splits the MD_Encourage text on the pipe into amount,value pairs and writes each value
        /// into the box for that amount, skipping amounts not in the list. For 10,5|2000,300 it
        /// sets txt10 to 5 and txt2000 to 300. A listed amount without a comma throws
        /// IndexOutOfRangeException on [1].
        /// </summary>
        protected void ShowEncourage(string StrEncourage)
        {
            string[] arry = StrEncourage.Split('|');
            foreach (string s in arry)
            {
                switch (s.Split(',')[0])
                {
                    case "10":
                        { txt10.Text = s.Split(',')[1]; break; }
                    case "20":
                        { txt20.Text = s.Split(',')[1]; break; }
                    case "30":
                        { txt30.Text = s.Split(',')[1]; break; }
                    case "50":
                        { txt50.Text = s.Split(',')[1]; break; }
                    case "100":
                        { txt100.Text = s.Split(',')[1]; break; }
                    case "150":
                        { txt150.Text = s.Split(',')[1]; break; }
                    case "200":
                        { txt200.Text = s.Split(',')[1]; break; }
                    case "300":
                        { txt300.Text = s.Split(',')[1]; break; }
                    case "500":
                        { txt500.Text = s.Split(',')[1]; break; }
                    case "1000":
                        { txt1000.Text = s.Split(',')[1]; break; }
                    case "1500":
                        { txt1500.Text = s.Split(',')[1]; break; }
                    case "2000":
                        { txt2000.Text = s.Split(',')[1]; break; }
                    default:
                        break;
                }
            }
        }
    }
}
