/*
 * Makes a new four-letter code on every request, stores it in Session under CCode, and sends the
 * code drawn as a small PNG.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace WebPay
{
    /// <summary>The verification-code image: four upper-case letters, kept in Session["CCode"] for the forms that ask for it.</summary>
    public class ValidateCode : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Random rnd = new Random();
            string code = "";
            // rnd.Next(26) gives 0 to 25, so each character is one of A through Z.
            for (int i = 0; i < 4; i++) code += (char)('A' + rnd.Next(26));
            // The code is stored before drawing, so the code a form later checks is the one shown
            // in this image.
            Session["CCode"] = code;
            using (Bitmap bmp = new Bitmap(60, 22))
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font font = new Font("DejaVu Sans Mono", 12, FontStyle.Bold))
            using (MemoryStream ms = new MemoryStream())
            {
                g.Clear(Color.White);
                for (int i = 0; i < 20; i++)
                    bmp.SetPixel(rnd.Next(60), rnd.Next(22), Color.LightGray);
                for (int i = 0; i < 4; i++)
                    g.DrawString(code[i].ToString(), font, Brushes.DarkBlue, 2 + i * 14, 2);
                bmp.Save(ms, ImageFormat.Png);
                // Clears any buffered page markup, so the body holds only the PNG bytes.
                Response.ClearContent();
                Response.ContentType = "image/png";
                Response.BinaryWrite(ms.ToArray());
            }
        }
    }
}
