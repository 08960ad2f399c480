/*
 * Lists one directory an entry at a time. open_b fetches every file path (mode 'F') or every
 * subdirectory path at once. Each next_b call then publishes the next entry in the public fields:
 * its name, from substring2_s given the opened path's length, and its formatted last-write time.
 * At the end, or if nothing is open, next_b closes and returns false.
 */
using System;

public class ii_dir_l {
  
    private ii_z_l dir_z_p;
    private char dir_file_c;
    private String[] dir_file_sx;
   
    private int sw  = 0;
    private int cnt = 0;
    private int dir = 0;
   
    public String dir_file_s = "";
    public String last_write_time_s = "";
    
    public ii_dir_l(ii_z_l z_ni)
    {
        dir_z_p = z_ni;
    }  
    public bool next_b() 
    {
        if (sw == 0 || cnt >= dir_z_p.count_sx_i(dir_file_sx))
        {
            close_v();
            return false;
        }
        dir_file_s = dir_z_p.substring2_s(dir_file_sx[cnt],dir);
        last_write_time_s = dir_z_p.date_time_s(
        System.IO.Directory.GetLastWriteTime(dir_file_sx[cnt]),0);
        cnt = cnt + 1;
        return true;
    }
    public bool open_b(String dir_si,char dir_file_ci)  
    {
        dir_file_c = dir_file_ci;
        
        close_v();
        // Appends dir_s when the path is empty or doesn't end with dir_s's first character, so dir
        // also counts the separator.
        if (dir_z_p.length(dir_si) == 0 || 
        dir_z_p.at_s_c(
        dir_z_p.dir_s,0) != dir_z_p.at_s_c(
        dir_si,dir_z_p.length(dir_si) - 1)) dir_si = dir_si + dir_z_p.dir_s; 
       
        dir = dir_z_p.length(dir_si); 
        try 
        {
             if (dir_file_c == 'F') 
            {
                dir_file_sx = 
                System.IO.Directory.GetFiles(dir_si,"*");
            }
            else 
            {
                dir_file_sx = 
                System.IO.Directory.GetDirectories(dir_si,"*");
            }
        }
        catch (Exception error_e0)
        {
            // sw stays 0 here, so next_b returns false at once.
            dir_z_p.err_s = dir_z_p.message_s(error_e0);
            return false;
        }

        sw = 1;
        return true;
    }   
    public void close_v()
    {
        if (sw != 0) 
        {
            cnt = 0;
            sw = 0;
            dir = 0;
            dir_file_sx.Initialize();
            dir_file_s = "";
            last_write_time_s = "";
        }
    }
}
