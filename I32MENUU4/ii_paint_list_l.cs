/*
 * Keeps a list of ii_paint_l text cells sorted by line, then column, and repaints them in that
 * order. One set of position objects is shared across the cells, so the gaps between cells and the
 * area after the last one get the background colour. add_v inserts a cell or replaces the one at
 * the same position, remove_v drops every cell of a line, and clear_v empties the list. Each new
 * or replaced cell paints itself immediately through its set_b.
 */
using System.Drawing;                             // Graphics
using System.Collections;                         // list

public class ii_paint_list_l
{
  private ii_z_l      paint_list_z_p;
  private ii_z_mt_l   paint_list_z_mt_p;
  public  ArrayList   pa_paint_a                 = new ArrayList();

  public ii_paint_list_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni)
  {
    paint_list_z_p       = z_ni;
    paint_list_z_mt_p    = z_mt_ni;
  }

  public void on_paint_v()				// 1.
  {
    // Creates a new Graphics from the menu form for each parameterless repaint.
    paint_list_z_p.Graphics_n
                         = paint_list_z_mt_p.menu_p.CreateGraphics();
    on_paint_v(paint_list_z_p.Graphics_n,0,
               (float)paint_list_z_p.lang_x_width,(float)paint_list_z_p.lang_y_high,
               paint_list_z_p.Font_n,0,0,0);
  }

  public void on_paint_v(Graphics Graphics_ni,
                         int printer_ii,float xx_fi,float yy_fi,Font Font_ni,float left_fi,float top_fi,
                         float right_fi)
  {
    ii_zz_l     l_xx_f_l        = new ii_zz_l();
    ii_zz_l     l_yy_f_l        = new ii_zz_l();
    ii_zz_l     l_x_f_l         = new ii_zz_l();
    // Right edge used for the fills: form_x_max columns of xx_fi+1 pixels.
    float       end_x_f_l       = paint_list_z_mt_p.program_p.form_x_max * (xx_fi+1);
    int		i_l;

    // The three state objects carry the last line and end position from one cell to the next.
    for(i_l=0;paint_list_z_p.count_pa_i(pa_paint_a)>i_l;i_l++) {
      paint_list_z_p.at_pa(pa_paint_a,i_l).on_paint_v(Graphics_ni,l_xx_f_l,l_yy_f_l,
              l_x_f_l,end_x_f_l,printer_ii,xx_fi,yy_fi,Font_ni,left_fi,top_fi,right_fi);
    }
    while(true) {					// Fill
      // On screen, lines from the last cell down to form_y_max are filled to the right edge;
      // printing skips this.
      if(printer_ii==0 && l_yy_f_l.f <= paint_list_z_mt_p.program_p.form_y_max) {
          paint_list_z_mt_p.fill_rect_geta_v(Graphics_ni,
                     paint_list_z_p.Brush_nx[paint_list_z_p.BACKCOLOR],
                     l_x_f_l.f+left_fi,
                     yy_fi * (l_yy_f_l.f-1) - 1 + top_fi,
                     (float)end_x_f_l-l_x_f_l.f,
                     yy_fi);
        l_x_f_l.f        = 0;
        l_yy_f_l.f++;
      } else break;
    }
     // The caret is redrawn after the background is painted.
     paint_list_z_mt_p.program_p.keyboard_n.caret_v();            // 2.
  }				// on_paint_v end

  public void remove_v(int y_ii)
  {
    int i_l;
    for(i_l=0;paint_list_z_p.count_pa_i(pa_paint_a)>i_l;i_l++) {
      if(y_ii==paint_list_z_p.at_pa(pa_paint_a,i_l).y) {
        paint_list_z_p.remove_pa_v(pa_paint_a,i_l);
        // Steps back so the item moved into the removed slot is checked too.
        i_l--;
      }
    }
  }

  public void add_v(string data_si,int y_ii,int x_ii,int length_ii,
                    string font_si,Font Font_ni,Brush Brush_ni)		// 3.
  {
    int                 ii_l;

    // Tabs become '?', then replace_rn_s is applied with '?' as well.
    data_si             = paint_list_z_p.replace_rn_s(paint_list_z_p.replace_c_s(data_si,'\t','?'),'?');

    for(ii_l=0;paint_list_z_p.count_pa_i(pa_paint_a)>ii_l;ii_l++) {
      ii_paint_l        a_l = paint_list_z_p.at_pa(pa_paint_a,ii_l);
      // Skips cells before the new position. At equal (y,x) it updates that cell; otherwise it
      // inserts before the first later cell. For example, adding (1,5) to (1,1),(1,10),(2,1)
      // inserts it at index 1.
      if( y_ii>a_l.y || (y_ii==a_l.y && x_ii>a_l.x)) {  // 3.2 >
        continue;
      } else if(y_ii==a_l.y && x_ii==a_l.x) {           // 3.2 ~
        a_l.set_b(y_ii,x_ii,length_ii,data_si,font_si,
                 Font_ni,Brush_ni);
      } else {                                          // 3.2 <
        paint_list_z_p.insert_pa_v(pa_paint_a,ii_l,a_l=new ii_paint_l(y_ii,x_ii,
                                             length_ii,data_si,font_si,
                                             Font_ni,Brush_ni,
                                             paint_list_z_p,paint_list_z_mt_p));
      }
      return;                                           // 3.2
    }
    // When every existing cell comes before the new one, it is appended at the end.
    paint_list_z_p.add_pa(pa_paint_a,new ii_paint_l(y_ii,x_ii,                // 3.1
                                          length_ii,data_si,font_si,
                                          Font_ni,Brush_ni,
                                          paint_list_z_p,paint_list_z_mt_p));
  }

  public void clear_v()						// 4.
  {
    paint_list_z_p.clear_pa_v(pa_paint_a);
  }
}
