/*
 * Admin page that adds or edits a game's database settings, keyed by the gamebs query value. With
 * gamebs and type=edit it loads the GameModel into the form, and with type=del from this site it
 * deletes the record and redirects. Without gamebs it fills ddlbs with the games named in the
 * fumoney app setting that have no stored record yet. It redirects back when no such game is left.
 * btnok_Click then updates the record for gamebs or adds a new one keyed by the chosen ddlbs
 * value.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AdUnion.Web;
using OKXR.Common;
using OKXR.Utils;
namespace WebPay.Manage
{
    public class Edit_GameModel : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected DropDownList ddlbs;
        protected TextBox txtgamename;
        protected TextBox txtgamejob;
        protected DropDownList ddlsqltype;
        protected TextBox txtdbname;
        protected TextBox txtdbport;
        protected HtmlGenericControl jsqqpanle;
        protected TextBox txtsqluser;
        protected HtmlGenericControl kefu;
        protected TextBox txttablename;
        protected TextBox txtuserfield;
        protected TextBox txtmoneyfield;
        protected Button btnok;
        protected void Page_Load(object sender, EventArgs e)
        {
            Admin.chkAdmin(new int[] { 0 });
            if (!IsPostBack)
            {
                if (OKXRRequest.GetString("gamebs") != "")
                {
                    if (OKXRRequest.GetString("type") == "edit")
                    {
                        GameModel gm = GameModelFactory.GetModelbybs(OKXRRequest.GetString("gamebs"));
                        this.txtdbname.Text = gm.dbname;
                        this.txtdbport.Text = gm.dbport;
                        this.txtgamejob.Text = gm.gamejob;
                        this.txtgamename.Text = gm.gamename;
                        this.txtmoneyfield.Text = gm.moneyfield;
                        this.ddlsqltype.Text = gm.sqltype;
                        this.txtsqluser.Text = gm.dbuser;
                        this.txttablename.Text = gm.tablename;
                        this.txtuserfield.Text = gm.userfield;
                        // In edit mode the list holds just the game being edited.
                        this.ddlbs.Items.Add(new ListItem(gm.gamename, gm.gamebs));

                    }
                    else if (OKXRRequest.GetString("type") == "del" && OKXRRequest.IsFromThisSite())
                    {
                        // Delete runs on a GET with type=del from this site's list, as soon as the page loads.
                        GameModelFactory.Delete(OKXRRequest.GetString("gamebs"));

                        MessageObject.ShowRedirect("删除成功", "GameModelManage.aspx");


                    }
                }
                else 
                {
                    
                    DataTable dt=GameModelFactory.GetList("1=1").Tables[0];
                    // fumoney is a '|'-separated list of 'name,gamebs' pairs; with 'A,g1|B,g2', A
                    // and B are offered unless g1 or g2 already has a stored row.
                    string strbls = System.Configuration.ConfigurationManager.AppSettings["fumoney"];


                    foreach (string str in strbls.Split('|'))
                    {
                        
                        bool isinadd = false;
                        // Every stored row is scanned, and isinadd ends true if any row's gamebs
                        // equals the pair's second part.
                        foreach (DataRow dr in dt.Rows)
                        {
                            string gamebs = dr["gamebs"].ToString();
                            string newgamebs = str.Split(',')[1];
                            if (gamebs == newgamebs)
                            {
                                isinadd = true;

                            }
                        }
                        if (!isinadd)
                        {
                            this.ddlbs.Items.Add(new ListItem(str.Split(',')[0],str.Split(',')[1]));
                        }
                    }
                    // An empty selected value means no game was added to the list.
                    if (ddlbs.Text == "")
                    {
                        MessageObject.ShowRedirect("没有可添加游戏","GameModelManage.aspx");

                    }
                }
            }
        }
        protected void btnok_Click(object sender, EventArgs e)
        {
            // Update path: the stored record is reloaded and every form field is copied onto it,
            // while its gamebs stays as stored.
            if (OKXRRequest.GetString("gamebs") != "")
            {
                GameModel gm = GameModelFactory.GetModelbybs(OKXRRequest.GetString("gamebs"));
                gm.dbname = txtdbname.Text;
                gm.dbport = txtdbport.Text;
                gm.gamejob = txtgamejob.Text;
                gm.gamename = txtgamename.Text;
                gm.moneyfield = txtmoneyfield.Text;
                gm.sqltype = ddlsqltype.Text;
                gm.dbuser = txtsqluser.Text;
                gm.tablename = txttablename.Text;
                gm.userfield = txtuserfield.Text;
                GameModelFactory.Update(gm);
                MessageObject.ShowRedirect("修改成功", "GameModelManage.aspx");
            }
            else
            {
                
                // Add path: the new record's gamebs is taken from the selected drop-down item.
                GameModel gm = new GameModel();
                gm.dbname = txtdbname.Text;
                gm.dbport = txtdbport.Text;
                gm.gamejob = txtgamejob.Text;
                gm.gamename = txtgamename.Text;
                gm.moneyfield = txtmoneyfield.Text;
                gm.sqltype = ddlsqltype.Text;
                gm.dbuser = txtsqluser.Text;
                gm.tablename = txttablename.Text;
                gm.userfield = txtuserfield.Text;
                gm.gamebs = ddlbs.Text;
                GameModelFactory.Add(gm);
                MessageObject.ShowRedirect("添加成功", "GameModelManage.aspx");

            }
        }
    }
}
