/*
 * Lays out program_p.da_data_a on a character grid: it sets each item's line and column, queues
 * markers, rules and titles into paint_list_n, and updates program_p's form size, scroll settings
 * and click band. A state machine on step_i drives it: step 1 builds columns with titles staggered
 * on up to six rows above the data, step 2 flows each title and field across wrapped rows, and 9
 * ends. Step 1 hands over to step 2 when a row is too wide and can't scroll, and step 2 can rerun
 * step 1 with C_SCROLL_14 set. sw_resize_b reaches program_p only at the end.
 */
using System;

public class ii_format_l
{
    private ii_z_l z_p;
    private ii_z_mt_l z_mt_p;
    
    public ii_format_l(ii_z_l z_ni,ii_z_mt_l z_mt_ni)
    {
        z_p = z_ni;
        z_mt_p = z_mt_ni;
    }
    public int format()
    {
        int error_i = 0;
        int j;
        int x = 0;
        int count2_i;
        int cnt2 = 0;
        int count3_i = 0;
        int i2 = 0,line_cnt2,y2 = 0;
        int i,cnt0; 
        int cnt,cnt1,cnt3;
        int title_column_i;
        int line_save_i = 0,column_save_i = 0;
        int step_i,repeat_i;
        String blank_s,line_s,mark1_s,mark2_s;
        bool sw_resize_b = false;
        ii_data_l data3_p,scroll_data_p;
        // Next free column on each of the six title rows, index 0 highest and index x nearest the
        // data; a title may only start at or after its row's value.
        int[] line_occuped_nx = new int[6];
    
        // cnt3 is 0 only until the first pass of the step-1 paint loop or the step-2 item loop
        // ends; it gates the one-time column_occurs setup and, in step 2, whether labels and rules
        // are painted.
        cnt3 = 0;

        step_i = 1;
        // Each outer pass redoes the layout from the resets below; step 2 can send control back
        // here with step_i 1, and both steps finish by setting 9.
        while (step_i != 9)
        {

        error_i = 0;
        line_cnt2 = 0;
        count2_i = 0;
        count3_i = 0;
        line_save_i = 0;
        column_save_i = 0;
        cnt2 = 0;
        cnt1 = 0;
        cnt0 = 1;
        sw_resize_b = false;
        mark1_s = "";
        mark2_s = "";
        line_s = "";
        cnt = 0;
        data3_p = z_p.at_da(z_mt_p.program_p.da_data_a,cnt);
        data3_p.filler = 1;
        // i is the height of the click-set band: 0 when click_set_bottom is -1, else bottom - top
        // + 1 (top 3, bottom 5 gives 3); it shifts every row computed later.
        if (z_mt_p.program_p.click_set_bottom == -1) 
           i = 0;
       else   
           i = (z_mt_p.program_p.click_set_bottom - 
           z_mt_p.program_p.click_set_top) + 1;
        
        // Item 0 is a leading marker column with one filler: 12 wide for INPUT programs, 1 wide
        // titled "*" when CONTROL_IX[C_0] is set, otherwise zero width so later loops skip it.
        if (z_p.e2s_b(z_mt_p.program_p.program_s,"INPUT") == true)
        {
            data3_p.length0 = 12;
            data3_p.length1 = 12;
            data3_p.title_s = "MESSAGE    *";
        }
        else 
        {
            data3_p.title_s = "";
            if (z_mt_p.program_p.CONTROL_IX[z_mt_p.program_p.C_0] != 0)
            {
                data3_p.length0 = 1;
                data3_p.length1 = 1;
                data3_p.title_s = "*";
            }
            else 
            {
                data3_p.length0 = 0;
                data3_p.length1 = 0;
            }
        }

        // Each title is run through edit_b once per outer pass and replaced by the text left in
        // the ii_zz_l holder.
        cnt = 0;
        while (z_p.count_da_i(z_mt_p.program_p.da_data_a) > cnt)
        { 
            data3_p = z_p.at_da(z_mt_p.program_p.da_data_a,cnt);
            ii_zz_l temp0_zz = new ii_zz_l();
            z_mt_p.edit_b(temp0_zz,data3_p.title_s);
            data3_p.title_s = temp0_zz.s;
            cnt = cnt + 1;
        }

        // Measures the single row: cnt0 is the next free column from 1, cnt1 the field width
        // capped at X_MAX, cnt2 the wider of field and title; form_right_max keeps the largest
        // cnt2 + cnt0.
        cnt = 0;
        while (z_p.count_da_i(z_mt_p.program_p.da_data_a) > cnt)
        {
            data3_p = z_p.at_da(z_mt_p.program_p.da_data_a,cnt);
            if (data3_p.mark2_c == 'N') 
            {
                cnt = cnt + 1;
                continue; 
            }
                
            if (z_p.X_MAX < data3_p.length0) cnt1 = z_p.X_MAX;
            else cnt1 = data3_p.length0;
            cnt2 = cnt1;
            if (z_p.form_length(data3_p.title_s) > cnt2) 
            cnt2 = z_p.form_length(data3_p.title_s);
            // The span would end past X_MAX. Without C_SCROLL_14, or when e2s_b(program_s, "NOT")
            // holds (the NOT case), columns are abandoned for step 2. Otherwise the form widens to
            // fit if the desktop allows and C_WIDTH_22 is 0; if not, horizontal scrolling starts
            // with the form as wide as the desktop unless the width is fixed.
            if (z_p.X_MAX < (cnt2 + cnt0) - 1)
            {
                if (z_mt_p.program_p.CONTROL_IX[
                z_mt_p.program_p.C_SCROLL_14] == 0 
                    || z_p.e2s_b(z_mt_p.program_p.program_s,"NOT") == true)
                {
                    step_i = 2;
                    break;
                }
                if (z_mt_p.form_x_desktop >= (cnt2 + cnt0) - 1
                        && z_mt_p.program_p.CONTROL_IX[
                        z_mt_p.program_p.C_WIDTH_22] == 0)
                {
                    z_mt_p.program_p.form_x_max = (cnt2 + cnt0) - 1;
                    sw_resize_b = true;
                }
                else
                {
                    z_mt_p.program_p.sw_x_scroll = 1;
                    if (z_mt_p.program_p.CONTROL_IX[
                    z_mt_p.program_p.C_WIDTH_22] == 0)
                    z_mt_p.program_p.form_x_max = z_mt_p.form_x_desktop;

                    sw_resize_b = true;
                } 
            }  
            if (z_mt_p.program_p.form_right_max + 1 < (cnt2 + cnt0))
            z_mt_p.program_p.form_right_max = cnt2 + cnt0;

            // Zero-width items take no space, so the next item starts where they would have.
            if (data3_p.length0 != 0)
            cnt0 = cnt0 + cnt1 + data3_p.filler;

            cnt = cnt + 1;
        }
  
        if (step_i == 1)
        {
            // Outside the NOT case the form takes the desktop height unless C_HIGH_23 fixes it,
            // with vertical scroll mode 2.
            if (z_p.e2s_b(z_mt_p.program_p.program_s,"NOT") == false)
            {
                if (z_mt_p.program_p.CONTROL_IX[
                z_mt_p.program_p.C_HIGH_23] == 0) 
                z_mt_p.program_p.form_y_max = 
                z_mt_p.form_y_desktop;

                z_mt_p.program_p.sw_y_scroll = 2;
                sw_resize_b = true;
                z_mt_p.program_p.y_largechange = 1;
                z_mt_p.program_p.y_maximum = 0;
            }
            // Data rows: line_default when it fits in form_y_max - i - 11, shrinking the form to
            // match; otherwise every remaining row. With form_y_max 40 and i 3, line_occurs
            // becomes 26.
            if (z_mt_p.program_p.line_default != 0
                && z_mt_p.program_p.line_default 
                <= (z_mt_p.program_p.form_y_max - i) - 11)
            {
                z_mt_p.program_p.line_occurs = 
                z_mt_p.program_p.line_default; 
                if (z_mt_p.program_p.CONTROL_IX[
                z_mt_p.program_p.C_HIGH_23] == 0) 
                z_mt_p.program_p.form_y_max = 
                z_mt_p.program_p.line_occurs + i + 11;
            }
            else
            {
            
                z_mt_p.program_p.line_occurs = 
                (z_mt_p.program_p.form_y_max - i) - 11;
            }

            // x is the index of the lowest title row; it starts at the maximum 5 and is cut to the
            // rows actually used once titles are placed.
            x = 5;
            if (z_p.e2s_b(z_mt_p.program_p.program_s,"NOT") == true)
            z_mt_p.program_p.line_occurs = 1;
            
            cnt0 = 1;
            line_cnt2 = 0;
            cnt = 0;

            // Assigns line and column per item, starting a new block when the item would pass
            // form_right_max + 1; a block is x + 3 + line_occurs rows tall, so this is redone
            // after x shrinks.
            while (z_p.count_da_i(z_mt_p.program_p.da_data_a) > cnt)
            {
                data3_p = z_p.at_da(z_mt_p.program_p.da_data_a,cnt);

                if (data3_p.mark2_c == 'N') 
                {
                    cnt = cnt + 1;
                    continue; 
                }
                
                if (z_p.X_MAX < data3_p.length0) cnt1 = z_p.X_MAX;
                else cnt1 = data3_p.length0;
                
                if ((z_mt_p.program_p.form_right_max + 1) < cnt1 + cnt0)
                {
                    line_cnt2 += x + 3 + z_mt_p.program_p.line_occurs;
                    cnt0 = 1;
                }
                data3_p.line = line_cnt2;
                data3_p.column = cnt0;

                if (data3_p.length0 != 0)
                cnt0 = cnt0 + cnt1 + data3_p.filler;

                cnt = cnt + 1;
            }
          
            cnt2 = 0;
            // i2 = 4 + i is the first title row; all six rows start with column 1 free.
            i2 = 4 + i;
            line_occuped_nx[5] = line_occuped_nx[4] = line_occuped_nx[3] = 1;
            line_occuped_nx[2] = line_occuped_nx[1] = line_occuped_nx[0] = 1;
            scroll_data_p = z_p.at_da(z_mt_p.program_p.da_data_a,0);
            cnt = 0;
        }
        // Dry run of title placement that paints nothing; cnt2 records the deepest title row used,
        // as x - j.
        while (step_i == 1)
        {
            if (z_p.count_da_i(
            z_mt_p.program_p.da_data_a) <= cnt) 
            {
                // Adds one row when every row counted so far, 5 down to 5 - cnt2, is filled past
                // cnt0, the column after the last item of the loop above.
                if ((cnt2 == 0 && line_occuped_nx[5] > cnt0) 
                    || (cnt2 == 1 && line_occuped_nx[5] > cnt0
                        && line_occuped_nx[4] > cnt0) 
                    || (cnt2 == 2 && line_occuped_nx[5] > cnt0
                        && line_occuped_nx[4] > cnt0
                        && line_occuped_nx[3] > cnt0) 
                    || (cnt2 == 3 && line_occuped_nx[5] > cnt0
                        && line_occuped_nx[4] > cnt0
                        && line_occuped_nx[3] > cnt0
                        && line_occuped_nx[2] > cnt0)
                    || (cnt2 == 4 && line_occuped_nx[5] > cnt0
                        && line_occuped_nx[4] > cnt0
                        && line_occuped_nx[3] > cnt0
                        && line_occuped_nx[2] > cnt0
                        && line_occuped_nx[1] > cnt0)) cnt2 = cnt2 + 1;

                // Unused title rows are given back, to data rows when line_default is 0 and
                // otherwise by shrinking the form; x 5 with cnt2 1 returns 4 rows and sets x to 1.
                if (x > cnt2)
                {
                    if (z_p.e2s_b(z_mt_p.program_p.program_s,"NOT") == false)
                    {  
                        if (z_mt_p.program_p.line_default == 0)
                        z_mt_p.program_p.line_occurs = 
                        z_mt_p.program_p.line_occurs + x - cnt2;
                        else 
                        z_mt_p.program_p.form_y_max = 
                        z_mt_p.program_p.form_y_max - 
                        ( x - cnt2 );
                        
                        x = cnt2;
                    }
                }
                break;
            }
            data3_p = z_p.at_da(z_mt_p.program_p.da_data_a,cnt);
            
            if (data3_p.length0 == 0 
                || data3_p.mark2_c == 'N') 
            {
                cnt = cnt + 1;
                continue; 
            }

            data3_p = z_p.at_da(z_mt_p.program_p.da_data_a,cnt);
            scroll_data_p = data3_p;

            cnt1 = z_p.form_length(data3_p.title_s);
            // The title starts at the item's column, clamped to at least 1 and pulled left so it
            // ends by form_right_max + 1.
            title_column_i = z_mt_p.program_p.form_column_offset + 
            data3_p.column;
            if (title_column_i < 1) 
            title_column_i = 1;
            if ((title_column_i + cnt1) > z_mt_p.program_p.form_right_max + 1 )
            title_column_i = z_mt_p.program_p.form_right_max  + 1 - cnt1;

            // Picks the row nearest the data, the highest j, whose free column is at or before the
            // title start.
            j = x;
            while (0 <= j)
            {
                if (title_column_i >= line_occuped_nx[j]) break;
                j = j - 1;
            }

            // No row has room at that column, so the title moves to the row with the leftmost free
            // column and starts there.
            if (0 > j)
            {
                j = x;
                title_column_i =  z_mt_p.program_p.form_right_max + 1;
                for (count2_i=x;0<= count2_i;
                count2_i=count2_i-1)
                {
                    if (title_column_i > line_occuped_nx[count2_i] )
                    {
                        title_column_i = line_occuped_nx[count2_i];
                        j = count2_i;
                    }
                }        
            }  
             
            // A title still overrunning the right edge is not recorded; a recorded one blocks its
            // row up to one column past its end.
            if (z_mt_p.program_p.form_right_max + 1 >= 
            (title_column_i + cnt1) )
            {
                line_occuped_nx[j] = title_column_i + cnt1 + 1;
                if (x - j > cnt2) cnt2 = x - j; 
            }
            
            cnt = cnt + 1;
        }
        if (step_i == 1)
        {
            // line_start is the row right under the top marker line at i2 + x + 1.
            z_mt_p.program_p.line_start = 
            6 + i + x;

            cnt0 = 1;
            line_cnt2 = 0;
            cnt = 0;

            // Positions are recomputed because the block height x + 3 + line_occurs changed with
            // x.
            while (z_p.count_da_i(z_mt_p.program_p.da_data_a) > cnt)
            {
                data3_p = z_p.at_da(z_mt_p.program_p.da_data_a,cnt);

                if (data3_p.mark2_c == 'N') 
                {
                    cnt = cnt + 1;
                    continue; 
                }
                
                if (z_p.X_MAX < data3_p.length0) cnt1 = z_p.X_MAX;
                else cnt1 = data3_p.length0;
                
                if ((z_mt_p.program_p.form_right_max + 1) < cnt1 + cnt0)
                {
                    line_cnt2 += x + 3 + z_mt_p.program_p.line_occurs;
                    cnt0 = 1;
                }
                data3_p.line = line_cnt2;
                data3_p.column = cnt0;

                if (data3_p.length0 != 0)
                cnt0 = cnt0 + cnt1 + data3_p.filler;

                cnt = cnt + 1;
            }

            z_mt_p.program_p.form_column_offset = 0;
            cnt0 = 1;
            i2 = 4 + i;
            line_occuped_nx[5] = line_occuped_nx[4] = line_occuped_nx[3] = 1;
            line_occuped_nx[2] = line_occuped_nx[1] = line_occuped_nx[0] = 1;
        }
                    
        // Each pass paints one copy of the layout at form_column_offset and repeats count3_i
        // times; line_occuped_nx is not reset between copies, so later titles avoid earlier ones.
        while (step_i == 1)
        {
            scroll_data_p = z_p.at_da(z_mt_p.program_p.da_data_a,0);
            cnt = 0;
            while (true)
            {
                if (z_p.count_da_i(
                z_mt_p.program_p.da_data_a) <= cnt) break;
                
                data3_p = z_p.at_da(z_mt_p.program_p.da_data_a,cnt);
                // The click band runs from the top marker line to the bottom marker line below the
                // data rows.
                if (cnt == 0)
                {
                    z_mt_p.program_p.click_data_top = i2 + x + 1;

                    z_mt_p.program_p.click_data_bottom = 
                    i2 + x + 2 + z_mt_p.program_p.line_occurs; 
                }

                if (data3_p.length0 == 0 
                || data3_p.mark2_c == 'N') 
                {
                    cnt = cnt + 1;
                    continue; 
                }

                data3_p = z_p.at_da(z_mt_p.program_p.da_data_a,cnt);
                scroll_data_p = data3_p;
                blank_s = "";
                // Top marker over each item: "*" for item 0, after "********** " for INPUT, else a
                // field-wide run of '+' for mark1 'K', '*' for '*', '-' otherwise.
                if (cnt == 0)
                {
                    if (z_p.e2s_b(z_mt_p.program_p.program_s,"INPUT") 
                        == true) blank_s = "********** ";

                    blank_s = blank_s + "*";
                }
                else 
                blank_s = z_p.pad_end_s("",data3_p.length0,
                data3_p.mark1_c == 'K' ? '+': data3_p.mark1_c == '*' ? '*':'-');

                z_mt_p.program_p.scroll_y_line_top =  
                i2 + x + 2;
                z_mt_p.program_p.paint_list_n.add_v(
                    blank_s,
                    i2 + x + 1,
                    z_mt_p.program_p.form_column_offset + 
                    data3_p.column,
                    data3_p.length0,
                    z_p.font_s,
                    z_p.Font_n,
                    z_p.Brush_nx[z_mt_p.BACKCOLOR]);

                // column_max keeps the rightmost painted end column for the horizontal scroll
                // setup below.
                if (z_mt_p.program_p.column_max < 
                z_mt_p.program_p.form_column_offset + 
                data3_p.column + data3_p.length0)
                z_mt_p.program_p.column_max = 
                z_mt_p.program_p.form_column_offset + 
                data3_p.column + data3_p.length0;

                blank_s = "";
                // Bottom marker under the data rows: '=' when mark2 is 'O' or the program is
                // OUTPUT, '#' otherwise.
                if (cnt == 0)
                {
                    if (z_p.e2s_b(z_mt_p.program_p.program_s,"INPUT") 
                        == true) blank_s = "========== ";

                    blank_s = blank_s + '#';
                }
                else 
                blank_s = z_p.pad_end_s("",data3_p.length0,
                data3_p.mark2_c == 'O' 
                || z_p.e2s_b(z_mt_p.program_p.program_s,"OUTPUT") == true  
                ? '=' : '#');

                z_mt_p.program_p.paint_list_n.add_v(
                blank_s,
                i2 + x + z_mt_p.program_p.line_occurs+2, 
                z_mt_p.program_p.form_column_offset+data3_p.column, 
                data3_p.length0,
                z_p.font_s,
                z_p.Font_n,
                z_p.Brush_nx[z_mt_p.BACKCOLOR]);

                // Titles follow the same placement rules as the dry run and are painted on row i2
                // + j.
                cnt1 = z_p.form_length(data3_p.title_s);
                cnt0 = z_mt_p.program_p.form_column_offset + 
                data3_p.column;
                if (cnt0 < 1) 
                cnt0 = 1;
                if ((cnt0 + cnt1) > z_mt_p.program_p.form_right_max + 1 )
                cnt0 = z_mt_p.program_p.form_right_max  + 1 - cnt1;

                j = x;
                while (0 <= j)
                {
                    if (cnt0 >= line_occuped_nx[j]) break;
                    j = j - 1;
                }

                if (0 > j)
                {
                    j = x;
                    cnt0 =  z_mt_p.program_p.form_right_max + 1;
                    for (count2_i=x;0<= count2_i;
                    count2_i=count2_i-1)
                    {
                        if (cnt0 > line_occuped_nx[count2_i] )
                        {
                            cnt0 = line_occuped_nx[count2_i];
                            j = count2_i;
                        }
                    }        
                }  
                 
                if (z_mt_p.program_p.form_right_max + 1 >= 
                (cnt0 + cnt1) )
                {
                    z_mt_p.program_p.paint_list_n.add_v(
                    data3_p.title_s,
                    i2 + j, 
                    cnt0, 
                    cnt1,
                    z_p.font_s,
                    z_p.Font_n,
                    z_p.Brush_nx[z_mt_p.BACKCOLOR]);
            
                    line_occuped_nx[j] = cnt0 + cnt1 + 1;
                }

                // scroll_x_line_top drops to the row above the highest title row used.
                if ( 
                z_mt_p.program_p.scroll_x_line_top
                > i2 + j - 1 ) 
                z_mt_p.program_p.scroll_x_line_top = i2 + j - 1;

                cnt = cnt + 1;
            }
            // scroll_cnt_max becomes the first visible item from which the rest, up to column_max,
            // fits in X_MAX; scrolling starts at item 1 for OUTPUT programs without the C_0
            // marker.
            if (z_mt_p.program_p.sw_x_scroll == 1)
            {
                if (z_p.e2s_b(z_mt_p.program_p.program_s,"OUTPUT")==true
                && z_mt_p.program_p.CONTROL_IX[
                    z_mt_p.program_p.C_0] == 0)
                z_mt_p.program_p.scroll_cnt_start = 1;
                else 
                z_mt_p.program_p.scroll_cnt_start = 0;
                cnt = 0;
                while (true)
                {
                    if (z_p.count_da_i(
                    z_mt_p.program_p.da_data_a) <= cnt) break;
                
                    data3_p = z_p.at_da(z_mt_p.program_p.da_data_a,cnt);

                    if (data3_p.length0 == 0 
                    || data3_p.mark2_c == 'N') 
                    {
                        cnt = cnt + 1;
                        continue; 
                    }
                    z_mt_p.program_p.scroll_cnt_max = cnt;
                    if (z_p.X_MAX >= z_mt_p.program_p.column_max - 
                    (z_mt_p.program_p.form_column_offset + 
                    data3_p.column)) 
                    break;

                    cnt = cnt + 1;
                }
            }
            // First pass only: with 10 or more data rows the layout repeats side by side.
            // column_offset is the last visible item's end plus filler plus 1; X_MAX 80 and offset
            // 25 give 3 copies, at offsets 0, 25 and 50. Fewer rows give one copy.
            if (cnt3 == 0)
            {
                if (10 > z_mt_p.program_p.line_occurs) 
                {
                     count3_i = 0;
                     z_mt_p.program_p.column_occurs = 1;
                }
                else 
                {
                    z_mt_p.program_p.column_offset = 
                    scroll_data_p.column + scroll_data_p.length0 
                    + scroll_data_p.filler;
                    z_mt_p.program_p.column_offset = 
                    z_mt_p.program_p.column_offset + 1;
                    z_mt_p.program_p.column_occurs
                     = z_p.X_MAX / 
                    z_mt_p.program_p.column_offset;
                    count3_i = 
                    z_mt_p.program_p.column_occurs;
                    if (z_mt_p.program_p.column_occurs == 0)
                    z_mt_p.program_p.column_occurs = 1;
                }
            }
            cnt3 = 1;
            
            count3_i = count3_i - 1;
            if (0 < count3_i)
            z_mt_p.program_p.form_column_offset = 
            z_mt_p.program_p.form_column_offset + 
            z_mt_p.program_p.column_offset;
            else 
            {
                // The NOT case shows one data row, so the form height ends at the bottom marker
                // row unless C_HIGH_23 fixes it.
                if (z_p.e2s_b(z_mt_p.program_p.program_s,"NOT") == true)
                {
                    z_mt_p.program_p.begin_line = 
                    z_mt_p.program_p.line_start;
                    if (z_mt_p.program_p.CONTROL_IX[
                    z_mt_p.program_p.C_HIGH_23] == 0)
                    {
                        z_mt_p.program_p.form_y_max = 
                            i2 + x + z_mt_p.program_p.line_occurs + 2;
                        sw_resize_b = true;
                    }
                }
                step_i = 9;
                break;
            }
        }
  
        repeat_i = 0;
        // Step 2, record layout: repeat_i 0 initialises, and 1 continues below the previous record
        // to stack another copy.
        while (step_i == 2)
        {
        if (repeat_i == 0)
        {
            cnt = 0;
            data3_p = z_p.at_da(z_mt_p.program_p.da_data_a,0);
            z_mt_p.program_p.line_occurs = 1;
            z_mt_p.program_p.form_column_offset = 0; 
            z_mt_p.program_p.column_offset = 0;
            z_mt_p.program_p.column_occurs = 1;
            // line_start is 4 in the NOT case, else i + 5; i2 tracks the top row of the current
            // record, and item 0 loses its title for INPUT or the C_0 marker.
            z_mt_p.program_p.line_start = 
            z_p.e2s_b(
            z_mt_p.program_p.program_s,"NOT") == true ? 4 : i + 5;
            z_mt_p.program_p.click_data_top = 
            z_mt_p.program_p.line_start - 1;
            i2 = z_mt_p.program_p.line_start; 
            if (z_p.e2s_b(z_mt_p.program_p.program_s,"INPUT") == true
            ||  z_mt_p.program_p.CONTROL_IX[z_mt_p.program_p.C_0] != 0)
            data3_p.title_s = "";
        }

        cnt2 = 0;
        mark1_s = "";
        mark2_s = "";
        line_s = "";

        // On painting passes a '=' rule spans X_MAX on the row above the record.
        if (cnt3 == 1 
        && z_p.e2s_b(z_mt_p.program_p.program_s,"NOT") == false )
        {
            blank_s = z_p.pad_end_s("",z_p.X_MAX,'=');
            z_mt_p.program_p.paint_list_n.add_v(
            blank_s,
            i2 - 1, 
            1,
            z_p.X_MAX,
            z_p.font_s,
            z_p.Font_n,
            z_p.Brush_nx[z_mt_p.BACKCOLOR]);
        }
         
        // cnt0 is the row's start column: 11 after the INPUT marker, 0 with the C_0 marker, else
        // 1; item 0 gets width 1 or 0 to match.
        if (z_p.e2s_b(z_mt_p.program_p.program_s,"INPUT") == true)
        {
            cnt0 = 11;
            z_p.at_da(z_mt_p.program_p.da_data_a,0).length0 = 1;
            z_p.at_da(z_mt_p.program_p.da_data_a,0).length1 = 1;
        }
        else if (z_mt_p.program_p.CONTROL_IX[z_mt_p.program_p.C_0] != 0)
        {
            cnt0 = 0;
            z_p.at_da(z_mt_p.program_p.da_data_a,0).length0 = 1;
            z_p.at_da(z_mt_p.program_p.da_data_a,0).length1 = 1;
        }
        else 
        {
            cnt0 = 1;
            z_p.at_da(z_mt_p.program_p.da_data_a,0).length0 = 0;
            z_p.at_da(z_mt_p.program_p.da_data_a,0).length1 = 0;
        }

        scroll_data_p = z_p.at_da(z_mt_p.program_p.da_data_a,0);
        cnt = 0;
        
        while (z_p.count_da_i(z_mt_p.program_p.da_data_a) > cnt)
        {
            data3_p = z_p.at_da(z_mt_p.program_p.da_data_a,cnt);
            // Zero-width items take the position of the item before them, except item 1, which
            // keeps its own; that position is then saved for the next one.
            if (data3_p.length0 == 0) 
            {
                if (cnt != 1)
                {
                    data3_p.line = line_save_i;
                    data3_p.column = column_save_i;
                }
                line_save_i = data3_p.line;
                column_save_i = data3_p.column;
                cnt = cnt + 1;
                continue;
            }
            
            line_save_i = data3_p.line;
            column_save_i = data3_p.column;
    
            if (data3_p.length0 == 0 
            || data3_p.mark2_c == 'N') 
            {
                cnt = cnt + 1;
                continue; 
            }
            // Fields wider than X_MAX are truncated in place, both length0 and length1.
            if (z_p.X_MAX < data3_p.length0)
            {
                data3_p.length0 = cnt1 = z_p.X_MAX;
                data3_p.length1 = cnt1 = z_p.X_MAX;
            }
            else cnt1 = data3_p.length0;
            
            mark1_s = "";
            mark2_s = "";
            line_s = "";
            
            // Each item after item 0 gets a label of its title plus the same mark1 and mark2
            // characters as step 1; item 0 has none.
            if (cnt != 0)
            {
                mark1_s = data3_p.mark1_c == 'K' ? "+":
                data3_p.mark1_c == '*' ? "*":"-"; 
                mark2_s = data3_p.mark2_c == 'O' ||  
                z_p.e2s_b(z_mt_p.program_p.program_s,"OUTPUT") == true ?  
                "=":"#";

                line_s = 
                data3_p.title_s + mark1_s + mark2_s;

                cnt1 = z_p.form_length(line_s);
            } 
        
            else 
            {
                cnt1 = 0;
                line_s = "";
            }
            // The label goes at cnt0 on row cnt2, kept in count2_i and line_cnt2; if it passes
            // X_MAX it starts at column 1 of a new row.
            line_cnt2 = cnt2;
            count2_i = cnt0;
            cnt0 = cnt0 + cnt1;   
            if (z_p.X_MAX < cnt0)
            {
                cnt2 = cnt2 + 1;
                cnt0 = 1;
                line_cnt2 = cnt2;
                count2_i = cnt0;
                cnt0 = cnt0 + cnt1;  
                
            }

            // Label, field and two gaps must fit. If they fit on an empty row, both move to the
            // next row; otherwise the label stays and the field starts the next row. X_MAX 80, a
            // 6-wide label at column 70 and a 10-wide field: 76 + 12 > 80 but 18 < 80, so the
            // label goes to column 1 and the field to column 8.
            if (z_p.X_MAX < cnt0 + data3_p.length0 + 2)
            {
                if (z_p.X_MAX > cnt1 + data3_p.length0 + 2)
                {
                    count2_i = 1;
                    cnt0 = 1 + cnt1;
                    line_cnt2 = cnt2 + 1;
                }
                else cnt0 = 0;

                cnt2 = cnt2 + 1;
                // Too many rows for Y_MAX: this sets C_SCROLL_14 and leaves the item loop. On the
                // measuring pass (cnt3 0) step 2 then exits and the outer loop reruns step 1, now
                // allowed to scroll; with cnt3 1 the code below still ends with step 9.
                if (z_p.Y_MAX < z_mt_p.program_p.line_start + cnt2+2 && 
                                z_p.e2s_b(z_mt_p.program_p.program_s,"NOT") == false )
                {
                    z_mt_p.program_p.CONTROL_IX[
                    z_mt_p.program_p.C_SCROLL_14] = 1;
 
                    step_i = 1;
                    break;
                }
            }
         
            // The field sits one column after the label's end; cnt0 then skips the field, its
            // filler and one gap.
            data3_p.line = cnt2;
            data3_p.column = cnt0 + 1;
            cnt0 = cnt0 + data3_p.length0 
            + data3_p.filler + 1;
    
            // Labels are painted only when cnt3 is 1, with width cnt1 + 1.
            if (cnt3 == 1 && z_p.e2s_b(line_s,"") == false )
            {
                z_mt_p.program_p.paint_list_n.add_v(
                line_s,
                i2 + line_cnt2, 
                count2_i,
                cnt1 + 1,
                z_p.font_s,
                z_p.Font_n,
                z_p.Brush_nx[z_mt_p.BACKCOLOR]);
            }

            cnt = cnt + 1;
        }

        // The first pass only measures; it sets the vertical scroll values and form height, then
        // loops again to paint.
        if (cnt3 == 0)
        {
            if (z_p.e2s_b(
            z_mt_p.program_p.program_s,"NOT") == false)
            {
                z_mt_p.program_p.y_largechange = 1;
                z_mt_p.program_p.y_maximum = 0;
                if (z_mt_p.program_p.line_default  == 0)
                {
                    if (z_mt_p.program_p.CONTROL_IX[
                    z_mt_p.program_p.C_HIGH_23] == 0)
                    z_mt_p.program_p.form_y_max = 
                    z_mt_p.form_y_desktop;

                    sw_resize_b = true;
                }
            }
            cnt3 = 1;
            repeat_i = 0;  
        }
        else 
        {
            // The record reaches Y_MAX. The cap is Y_MAX when C_HIGH_23 is set, else the desktop
            // height. A taller record gets the capped form and vertical scroll mode 1; otherwise
            // the form fits the record.
            if (z_p.Y_MAX <= z_mt_p.program_p.line_start + cnt2)
            {
                z_mt_p.program_p.line_max = 
                z_mt_p.program_p.line_start + cnt2;  
                
                y2 = 
                z_mt_p.program_p.CONTROL_IX[
                z_mt_p.program_p.C_HIGH_23] != 0
                ? z_p.Y_MAX : z_mt_p.form_y_desktop;
                if (z_mt_p.program_p.line_max > y2)
                {
                    z_mt_p.program_p.form_y_max = y2;
                    z_mt_p.program_p.scroll_y_line_top = 
                    z_mt_p.program_p.line_start;
                    z_mt_p.program_p.sw_y_scroll = 1;
                }
                else 
                {
                    if (z_mt_p.program_p.CONTROL_IX[
                    z_mt_p.program_p.C_HIGH_23] == 0)
                    z_mt_p.program_p.form_y_max = 
                    z_mt_p.program_p.line_max + 1;
                    sw_resize_b = true;
                }
            }
            else
            {
                z_mt_p.program_p.scroll_y_line_top =  
                z_mt_p.program_p.line_start;
            }

            // i2 moves past the record's cnt2 + 1 rows and its rule row; cnt2 2 moves it by 4.
            i2 = i2 + cnt2 + 2;

            if (z_p.e2s_b(z_mt_p.program_p.program_s,"NOT")==false)
            {
            // If another copy fits above form_y_max - 1 and line_default allows, line_occurs grows
            // and the loop repeats with repeat_i 1 to lay that copy out below.
            if (i2 + cnt2 < z_mt_p.program_p.form_y_max - 1)
            {
                if (z_mt_p.program_p.line_default == 0
                    || z_mt_p.program_p.line_occurs < 
                    z_mt_p.program_p.line_default)
                {
                    z_mt_p.program_p.line_occurs = 
                    z_mt_p.program_p.line_occurs + 1;
                    blank_s = z_p.pad_end_s("",z_p.X_MAX,'-');
                    repeat_i = 1;
                    continue;
                }
            }
                // line_offset is the rows per record copy; the closing rule ends the click band,
                // and the form is trimmed to it unless C_HIGH_23 is set.
                z_mt_p.program_p.line_offset = cnt2+2;

                blank_s = z_p.pad_end_s("",z_p.X_MAX,'=');
                
                z_mt_p.program_p.paint_list_n.add_v(
                blank_s,
                i2 - 1, 
                1,
                z_p.X_MAX,
                z_p.font_s,
                z_p.Font_n,
                z_p.Brush_nx[z_mt_p.BACKCOLOR]);
                
                z_mt_p.program_p.click_data_bottom = i2 - 1; 
                if (z_mt_p.program_p.form_y_max != 
                z_mt_p.program_p.click_data_bottom + 1
                    && z_mt_p.program_p.CONTROL_IX[z_mt_p.program_p.C_HIGH_23] == 0)
                {
                    z_mt_p.program_p.form_y_max = 
                    z_mt_p.program_p.click_data_bottom +
                    1;
                    
                    sw_resize_b = true; 
                }
                
                z_mt_p.program_p.sw_y_scroll = 2;
            }
            else
            {
                // The NOT case ends the form at line_start + cnt2.
                if (z_mt_p.program_p.CONTROL_IX[
                z_mt_p.program_p.C_HIGH_23] == 0)
                {
                    z_mt_p.program_p.form_y_max = 
                    z_mt_p.program_p.line_start + cnt2; 
                    sw_resize_b = true;
                }
            }                
                  
                step_i = 9;
                break;
        }
       }
        }
        // The resize flag reaches program_p only here, after every pass; error_i is never set to
        // anything but 0.
        z_mt_p.program_p.sw_resize_b = sw_resize_b;
        return error_i;
    }
}
