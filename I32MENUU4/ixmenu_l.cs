/*
 * Windows Forms entry point that builds shared state from the command-line arguments and, when a
 * version check returns false, shows a form filled by one menu control that receives both that
 * state and this form. Closing takes two calls to close_v, because the first call only sets
 * sw_close.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

/// <summary>
/// 本体
/// </summary>

public class ixmenu_l : Form
{

    /// <summary>
    /// 共通変数取込
    /// </summary>
    private ii_menu_l menu_n;
    /// <summary>
    /// メニューを終わらせるタイミングを１メッセージ待たせる
    /// </summary>
    public int sw_close = 0;
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ixmenu_l(ii_z_l z_ni)
    {
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(ixmenu_l));
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));

        // Ｆｏｒｍ初期画面の表示
        menu_n = new ii_menu_l(z_ni, this);
        // Fill docking lets the menu control cover the whole client area.
        menu_n.Dock = System.Windows.Forms.DockStyle.Fill;

        // Using N_COLOR for red, green and blue gives a gray; a value outside 0–255 makes FromArgb
        // throw.
        this.BackColor = Color.FromArgb(z_ni.N_COLOR, z_ni.N_COLOR, z_ni.N_COLOR);
        this.Controls.Add(menu_n);   // Formに今のフォームを張り付ける
    }

    /// <summary>
    /// メインルーチン
    /// </summary>
    [STAThread]
    public static void Main(string[] arg_sxi)
    {
        // 共通変数の設定
        ii_z_l z_ni = new ii_z_l("MENU", arg_sxi);

        if (!z_ni.version_n.version_b(z_ni.s_arg_a))
        {
                // Any exception from the message loop is caught and dropped, so the program just
                // ends.
                try
                {
                    // 本体起動

                    Application.Run(new ixmenu_l(z_ni));
                }
                catch (Exception)
                {
                }
        }
    }

    /// <summary>
    /// 再描画
    /// </summary>
    public void repaint_v()
    {
        Refresh();      // 自クラス再描画
    }
    /// <summary>
    /// フォーカスを移す
    /// </summary>
    public void set_focus_v()
    {
        Focus();
    }
    /// <summary>
    /// 画面を閉じる
    /// </summary>
    public void close_v()
    {
        try
        {
            // Trace: sw_close 0 becomes -1 with the form still open; the next call sees -1 and
            // closes.
            if (sw_close == 0)
            {
                sw_close = -1;
            }
            else
            {
                Close();
            }
        }
        catch (Exception)
        {
        }
    }
}
