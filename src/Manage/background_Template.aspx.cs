/*
 * Admin page that lists the HTML template files of one template set, where each set is a subfolder
 * of /Template. On first load ParseDirectory fills the TemplateType drop-down with the subfolder
 * names and the files of the selected set are read. TemplateType_SelectedIndexChanged runs the
 * same scan for a new choice. myType gives each file a display name, a group and a page URL. Files
 * in group 首页模板 go to replist and all others go to repSingle, and TemplatePath is set to the
 * chosen folder name.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using AdUnion.Web;

namespace WebPay.Manage
{
    public class background_Template : System.Web.UI.Page
    {
        protected HtmlForm myForm;
        protected DropDownList TemplateType;
        protected Repeater replist;
        protected Repeater repSingle;

        /// <summary>
        /// Holds the selected folder name after a first load or a selection change. On other
        /// requests it stays empty, because page fields are not kept between requests.
        /// </summary>
        public string TemplatePath = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Encrypt.PayTimeout())
            {
                Response.Write("<script>alert('该网站授权已到期！');window.location='/';</script>");
            }
            else
            {
                AdUnion.Web.Admin.chkAdmin(new int[] { 0 });
                if (!IsPostBack)
                {
                    // The drop-down must be filled before SelectedValue is read. With no
                    // subfolders SelectedValue is empty, and the scan then runs on /Template/
                    // itself.
                    ParseDirectory(Server.MapPath("/Template"));

                    string type = TemplateType.SelectedValue;
                    // No item has been chosen yet, so SelectedValue gives the first folder that
                    // was added.
                    System.IO.DirectoryInfo Folder = new System.IO.DirectoryInfo(Server.MapPath("/Template/") + type);
                    List<fileTemplate> list = new List<fileTemplate>();
                    List<fileTemplate> list2 = new List<fileTemplate>();
                    // Only *.html files directly in the folder are read, in the order GetFiles
                    // returns them.
                    foreach (System.IO.FileInfo file in Folder.GetFiles("*.html"))
                    {
                        fileTemplate _file = new fileTemplate();
                        _file.FileName = file.Name;
                        _file.TemplateColumn = type;
                        // myType is called three times with the same name. Flag 1 returns the
                        // display name, 2 returns the group, and any other value returns the URL.
                        _file.Type = myType(_file.FileName, 1);
                        _file.F_Group = myType(_file.FileName, 2);
                        _file.T_url = myType(_file.FileName, 3);
                        // Only footer.html, header.html and index.html map to 首页模板 and go to
                        // replist. The 单页模板, 新闻模板 and default 其他模板 files all go to repSingle.
                        if (_file.F_Group == "首页模板")
                        {
                            list.Add(_file);
                        }
                        else
                        {
                            list2.Add(_file);
                        }
                    }
                    Bind(list);
                    BindSingle(list2);
                    TemplatePath = type;
                }
            }
        }

        /// <summary>
        /// 绑定首页模板列表
        /// </summary>
        /// <param name="_list">列表数据</param>
        private void Bind(List<fileTemplate> _list)
        {
            replist.DataSource = _list;
            replist.DataBind();
        }

        /// <summary>
        /// 绑定单页模板列表
        /// </summary>
        /// <param name="_list">列表数据</param>
        private void BindSingle(List<fileTemplate> _list)
        {
            repSingle.DataSource = _list;
            repSingle.DataBind();
        }


        /// <summary>
        /// 模板相关项
        /// </summary>
        /// <param name="name">文件名</param>
        /// <param name="flag">取值方式</param>
        /// <returns>string文件真名</returns>
        private string myType(string name, int flag)
        {
            string mt = string.Empty;
            string fg = string.Empty;
            string tu = string.Empty;
            // The string switch matches the whole file name and counts case. For example,
            // "Index.html" falls to the default: group 其他模板 with URL ../default.aspx.
            switch (name)
            {
                case "eyagent.html":
                    mt = "代理加盟";
                    fg = "单页模板";
                    tu = "/dranelia/agent.aspx";
                    break;
                case "eycontact.html":
                    mt = "联系我们";
                    fg = "单页模板";
                    tu = "/dranelia/contact.aspx";
                    break;
                case "eydefault.html":
                    mt = "关于我们";
                    fg = "单页模板";
                    tu = "/dranelia/default.aspx";
                    break;
                case "eyjoin.html":
                    mt = "加入我们";
                    fg = "单页模板";
                    tu = "/dranelia/join.aspx";
                    break;
                case "eypartner.html":
                    mt = "合作伙伴";
                    fg = "单页模板";
                    tu = "/dranelia/partner.aspx";
                    break;
                case "footer.html":
                    mt = "网页尾部";
                    fg = "首页模板";
                    tu = "../default.aspx";
                    break;
                case "news.html":
                    mt = "新闻页面";
                    fg = "新闻模板";
                    tu = "../ReadNews.aspx";
                    break;
                case "header.html":
                    mt = "网页头部";
                    fg = "首页模板";
                    tu = "../default.aspx";
                    break;
                case "index.html":
                    mt = "首页";
                    fg = "首页模板";
                    tu = "../default.aspx";
                    break;
                case "Issue.html":
                    mt = "常见问题";
                    fg = "单页模板";
                    tu = "../Issue.aspx";
                    break;
                case "join.html":
                    mt = "注册协议";
                    fg = "单页模板";
                    tu = "../join.aspx";
                    break;
                case "Order.html":
                    mt = "订单查询";
                    fg = "单页模板";
                    tu = "../OrderSearch.aspx";
                    break;
                case "QQTemplate.html":
                    mt = "QQ联系";
                    fg = "单页模板";
                    tu = "../default.aspx";
                    break;
                case "reg.html":
                    mt = "用户注册";
                    fg = "单页模板";
                    tu = "/user/reg.aspx";
                    break;
                case "Settlement.html":
                    mt = "结算比例";
                    fg = "单页模板";
                    tu = "../Settlement.aspx";
                    break;
                default:
                    mt = "用户模板";
                    fg = "其他模板";
                    tu = "../default.aspx";
                    break;
            }
            if (flag == 1)
            {
                return mt;
            }
            else if (flag == 2)
            {
                return fg;
            }
            else
            {
                return tu;
            }
        }

        /// <summary>
        /// 获取多套模板
        /// </summary>
        /// <param name="path">遍历文件夹路径</param>
        private void ParseDirectory(string path)
        {
            System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(path);
            // Only the direct subfolders of path are added, in the order GetDirectories returns
            // them.
            foreach (System.IO.DirectoryInfo sib in dir.GetDirectories())
            {
                TemplateType.Items.Add(sib.ToString());
            }
        }

        /// <summary>
        /// Runs the same scan as the first load in Page_Load, for the newly chosen folder, and
        /// binds both repeaters again. A change to the scan has to be made in both places to keep
        /// them the same.
        /// </summary>
        protected void TemplateType_SelectedIndexChanged(object sender, EventArgs e)
        {
            string type = TemplateType.SelectedValue;
            System.IO.DirectoryInfo Folder = new System.IO.DirectoryInfo(Server.MapPath("/Template/") + type);
            List<fileTemplate> list = new List<fileTemplate>();
            List<fileTemplate> list2 = new List<fileTemplate>();
            foreach (System.IO.FileInfo file in Folder.GetFiles("*.html"))
            {
                fileTemplate _file = new fileTemplate();
                _file.FileName = file.Name;
                _file.TemplateColumn = type;
                _file.Type = myType(_file.FileName, 1);
                _file.F_Group = myType(_file.FileName, 2);
                _file.T_url = myType(_file.FileName, 3);
                if (_file.F_Group == "首页模板")
                {
                    list.Add(_file);
                }
                else
                {
                    list2.Add(_file);
                }
            }
            Bind(list);
            BindSingle(list2);
            TemplatePath = type;
        }
    }
}
