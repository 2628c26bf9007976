/*
 * Each load, postbacks included, calls PayMentFactory.PayOrder with fixed arguments. Button1
 * starts a timer that repeats every 100 ms. Its handler sends one comma-separated Pay message
 * through TCPserver.SendConfig2 to the host and port named by the CPayIP and CPayPort app
 * settings.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Timers;
namespace WebPay.Pman
{
    public class C : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Button Button1;

        /// <summary>
        /// Counter that belongs to this page instance. theout sends only while it is at most 1, so
        /// only the first tick sends, and every tick increments it.
        /// </summary>
        int i=1;

        protected void Page_Load(object sender, EventArgs e)
        {
            OKXR.Payment.PayMentFactory.PayOrder("1006110275822710",1062010071100015523,10);
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // Because AutoReset is true, Elapsed keeps firing on each interval instead of once.
            System.Timers.Timer t=new System.Timers.Timer(100);
            t.Elapsed+=new System.Timers.ElapsedEventHandler(theout);
            t.AutoReset=true;
            t.Enabled=true;
        }

        public void theout(object source,System.Timers.ElapsedEventArgs e)
        {
            
            string endstr= string.Empty;
            if(i<=1)
            {
                endstr="Pay,"+"D:\\Mirserver,"+"sampleuser1,"+i.ToString()+",2";
                AdUnion.Web.TCPserver.SendConfig2(System.Configuration.ConfigurationManager.AppSettings["CPayIP"],int.Parse(System.Configuration.ConfigurationManager.AppSettings["CPayPort"]),endstr);
            }
            i=i+1;
        }
    }
}
