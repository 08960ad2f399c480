/*
 * Walks the files or subdirectories of one directory like a cursor. open_b reads all the entries
 * at once, each next_b call exposes one entry through dir_file_s and last_write_time_s, and
 * close_v clears the state. next_b also calls close_v when the list runs out.
 */
using System;
using System.IO;

public class ii_dir_l {
    private ii_z_l dir_z_p;
    private char dir_file_c;
    private string[] dir_file_sx;
    /// <summary>
    /// sw is 1 only while a listing is open; cnt is the next entry to return; dir is the length of
    /// the path after the separator is added.
    /// </summary>
    private int sw = 0, cnt = 0, dir = 0;
    public string dir_file_s = "", last_write_time_s = "";

    public ii_dir_l ( ii_z_l z_ni ) { dir_z_p = z_ni; }

    public bool next_b () {
        if ( 0 == sw || cnt >= dir_z_p.count_sx_i ( dir_file_sx ) ) {
            this.close_v ();
            return false;
        }
        dir_file_s = dir_z_p.substring2_s ( dir_file_sx [ cnt ], dir );
        last_write_time_s = dir_z_p.date_time_s ( Directory.GetLastWriteTime ( dir_file_sx [ cnt ] ), 0 );
        cnt++;
        return true;
    }

    public bool open_b ( string dir_si, char dir_file_ci ) {
        dir_file_c = dir_file_ci;
        this.close_v ();
        // The separator held in dir_s is added when the path is empty or does not already end with
        // its first character.
        if ( 0 == dir_z_p.length ( dir_si ) || dir_z_p.at_s_c ( dir_z_p.dir_s , 0 ) != dir_z_p.at_s_c ( dir_si , dir_z_p.length ( dir_si ) - 1 ) )
            dir_si += dir_z_p.dir_s;
        dir = dir_z_p.length ( dir_si );
        // 'F' lists files and any other character lists directories; on failure err_s gets the
        // message and sw stays 0, so next_b returns false.
        try { if ( 'F' == dir_file_c ) dir_file_sx = Directory.GetFiles ( dir_si, "*" ); else dir_file_sx = Directory.GetDirectories ( dir_si, "*" ); }
        catch ( Exception err_l ) { dir_z_p.err_s = dir_z_p.message_s ( err_l ); return false; }
        sw = 1;
        return true;
    }

    public void close_v () {
        if ( 0 != sw ) {
            cnt = 0;
            sw = 0;
            dir = 0;
            dir_file_sx.Initialize ();
            dir_file_s = "";
            last_write_time_s = "";
        }
    }
}
