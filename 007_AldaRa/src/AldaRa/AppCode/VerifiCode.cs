using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using TalraRa.BeltedorModel;

namespace AldaRa.AppCode
{
    /// <summary>
    /// The picture captcha: yzm.aspx draws the code and keeps it in the session key CallalorYzm;
    /// forms that ask for it are checked with DoVerifiUserOk.
    /// </summary>
    public class VerifiCode
    {
        private const string CodeChars = "23456789ABCDEFGHJKLMNPQRSTUVWXYZ";
        private static readonly Random Rnd = new Random();

        /// <summary>A random code of the given length (digits and capitals that are easy to tell apart).</summary>
        public string CreateRandomCode(int CodeCount)
        {
            char[] Code = new char[CodeCount];
            lock (Rnd)
            {
                for (int i = 0; i < CodeCount; i++)
                {
                    Code[i] = CodeChars[Rnd.Next(CodeChars.Length)];
                }
            }
            return new string(Code);
        }

        /// <summary>Writes the code as a PNG picture with some noise to the response.</summary>
        public static void CreateImage(string CheckCode)
        {
            int Width = CheckCode.Length * 16 + 12;
            using (Bitmap Image = new Bitmap(Width, 26))
            using (Graphics G = Graphics.FromImage(Image))
            using (Font F = new Font("Arial", 14, FontStyle.Bold))
            using (MemoryStream Ms = new MemoryStream())
            {
                G.Clear(Color.White);
                lock (Rnd)
                {
                    for (int i = 0; i < 12; i++)
                    {
                        G.DrawLine(Pens.Silver, Rnd.Next(Width), Rnd.Next(26), Rnd.Next(Width), Rnd.Next(26));
                    }
                    for (int i = 0; i < CheckCode.Length; i++)
                    {
                        G.DrawString(CheckCode[i].ToString(), F, Brushes.DarkBlue, 6 + i * 16, Rnd.Next(0, 4));
                    }
                }
                G.DrawRectangle(Pens.Gray, 0, 0, Width - 1, 25);
                Image.Save(Ms, ImageFormat.Png);
                HttpResponse Response = HttpContext.Current.Response;
                Response.ClearContent();
                Response.ContentType = "image/png";
                Response.BinaryWrite(Ms.ToArray());
            }
        }

        /// <summary>Stops the request with a message when the posted CallalorYzm is not the session's code.</summary>
        public static void DoVerifiUserOk()
        {
            HdhVerifiCode.DoVerifiUserOk();
        }
    }
}
