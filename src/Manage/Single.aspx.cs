/*
 * Manages TempLabel records, each with a title, HTML content, info text and sort order. The action
 * query value picks the mode: List binds every templabel row, Add shows an empty form, and Edit
 * loads one record into the form. Saving goes through TempLabelFactory.ADD or Update and then
 * redirects back to the List view. Each mode hides the submit button it does not use.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using OKXR.Common;

using AdUnion.Web;

namespace WebPay.Manage
{
    public partial class Single : System.Web.UI.Page
    {  
        protected HtmlForm form;
        protected Panel PanelAdd;
        protected TextBox txtTitle;
        protected TextBox txtInfo;
        protected WebPay.Manage.News.Controls.HtmlEdit HtmlEdit1;
        protected TextBox txtSort;
        protected Button bt_sub;
        protected Button BtnUpdate;
        protected Panel PanelList;
        protected Repeater templabel;

        protected void Page_Load(object sender, EventArgs e)
        {
            Admin.chkAdmin(0);
            // Both submit buttons are registered with the editor on every request, postbacks
            // included, before the click handlers read GetContent.
            this.HtmlEdit1.SetControl(bt_sub);
            this.HtmlEdit1.SetControl(BtnUpdate);
            if (!IsPostBack)
            {
                // An action other than List, Add or Edit, or no action at all, changes no panel's
                // visibility.
                switch (Convert.ToString(Request.QueryString["action"]))
                {
                    case "List":
                        this.PanelList.Visible = true;
                        BindTempLabel();
                        break;
                    case "Add":
                        this.PanelAdd.Visible = true;
                        this.BtnUpdate.Visible = false;
                        break;
                    case "Edit":
                        this.PanelAdd.Visible = true;
                        Edit(OKXR.Utils.request.GetInt("id", 1));
                        this.bt_sub.Visible = false;
                        break;

                }
            }
        }

        void BindTempLabel()
        {
            this.templabel.DataSource = Database.ExecuteDataset(CommandType.Text, "select * from templabel").Tables[0];
            this.templabel.DataBind();

        }
        protected void bt_sub_Click(object sender, EventArgs e)
        {
            TempLabel tl = new TempLabel();
            tl.Title = this.txtTitle.Text;
            tl.Content = this.HtmlEdit1.GetContent;
            tl.Info = this.txtInfo.Text;
            // Int32.Parse throws on an empty or non-numeric sort value, so nothing is saved in
            // that case.
            tl.Sort = Int32.Parse(txtSort.Text);
            TempLabelFactory.ADD(tl);

            Response.Redirect("Single.aspx?action=List");
        }

        protected void BtnUpdate_Click(object sender, EventArgs e)
        {
            TempLabel tl = new TempLabel();
            // The record ID comes from the Edit URL's query string, which the postback to this
            // page still carries.
            tl.ID = OKXR.Utils.request.GetInt("id", 1);
            tl.Title = this.txtTitle.Text;
            tl.Content = this.HtmlEdit1.GetContent;
            tl.Info = this.txtInfo.Text;
            tl.Sort = Int32.Parse(txtSort.Text);
            TempLabelFactory.Update(tl);
            Response.Redirect("Single.aspx?action=List");
        }

        /// <summary>
        /// Copies the stored record into the form. The Update button later writes the edited values
        /// back under the same id.
        /// </summary>
        protected void Edit(int id)
        {
            TempLabel tl = TempLabelFactory.Get(id);
            this.txtTitle.Text = tl.Title;
            this.HtmlEdit1.GetContent = tl.Content;
            this.txtInfo.Text = tl.Info;
            this.txtSort.Text = tl.Sort.ToString();
        }


    }
}
