/*
 * One positioned text cell (line y, column x, width length, text and brush) drawn on the menu's
 * graphics. on_paint_v draws the cell. Before drawing, it fills with the background colour any gap
 * left since the previously drawn cell. It reads that position from ii_zz_l objects supplied by
 * the caller, so calling it cell after cell in line/column order covers the background without
 * gaps. With scrolling on, the position is translated by scroll_set_b, and cells beyond the form
 * limits are skipped. set_b replaces the cell's content and repaints it at once.
 */
using System.Drawing;

public class ii_paint_l
{
  private ii_z_l        paint_z_p;
  private ii_z_mt_l     paint_z_mt_p;
  public  int           x                       = 0;
  public  int           y                       = 0;
  public  int           length                  = 0;
  public  string        data_s                  = "";
  public  string        font_s;
  /// <summary>
  /// A clone of the caller's brush, so the cell keeps its own instance.
  /// </summary>
  private Brush         Brush_n;

  public ii_paint_l(int y_ii,int x_ii,int length_ii,string data_si,string font_si,
                    Font Font_ni,Brush Brush_ni,ii_z_l z_ni,ii_z_mt_l z_mt_ni)
  {
    paint_z_p      = z_ni;
    paint_z_mt_p   = z_mt_ni;
    set_b(y_ii,x_ii,length_ii,data_si,font_si,
          Font_ni,Brush_ni);
  }

  public void on_paint_v()				// 1.
  {
    ii_zz_l     p1l           = new ii_zz_l();
    ii_zz_l     p2l           = new ii_zz_l();
    ii_zz_l     p3l           = new ii_zz_l();
    // -1 in the first state object turns off gap filling, so a lone repaint draws only the cell.
    p1l.f                     = -1;
    p2l.f                     = -1;
    p3l.f                     = -1;
    float end_xl              = -1;
    on_paint_v(paint_z_p.Graphics_n,p1l,p2l,p3l,end_xl,
               0,(float)paint_z_p.lang_x_width,(float)paint_z_p.lang_y_high,
               paint_z_p.Font_n,0,0,0);
  }

  /// <summary>
  /// The old_* objects are shared between consecutive calls: old_yy holds the line reached and
  /// old_x the pixel where the last cell ended. printer_ii 1 clips to right_fi and skips background
  /// fills.
  /// </summary>
  public void on_paint_v(Graphics Graphics_ni,ii_zz_l old_xx_f_ni,ii_zz_l old_yy_f_ni,ii_zz_l old_x_f_ni,
                         float end_x,
                         int printer_ii,float xx_fi,float yy_fi,Font Font_ni,float left_fi,
                         float top_fi, float right_fi)
  {
    ii_zz_l     ii_ixy_l        = new ii_zz_l();
    ii_zz_l     jj_ixy_l        = new ii_zz_l();
    bool        paint_l         = true;
    if(Font_ni==null)  Font_ni  = paint_z_p.Font_n;
    ii_ixy_l.i                  = x;
    jj_ixy_l.i                  = y;
    // When either scroll switch equals 1, the cell position is mapped into the scrolled view; a
    // failed mapping suppresses painting.
    if(paint_z_p.e3i_b(1,paint_z_mt_p.program_p.sw_y_scroll,
                         paint_z_mt_p.program_p.sw_x_scroll)) {
      if(!paint_z_mt_p.program_p.scroll_set_b(ii_ixy_l,jj_ixy_l)) {
        paint_l             = false;
      } else {
        if(jj_ixy_l.i>paint_z_mt_p.program_p.form_y_max) {
          // Lines beyond form_y_max are drawn only when printing and program_s is "NOT".
          if(printer_ii==0 ||
             !paint_z_p.e2s_b(paint_z_mt_p.program_p.program_s,"NOT"))
                            paint_l             = false;
        }
        if(ii_ixy_l.i>paint_z_mt_p.program_p.form_x_max) paint_l = false;
      }
    }
    if(paint_l) {
      float     one_dim_l;
      float     two_dim_l;
      if(old_xx_f_ni.f != -1) {                         // 2.
        while(true) {					// 2.1
          // Every line between the previous cell and this one is filled from the previous end to
          // end_x, then continues from x 0 on the next line.
          if(old_yy_f_ni.f < jj_ixy_l.i) {
            two_dim_l         = old_x_f_ni.f + left_fi;
            one_dim_l         = end_x - old_x_f_ni.f;
            if(printer_ii==1) {
              if(one_dim_l + two_dim_l > right_fi) {
                  one_dim_l = right_fi - two_dim_l;
              }
            } else {
              paint_z_mt_p.fill_rect_geta_v(Graphics_ni,
                        paint_z_p.Brush_nx[paint_z_p.BACKCOLOR],
                        two_dim_l,
                        yy_fi * (old_yy_f_ni.f-1) - 1 + top_fi,
                        one_dim_l,
                        yy_fi);
            }
            old_x_f_ni.f      = 0;
            old_yy_f_ni.f++;
          } else break;
        }
        // The gap on the cell's own line runs up to its left edge, if at least one pixel wide.
        // With xx 8 at column 5, the edge is 8*4-1=31; a previous end of 15 gives a 16-pixel fill.
        if(1<=(one_dim_l = xx_fi * ( ii_ixy_l.i - 1 ) - 1 - old_x_f_ni.f)) {   // 2.2
          two_dim_l           = old_x_f_ni.f + left_fi;
          if(printer_ii==1) {
            if(one_dim_l + two_dim_l > right_fi) {
                one_dim_l = right_fi - two_dim_l;
            }
          } else {
            paint_z_mt_p.fill_rect_geta_v(Graphics_ni,
                      paint_z_p.Brush_nx[paint_z_p.BACKCOLOR],
                      two_dim_l,
                      yy_fi * (old_yy_f_ni.f-1) - 1 + top_fi,
                      one_dim_l,
                      yy_fi);
          }
        }
      }
      // The cell starts at xx*(column-1)-1 and is xx*(length+1)-1 wide: column 5, length 3 and xx
      // 8 give start 31 and width 31.
      one_dim_l               = xx_fi * ( ii_ixy_l.i - 1 ) - 1  + left_fi;
      two_dim_l               = xx_fi * ( length + 1 ) - 1;
      if(printer_ii==1 && two_dim_l + one_dim_l > right_fi)
        two_dim_l             = right_fi - one_dim_l;
      // The end position is saved without the left margin for the next cell's gap fill, 62 in the
      // example above.
      old_x_f_ni.f            = xx_fi * ( ii_ixy_l.i - 1 ) - 1 +
                                xx_fi * ( length + 1 ) - 1;
      paint_z_mt_p.text_renderer_b(Graphics_ni,printer_ii,data_s,
                                   ii_ixy_l.i,jj_ixy_l.i,
                                   Font_ni,Color.Black,Brush_n,
                                   left_fi,top_fi,length,
                                   (int)xx_fi, (int)yy_fi
	                          );                    // 3.
    }
  }

  public void set_b(int y_ii,int x_ii,int length_ii,string data_si,string font_si,
                    Font Font_ni,Brush Brush_ni)
  {
    x                       = x_ii;
    y                       = y_ii;
    length                  = length_ii;
    data_s                  = data_si;
    font_s                  = font_si;
    // Clone keeps the caller free to dispose or change its brush.
    Brush_n                 = (Brush)Brush_ni.Clone();
    on_paint_v();
  }
}
