/*
 * Lets a logged-in user create, copy, edit or delete a division record chosen by the action and
 * sid query values, or push that record's configuration to its server. The first load fills the
 * group list with the user's own groups. For copy or edit it also copies the stored record into
 * the form, splitting its packed comma and bar strings back into fields and emitting _js to set
 * the per-payment-type inputs. Each action that reads a stored record first redirects to
 * zxlist.aspx unless its GM_ID is the current user. btnok_Click packs the form back into those
 * strings and updates the record when action is edit; otherwise, copy included, it adds a new one.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AdUnion.Web;
using OKXR.Common;
using OKXR.Utils;
using OKXR.Payment;
using System.Text;
namespace WebPay.User.game
{
    public partial class ZxAdd : UserBasePage
    {
        /// <summary>
        /// Collects JavaScript statements, one pair per payment type, that set the bili inputs and
        /// Ischeckok boxes from the stored record; it stays empty unless action is copy or edit.
        /// </summary>
        protected string _js = string.Empty;
        protected string paylist = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                DataTable dtGame = GameModelFactory.GetList(" gamestatus = 1").Tables[0];
                //分组
                AdUnion.Web.Mir_Group group = new AdUnion.Web.Mir_Group();
                // Only the current user's groups are listed, after a "0" placeholder that stays
                // selected when no group is chosen.
                DataTable dtGroup = group.GetList("Uid=" + this.UserId).Tables[0];
                this.ddlmgroup.Items.Add(new ListItem("选择分组", "0"));
                foreach (DataRow dr in dtGroup.Rows)
                {
                    this.ddlmgroup.Items.Add(new ListItem(dr["G_Name"].ToString(), dr["G_ID"].ToString()));
                }
                // A new record defaults the server address to the requesting client's IP; copy and
                // edit overwrite it with the stored MD_IP.
                this.txtgameip.Text = OKXRRequest.GetIP();
                //计数支付方式数量
                IEnumerator enums = System.Enum.GetValues(typeof(PayMentFactory.PayType)).GetEnumerator();
                // Leaves count equal to the number of PayType values; count is protected so the
                // page markup can read it.
                while (enums.MoveNext())
                {
                    PayMentFactory.PayType payType = (PayMentFactory.PayType)enums.Current;
                    count++;
                }

                //判断动作
                if (OKXRRequest.GetString("action") == "copy" || OKXRRequest.GetString("action") == "edit")
                {
                    AdUnion.Web.MirDivisionInfo _mirdivision = AdUnion.Web.MirDivisionFactory.GetMDbyid(OKXRRequest.GetInt("sid", 0));
                    // Response.Redirect ends the request here by default, so a record belonging to
                    // another user never reaches the form.
                    if (_mirdivision.GM_ID != this.UserId) Response.Redirect("zxlist.aspx");
                    // If the stored G_ID is not in the list, FindByValue gives null and IndexOf
                    // gives -1. The selection is then cleared, so the first item shows.
                    this.ddlmgroup.SelectedIndex = this.ddlmgroup.Items.IndexOf(this.ddlmgroup.Items.FindByValue(_mirdivision.G_ID.ToString()));
                    this.txtgamename.Text = _mirdivision.MD_Name;
                    this.txtgameduan.Text = _mirdivision.MD_Port;
                    this.txtkey.Text = _mirdivision.MD_PassWord;
                    this.txtgameip.Text = _mirdivision.MD_IP;
                    this.txtyb.Text = _mirdivision.MD_Bili.ToString();
                    this.txtbz.Text = _mirdivision.MD_BZ;
                    // Only a non-empty MD_Encourage is unpacked, so the twelve amount boxes stay
                    // empty for records without one.
                    if (_mirdivision.MD_Encourage != null && _mirdivision.MD_Encourage != "") ShowEncourage(_mirdivision.MD_Encourage);
                    // MD_Envir holds eleven comma-separated values in the order btnok_Click writes
                    // them. Fewer values make the indexing below throw, and a comma inside any
                    // value shifts every later field.
                    string[] envir = _mirdivision.MD_Envir.Split(',');
                    this.txtdataip.Text = envir[0];
                    this.txtsqlport.Text = envir[1];
                    this.txtdbname.Text = envir[2];
                    this.txtdbuser.Text = envir[3];
                    this.txtdbpwd.Text = envir[4];
                    this.txtgametable.Text = envir[5];
                    this.txtgamefield.Text = envir[6];
                    this.txtuserfield.Text = envir[7];

                    this.txtquid.Text = envir[8];
                    this.txtqtable.Text = envir[9];
                    this.txtquname.Text = envir[10];

                    //游戏充值支付方式
                    string[] paylist = _mirdivision.MD_Pay.Split('|');
                    foreach (string s in paylist)
                    {
                        int pvalue = 0;
                        int.TryParse(s.Split(',')[3], out pvalue);
                    }
                    //输出配置 
                    foreach (int type in System.Enum.GetValues(typeof(PayMentFactory.PayType)))
                    {
                        string bili = string.Empty, paystatus = string.Empty, ischeck = string.Empty;
                        foreach (string s in paylist)
                        {
                            // Each entry whose first part equals the type supplies its values,
                            // with the last match winning. A type with no entry keeps empty
                            // strings, so its bili box is blanked and its box unchecked.
                            if (int.Parse(s.Split(',')[0]) == type)
                            {
                                paystatus = s.Split(',')[1];
                                bili = s.Split(',')[2];
                                ischeck = s.Split(',')[3];
                            }
                        }
                        // JavaScriptStringEncode escapes the stored bili text so quotes in it
                        // cannot end the string literal in the emitted script.
                        _js += "document.getElementById(\"bili" + type.ToString() + "\").value=\"" + HttpUtility.JavaScriptStringEncode(bili) + "\";";
                        _js += "document.getElementsByName(\"Ischeckok" + type.ToString() + "\")[0].checked=" + (ischeck == "1" ? "true" : "false") + ";";


                    }
                }
                else if (OKXRRequest.GetString("action") == "del" && OKXRRequest.IsFromThisSite())
                {
                    AdUnion.Web.MirDivisionInfo _mirdivision = AdUnion.Web.MirDivisionFactory.GetMDbyid(OKXRRequest.GetInt("sid", 0));
                    if (_mirdivision.GM_ID != this.UserId) Response.Redirect("zxlist.aspx");
                    AdUnion.Web.MirDivisionFactory.DeleteMDbyid(OKXRRequest.GetInt("sid", 0));
                    MessageObject.ShowRedirect("删除成功", "zxlist.aspx");
                }
                else if (OKXRRequest.GetString("action") == "jiazai")
                {
                    AdUnion.Web.MirDivisionInfo _mirdivision = AdUnion.Web.MirDivisionFactory.GetMDbyid(OKXRRequest.GetInt("sid", 0));
                    if (_mirdivision.GM_ID != this.UserId) Response.Redirect("zxlist.aspx");
                    
                    // The gateway receives "Config", MD_PassWord and the eleven MD_Envir values as
                    // one comma-joined string, sent to MD_IP on port MD_Port. A reply of "-1"
                    // counts as a failed connection; anything else counts as success.
                    string sendstr = "Config" + "," + _mirdivision.MD_PassWord + "," + _mirdivision.MD_Envir;
                    // int.Parse throws when the stored MD_Port is not a number.
                    string reply = AdUnion.Web.TCPserver.SendConfig(_mirdivision.MD_IP, int.Parse(_mirdivision.MD_Port), sendstr);
                    if (reply == "-1")
                    {
                        MessageObject.ShowRedirect("连接网关失败，查看充值网关信息", "zxlist.aspx");
                    }
                    else
                    { MessageObject.ShowRedirect("连接成功", "zxlist.aspx"); }
                }
            }
        }

        /// <summary>
        /// Only action=edit updates the record named by sid; every other action, copy included,
        /// adds a new record owned by the current user.
        /// </summary>
        protected void btnok_Click(object sender, EventArgs e)
        {
            if (OKXRRequest.GetString("action") == "edit")
            {
                AdUnion.Web.MirDivisionInfo _md = new AdUnion.Web.MirDivisionInfo();
                _md = AdUnion.Web.MirDivisionFactory.GetMDbyid(OKXRRequest.GetInt("sid", 0));
                // The stored record is reloaded and checked again on submit, so an edit posted for
                // another user's sid is redirected before any change.
                if (_md.GM_ID != this.UserId) Response.Redirect("zxlist.aspx");
                _md.GM_ID = this.UserId;
                _md.MD_Name = txtgamename.Text;
                _md.MD_IP = txtgameip.Text;
                _md.MD_Port = txtgameduan.Text;
                _md.MD_PassWord = txtkey.Text.Trim();
                _md.MD_Type = "zx";
                _md.MD_NpcName = "短信元宝使者";
                _md.MD_Bili = int.Parse(txtyb.Text);
                _md.MD_Url = "http://";
                _md.G_ID = this.ddlmgroup.SelectedValue;

                //发送金额设置方式
                StringBuilder sbjine = new StringBuilder();
                // MD_Encourage is packed as twelve "amount,value" pairs joined by "|", from 10 up
                // to 2000; ShowEncourage reads the same format back.
                sbjine.Append("10," + txt10.Text.Trim() + "|");
                sbjine.Append("20," + txt20.Text.Trim() + "|");
                sbjine.Append("30," + txt30.Text.Trim() + "|");
                sbjine.Append("50," + txt50.Text.Trim() + "|");
                sbjine.Append("100," + txt100.Text.Trim() + "|");
                sbjine.Append("150," + txt150.Text.Trim() + "|");
                sbjine.Append("200," + txt200.Text.Trim() + "|");
                sbjine.Append("300," + txt300.Text.Trim() + "|");
                sbjine.Append("500," + txt500.Text.Trim() + "|");
                sbjine.Append("1000," + txt1000.Text.Trim() + "|");
                sbjine.Append("1500," + txt1500.Text.Trim() + "|");
                sbjine.Append("2000," + txt2000.Text.Trim());
                
                //需要发送的金额倍数
                _md.MD_Encourage = sbjine.ToString();

                //数据库信息
                _md.MD_Envir = txtdataip.Text.Trim() + "," + txtsqlport.Text.Trim() + "," + txtdbname.Text.Trim() + "," + txtdbuser.Text.Trim() + ",";
                // The eleven database fields are joined with commas in the order Page_Load reads
                // them back as envir[0] to envir[10].
                _md.MD_Envir = _md.MD_Envir + txtdbpwd.Text.Trim() + "," + txtgametable.Text.Trim() + "," + txtgamefield.Text.Trim() + ",";
                _md.MD_Envir = _md.MD_Envir + txtuserfield.Text.Trim() + "," + txtquid.Text.Trim() + "," + txtqtable.Text.Trim() + "," + txtquname.Text.Trim();


                string str = string.Empty;
                //循环现实支持的支付方式
                foreach (int type in System.Enum.GetValues(typeof(PayMentFactory.PayType)))
                {
                    // Adds one "type,0,bili,ischeck" entry per PayType value, each ending in "|".
                    // An unchecked box posts no field, so Request.Form gives null and that part is
                    // empty. With two types numbered 1 and 2, ratios 100 and 90, and only the
                    // first box checked with value 1, str is "1,0,100,1|2,0,90,|" before trimming.
                    str = str + type.ToString() + ",0," + Request.Form["bili" + type.ToString()] + "," + Request.Form["Ischeckok" + type.ToString()]+"|";
                }

                // Drops the final "|" so the string splits into exactly one entry per type; with
                // no PayType values str would be empty and Substring would throw.
                str = str.Substring(0, str.Length - 1);
                _md.MD_Pay = str;
                _md.MD_Straus = 1;
                _md.MD_BZ = this.txtbz.Text;
                _md.MD_Time=DateTime.Now;
                int result = AdUnion.Web.MirDivisionFactory.MD_edit(_md);
                // A positive result is success and -2 gets its own message; each alert is written
                // as an inline script that then navigates away.
                if (result > 0)
                {
                    Response.Write("<script>alert('修改分区成功！');location.href='zxlist.aspx';</script>");
                }
                else if (result == -2)
                {
                    Response.Write("<script>alert('分区请求异常。');location.href='MirDivisionManage.aspx';</script>");
                }
                else
                {
                    Response.Write("<script>alert('添加分区失败。');location.href='MirDivisionManage.aspx';</script>");
                }

            }
            else
            {
                // Uses the same packing as the edit branch, but on a fresh record owned by the
                // current user, saved with MD_add.
                AdUnion.Web.MirDivisionInfo _md = new AdUnion.Web.MirDivisionInfo();
                _md.GM_ID = this.UserId;
                _md.MD_Name = txtgamename.Text;
                _md.MD_IP = txtgameip.Text;
                _md.MD_Port = txtgameduan.Text;
                _md.MD_PassWord = txtkey.Text.Trim();
                _md.MD_Type = "zx";
                _md.MD_NpcName = "短信元宝使者";
                _md.MD_Bili = int.Parse(txtyb.Text);
                _md.MD_Url = "http://";
                _md.G_ID = ddlmgroup.SelectedValue;

                //发送金额设置方式
                StringBuilder sbjine = new StringBuilder();
                sbjine.Append("10," + txt10.Text.Trim() + "|");
                sbjine.Append("20," + txt20.Text.Trim() + "|");
                sbjine.Append("30," + txt30.Text.Trim() + "|");
                sbjine.Append("50," + txt50.Text.Trim() + "|");
                sbjine.Append("100," + txt100.Text.Trim() + "|");
                sbjine.Append("150," + txt150.Text.Trim() + "|");
                sbjine.Append("200," + txt200.Text.Trim() + "|");
                sbjine.Append("300," + txt300.Text.Trim() + "|");
                sbjine.Append("500," + txt500.Text.Trim() + "|");
                sbjine.Append("1000," + txt1000.Text.Trim() + "|");
                sbjine.Append("1500," + txt1500.Text.Trim() + "|");
                sbjine.Append("2000," + txt2000.Text.Trim());
                
                //需要发送的金额倍数
                _md.MD_Encourage = sbjine.ToString();

                //数据库信息
                _md.MD_Envir = txtdataip.Text.Trim() + "," + txtsqlport.Text.Trim() + "," + txtdbname.Text.Trim() + "," + txtdbuser.Text.Trim() + ",";
                _md.MD_Envir = _md.MD_Envir + txtdbpwd.Text.Trim() + "," + txtgametable.Text.Trim() + "," + txtgamefield.Text.Trim() + ",";
                _md.MD_Envir = _md.MD_Envir + txtuserfield.Text.Trim() + "," + txtquid.Text.Trim() + "," + txtqtable.Text.Trim() +"," + txtquname.Text.Trim();


                string str = string.Empty;
                //循环现实支持的支付方式
                foreach (int type in System.Enum.GetValues(typeof(PayMentFactory.PayType)))
                {
                    str = str + type.ToString() + ",0," + Request.Form["bili" + type.ToString()] + "," + Request.Form["Ischeckok" + type.ToString()] + "|";
                }

                str = str.Substring(0, str.Length - 1);
                _md.MD_Pay = str;

                _md.MD_Straus = 1;
                _md.MD_BZ = this.txtbz.Text;
                _md.MD_Time = DateTime.Now;
                int result = AdUnion.Web.MirDivisionFactory.MD_add(_md);
                if (result > 0)
                {
                    Response.Write("<script>alert('添加分区成功！');location.href='zxlist.aspx';</script>");
                }
                else if (result == -2)
                {
                    Response.Write("<script>alert('分区请求异常。');location.href='MirDivisionManage.aspx';</script>");
                }
                else
                {
                    Response.Write("<script>alert('添加分区失败。');location.href='MirDivisionManage.aspx';</script>");
                }
            }        
        }

        /// <summary>
        /// Filled only on the first load; on postbacks it stays 0.
        /// </summary>
        protected int count = 0;


        /// <summary>
        /// Splits the "|"-separated pairs built in btnok_Click and puts each value into the box for
        /// its amount. Pairs with other amounts are ignored, and a pair without a comma makes
        /// parts[1] throw.
        /// </summary>
        protected void ShowEncourage(string StrEncourage)
        {
            string[] items = StrEncourage.Split('|');

            foreach (string encourage in items)
            {
                string[] parts = encourage.Split(',');
                switch (parts[0])
                {
                    case "10":
                        this.txt10.Text = parts[1];
                        break;
                    case "20":
                        this.txt20.Text = parts[1];
                        break;
                    case "30":
                        this.txt30.Text = parts[1];
                        break;
                    case "50":
                        this.txt50.Text = parts[1];
                        break;
                    case "100":
                        this.txt100.Text = parts[1];
                        break;
                    case "150":
                        this.txt150.Text = parts[1];
                        break;
                    case "200":
                        this.txt200.Text = parts[1];
                        break;
                    case "300":
                        this.txt300.Text = parts[1];
                        break;
                    case "500":
                        this.txt500.Text = parts[1];
                        break;
                    case "1000":
                        this.txt1000.Text = parts[1];
                        break;
                    case "1500":
                        this.txt1500.Text = parts[1];
                        break;
                    case "2000":
                        this.txt2000.Text = parts[1];
                        break;
                  
                }
            }

        }
    }
}
