/*
 * Wraps one WinForms scroll bar, horizontal for 'X' and vertical otherwise, which is shown on and
 * removed from the menu form and forwards user scrolling to program_p. show_v adds the control and
 * hide_v removes it, also zeroing Maximum and LargeChange so the range starts empty. Scroll events
 * call scroll_x_v with the raw value or scroll_y_v with the value plus one.
 */
using System;
using System.Windows.Forms;
public class ii_scroll_l
{
    public ii_z_mt_l scroll_z_mt_p;
    ii_z_l scroll_z_p;
    private char xy_c;//'X','Y'
    public ScrollBar scroll_n;
    //=============
    public ii_scroll_l(char xy_ci, ii_z_mt_l z_mt_ni, ii_z_l z_ni)
    //=============
    {
        xy_c = xy_ci;
        scroll_z_mt_p = z_mt_ni;
        scroll_z_p = z_ni;
        if ('X' == xy_c)
        {
            scroll_n = new HScrollBar();
            // Anchoring keeps the horizontal bar along the bottom edge as the form resizes; the
            // vertical bar stays on the right edge.
            scroll_n.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
        }
        else
        {
            scroll_n = new VScrollBar();
            scroll_n.Anchor = AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
        }
        scroll_n.Scroll += new ScrollEventHandler(scroll_v);
    }
    //======
    public void show_v()
    //======
    {
        scroll_z_mt_p.menu_p.Controls.Add(scroll_n);
    }
    //======
    public void hide_v()
    //======
    {
        try
        {
            scroll_z_mt_p.menu_p.Controls.Remove(scroll_n);
            scroll_n.LargeChange = 0;
            scroll_n.Maximum = 0;
        }
        catch (Exception) { }
    }
    //==================
    public void set_value_v(int ii)
    //==================
    {
        scroll_n.Value = ii;
    }
    //=======================
    public void set_max_large_v(int max_ii, int large_ii)
    //=======================
    {
        scroll_n.Maximum = max_ii;
        scroll_n.LargeChange = large_ii;
    }
    //===========
    public int get_value()
    //===========
    {
        return scroll_n.Value;
    }
    //==========
    public int get_large()
    //==========
    {
        return scroll_n.LargeChange;
    }
    //=========
    public int get_max()
    //=========
    {
        return scroll_n.Maximum;
    }
    //============================
    private void scroll_v(object o_ni, ScrollEventArgs e_ni)
    //============================
    {
        if ('X' == xy_c)
        {
            scroll_z_mt_p.program_p.scroll_x_v(get_value());
        }
        else
        {
            // The vertical value is passed one-based, so a bar at 0 requests position 1; if that
            // call leaves sw_err at SW_ABORT_9, the menu is finished.
            scroll_z_mt_p.program_p.scroll_y_v(get_value() + 1, 2);
            if (scroll_z_p.SW_ABORT_9 == scroll_z_mt_p.sw_err)
                scroll_z_mt_p.menu_p.fin_v();
        }
    }
}
