/*
 * Handles a signed-in user's game division records: creating one, prefilling the form to copy or
 * edit one, deleting one, and pushing its settings to the division's server. Page_Load runs only
 * on the first request and picks its work from the "action" query value. On submit, btnok_Click
 * saves the division record, then mmsqladd saves its database settings, and vip syncs the advip
 * tier rows. A pipe-delimited config string is then built and sent with TCPserver.SendConfig to
 * the division's IP and port. Every branch that acts on an existing record first checks that its
 * GM_ID matches the current UserId.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AdUnion.Web;
using System.Text;
using OKXR.Common;
using OKXR.Payment;
using OKXR.Utils;

namespace WebPay.User.game
{
    public partial class MoyuAdd : UserBasePage
    {
        /// <summary>
        /// JavaScript statements built only in the copy/edit branch to fill each pay type's rate
        /// input and checkbox in the browser; it stays null on every other request.
        /// </summary>
        protected string _js;
        /// <summary>
        /// Number of PayMentFactory.PayType values, counted on the first load only; it stays 0 on
        /// postbacks because each request gets a fresh page instance.
        /// </summary>
        protected int count = 0;
        protected string paylist;
        /// <summary>
        /// The stored gamevip flag as text, set only when copying or editing; otherwise null.
        /// </summary>
        protected string vipok;

        /// <summary>
        /// Prefills the form and runs the delete and resend actions; it does nothing on postbacks,
        /// so submitted form values are not overwritten by stored ones.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                DataTable dt = GameModelFactory.GetList(" gamestatus = 1").Tables[0];

                AdUnion.Web.Mir_Group Mir_db = new AdUnion.Web.Mir_Group();
                DataTable groupdt = Mir_db.GetList("Uid=" + UserId).Tables[0];

                // The placeholder has value "0", so a submit with no group chosen saves G_ID "0".
                ddlmgroup.Items.Add(new ListItem("选择分组", "0"));

                foreach (DataRow dr in groupdt.Rows)
                {
                    ddlmgroup.Items.Add(new ListItem(dr["G_Name"].ToString(), dr["G_ID"].ToString()));
                }

                // Default IP from OKXRRequest.GetIP; copy and edit overwrite it with the stored
                // MD_IP.
                txtgameip.Text = OKXRRequest.GetIP();

                foreach (int _payType in Enum.GetValues(typeof(PayMentFactory.PayType)))
                {
                    count++;
                }
                // Copy and edit prefill the form the same way; only "edit" changes the save path
                // in btnok_Click, so a copied form is saved as a new record through MD_add.
                if (OKXRRequest.GetString("action") == "copy" || OKXRRequest.GetString("action") == "edit")
                {
                    MirDivisionInfo mdinfo = MirDivisionFactory.GetMDbyid(OKXRRequest.GetInt("sid", 0));
                    // Response.Redirect(url) ends the response, so another user's record is never
                    // loaded into the form.
                    if (mdinfo.GM_ID != UserId)
                        Response.Redirect("moyulist.aspx");

                    // FindByValue returns null when G_ID matches no item, IndexOf(null) then gives
                    // -1, and the selection is cleared.
                    ddlmgroup.SelectedIndex = ddlmgroup.Items.IndexOf(ddlmgroup.Items.FindByValue(mdinfo.G_ID.ToString()));

                    txtgamename.Text = mdinfo.MD_Name;
                    txtgameduan.Text = mdinfo.MD_Port;
                    txtkey.Text = mdinfo.MD_PassWord;
                    txtgameip.Text = mdinfo.MD_IP;
                    txtyb.Text = mdinfo.MD_Bili.ToString();
                    txtbz.Text = mdinfo.MD_BZ;
                    // Null or empty skips parsing and leaves the twelve reward boxes as they are.
                    if (mdinfo.MD_Encourage != null && mdinfo.MD_Encourage != "")
                        ShowEncourage(mdinfo.MD_Encourage);

                    // Database settings share the division's sid as their key, so the same query
                    // value loads both records.
                    mdsqlmodel mdsql = mdsqlmodelFactory.GetModel(OKXRRequest.GetInt("sid", 0));
                    txtdbname.Text = mdsql.dbname;
                    dbmoneyname.Text = mdsql.dbmoneyname;
                    txtdbuser.Text = mdsql.dbuser;
                    txtsqlport.Text = mdsql.dbport;
                    txtdbpwd.Text = mdsql.dbpass;
                    vipok = mdsql.gamevip.ToString();
                    // Fills the ten VIP tier rows of text boxes from advip.
                    setedita(OKXRRequest.GetInt("sid", 0));

                    // MD_Pay holds '|'-separated entries of "payType,status,rate,checked", as
                    // written by btnok_Click, e.g. "1,0,95,1|2,0,,".
                    string[] payArr = mdinfo.MD_Pay.Split('|');
                    int _ratio = 0;
                    foreach (string pay in payArr)
                    {
                        int.TryParse(pay.Split(',')[3], out _ratio);
                    }

                    // For each pay type, the matching entry is looked up; if several match, the
                    // last one wins, and if none does, the rate input is set empty and the
                    // checkbox unchecked.
                    foreach (int _payType in Enum.GetValues(typeof(PayMentFactory.PayType)))
                    {
                        string _paystatus = string.Empty;
                        string _isck = string.Empty;
                        string _fei = string.Empty;
                        foreach (string pay in payArr)
                        {
                            // The first field must parse as an int, or int.Parse throws.
                            if (int.Parse(pay.Split(',')[0]) == _payType)
                            {
                                _paystatus = pay.Split(',')[1];
                                _fei = pay.Split(',')[2];
                                _isck = pay.Split(',')[3];
                            }
                        }
                        // JavaScriptStringEncode escapes the stored rate so it stays inside the
                        // double-quoted JS string; for pay type 3 this targets the element with id
                        // "bili3".
                        _js += "document.getElementById(\"" + "bili" + _payType.ToString() + "\").value=\"" + HttpUtility.JavaScriptStringEncode(_fei) + "\";";
                        // Only an exact "1" in the fourth field checks the box; any other value,
                        // including a missing entry, emits false.
                        _js += "document.getElementsByName(\"" + "Ischeckok" + _payType.ToString() + "\")[0].checked=" + (_isck == "1" ? "true" : "false") + ";";
                    }
                }
                else if (OKXRRequest.GetString("action") == "del" && OKXRRequest.IsFromThisSite())
                {
                    MirDivisionInfo mdinfo = MirDivisionFactory.GetMDbyid(OKXRRequest.GetInt("sid", 0));
                    if (mdinfo.GM_ID != UserId)
                        Response.Redirect("moyulist.aspx");

                    // Deletes only after the ownership check above, because the redirect ends the
                    // request for a foreign record.
                    MirDivisionFactory.DeleteMDbyid(OKXRRequest.GetInt("sid", 0));
                    MessageObject.ShowRedirect("删除成功", "moyulist.aspx");

                }
                else if (OKXRRequest.GetString("action") == "jiazai")
                {
                    MirDivisionInfo mdinfo = MirDivisionFactory.GetMDbyid(OKXRRequest.GetInt("sid", 0));
                    if (mdinfo.GM_ID != UserId)
                        Response.Redirect("moyulist.aspx");

                    mdsqlmodel model = mdsqlmodelFactory.GetModel(OKXRRequest.GetInt("sid", 0));

                    // The config layout is
                    // "Config|password|type|ip,id,ratio|dbname,moneyname|port|user|pass|sqltype|sqlquery|"
                    // followed by the VIP part; mmsqladd builds the same layout.
                    string upstr = "Config|" + mdinfo.MD_PassWord + "|" + mdinfo.MD_Type + "|";
                    string str = upstr + mdinfo.MD_IP + "," + mdinfo.MD_Id + "," + mdinfo.MD_Bili + "|";
                    // gettovip only reads the stored advip rows, unlike vip(), which rewrites
                    // them.
                    string dwstr = str + model.dbname + "," + model.dbmoneyname + "|" + model.dbport + "|"
                                 + model.dbuser + "|" + model.dbpass + "|" + model.sqltype + "|" + model.sqlquery + "|" + gettovip(OKXRRequest.GetInt("sid", 0));

                    // MD_Port must parse as an int or int.Parse throws; a return of "-1" is
                    // treated as failure and any other value as success.
                    if (TCPserver.SendConfig(mdinfo.MD_IP, int.Parse(mdinfo.MD_Port), dwstr) == "-1")
                    {
                        MessageObject.ShowRedirect("加载npc失败，查看充值网关信息", "moyulist.aspx");
                    }

                    else
                    {
                        MessageObject.ShowRedirect("重新加载npc成功", "moyulist.aspx");
                    }
                }

            }

        }

        /// <summary>
        /// Saves the form: "edit" updates the record named by sid, while every other action,
        /// including "copy" and no action, adds a new record; both paths end in mmsqladd or a
        /// script alert.
        /// </summary>
        protected void btnok_Click(object sender, EventArgs e)
        {
            if (OKXRRequest.GetString("action") == "edit")
            {
                MirDivisionInfo md = new MirDivisionInfo();
                md = AdUnion.Web.MirDivisionFactory.GetMDbyid(OKXRRequest.GetInt("sid", 0));
                // The ownership check is repeated here because sid comes from the query string on
                // the postback too.
                if (md.GM_ID != UserId)
                {
                    Response.Redirect("moyulist.aspx");
                    return;
                }
                md.GM_ID = UserId;
                md.MD_Name = txtgamename.Text;
                md.MD_IP = txtgameip.Text;
                md.MD_Port = txtgameduan.Text;
                md.MD_PassWord = txtkey.Text.Trim();

                md.MD_Type = "moyu";

                // CheckBox1 also drives gamevip in mmsqladd and whether vip() keeps or deletes
                // advip rows; the add branch never sets MD_XY.
                if (CheckBox1.Checked)
                    md.MD_XY = "1";
                else
                    md.MD_XY = "0";
                md.MD_NpcName = "短信元宝使者";
                // An empty or non-numeric ratio makes int.Parse throw before anything is saved.
                md.MD_Bili = int.Parse(txtyb.Text);
                md.MD_Url = "http://";
                // The value is "0" when the placeholder is selected.
                md.G_ID = ddlmgroup.SelectedValue;

                string pay = string.Empty;
                // Each pay type adds "type,0,rate,checked|" from the posted bili and Ischeckok
                // fields; with types 1 and 2, bili1=95, Ischeckok1=1 and an unchecked box 2 (not
                // posted, so empty), this gives "1,0,95,1|2,0,,|".
                foreach (int _payType in Enum.GetValues(typeof(PayMentFactory.PayType)))
                {
                    pay = pay + _payType.ToString() + ",0," + Request.Form["bili" + _payType.ToString()] + "," + Request.Form["Ischeckok" + _payType.ToString()] + "|";
                }
                // Removes the trailing '|'; if PayType had no values, pay would be empty and
                // Substring(0, -1) would throw.
                pay = pay.Substring(0, pay.Length - 1);
                md.MD_Pay = pay;
                md.MD_Straus = 1;
                md.MD_BZ = txtbz.Text;
                // The timestamp is refreshed on every edit, not only on creation.
                md.MD_Time = DateTime.Now;

                // Always writes the same twelve amounts as "amount,value" pairs with no trailing
                // '|', e.g. "10,5|20,|30,|...|2000,", which ShowEncourage splits back apart;
                // values are trimmed but not validated.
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
                md.MD_Encourage = sbEncourage.ToString();

                // A positive result continues to the database settings; -2 and every other
                // non-positive result show an alert and move the browser to
                // MirDivisionManage.aspx.
                int resultid = AdUnion.Web.MirDivisionFactory.MD_edit(md);
                if (resultid > 0)
                {

                    // Edit passes the sid from the query, since that record already exists.
                    mmsqladd(OKXRRequest.GetInt("sid", 0));

                }
                else
                {
                    if (resultid == -2)
                    {
                        // Response.Write emits a script that shows the alert and then navigates;
                        // return stops any further work on this request.
                        Response.Write("<script>alert('分区请求异常。');location.href='MirDivisionManage.aspx';</script>");
                        return;
                    }

                    Response.Write("<script>alert('添加分区失败。');location.href='MirDivisionManage.aspx';</script>");
                    return;
                }
            }
            else
            {
                // Builds the same fields as the edit path, except MD_XY, on a fresh object owned
                // by the current user.
                MirDivisionInfo mdi = new MirDivisionInfo();
                mdi.GM_ID = UserId;
                mdi.MD_Name = txtgamename.Text;
                mdi.MD_IP = txtgameip.Text;
                mdi.MD_Port = txtgameduan.Text;
                mdi.MD_PassWord = txtkey.Text.Trim();
                mdi.MD_Type = "moyu";

                mdi.MD_NpcName = "短信元宝使者";
                mdi.MD_Bili = int.Parse(txtyb.Text);
                mdi.MD_Url = "http://";
                mdi.G_ID = ddlmgroup.SelectedValue;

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
                mdi.MD_Encourage = sbEncourage.ToString();

                string pay = string.Empty;
                foreach (int _payType in Enum.GetValues(typeof(PayMentFactory.PayType)))
                {
                    pay = pay + _payType.ToString() + ",0," + Request.Form["bili" + _payType.ToString()] + "," + Request.Form["Ischeckok" + _payType.ToString()] + "|";
                }
                pay = pay.Substring(0, pay.Length - 1);
                mdi.MD_Pay = pay;
                mdi.MD_Straus = 1;
                mdi.MD_BZ = txtbz.Text;
                mdi.MD_Time = DateTime.Now;
                // A positive resultid is treated as the new division's id and becomes the key for
                // its database settings and advip rows.
                int resultid = MirDivisionFactory.MD_add(mdi);
                if (resultid > 0)
                {
                    mmsqladd(resultid);
                }
                else
                {
                    if (resultid == -2)
                    {
                        Response.Write("<script>alert('分区请求异常。');location.href='MirDivisionManage.aspx';</script>");
                        return;
                    }
                    Response.Write("<script>alert('添加分区失败。');location.href='MirDivisionManage.aspx';</script>");
                    return;
                }
            }
        }
        /// <summary>
        /// Builds the VIP part of the config from stored advip rows without writing anything: "0|"
        /// when none exist, otherwise "1|" followed by "vipa,vipudta,iiexjma," for each row. For
        /// example, one row 5,1,2 gives "1|5,1,2,". The rows come in whatever order the query
        /// returns, and a NULL column adds an empty field because DBNull converts to "".
        /// </summary>
        public string gettovip(int sid)
        {
            string sql = "Select * From advip Where woooid= @woooid";
            string logstr = "0|";
            SqlParameter[] parms = new SqlParameter[]{
                Database.MakeInParam("@woooid",SqlDbType.Int,4,sid)
            };
            DataTable dt = Database.ExecuteDataset(CommandType.Text, sql, parms).Tables[0];
            if (dt.Rows.Count > 0)
            {
                logstr = "1|";
                foreach (DataRow dr in dt.Rows)
                {
                    logstr += dr["vipa"] + ",";
                    logstr += dr["vipudta"] + ",";
                    logstr += dr["iiexjma"] + ",";
                }
            }
            return logstr;
        }

        /// <summary>
        /// Saves the database settings for sid, then builds and sends the config string and
        /// redirects with the result. Both branches differ only in Update versus Add. vip(sid) runs
        /// while the string is built, so the advip rows are written before the config is sent.
        /// </summary>
        private void mmsqladd(int sid)
        {
            mdsqlmodel model = mdsqlmodelFactory.GetModel(sid);
            // The division is reread after saving so the config carries the stored MD_Id, IP, port
            // and password.
            MirDivisionInfo mdinfo = MirDivisionFactory.GetMDbyid(sid);

            // An mdid greater than zero is taken to mean a settings row already exists; otherwise
            // the returned object is filled and added, which needs GetModel to return a non-null
            // object.
            if (model.mdid > 0)
            {
                model.dbname = txtdbname.Text.Trim();
                model.dbuser = txtdbuser.Text.Trim();
                // The password is not trimmed, unlike the name and user fields, so spaces in it
                // are kept.
                model.dbpass = txtdbpwd.Text;
                model.dbport = txtsqlport.Text;
                model.mdid = sid;
                // The SQL type is always stored as "mysql"; sqlquery is not touched, so it keeps
                // whatever GetModel returned.
                model.sqltype = "mysql";
                model.dbmoneyname = dbmoneyname.Text.Trim();
                if (CheckBox1.Checked)
                {
                    model.gamevip = 1;
                }
                else
                {
                    model.gamevip = 0;
                }

                // Update runs before the config is built, so the string reflects the values just
                // saved.
                mdsqlmodelFactory.Update(model);

                string upstr = "Config|" + mdinfo.MD_PassWord + "|" + mdinfo.MD_Type + "|";
                string str = upstr + mdinfo.MD_IP + "," + mdinfo.MD_Id + "," + mdinfo.MD_Bili + "|";
                string dwstr = str + model.dbname + "," + model.dbmoneyname + "|" + model.dbport + "|"
                             + model.dbuser + "|" + model.dbpass + "|" + model.sqltype + "|" + model.sqlquery + "|" + vip(sid);

                // This uses the same port parse and "-1" failure test as the resend action.
                if (TCPserver.SendConfig(mdinfo.MD_IP, int.Parse(mdinfo.MD_Port), dwstr) == "-1")
                {
                    MessageObject.ShowRedirect("加载npc失败，查看充值网关信息", "moyulist.aspx");
                }

                else
                {
                    MessageObject.ShowRedirect("提交成功", "moyulist.aspx");
                }
            }
            else
            {
                // This fills the same fields as the update branch, with mdid set to sid so the new
                // row is tied to the division.
                if (CheckBox1.Checked)
                {
                    model.gamevip = 1;
                }
                else
                {
                    model.gamevip = 0;
                }

                model.dbname = txtdbname.Text.Trim();
                model.dbuser = txtdbuser.Text.Trim();
                model.dbmoneyname = dbmoneyname.Text.Trim();
                model.dbpass = txtdbpwd.Text;
                model.dbport = txtsqlport.Text;
                model.mdid = sid;
                model.sqltype = "mysql";

                // Add runs before the config string is built, the same order as the update branch.
                mdsqlmodelFactory.Add(model);

                string upstr = "Config|" + mdinfo.MD_PassWord + "|" + mdinfo.MD_Type + "|";
                string str = upstr + mdinfo.MD_IP + "," + mdinfo.MD_Id + "," + mdinfo.MD_Bili + "|";
                string dwstr = str + model.dbname + "," + model.dbmoneyname + "|" + model.dbport + "|"
                             + model.dbuser + "|" + model.dbpass + "|" + model.sqltype + "|" + model.sqlquery + "|"
                             + vip(sid);

                if (TCPserver.SendConfig(mdinfo.MD_IP, int.Parse(mdinfo.MD_Port), dwstr) == "-1")
                {
                    MessageObject.ShowRedirect("加载npc失败，查看充值网关信息", "moyulist.aspx");
                }

                else
                {
                    MessageObject.ShowRedirect("提交成功", "moyulist.aspx");
                }
            }

        }
        ///<summary>
        /// 设置信息
        ///</summary>
        public void setedita(int sid)
        {
            // Reads every advip row for sid and copies each row's eight columns into the text
            // boxes of one tier slot.
            string sql = "Select * From advip Where woooid= @woooid";
            SqlParameter[] parms = new SqlParameter[]{
                Database.MakeInParam("@woooid",SqlDbType.Int,4,sid)
            };
            DataTable dt = Database.ExecuteDataset(CommandType.Text, sql, parms).Tables[0];
            foreach (DataRow dr in dt.Rows)
            {
                // vipudta also chooses the slot: "1" to "10" fill that numbered row of boxes, any
                // other value is ignored, and a later row with the same value overwrites an
                // earlier one.
                switch (dr["vipudta"].ToString())
                {
                    case "1": vipa1.Text = (dr["vipa"]).ToString();
                        vipudta1.Text = (dr["vipudta"]).ToString();
                        iiexjma1.Text = (dr["iiexjma"]).ToString();
                        levela1.Text = (dr["levela"]).ToString();
                        lya1.Text = (dr["lya"]).ToString();
                        meina1.Text = (dr["meina"]).ToString();
                        tga1.Text = (dr["tga"]).ToString();
                        voa1.Text = (dr["voa"]).ToString();
                        break;
                    case "2": vipa2.Text = (dr["vipa"]).ToString();
                        vipudta2.Text = (dr["vipudta"]).ToString();
                        iiexjma2.Text = (dr["iiexjma"]).ToString();
                        levela2.Text = (dr["levela"]).ToString();
                        lya2.Text = (dr["lya"]).ToString();
                        meina2.Text = (dr["meina"]).ToString();
                        tga2.Text = (dr["tga"]).ToString();
                        voa2.Text = (dr["voa"]).ToString();
                        break;
                    case "3": vipa3.Text = (dr["vipa"]).ToString();
                        vipudta3.Text = (dr["vipudta"]).ToString();
                        iiexjma3.Text = (dr["iiexjma"]).ToString();
                        levela3.Text = (dr["levela"]).ToString();
                        lya3.Text = (dr["lya"]).ToString();
                        meina3.Text = (dr["meina"]).ToString();
                        tga3.Text = (dr["tga"]).ToString();
                        voa3.Text = (dr["voa"]).ToString();
                        break;
                    case "4": vipa4.Text = (dr["vipa"]).ToString();
                        vipudta4.Text = (dr["vipudta"]).ToString();
                        iiexjma4.Text = (dr["iiexjma"]).ToString();
                        levela4.Text = (dr["levela"]).ToString();
                        lya4.Text = (dr["lya"]).ToString();
                        meina4.Text = (dr["meina"]).ToString();
                        tga4.Text = (dr["tga"]).ToString();
                        voa4.Text = (dr["voa"]).ToString();
                        break;
                    case "5": vipa5.Text = (dr["vipa"]).ToString();
                        vipudta5.Text = (dr["vipudta"]).ToString();
                        iiexjma5.Text = (dr["iiexjma"]).ToString();
                        levela5.Text = (dr["levela"]).ToString();
                        lya5.Text = (dr["lya"]).ToString();
                        meina5.Text = (dr["meina"]).ToString();
                        tga5.Text = (dr["tga"]).ToString();
                        voa5.Text = (dr["voa"]).ToString();
                        break;
                    case "6": vipa6.Text = (dr["vipa"]).ToString();
                        vipudta6.Text = (dr["vipudta"]).ToString();
                        iiexjma6.Text = (dr["iiexjma"]).ToString();
                        levela6.Text = (dr["levela"]).ToString();
                        lya6.Text = (dr["lya"]).ToString();
                        meina6.Text = (dr["meina"]).ToString();
                        tga6.Text = (dr["tga"]).ToString();
                        voa6.Text = (dr["voa"]).ToString();
                        break;
                    case "7": vipa7.Text = (dr["vipa"]).ToString();
                        vipudta7.Text = (dr["vipudta"]).ToString();
                        iiexjma7.Text = (dr["iiexjma"]).ToString();
                        levela7.Text = (dr["levela"]).ToString();
                        lya7.Text = (dr["lya"]).ToString();
                        meina7.Text = (dr["meina"]).ToString();
                        tga7.Text = (dr["tga"]).ToString();
                        voa7.Text = (dr["voa"]).ToString();
                        break;
                    case "8": vipa8.Text = (dr["vipa"]).ToString();
                        vipudta8.Text = (dr["vipudta"]).ToString();
                        iiexjma8.Text = (dr["iiexjma"]).ToString();
                        levela8.Text = (dr["levela"]).ToString();
                        lya8.Text = (dr["lya"]).ToString();
                        meina8.Text = (dr["meina"]).ToString();
                        tga8.Text = (dr["tga"]).ToString();
                        voa8.Text = (dr["voa"]).ToString();
                        break;
                    case "9": vipa9.Text = (dr["vipa"]).ToString();
                        vipudta9.Text = (dr["vipudta"]).ToString();
                        iiexjma9.Text = (dr["iiexjma"]).ToString();
                        levela9.Text = (dr["levela"]).ToString();
                        lya9.Text = (dr["lya"]).ToString();
                        meina9.Text = (dr["meina"]).ToString();
                        tga9.Text = (dr["tga"]).ToString();
                        voa9.Text = (dr["voa"]).ToString();
                        break;
                    case "10": vipa10.Text = (dr["vipa"]).ToString();
                        vipudta10.Text = (dr["vipudta"]).ToString();
                        iiexjma10.Text = (dr["iiexjma"]).ToString();
                        levela10.Text = (dr["levela"]).ToString();
                        lya10.Text = (dr["lya"]).ToString();
                        meina10.Text = (dr["meina"]).ToString();
                        tga10.Text = (dr["tga"]).ToString();
                        voa10.Text = (dr["voa"]).ToString();
                        break;
                }
            }
        }
        /// <summary>
        /// Syncs advip with the form and returns the VIP part of the config. When CheckBox1 is
        /// unchecked, all rows for sid are deleted and it returns "0|". When it is checked, tiers 1
        /// to 10 are each updated if a row with vipudta equal to the tier exists, or inserted if
        /// not. It always appends ten triples.
        /// </summary>
        private string vip(int sid)
        {
            string str = string.Empty;

            if (!CheckBox1.Checked)
            {
                string sql = "delete advip where woooid= @woooid";
                SqlParameter[] parms = new SqlParameter[]{
                Database.MakeInParam("@woooid",SqlDbType.Int,4,sid)
            };
                Database.ExecuteNonQuery(CommandType.Text, sql, parms);
                return "0|";
            }
            else
            {
                str = "1|";
                for (int i = 1; i < 11; i++)
                {
                    // ExecuteScalar returns null only when no row matches; a row whose vipa is
                    // NULL returns DBNull, which is not null, so it counts as existing and is
                    // updated.
                    if (Database.ExecuteScalar(CommandType.Text, "Select vipa From [advip] Where woooid=" + sid + " and vipudta=" + i.ToString()) != null)
                    {
                        string sql = "UPDATE advip set woooid= @woooid,vipa= @vipa,vipudta= @vipudta,iiexjma= @iiexjma,levela= @levela,lya= @lya,meina= @meina,tga= @tga,voa= @voa where woooid= @woooid and vipudta= @vipudta";
                        SqlParameter[] parms = new SqlParameter[]{
                            Database.MakeInParam("@vipa",SqlDbType.Int,4,OKXRRequest.GetInt("vipa"+i.ToString(), 0)),
                            Database.MakeInParam("@vipudta",SqlDbType.Int,4,OKXRRequest.GetInt("vipudta"+i.ToString(), 0)),
                            Database.MakeInParam("@iiexjma",SqlDbType.Int,4,OKXRRequest.GetInt("iiexjma"+i.ToString(), 0)),
                            Database.MakeInParam("@levela",SqlDbType.Int,4,OKXRRequest.GetInt("levela"+i.ToString(), 0)),
                            Database.MakeInParam("@lya",SqlDbType.Int,4,OKXRRequest.GetInt("lya"+i.ToString(), 0)),
                            Database.MakeInParam("@meina",SqlDbType.Int,4,OKXRRequest.GetInt("meina"+i.ToString(), 0)),
                            Database.MakeInParam("@tga",SqlDbType.Int,4,OKXRRequest.GetInt("tga"+i.ToString(), 0)),
                            Database.MakeInParam("@voa",SqlDbType.Int,4,OKXRRequest.GetInt("voa"+i.ToString(), 0)),
                            Database.MakeInParam("@woooid",SqlDbType.Int,4,sid)
                    };
                        Database.ExecuteNonQuery(CommandType.Text, sql, parms);
                        // The returned text uses the raw posted values rather than the parsed
                        // ints, so vipa1=5, vipudta1=1, iiexjma1=2 appends "5,1,2," and a blank
                        // tier appends ",,,".
                        str = str + Request["vipa" + i.ToString()] + "," + Request["vipudta" + i.ToString()] + "," + Request["iiexjma" + i.ToString()] + ",";
                    }
                    else
                    {
                        // The insert takes the same nine parameters, so a new row gets the same
                        // values an update would write.
                        string sql = "insert into advip(woooid,vipa,vipudta,iiexjma,levela,lya,meina,tga,voa) values (@woooid,@vipa,@vipudta,@iiexjma,@levela,@lya,@meina,@tga,@voa)";
                        SqlParameter[] parms = new SqlParameter[]{
                            Database.MakeInParam("@vipa",SqlDbType.Int,4,OKXRRequest.GetInt("vipa"+i.ToString(), 0)),
                            Database.MakeInParam("@vipudta",SqlDbType.Int,4,OKXRRequest.GetInt("vipudta"+i.ToString(), 0)),
                            Database.MakeInParam("@iiexjma",SqlDbType.Int,4,OKXRRequest.GetInt("iiexjma"+i.ToString(), 0)),
                            Database.MakeInParam("@levela",SqlDbType.Int,4,OKXRRequest.GetInt("levela"+i.ToString(), 0)),
                            Database.MakeInParam("@lya",SqlDbType.Int,4,OKXRRequest.GetInt("lya"+i.ToString(), 0)),
                            Database.MakeInParam("@meina",SqlDbType.Int,4,OKXRRequest.GetInt("meina"+i.ToString(), 0)),
                            Database.MakeInParam("@tga",SqlDbType.Int,4,OKXRRequest.GetInt("tga"+i.ToString(), 0)),
                            Database.MakeInParam("@voa",SqlDbType.Int,4,OKXRRequest.GetInt("voa"+i.ToString(), 0)),
                            Database.MakeInParam("@woooid",SqlDbType.Int,4,sid)
                    };
                        Database.ExecuteNonQuery(CommandType.Text, sql, parms);
                        // Both branches append the same triple, so the returned string does not
                        // show whether the tier was inserted or updated.
                        str = str + Request["vipa" + i.ToString()] + "," + Request["vipudta" + i.ToString()] + "," + Request["iiexjma" + i.ToString()] + ",";
                    }
                }
                return str;
            }
        }

        /// <summary>
        /// Splits the stored reward string on '|' into "amount,value" pairs and writes each value
        /// into the box for its amount. For example, "10,5|20,|30,8" sets txt10 to "5", txt20 to ""
        /// and txt30 to "8". Unknown amounts and empty entries match no case and are skipped. A
        /// known amount with no comma after it makes strw2[1] throw IndexOutOfRangeException.
        /// </summary>
        protected void ShowEncourage(string StrEncourage)
        {
            string[] strlist;
            string strw;
            string[] strw2;
            strlist = StrEncourage.Split('|');
            for (int i = 0; i < strlist.Length; i++)
            {
                strw = strlist[i];
                strw2 = strw.Split(',');
                switch (strw2[0])
                {
                    case "10": txt10.Text = strw2[1]; break;
                    case "20": txt20.Text = strw2[1]; break;
                    case "30": txt30.Text = strw2[1]; break;
                    case "50": txt50.Text = strw2[1]; break;
                    case "100": txt100.Text = strw2[1]; break;
                    case "150": txt150.Text = strw2[1]; break;
                    case "200": txt200.Text = strw2[1]; break;
                    case "300": txt300.Text = strw2[1]; break;
                    case "500": txt500.Text = strw2[1]; break;
                    case "1000": txt1000.Text = strw2[1]; break;
                    case "1500": txt1500.Text = strw2[1]; break;
                    case "2000": txt2000.Text = strw2[1]; break;
                }
            }
        }
    }
}
