/*
 * Page for adding a game-server partition record owned by the current user. On first load it fills
 * the group list and checkbox list from the user's Mir_Group rows, fills the IP with the
 * requester's address, and builds game types from the "fumoney" setting. With action=copy it
 * prefills the form from an existing record after checking that the user owns it. It also lists
 * the records stored for the requester's IP. btnok_Click builds a MirDivisionInfo from the form
 * and from the per-pay-type fields posted as bili{type} and Ischeckok{type}. It refuses a
 * duplicate IP and Envir pair, inserts the record and writes a log entry, then sends a
 * comma-separated Config line over TCP to the server at that IP and port. ShowEncourage reads back
 * the tier string that btnok_Click writes.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using AdUnion.Web;
using System.Text;
using OKXR.Common;
using OKXR.Payment;

namespace WebPay.User
{
    public partial class MirDivision_add : AdUnion.Web.UserBasePage
    {
        /// <summary>
        /// Number of PayType enum values, counted on first load only; as a plain field it is not
        /// kept across postbacks.
        /// </summary>
        protected int count;
        /// <summary>
        /// JavaScript statements collected in the copy branch; stays empty otherwise.
        /// </summary>
        protected string _js = string.Empty;
        protected string paylist = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Controls are filled only on first load, so postbacks keep the user's choices in view
            // state instead of adding the items again.
            if (!IsPostBack)
            {
                AdUnion.Web.Mir_Group bll = new AdUnion.Web.Mir_Group();
                DataTable dt = bll.GetList("Uid=" + this.UserId).Tables[0];
                // Placeholder with value "0"; if it is left selected, G_ID is saved as "0".
                this.ddlmgroup.Items.Add(new ListItem("选择分组", "0"));
                foreach (DataRow item in dt.Rows)
                {
                    this.ddlmgroup.Items.Add(new ListItem(item["G_Name"].ToString(), item["G_ID"].ToString()));
                }
                foreach (DataRow item in dt.Rows)
                {
                    this.chkList.Items.Add(new ListItem(item["G_Name"].ToString(), item["G_ID"].ToString()));
                }
                this.txtgameip.Text = OKXRRequest.GetIP();
                // Expected format is "text,value|text,value", e.g. "A,1|B,2" gives two items. An
                // item without a comma throws IndexOutOfRangeException, and a missing setting
                // throws NullReferenceException.
                string fumoney = System.Configuration.ConfigurationManager.AppSettings["fumoney"];
                foreach (string item in fumoney.Split('|'))
                {
                    ddlgametype.Items.Add(new ListItem(item.Split(',')[0], item.Split(',')[1]));
                }
                foreach (int item in Enum.GetValues(typeof(PayMentFactory.PayType)))
                {
                    count++;
                }
                if (OKXRRequest.GetString("action") == "copy")
                {
                    // GetInt falls back to 0 when sid is absent or not a number.
                    AdUnion.Web.MirDivisionInfo m = AdUnion.Web.MirDivisionFactory.GetMDbyid(OKXRRequest.GetInt("sid", 0));

                    if (m.GM_ID != this.UserId)
                    {
                        // Response.Redirect with one argument ends the request, so another user's
                        // record is never copied into the form.
                        Response.Redirect("MirDivisionManage.aspx");
                    }
                    // FindByValue returns null when the record's group is not in the list, which
                    // makes the .Selected access throw.
                    ddlmgroup.Items.FindByValue(m.G_ID.ToString()).Selected = true;
                    this.txtgamename.Text = m.MD_Name;
                    this.txtgameduan.Text = m.MD_Port;
                    this.txtkey.Text = m.MD_PassWord;
                    this.txtenvir.Text = m.MD_Envir;
                    this.txtyb.Text = m.MD_Bili.ToString();
                    if (m.MD_Encourage != null && m.MD_Encourage != "")
                        ShowEncourage(m.MD_Encourage);
                    // MD_Pay entries have the form "type,flag,bili,extra", separated by '|', as
                    // built in btnok_Click.
                    string[] ds_paytypes = m.MD_Pay.Split('|');
                    foreach (string ds_pay in ds_paytypes)
                    {
                        int ds_zengbili = 0;
                        int.TryParse(ds_pay.Split(',')[3], out ds_zengbili);
                    }
                    // For each pay type, the last matching entry supplies bili; with no match,
                    // bili stays empty. Example: MD_Pay "1,0,100,5|2,0,90,0" with type 2 emits
                    // document.getElementById("bili2").value="90";.
                    foreach (int type in Enum.GetValues(typeof(PayMentFactory.PayType)))
                    {
                        var bili = string.Empty;

                        foreach (string item in ds_paytypes)
                        {
                            // int.Parse throws if the first field of an entry is not numeric.
                            if (int.Parse(item.Split(',')[0]) == type)
                            {

                                var isOK = item.Split(',')[1];
                                bili = item.Split(',')[2];
                                var zengsong = item.Split(',')[3];
                            }
                        }
                        this._js += "document.getElementById(\"bili" + type + "\").value=\"" + HttpUtility.JavaScriptStringEncode(bili) + "\";";
                    }

                }
                bindmdlist();
            }
        }
        private void bindmdlist()
        {
            // Records are joined to their owner in aduser and filtered by the requester's IP,
            // newest first.
            string sql = "select * from MirDivision inner join aduser on MirDivision.GM_ID = aduser.id where MD_IP=@MD_IP order by MD_Id desc";
            SqlParameter[] pr = 
				{
					Database.MakeInParam("@MD_IP",SqlDbType.VarChar,50,OKXRRequest.GetIP())
				};
            DataTable dstable = Database.ExecuteDataset(CommandType.Text, sql, pr).Tables[0];
            Repeater1.DataSource = dstable;
            Repeater1.DataBind();
        }
        protected void btnok_Click(object sender, EventArgs e)
        {
            AdUnion.Web.MirDivisionInfo md = new AdUnion.Web.MirDivisionInfo();
            md.GM_ID = this.UserId;
            md.MD_Name = txtgamename.Text;
            md.MD_IP = txtgameip.Text;
            md.MD_Port = txtgameduan.Text;
            md.MD_PassWord = txtkey.Text.Trim();
            // MD_XY is stored as "npcflag,ratio".
            md.MD_XY = ddlNpcFlag.SelectedValue + "," + txtExtRatio.Text.Trim();
            md.MD_BZ = txtbz.Text.Trim();
            md.MD_NpcName = "短信元宝使者";
            md.MD_Envir = txtenvir.Text;
            // int.Parse throws on empty or non-numeric text.
            md.MD_Bili = int.Parse(txtyb.Text);
            md.MD_Url = "http://";
            md.G_ID = ddlmgroup.SelectedValue;
            // ListControl.Text returns SelectedValue, so this is the value part of the chosen
            // fumoney item.
            md.MD_Type = ddlgametype.Text;
            var paytypes = string.Empty;
            foreach (int type in Enum.GetValues(typeof(PayMentFactory.PayType)))
            {
                // Example with types 1 and 2, where only bili1=100 and Ischeckok1=5 are posted:
                // "1,0,100,5|2,0,,|", and the Substring below removes the trailing '|'. A missing
                // form field adds nothing to the text.
                paytypes += type + ",0," + Request.Form["bili" + type.ToString()] + "," + Request.Form["Ischeckok" + type.ToString()] + "|";
            }
            paytypes = paytypes.Substring(0, paytypes.Length - 1);
            md.MD_Pay = paytypes;
            md.MD_Straus = 1;
            // Convert.ToDateTime uses the current culture and throws on text it cannot parse.
            md.MD_Time = Convert.ToDateTime(txtTime.Text);
            // Single quotes are doubled so the values stay inside the SQL string literals.
            var sqlWhere1 = "MD_IP = '" + md.MD_IP.Replace("'", "''") + "'";
            var sqlWhere2 = "MD_IP = '" + md.MD_IP.Replace("'", "''") + "' and MD_Envir = '" + md.MD_Envir.Replace("'", "''") + "'";
            StringBuilder str = new StringBuilder();
            // Twelve fixed amount tiers in the form "amount,value", separated by '|' with none
            // after the last; ShowEncourage parses this same layout.
            str.Append("10," + txt10.Text.Trim() + "|");
            str.Append("20," + txt20.Text.Trim() + "|");
            str.Append("30," + txt30.Text.Trim() + "|");
            str.Append("50," + txt50.Text.Trim() + "|");
            str.Append("100," + txt100.Text.Trim() + "|");
            str.Append("150," + txt150.Text.Trim() + "|");
            str.Append("200," + txt200.Text.Trim() + "|");
            str.Append("300," + txt300.Text.Trim() + "|");
            str.Append("500," + txt500.Text.Trim() + "|");
            str.Append("1000," + txt1000.Text.Trim() + "|");
            str.Append("1500," + txt1500.Text.Trim() + "|");
            str.Append("2000," + txt2000.Text.Trim());
            md.MD_Encourage = str.ToString();
            IPAdressByGmID(sqlWhere1);
            // The duplicate check uses both IP and Envir, so one IP can hold several records that
            // differ in Envir.
            if (!AdUnion.Web.MirDivisionFactory.MirExists(sqlWhere2))
            {

                //添加分区
                int result = AdUnion.Web.MirDivisionFactory.MD_add(md);
                // The log entry is written whatever MD_add returned.
                OKXR.Payment.BaseFactory.WriteLogs(Session["UserId"] + "添加分区", "MirDivisionManage", "目录：" + this.txtenvir.Text + ":mdip=" + this.txtgameip.Text + "," + OKXRRequest.GetIP(), "");
                if (result > 0)
                {
                    // Field order sent to the server: Config, envir, port, password, bili, new
                    // record ID, game type, NPC flag, extra ratio.
                    string sendstr = "Config," + md.MD_Envir + "," + md.MD_Port + "," + md.MD_PassWord + "," + md.MD_Bili + "," + result.ToString() + "," + ddlgametype.Text + "," + ddlNpcFlag.SelectedValue + "," + txtExtRatio.Text;
                    // A "-1" reply reports failure, but the record has already been inserted by
                    // then; int.Parse of the port can also throw at this point, after the insert.
                    if (TCPserver.SendConfig(md.MD_IP, int.Parse(md.MD_Port), sendstr) == "-1")
                    {
                        Response.Write("<script>alert('添加分区失败，检查防火墙或网关是否开启！');location.href='MirDivisionManage.aspx';</script>");
                    }
                    else
                    {
                        Response.Write("<script>alert('添加分区成功！');location.href='MirDivisionManage.aspx';</script>");
                    }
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
            else {
                Response.Write("<script>alert('该ip下的" + HttpUtility.JavaScriptStringEncode(md.MD_Envir) + "目录已经有分区，请修改。');location.href='MirDivisionManage.aspx'</script>");
            }

        }
        /// <summary>
        /// Returns GM_ID from the first row matching the caller's WHERE clause, or 0 when no row
        /// matches.
        /// </summary>
        public static int IPAdressByGmID(string sqlwhere)
        {
            string sql = "select GM_ID from Mirdivision where " + sqlwhere;
            Object Gmid = OKXR.Common.Database.ExecuteScalar(CommandType.Text, sql);
            if (Gmid != null)
            {
                return Convert.ToInt32(Gmid);
            }
            else
                return 0;


        }
        /// <summary>
        /// Unknown amounts are skipped. Example: "10,5|20,8" sets txt10 to "5" and txt20 to "8"; a
        /// known amount without a comma throws at strArray[1].
        /// </summary>
        protected void ShowEncourage(string StrEncourage)
        {
            //将字符串分割
            string[] strReturn = StrEncourage.Split('|');

            foreach (string str in strReturn)
            {
                //再分割
                string[] strArray = str.Split(',');

                switch (strArray[0])
                {
                    case "10":
                        txt10.Text = strArray[1];
                        break;
                    case "20":
                        txt20.Text = strArray[1];
                        break;
                    case "30":
                        txt30.Text = strArray[1];
                        break;
                    case "50":
                        txt50.Text = strArray[1];
                        break;
                    case "100":
                        txt100.Text = strArray[1];
                        break;

                    case "150":
                        txt150.Text = strArray[1];
                        break;
                    case "200":
                        txt200.Text = strArray[1];
                        break;
                    case "300":
                        txt300.Text = strArray[1];
                        break;
                    case "500":
                        txt500.Text = strArray[1];
                        break;
                    case "1000":
                        txt1000.Text = strArray[1];
                        break;
                    case "1500":
                        txt1500.Text = strArray[1];
                        break;
                    case "2000":
                        txt2000.Text = strArray[1];
                        break;

                }

            }
        }

        /// <summary>
        /// Writes one alert script for each selected group, showing its name joined directly to its
        /// ID.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {



            foreach (ListItem li in chkList.Items)
            {
                if (li.Selected)
                {
                    Response.Write("<script>alert('" + HttpUtility.JavaScriptStringEncode(li.Text + li.Value) + "');</script>");
                }
            }
        }
    
    }
} 
