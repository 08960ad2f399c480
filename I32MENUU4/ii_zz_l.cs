/// <summary>
/// Holds a char, decimal, double, float, int and string value together.
/// </summary>
public class ii_zz_l {
    public char c = ' ';
    public decimal d = decimal.Zero;
    public double o = 0;
    public float f = 0F;
    public int i = 0;
    public string s = "";
    public ii_zz_l() {
    }
}
