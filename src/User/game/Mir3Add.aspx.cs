/*
 * Creates, edits, copies, deletes and pushes configuration for game partitions owned by the
 * logged-in user, selected by the action and sid query values. First load fills the group list and
 * the default IP. For copy or edit it also loads the partition into the boxes and builds _js, a
 * script that sets each pay type's rate box and checkbox. Saving packs the boxes into comma- and
 * pipe-delimited strings (MD_Envir, MD_Encourage, MD_Pay) that the load path splits again, so
 * field order must match on both sides. Every branch that acts on an existing partition first
 * checks that its GM_ID equals UserId.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using AdUnion.Web;
using OKXR.Common;
using OKXR.Utils;
using System.Data;
using OKXR.Payment;
using System.Text;

namespace WebPay.User.game
{
    public partial class Mir3Add : AdUnion.Web.UserBasePage
    {
        /// <summary>
        /// This is set only on first load, to the number of PayType values, and stays 0 on
        /// postbacks.
        /// </summary>
        protected int count;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                DataTable dt = GameModelFactory.GetList(" gamestatus = 1").Tables[0];
                AdUnion.Web.Mir_Group mg = new AdUnion.Web.Mir_Group();
                // Groups are listed for the current UserId. The first item, with value "0", means
                // no group was chosen, and that value is what G_ID gets on save if left selected.
                DataTable dtg = mg.GetList("Uid=" + UserId).Tables[0];
                ddlmgroup.Items.Add(new ListItem("选择分组", "0"));
                foreach (DataRow dr in dtg.Rows)
                {
                    ddlmgroup.Items.Add(new ListItem(dr["G_Name"].ToString(), dr["G_ID"].ToString()));
                }

                // The default IP is the requester's own address, which is replaced below when a
                // partition is loaded.
                txtgameip.Text = OKXRRequest.GetIP();

                foreach (OKXR.Payment.PayMentFactory.PayType p in Enum.GetValues(typeof(OKXR.Payment.PayMentFactory.PayType)))
                {
                    count++;
                }

                //修改分区
                if (OKXRRequest.GetString("action") == "copy" || OKXRRequest.GetString("action") == "edit")
                {
                    // Copy and edit load the same way; only btnok_Click tells them apart, where
                    // copy is saved as a new partition through MD_add.
                    MirDivisionInfo model = MirDivisionFactory.GetMDbyid(OKXRRequest.GetInt("sid", 0));
                    // Response.Redirect ends the response by default, so a partition owned by
                    // another user is never filled into the form.
                    if (model.GM_ID != UserId)
                    {
                        Response.Redirect("mir3list.aspx");
                    }
                    // FindByValue returns null for an unknown group; IndexOf then gives -1, which
                    // clears the selection.
                    ddlmgroup.SelectedIndex = ddlmgroup.Items.IndexOf(ddlmgroup.Items.FindByValue(model.G_ID.ToString()));

                    txtgamename.Text = model.MD_Name;
                    txtgameduan.Text = model.MD_Port;
                    txtkey.Text = model.MD_PassWord;
                    txtgameip.Text = model.MD_IP;
                    txtyb.Text = model.MD_Bili.ToString();
                    txtbz.Text = model.MD_BZ;
                    // Encouragement data is unpacked only when present; ShowEncourage expects
                    // tier,amount pairs joined by a pipe.
                    if (model.MD_Encourage != null && model.MD_Encourage != "")
                        ShowEncourage(model.MD_Encourage);

                    // MD_Envir needs at least eight comma-separated parts, in the order
                    // btnok_Click writes them: data IP, SQL port, database name, user, password,
                    // table, game field and user field. With fewer parts, indexing throws
                    // IndexOutOfRangeException.
                    string[] MD_EnvirAry = model.MD_Envir.Split(',');
                    txtdataip.Text = MD_EnvirAry[0];
                    txtsqlport.Text = MD_EnvirAry[1];
                    txtdbname.Text = MD_EnvirAry[2];
                    txtdbuser.Text = MD_EnvirAry[3];
                    txtdbpwd.Text = MD_EnvirAry[4];
                    txtgametable.Text = MD_EnvirAry[5];
                    txtgamefield.Text = MD_EnvirAry[6];
                    txtuserfield.Text = MD_EnvirAry[7];

                    // MD_Pay is a list of four-part entries joined by a pipe: pay type number, a
                    // second value (saved as 0), rate, and checked flag.
                    string[] MD_Paystr = model.MD_Pay.Split('|');
                    foreach (string str in MD_Paystr)
                    {
                        int paystatus = 0;
                        paystatus = Int32.TryParse(str.Split(',')[3], out paystatus) ? paystatus : 0;
                    }

                    // For each PayType value, the last MD_Pay entry with that number wins; a type
                    // with no entry gets an empty rate and an unchecked box.
                    foreach (int i in Enum.GetValues(typeof(OKXR.Payment.PayMentFactory.PayType)))
                    {
                        string bili = string.Empty, Ischeckok = string.Empty, paystatus = string.Empty;
                        foreach (string str in MD_Paystr)
                        {
                            if (int.Parse(str.Split(',')[0]) == i)
                            {
                                paystatus = str.Split(',')[1];
                                bili = str.Split(',')[2];
                                Ischeckok = str.Split(',')[3];
                            }
                        }

                        // Values are passed through JavaScriptStringEncode before being quoted.
                        // The ids bili<N> and Ischeckok<N> must match the Request.Form keys read
                        // on save.
                        _js += "document.getElementById(\"bili" + i.ToString() + "\").value=\"" + HttpUtility.JavaScriptStringEncode(bili) + "\";";
                        _js += "document.getElementsByName(\"Ischeckok" + i.ToString() + "\")[0].checked=" + (Ischeckok == "1" ? "true" : "false") + ";";
                    }
                }
                else if (OKXRRequest.GetString("action") == "del" && OKXRRequest.IsFromThisSite())//删除分区
                {
                    // Deletion goes ahead only if both the owner check and IsFromThisSite pass,
                    // and it is triggered from the query string on a non-postback request.
                    if (MirDivisionFactory.GetMDbyid(OKXRRequest.GetInt("sid", 0)).GM_ID != UserId)
                    {
                        Response.Redirect("mir3list.aspx");
                    }
                    MirDivisionFactory.DeleteMDbyid(OKXRRequest.GetInt("sid", 0));

                    MessageObject.ShowRedirect("删除成功", "mir3list.aspx");
                }
                else if (OKXRRequest.GetString("action") == "jiazai") //加载分区
                {
                    MirDivisionInfo mdModel = MirDivisionFactory.GetMDbyid(OKXRRequest.GetInt("sid", 0));
                    if (mdModel.GM_ID != UserId)
                    {
                        Response.Redirect("mir3list.aspx");
                    }
                    // The payload is "Config", MD_PassWord and then the eight MD_Envir fields, so
                    // it has ten comma-separated parts when no field contains a comma.
                    string msgContent = "Config," + mdModel.MD_PassWord + ",";
                    string contentString = msgContent + mdModel.MD_Envir;
                    // int.Parse throws on a non-numeric MD_Port. A reply of "-1" is the only
                    // failure checked, and any other reply is reported as connected.
                    if (TCPserver.SendConfig(mdModel.MD_IP, int.Parse(mdModel.MD_Port), contentString) == "-1")
                    {
                        MessageObject.ShowRedirect("连接网关失败，查看充值网关信息", "mir3list.aspx");
                    }
                    else
                    {
                        MessageObject.ShowRedirect("连接成功", "mir3list.aspx");
                    }
                }

            }
        }

        /// <summary>
        /// This script text is built only when an edit or copy is loaded; it stays empty otherwise,
        /// including on every postback.
        /// </summary>
        protected string _js = string.Empty;
        protected string paylist = string.Empty;

        //添加分区
        protected void btnok_Click(object sender, EventArgs e)
        {
            // Only the edit action updates, through MD_edit; any other action, copy included,
            // inserts a new partition through MD_add.
            if (OKXRRequest.GetString("action") == "edit")
            {
                MirDivisionInfo model = new MirDivisionInfo();
                model = MirDivisionFactory.GetMDbyid(OKXRRequest.GetInt("sid", 0));
                // Ownership is checked again on save, not only on load, because sid is read again
                // from the request.
                if (model.GM_ID != UserId)
                {
                    Response.Redirect("mir3list.aspx");
                }

                // Every field is overwritten, so MD_Type, MD_NpcName, MD_Url and MD_Straus are
                // reset to the fixed values below, and MD_Time becomes the current time.
                model.GM_ID = UserId;
                model.MD_Name = txtgamename.Text;
                model.MD_IP = txtgameip.Text;
                model.MD_Port = txtgameduan.Text;
                model.MD_PassWord = txtkey.Text.Trim();
                model.MD_Type = "mir3";
                model.MD_NpcName = "短信元宝使者";
                // Int32.Parse throws on an empty or non-numeric ratio box, and nothing is saved.
                model.MD_Bili = Int32.Parse(txtyb.Text);
                model.MD_Url = "http://";
                model.G_ID = ddlmgroup.SelectedValue;
                StringBuilder sbEncourage = new StringBuilder();
                // There are twelve fixed tiers, each written as tier,amount, joined with a pipe,
                // with no pipe after the last. For example, filling only txt10 with 5 gives
                // 10,5|20,|30,| and so on up to 2000, with an empty amount.
                sbEncourage.Append("10," + txt10.Text.Trim() + "|");
                sbEncourage.Append("20," + txt20.Text.Trim() + "|");
                sbEncourage.Append("30," + txt30.Text.Trim() + "|");
                sbEncourage.Append("50," + txt50.Text.Trim() + "|");
                sbEncourage.Append("100," + txt100.Text.Trim() + "|");
                sbEncourage.Append("150," + txt150.Text.Trim() + "|");
                sbEncourage.Append("200," + txt200.Text.Trim() + "|");
                sbEncourage.Append("300," + txt300.Text.Trim() + "|");
                sbEncourage.Append("500," + txt500.Text.Trim() + "|");
                sbEncourage.Append("1000," + txt1000.Text.Trim() + "|");
                sbEncourage.Append("1500," + txt1500.Text.Trim() + "|");
                sbEncourage.Append("2000," + txt2000.Text.Trim());
                model.MD_Encourage = sbEncourage.ToString();
                // The eight fields are written in the order the load path reads them back; a comma
                // typed inside any box would shift every later field.
                model.MD_Envir = txtdataip.Text.Trim() + "," + txtsqlport.Text.Trim() + "," + txtdbname.Text.Trim() + "," + txtdbuser.Text.Trim() + ",";
                model.MD_Envir = model.MD_Envir + txtdbpwd.Text.Trim() + "," + txtgametable.Text.Trim() + "," + txtgamefield.Text.Trim() + "," + txtuserfield.Text.Trim();
                string retpay = string.Empty;

                // Each PayType value adds number,0,rate,checkbox. An unchecked box posts nothing,
                // so its fourth part is empty, and the load path treats only "1" as checked.
                foreach (int i in Enum.GetValues(typeof(OKXR.Payment.PayMentFactory.PayType)))
                {
                    retpay = retpay + i + ",0," + Request.Form["bili" + i.ToString()] + "," + Request.Form["Ischeckok" + i.ToString()] + "|";
                }
                // This drops the final pipe. It needs at least one PayType value; otherwise the
                // length is 0 and Substring throws.
                retpay = retpay.Substring(0, retpay.Length - 1);
                model.MD_Pay = retpay;
                model.MD_Straus = 1;
                model.MD_BZ = txtbz.Text;
                model.MD_Time = DateTime.Now;
                // A result above 0 means success, and -2 gets its own alert; every other value
                // shows the failure alert.
                int ret = MirDivisionFactory.MD_edit(model);
                if (ret > 0)
                {
                    Response.Write("<script>alert('修改分区成功！');location.href='mir3list.aspx';</script>");
                }
                else if (ret == -2)
                {
                    Response.Write("<script>alert('分区请求异常。');location.href='mir3list.aspx';</script>");
                }
                else
                {
                    Response.Write("<script>alert('添加分区失败。');location.href='mir3list.aspx';</script>");
                }
            }
            else
            {
                // The insert path builds the model the same way as the edit branch, without
                // loading an existing row. The two branches must stay in step because the load
                // path reads their MD_Envir, MD_Encourage and MD_Pay formats.
                MirDivisionInfo model = new MirDivisionInfo();

                model.GM_ID = UserId;
                model.MD_Name = txtgamename.Text;
                model.MD_IP = txtgameip.Text;
                model.MD_Port = txtgameduan.Text;
                model.MD_PassWord = txtkey.Text.Trim();
                model.MD_Type = "mir3";
                model.MD_NpcName = "短信元宝使者";
                model.MD_Bili = Int32.Parse(txtyb.Text);
                model.MD_Url = "http://";
                model.G_ID = ddlmgroup.SelectedValue;
                StringBuilder sbEncourage = new StringBuilder();
                sbEncourage.Append("10," + txt10.Text.Trim() + "|");
                sbEncourage.Append("20," + txt20.Text.Trim() + "|");
                sbEncourage.Append("30," + txt30.Text.Trim() + "|");
                sbEncourage.Append("50," + txt50.Text.Trim() + "|");
                sbEncourage.Append("100," + txt100.Text.Trim() + "|");
                sbEncourage.Append("150," + txt150.Text.Trim() + "|");
                sbEncourage.Append("200," + txt200.Text.Trim() + "|");
                sbEncourage.Append("300," + txt300.Text.Trim() + "|");
                sbEncourage.Append("500," + txt500.Text.Trim() + "|");
                sbEncourage.Append("1000," + txt1000.Text.Trim() + "|");
                sbEncourage.Append("1500," + txt1500.Text.Trim() + "|");
                sbEncourage.Append("2000," + txt2000.Text.Trim());
                model.MD_Encourage = sbEncourage.ToString();
                model.MD_Envir = txtdataip.Text.Trim() + "," + txtsqlport.Text.Trim() + "," + txtdbname.Text.Trim() + "," + txtdbuser.Text.Trim() + ",";
                model.MD_Envir = model.MD_Envir + txtdbpwd.Text.Trim() + "," + txtgametable.Text.Trim() + "," + txtgamefield.Text.Trim() + "," + txtuserfield.Text.Trim();
                string paystr = string.Empty;

                foreach (int i in Enum.GetValues(typeof(OKXR.Payment.PayMentFactory.PayType)))
                {
                    paystr = paystr + i + ",0," + Request.Form["bili" + i.ToString()] + "," + Request.Form["Ischeckok" + i.ToString()] + "|";
                }
                paystr = paystr.Substring(0, paystr.Length - 1);
                model.MD_Pay = paystr;
                model.MD_Straus = 1;
                model.MD_BZ = txtbz.Text;
                model.MD_Time = DateTime.Now;
                // MD_add results are read the same way as MD_edit: above 0 is success, -2 gets its
                // own alert, and anything else is failure.
                int ret = MirDivisionFactory.MD_add(model);
                if (ret > 0)
                {
                    Response.Write("<script>alert('添加分区成功！');location.href='mir3list.aspx';</script>");
                }
                else if (ret == -2)
                {
                    Response.Write("<script>alert('分区请求异常。');location.href='mir3list.aspx';</script>");
                }
                else
                {
                    Response.Write("<script>alert('添加分区失败。');location.href='mir3list.aspx';</script>");
                }
            }
        }

        /// <summary>
        /// Splits the text on the pipe and then on commas. Each known tier fills its box, unknown
        /// tiers are skipped, and a later duplicate tier overwrites an earlier one. For example,
        /// "10,5|20," sets txt10 to 5 and txt20 to empty. A known tier without a comma throws when
        /// parts[1] is read.
        /// </summary>
        protected void ShowEncourage(string StrEncourage)
        {
            string[] items;
            string[] parts;

            items = StrEncourage.Split('|');

            foreach (string item in items)
            {
                parts = item.Split(',');
                switch (parts[0])
                {
                    case "10":
                        txt10.Text = parts[1];
                        break;
                    case "20":
                        txt20.Text = parts[1];
                        break;
                    case "30":
                        txt30.Text = parts[1];
                        break;
                    case "50":
                        txt50.Text = parts[1];
                        break;
                    case "100":
                        txt100.Text = parts[1];
                        break;
                    case "150":
                        txt150.Text = parts[1];
                        break;
                    case "200":
                        txt200.Text = parts[1];
                        break;
                    case "300":
                        txt300.Text = parts[1];
                        break;
                    case "500":
                        txt500.Text = parts[1];
                        break;
                    case "1000":
                        txt1000.Text = parts[1];
                        break;
                    case "1500":
                        txt1500.Text = parts[1];
                        break;
                    case "2000":
                        txt2000.Text = parts[1];
                        break;
                    default:
                        break;
                }
            }

        }
    }
}
