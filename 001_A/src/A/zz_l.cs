/*
 * Bundles public char, decimal, double, float, int and string fields, starting as space, zero or
 * empty.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Web;
using System.Windows.Forms;

public class ii_zz_l {
		public char c = ' ';
		public decimal d = 0;
		public double o = 0;
		public float f = 0;
		public int i = 0;
		public string s = "";
}
