/*
 * Lays out the entries of program_p.da_data_a on a character grid. It gives each entry a line and
 * column, queues ruler strings and titles into paint_list_n, and sets the form size and scroll
 * fields of program_p. The side-by-side layout (sw 1) puts entries in columns, with titles stacked
 * above, and repeats data rows between two rulers. The record layout (sw 2) puts each entry after
 * its title and mark symbols and repeats that block down the form. An outer loop reruns the
 * side-by-side layout when a record block cannot fit within Y_MAX.
 */
using System.Windows.Forms;
using System.Drawing.Printing;

public class ii_format_l {
    ii_z_l z_p = null;
    ii_z_mt_l z_mt_p = null;

    public ii_format_l ( ii_z_l z_ni, ii_z_mt_l z_mt_ni ) { z_p = z_ni; z_mt_p = z_mt_ni; }

    /// <summary>
    /// Everything is passed back through program_p fields, the entries themselves and paint_list_n;
    /// _return is only ever set to 0, so the result is always 0.
    /// </summary>
    public int format () {
        int _return = 0;
        int in_line_top_i = 0, i = 0, h1 = 0, j = 0, k = 0, h = 0, line_length = 1;
        int in_line = 0;
        int line_top = 0, line_before = 0, column_offset_max = 0;
        int column_offset1 = 0, line_column = 0, line_start_plus = 0, h_line = 0;
        int line_start = 0, inix = 0;
        int sw_pass = 0, line_occurs_plus = 0;
        bool sw_resize_b = false;
        string s = "", s1 = "", s2 = "", s3 = "";
        ii_data_l d_pa = null, d_p = null;
        int [ ] column_space_ix = new int [ 6 ];
        ii_zz_l z_l;

        // sw values: 1 is the side-by-side layout, 2 the record layout, 9 finished; the outer loop
        // repeats until a layout sets 9.
        int sw = 1;
        while ( 9 != sw ) {
            // These locals are reset on every outer pass, but sw_pass is not, so a rerun of the
            // side-by-side layout after the record layout sees sw_pass already 1.
            _return = 0;
            column_offset1 = 0;
            line_before = 0;
            column_offset_max = 0;
            in_line_top_i = 0;
            line_length = 1;
            sw_resize_b = false;
            s1 = "";
            s2 = "";
            h = 0;
            // Entry 0 is read and changed here before any count check, and it always gets a filler
            // of 1.
            d_pa = z_p.at_da ( z_mt_p.program_p.da_data_a, h );
            d_pa.filler = 1;
            // inix is the number of rows in the click-set area, e.g. top 2 and bottom 4 give 3; a
            // bottom of -1 means no such rows.
            if ( -1 == z_mt_p.program_p.click_set_bottom ) inix = 0;
            else inix = z_mt_p.program_p.click_set_bottom - z_mt_p.program_p.click_set_top + 1;
            // Entry 0 is the leading marker column: 12 wide with a "MESSAGE    *" title when
            // program_s matches "INPUT", 1 wide with "*" when the C_0 control is set, otherwise
            // zero width, so it takes no columns.
            if ( z_p.e2s_b ( z_mt_p.program_p.program_s, "INPUT" ) ) {
                d_pa.length0 = 12;
                d_pa.length1 = 12;
                d_pa.title_s = "MESSAGE    *";
            }
            else {
                d_pa.title_s = "";
                if ( 0 != z_mt_p.program_p.CONTROL_IX [ z_mt_p.program_p.C_0 ] ) {
                    d_pa.length0 = 1;
                    d_pa.length1 = 1;
                    d_pa.title_s = "*";
                }
                else {
                    d_pa.length0 = 0;
                    d_pa.length1 = 0;
                }
            }
            // Every title goes through edit_b and is replaced by its result before any width is
            // measured with form_length.
            for ( h = 0; z_p.count_da_i ( z_mt_p.program_p.da_data_a ) > h; h++ ) {
                d_pa = z_p.at_da ( z_mt_p.program_p.da_data_a, h );
                z_l = new ii_zz_l ();
                z_mt_p.edit_b ( z_l, d_pa.title_s );
                d_pa.title_s = z_l.s;
            }
            // Width check: sums the field widths left to right and decides whether the
            // side-by-side layout fits X_MAX, needs a wider form, needs horizontal scrolling, or
            // must give way to the record layout.
            for ( h = 0; z_p.count_da_i ( z_mt_p.program_p.da_data_a ) > h; h++ ) {
                d_pa = z_p.at_da ( z_mt_p.program_p.da_data_a, h );
                if ( 'N' == d_pa.mark2_c ) continue;
                // j is the field width capped at X_MAX, and k is the wider of the field and its
                // title.
                if ( z_p.X_MAX < d_pa.length0 ) j = z_p.X_MAX; else j = d_pa.length0;
                k = j;
                if ( z_p.form_length ( d_pa.title_s ) > k ) k = z_p.form_length ( d_pa.title_s );
                // The entry ends past X_MAX when k + line_length - 1 exceeds it, e.g. k 10 at
                // line_length 75 reaches 84, which is over an X_MAX of 80.
                if ( k + line_length - 1 > z_p.X_MAX ) {
                    // Without the C_SCROLL_14 control, or for "NOT", an overflow switches to the
                    // record layout and stops this check.
                    if ( 0 == z_mt_p.program_p.CONTROL_IX [ z_mt_p.program_p.C_SCROLL_14 ] || z_p.e2s_b ( z_mt_p.program_p.program_s, "NOT" ) ) {
                        sw = 2;
                        break;
                    }
                    // If the desktop is wide enough and the width is not fixed by C_WIDTH_22, the
                    // form widens to the needed width; otherwise horizontal scrolling is turned on
                    // and the form takes the desktop width when it is not fixed.
                    if ( z_mt_p.form_x_desktop >= k + line_length - 1 && 0 == z_mt_p.program_p.CONTROL_IX [ z_mt_p.program_p.C_WIDTH_22 ] ) {
                        z_mt_p.program_p.form_x_max = k + line_length - 1;
                        sw_resize_b = true;
                    }
                    else {
                        z_mt_p.program_p.sw_x_scroll = 1;
                        if ( 0 == z_mt_p.program_p.CONTROL_IX [ z_mt_p.program_p.C_WIDTH_22 ] ) z_mt_p.program_p.form_x_max = z_mt_p.form_x_desktop;
                        sw_resize_b = true;
                    }
                }
                // form_right_max only grows here; it marks the right edge that later wrapping and
                // title placement are held to.
                if ( z_mt_p.program_p.form_right_max + 1 < k + line_length ) {
                    z_mt_p.program_p.form_right_max = k + line_length;
                }
                // Zero-width entries use no columns; e.g. a length0 of 10 with filler 1 starting
                // at line_length 1 puts the next entry at 12.
                if ( 0 != d_pa.length0 )
                    line_length += j + d_pa.filler;
            }
            // Side-by-side layout. Unless program_s is "NOT", the form takes the desktop height
            // when C_HIGH_23 does not fix it, and the vertical scroll settings are reset.
            if ( 1 == sw ) {
                if ( !z_p.e2s_b ( z_mt_p.program_p.program_s, "NOT" ) ) {
                    if ( 0 == z_mt_p.program_p.CONTROL_IX [ z_mt_p.program_p.C_HIGH_23 ] )
                        z_mt_p.program_p.form_y_max = z_mt_p.form_y_desktop;
                    z_mt_p.program_p.sw_y_scroll = 2;
                    sw_resize_b = true;
                    z_mt_p.program_p.y_largechange = 1;
                    z_mt_p.program_p.y_maximum = 0;
                }
                // With six title rows the bottom ruler sits on row line_occurs + inix + 11, so
                // this is the number of data rows that fit. line_default, when set and when it
                // fits, overrides it and the height shrinks to match.
                i = z_mt_p.program_p.form_y_max - inix - 11;
                if ( 0 != z_mt_p.program_p.line_default && i >= z_mt_p.program_p.line_default ) {
                    z_mt_p.program_p.line_occurs = z_mt_p.program_p.line_default;
                    if ( 0 == z_mt_p.program_p.CONTROL_IX [ z_mt_p.program_p.C_HIGH_23 ] )
                        z_mt_p.program_p.form_y_max = z_mt_p.program_p.line_occurs + inix + 11;
                }
                else {
                    z_mt_p.program_p.line_occurs = i;
                }
                // in_line is the lowest title row; rows 0 to 5 match the six slots of
                // column_space_ix, and titles stack upward from row 5.
                in_line = 5;
                if ( z_p.e2s_b ( z_mt_p.program_p.program_s, "NOT" ) ) {
                    z_mt_p.program_p.line_occurs = 1;
                }
                line_length = 1;
                in_line_top_i = 0;
                // First placement pass: entries that would pass form_right_max + 1 start a new
                // band, and each band is in_line + 3 + line_occurs rows tall.
                for ( h = 0; z_p.count_da_i ( z_mt_p.program_p.da_data_a ) > h; h++ ) {
                    d_p = z_p.at_da ( z_mt_p.program_p.da_data_a, h );
                    if ( 'N' == d_p.mark2_c ) continue;
                    if ( z_p.X_MAX < d_p.length0 ) j = z_p.X_MAX; else j = d_p.length0;
                    if ( z_mt_p.program_p.form_right_max + 1 < j + line_length ) {
                        in_line_top_i += in_line + 3 + z_mt_p.program_p.line_occurs;
                        line_length = 1;
                    }
                    d_p.line = in_line_top_i;
                    d_p.column = line_length;
                    if ( 0 != d_p.length0 )
                        line_length += j + d_p.filler;
                }
                // Dry run of title placement, painting nothing, to find line_top, the number of
                // rows the titles climb above the lowest row.
                line_top = 0;
                line_start = 4 + inix;
                // column_space_ix[r] is the next free column on title row r, so a title can go on
                // row r only if it starts at or after that column.
                column_space_ix [ 0 ] = column_space_ix [ 1 ] = column_space_ix [ 2 ] = column_space_ix [ 3 ] = column_space_ix [ 4 ] = column_space_ix [ 5 ] = 1;
                d_p = z_p.at_da ( z_mt_p.program_p.da_data_a, 0 );
                for ( h = 0; z_p.count_da_i ( z_mt_p.program_p.da_data_a ) > h; h++ ) {
                    d_pa = z_p.at_da ( z_mt_p.program_p.da_data_a, h );
                    if ( 0 == d_pa.length0 ) continue;
                    if ( 'N' == d_pa.mark2_c ) continue;
                    d_p = d_pa;
                    j = z_p.form_length ( d_pa.title_s );
                    // The title starts at the field's column, is held at column 1 or more, and is
                    // pulled left so it ends by form_right_max + 1.
                    k = z_mt_p.program_p.form_column_offset + d_pa.column;
                    if ( k < 1 ) k = 1;
                    if ( k + j > z_mt_p.program_p.form_right_max + 1 )
                        k = z_mt_p.program_p.form_right_max + 1 - j;
                    // Searches from the lowest row upward for the first row still free at column
                    // k. E.g. a 6-wide title at column 1 leaves row 5 free from 8, so a title at
                    // column 5 goes up to row 4.
                    for ( i = in_line; 0 <= i && k < column_space_ix [ i ]; i-- ) ;
                    // When no row is free at k, the title moves right to the row whose free column
                    // is smallest and starts there.
                    if ( 0 > i ) {
                        i = in_line;
                        k = z_mt_p.program_p.form_right_max + 1;
                        for ( h1 = in_line; 0 <= h1; h1-- ) {
                            if ( k > column_space_ix [ h1 ] ) {
                                k = column_space_ix [ h1 ];
                                i = h1;
                            }
                        }
                    }
                    // A title that still does not fit is not recorded; a recorded one marks its
                    // row used up to one column past its end and may raise line_top.
                    if ( z_mt_p.program_p.form_right_max + 1 >= k + j ) {
                        column_space_ix [ i ] = k + j + 1;
                        if ( in_line - i > line_top )
                            line_top = in_line - i;
                    }
                }
                // One more title row is reserved when each used row, from 5 up to 5 - line_top, is
                // already free only beyond line_length, the column left by the last band of the
                // placement pass.
                if ( ( 0 == line_top && column_space_ix [ 5 ] > line_length )
                  || ( 1 == line_top && column_space_ix [ 5 ] > line_length && column_space_ix [ 4 ] > line_length )
                  || ( 2 == line_top && column_space_ix [ 5 ] > line_length && column_space_ix [ 4 ] > line_length && column_space_ix [ 3 ] > line_length )
                  || ( 3 == line_top && column_space_ix [ 5 ] > line_length && column_space_ix [ 4 ] > line_length && column_space_ix [ 3 ] > line_length && column_space_ix [ 2 ] > line_length )
                  || ( 4 == line_top && column_space_ix [ 5 ] > line_length && column_space_ix [ 4 ] > line_length && column_space_ix [ 3 ] > line_length && column_space_ix [ 2 ] > line_length && column_space_ix [ 1 ] > line_length ) )
                    line_top++;
                // Unused title rows are handed back: they become extra data rows when there is no
                // line_default, otherwise the form gets shorter by the same amount. E.g. line_top
                // 1 frees 4 rows.
                if ( in_line > line_top && !z_p.e2s_b ( z_mt_p.program_p.program_s, "NOT" ) ) {
                    if ( 0 == z_mt_p.program_p.line_default )
                        z_mt_p.program_p.line_occurs += in_line - line_top;
                    else
                        z_mt_p.program_p.form_y_max -= in_line - line_top;
                    in_line = line_top;
                }
                // First data row: the local line_start (4 + inix) plus in_line title rows plus the
                // top ruler row, i.e. local line_start + in_line + 2.
                z_mt_p.program_p.line_start = 6 + inix + in_line;
                line_length = 1;
                in_line_top_i = 0;
                // Placement is redone because the band height in_line + 3 + line_occurs changed
                // when in_line shrank.
                for ( h = 0; z_p.count_da_i ( z_mt_p.program_p.da_data_a ) > h; h++ ) {
                    d_p = z_p.at_da ( z_mt_p.program_p.da_data_a, h );
                    if ( 'N' == d_p.mark2_c ) continue;
                    if ( z_p.X_MAX < d_p.length0 ) j = z_p.X_MAX; else j = d_p.length0;
                    if ( z_mt_p.program_p.form_right_max + 1 < j + line_length ) {
                        in_line_top_i += in_line + 3 + z_mt_p.program_p.line_occurs;
                        line_length = 1;
                    }
                    d_p.line = in_line_top_i;
                    d_p.column = line_length;
                    if ( 0 != d_p.length0 )
                        line_length += j + d_p.filler;
                }
                // Resets the column offset and the free-row table so the painting pass repeats the
                // dry run's title decisions.
                z_mt_p.program_p.form_column_offset = 0;
                line_length = 1;
                line_start = 4 + inix;
                column_space_ix [ 0 ] = column_space_ix [ 1 ] = column_space_ix [ 2 ] = column_space_ix [ 3 ] = column_space_ix [ 4 ] = column_space_ix [ 5 ] = 1;
                // Each turn paints one copy of the layout at form_column_offset; more turns add
                // copies side by side when the column count set below allows.
                while ( 1 == sw ) {
                    d_p = z_p.at_da ( z_mt_p.program_p.da_data_a, 0 );
                    for ( h = 0; z_p.count_da_i ( z_mt_p.program_p.da_data_a ) > h; h++ ) {
                        d_pa = z_p.at_da ( z_mt_p.program_p.da_data_a, h );
                        if ( 0 == h ) {
                            // The clickable data area runs from the top ruler row to the bottom
                            // ruler row, line_occurs + 1 rows below it.
                            z_mt_p.program_p.click_data_top = line_start + in_line + 1;
                            z_mt_p.program_p.click_data_bottom = line_start + in_line + 2 + z_mt_p.program_p.line_occurs;
                        }
                        if ( 0 == d_pa.length0 || 'N' == d_pa.mark2_c ) continue;
                        d_p = d_pa;
                        s1 = "";
                        // Top ruler: entry 0 shows "*", prefixed by a ten-star marker for "INPUT".
                        // Other entries show a run of length0 characters: '+' for mark1 'K', '*'
                        // for mark1 '*', otherwise '-'.
                        if ( 0 == h ) {
                            if ( z_p.e2s_b ( z_mt_p.program_p.program_s, "INPUT" ) )
                                s1 = "********** ";
                            s1 += "*";
                        }
                        else
                            s1 = z_p.pad_end_s ( "", d_pa.length0, 'K' == d_pa.mark1_c ? '+' : '*' == d_pa.mark1_c ? '*' : '-' );
                        z_mt_p.program_p.scroll_y_line_top = line_start + in_line + 2;
                        z_mt_p.program_p.paint_list_n.add_v ( s1,
                                                              line_start + in_line + 1,
                                                              z_mt_p.program_p.form_column_offset + d_pa.column,
                                                              d_pa.length0,
                                                              z_p.font_s,
                                                              z_p.Font_n,
                                                              z_p.Brush_nx [ z_mt_p.BACKCOLOR ] );
                        // column_max keeps the rightmost end column of any painted ruler, which
                        // the horizontal scroll count below measures from.
                        if ( z_mt_p.program_p.column_max < z_mt_p.program_p.form_column_offset + d_pa.column + d_pa.length0 )
                            z_mt_p.program_p.column_max = z_mt_p.program_p.form_column_offset + d_pa.column + d_pa.length0;
                        s1 = "";
                        // Bottom ruler: entry 0 shows "#", prefixed by ten '=' for "INPUT". Other
                        // entries use '=' when mark2 is 'O' or program_s is "OUTPUT", otherwise
                        // '#'.
                        if ( 0 == h ) {
                            if ( z_p.e2s_b ( z_mt_p.program_p.program_s, "INPUT" ) )
                                s1 = "========== ";
                            s1 += '#';
                        }
                        else
                            s1 = z_p.pad_end_s ( "", d_pa.length0, !( 'O' != d_pa.mark2_c && !z_p.e2s_b ( z_mt_p.program_p.program_s, "OUTPUT" ) ) ? '=' : '#' );
                        z_mt_p.program_p.paint_list_n.add_v ( s1,
                                                              line_start + in_line + z_mt_p.program_p.line_occurs + 2,
                                                              z_mt_p.program_p.form_column_offset + d_pa.column,
                                                              d_pa.length0,
                                                              z_p.font_s,
                                                              z_p.Font_n,
                                                              z_p.Brush_nx [ z_mt_p.BACKCOLOR ] );
                        // Same placement as the dry run, now painting each title on row line_start
                        // + i. A title that cannot fit within form_right_max + 1 is not painted.
                        j = z_p.form_length ( d_pa.title_s );
                        k = z_mt_p.program_p.form_column_offset + d_pa.column;
                        if ( k < 1 ) k = 1;
                        if ( k + j > z_mt_p.program_p.form_right_max + 1 )
                            k = z_mt_p.program_p.form_right_max + 1 - j;
                        for ( i = in_line; 0 <= i && k < column_space_ix [ i ]; i-- ) ;
                        if ( 0 > i ) {
                            i = in_line;
                            k = z_mt_p.program_p.form_right_max + 1;
                            for ( h1 = in_line; 0 <= h1; h1-- ) {
                                if ( k > column_space_ix [ h1 ] ) {
                                    k = column_space_ix [ h1 ];
                                    i = h1;
                                }
                            }
                        }
                        if ( z_mt_p.program_p.form_right_max + 1 >= k + j ) {
                            z_mt_p.program_p.paint_list_n.add_v ( d_pa.title_s,
                                                                  line_start + i,
                                                                  k,
                                                                  j,
                                                                  z_p.font_s,
                                                                  z_p.Font_n,
                                                                  z_p.Brush_nx [ z_mt_p.BACKCOLOR ] );
                            column_space_ix [ i ] = k + j + 1;
                        }
                        // scroll_x_line_top is lowered to the row just above the highest title
                        // painted.
                        if ( z_mt_p.program_p.scroll_x_line_top > line_start + i - 1 ) z_mt_p.program_p.scroll_x_line_top = line_start + i - 1;
                    }
                    // With horizontal scrolling, scroll_cnt_max becomes the first visible entry
                    // from which the span to column_max fits within X_MAX, or the last visible
                    // entry if none does.
                    if ( 1 == z_mt_p.program_p.sw_x_scroll ) {
                        if ( z_p.e2s_b ( z_mt_p.program_p.program_s, "OUTPUT" ) && 0 == z_mt_p.program_p.CONTROL_IX [ z_mt_p.program_p.C_0 ] )
                            z_mt_p.program_p.scroll_cnt_start = 1;
                        else
                            z_mt_p.program_p.scroll_cnt_start = 0;
                        for ( h = 0; z_p.count_da_i ( z_mt_p.program_p.da_data_a ) > h; h++ ) {
                            d_pa = z_p.at_da ( z_mt_p.program_p.da_data_a, h );
                            if ( 0 == d_pa.length0 || 'N' == d_pa.mark2_c ) continue;
                            z_mt_p.program_p.scroll_cnt_max = h;
                            if ( z_p.X_MAX >= z_mt_p.program_p.column_max - ( z_mt_p.program_p.form_column_offset + d_pa.column ) ) break;
                        }
                    }
                    // Set up once: with 10 or more data rows, the layout repeats across X_MAX.
                    // E.g. the last entry at column 20, length0 10, filler 1 gives an offset of
                    // 32, and an X_MAX of 80 gives 2 copies.
                    if ( 0 == sw_pass ) {
                        if ( 10 > z_mt_p.program_p.line_occurs ) {
                            column_offset1 = 0;
                            z_mt_p.program_p.column_occurs = 1;
                        }
                        else {
                            z_mt_p.program_p.column_offset = d_p.column + d_p.length0 + d_p.filler;
                            z_mt_p.program_p.column_offset++;
                            z_mt_p.program_p.column_occurs = z_p.X_MAX / z_mt_p.program_p.column_offset;
                            column_offset1 = z_mt_p.program_p.column_occurs;
                            if ( 0 == z_mt_p.program_p.column_occurs ) z_mt_p.program_p.column_occurs = 1;
                        }
                    }
                    sw_pass = 1;
                    // column_offset1 counts the copies still to paint; a count of 0 or 1 falls
                    // through to finishing after this copy.
                    if ( 0 < --column_offset1 ) {
                        z_mt_p.program_p.form_column_offset += z_mt_p.program_p.column_offset;
                    }
                    else {
                        // For "NOT" the form height ends at the bottom ruler row unless C_HIGH_23
                        // fixes it.
                        if ( z_p.e2s_b ( z_mt_p.program_p.program_s, "NOT" ) ) {
                            z_mt_p.program_p.begin_line = z_mt_p.program_p.line_start;
                            if ( 0 == z_mt_p.program_p.CONTROL_IX [ z_mt_p.program_p.C_HIGH_23 ] ) {
                                z_mt_p.program_p.form_y_max = line_start + in_line + z_mt_p.program_p.line_occurs + 2;
                                sw_resize_b = true;
                            }
                        }
                        sw = 9;
                    }
                }
            }
            line_occurs_plus = 0;
            // Record layout. The first turn only measures, because labels and rulers are painted
            // only once sw_pass is 1. Later turns paint one block each, moving down the form.
            while ( 2 == sw ) {
                // A fresh pass, not a repeated block, starts from one data line and no column
                // offset. Entry 0 loses its title for "INPUT" or C_0, since it is drawn as a
                // marker column.
                if ( 0 == line_occurs_plus ) {
                    h = 0;
                    d_pa = z_p.at_da ( z_mt_p.program_p.da_data_a, 0 );
                    z_mt_p.program_p.line_occurs = 1;
                    z_mt_p.program_p.form_column_offset = z_mt_p.program_p.column_offset = 0;
                    z_mt_p.program_p.column_occurs = 1;
                    z_mt_p.program_p.line_start = z_p.e2s_b ( z_mt_p.program_p.program_s, "NOT" ) ? 4 : inix + 5;
                    z_mt_p.program_p.click_data_top = z_mt_p.program_p.line_start - 1;
                    line_start = z_mt_p.program_p.line_start;
                    if ( z_p.e2s_b ( z_mt_p.program_p.program_s, "INPUT" ) || 0 != z_mt_p.program_p.CONTROL_IX [ z_mt_p.program_p.C_0 ] )
                        d_pa.title_s = "";
                }
                h_line = 0;
                s1 = "";
                s2 = "";
                // Each painted block is preceded by a full-width '=' rule on the row above it.
                if ( 1 == sw_pass && !z_p.e2s_b ( z_mt_p.program_p.program_s, "NOT" ) ) {
                    s = z_p.pad_end_s ( "", z_p.X_MAX, '=' );
                    z_mt_p.program_p.paint_list_n.add_v ( s,
                                                          line_start - 1,
                                                          1,
                                                          z_p.X_MAX,
                                                          z_p.font_s,
                                                          z_p.Font_n,
                                                          z_p.Brush_nx [ z_mt_p.BACKCOLOR ] );
                }
                // Entry 0 is reset to width 1 for "INPUT" or C_0, otherwise 0. Row placement
                // starts at column 11, 0 or 1 to match.
                if ( z_p.e2s_b ( z_mt_p.program_p.program_s, "INPUT" ) ) {
                    line_length = 11;
                    z_p.at_da ( z_mt_p.program_p.da_data_a, 0 ).length0 = 1;
                    z_p.at_da ( z_mt_p.program_p.da_data_a, 0 ).length1 = 1;
                }
                else {
                    if ( 0 != z_mt_p.program_p.CONTROL_IX [ z_mt_p.program_p.C_0 ] ) {
                        line_length = 0;
                        z_p.at_da ( z_mt_p.program_p.da_data_a, 0 ).length0 = 1;
                        z_p.at_da ( z_mt_p.program_p.da_data_a, 0 ).length1 = 1;
                    }
                    else {
                        line_length = 1;
                        z_p.at_da ( z_mt_p.program_p.da_data_a, 0 ).length0 = 0;
                        z_p.at_da ( z_mt_p.program_p.da_data_a, 0 ).length1 = 0;
                    }
                }
                d_p = z_p.at_da ( z_mt_p.program_p.da_data_a, 0 );
                for ( h = 0; z_p.count_da_i ( z_mt_p.program_p.da_data_a ) > h; h++ ) {
                    d_pa = z_p.at_da ( z_mt_p.program_p.da_data_a, h );
                    // Zero-width entries take the position of the entry before them, except entry
                    // 1, which keeps its own position.
                    if ( 0 == d_pa.length0 ) {
                        if ( 1 != h ) {
                            d_pa.line = line_before;
                            d_pa.column = column_offset_max;
                        }
                        line_before = d_pa.line;
                        column_offset_max = d_pa.column;
                        continue;
                    }
                    line_before = d_pa.line;
                    column_offset_max = d_pa.column;
                    if ( 0 == d_pa.length0 || 'N' == d_pa.mark2_c ) continue;
                    // A field wider than X_MAX has its length0 and length1 cut to X_MAX on the
                    // entry itself.
                    if ( z_p.X_MAX < d_pa.length0 ) {
                        d_pa.length0 = j = z_p.X_MAX;
                        d_pa.length1 = j = z_p.X_MAX;
                    }
                    else j = d_pa.length0;
                    // Each entry except entry 0 is preceded by a label made of its title, the top
                    // ruler symbol for mark1 and the bottom ruler symbol for mark2.
                    if ( 0 != h ) {
                        s1 = 'K' == d_pa.mark1_c ? "+" : '*' == d_pa.mark1_c ? "*" : "-";
                        s2 = !( 'O' != d_pa.mark2_c && !z_p.e2s_b ( z_mt_p.program_p.program_s, "OUTPUT" ) ) ? "=" : "#";
                        s3 = d_pa.title_s + s1 + s2;
                        j = z_p.form_length ( s3 );
                    }
                    else {
                        j = 0;
                        s3 = "";
                    }
                    // A label that would pass X_MAX moves to column 1 of the next row. E.g.
                    // line_length 70 plus a 12-wide label gives 82, which is over an X_MAX of 80.
                    line_start_plus = h_line;
                    line_column = line_length;
                    line_length += j;
                    if ( z_p.X_MAX < line_length ) {
                        h_line++;
                        line_length = 1;
                        line_start_plus = h_line;
                        line_column = line_length;
                        line_length += j;
                    }
                    // When the field plus two columns no longer fits after its label, both move to
                    // the next row if together they fit X_MAX. Otherwise only the field moves, to
                    // column 1 of the next row.
                    if ( z_p.X_MAX < line_length + d_pa.length0 + 2 ) {
                        if ( z_p.X_MAX > j + d_pa.length0 + 2 ) {
                            line_column = 1;
                            line_length = 1 + j;
                            line_start_plus = h_line + 1;
                        }
                        else line_length = 0;
                        h_line++;
                        // A block too tall for Y_MAX turns on C_SCROLL_14 and sends control back
                        // to the side-by-side layout. program_p.line_start does not change between
                        // blocks, so this is found on the measuring turn.
                        if ( z_p.Y_MAX < z_mt_p.program_p.line_start + h_line + 2 ) {
                            if ( !z_p.e2s_b ( z_mt_p.program_p.program_s, "NOT" ) ) {
                                z_mt_p.program_p.CONTROL_IX [ z_mt_p.program_p.C_SCROLL_14 ] = 1;
                                sw = 1;
                                break;
                            }
                        }
                    }
                    // The field's line is relative to its block, and it starts one column after
                    // its label.
                    d_pa.line = h_line;
                    d_pa.column = line_length + 1;
                    line_length += d_pa.length0 + d_pa.filler + 1;
                    if ( 1 == sw_pass && !z_p.e2s_b ( s3, "" ) )
                        z_mt_p.program_p.paint_list_n.add_v ( s3,
                                                              line_start + line_start_plus,
                                                              line_column,
                                                              j + 1,
                                                              z_p.font_s,
                                                              z_p.Font_n,
                                                              z_p.Brush_nx [ z_mt_p.BACKCOLOR ] );
                }
                // After the measuring turn, unless "NOT", the vertical scroll is reset and, with
                // no line_default, the form takes the desktop height when C_HIGH_23 does not fix
                // it.
                if ( 0 == sw_pass ) {
                    if ( !z_p.e2s_b ( z_mt_p.program_p.program_s, "NOT" ) ) {
                        z_mt_p.program_p.y_largechange = 1;
                        z_mt_p.program_p.y_maximum = 0;
                        if ( 0 == z_mt_p.program_p.line_default ) {
                            if ( 0 == z_mt_p.program_p.CONTROL_IX [ z_mt_p.program_p.C_HIGH_23 ] )
                                z_mt_p.program_p.form_y_max = z_mt_p.form_y_desktop;
                            sw_resize_b = true;
                        }
                    }
                    sw_pass = 1;
                    line_occurs_plus = 0;
                }
                else {
                    // When the first block reaches Y_MAX, the form is capped at the desktop height
                    // (or at Y_MAX when the height is fixed) with vertical scrolling, or it grows
                    // just past the block if that is smaller.
                    if ( z_p.Y_MAX <= z_mt_p.program_p.line_start + h_line ) {
                        z_mt_p.program_p.line_max = z_mt_p.program_p.line_start + h_line;
                        i = z_mt_p.program_p.CONTROL_IX [ z_mt_p.program_p.C_HIGH_23 ] == 0 ? z_mt_p.form_y_desktop : z_p.Y_MAX;
                        if ( z_mt_p.program_p.line_max > i ) {
                            z_mt_p.program_p.form_y_max = i;
                            z_mt_p.program_p.scroll_y_line_top = z_mt_p.program_p.line_start;
                            z_mt_p.program_p.sw_y_scroll = 1;
                        }
                        else {
                            if ( 0 == z_mt_p.program_p.CONTROL_IX [ z_mt_p.program_p.C_HIGH_23 ] )
                                z_mt_p.program_p.form_y_max = z_mt_p.program_p.line_max + 1;
                            sw_resize_b = true;
                        }
                    }
                    else {
                        z_mt_p.program_p.scroll_y_line_top = z_mt_p.program_p.line_start;
                    }
                    // The next block starts two rows after this one. E.g. h_line 2 at line_start 5
                    // moves it to 9.
                    line_start += h_line + 2;
                    if ( !z_p.e2s_b ( z_mt_p.program_p.program_s, "NOT" ) ) {
                        if ( line_start + h_line < z_mt_p.program_p.form_y_max - 1 ) {
                            // While another block fits above the form's last row and line_default
                            // allows, line_occurs grows and the loop paints that block.
                            if ( 0 == z_mt_p.program_p.line_default || z_mt_p.program_p.line_occurs < z_mt_p.program_p.line_default ) {
                                z_mt_p.program_p.line_occurs++;
                                s = z_p.pad_end_s ( "", z_p.X_MAX, '-' );
                                line_occurs_plus = 1;
                                continue;
                            }
                        }
                        // No room for more: line_offset stores the block height, a closing '='
                        // rule is painted, and the form's height is set to end just after it
                        // unless C_HIGH_23 fixes the height.
                        z_mt_p.program_p.line_offset = h_line + 2;
                        s = z_p.pad_end_s ( "", z_p.X_MAX, '=' );
                        z_mt_p.program_p.paint_list_n.add_v ( s,
                                                              line_start - 1,
                                                              1,
                                                              z_p.X_MAX,
                                                              z_p.font_s,
                                                              z_p.Font_n,
                                                              z_p.Brush_nx [ z_mt_p.BACKCOLOR ] );
                        z_mt_p.program_p.click_data_bottom = line_start - 1;
                        if ( z_mt_p.program_p.form_y_max != z_mt_p.program_p.click_data_bottom + 1 ) {
                            if ( 0 == z_mt_p.program_p.CONTROL_IX [ z_mt_p.program_p.C_HIGH_23 ] ) {
                                z_mt_p.program_p.form_y_max = z_mt_p.program_p.click_data_bottom + 1;
                                sw_resize_b = true;
                            }
                        }
                        z_mt_p.program_p.sw_y_scroll = 2;
                    }
                    else {
                        // For "NOT" a single block is laid out, and the form height ends at it
                        // unless C_HIGH_23 fixes the height.
                        z_mt_p.program_p.begin_line = z_mt_p.program_p.line_start;
                        if ( 0 == z_mt_p.program_p.CONTROL_IX [ z_mt_p.program_p.C_HIGH_23 ] ) {
                            z_mt_p.program_p.form_y_max = z_mt_p.program_p.line_start + h_line;
                            sw_resize_b = true;
                        }
                    }
                    sw = 9;
                }
            }
        }
        // Records for the caller whether any step above changed the form size.
        z_mt_p.program_p.sw_resize_b = sw_resize_b;
        return _return;
    }
}
