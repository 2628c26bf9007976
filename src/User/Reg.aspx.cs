/*
 * Registers a new user from the posted form fields when the openRegister setting is 1. The WebInfo
 * record for the request host chooses the referrer: when its ID is above 1 it goes into a cookie
 * and into Session["pid"], becomes the new user's Agent_Id, and a successful registration also
 * adds a promotion record for that site. The posted CCode must match Session["CCode"], which is
 * removed once it matches. A GET renders the registration template instead.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using OKXR.Common;
using AdUnion.Web;
using OKXR.Utils;
using WebPay.App_Code;
using System.Configuration;
using OKXR.Payment;

namespace WebPay.User
{
    public class Reg : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected HiddenField regbox;
        protected void Page_Load(object sender, EventArgs e)
        {
            WebInfo wi = WebInfoFactory.GetWebInfoBystring(OKXRRequest.GetHost());
            if (OKXR.Payment.Configuration.GetConfig().openRegister != "1")
            {
                Response.Write("<script>alert('平台暂不开放注册！');</script>");
            }
            else
            {
                // Site ID 1 is the top platform, so only other sites record a referrer id.
                if (wi.ID > 1)
                {
                    SafeCookie.SetCookie("pid", wi.ID.ToString());
                    Session["pid"] = wi.ID.ToString();
                }

                if (OKXRRequest.IsPost())
                {
                    // A missing session code means no code was issued for this session, or it has
                    // already been used.
                    if (Session["CCode"] == null)
                    {
                        Response.Write("<script>alert('验证码失效！');</script>");
                    }
                    else
                    {
                        if (Request.Form["CCode"].Trim() != Session["CCode"].ToString())
                        {
                            Response.Write("<script>alert('验证码错误！');</script>");
                        }
                        else
                        {
                            // Removed before the account is created so that each code passes for
                            // at most one attempt.
                            Session.Remove("CCode");
                            UserInfo ui = new UserInfo();


                            ui.UserName = OKXRRequest.GetString("user");
                            ui.Password = Utils.MD5(OKXRRequest.GetString("psw"));
                            ui.Email = OKXRRequest.GetString("email");
                            ui.QQ = OKXRRequest.GetString("qq");
                            ui.Tel = OKXRRequest.GetString("tel");
                            ui.PayeeName = OKXRRequest.GetString("bankname");
                            ui.Account = OKXRRequest.GetString("bankacc");
                            ui.PayeeBank = Request["slbankname"].ToString();
                            ui.Bank_Address = Request["bankadress"];
                            // The starting status comes from the register config value, and
                            // Convert.ToInt32 throws if that value is not numeric.
                            ui.Status = Convert.ToInt32(OKXR.Payment.Configuration.GetConfig().register);
                            ui.LastLoginIp = OKXRRequest.GetIP();
                            ui.LastLoginTime = DateTime.Now;
                            ui.RegTime = DateTime.Now;
                            ui.WebUrl = OKXRRequest.GetString("txtwebrul");


                            int CPADrate = 0;
                            // A missing or non-numeric CPADrate or CPSDrate setting leaves that
                            // rate at 0.
                            int.TryParse(ConfigurationManager.AppSettings["CPADrate"], out CPADrate);
                            ui.CPADrate = CPADrate;

                            int CPSDrate = 0;
                            int.TryParse(ConfigurationManager.AppSettings["CPSDrate"], out CPSDrate);
                            ui.CPSDrate = CPSDrate;
                            // Session pid is set above when the host's site ID is above 1; without
                            // it the agent id is 0.
                            if (Session["pid"] != null)
                            {
                                ui.Agent_Id = int.Parse(Session["pid"].ToString());
                            }
                            else
                            {
                                ui.Agent_Id = 0;
                            }
                            // AddUser returns the new user id, and a value of 0 or less is treated
                            // as failure.
                            int uid = UserFactory.AddUser(ui);

                            if (uid > 0)
                            {

                                //顶级平台不添加推广记录
                                WebInfo wf = WebInfoFactory.GetWebInfoBystring(OKXRRequest.GetHost());
                                if (wf.ID > 1)
                                {
                                    PromotionUserInfo puf = new PromotionUserInfo();
                                    puf.PID = wf.ID;
                                    puf.Prices = decimal.Parse("0.5");
                                    puf.RegId = uid;
                                    puf.P_Time = DateTime.Now;
                                    puf.P_Status = 1;
                                    PromotionUserFactory.Add_PU(puf);
                                }
                                // The text in the regbox field is shown as the message before the
                                // redirect to the default page.
                                MessageObject.ShowRedirect(regbox.Value, "../default.aspx");
                            }
                            else
                            {
                                MessageObject.Show("注册失败！请重试。");
                            }
                        }
                    }
                }
                else
                {
                    HtmlRegister hr = new HtmlRegister("ds");
                    hr.LoadTemplate();
                }
            }
        }
    }
}
